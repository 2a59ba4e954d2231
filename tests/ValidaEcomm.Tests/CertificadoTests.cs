/*
 * Drives signing and certificate checks against the test CA's certificates. The constructor
 * installs the CA as a trusted root and places its revocation list where Mono looks for it, so
 * chain and revocation checks can succeed. The tests sign a large file and verify the detached
 * signature and the zip, confirm which certificate classes may sign, map certificates to their
 * class, and check expiry and revocation.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Eldanex.ValidaEcomm.BLL;
using Ionic.Zip;
using Xunit;

namespace ValidaEcomm.Tests
{
    /// <summary>
    /// Test certificates of the test CA "AC TESTE" (Certificados/, valid until 2046), made with
    /// openssl as ../shared/mono-certificates.md says; the class OID is in certificatePolicies and
    /// extendedKeyUsage. s1a3 has S1 in extendedKeyUsage and the A3 OID in a later extension.
    /// </summary>
    public class CertificadoTests
    {
        /// <summary>
        /// The Certificados folder is copied next to the test binaries.
        /// </summary>
        private static readonly string Pasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Certificados");

        /// <summary>
        /// Mono's X509Chain trusts the roots of the user's store and reads the CRLs beside them.
        /// </summary>
        public CertificadoTests()
        {
            X509Store raizes = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            raizes.Open(OpenFlags.ReadWrite);
            // xUnit builds the class once per test, so this runs before every case. Adding the
            // root each time keeps every test self-contained.
            raizes.Add(Certificado("ca.cer"));
            raizes.Close();
            string confiaveis = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "certs", "Trust");
            // Overwriting lets repeated runs succeed. Without this list, revogado.cer could not be
            // found revoked.
            File.Copy(Path.Combine(Pasta, "ca.crl"), Path.Combine(confiaveis, "ac_teste.crl"), true);
        }

        private static X509Certificate2 Certificado(string arquivo)
        {
            // A .pfx opens with the fixed test password and is marked Exportable so that its
            // private key can sign. A .cer carries only the public certificate.
            return arquivo.EndsWith(".pfx")
                ? new X509Certificate2(Path.Combine(Pasta, arquivo), "teste", X509KeyStorageFlags.Exportable)
                : new X509Certificate2(Path.Combine(Pasta, arquivo));
        }

        [Fact]
        public void AssinarGravaAssinaturaDestacadaEZipComOsDoisArquivos()
        {
            string arquivo = Path.Combine(Path.GetTempPath(), "assinar_teste.txt");
            // Larger than 1.5 MiB, so the whole file, not only its start, must be signed.
            File.WriteAllText(arquivo, "0000|ECOMM|1.0|2T2025\r\n" + new string('5', 2000000));
            Assinatura assinatura = new Assinatura();
            // File.Delete ignores missing files. Clearing the outputs first stops leftovers from
            // an earlier run from satisfying the asserts.
            File.Delete(assinatura.RetornaPathAssinatura(arquivo));
            File.Delete(Assinatura.RetornaPathArquivoZipado(arquivo));

            assinatura.Assinar(arquivo, new X509Certificate2Collection(Certificado("a1.pfx")));

            // The true flag marks the signature as detached, with the content supplied apart from
            // the .p7s. CheckSignature(true) verifies the signature alone, not the chain.
            SignedCms cms = new SignedCms(new ContentInfo(File.ReadAllBytes(arquivo)), true);
            cms.Decode(File.ReadAllBytes(assinatura.RetornaPathAssinatura(arquivo)));
            cms.CheckSignature(true);
            Assert.Equal("CN=a1 TESTE", cms.SignerInfos[0].Certificate.Subject);
            using (ZipFile zip = ZipFile.Read(Assinatura.RetornaPathArquivoZipado(arquivo)))
            {
                // The zip must hold exactly the signed file and a .p7s with the same base name.
                Assert.Equal(new[] { "assinar_teste.p7s", "assinar_teste.txt" }, zip.Entries.Select(e => e.FileName).OrderBy(n => n));
            }
        }

        [Fact]
        public void AssinarSemCertificadoPedeUm()
        {
            // An empty collection stands for no certificate chosen.
            var erro = Assert.Throws<ApplicationException>(() =>
                new Assinatura().ValidarAssinarComValorAssinatura(new byte[1], true, new X509Certificate2Collection()));

            Assert.Equal("Selecione um certificado!", erro.Message);
        }

        [Theory]
        [InlineData("a1.cer", true)]
        [InlineData("a3.cer", true)]
        [InlineData("s1.cer", false)]
        [InlineData("t3.cer", false)]
        [InlineData("indefinido.cer", false)]
        public void SoCertificadosDoTipoAPodemAssinar(string arquivo, bool permitido)
        {
            var certificados = new X509Certificate2Collection(Certificado(arquivo));
            // Record.Exception returns null when nothing is thrown, so one assert path covers both
            // the allowed and refused classes.
            Exception erro = Record.Exception(() => new Assinatura().ValidarAssinarComValorAssinatura(new byte[1], true, certificados));

            if (permitido)
                Assert.Null(erro);
            else
                Assert.StartsWith("Somente é permitido assinar documentos com certificados do tipo: A1", Assert.IsType<ApplicationException>(erro).Message);
        }

        [Theory]
        [InlineData("a1.cer", ETipoCertificado.A1)]
        [InlineData("a3.cer", ETipoCertificado.A3)]
        [InlineData("s1.cer", ETipoCertificado.S1)]
        [InlineData("t3.cer", ETipoCertificado.T3)]
        [InlineData("indefinido.cer", ETipoCertificado.Indefinido)]
        [InlineData("s1a3.cer", ETipoCertificado.A3)]
        public void RetornaTipoCertificado(string arquivo, ETipoCertificado tipo)
        {
            // The test expects s1a3 to resolve to A3, so the A3 OID in a later extension outweighs
            // the S1 in extendedKeyUsage.
            Assert.Equal(tipo, new TipoCertificado().RetornaTipoCertificado(Certificado(arquivo)));
        }

        [Theory]
        [InlineData("a1.cer", true)]
        [InlineData("expirado.cer", false)]
        public void ValidarDataExpiracao(string arquivo, bool valido)
        {
            // expirado.cer is past its validity, while a1.cer is inside it.
            Assert.Equal(valido, new Assinatura().ValidarDataExpiracao(Certificado(arquivo)));
        }

        [Fact]
        public void ValidarRevogacaoAceitaOBomERecusaORevogado()
        {
            Assinatura assinatura = new Assinatura();

            // The good certificate returns without throwing. The revoked one throws because it
            // appears in the CRL that the constructor installed.
            assinatura.ValidarRevogacao(Certificado("a1.cer"));
            Assert.Throws<ApplicationException>(() => assinatura.ValidarRevogacao(Certificado("revogado.cer")));
        }
    }
}

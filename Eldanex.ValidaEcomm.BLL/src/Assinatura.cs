using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security.Cryptography;
using Ionic.Zip;

namespace Eldanex.ValidaEcomm.BLL
{
    /// <summary>
    /// Define as propriedades e metódos necessários para assinar um arquivo PDF ou qualquer outro documento.
    /// </summary>
    public class Assinatura
    {

        /// <summary>
        /// Instancia um objeto da classe Assinatura.
        /// </summary>
        public Assinatura()
        {
        }

        #region Propriedades

        /// <summary>
        /// CPF para pessoa física, visível em caso de certificado do tipo A3.
        /// </summary>
        public String CPF { get; set; }

        /// <summary>
        /// CNPJ para pessoa jurídica, visível em caso de certificado do tipo A3.
        /// </summary>
        public String CNPJ { get; set; }

        /// <summary>
        /// Certificado digital.
        /// </summary>
        public X509Certificate2 X509 { get; set; }

        /// <summary>
        /// Tipo de pessoa(física ou jurídica) do certificado.
        /// </summary>
        public ETipoPessoa Tipo { get; set; }

        /// <summary>
        /// Método deve ser utilizado para recuperar o path da assinatura
        /// </summary>
        public string RetornaPathAssinatura(string _fileName)
        {
            string _fileNameWhithOutExtension = Path.GetFileNameWithoutExtension(_fileName);
            // The signature goes into the temp folder under the file's base name. Two files with
            // the same base name from different folders, or with different extensions, share one
            // .p7s path.
            string _pathSignature = Path.GetTempPath() + _fileNameWhithOutExtension + ".p7s";

            return _pathSignature;
        }

        /// <summary>
        /// Recupera o path completo do arquivo em .zip.
        /// </summary>
        public static string RetornaPathArquivoZipado(string _pathArquivo)
        {
            string _arquivoName = Path.GetFileNameWithoutExtension(_pathArquivo);
            // The zip path follows the same naming rule as the signature path, so names can
            // collide in the same way.
            string _pathArquivoZipado = Path.GetTempPath() + _arquivoName + ".zip";

            return _pathArquivoZipado;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Assina um arquivo gravando sua assinatura em um arquivo .p7s no diretório temporário.
        /// </summary>
        /// <param name="caminhoArquivo">Caminho do arquivo que deverá ser assinado. Ex.: "d:\documento.txt"</param>
        /// <param name="certificado">Certificado digital utilizado para assinatura.</param>
        public void Assinar(string caminhoArquivo, X509Certificate2Collection certificado)
        {
            try
            {
                FileInfo _FileInfo = new FileInfo(caminhoArquivo);
                byte[] conteudoByte;
                using (BinaryReader br = new BinaryReader(_FileInfo.OpenRead()))
                {
                    // The whole file is read, so all of its content is part of the signed data.
                    conteudoByte = br.ReadBytes((int)_FileInfo.Length);
                }

                // The signature is detached, so the .p7s file holds only the signature and must be
                // kept with the original file for verification.
                byte[] arquivoAssinado = AssinarComValorAssinatura(conteudoByte, _FileInfo.Name, true, certificado);

                //Grava a assinatura em um arquivo .p7s no diretório temporário
                File.WriteAllBytes(RetornaPathAssinatura(caminhoArquivo), arquivoAssinado);

                //Compacta o arquivo e sua assinatura em um .zip no diretório temporário
                CompactarArquivoAssinado(caminhoArquivo);
            }
            catch (CryptographicException)
            {
                throw;
            }
            catch (ApplicationException)
            {
                throw;
            }
        }

        public byte[] AssinarComValorAssinatura(byte[] _arquivo, string nomeArquivo, bool _detached,
            X509Certificate2Collection _certificados)
        {
            return AssinarComValorAssinatura(_arquivo, nomeArquivo, _detached, _certificados, String.Empty);
        }

        /// <summary>
        /// Assina um arquivo
        /// </summary>
        public virtual byte[] AssinarComValorAssinatura(byte[] _arquivo, string nomeArquivo, bool _detached,
            X509Certificate2Collection _certificados, String _oid)
        {
            ValidarAssinarComValorAssinatura(_arquivo, _detached, _certificados);

            ContentInfo _contentInfo = new ContentInfo(_arquivo);
            SignedCms _signedCms = new SignedCms(_contentInfo, _detached);

            // When the input is already a CMS message, decoding it first makes each new signer a
            // cosignature next to the existing ones, instead of wrapping the signed message as new
            // content.
            if (PossuiAssinatura(_arquivo))
                _signedCms.Decode(_arquivo);

            //Assinar para todos certificados selecionados
            foreach (X509Certificate2 _certificado in _certificados)
            {
                //Valida a revogação do certificado
                ValidarRevogacao(_certificado);

                // Signers are identified by issuer and serial number. Signing time and the
                // document name go into the signed attributes, so they are covered by each
                // signature.
                CmsSigner _cmsSigner = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, _certificado);
                _cmsSigner.SignedAttributes.Add(new Pkcs9SigningTime());
                _cmsSigner.SignedAttributes.Add(new Pkcs9DocumentName(nomeArquivo));
                try
                {
                    // Passing false for silent lets the platform show a prompt, such as a
                    // smart-card PIN dialog, while the private key is used.
                    _signedCms.ComputeSignature(_cmsSigner, false);
                }
                catch (CryptographicException _e)
                {
                    throw new CryptographicException(_e.Message);
                }
                catch (ApplicationException _e)
                {
                    throw new ApplicationException(_e.Message);
                }
            }
            return _signedCms.Encode();
        }

        public void ValidarAssinarComValorAssinatura(byte[] _arquivo, bool _detached,
            X509Certificate2Collection _certificados)
        {
            // An empty collection is rejected here, before any content is built or signed.
            if (_certificados.Count == 0)
                throw new ApplicationException("Selecione um certificado!");

            foreach (X509Certificate2 _certificado in _certificados)
            {

                TipoCertificado _tipoCertificado = new TipoCertificado();
                ETipoCertificado _eTipoCertificado = _tipoCertificado.RetornaTipoCertificado(_certificado);
                // Any type other than A1 to A4 ends the whole operation, even when other selected
                // certificates would be allowed.
                var tipoPermitido = _eTipoCertificado == ETipoCertificado.A1 ||
                                    _eTipoCertificado == ETipoCertificado.A2 ||
                                    _eTipoCertificado == ETipoCertificado.A3 ||
                                    _eTipoCertificado == ETipoCertificado.A4;

                if (!tipoPermitido)
                {
                    throw new ApplicationException(
                        "Somente é permitido assinar documentos com certificados do tipo: A1, A2, A3, A4.");
                }
            }
        }

        /// <summary>
        /// Recupera o CPF ou o CNPJ de um certificado ICP-Brasil
        /// </summary>
        /// <param name="Cert">Certificado digital</param>
        public void RecuperarDocumento(X509Certificate2 Cert)
        {
            try
            {
                X509Extension extension = Cert.Extensions["2.5.29.17"];
                if (extension != null)
                {
                    String strValue = extension.Format(false);

                    // The presence of the CNPJ OID in the subject alternative name decides between
                    // a company and an individual. Any other certificate with that extension is
                    // treated as an individual. A certificate without the extension sets neither
                    // number.
                    if (!String.IsNullOrEmpty(strValue) && strValue.Contains("2.16.76.1.3.3"))
                        RecuperarCNPJ(Cert);
                    else
                        RecuperarCPF(Cert);
                }
            }
            catch (Exception)
            {
                throw new Exception("Não foi possível recuperar o número do documento (Cpf/Cnpj) do certificado digital");
            }
        }

        /// <summary>
        /// Recupera o CNPJ em caso de certificados ICP-Brasil de pessoa jurídica
        /// </summary>
        /// <param name="Cert">Certificado digital da empresa</param>
        internal void RecuperarCNPJ(X509Certificate2 Cert)
        {
            string cnpj = null;

            X509Extension extension = Cert.Extensions["2.5.29.17"];
            if (extension != null)
            {
                String strValue = extension.Format(false);

                if (!String.IsNullOrEmpty(strValue) && strValue.Contains("2.16.76.1.3.3"))
                {
                    // The 14 added to the index is the length of "2.16.76.1.3.3=", so p points at
                    // the first hex byte of the value. The value must be followed by a comma, or f
                    // becomes -1 and Substring fails.
                    int p = strValue.IndexOf("2.16.76.1.3.3=") + 14;
                    int f = strValue.IndexOf(",", p);

                    String strCNPJ = strValue.Substring(p, f - p);
                    List<byte> bytes = new List<byte>();
                    foreach (string s in strCNPJ.Split(' '))
                    {
                        // The formatted extension shows the value as space-separated hex pairs,
                        // for example "30 31", and each pair becomes one byte.
                        byte b = byte.Parse(s, System.Globalization.NumberStyles.HexNumber);
                        bytes.Add(b);
                    }

                    // Only a value of exactly 16 bytes is used. Its first two characters are
                    // skipped and the next 14 are taken as the CNPJ. Any other length leaves CNPJ
                    // null, and Tipo is still set to PessoaJuridica.
                    if (bytes.Count == 16)
                    {
                        cnpj = Encoding.ASCII.GetString(bytes.ToArray()).Substring(2, 14);
                    }
                }

                string[] oids = Cert.SubjectName.Name.Split(',');
                string[] tipoCertificado = oids[2].Split(' ');
            }

            this.CNPJ = cnpj;
            this.Tipo = ETipoPessoa.PessoaJuridica;

            return;
        }

        /// <summary>
        /// Recupera o CPF de certificado de pessoa física
        /// </summary>
        /// <param name="Cert">Certificado digital</param>
        private void RecuperarCPF(X509Certificate2 Cert)
        {
            // In the value of 2.16.76.1.3.1, the 11 characters starting at offset 10 are taken as
            // the CPF. For example, a value holding 8 date characters and then 2 more characters
            // would give the CPF at characters 10 through 20.
            this.CPF = ObterValorDeCampoEmOIDDeExtensaoDeCertificado(Cert, "2.16.76.1.3.1", 10, 11);
            this.Tipo = ETipoPessoa.PessoaFisica;
        }

        private string ObterValorDeCampoEmOIDDeExtensaoDeCertificado(X509Certificate2 Cert, string OID, int PosicaoInicialStringRetorno, int QtdeCaracteresStringRetorno)
        {
            string retorno = null;
            X509Extension extension = Cert.Extensions["2.5.29.17"];
            String nomeContribuinteCertificado = extension.Format(false);

            // The "Other Name:" label is removed in both its Portuguese and English form, so each
            // comma-separated entry reads "oid=hex bytes" whatever the system language is.
            nomeContribuinteCertificado = nomeContribuinteCertificado.Replace(" Outro Nome:", "").Replace("Outro Nome:", "").Replace("Outro Nome: ", "");
            nomeContribuinteCertificado = nomeContribuinteCertificado.Replace(" Other Name:", "").Replace("Other Name:", "").Replace("Other Name: ", "");

            string[] vetorCampoOID = nomeContribuinteCertificado.Split(',');

            for (int j = 0; j <= vetorCampoOID.Count() - 1; j++)
            {
                string[] vetorValorCampo = vetorCampoOID[j].Split('=');

                List<byte> bytes = new List<byte>();

                // Both sides are trimmed before the comparison, so any spaces left around the OID
                // do not stop a match. If several entries match, the last one wins.
                if (Encoding.UTF8.GetString(Encoding.ASCII.GetBytes(vetorValorCampo[0].TrimStart().TrimEnd())) ==
                     Encoding.UTF8.GetString(Encoding.ASCII.GetBytes(OID.TrimStart().TrimEnd())))
                {
                    foreach (string s in vetorValorCampo[1].Split(' '))
                    {
                        byte b = byte.Parse(s, System.Globalization.NumberStyles.HexNumber);
                        bytes.Add(b);
                    }

                    // Substring throws when the decoded value is shorter than offset plus length.
                    retorno = Encoding.ASCII.GetString(bytes.ToArray()).Substring(PosicaoInicialStringRetorno, QtdeCaracteresStringRetorno);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Valida a data de expiração do certificado digital
        /// </summary>
        /// <param name="x509">Certificado</param>
        /// <returns>Bool</returns>
        public bool ValidarDataExpiracao(X509Certificate2 x509)
        {
            bool isValido = false;
            // The expiration date is turned from a local-culture string back into a DateTime. The
            // comparison uses local time.
            if (Convert.ToDateTime(x509.GetExpirationDateString()) > DateTime.Now)
            {
                isValido = true;
            }
            else
            {
                isValido = false;
            }
            return isValido;
        }

        /// <summary>
        /// Retorna os certificados para seleção de acordo com os parametros passados.
        /// </summary>
        /// <param name="_titulo">Título a ser apresentado na janela de seleção</param>
        /// <param name="_mensagem">Mensagem a ser apresentado na janela de seleção</param>
        /// <param name="_selecionFlag">Determina o tipo de seleção.
        ///                             Valores válidos estão representados no enum X509SelectionFlag 
        ///                             cujo namespace é: System.Security.Cryptography.X509Certificates.
        /// </param>
        /// <param name="_findType">Determina o find type
        ///                         Valores válidos estão representados no enum X509FindType 
        ///                         cujo namespace é: System.Security.Cryptography.X509Certificates.
        /// </param>
        /// <param name="_valueType">Determina o value type
        ///                          O valor do find type atualmente selecionado determina o tipo de objeto que _valueType deve referenciar.
        /// </param>
        public virtual X509Certificate2Collection SelecionarCertificado(string _titulo, string _mensagem, X509SelectionFlag _selecionFlag,
                                                        X509FindType _findType, object _valueType, bool _validOnly)
        {
            // The default store is the current user's personal store. OpenExistingOnly stops a
            // missing store from being created.
            X509Store _x509Store = new X509Store();
            _x509Store.Open(OpenFlags.OpenExistingOnly); //Obtém apenas objetos de armazenamento existentes no computador.
            X509Certificate2Collection _certificates = _x509Store.Certificates;
            // The find value is always DateTime.Now, whatever _valueType holds, so _findType must
            // be a type that accepts a date.
            X509Certificate2Collection _filteredCerts = _certificates.Find(_findType, DateTime.Now, _validOnly);

            X509Certificate2Collection _selectedCerts = X509Certificate2UI.SelectFromCollection(_filteredCerts,
                _titulo, _mensagem, _selecionFlag);

            foreach (X509Certificate2 _cert in _selectedCerts)
            {
                try
                {
                    this.RecuperarDocumento(_cert);
                }
                catch (Exception)
                {
                    throw new Exception("Certificado deve ser do tipo e-CNPJ. Erro ao recuperar o número do documento");
                }
                finally
                {
                    // This check runs after every selected certificate, whether or not
                    // RecuperarDocumento threw. Because CPF and CNPJ keep their values from
                    // earlier certificates, a value found before can let a later certificate pass.
                    if ((this.CPF == null && this.CNPJ == null) || (this.Tipo == ETipoPessoa.Unknown))
                        throw new Exception("Certificado deve ser do tipo e-CNPJ. Erro ao recuperar o número do documento");
                }
            }

            // This check comes after document recovery, which does nothing when the collection is
            // empty.
            if (_selectedCerts.Count == 0)
            {
                throw new ApplicationException("Selecione um certificado digital");
            }

            return _selectedCerts;
        }

        /// <summary>
        /// Verifica se o certificado é válido.
        /// Para verificar a revogação executa no mínimo uma conexão com um servidor em rede.
        /// </summary>
        /// <param name="certificate">Certificado a ser verificado.</param>
        public void ValidarRevogacao(X509Certificate2 certificate)
        {
            X509Chain ch = new X509Chain();
            // Revocation is checked online for every certificate in the chain, up to the root.
            ch.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;//Verifica a lista de certificados revogados para toda a cadeia.
            // Each download of a revocation list or online status response may take up to one
            // minute, so signing can block for that long when the network is slow.
            ch.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
            ch.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
            ch.ChainPolicy.VerificationTime = DateTime.Now;
            ch.ChainPolicy.RevocationMode = X509RevocationMode.Online;

            bool valid = ch.Build(certificate);
            if (!valid)
            {
                foreach (X509ChainStatus status in ch.ChainStatus)
                {
                    // Only the first chain status is reported, because the throw leaves the loop.
                    throw new ApplicationException(status.StatusInformation);
                }
            }
        }

        /// <summary>
        /// Verifica se o arquivo possui uma ou mais assinaturas.
        /// </summary>
        /// <param name="msg">Arquivo com ou sem assinatura primária.</param>
        public virtual bool PossuiAssinatura(byte[] msg)
        {
            Boolean result = true;

            SignedCms sig = new SignedCms();
            try
            {
                // Any failure to decode, whatever its cause, is read as the data not being a
                // signed CMS message.
                sig.Decode(msg);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Compacta o arquivo assinado em .zip.
        /// </summary>
        private void CompactarArquivoAssinado(string caminhoArquivo)
        {
            List<string> _listaArquivos = new List<string>();
            _listaArquivos.Add(caminhoArquivo);
            _listaArquivos.Add(RetornaPathAssinatura(caminhoArquivo));
            using (ZipFile _zip = new ZipFile())
            {
                // Zip64 is used only when the size of the entries requires it.
                _zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                // Passing false and "" puts both files at the root of the archive, without their
                // folder paths.
                _zip.AddFiles(_listaArquivos, false, "");
                _zip.Save(RetornaPathArquivoZipado(caminhoArquivo));
            }
        }
        #endregion
    }
}

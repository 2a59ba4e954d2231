/*
 * Checks who may sign for a file's CNPJ and quarter: a company must be the file's CNPJ, and a
 * person must appear in the list for that CNPJ in every quarter checked. A result is written to
 * DocumentoConsistido and, on failure, exactly one critique goes to ListaErro. The other tests
 * cover how quarter ranges expand into lists.
 */
using System.Linq;
using Eldanex.ValidaEcomm.BLL;
using Xunit;

namespace ValidaEcomm.Tests
{
    /// <summary>
    /// Validador.ValidarDocumentoInformado: who may sign for the file's CNPJ and quarter. The test
    /// project's App.config adds 52998224725 for 11222333000181 from 1T2024 to 2T2024 (CPFsTeste).
    /// </summary>
    public class DocumentoTests
    {
        /// <summary>
        /// Each row sets the signer type, CPF or CNPJ, the file's CNPJ and quarter, and the
        /// expected error fragment, or null when none is expected. The pair
        /// 11111111111/11111111000111 is accepted for 2T2010 but not for 4T2010, and the CPF
        /// 44444444444 is in no list.
        /// </summary>
        [Theory]
        [InlineData(ETipoPessoa.PessoaJuridica, null, "11222333000181", "11222333000181", "2T2025", null)]
        [InlineData(ETipoPessoa.PessoaJuridica, null, "44555666000181", "11222333000181", "2T2025", "O campo CNPJ do registro 0000")]
        [InlineData(ETipoPessoa.PessoaFisica, "52998224725", null, "11222333000181", "2T2024", null)]
        [InlineData(ETipoPessoa.PessoaFisica, "52998224725", null, "11222333000181", "3T2024", "para o Trimestre informado")]
        [InlineData(ETipoPessoa.PessoaFisica, "11111111111", null, "11111111000111", "2T2010", null)]
        [InlineData(ETipoPessoa.PessoaFisica, "11111111111", null, "11111111000111", "4T2010", "para o Trimestre informado")]
        [InlineData(ETipoPessoa.PessoaFisica, "11111111111", null, "44555666000181", "2T2025", "para o CNPJ do arquivo")]
        [InlineData(ETipoPessoa.PessoaFisica, "44444444444", null, "11111111000111", "2T2010", "não consta na relação")]
        public void ValidarDocumentoInformado(ETipoPessoa tipo, string cpf, string cnpj, string cnpjArquivo, string trimestre, string erro)
        {
            // The file's CNPJ and quarter are set directly here, as if read from record 0000.
            Validador validador = new Validador { Tipo = tipo, CPF = cpf, CNPJ = cnpj, CnpjArquivo = cnpjArquivo, TrimestreArquivo = trimestre };

            validador.ValidarDocumentoInformado();

            // DocumentoConsistido must be true exactly when no error is expected.
            Assert.Equal(erro == null, validador.DocumentoConsistido);
            if (erro == null)
                Assert.Empty(validador.ListaErro);
            else
                Assert.Contains(erro, Assert.Single(validador.ListaErro).Erro);
        }

        [Fact]
        public void TipoDesconhecidoNaoEConsistidoNemGeraErro()
        {
            // With the type Unknown, the method neither approves the signer nor adds a critique.
            Validador validador = new Validador { Tipo = ETipoPessoa.Unknown, CnpjArquivo = "11222333000181" };

            validador.ValidarDocumentoInformado();

            Assert.False(validador.DocumentoConsistido);
            Assert.Empty(validador.ListaErro);
        }

        /// <summary>
        /// The range is inclusive and crosses year ends (3T2010 to 2T2011 gives four quarters).
        /// When the end comes before the start, the test expects only the start and the later
        /// quarters of its year.
        /// </summary>
        [Theory]
        [InlineData("3T2010", "2T2011", "3T2010 4T2010 1T2011 2T2011")]
        [InlineData("2T2011", "2T2011", "2T2011")]
        [InlineData("3T2011", "1T2011", "3T2011 4T2011")]
        public void RetornaListaTrimestre(string inicial, string final, string trimestres)
        {
            Assert.Equal(trimestres.Split(' '), new Validador().RetornaListaTrimestre(inicial, final));
        }

        [Fact]
        public void ListaTrimestreSemFimVaiAteOTrimestreAtual()
        {
            Validador validador = new Validador();

            // A null end makes the list run up to the current quarter.
            Assert.Equal(validador.RetornaTrimestreDataAtual(), validador.RetornaListaTrimestre("1T2010", null).Last());
        }
    }
}

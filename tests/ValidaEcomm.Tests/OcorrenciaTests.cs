/*
 * Checks the per-file counts that ValidaOcorrencia runs once after every line has been registered:
 * that each required record is present, that records allowed only once are not repeated, and that
 * each record type has its 9900 declaration. Each test removes or doubles lines of the 28-line
 * example and then checks the line number, record or message of the critiques.
 */
using System.Linq;
using Eldanex.ValidaEcomm.BLL;
using Xunit;

namespace ValidaEcomm.Tests
{
    /// <summary>
    /// RV012 to RV089: the validator's own checks, run by ValidaOcorrencia after the last line.
    /// </summary>
    public class OcorrenciaTests
    {
        /// <summary>
        /// Only CriarInstanciaValidacao runs here, not field validation, so every critique comes
        /// from ValidaOcorrencia. Lines are numbered from 1, as in the program.
        /// </summary>
        private static Validador Contar(string[] linhas)
        {
            Validador validador = new Validador();
            for (int n = 1; n <= linhas.Length; n++)
            {
                validador.CriarInstanciaValidacao(linhas[n - 1], n);
            }
            validador.ValidaOcorrencia();
            return validador;
        }

        [Theory]
        [InlineData("0000|", 1, "0000")]
        [InlineData("0001|", 2, "0001")]
        [InlineData("0010|", 3, "0010")]
        [InlineData("0990|", 4, "0990")]
        [InlineData("5001|", 5, "5001")]
        [InlineData("5020|", 6, "5020")]
        [InlineData("5990|", 12, "5990")]
        [InlineData("9001|", 13, "9001")]
        [InlineData("9900|", 14, "9900")]
        [InlineData("9990|", 27, "9990")]
        [InlineData("9999|", 28, "9999")]
        public void RegistroAusenteEReportadoOndeDeveriaEstar(string registro, int linha, string tpRegistro)
        {
            Validador validador = Contar(Exemplo.Linhas().Where(l => !l.StartsWith(registro)).ToArray());

            var erro = Assert.Single(validador.ListaErro);
            Assert.Equal(linha, erro.Linha);
            Assert.Equal(tpRegistro, erro.TpRegistro);
        }

        [Theory]
        [InlineData("0000|", 3)]
        [InlineData("0001|", 4)]
        [InlineData("0990|", 6)]
        [InlineData("5001|", 7)]
        [InlineData("5990|", 14)]
        [InlineData("9001|", 15)]
        [InlineData("9990|", 29)]
        [InlineData("9999|", 30)]
        public void RegistroUnicoRepetidoEReportado(string registro, int linha)
        {
            Validador validador = Contar(Exemplo.Linhas().SelectMany(l => l.StartsWith(registro) ? new[] { l, l } : new[] { l }).ToArray());

            Assert.Equal(linha, Assert.Single(validador.ListaErro).Linha);
        }

        [Fact]
        public void RegistrosRepetiveisNaoSaoErro()
        {
            // 0010 and 5020 may appear more than once.
            Validador validador = Contar(Exemplo.Linhas().SelectMany(l => l.StartsWith("0010|") || l.StartsWith("5020|") ? new[] { l, l } : new[] { l }).ToArray());

            Assert.Empty(validador.ListaErro);
        }

        [Fact]
        public void SemNenhum9900DosObrigatoriosAte5001CadaUmEReportado()
        {
            string[] obrigatorios = { "9900|0000|", "9900|0001|", "9900|0010|", "9900|0990|", "9900|5001|", "9900|5020|" };
            Validador validador = Contar(Exemplo.Linhas().Where(l => !obrigatorios.Any(l.StartsWith)).ToArray());

            // 5020 is left to the 9900 lines after it, which exist.
            Assert.Equal(new[] { 21, 22, 23, 24, 25 }, validador.ListaErro.Select(e => e.Linha));
            // The record code is the four characters after "9900/" in each message.
            Assert.Equal(new[] { "0000", "0001", "0010", "0990", "5001" }, validador.ListaErro.Select(e => e.Erro.Substring(e.Erro.IndexOf("9900/") + 5, 4)));
        }

        [Fact]
        public void RegistroOpcionalSem9900EReportado()
        {
            string[] declaracoes = { "9900|5030|", "9900|5040|", "9900|5050|", "9900|5060|", "9900|5070|", "9900|5990|", "9900|9900|" };
            Validador validador = Contar(Exemplo.Linhas().Where(l => !declaracoes.Any(l.StartsWith)).ToArray());

            // Only the critiques carrying this message are compared. They name each of the five
            // optional records 5030 to 5070 that lost their 9900 line.
            Assert.Equal(new[] { "5030", "5040", "5050", "5060", "5070" },
                validador.ListaErro.Where(e => e.Erro.Contains("inválido ou repetido")).Select(e => e.Erro.Substring(e.Erro.IndexOf("9900/") + 5, 4)));
        }
    }
}

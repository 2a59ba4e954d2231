/*
 * Validates single lines in place of lines of the example file, after the earlier lines have set
 * up what they depend on: the quarter from 0000 and the CNPJs from 0010. Each theory row gives a
 * line number, the line, and the record and field expected to be flagged. The tests check field
 * count, each field's format and tables, date ranges within the quarter, block counts and 9900
 * declarations, optional fields that give alerts, and that dates don't depend on culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Eldanex.ValidaEcomm.BLL;
using Eldanex.ValidaEcomm.Entity;
using Xunit;

// The validators share static lists (CNPJs, period) and the log files, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValidaEcomm.Tests
{
    public class RegistrosTests
    {
        public RegistrosTests()
        {
            // Decimal fields such as 2,0000 use a comma, so the tests run under pt-BR unless a
            // test changes the culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// These are valid lines taken from the example, used whole or as a base for broken
        /// variants.
        /// </summary>
        private const string L0000 = "0000|ECOMM|1.0|2T2025|LOJA VIRTUAL EXEMPLO LTDA|11222333000181|110042490114|3550308|RUA DO EXEMPLO, 100|01001000|CENTRO|contato@lojaexemplo.com.br|1133334444";
        private const string L0010 = "0010|CLIENTE EXEMPLO S.A.|44555666000181|110042490114|3550308|AVENIDA EXEMPLO, 200|01310100|BELA VISTA|cliente@exemplo.com.br|1144445555|www.clienteexemplo.com.br";
        private const string L5030 = "5030|44555666000181|15052025|1001|1|CAMISETA|UN|2,0000|50,00|100,00|0,00|01|SP";

        /// <summary>
        /// Feeds the example's lines before line <paramref name="numero"/> as the program does,
        /// then <paramref name="linha"/> in its place, and returns that line's critiques.
        /// </summary>
        private static IValidaRegistro Validar(int numero, string linha)
        {
            Validador validador = new Validador();
            // The CNPJ and period lists are static, so they are cleared first to keep lines from
            // earlier tests out of the context.
            validador.LimparCNPJs();
            validador.LimparPeriodo();
            string[] linhas = Exemplo.Linhas();
            for (int n = 1; n < numero; n++)
            {
                validador.CriarInstanciaValidacao(linhas[n - 1], n);
                // Earlier lines also go through field validation, because that is what stores the
                // quarter of 0000 and the CNPJs of 0010 for later records to check against.
                validador.ValidadorRegistro.ValidaRegistro(linhas[n - 1], n);
            }
            validador.CriarInstanciaValidacao(linha, numero);
            validador.ValidadorRegistro.ValidaRegistro(linha, numero);
            // The validator of the last line is returned, so only the tested line's critiques are
            // seen.
            return validador.ValidadorRegistro;
        }

        [Theory]
        // Field count: the three-argument AddErro leaves the field empty.
        [InlineData(1, "0000|ECOMM|1.0|2T2025|LOJA|11222333000181", "0000", null)]
        [InlineData(1, L0000 + "|X", "0000", null)]
        [InlineData(3, "0010|CLIENTE|44555666000181", "0010", null)]
        [InlineData(7, "5030|44555666000181|15052025", "5030", null)]
        [InlineData(13, "9001", "9001", null)]
        [InlineData(1, "0000|ECOMM|1.0|2T2025", "0000", null)]
        [InlineData(14, "9900", "9900", null)]
        [InlineData(28, "9999|28|0", "9999", null)]
        // Fields of block 0.
        [InlineData(1, "0000|ECOMX|1.0|2T2025|LOJA|11222333000181|110042490114|3550308|RUA|01001000|CENTRO|contato@lojaexemplo.com.br|1133334444", "0000", "ECOMM")]
        [InlineData(1, "0000|ECOMM|1.0|5T2025|LOJA|11222333000181|110042490114|3550308|RUA|01001000|CENTRO|contato@lojaexemplo.com.br|1133334444", "0000", "PERIODO")]
        [InlineData(1, "0000|ECOMM|1.0|2T2025|LOJA|11222333000182|110042490114|3550308|RUA|01001000|CENTRO|contato@lojaexemplo.com.br|1133334444", "0000", "CNPJ")]
        [InlineData(1, "0000|ECOMM|1.0|2T2025|LOJA|11222333000181|110042490115|3550308|RUA|01001000|CENTRO|contato@lojaexemplo.com.br|1133334444", "0000", "IE")]
        [InlineData(1, "0000|ECOMM|1.0|2T2025|LOJA|11222333000181|110042490114|4106902|RUA|01001000|CENTRO|contato@lojaexemplo.com.br|1133334444", "0000", "COD_MUN")]
        [InlineData(1, "0000|ECOMM|1.0|2T2025|LOJA|11222333000181|110042490114|3550308|RUA|20040002|CENTRO|contato@lojaexemplo.com.br|1133334444", "0000", "CEP")]
        [InlineData(1, "0000|ECOMM|1.0|2T2025|LOJA|11222333000181|110042490114|3550308|RUA|01001000|CENTRO|contato.lojaexemplo.com.br|1133334444", "0000", "EMAIL")]
        [InlineData(4, L0010, "0010", "CNPJ")]
        [InlineData(3, "0010|CLIENTE|52998224715||3550308|RUA||BAIRRO|cliente@exemplo.com.br||", "0010", "CNPJ")]
        [InlineData(3, "0010|CLIENTE|44555666000181||3550308|RUA|01310100|BAIRRO|cliente@exemplo.com.br|11444|", "0010", "TELEFONE")]
        [InlineData(3, "0010|CLIENTE|44555666000181||3550308|RUA|01310100|BAIRRO|cliente@exemplo.com.br||semdominio", "0010", "URL")]
        [InlineData(4, "0990|5", "0990", "QTD_ LIN_0")]
        [InlineData(4, "0990|4.0", "0990", "QTD_ LIN_0")]
        // Fields of block 5: the CNPJ must come from a 0010, the codes from their tables, the dates
        // from the quarter of 0000.
        [InlineData(6, "5020|52998224725|1000", "5020", "CNPJ")]
        [InlineData(6, "5020|44555666000181|1600", "5020", "COD_ SERV")]
        [InlineData(7, "5030|44555666000181|15082025|1001|1|CAMISETA|UN|2,0000|50,00|100,00|0,00|01|SP", "5030", "DATA_OP")]
        [InlineData(7, "5030|44555666000181|15052025|1001|2|CAMISETA|UN|2,0000|50,00|100,00|0,00|01|SP", "5030", "PAG_COM")]
        [InlineData(7, "5030|44555666000181|15052025|1001|1|CAMISETA|UN|2,00|50,00|100,00|0,00|01|SP", "5030", "QUANT")]
        [InlineData(7, "5030|44555666000181|15052025|1001|1|CAMISETA|UN|2,0000|50,00|100,00|0,00|07|SP", "5030", "COD_PAG")]
        [InlineData(7, "5030|44555666000181|15052025|1001|1|CAMISETA|UN|2,0000|50,00|100,00|0,00|01|XX", "5030", "UF_COMP")]
        [InlineData(8, "5040|44555666000181|256.0.113.10|www.clienteexemplo.com.br|01012025|31122025", "5040", "IP_USR")]
        [InlineData(8, "5040|44555666000181|203.0.113.10|www.clienteexemplo.com.br|01012025|31022025", "5040", "DATA_FIM")]
        [InlineData(9, "5050|44555666000181|01012025|31122025|20052025|02|sp", "5050", "UF_COMPG")]
        [InlineData(9, "5050|44555666000181|01012025|31122025|20012025|02|SP", "5050", "DATA_OP")]
        [InlineData(10, "5060|44555666000181|203.0.113.10|www.clienteexemplo.com.br|29022025|31122025|25052025|SP", "5060", "DATA_IN")]
        [InlineData(10, "5060|52998224725|203.0.113.10|www.clienteexemplo.com.br|01012025|31122025|25052025|SP", "5060", "CNPJ/CPF")]
        [InlineData(11, "5070|44555666000181|30062025|2001|LIVRO|45,9|03|RJ", "5070", "VAL_ TOT")]
        [InlineData(11, "5070|44555666000181|30062025|2001|LIVRO|45,90|07|RJ", "5070", "COD_ PAG")]
        [InlineData(12, "5990|7", "5990", "QTD_LIN_5")]
        // Block 9: closing counts and the 9900 declarations.
        [InlineData(13, "9001|1", "9001", "IND_MOV")]
        [InlineData(14, "9900|0000|2", "9900", "QTD_REG_BLC")]
        [InlineData(14, "9900|0000|x", "9900", "QTD_REG_BLC")]
        [InlineData(14, "9900|9001|1", "9900", "REG_BLC")]
        [InlineData(14, "9900|0001|1", "9900", "REG_BLC")]
        [InlineData(27, "9990|14", "9990", "QTD_LIN_9")]
        [InlineData(28, "9999|27", "9999", "QTD_LIN")]
        [InlineData(5, "5101|0", "Inválido", "REG")]
        public void LinhaInvalidaGeraUmErroNoCampo(int numero, string linha, string tpRegistro, string campo)
        {
            IValidaRegistro registro = Validar(numero, linha);

            // Exactly one error is expected, on the given line, with no alert.
            CriticaTO erro = Assert.Single(registro.ListaErro);
            Assert.Equal(numero, erro.Linha);
            Assert.Equal(tpRegistro, erro.TpRegistro);
            Assert.Equal(campo, erro.Campo);
            Assert.Empty(registro.ListaAlerta);
        }

        [Theory]
        [InlineData(1, "0000|ECOMM|1.0|2T2025|LOJA|11222333000181|||RUA|01001000|CENTRO|contato@lojaexemplo.com.br|1133334444", "0000", "COD_MUN")]
        [InlineData(7, "5030||15052025|1001|1|CAMISETA|UN|2,0000|50,00|100,00|0,00|01|EX", "5030", "CNPJ")]
        [InlineData(11, "5070||30062025|2001|LIVRO|45,90|03|ex", "5070", "CNPJ")]
        public void CampoOpcionalVazioGeraAlertaSemErro(int numero, string linha, string tpRegistro, string campo)
        {
            IValidaRegistro registro = Validar(numero, linha);

            Assert.Empty(registro.ListaErro);
            CriticaTO alerta = Assert.Single(registro.ListaAlerta);
            Assert.Equal(tpRegistro, alerta.TpRegistro);
            Assert.Equal(campo, alerta.Campo);
        }

        /// <summary>
        /// These rows accept a CPF in 5070 and 0010 and a lower-case UF in 5060, with no error and
        /// no alert.
        /// </summary>
        [Theory]
        [InlineData(7, L5030)]
        [InlineData(10, "5060|44555666000181|203.0.113.10|www.clienteexemplo.com.br|01012025||25052025|sp")]
        [InlineData(11, "5070|52998224725|30062025|2001|LIVRO|45,90|03|RJ")]
        [InlineData(3, "0010|CLIENTE|52998224725||3550308|RUA||BAIRRO|cliente@exemplo.com.br||")]
        public void LinhaValidaNaoGeraCritica(int numero, string linha)
        {
            IValidaRegistro registro = Validar(numero, linha);

            Assert.Empty(registro.ListaErro);
            Assert.Empty(registro.ListaAlerta);
        }

        [Theory]
        [InlineData(9, "5050|44555666000181|01012025|31122025|20052025|02|SP")]
        [InlineData(10, "5060|44555666000181|203.0.113.10|www.clienteexemplo.com.br|01012025|31122025|25052025|SP")]
        [InlineData(11, "5070|44555666000181|30062025|2001|LIVRO|45,90|03|RJ")]
        public void DataDaOperacaoNaoDependeDaCultura(int numero, string linha)
        {
            // Under en-US the same dates must still fall inside the quarter, so parsing doesn't
            // depend on the thread culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            Assert.Empty(Validar(numero, linha).ListaErro);
        }

        [Theory]
        [InlineData("5050|44555666000181|01012025|31122025|20052025|02|SP")]
        [InlineData("5060|44555666000181|203.0.113.10|www.clienteexemplo.com.br|01012025|31122025|25052025|SP")]
        public void DataDaOperacaoSemPeriodoNo0000EErro(string linha)
        {
            Assert.Contains(Validar(1, linha).ListaErro, erro => erro.Campo == "DATA_OP");
        }
    }
}

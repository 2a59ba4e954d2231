/*
 * Checks the validation helpers that the record validators rely on, calling each through a
 * Validador: document numbers (CNPJ, CPF, São Paulo state registration), dates, quarters,
 * municipality codes, the UTF-8 byte order mark and the file and stream digests. Each case calls
 * one helper and compares its boolean or string result with the expected value. The cases that
 * need a file write it under a fixed name in the temp folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Eldanex.ValidaEcomm.BLL;
using Xunit;

namespace ValidaEcomm.Tests
{
    /// <summary>
    /// The helpers of Base that the record validators rest on.
    /// </summary>
    public class BaseTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test case, so every case gets a Validador of
        /// its own.
        /// </summary>
        private readonly Validador validador = new Validador();

        /// <summary>
        /// Only the bare 14-digit form with both check digits right passes: a change to either
        /// check digit, all zeros, 13 digits or the punctuated form all fail.
        /// </summary>
        [Theory]
        [InlineData("11222333000181", true)]
        [InlineData("11222333000191", false)]
        [InlineData("11222333000182", false)]
        [InlineData("00000000000000", false)]
        [InlineData("1122233300018", false)]
        [InlineData("11.222.333/0001-81", false)]
        public void ValidarCNPJ(string cnpj, bool valido)
        {
            Assert.Equal(valido, validador.ValidarCNPJ(cnpj));
        }

        /// <summary>
        /// A change to either check digit, a number of one repeated digit, or a letter among the
        /// digits each fail.
        /// </summary>
        [Theory]
        [InlineData("52998224725", true)]
        [InlineData("52998224715", false)]
        [InlineData("52998224726", false)]
        [InlineData("11111111111", false)]
        [InlineData("5299822472a", false)]
        public void ValidarCPF(string cpf, bool valido)
        {
            Assert.Equal(valido, validador.ValidarCPF(cpf));
        }

        /// <summary>
        /// Changing the ninth digit or the last one makes the number fail, and so does dropping to
        /// 11 digits.
        /// </summary>
        [Theory]
        [InlineData("110042490114", true)]
        [InlineData("110042491114", false)]
        [InlineData("110042490115", false)]
        [InlineData("11004249011", false)]
        public void ValidarInscEstadualSP(string ie, bool valida)
        {
            Assert.Equal(valida, validador.ValidarInscEstadualSP(ie));
        }

        /// <summary>
        /// 29 February passes only in the leap year 2024, and 31 April fails, so the check tests
        /// real calendar dates and not only the digit pattern.
        /// </summary>
        [Theory]
        [InlineData("29022024", true)]
        [InlineData("29022025", false)]
        [InlineData("31042025", false)]
        [InlineData("31122025", true)]
        [InlineData("15132025", false)]
        [InlineData("1505202", false)]
        public void ValidarDataDDMMYYYY(string data, bool valida)
        {
            Assert.Equal(valida, validador.ValidarDataDDMMYYYY(data));
        }

        /// <summary>
        /// The accepted shape is one quarter digit from 1 to 4, the letter T and a four-digit year.
        /// </summary>
        [Theory]
        [InlineData("2T2025", true)]
        [InlineData("5T2025", false)]
        [InlineData("2T25", false)]
        [InlineData("2X2025", false)]
        public void ValidarTrimestreNTAAAA(string trimestre, bool valido)
        {
            Assert.Equal(valido, validador.ValidarTrimestreNTAAAA(trimestre));
        }

        /// <summary>
        /// Months 3/4 and 9/10 sit on quarter boundaries. The result is the quarter digit alone,
        /// with no T and no year.
        /// </summary>
        [Theory]
        [InlineData(3, "1")]
        [InlineData(4, "2")]
        [InlineData(9, "3")]
        [InlineData(10, "4")]
        public void RetornarTrimestreData(int mes, string trimestre)
        {
            Assert.Equal(trimestre, validador.RetornarTrimestreData(new DateTime(2025, mes, 1)));
        }

        /// <summary>
        /// EF BB BF is the UTF-8 byte order mark. No mark, the UTF-16 little-endian mark (FF FE)
        /// and a mark cut to two bytes all fail, so all three bytes must open the file.
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 0xEF, 0xBB, 0xBF, 0x30, 0x30 }, true)]
        [InlineData(new byte[] { 0x30, 0x30, 0x30, 0x30 }, false)]
        [InlineData(new byte[] { 0xFF, 0xFE, 0x30, 0x00 }, false)]
        [InlineData(new byte[] { 0xEF, 0xBB }, false)]
        public void ValidarArquivoUTF8ExigeBOM(byte[] inicio, bool valido)
        {
            // Every case reuses one temp name and overwrites it, which works because the tests run
            // one at a time.
            string caminho = Path.Combine(Path.GetTempPath(), "utf8_teste.txt");
            File.WriteAllBytes(caminho, inicio);

            Assert.Equal(valido, validador.ValidarArquivoUTF8(caminho));
        }

        /// <summary>
        /// Two listed codes pass, while a code one digit off and a code from another range fail.
        /// </summary>
        [Theory]
        [InlineData(3550308, true)]
        [InlineData(3500105, true)]
        [InlineData(3550309, false)]
        [InlineData(4106902, false)]
        public void ValidarCodigoMunicipioSoAceitaSaoPaulo(int codigo, bool valido)
        {
            Assert.Equal(valido, validador.ValidarCodigoMunicipio(codigo));
        }

        [Fact]
        public void GerarHashEEstavelEMudaComUmByte()
        {
            string caminho = Path.Combine(Path.GetTempPath(), "hash_teste.txt");
            File.WriteAllText(caminho, "0000|ECOMM|1.0|2T2025", Encoding.ASCII);
            string hash = validador.GerarHash(caminho);

            // The digest is 16 bytes written as upper-case hex pairs joined by hyphens.
            Assert.Matches("^([0-9A-F]{2}-){15}[0-9A-F]{2}$", hash);
            Assert.Equal(hash, validador.GerarHash(caminho));
            // Changing one character ('2' to '3') must change the digest.
            File.WriteAllText(caminho, "0000|ECOMM|1.0|3T2025", Encoding.ASCII);
            Assert.NotEqual(hash, validador.GerarHash(caminho));
        }

        [Fact]
        public void CompararHashSoAceitaMunicipiosXmlComAHashEsperada()
        {
            // The table is read from beside the BLL assembly. The temp copy also fails, so the
            // result depends on content and not on path.
            string municipios = Path.GetDirectoryName(typeof(Base).Assembly.Location) + "\\Municipios.xml";
            string copia = Path.Combine(Path.GetTempPath(), "Municipios.xml");
            File.Copy(municipios, copia, true);

            // The shipped table is not the one the fixed expected hash was made from.
            Assert.False(validador.CompararHash(municipios));
            Assert.False(validador.CompararHash(copia));
            // A missing file gives false instead of an exception.
            Assert.False(validador.CompararHash(municipios + ".inexistente"));
        }

        [Fact]
        public void HashLeDaPosicaoAtualAteOFim()
        {
            using (MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes("abc")))
            {
                // From position 0 the whole of "abc" is hashed. From position 1 only "bc" is
                // hashed, so Hash reads from where the stream stands and does not rewind it.
                Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", validador.Hash(stream));
                stream.Position = 1;
                Assert.NotEqual("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", validador.Hash(stream));
            }
        }
    }
}

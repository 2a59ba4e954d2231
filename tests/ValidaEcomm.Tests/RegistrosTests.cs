using System.Linq;
using Eldanex.ValidaEcomm.BLL;
using Xunit;

// The validators share static lists (CNPJs, period) and the log files, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValidaEcomm.Tests
{
    public class RegistrosTests
    {
        [Fact]
        public void NumeroIncorretoDeCamposGeraErroDoRegistroSemCampo()
        {
            Validador validador = new Validador();
            validador.CriarInstanciaValidacao("0990|4|x", 4);
            validador.ValidadorRegistro.ValidaRegistro("0990|4|x", 4);

            var erro = validador.ValidadorRegistro.ListaErro.Single();
            Assert.Equal(4, erro.Linha);
            Assert.Equal("0990", erro.TpRegistro);
            Assert.Null(erro.Campo);
            Assert.Contains("número incorreto de campos", erro.Erro);
        }
    }
}

/*
 * Runs the validation pipeline in-process through Program.ValidarArquivo, and as the real
 * executable under mono, to check counts, the error log, exit codes and console messages. Executar
 * copies the built program to a temp folder and rewrites its config so that the installer page
 * points at a chosen address. A throwaway HTTP listener then serves a page naming an installer,
 * which exercises the newer-version notice. Port 1 on loopback stands for an unreachable page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Eldanex.ValidaEcomm.BLL;
using ValidaMov_Ecomm;
using Xunit;

namespace ValidaEcomm.Tests
{
    public class ProgramaTests
    {
        [Fact]
        public void ArquivoValidoNaoTemErroMesmoValidadoDuasVezes()
        {
            // A second run on a fresh Validador must give the same clean result, so state kept in
            // the shared static lists or the log files must not carry over.
            for (int vez = 0; vez < 2; vez++)
            {
                Validador validador = new Validador();
                Program.ValidarArquivo(validador, Exemplo.Caminho);

                Assert.Equal(0, validador.ContadorErro);
                Assert.Equal(0, validador.ContadorAlerta);
                // The log written for a clean file is empty, and the file's CNPJ and quarter come
                // from record 0000.
                Assert.Equal(28, validador.TotalLinhas);
                Assert.Equal("", File.ReadAllText(validador.PathArquivoErro));
                Assert.Equal("11222333000181", validador.CnpjArquivo);
                Assert.Equal("2T2025", validador.TrimestreArquivo);
            }
        }

        [Fact]
        public void CampoInvalidoERegistroForaDeOrdemSaoContadosEGravadosNoLog()
        {
            string[] linhas = Exemplo.Linhas();
            linhas[0] = linhas[0].Replace("|1133334444", "|113");
            string linha5030 = linhas[6];
            linhas[6] = linhas[7];
            linhas[7] = linha5030;

            var resultado = Executar("http://127.0.0.1:1/", Exemplo.Gravar(linhas));

            // Exit code 1 means the file was read but has errors.
            Assert.Equal(1, resultado.Item1);
            Assert.Contains("Linhas: 28", resultado.Item2);
            Assert.Contains("Erros: 2 (bloco 0: 1, bloco 5: 1, bloco 9: 0)", resultado.Item2);
            // Each log line is line;message;record;field, read from the path that a fresh
            // Validador reports.
            var log = File.ReadAllLines(new Validador().PathArquivoErro).Select(l => l.Split(';')).ToList();
            Assert.Equal(2, log.Count);
            Assert.Contains(log, l => l[0] == "1" && l[2] == "0000" && l[3] == "TELEFONE");
            Assert.Contains(log, l => l[0] == "8" && l[2] == "5030" && l[1].Contains("ordem crescente"));
        }

        [Theory]
        [InlineData(null, "Informe o caminho do arquivo")]
        [InlineData("inexistente.txt", "Arquivo não encontrado")]
        [InlineData("sem_bom.txt", "UTF-8 (com BOM)")]
        public void EntradaInvalidaDizOQueFaltaESaiComDois(string arquivo, string mensagem)
        {
            if (arquivo == "sem_bom.txt")
            {
                arquivo = Path.Combine(Path.GetTempPath(), arquivo);
                // The example is rewritten in UTF-8 with no byte order mark.
                File.WriteAllText(arquivo, File.ReadAllText(Exemplo.Caminho), new UTF8Encoding(false));
            }

            var resultado = Executar("http://127.0.0.1:1/", arquivo);

            // Exit code 2 means unusable input. No version notice may appear, since port 1 has no
            // page.
            Assert.Equal(2, resultado.Item1);
            Assert.Contains(mensagem, resultado.Item2);
            Assert.DoesNotContain("disponível", resultado.Item2);
        }

        /// <summary>
        /// The program's own version is 1.0.0.0; the page lists the installer in the form that
        /// App.config's regular expressions read.
        /// </summary>
        [Theory]
        [InlineData("Instalador_v2_0_0.exe", "2.0.0.0")]
        [InlineData("Instalador_v1_0_1.exe", "1.0.1.0")]
        [InlineData("Instalador_v1_0_0_7.exe", "1.0.0.7")]
        [InlineData("Instalador_v1_0_0.exe", null)]
        [InlineData("Instalador_v0_9_9.exe", null)]
        [InlineData("nenhum instalador", null)]
        public void VersaoDoSiteMaisNovaEAvisada(string instalador, string versaoNova)
        {
            // Binding to port 0 and stopping at once yields a free port for the HTTP listener.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            using (HttpListener http = new HttpListener())
            {
                http.Prefixes.Add("http://127.0.0.1:" + porta + "/instalador/");
                http.Start();
                // GetContext blocks until the program requests the page, and then answers that
                // single request with a link to the given installer name.
                Task servir = Task.Run(() =>
                {
                    HttpListenerContext contexto = http.GetContext();
                    byte[] pagina = Encoding.UTF8.GetBytes("<html><body><a href=\"/download/" + instalador + "\">Baixar</a></body></html>");
                    contexto.Response.OutputStream.Write(pagina, 0, pagina.Length);
                    contexto.Response.Close();
                });

                // With no file, the program exits with 2, but it still checks the site and prints
                // the notice first.
                var resultado = Executar("http://127.0.0.1:" + porta + "/instalador/", null);

                // The wait proves that the page was actually requested.
                Assert.True(servir.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal(2, resultado.Item1);
                if (versaoNova == null)
                    Assert.DoesNotContain("disponível", resultado.Item2);
                else
                    Assert.Contains("Está disponível a versão " + versaoNova + " (versão atual: 1.0.0.0)", resultado.Item2);
            }
        }

        [Fact]
        public void VersaoDoSiteSemPaginaEVazia()
        {
            // The first pattern finds the installer name and the second extracts its version part.
            Verificador verificador = new Verificador("http://127.0.0.1:1/instalador/", @"Instalador_v\d+(_\d+)+\.exe", @"v\d+(_\d+)+");

            // An unreachable page leaves VersaoSite empty and counts as the same version.
            Assert.True(verificador.VersaoSoftwareIgualVersaoSite());
            Assert.Equal("", verificador.VersaoSite);
        }

        /// <summary>
        /// Runs ValidaMov_Ecomm.exe under mono from a copy of the test folder whose App.config
        /// points the installer page at the given address.
        /// </summary>
        private static Tuple<int, string> Executar(string uriInstalador, string arquivo)
        {
            string origem = AppDomain.CurrentDomain.BaseDirectory;
            string pasta = Path.Combine(Path.GetTempPath(), "ValidaMovEcommPrograma");
            Directory.CreateDirectory(pasta);
            // Only binaries and XML files are copied, so the config is written separately with the
            // replaced address.
            foreach (string item in Directory.GetFiles(origem).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe") || f.EndsWith(".xml")))
            {
                File.Copy(item, Path.Combine(pasta, Path.GetFileName(item)), true);
            }
            string config = File.ReadAllText(Path.Combine(origem, "ValidaMov_Ecomm.exe.config"))
                .Replace("http://localhost:8080/instalador/", uriInstalador);
            File.WriteAllText(Path.Combine(pasta, "ValidaMov_Ecomm.exe.config"), config);

            // The file path is quoted so that paths with spaces reach the program as a single
            // argument.
            ProcessStartInfo inicio = new ProcessStartInfo("mono", "ValidaMov_Ecomm.exe" + (arquivo == null ? "" : " \"" + arquivo + "\""));
            inicio.WorkingDirectory = pasta;
            inicio.UseShellExecute = false;
            inicio.RedirectStandardOutput = true;
            inicio.StandardOutputEncoding = Encoding.UTF8;
            using (Process processo = Process.Start(inicio))
            {
                // Standard output is read to the end before waiting, so a full pipe cannot block
                // the child. The child gets 60 seconds to exit.
                string saida = processo.StandardOutput.ReadToEnd();
                Assert.True(processo.WaitForExit(60000));
                return Tuple.Create(processo.ExitCode, saida);
            }
        }
    }
}

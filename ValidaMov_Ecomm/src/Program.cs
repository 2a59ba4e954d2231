/*
 * Validates a file named on the command line and, when it has no errors, shows its receipt in a
 * window. Main prints a notice when the versions differ, then checks the argument, the file's
 * existence and its encoding, and returns 2 if any of these fails. ValidarArquivo feeds each line
 * to one Validador, and Main then prints that validator's counters and log paths. Exit code 1
 * means validation errors were found; otherwise a MidiaTO is filled from the validator's state,
 * shown by frmRelatorioTransmissao, and 0 is returned.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Eldanex.ValidaEcomm.BLL;
using Eldanex.ValidaEcomm.Entity;

namespace ValidaMov_Ecomm
{
    public static class Program
    {
        #region .: Métodos :.

        /// <summary>
        /// Valida o arquivo informado na linha de comando, grava os logs de erros e alertas e, se não
        /// houver erro, abre o recibo da mídia.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Verificador verificador = new Verificador(ConfigurationManager.AppSettings["UriInstaladorComercioEletronico"],
                ConfigurationManager.AppSettings["RegexNomeInstalador"], ConfigurationManager.AppSettings["RegexVersaoInstalador"]);
            // The version notice is only printed; validation goes on whatever the result.
            if (!verificador.VersaoSoftwareIgualVersaoSite())
            {
                Console.WriteLine("Está disponível a versão {0} (versão atual: {1}).", verificador.VersaoSite, verificador.VersaoAtual);
            }

            // Exit code 2 marks a usage or input problem, distinct from 1, which marks a file that
            // failed validation.
            if (args.Length == 0)
            {
                Console.WriteLine("Informe o caminho do arquivo a validar: ValidaMov_Ecomm.exe <arquivo>");
                return 2;
            }

            string caminho = args[0];
            Validador validador = new Validador();

            if (!File.Exists(caminho))
            {
                Console.WriteLine("Arquivo não encontrado: {0}", caminho);
                return 2;
            }
            if (!validador.ValidarArquivoUTF8(caminho))
            {
                Console.WriteLine("O arquivo deve estar codificado em UTF-8 (com BOM): {0}", caminho);
                return 2;
            }

            ValidarArquivo(validador, caminho);

            Console.WriteLine("Linhas: {0}", validador.TotalLinhas);
            Console.WriteLine("Erros: {0} (bloco 0: {1}, bloco 5: {2}, bloco 9: {3})", validador.ContadorErro,
                validador.TotalErroBloco0, validador.TotalErroBloco5, validador.TotalErroBloco9);
            Console.WriteLine("Alertas: {0}", validador.ContadorAlerta);
            Console.WriteLine("Log de erros: {0}", validador.PathArquivoErro);
            Console.WriteLine("Log de alertas: {0}", validador.PathArquivoAlerta);

            // Any error stops here with 1, so a receipt is produced only when ContadorErro is
            // zero; alerts alone do not block it.
            if (validador.ContadorErro > 0)
            {
                return 1;
            }

            MidiaTO midiaTO = new MidiaTO();
            midiaTO.NomeArquivo = Path.GetFileName(caminho);
            midiaTO.CNPJ = validador.CnpjArquivo;
            midiaTO.Periodo = validador.TrimestreArquivo;
            midiaTO.TotalLinhas = validador.TotalLinhas;
            midiaTO.Hash = validador.GerarHash(caminho);
            midiaTO.DataGeracao = DateTime.Now;

            Application.EnableVisualStyles();
            // Application.Run blocks until the receipt form closes, so 0 is returned only after
            // that.
            Application.Run(new frmRelatorioTransmissao { MidiaTO = midiaTO });
            return 0;
        }

        /// <summary>
        /// Passa cada linha do arquivo, na ordem e numerada a partir de 1, pelo validador, gravando
        /// os logs, e ao final valida as ocorrências dos registros.
        /// </summary>
        public static void ValidarArquivo(Validador validador, string caminho)
        {
            // The lists of CNPJs and the period are shared by every validator, and the logs are
            // only appended to.
            validador.LimparCNPJs();
            validador.LimparPeriodo();
            // File.Delete raises no error when the log file does not exist, so a first run needs
            // no check. Deleting before the loop keeps a previous run's entries out of these logs.
            File.Delete(validador.PathArquivoErro);
            File.Delete(validador.PathArquivoAlerta);

            int nLinha = 0;
            // ReadLines reads the file one line at a time, and nLinha counts from 1 so that
            // reported line numbers match the file.
            foreach (string linha in File.ReadLines(caminho, Encoding.UTF8))
            {
                nLinha++;
                // ValidadorRegistro is read only after CriarInstanciaValidacao has run for the
                // same line, so these calls must stay in this order.
                validador.ValidarHierarquia(linha, nLinha);
                validador.CriarInstanciaValidacao(linha, nLinha);
                validador.ValidadorRegistro.ValidaRegistro(linha, nLinha);
                // Each line's errors and alerts are added to the logs before the next line is
                // read.
                validador.AddErroArquivo(validador.ValidadorRegistro.ListaErro);
                validador.AddAlertaArquivo(validador.ValidadorRegistro.ListaAlerta);
            }

            // Runs once, after every line has been passed through the validator.
            validador.ValidaOcorrencia();
        }

        #endregion
    }
}

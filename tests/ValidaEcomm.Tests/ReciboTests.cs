/*
 * Opens the receipt form with a filled MidiaTO and reads what its report viewer shows, line by
 * line. It also checks that a logo image is loaded and that the form's single button closes and
 * disposes it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Eldanex.ValidaEcomm.Entity;
using Microsoft.Reporting.WinForms;
using ValidaMov_Ecomm;
using Xunit;

namespace ValidaEcomm.Tests
{
    public class ReciboTests
    {
        [Fact]
        public void ReciboMostraOsDadosDaMidiaEmPtBrEFechaNoBotao()
        {
            MidiaTO midiaTO = new MidiaTO();
            midiaTO.NomeArquivo = "movimento.txt";
            midiaTO.CNPJ = "11222333000181";
            midiaTO.Periodo = "2T2025";
            midiaTO.TotalLinhas = 28;
            midiaTO.Hash = "F4-80-70-FE-7B-35-FB-DC-F2-2C-DD-F8-0D-25-14-10";
            midiaTO.DataGeracao = new DateTime(2025, 7, 1, 9, 5, 30);

            // The test reads the viewer right after Show, without calling RefreshReport itself.
            frmRelatorioTransmissao recibo = new frmRelatorioTransmissao { MidiaTO = midiaTO };
            recibo.Show();

            ReportViewer viewer = recibo.Controls.OfType<ReportViewer>().Single();
            // The viewer's first child holds the rendered text, one line per report text box.
            // Empty lines are dropped.
            string[] linhas = viewer.Controls[0].Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[]
            {
                "Arquivo: movimento.txt",
                "CNPJ: 11222333000181",
                "Período: 2T2025",
                "Total de linhas: 28",
                "Código de autenticação: F4-80-70-FE-7B-35-FB-DC-F2-2C-DD-F8-0D-25-14-10",
                "Data de geração: 01/07/2025 09:05:30",
            }, linhas);
            Assert.NotNull(recibo.Controls.OfType<PictureBox>().Single().Image);

            recibo.Controls.OfType<Button>().Single().PerformClick();
            // Closing a form opened with Show disposes it.
            Assert.True(recibo.IsDisposed);
        }
    }
}

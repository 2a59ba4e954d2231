// Stand-in for Microsoft.Reporting.WinForms (no registry here serves the report viewer):
// only the members that the receipt form uses.
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Visualizador simples: mostra o relatório local como texto, uma linha por Textbox.
    /// </summary>
    public class ReportViewer : UserControl
    {
        private readonly Label conteudo = new Label();

        public ReportViewer()
        {
            conteudo.Dock = DockStyle.Fill;
            conteudo.BackColor = System.Drawing.Color.White;
            Controls.Add(conteudo);
        }

        public LocalReport LocalReport { get; } = new LocalReport();

        public IReportViewerMessages Messages { get; set; }

        public bool ShowBackButton { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowFindControls { get; set; }
        public bool ShowPageNavigationControls { get; set; }
        public bool ShowRefreshButton { get; set; }
        public bool ShowStopButton { get; set; }

        public ZoomMode ZoomMode { get; set; }

        /// <summary>
        /// O stand-in tem um único modo de exibição: o texto do relatório.
        /// </summary>
        public void SetDisplayMode(DisplayMode mode)
        {
        }

        public void RefreshReport()
        {
            if (Messages != null)
            {
                conteudo.Text = Messages.ProgressText;
                conteudo.Refresh();
            }
            conteudo.Text = LocalReport.Renderizar();
        }
    }
}

/*
 * Shows a receipt for one MidiaTO in the embedded ReciboMid report. The caller assigns the MidiaTO
 * property. When the form loads, it switches the UI thread to Brazilian Portuguese culture and
 * binds that object to the binding source the designer wired to the report's DataSet1. It then
 * installs Portuguese toolbar labels and renders the report in print layout at page width. The
 * nested message class supplies those labels to the viewer, and the Fechar button closes the form.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Eldanex.ValidaEcomm.Entity;
using System.Globalization;

namespace ValidaMov_Ecomm
{
    public partial class frmRelatorioTransmissao : Form
    {
        /// <summary>
        /// Builds the logo, report viewer and button, and registers the Load and Click handlers. No
        /// data is bound yet, so the report has nothing to show until the Load handler runs.
        /// </summary>
        public frmRelatorioTransmissao()
        {
            InitializeComponent();
        }

        #region .: Declaração de Variavéis :.

        /// <summary>
        /// Backing field for the receipt data. It is read only in the Load handler, so a value
        /// assigned after the form has loaded will not reach the report unless it is refreshed
        /// again.
        /// </summary>
        private MidiaTO midiaTO;

        #endregion

        #region .: Propriedades :.

        /// <summary>
        /// Set this before calling Show or ShowDialog, because the Load event copies the current
        /// value into the binding source only once.
        /// </summary>
        public MidiaTO MidiaTO
        {
            get { return midiaTO; }
            set { midiaTO = value; }
        }

        #endregion
        
        #region .: Métodos :.

        /// <summary>
        /// Runs once, when the form is first shown. The steps go in this order: set culture, bind
        /// data, set labels, set the view, then refresh. This way the single render triggered by
        /// RefreshReport uses all the settings.
        /// </summary>
        private void frmRelatorioTransmissao_Load(object sender, EventArgs e)
        {
            // Replaces the culture of the calling thread, which is the UI thread. It stays pt-BR
            // for that thread after this form closes, and so affects later formatting elsewhere in
            // the application.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // A BindingSource given a single non-list object exposes it as a one-item list. The
            // report's DataSet1 therefore sees exactly one MidiaTO row, which is the receipt being
            // shown.
            midiaTOBindingSource.DataSource = midiaTO;

            // Assigning a custom IReportViewerMessages makes the viewer take its toolbar, menu and
            // progress texts from this instance instead of its built-in strings.
            CCustomMessageClass messages = new CCustomMessageClass();
            reportViewer1.Messages = messages;

            // Print layout shows the report paginated as it would print, rather than in the
            // continuous interactive view.
            reportViewer1.SetDisplayMode(DisplayMode.PrintLayout);
            // Reapplies the page-width zoom already set in the designer, right after the display
            // mode change, so the printed page fills the viewer's width.
            reportViewer1.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.PageWidth;
            // Starts the local report rendering with the bound data. Before this call the viewer
            // shows no report content.
            reportViewer1.RefreshReport();
        }

        /// <summary>
        /// Answers the ReportViewer's label requests. Each property returns a fixed string. The
        /// Portuguese ones cover export, page setup, print, print layout, zoom and the loading
        /// message.
        /// </summary>
        public class CCustomMessageClass : Microsoft.Reporting.WinForms.IReportViewerMessages
        {

            #region IReportViewerMessages Members

            /// <summary>
            /// Used for both the export toolbar button tooltip and, through ExportMenuItemText, the
            /// matching menu item, so both show the same text.
            /// </summary>
            public string ExportButtonToolTip
            {
                get
                {
                    return "Exportar";
                }
            }

            public string ExportMenuItemText
            {
                get
                {
                    return "Exportar";
                }
            }

            /// <summary>
            /// Page setup button and menu item share the same label, "Configurar Página...".
            /// </summary>
            public string PageSetupButtonToolTip
            {
                get
                {
                    return "Configurar Página...";
                }
            }

            public string PageSetupMenuItemText
            {
                get
                {
                    return "Configurar Página...";
                }
            }

            /// <summary>
            /// The print tooltip and PrintMenuItemText both return "Imprimir...". Change them
            /// together to keep the button and the menu consistent.
            /// </summary>
            public string PrintButtonToolTip
            {
                get
                {
                    return "Imprimir...";
                }
            }

            /// <summary>
            /// Label for the print-layout toggle, which matches the display mode the Load handler
            /// selects.
            /// </summary>
            public string PrintLayoutButtonToolTip
            {
                get
                {
                    return "Visualizar Impressão";
                }
            }

            public string PrintLayoutMenuItemText
            {
                get
                {
                    return "Visualizar Impressão";
                }
            }

            public string PrintMenuItemText
            {
                get
                {
                    return "Imprimir...";
                }
            }

            /// <summary>
            /// Texts for the two fixed zoom choices; page width is the one the form starts in.
            /// </summary>
            public string ZoomToPageWidth
            {
                get
                {
                    return "Largura da Página";
                }
            }

            public string ZoomToWholePage
            {
                get
                {
                    return "Página Inteira";
                }
            }

            #endregion

            #region IReportViewerMessages Members

            public string BackButtonToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string BackMenuItemText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string ChangeCredentialsText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string CurrentPageTextBoxToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string DocumentMapButtonToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string DocumentMapMenuItemText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string FalseValueText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string FindButtonText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string FindButtonToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string FindNextButtonText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string FindNextButtonToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string FirstPageButtonToolTip
            {
                get { return "Add your custom text here."; }
            }

            public string LastPageButtonToolTip
            {
                get { return "Add your custom text here."; }
            }

            public string NextPageButtonToolTip
            {
                get { return "Add your custom text here."; }
            }

            public string NoMoreMatches
            {
                get { return "Add your custom text here."; }
            }

            public string NullCheckBoxText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string NullCheckBoxToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string NullValueText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string PageOf
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string ParameterAreaButtonToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string PasswordPrompt
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string PreviousPageButtonToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            /// <summary>
            /// Shown by the viewer while RefreshReport is rendering, which is the first thing the
            /// user sees after the form opens.
            /// </summary>
            public string ProgressText
            {
                get
                {
                    return "Carregando, aguarde...";
                }
            }

            public string RefreshButtonToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string RefreshMenuItemText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string SearchTextBoxToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string SelectAValue
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string SelectAll
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string StopButtonToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string StopMenuItemText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string TextNotFound
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string TotalPagesToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string TrueValueText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string UserNamePrompt
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string ViewReportButtonText
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            public string ViewReportButtonToolTip
            {
                get
                {
                    return "Add your custom text here.";
                }
            }

            /// <summary>
            /// The zoom control tooltip and ZoomMenuItemText both return "Zoom".
            /// </summary>
            public string ZoomControlToolTip
            {
                get
                {
                    return "Zoom";
                }
            }

            public string ZoomMenuItemText
            {
                get
                {
                    return "Zoom";
                }
            }

            #endregion

        }

        /// <summary>
        /// Wired to the Fechar button in the designer. Closing disposes the form along with the
        /// components container the designer created.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
             this.Close();
        }

        private void reportViewer1_Load(object sender, EventArgs e)
        {

        }
        #endregion
    }
}

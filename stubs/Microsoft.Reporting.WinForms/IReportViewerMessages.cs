// Stand-in for Microsoft.Reporting.WinForms (no registry here serves the report viewer):
// only the members that the receipt form uses.
namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Textos da barra do visualizador. O stand-in não tem barra de ferramentas: lê só o texto de
    /// progresso, mostrado enquanto o relatório é processado.
    /// </summary>
    public interface IReportViewerMessages
    {
        string ProgressText { get; }
    }
}

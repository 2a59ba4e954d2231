// Stand-in for Microsoft.Reporting.WinForms (no registry here serves the report viewer):
// only the members that the receipt form uses.
namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Liga um conjunto de dados do relatório (pelo nome) a um objeto: uma lista ou um BindingSource.
    /// </summary>
    public class ReportDataSource
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }
}

// Stand-in for Microsoft.Reporting.WinForms (no registry here serves the report viewer):
// only the members that the receipt form uses.
namespace Microsoft.Reporting.WinForms
{
    public enum ZoomMode
    {
        Percent,
        FullPage,
        PageWidth
    }

    public enum DisplayMode
    {
        Normal,
        PrintLayout
    }
}

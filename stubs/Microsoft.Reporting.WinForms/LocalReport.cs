// Stand-in for Microsoft.Reporting.WinForms (no registry here serves the report viewer):
// only the members that the receipt form uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Relatório local lido de um recurso embutido (RDLC). Cada Textbox do corpo vira uma linha:
    /// texto literal como está e =Fields!X.Value com o valor do campo na cultura atual.
    /// </summary>
    public class LocalReport
    {
        private string reportEmbeddedResource;
        private Assembly assemblyRelatorio;

        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();

        /// <summary>
        /// Nome do recurso, procurado no assembly que atribuiu esta propriedade.
        /// </summary>
        public string ReportEmbeddedResource
        {
            get { return reportEmbeddedResource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                reportEmbeddedResource = value;
                assemblyRelatorio = Assembly.GetCallingAssembly();
            }
        }

        internal string Renderizar()
        {
            XDocument relatorio;
            using (Stream stream = assemblyRelatorio == null ? null : assemblyRelatorio.GetManifestResourceStream(reportEmbeddedResource))
            {
                if (stream == null)
                    throw new InvalidOperationException("Relatório não encontrado: " + reportEmbeddedResource);
                relatorio = XDocument.Load(stream);
            }

            StringBuilder texto = new StringBuilder();
            // Each Textbox's values become one plain text line with no layout. The real
            // LocalReport renders the report's full layout instead.
            foreach (XElement textbox in Elementos(relatorio.Root, "Textbox"))
            {
                foreach (XElement valor in Elementos(textbox, "TextRun").SelectMany(run => run.Elements().Where(e => e.Name.LocalName == "Value")))
                {
                    texto.Append(valor.Value.StartsWith("=") ? ValorCampo(relatorio, valor.Value) : valor.Value);
                }
                texto.AppendLine();
            }
            return texto.ToString();
        }

        private string ValorCampo(XDocument relatorio, string expressao)
        {
            // Only a bare =Fields!Name.Value expression is handled here, and any other expression
            // throws. The real report evaluates full RDL expressions.
            Match campo = Regex.Match(expressao, @"^=Fields!(\w+)\.Value$");
            if (!campo.Success)
                throw new NotSupportedException("Expressão não suportada: " + expressao);

            // The DataSet that declares the field names the data source and the property to read.
            XElement field = Elementos(relatorio.Root, "Field").FirstOrDefault(f => (string)f.Attribute("Name") == campo.Groups[1].Value);
            if (field == null)
                throw new InvalidOperationException("Campo não declarado no relatório: " + campo.Groups[1].Value);
            string dataSet = (string)field.Ancestors().First(a => a.Name.LocalName == "DataSet").Attribute("Name");
            string dataField = Elementos(field, "DataField").Select(d => d.Value).FirstOrDefault() ?? campo.Groups[1].Value;

            ReportDataSource fonte = DataSources.FirstOrDefault(d => d.Name == dataSet);
            if (fonte == null)
                throw new InvalidOperationException("Fonte de dados não informada: " + dataSet);
            object item = fonte.Value is IEnumerable lista ? lista.Cast<object>().FirstOrDefault() : fonte.Value;
            if (item == null)
                throw new InvalidOperationException("Fonte de dados sem registro: " + dataSet);

            PropertyInfo propriedade = item.GetType().GetProperty(dataField);
            if (propriedade == null)
                throw new InvalidOperationException("Campo não encontrado em " + item.GetType().Name + ": " + dataField);
            return Convert.ToString(propriedade.GetValue(item, null), CultureInfo.CurrentCulture);
        }

        private static IEnumerable<XElement> Elementos(XElement pai, string nome)
        {
            return pai.Descendants().Where(e => e.Name.LocalName == nome);
        }
    }
}

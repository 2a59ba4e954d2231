using System;
using System.IO;
using System.Text;

namespace ValidaEcomm.Tests
{
    /// <summary>
    /// The README's example file (a valid ECOMM file, copied beside the tests) and variants of it.
    /// </summary>
    internal static class Exemplo
    {
        public static readonly string Caminho = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "movimento.txt");

        public static string[] Linhas()
        {
            return File.ReadAllLines(Caminho, Encoding.UTF8);
        }

        /// <summary>
        /// Writes the lines as UTF-8 with BOM to a temp file and returns its path.
        /// </summary>
        public static string Gravar(string[] linhas, string nome = "movimento_teste.txt")
        {
            string caminho = Path.Combine(Path.GetTempPath(), nome);
            File.WriteAllText(caminho, string.Join("\r\n", linhas) + "\r\n", new UTF8Encoding(true));
            return caminho;
        }
    }
}

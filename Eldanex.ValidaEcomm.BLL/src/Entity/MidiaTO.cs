using System;

namespace Eldanex.ValidaEcomm.Entity
{
    /// <summary>
    /// Dados de um arquivo validado, impressos no recibo da mídia.
    /// </summary>
    public class MidiaTO
    {
        #region Propriedades

        /// <summary>
        /// Nome do arquivo
        /// </summary>
        public string NomeArquivo { get; set; }
        /// <summary>
        /// CNPJ do registro 0000
        /// </summary>
        public string CNPJ { get; set; }
        /// <summary>
        /// Período (trimestre) do registro 0000
        /// </summary>
        public string Periodo { get; set; }
        /// <summary>
        /// Total de linhas do arquivo
        /// </summary>
        public int TotalLinhas { get; set; }
        /// <summary>
        /// Código de autenticação da mídia (hash do arquivo)
        /// </summary>
        public string Hash { get; set; }
        /// <summary>
        /// Data de geração do recibo
        /// </summary>
        public DateTime DataGeracao { get; set; }

        #endregion
    }
}

namespace Eldanex.ValidaEcomm.Entity
{
    /// <summary>
    /// Uma crítica (erro ou alerta) encontrada na validação de uma linha do arquivo.
    /// </summary>
    public class CriticaTO
    {
        #region Propriedades

        /// <summary>
        /// Linha do arquivo
        /// </summary>
        public int Linha { get; set; }
        /// <summary>
        /// Descrição da crítica
        /// </summary>
        public string Erro { get; set; }
        /// <summary>
        /// Registro (campo REG) da linha
        /// </summary>
        public string TpRegistro { get; set; }
        /// <summary>
        /// Campo criticado
        /// </summary>
        public string Campo { get; set; }

        #endregion
    }
}

namespace Eldanex.ValidaEcomm.BLL
{
    /// <summary>
    /// Simple holder for an authorized person's CPF/CNPJ and a quarter range; quarters are kept as
    /// strings like "2011-2T" and are not validated here.
    /// </summary>
    public class RelacaoPessoaAutorizadas
    {
        /// <summary>
        /// Criar instancia de tipo: Relacao de Pessoas Autorizadas
        /// </summary>
        /// <param name="_cpf">CPF</param>
        /// <param name="_cnpj">CNPJ</param>
        /// <param name="_trimestreAtual">Trimestre atual e ano EX:. 2011-2T</param>
        /// <param name="_trimestreFinal">Trimestre final  e ano EX:. 2011-2T</param>
        public RelacaoPessoaAutorizadas(string _cpf, string _cnpj, string _trimestreAtual, string _trimestreFinal)
        { 
            this.CPF = _cpf;
            this.CNPJ = _cnpj;
            this.TrimestreAtual = _trimestreAtual;
            this.TrimestreFinal = _trimestreFinal;
        }

        /// <summary>
        /// Pessoa autorizadas CPF
        /// </summary>
        public string CPF { get; set; }
        /// <summary>
        /// Pessoa autorizadas CNPJ
        /// </summary>
        public string CNPJ { get; set; }
        /// <summary>
        /// Trimestre
        /// </summary>
        public string TrimestreAtual { get; set; }
        /// <summary>
        /// Trimestre Final
        /// </summary>
        public string TrimestreFinal { get; set; }
    }
}

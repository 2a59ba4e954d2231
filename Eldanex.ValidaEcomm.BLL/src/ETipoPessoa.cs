namespace Eldanex.ValidaEcomm.BLL
{
    /// <summary>
    /// default(ETipoPessoa) is zero, Unknown: neither a person nor a company.
    /// </summary>
    public enum ETipoPessoa
    {
        Unknown=0,
        PessoaFisica=1,
        PessoaJuridica=2
    };
}

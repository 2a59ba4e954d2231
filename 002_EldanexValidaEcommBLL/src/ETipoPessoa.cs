namespace Eldanex.ValidaEcomm.BLL
{
    /// <summary>
    /// Numbering starts at 1, so default(ETipoPessoa) is zero and matches neither named member.
    /// </summary>
    public enum ETipoPessoa
    {
        PessoaFisica=1,
        PessoaJuridica=2
    };
}

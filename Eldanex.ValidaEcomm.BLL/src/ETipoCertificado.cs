/*
 * Lists certificate types; default(ETipoCertificado) is A1, not the trailing Indefinido.
 */
namespace Eldanex.ValidaEcomm.BLL
{
    public enum ETipoCertificado
    {
        A1,
        A2,
        A3,
        A4,
        S1,
        S2,
        S3,
        S4,
        T3,
        T4,
        Indefinido
    };
}

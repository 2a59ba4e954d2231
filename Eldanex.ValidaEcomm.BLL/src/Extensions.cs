/*
 * Adds an inclusive range test on int: 5.Between(1, 5) is true.
 */
namespace Eldanex.ValidaEcomm.BLL
{
    public static class Extensions
    {
        public static bool Between(this int _valor, int _inicio, int _fim)
        {
            return (_valor >= _inicio && _valor <= _fim);
        }
    }
}

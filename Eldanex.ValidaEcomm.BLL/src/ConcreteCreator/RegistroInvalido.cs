/*
 * Handles a line whose record code matched none of the known records. ValidaRegistro ignores the
 * line's content and always adds exactly one error, with record type Inválido and field REG.
 */
namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public class RegistroInvalido : BaseRegistro, IValidaRegistro
    {

        #region IValidaRegistro implementation
        public void ValidaRegistro(string _line, int _nline)
        {
            this.AddErro(_nline,"Verificar se o leiaute do arquivo transmitido corresponde ao previsto na Portaria CAT-156. Não foi possível identificar um registro válido (campo REG). Os 4 primeiros dígitos em cada linha só podem ser um dentre os seguintes: 0000 | 0001 | 0010 | 0990 | 5001 | 5020 | 5030 | 5040 | 5050 | 5060 | 5070 | 9001 | 9900 | 9990 | 9999.", "Inválido", "REG");
        }

        #endregion


    }
}

/*
 * Accepts any 5001 line: ValidaRegistro is empty, so no error or alert is recorded.
 */
namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public class Registro5001 : BaseRegistro, IValidaRegistro
    {        
        #region IValidaRegistro implementation

        public void ValidaRegistro(string _line, int _nline)
        {            
           
        }
        #endregion
    }
}

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    /// <summary>
    /// Classe que representa o registro 0001, responsável por implementar os 
    /// mecanismos de validação segundo o leiaute do arquivo eletrônico de documentos
    /// comprovantes da operação e prestação.
    /// </summary>
    public class Registro0001 : BaseRegistro, IValidaRegistro
    {        
        #region IValidaRegistro implementation

        /// <summary>
        /// Any line routed here is accepted without adding an error or an alert.
        /// </summary>
        public void ValidaRegistro(string _line, int _nline)
        {            
            
        }

        #endregion
    }
}

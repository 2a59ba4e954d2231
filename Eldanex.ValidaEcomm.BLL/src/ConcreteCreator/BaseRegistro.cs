/*
 * Abstract extension of Base that adds two plain per-instance properties, a record code string and
 * a Consistido flag, with no logic attached.
 */
namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public abstract class BaseRegistro : Base
    {

        #region Atributos

        private bool consistido;
        private string registro;

        public bool Consistido
        {
            get { return consistido; }
            set { consistido = value; }
        }

        public string Registro
        {
            get { return registro; }
            set { registro = value; }
        }

        #endregion

    }
}

/*
 * Defines a validator for one text record, taking the line and its line number, with separate
 * error and alert lists and a Consistido flag.
 */
using System.Collections.Generic;

using Eldanex.ValidaEcomm.Entity;


namespace Eldanex.ValidaEcomm.BLL
{
    public interface IValidaRegistro
    {
         bool Consistido { get; set; }
         string Registro { get; set; }
         List<CriticaTO> ListaErro { get; set; }
         List<CriticaTO> ListaAlerta { get; set; }
         void ValidaRegistro(string _line, int _nline);
    }
}

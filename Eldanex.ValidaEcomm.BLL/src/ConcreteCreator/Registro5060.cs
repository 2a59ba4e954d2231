/*
 * Validates one register-5060 line, which describes a client's site used for commercial
 * operations. The line is split on '|'. A wrong field count rejects the whole line; otherwise each
 * of the seven fields goes to its own validaCampo method. Each method adds at most one error
 * through AddErro instead of stopping, so one line can yield several errors. The checks read state
 * inherited from BaseRegistro: _listaCNPJReg0010, _periodoReg0000 and _listaUF must already be
 * filled when lines of this register arrive.
 */
using System;
using System.Linq;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    /// <summary>
    /// Bloco 5 = Informações de operações comerciais
    /// Registro 5060 = Sites utilizados para realizar operações comerciais
    /// </summary>
    public class Registro5060 : BaseRegistro, IValidaRegistro
    {
        /// <summary>
        /// Valida o registro
        /// </summary>
        /// <param name="_line">Texto do registro</param>
        public void ValidaRegistro(string _line, int _nline)
        {
            // Fields are read by position: entry 0 is the empty text before the leading pipe, so
            // the last field, UF_COMP, sits at index 7.
            string[] listaCampos = _line.Split('|');

            // Eight entries means seven fields after the leading pipe.
            if (listaCampos.Length != 8)
            {
                // The line number is both the error's position and part of the message text; no
                // field name is passed because no single field is at fault.
                AddErro(_nline, "Erro de validação para o bloco 5. Linha -" + _nline + "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha.", "5060", null);
                // Returning here skips every field check, so a line whose fields have shifted does
                // not also produce a series of misplaced field errors.
                return;
            }
         
            // UF_COMP (the last field) is checked first; field order only affects the order in
            // which errors are added.
            validaCampo8(listaCampos[7], _nline);
            validaCampo2(listaCampos[1], _nline);
            validaCampo3(listaCampos[2], _nline);
            validaCampo4(listaCampos[3], _nline);
            validaCampo5(listaCampos[4], _nline);
            validaCampo6(listaCampos[5], _nline);
            validaCampo7(listaCampos[6], _nline);
        }

        /// <summary>
        /// The untrimmed length picks the check: 14 characters run ValidarCNPJ and 11 run
        /// ValidarCPF. In both cases the trimmed value must also be in _listaCNPJReg0010.
        /// </summary>
        private void validaCampo2(string campo, int _nLine)
        {
            // Padding counts toward the length, so an 11-digit CPF followed by a space (12
            // characters) is reported here even though the lookups below trim.
            if (string.IsNullOrEmpty(campo) || (campo.Length != 14 && campo.Length != 11))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo CNPJ do registro 5060 deve ser obrigatoriamente preenchido com o código CNPJ ou CPF do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5060", "CNPJ/CPF");
                return;
            }

            if (campo.Length == 14)
            {
                // A bad check digit and a number absent from register 0010 give the same message,
                // so the error does not say which of the two conditions failed.
                if (!ValidarCNPJ(campo) || !_listaCNPJReg0010.Contains(campo.Trim()))
                {
                    AddErro(_nLine, "Erro de validação para o bloco 5. O campo CNPJ do registro 5060 deve ser obrigatoriamente preenchido com o código CNPJ ou CPF do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5060", "CNPJ/CPF");
                }
            }
            else
            {
                if (!ValidarCPF(campo) || !_listaCNPJReg0010.Contains(campo.Trim()))
                {
                    AddErro(_nLine, "Erro de validação para o bloco 5. O campo CNPJ do registro 5060 deve ser obrigatoriamente preenchido com o código CNPJ ou CPF do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5060", "CNPJ/CPF");
                }
            }
        }

        private void validaCampo3(string campo, int _nLine)
        {
            // IP_USR is required: an empty value fails the IP format check.
            if (!ValidarIP(campo.Trim()))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo IP_USR do registro 5060 deve ser obrigatoriamente preenchido com o endereço IP do site do cliente (formato válido).", "5060", "IP_USR");
            }
        }

        private void validaCampo4(string campo, int _nLine)
        {
            // The URL is passed as read, untrimmed; what counts as a valid or blank address is
            // decided entirely by ValidarUrl.
            if (!ValidarUrl(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo URL do registro 5060 deve ser obrigatoriamente preenchido com o endereço na web do site do cliente ou do usuário.", "5060", "URL");
            }
        }

        private void validaCampo5(string campo, int _nLine)
        {
            // DATA_IN has no blank exemption, unlike DATA_FIM below, so any value that
            // ValidarDataDDMMYYYY rejects is reported.
            if (!ValidarDataDDMMYYYY(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_IN (data de início do contrato) do registro 5060 deve seguir o formato DDMMAAAA e ser uma data válida.", "5060", "DATA_IN");
            }
        }

        private void validaCampo6(string campo, int _nLine)
        {
            // Only a blank or whitespace-only DATA_FIM skips the check; a filled value is
            // validated as given, without trimming.
            if (!string.IsNullOrEmpty(campo.Trim()))
            {
                if (!ValidarDataDDMMYYYY(campo))
                {
                    AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_FIM (data de término do contrato) do registro 5060 deve seguir o formato DDMMAAAA e ser uma data válida.", "5060", "DATA_FIM");
                }
            }
        }

        /// <summary>
        /// DATA_OP must be a valid date that falls in both the quarter and the year of the period
        /// held in _periodoReg0000.
        /// </summary>
        private void validaCampo7(string campo, int _nLine)
        {
            string dataAuxiliar = string.Empty;
           
            // An empty value is reported at once, without calling the date or period validators.
            if(string.IsNullOrEmpty(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação comercial) do registro 5060 deve seguir o formato DDMMAAAA e ser uma data válida. A data deve estar contida no trimestre informado no campo PERIODO.", "5060", "DATA_OP");
                return;
            }
           

            // A malformed period also leads to the else branch, so a bad period is reported as a
            // DATA_OP error on every 5060 line.
            if (ValidarDataDDMMYYYY(campo) && ValidarTrimestreNTAAAA(_periodoReg0000))
            {
                // Example: "15022012" becomes "15/02/2012"; characters 6 to 9 of that string,
                // "2012", are the year compared below, the same as the last four characters of
                // campo.
                dataAuxiliar = campo.Substring(0, 2) + "/" + campo.Substring(2, 2) + "/" + campo.Substring(4, 4);

                //VERIFICA SE O PERIODO ESTA INCLUSO NO PERIODO
                if (_periodoReg0000.Substring(0, 1) != RetornarTrimestreData(DateTime.ParseExact(dataAuxiliar, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)) || _periodoReg0000.Substring(2, 4) != dataAuxiliar.Substring(6, 4))
                {
                    // Reached when the first period character differs from the quarter
                    // RetornarTrimestreData returns for the date, or when period characters 2 to 5
                    // differ from the year. For example, a date in 2011 against a period whose
                    // year is 2012 is rejected.
                    AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação comercial) do registro 5060 deve seguir o formato DDMMAAAA e ser uma data válida. A data deve estar contida no trimestre informado no campo PERIODO.", "5060", "DATA_OP");
                    return;
                }
            }
            else
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação comercial) do registro 5060 deve seguir o formato DDMMAAAA e ser uma data válida. A data deve estar contida no trimestre informado no campo PERIODO.", "5060", "DATA_OP");
            }
        }

        /// <summary>
        /// UF_COMP is optional, but only an empty string skips the check; a value of spaces reaches
        /// the length test and is reported.
        /// </summary>
        private void validaCampo8(string campo, int _nLine)
        {
            if (!string.IsNullOrEmpty(campo))
            {            
                // A length other than two is reported without consulting the state list; a
                // matching value is trimmed and upper-cased before lookup, so "sp " is accepted.
                if (campo.Trim().Length != 2)
                {
                    AddErro(_nLine, "Erro de validação para o ‘bloco 5’. O campo “UF_COMP” do ‘registro 5060’, quando preenchido, deve ser obrigatoriamente uma sigla válida para unidade da federação do comprador. Deixe em branco, caso não seja conhecido.", "5060", "UF_COMP");
                    return;
                }

                if (!_listaUF.Contains(campo.Trim().ToUpper()))
                {
                    AddErro(_nLine, "Erro de validação para o ‘bloco 5’. O campo “UF_COMP” do ‘registro 5060’, quando preenchido, deve ser obrigatoriamente uma sigla válida para unidade da federação do comprador. Deixe em branco, caso não seja conhecido.", "5060", "UF_COMP");
                }
            }
        }
    }
}

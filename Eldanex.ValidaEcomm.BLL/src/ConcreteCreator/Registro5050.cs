/*
 * Validates one register-5050 line of block 5. The line is split on pipes, its piece count is
 * checked, and each of the six data fields is passed to its own check. Every failure is reported
 * through the inherited AddErro with the line number, the register code and the field name. The
 * checks do not stop one another, so one line can produce several errors. They read lists and the
 * period held by the base class (the CNPJ/CPF list from register 0010, the period from register
 * 0000, the payment codes and the UFs), so these must be filled before a 5050 line is checked, or
 * the lookups fail.
 */
using System;
using System.Linq;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    /// <summary>
    /// Bloco 5 = Informações de operações comerciais
    /// Registro 5050 = Operações ininterruptas
    /// </summary>
    public class Registro5050 : BaseRegistro, IValidaRegistro
    {
        /// <summary>
        /// Valida o registro
        /// </summary>
        /// <param name="_line">Texto do registro</param>
        public void ValidaRegistro(string _line, int _nline)
        {
            // Split keeps empty pieces, so a blank field still occupies its slot and the indices
            // below stay fixed.
            string[] listaCampos = _line.Split('|');

            // Seven pieces are the register code plus six fields. A leading or trailing pipe, or a
            // pipe inside a value, adds a piece and lands here, and the return skips every field
            // check because the indices would no longer line up.
            if (listaCampos.Length != 7)
            {
                AddErro(_nline, "Erro de validação para o bloco 5. Linha -" + _nline + "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha.", "5050", null);
                return;
            }
           
            // Index 0 holds the register code itself and is not checked again; fields 2 to 7 are
            // read from indices 1 to 6.
            validaCampo2(listaCampos[1], _nline);
            validaCampo3(listaCampos[2], _nline);
            validaCampo4(listaCampos[3], _nline);
            validaCampo5(listaCampos[4], _nline);
            validaCampo6(listaCampos[5], _nline);
            validaCampo7(listaCampos[6], _nline);
        }

        private void validaCampo2(string campo, int _nLine)
        {
            // The length picks the document type: 14 characters is checked as a CNPJ, 11 as a CPF,
            // and any other length fails here.
            if (string.IsNullOrEmpty(campo) || (campo.Length != 14 && campo.Length != 11))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo CNPJ do registro 5050 deve ser obrigatoriamente preenchido com o código CNPJ ou CPF do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5050", "CNPJ/CPF");
                return;
            }

            if (campo.Length == 14)
            {
                // A well-formed number is not enough: the trimmed value must also appear in the
                // list gathered from register 0010.
                if (!ValidarCNPJ(campo) || !_listaCNPJReg0010.Contains(campo.Trim()))
                {
                    AddErro(_nLine, "Erro de validação para o bloco 5. O campo CNPJ do registro 5050 deve ser obrigatoriamente preenchido com o código CNPJ ou CPF do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5050", "CNPJ/CPF");
                }
            }
            else
            {
                if (!ValidarCPF(campo) || !_listaCNPJReg0010.Contains(campo.Trim()))
                {
                    AddErro(_nLine, "Erro de validação para o bloco 5. O campo CNPJ do registro 5050 deve ser obrigatoriamente preenchido com o código CNPJ ou CPF do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5050", "CNPJ/CPF");
                }
            }
        }

        private void validaCampo3(string campo, int _nLine)
        {
            // DATA_IN is mandatory. There is no empty check, so an empty value goes to
            // ValidarDataDDMMYYYY, which accepts or rejects it.
            if (!ValidarDataDDMMYYYY(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_IN (data de início do contrato) do registro 5050 deve seguir o formato DDMMAAAA e ser uma data válida.", "5050", "DATA_IN");
            }
        }

        private void validaCampo4(string campo, int _nLine)
        {
            // DATA_FIM is optional: an empty or whitespace-only value is skipped, and anything
            // else must be a valid DDMMAAAA date.
            if (!string.IsNullOrEmpty(campo.Trim()))
            {
                if (!ValidarDataDDMMYYYY(campo))
                {
                    AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_FIM (data de término do contrato) do registro 5050 deve seguir o formato DDMMAAAA e ser uma data válida.", "5050", "DATA_FIM");
                }
            }
        }

        private void validaCampo5(string campo, int _nLine)
        {
            string dataAuxiliar = string.Empty;

            if (string.IsNullOrEmpty(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação) do registro 5050 deve seguir o formato DDMMAAAA e ser uma data válida. A data deve estar contida no trimestre informado no campo PERIODO.", "5050", "DATA_OP");
                return;
            }
           

            // Both the date and the period from register 0000 must be well formed before they are
            // compared. If either fails, the else branch reports the same DATA_OP error.
            if (ValidarDataDDMMYYYY(campo) && ValidarTrimestreNTAAAA(_periodoReg0000))
            {
                // Rebuilds DDMMAAAA as DD/MM/AAAA for DateTime.ParseExact, whatever the current
                // culture; e.g. "15022012" becomes "15/02/2012".
                dataAuxiliar = campo.Substring(0, 2) + "/" + campo.Substring(2, 2) + "/" + campo.Substring(4, 4);

                //VERIFICA SE O PERIODO ESTA INCLUSO NO PERIODO
                if (_periodoReg0000.Substring(0, 1) != RetornarTrimestreData(DateTime.ParseExact(dataAuxiliar, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)) || _periodoReg0000.Substring(2, 4) != campo.Substring(4, 4))
                {
                    // For a period such as "1T2012", the quarter is its first character and the
                    // year is characters 3 to 6. DATA_OP "15022012" passes only if
                    // RetornarTrimestreData gives "1" for it and its last four characters equal
                    // "2012".
                    AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação) do registro 5050 deve seguir o formato DDMMAAAA e ser uma data válida. A data deve estar contida no trimestre informado no campo PERIODO.", "5050", "DATA_OP");
                    return;
                }
            }
            else
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação) do registro 5050 deve seguir o formato DDMMAAAA e ser uma data válida. A data deve estar contida no trimestre informado no campo PERIODO.", "5050", "DATA_OP");
            }
        }

        private void validaCampo6(string campo, int _nLine)
        {
            // COD_PAG must be exactly two characters after trimming and must be numeric. For
            // example, "5" fails here, while "05" goes on to the table lookup.
            if (string.IsNullOrEmpty(campo) || campo.Trim().Length != 2 || !ValidarNumero(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo COD_PAG do registro 5050 deve seguir os valores constantes da Tabela 2 (Modalidades de Pagamento).", "5050", "COD_PAG");
                return;
            }

            //CODIGO DE PAGAMENTO
            if (!_listaCodigoFormasPagamento.Contains(campo.Trim()))
            {
                // The trimmed code must appear in the payment-modality list held by the base
                // class.
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo COD_PAG do registro 5050 deve seguir os valores constantes da Tabela 2 (Modalidades de Pagamento).", "5050", "COD_PAG");
            }
        }

        private void validaCampo7(string campo, int _nLine)
        {
            // UF_COMP is optional. A filled value must match an entry in _listaUF exactly, without
            // trimming, and must be two characters long.
            if (!string.IsNullOrEmpty(campo))
            {
                if (!_listaUF.Contains(campo) || campo.Length != 2)
                {
                    AddErro(_nLine, "Erro de validação para o ‘bloco 5’. O campo “UF_COMP” do ‘registro 5050’, quando preenchido, deve ser obrigatoriamente uma sigla válida para unidade da federação do comprador. Deixe em branco, caso não seja conhecido.", "5050", "UF_COMPG");
                }
            }
        }
    }
}

/*
 * Validates one register-5070 line, a single commercial operation. After the field-count check,
 * the seven fields are validated in order, and each method adds its own error without stopping the
 * others. The CNPJ check also reads UF_COMP, and an empty CNPJ yields only an alert through
 * AddAlerta. DATA_OP is tied to the period in _periodoReg0000, while COD_PAG and UF_COMP are
 * looked up in _listaCodigoFormasPagamento and _listaUF. All four are inherited from BaseRegistro
 * and must be filled before this register is checked.
 */
using System;
using System.Linq;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    /// <summary>
    /// Bloco 5 = Informações de operações comerciais
    /// Registro 5070 = Operações comerciais realizadas
    /// </summary>
    public class Registro5070 : BaseRegistro, IValidaRegistro
    {
        /// <summary>
        /// Valida o registro
        /// </summary>
        /// <param name="_line">Texto do registro</param>
        public void ValidaRegistro(string _line, int _nline)
        {
            //NTAAAA
            //1: 1ºtrimestre, 2:2ºtrimestre,  3:3ºtrimestre,  4:4ºtrimestre
            //AAAA: ano ref.

            string[] listaCampos = _line.Split('|');
            // Eight entries are the empty one before the leading pipe plus seven fields.
            if (listaCampos.Length != 8)
            {
                AddErro(_nline, "Erro de validação para o bloco 5. Linha -" + _nline + "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha.", "5070", null);
                // No field is checked on a line with the wrong count.
                return;
            }
              
            // UF_COMP (field 8) is passed along because a buyer abroad ("EX") may leave the CNPJ
            // blank.
            validaCampo2(listaCampos[1], listaCampos[7], _nline);
            validaCampo3(listaCampos[2], _nline);
            validaCampo4(listaCampos[3], _nline);
            validaCampo5(listaCampos[4], _nline);
            validaCampo6(listaCampos[5], _nline);
            validaCampo7(listaCampos[6], _nline);
            validaCampo8(listaCampos[7], _nline);
        }

        /// <summary>
        /// There are three paths. If UF is not EX and a CNPJ is present, the check digits are
        /// tested. If UF is EX and the CNPJ is filled, nothing is checked. An empty CNPJ always
        /// falls to the else branch and gets only an alert, whatever the UF. UF is upper-cased, so
        /// "ex" counts, but it is not trimmed.
        /// </summary>
        private void validaCampo2(string campo, string uf,int _nLine)
        {
            // Unlike 5050 and 5060, either a valid CNPJ or a valid CPF is accepted here, and the
            // number is not required to appear in register 0010.
            if ((uf.ToUpper() != "EX") && !string.IsNullOrEmpty(campo))
            {
                // An error is added only when both validators reject the value.
                if (!ValidarCNPJ(campo) && !ValidarCPF(campo))
                {
                    AddErro(_nLine, "Erro de validação para o bloco 5. O campo CNPJ do registro 5070 deve ser preenchido com o código CNPJ do cliente/consumidor, caso conhecido. Se preenchido ter sido referenciado previamente no bloco 0 – registro 0010.", "5070", "CNPJ");
                }
            }
            else
                if (string.IsNullOrEmpty(campo))
                {
                    AddAlerta(_nLine, "Não foi informado o CNPJ! Aceito no caso da UF ser no exterior (“EX”).", "5070", "CNPJ");
                }
        }

        private void validaCampo3(string campo, int _nLine)
        {
            string dataAuxiliar = string.Empty;

            // A malformed period in register 0000 is reported against DATA_OP here, because the
            // substring checks below need it to be NTAAAA.
            if(!ValidarDataDDMMYYYY(campo) || !ValidarTrimestreNTAAAA(_periodoReg0000))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação comercial) do registro 5070 deve seguir o formato DDMMAAAA e ser uma data válida. A data deve estar contida no trimestre informado no campo PERIODO.", "5070", "DATA_OP");
                return;
            }

            // Reached only after both validators pass; the Substring calls rely on
            // ValidarDataDDMMYYYY having accepted an eight-character value. For example,
            // "30092012" becomes "30/09/2012" for ParseExact.
            dataAuxiliar = campo.Substring(0,2) + "/" + campo.Substring(2,2) + "/" + campo.Substring(4,4);

            //VERIFICA SE O PERIODO ESTA INCLUSO NO PERIODO
            if (_periodoReg0000.Substring(0, 1) != RetornarTrimestreData(DateTime.ParseExact(dataAuxiliar, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)) || _periodoReg0000.Substring(2, 4) != campo.Substring(4, 4))
            {
                // The quarter is checked by comparing the first period character with
                // RetornarTrimestreData's result. The year is checked by comparing period
                // characters 2 to 5 with the last four characters of DATA_OP.
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação comercial) do registro 5070 deve seguir o formato DDMMAAAA e ser uma data válida. A data deve estar contida no trimestre informado no campo PERIODO.", "5070", "DATA_OP");
                return;
            }
        }

        private void validaCampo4(string campo, int _nLine)
        {
            // Only a truly empty NUM_OP is reported, since a value of spaces counts as filled;
            // this method checks neither format nor uniqueness.
            if (string.IsNullOrEmpty(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo NUM_OP do registro 5070 deve ser obrigatoriamente preenchido com o número ou código que permita identificar, univocamente, a operação.", "5070", "NUM_ OP");
            }
        }

        private void validaCampo5(string campo, int _nLine)
        {
            // As with NUM_OP, whitespace counts as filled, and the text itself is not checked.
            if (string.IsNullOrEmpty(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo DESC_PROD do registro 5070 deve ser obrigatoriamente preenchido com a descrição do produto objeto da operação.", "5070", "DESC_ PROD");
            }
        }

        private void validaCampo6(string campo, int _nLine)
        {
            if (string.IsNullOrEmpty(campo))
            {
                // Empty is reported separately and returns, so the format check never runs on it;
                // both failures share one message.
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo VAL_TOT do registro 5070 deve ser obrigatoriamente preenchido com o valor total envolvido na operação.", "5070", "VAL_ TOT");
                return;
            }

            // VAL_TOT must have two decimal places, in whatever format ValidarDecimalDuasCasas
            // expects.
            if(!ValidarDecimalDuasCasas(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo VAL_TOT do registro 5070 deve ser obrigatoriamente preenchido com o valor total envolvido na operação.", "5070", "VAL_ TOT");
            }
        }

        private void validaCampo7(string campo, int _nLine)
        {
            // COD_PAG must trim to two characters and pass ValidarNumero before the table lookup;
            // the lookup itself uses the trimmed value.
            if (string.IsNullOrEmpty(campo) || campo.Trim().Length != 2 || !ValidarNumero(campo))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo COD_PAG do registro 5070 deve seguir os valores constantes da Tabela 2 (Modalidades de Pagamento).", "5070", "COD_ PAG");
                return;
            }

            //CODIGO DE PAGAMENTO
            if (!_listaCodigoFormasPagamento.Contains(campo.Trim()))
            {
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo COD_PAG do registro 5070 deve seguir os valores constantes da Tabela 2 (Modalidades de Pagamento).", "5070", "COD_ PAG");
            }
        }

        private void validaCampo8(string campo, int _nLine)
        {
            if (!string.IsNullOrEmpty(campo))
            {
                // The value is upper-cased but neither trimmed nor length-checked, so "sp" passes
                // when _listaUF holds "SP", while a trailing space changes the string looked up.
                // An "EX" value, which validaCampo2 treats specially, passes here only if _listaUF
                // contains it.
                if (!_listaUF.Contains(campo.ToUpper()))
                {
                    AddErro(_nLine, "Erro de validação para o ‘bloco 5’. O campo “UF_COMP” do ‘registro 5070’, quando preenchido, deve ser obrigatoriamente uma sigla válida para unidade da federação do comprador. Deixe em branco, caso não seja conhecido.", "5070", "UF_COMP");
                }
            }
        }
    }
}

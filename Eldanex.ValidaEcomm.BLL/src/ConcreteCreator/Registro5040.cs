/*
 * Validates one register 5040 line and records each problem through AddErro instead of stopping at
 * the first one. The line is split into pieces, and fields 02 to 06 are checked one after another.
 * Field 02 only passes if register 0010 has already put the same number into the static
 * _listaCNPJReg0010, so register 0010 must be validated before 5040 in the same run. The dates are
 * not compared with each other.
 */
using System;
using System.Linq;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public class Registro5040 : BaseRegistro, IValidaRegistro
    {
        #region IValidaRegistro Members

        /// <summary>
        /// Splits on '|'. Field n is read from index n - 1, so a field containing '|' shifts every
        /// field after it.
        /// </summary>
        public void ValidaRegistro(string _line, int _nline)
        {
            // Piece 0 holds the register code and is not checked here. For example,
            // "5040|cnpj|ip|url|01012020|" gives six pieces, and the last one is an empty
            // DATA_FIM. A leading or trailing '|' adds a piece, which makes the count fail.
            string[] campos = _line.Split('|');

            // Requires exactly 6 pieces. On a mismatch no field is checked, and two errors are
            // logged.
            if (campos.Length != 6)
            {
                AddErro(_nline, "", "5040", null);
                AddErro(_nline, "Erro de validação para o bloco 5. Linha -" + _nline + "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha.", "5040", null);
            }
            else
            {
                validaCampo02(campos[1], _nline);
                validaCampo03(campos[2], _nline);
                validaCampo04(campos[3], _nline);
                validaCampo05(campos[4], _nline);
                validaCampo06(campos[5], _nline);
            }
        }

        #endregion

        private void validaCampo02(string campo, int linha)
        {
            // Accepts an 11-digit individual number or a 14-digit business number. Either one must
            // already be listed from register 0010.
            if (string.IsNullOrEmpty(campo) || (campo.Length != 11 && campo.Length != 14))
            {
                AddErro(linha, "Erro de validação para o bloco 5. O campo CNPJ do registro 5040 deve ser obrigatoriamente preenchido com o código CNPJ do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5040", "CNPJ");
                return;
            }

            // The length is measured before trimming, and the trimmed value is what gets validated
            // and looked up in the list.
            if (campo.Length == 11)
            {
                // The length check above guarantees that ValidarCPF gets at least 11 characters.
                if (!ValidarCPF(campo.Trim()) || !_listaCNPJReg0010.Contains(campo.Trim()))
                {
                    AddErro(linha, "Erro de validação para o bloco 5. O campo CNPJ do registro 5040 deve ser obrigatoriamente preenchido com o código CNPJ do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5040", "CNPJ");
                    return;
                }
            }
            else if (campo.Length == 14)
            {
                // This is the last check, so no return is needed after the error.
                if (!ValidarCNPJ(campo.Trim()) || !_listaCNPJReg0010.Contains(campo.Trim()))
                    AddErro(linha, "Erro de validação para o bloco 5. O campo CNPJ do registro 5040 deve ser obrigatoriamente preenchido com o código CNPJ do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5040", "CNPJ");
            }
        }

        private void validaCampo03(string campo, int linha)
        {
            // Split never yields null pieces, so Trim cannot throw here. Spaces around the IP are
            // tolerated, but the URL and DATA_IN checks below do not trim.
            if (!ValidarIP(campo.Trim()))
                AddErro(linha, "Erro de validação para o bloco 5. O campo IP_USR do registro 5040 deve ser obrigatoriamente preenchido com o endereço IP do site do cliente (formato válido).", "5040", "IP_USR");
        }

        private void validaCampo04(string campo, int _nLine)
        {
            if (!ValidarUrl(campo))
                AddErro(_nLine, "Erro de validação para o bloco 5. O campo URL do registro 5040 deve ser obrigatoriamente preenchido com o endereço na web do site do cliente.", "5040", "URL");
        }

        private void validaCampo05(string campo, int linha)
        {
            // For example, "29022024" passes because 2024 is a leap year, while "29022021" and
            // "01012020 " with a trailing space both fail.
            if (!ValidarDataDDMMYYYY(campo))
                AddErro(linha, "Erro de validação para o bloco 5. O campo DATA_IN (data de início do contrato) do registro 5040 deve seguir o formato DDMMAAAA e ser uma data válida.", "5040", "DATA_IN");
        }

        private void validaCampo06(string campo, int linha)
        {
            // DATA_FIM is optional: an empty or blank value is accepted. DATA_IN above is not
            // optional.
            if (!string.IsNullOrEmpty(campo.Trim()) && !ValidarDataDDMMYYYY(campo))
                AddErro(linha, "Erro de validação para o bloco 5. O campo DATA_FIM (data de término do contrato) do registro 5040 deve seguir o formato DDMMAAAA e ser uma data válida.", "5040", "DATA_FIM");
        }
    }
}

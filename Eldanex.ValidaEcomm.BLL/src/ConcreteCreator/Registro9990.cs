/*
 * Validates the block 9 closing line: it must have two parts, the second a number equal to
 * TotalBloco9, which the caller must set beforehand.
 */
using System;
using System.Linq;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public class Registro9990 : BaseRegistro, IValidaRegistro
    {
        #region private
        private int totalBloco9;
        #endregion

        #region IValidaRegistro implementation
        public void ValidaRegistro(string _line, int _nline)
        {
            string[] campos = _line.Split('|');

            if (campos.Length != 2)
            {
                this.AddErro(_nline, string.Concat("Erro de validação para o bloco 9. Linha -", _nline, "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha."), "9990");
            }
            else
            {
                validaCampo2(campos[1],_nline);
            }

            
        }

        private void validaCampo2(string campo, int _nLine)
        {
            if (!this.ValidarNumero(campo) || int.Parse(campo) != this.TotalBloco9)
            {
                this.AddErro(_nLine, "Erro de validação para o bloco 9. O campo  QTD_LIN_9  do registro  9990  deve corresponder à quantidade de linhas presentes no bloco 9 (registros  9001  a  9990 , inclusive).", "9990", "QTD_LIN_9");
            }
        }

        #endregion

        #region public

        /// <summary>
        /// Starts at 0; left unset, any positive count in the line is reported as wrong.
        /// </summary>
        public int TotalBloco9
        {
            get
            {
                return totalBloco9;
            }
            set
            {
                totalBloco9 = value;
            }
        }

        #endregion

    }
}

/*
 * Validates the block 5 closing line. It must split into two parts, and the second must be numeric
 * and equal to TotalBloco5, the block 5 line count supplied by the caller.
 */
using System;
using System.Linq;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public class Registro5990 : BaseRegistro, IValidaRegistro
    {
        #region private
        private int totalBloco5;
        #endregion

        #region IValidaRegistro implementation
        public void ValidaRegistro(string _line, int _nline)
        {
            string[] campos = _line.Split('|');

            if (campos.Length != 2)
            {
                this.AddErro(_nline, string.Concat("Erro de validação para o bloco 5. Linha -", _nline, "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha."), "5990");
            }
            else
            {
                validaCampo2(campos[1],_nline);
            }
        }

        private void validaCampo2(string campo, int _nLine)
        {
            // ValidarNumero runs first, so int.Parse never sees non-numeric text. Example:
            // TotalBloco5 = 12 accepts 5990|12 and rejects 5990|11.
            if ((!this.ValidarNumero(campo))
                   || (this.TotalBloco5 != int.Parse(campo)))
            {
                this.AddErro(_nLine, "Erro de validação para o bloco 5. O campo QTD_LIN_5 do registro 5990 deve ser obrigatoriamente preenchido com a quantidade de linhas do Bloco 5. Verifique o Anexo I da Portaria CAT,  bloco 5. ", "5990", "QTD_LIN_5");
            }
        }

        #endregion

        #region public
        /// <summary>
        /// Stays 0 until the caller sets it, which must happen before ValidaRegistro for the
        /// comparison to be meaningful.
        /// </summary>
        public int TotalBloco5 { 
            get{
                return totalBloco5;
            }
            set
            {
                totalBloco5 = value;
            }
        }
        #endregion


    }
}

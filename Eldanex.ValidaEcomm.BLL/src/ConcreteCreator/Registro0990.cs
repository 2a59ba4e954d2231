/*
 * Validates the block 0 closing line. Its second part must be a number equal to the line count
 * held in TotalBloco0. A wrong part count or a mismatch adds one error under record 0990.
 */
using System;
using System.Linq;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public class Registro0990 : BaseRegistro, IValidaRegistro
    {
        #region private
        private int totalBloco0;
        #endregion

        #region IValidaRegistro implementation
        public void ValidaRegistro(string _line, int _nline)
        {
            string[] campos = _line.Split('|');

            if (campos.Length != 2)
            {
                this.AddErro(_nline, string.Concat("Erro de validação para o bloco 0. Linha -", _nline, "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha."), "0990");
            }
            else
            {
                validaCampo02(campos[1], _nline);
            }            
        }

        private void validaCampo02(string campo, int linha)
        {
            if ((!this.ValidarNumero(campo))
                || (this.TotalBloco0 != int.Parse(campo)))
            {
                this.AddErro(linha, "Erro de validação para o  bloco 0. O registro  0990  é obrigatório e deve informar exatatamente o mesmo número de linhas constantes do bloco 0. Verifique o Anexo I da Portaria CAT,  bloco 0.", "0990", "QTD_ LIN_0");
            }
        }
        #endregion

        #region public
        /// <summary>
        /// The caller must set this before ValidaRegistro runs. Left unset it stays 0, so any
        /// positive count in the line is reported as a mismatch.
        /// </summary>
        public int TotalBloco0
        {
            get
            {
                return totalBloco0;
            }
            set
            {
                totalBloco0 = value;
            }
        }
        #endregion

    }
}

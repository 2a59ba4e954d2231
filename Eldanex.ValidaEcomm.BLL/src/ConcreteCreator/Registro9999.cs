/*
 * Checks the trailer register: the line must split into exactly two pieces, and its QTD_LIN field
 * must equal the line total set through TotalLinhas.
 */
using System;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    /// <summary>
    /// Bloco 9 = Controle
    /// Registro 9999 = Trailler do Arquivo
    /// </summary>
    public class Registro9999 : BaseRegistro, IValidaRegistro
    {
        /// <summary>
        /// The total starts at 0 and is not computed in this class, so the caller must assign
        /// TotalLinhas before ValidaRegistro runs, or any nonzero count is reported.
        /// </summary>
        private int totalLinhas=0;

        /// <summary>
        /// Valida o regitro 9999
        /// </summary>
        /// <param name="_line">Linha corrente</param>
        public void ValidaRegistro(string _line, int _nline)
        {
            string[] listaCampos = _line.Split('|');

            //Se o arquivo esta correto?
            if (listaCampos.Length != 2)
            {
                AddErro(_nline, "Erro de validação para o bloco 9. Linha -" + _nline + "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha.", "9999", null);
                return;
            }

            validaCampo2(listaCampos[1], _nline);
        }

        private void validaCampo2(string campo, int _nLine)
        {
            // int.Parse runs only when ValidarNumero accepts the text, because || short-circuits.
            // For example, QTD_LIN "120" with TotalLinhas 118 is reported as an error.
            if (!ValidarNumero(campo) || int.Parse(campo) != this.totalLinhas)
                AddErro(_nLine, "Erro de validação para o bloco 9. O campo  QTD_LIN  do registro  9999  deve corresponder à quantidade de linhas presentes em todo o arquivo recebido.", "9999", "QTD_LIN");
        }

        /// <summary>
        /// Total de linhas
        /// </summary>
        public int TotalLinhas{
            get { return totalLinhas; }
            set { totalLinhas = value; }
        }
    }
}

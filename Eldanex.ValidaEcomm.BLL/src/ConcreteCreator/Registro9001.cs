/*
 * Validates the line that opens block 9: it must split into two parts, and the second, IND_MOV,
 * must be 0 after trimming.
 */
using System;
using System.Linq;
using Eldanex.ValidaEcomm.Entity;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public class Registro9001 : BaseRegistro, IValidaRegistro
    {
        
        #region IValidaRegistro implementation
        public void ValidaRegistro(string _line, int _nline)
        {
            string[] campos = _line.Split('|');

            if (campos.Length != 2)
            {
                this.AddErro(_nline, string.Concat("Erro de validação para o bloco 9. Linha -", _nline, "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha."), "9001");
            }
            else
            {
                validaCampo2(campos[1], _nline);                
            }
        }

        private void validaCampo2(string campo, int _nLine)
        {
            // IsNullOrEmpty catches an empty field before Trim runs. Because the comparison is on
            // text, any other value, such as 1 or 00, is rejected.
            if (string.IsNullOrEmpty(campo) || campo.Trim() != "0")
            {
                this.AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  IND_MOV  (indicador de movimento) do  registro 9001  deve ser obrigatoriamente preenchido com 0 (bloco com dados informados). ", "9001", "IND_MOV");
            }
        }

        #endregion
         
    }
}

/*
 * Validates a 5020 line of block 5, which must split into three parts: a client CNPJ or CPF, then
 * a service code. The document must already appear in Base._listaCNPJReg0010, filled by earlier
 * 0010 lines. The service code must appear in Base._listaServicosContratados.
 */
using System;
using System.Linq;
using Eldanex.ValidaEcomm.Entity;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public class Registro5020 : BaseRegistro, IValidaRegistro
    {
        #region IValidaRegistro implementation
        public void ValidaRegistro(string _line, int _nline)
        {
            string[] campos = _line.Split('|');

            if (campos.Length != 3)
            {
                this.AddErro(_nline, string.Concat("Erro de validação para o bloco 5. Linha -", _nline, "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha."), "5020");
            }
            else
            {
                validaCampo02(campos[1], _nline);
                validaCampo03(campos[2], _nline);
            }
        }

        private void validaCampo02(string campo, int linha)
        {
            // As in record 0010, the untrimmed length selects the test: 11 characters for CPF, 14
            // for CNPJ, and any other length is an error. A number that passes its digit test must
            // also match the raw text of an earlier 0010 entry exactly. Example: a valid CNPJ
            // never declared in a 0010 line still fails.
            if (string.IsNullOrEmpty(campo) || (campo.Length != 11 && campo.Length != 14))
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo CNPJ do registro 5020 deve ser obrigatoriamente preenchido com o código CNPJ do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5020", "CNPJ");   
            }else{

                if (campo.Length == 11)
                {
                    if (!this.ValidarCPF(campo.Trim()) || !Base._listaCNPJReg0010.Contains(campo))
                    {
                        this.AddErro(linha, "Erro de validação para o bloco 5. O campo CNPJ do registro 5020 deve ser obrigatoriamente preenchido com o código CNPJ do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5020", "CNPJ");                        
                    }
                }
                else if (campo.Length == 14)
                {

                    if (!this.ValidarCNPJ(campo.Trim()) || !Base._listaCNPJReg0010.Contains(campo))
                    {
                        this.AddErro(linha, "Erro de validação para o bloco 5. O campo CNPJ do registro 5020 deve ser obrigatoriamente preenchido com o código CNPJ do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5020", "CNPJ");                        
                    }
                }
            }
            
        }

        private void validaCampo03(string campo, int linha)
        {
            // The trimmed code must be numeric and, once parsed as int, found in
            // Base._listaServicosContratados; both failures give the same error. Because the
            // lookup is numeric, a leading zero accepted by ValidarNumero makes no difference
            // after int.Parse.
            if (this.ValidarNumero(campo.Trim()))
            {
                if (!Base._listaServicosContratados.Contains(int.Parse(campo.Trim())))
                {

                    this.AddErro(linha, "Erro de validação para o bloco 5. O campo COD_SERV do registro 5020 deve seguir os valores constantes da Tabela 1 (Códigos de Serviço).", "5020", "COD_ SERV");
                }
            }
            else
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo COD_SERV do registro 5020 deve seguir os valores constantes da Tabela 1 (Códigos de Serviço).", "5020", "COD_ SERV");
            }
        }

        #endregion
    }
}

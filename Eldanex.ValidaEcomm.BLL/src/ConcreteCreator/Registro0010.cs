/*
 * Validates one 0010 line, a client establishment, which must split on '|' into 11 parts; problems
 * are reported under record code 0010. Every line's CNPJ or CPF text is appended to the shared
 * Base._listaCNPJReg0010. The duplicate test in this class and the document checks of records 5020
 * and 5030 all read that list, so 0010 lines must be processed before the block 5 lines that refer
 * to them.
 */
using System;
using System.Linq;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    /// <summary>
    /// Classe que representa o registro 0010, responsável por implementar os 
    /// mecanismos de validação segundo o leiaute do arquivo eletrônico de documentos
    /// comprovantes da operação e prestação.
    /// </summary>
    public class Registro0010 : BaseRegistro, IValidaRegistro
    {        
        #region IValidaRegistro implementation
        /// <summary>
        /// Field n of the layout is read from campos[n-1]; only the fields passed to the calls
        /// below are checked.
        /// </summary>
        public void ValidaRegistro(string _line, int _nline)
        {
            string[] campos = _line.Split('|');
            int ncampos = campos.Length;

            if (ncampos != 11)
            {
                this.AddErro(_nline, string.Concat("Erro de validação para o bloco 0. Linha -", _nline, "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha."), "0010");
            }
            else
            {
                validaCampo02(campos[1], _nline);
                // validaCampo03 has to run before the list append further down. It searches the
                // list for duplicates, and if this line's own value were already in the list,
                // every line would be reported as repeated.
                validaCampo03(campos[2], _nline);
                validaCampo04(campos[3], _nline);
                validaCampo05(campos[4], _nline);
                validaCampo07(campos[6], _nline);
                validaCampo09(campos[8], _nline);
                validaCampo10(campos[9], _nline);
                validaCampo11(campos[10], _nline);
            }
            if (ncampos > 2)
            {
                // The value is added untrimmed whenever at least three parts exist, even if it
                // failed validation or the part count was wrong. The block 5 lookups compare
                // against this raw text.
                Base._listaCNPJReg0010.Add(campos[2]);//Adiciona novo CNPJ à lista. Necessário para verificar existência dos CNPJs no bloco 5. 
            }
        }

        private void validaCampo02(string campo, int linha)
        {
            if (string.IsNullOrEmpty(campo))
            {
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo NOME do registro 0010 deve ser obrigatoriamente preenchido com o nome empresarial do estabelecimento do cliente.", "0010", "NOME");
            }
        }

        private void validaCampo03(string campo, int linha)
        {
            // The length decides which kind of document is checked: 11 characters as CPF, 14 as
            // CNPJ. Any other length, including empty, is an error. Length is measured before
            // trimming, so a 14-digit CNPJ with one trailing space counts as 15 characters and
            // fails here.
            if (string.IsNullOrEmpty(campo) || (campo.Length != 11 && campo.Length != 14))
            {
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo CNPJ (ou CPF) do registro 0010 deve ser obrigatoriamente preenchido com o código CNPJ (ou CPF) do estabelecimento do cliente. Também não estar repetido em outro registro 0010.", "0010", "CNPJ");
            }
            else
            {   
                if (campo.Length == 14 && !this.ValidarCNPJ(campo.Trim()))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 0. O campo CNPJ (ou CPF) do registro 0010 deve ser obrigatoriamente preenchido com o código CNPJ (ou CPF) do estabelecimento do cliente. Também não estar repetido em outro registro 0010.", "0010", "CNPJ");
                }
                else if (campo.Length == 11 && !this.ValidarCPF(campo.Trim()))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 0. O campo CNPJ (ou CPF) do registro 0010 deve ser obrigatoriamente preenchido com o código CNPJ (ou CPF) do estabelecimento do cliente. Também não estar repetido em outro registro 0010.", "0010", "CNPJ");
                }
                else if (Base._listaCNPJReg0010.Contains(campo))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 0. O campo CNPJ (ou CPF) do registro 0010 deve ser obrigatoriamente preenchido com o código CNPJ (ou CPF) do estabelecimento do cliente. Também não estar repetido em outro registro 0010.", "0010", "CNPJ");
                }
            }
        }

        private void validaCampo04(string campo, int linha)
        {
            // IE is optional; only a non-blank value is passed to ValidarInscEstadualSP.
            if (!string.IsNullOrEmpty(campo.Trim()))
            {
                if (!this.ValidarInscEstadualSP(campo.Trim()))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 0. O campo IE do registro 0010 deve ser obrigatoriamente preenchido com o código (válido) de inscrição estadual do estabelecimento do cliente.", "0010", "IE");
                }
            }            
        }

        private void validaCampo05(string campo, int linha)
        {
            // An empty COD_MUN is only a warning, recorded through AddAlerta.
            if (string.IsNullOrEmpty(campo))
            {
                this.AddAlerta(linha, "Erro de validação para o bloco 0. O campo COD_MUN do registro 0010 deve seguir os valores constantes da Tabela de Municípios do IBGE. Está restrito ao estado de São Paulo.", "0010", "COD_MUN");
            }
            else
            {
                // Short-circuit evaluation keeps int.Parse away from non-numeric text. The parsed
                // code must then pass ValidarCodigoMunicipioEstadoSaoPaulo.
                if ((!this.ValidarNumero(campo))
                    || (!this.ValidarCodigoMunicipioEstadoSaoPaulo(int.Parse(campo))))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 0. O campo COD_MUN do registro 0010 deve seguir os valores constantes da Tabela de Municípios do IBGE. Está restrito ao estado de São Paulo.", "0010", "COD_MUN");
                }
            }
        }

        private void validaCampo06(string campo, int linha)
        {            
        }

        private void validaCampo07(string campo, int linha)
        {
           // CEP is optional here: an empty string skips the check, but a value made only of
           // spaces is not empty and is still validated.
           if (!string.IsNullOrEmpty(campo))
            {
                if (!this.ValidarCepEstadoSaoPaulo(campo))//07/09/2011 - BUG046
                {
                    this.AddErro(linha, "Erro de validação para o ‘bloco 0’. O campo “CEP” do ‘registro 0010’ deve ser preenchido de modo válido (8 dígitos) com o CEP do estabelecimento do cliente. Está restrito ao estado de São Paulo. É opcional.", "0010", "CEP");
                }
            }
        }

        private void validaCampo09(string campo, int linha)
        {
            // The contact e-mail is mandatory; the trimmed text goes to ValidarEmail.
            if (!this.ValidarEmail(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo EMAIL_CONT do registro 0010 deve ser obrigatoriamente preenchido com um endereço válido de correio eletrônico do contato ou responsável do cliente.", "0010", "EMAIL");
            }
        }

        private void validaCampo10(string campo, int linha)
        {
            // FONE_CONT is optional. When present, ValidarNumero sees the raw text, while the
            // 8-to-11 length limits apply to the trimmed text. Example: 1133334444 has 10
            // characters and passes.
            if (!string.IsNullOrEmpty(campo))
            {
                if (!this.ValidarNumero(campo)
                    || campo.Trim().Length > 11
                    || campo.Trim().Length <8)
                {
                    this.AddErro(linha, "Erro de validação para o ‘bloco 0’. O campo “FONE_CONT” do ‘registro 0010’, deve ser preenchido de modo válido com o fone de contato do estabelecimento do cliente. É opcional.", "0010", "TELEFONE");                    
                }
            }
        }

        private void validaCampo11(string campo, int linha)
        {
            //Campo URL não obrigatório.
            if (!string.IsNullOrEmpty(campo))
            {
                if (!this.ValidarUrl(campo))
                {
                    this.AddErro(linha, "Erro de validação para o ‘bloco 0’. O campo “URL” do ‘registro 0010’ deve ser preenchido de maneira válida com o endereço na web do sítio do cliente. Deixe vazio se não possuir.", "0010", "URL");
                }
            }
        }


        #endregion
    }
}

/*
 * Validates one 0000 line, the file header. The line is split on '|', and a wrong part count
 * rejects it with a single error. Otherwise one private check runs per field, each reporting
 * through AddErro or AddAlerta with record code 0000 and a field name. ValidaRegistro also stores
 * the PERIODO text in the shared Base._periodoReg0000, which the 5030 date check reads, so this
 * record has to be validated before any 5030 line.
 */
using System;
using System.Linq;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    /// <summary>
    /// Classe que representa o registro 0000, responsável por implementar os 
    /// mecanismos de validação segundo o leiaute do arquivo eletrônico de documentos
    /// comprovantes da operação e prestação.
    /// </summary>
    public class Registro0000 : BaseRegistro, IValidaRegistro
    {        
        #region IValidaRegistro implementation
        /// <summary>
        /// Field n of the layout is read from campos[n-1]. Example: a line with 12 separators gives
        /// 13 parts and goes on to the field checks. A stray '|' inside the name gives 14 parts,
        /// one count error and no field checks.
        /// </summary>
        public void ValidaRegistro(string _line, int _nline)
        {
            string[] campos = _line.Split('|');
            int ncampos = campos.Length;

            if (ncampos != 13)
            {
                this.AddErro(_nline, string.Concat("Erro de validação para o bloco 0.", "Linha -",_nline,"- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha."), "0000");
            }
            else
            {
                // The field checks do not depend on each other, and each adds its own entry, so
                // one line can collect several errors.
                validaCampo02(campos[1], _nline);
                validaCampo03(campos[2], _nline);
                validaCampo04(campos[3], _nline);
                validaCampo05(campos[4], _nline);
                validaCampo06(campos[5], _nline);
                validaCampo07(campos[6], _nline);
                validaCampo08(campos[7], _nline);
                validaCampo09(campos[8], _nline);
                validaCampo10(campos[9], _nline);
                validaCampo12(campos[11], _nline);
                validaCampo13(campos[12], _nline);
            }

            //guarda o periodo lido no registro 0000
            if (ncampos > 3)
            {
                // This runs even after a count error, as long as at least four parts exist, so the
                // 5030 date check still has a period to compare against. With three parts or
                // fewer, Base._periodoReg0000 is left unchanged.
                Base._periodoReg0000 = campos[3];
            }
        }

        private void validaCampo02(string campo, int linha)
        {
            // The comparison is made after Trim, so surrounding spaces are accepted, but any other
            // text, including lowercase ecomm, is an error.
            if (campo.Trim() != "ECOMM")
            {
                //Campo ECOMM inválido.
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo ECOMM do registro 0000 deve conter obrigatoriamente o texto fixo ECOMM", "0000", "ECOMM");
            }
        }

        private void validaCampo03(string campo, int linha)
        {
            // Only the exact text 1.0, after trimming, is accepted as the layout version.
            if (campo.Trim() != "1.0")
            {
                //"Versão do leiaute inválida. Campo deve conter 1.0"
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo COD_VER do registro 0000 deve estar de acordo com um dos leiautes disponíveis para validação.", "0000", "COD_VER");                
            }
        }

        private void validaCampo04(string campo, int linha)
        {
            // A value that fails here also makes every 5030 DATA_OP check fail, because that check
            // requires this stored period to pass the same ValidarTrimestreNTAAAA test.
            if (!this.ValidarTrimestreNTAAAA(campo))
            {
                //"Exemplo de formatação inválida, no campo Periodo do registro 0000: '1T2011'."
                this.AddErro(linha, "Erro de validação para o bloco 0. " +
                    "O campo PERIODO do registro 0000 deve ser preenchido conforme a " +
                    " lei de formação " +
                    " a seguir:   nTAAAA , onde n é o número do trimestre (1, 2, 3 ou 4), T indica " +
                    " trimestre " +
                    " e " +
                    " AAAA " +
                    " o ano de referência com 4 dígitos. Exemplo: 1T2011", "0000", "PERIODO");
            }
        }

        private void validaCampo05(string campo, int linha)
        {
            if (string.IsNullOrEmpty(campo))
            {
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo NOME do registro 0000 deve ser obrigatoriamente preenchido com o nome empresarial do estabelecimento informante.", "0000", "NOME");
            }
        }

        private void validaCampo06(string campo, int linha)
        {
            // The CNPJ is trimmed before ValidarCNPJ sees it. Unlike record 0010, a CPF is not
            // accepted here.
            if (!this.ValidarCNPJ(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo CNPJ do registro 0000 deve ser obrigatoriamente preenchido com o código CNPJ do estabelecimento informante", "0000", "CNPJ");
            }
        }

        private void validaCampo07(string campo, int linha)
        {
            // IE is optional: a blank or space-only value skips ValidarInscEstadualSP entirely.
            if (!string.IsNullOrEmpty(campo.Trim()))
            {
                if (!this.ValidarInscEstadualSP(campo.Trim()))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 0. O campo  IE  do  registro 0000  deve ser obrigatoriamente preenchido com o código (válido) de inscrição estadual do estabelecimento do cliente.", "0000", "IE");
                }
            }
            
        }

        private void validaCampo08(string campo, int linha)
        {
            // An empty COD_MUN is reported with AddAlerta rather than AddErro, so it counts as a
            // warning for this field.
            if (string.IsNullOrEmpty(campo))
            {
                this.AddAlerta(linha, "Erro de validação para o ‘bloco 0’. O campo “COD_MUN” do ‘registro 0000’ deve seguir os valores constantes da Tabela de Municípios do IBGE. Está restrito ao estado de São Paulo. Excepcionalmente pode ser deixado sem preenchimento. ", "0000", "COD_MUN"); //BUG003
                
            }
            else
            {
                // The || short-circuits, so int.Parse runs only after ValidarNumero has accepted
                // the text. The code is then checked with ValidarCodigoMunicipio.
                if ((!this.ValidarNumero(campo))
                || (!this.ValidarCodigoMunicipio(int.Parse(campo))))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 0. O campo COD_MUN do registro 0000 deve seguir os valores constantes da Tabela de Municípios do IBGE. Está restrito ao estado de São Paulo.", "0000", "COD_MUN");
                }
            }
           //30/08/2011 - BUG015 Excepcionalmente pode ser deixado sem preenchimento.
            
        }

        private void validaCampo09(string campo, int linha)
        {
            if (string.IsNullOrEmpty(campo))
            {
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo ENDER do registro 0000 deve ser obrigatoriamente preenchido com o endereço do estabelecimento informante", "0000", "ENDER");
            }
        }

        private void validaCampo10(string campo, int linha)
        {
            
            //CEP tem que ser de São Paulo
            if (!this.ValidarCepEstadoSaoPaulo(campo))
            {
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo CEP do registro 0000 deve ser obrigatoriamente preenchido com o CEP do estabelecimento informante. Está restrito ao estado de São Paulo.", "0000", "CEP");
            }            
        }

        private void validaCampo12(string campo, int linha)
        {
            // The trimmed text goes to ValidarEmail, and the error is reported under the field
            // name EMAIL.
            if (!this.ValidarEmail(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo EMAIL_CONT do registro 0000 deve ser obrigatoriamente preenchido com um endereço válido de correio eletrônico do contato (funcionário responsável pela geração do arquivo).", "0000", "EMAIL");
            }
        }

        private void validaCampo13(string campo, int linha)
        {
            // FONE_CONT must pass ValidarNumero and have 8 to 11 characters, measured on the
            // untrimmed text. Example: 1133334444 has 10 characters and passes; 1234567 has 7 and
            // fails.
            if (!this.ValidarNumero(campo)
                || (campo.Length > 11)
                || (campo.Length < 8))
            {
                this.AddErro(linha, "Erro de validação para o bloco 0. O campo FONE_CONT do registro 0000 deve ser obrigatoriamente preenchido com um número de telefone válido.", "0000", "TELEFONE");
            }
        }

        #endregion


    }
}

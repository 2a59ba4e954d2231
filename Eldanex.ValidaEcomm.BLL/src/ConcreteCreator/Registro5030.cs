/*
 * Validates a 5030 line, one operation in block 5, which must split into 13 parts; each field then
 * gets its own check, reporting under record 5030. Two checks read shared state set while earlier
 * records were validated. The client document is looked up in Base._listaCNPJReg0010, filled by
 * 0010 lines. The operation date is compared with the quarter stored in Base._periodoReg0000 by
 * record 0000. The payment code and buyer state are looked up in Base._listaCodigoFormasPagamento
 * and Base._listaUF.
 */
using System;
using System.Linq;
using Eldanex.ValidaEcomm.Entity;

namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    public class Registro5030 : BaseRegistro, IValidaRegistro
    {    
        #region IValidaRegistro implementation
        public void ValidaRegistro(string _line, int _nline)
        {
            string[] campos = _line.Split('|');

            if (campos.Length != 13)
            {
                this.AddErro(_nline, string.Concat("Erro de validação para o bloco 5. Linha -", _nline, "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha."), "5030");
            }
            else
            {
                // The document check also receives campos[12], the buyer state, because whether
                // the document is checked depends on that state.
                validaCampo02(campos[1], campos[12], _nline);
                validaCampo03(campos[2], _nline);
                validaCampo04(campos[3], _nline);
                validaCampo05(campos[4], _nline);
                validaCampo06(campos[5], _nline);
                validaCampo07(campos[6], _nline);
                validaCampo08(campos[7], _nline);
                validaCampo09(campos[8], _nline);
                validaCampo10(campos[9], _nline);
                validaCampo11(campos[10], _nline);
                validaCampo12(campos[11], _nline);
                validaCampo13(campos[12], _nline);
            }
        }
        private void validaCampo02(string campo, string uf, int linha)
        {
            // There are three cases. If the state is not EX and a document is present, it must be
            // a valid CNPJ or CPF and appear, trimmed, in the 0010 list. If the document is empty,
            // only an alert is added, whatever the state. If the state is EX in any letter case
            // (ToUpper) and a document is present, nothing is checked.
            if (uf.ToUpper() != "EX" && !string.IsNullOrEmpty(campo))
            {
                if ((!this.ValidarCNPJ(campo.Trim()) && !this.ValidarCPF(campo.Trim())) || !Base._listaCNPJReg0010.Contains(campo.Trim()))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 5. O campo CNPJ do registro 5030 deve ser obrigatoriamente preenchido com o código CNPJ do cliente. Deve ter sido referenciado previamente no bloco 0 – registro 0010.", "5030", "CNPJ");
                }
            }
            else if (string.IsNullOrEmpty(campo))
            {
                this.AddAlerta(linha, "Não foi informado o CNPJ! Aceito no caso da UF ser no exterior (“EX”).", "5030", "CNPJ");
            }
        }

        private void validaCampo03(string campo, int linha)
        {
            string dataFormatada=string.Empty;
 
            // The date is examined further only when it passes ValidarDataDDMMYYYY and the stored
            // period passes ValidarTrimestreNTAAAA. If record 0000 gave a bad or absent PERIODO,
            // every DATA_OP fails here.
            if (this.ValidarDataDDMMYYYY(campo) && this.ValidarTrimestreNTAAAA(Base._periodoReg0000))
            {
                // The DDMMAAAA text is rebuilt as dd/MM/yyyy so that ParseExact with the invariant
                // culture can read it. Example: 15052011 becomes 15/05/2011.
                dataFormatada = campo.Substring(0, 2) + "/" + campo.Substring(2, 2) + "/" + campo.Substring(4, 4);
                
                // In the nTAAAA period, character 0 is the quarter and characters 2 to 5 are the
                // year. Example: with period 2T2011 and date 15052011, the line passes when
                // RetornarTrimestreData returns 2 and the year texts, both 2011, match. A date in
                // 2010 fails on the year even if the quarter matches.
                if(Base._periodoReg0000.Substring(0,1) != this.RetornarTrimestreData(DateTime.ParseExact(dataFormatada, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)) || Base._periodoReg0000.Substring(2,4) != campo.Substring(4, 4))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação) do registro 5030 deve seguir o formato DDMMAAAA e ser uma data válida. A data da operação deve estar contida no trimestre informado no campo PERIODO.", "5030", "DATA_OP");
                }
            }
            else
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo DATA_OP (data da operação) do registro 5030 deve seguir o formato DDMMAAAA e ser uma data válida. A data da operação deve estar contida no trimestre informado no campo PERIODO.", "5030", "DATA_OP");
            }
        }

        private void validaCampo04(string campo, int linha)
        {
            if (string.IsNullOrEmpty(campo))
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo NUM_OP do registro 5030 deve ser obrigatoriamente preenchido com o número ou código que permita identificar, univocamente, a operação.", "5030", "NUM_OP");
            }
        }

        private void validaCampo05(string campo, int linha)
        {
            // Only 0 or 1 is accepted after trimming; anything else, including empty, is an error.
            if (campo.Trim() !="0" && campo.Trim() != "1")
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo PAG_COM (pagamento da comissão) do registro 5030 deve ser obrigatoriamente preenchido com 0 (não houve) ou 1 (houve pagamento).", "5030", "PAG_COM");
            }
        }

        private void validaCampo06(string campo, int linha)
        {
            // The value is trimmed first, so a description made only of spaces counts as empty.
            if (string.IsNullOrEmpty(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo DESC_PROD do registro 5030 deve ser obrigatoriamente preenchido com a descrição do produto objeto da operação.", "5030", "DESC_PROD");
            }
        }

        private void validaCampo07(string campo, int linha)
        {
            if (string.IsNullOrEmpty(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo UNID do registro 5030 deve ser obrigatoriamente preenchido com a unidade do produto objeto da operação, por exemplo: UN, kg, metro.", "5030", "UNID");
            }
        }

        private void validaCampo08(string campo, int linha)
        {
            // QUANT must pass ValidarDecimalQuatroCasas, while VAL_UNIT, VAL_TOT and VAL_DESC
            // below use ValidarDecimalDuasCasas.
            if (!this.ValidarDecimalQuatroCasas(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo QUANT do registro 5030 deve ser obrigatoriamente preenchido com a quantidade vendida do produto objeto da operação, observadas 4 casas decimais.", "5030", "QUANT");
            }
        }

        private void validaCampo09(string campo, int linha)
        {
            if (!this.ValidarDecimalDuasCasas(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo VAL_UNIT do registro 5030 deve ser obrigatoriamente preenchido com o valor unitário do produto objeto da operação, informando centavos.", "5030", "VAL_UNIT");
            }
        }

        private void validaCampo10(string campo, int linha)
        {
            if (!this.ValidarDecimalDuasCasas(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo VAL_TOT do registro 5030 deve ser obrigatoriamente preenchido com o valor total envolvido na operação.", "5030", "VAL_TOT");
            }
        }

        private void validaCampo11(string campo, int linha)
        {
            if (!this.ValidarDecimalDuasCasas(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo VAL_DESC do registro 5030 deve ser obrigatoriamente preenchido com o valor do desconto envolvido na operação.", "5030", "VAL_DESC");
            }
        }

        private void validaCampo12(string campo, int linha)
        {
            // The code must be numeric and must then appear in Base._listaCodigoFormasPagamento.
            // That lookup compares trimmed text, not a parsed number, so the exact digits must
            // match a list entry.
            if(!this.ValidarNumero(campo.Trim()))
            {
                this.AddErro(linha, "Erro de validação para o bloco 5. O campo COD_PAG do registro 5030 deve seguir os valores constantes da Tabela 2 (Modalidades de Pagamento).", "5030", "COD_PAG");
            }
            else
            {
                if (!Base._listaCodigoFormasPagamento.Contains(campo.Trim()))
                {
                    this.AddErro(linha, "Erro de validação para o bloco 5. O campo COD_PAG do registro 5030 deve seguir os valores constantes da Tabela 2 (Modalidades de Pagamento).", "5030", "COD_PAG");
                }
            }
        }

        private void validaCampo13(string campo, int linha)
        {
            // UF_COMP is optional. When present, its uppercase form is looked up in Base._listaUF,
            // so the letter case of the input does not affect a match against uppercase entries.
            if (!string.IsNullOrEmpty(campo))
            {
                if (!Base._listaUF.Contains(campo.ToUpper()))//BUG028
                {
                    this.AddErro(linha, "Erro de validação para o ‘bloco 5’. O campo “UF_COMP” do ‘registro 5030’, quando preenchido, deve ser obrigatoriamente uma sigla válida para unidade da federação do comprador. Deixe em branco, caso não seja conhecido.", "5030", "UF_COMP");
                }
            }
        }

        #endregion
    }
}

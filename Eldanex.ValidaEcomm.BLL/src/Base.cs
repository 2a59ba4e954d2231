/*
 * Provides shared validation helpers for record validators. Each instance collects its own errors
 * and warnings as CriticaTO entries. Static reference tables and cross-record state are shared by
 * every instance of every subclass. The helpers check Brazilian tax IDs, dates, numbers, postal
 * codes, addresses and file byte-order marks. Municipality codes are looked up in a Municipios.xml
 * file next to the executing assembly, and CompararHash matches that file's content against a
 * fixed MD5 digest. LimparCNPJs and LimparPeriodo reset the shared state so values from a previous
 * run do not carry into the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Eldanex.ValidaEcomm.Entity;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;

namespace Eldanex.ValidaEcomm.BLL
{
    /// <summary>
    /// Abstract, so it is only used through subclasses. Instance members hold per-validator
    /// results, while the static members below are one copy for the whole process.
    /// </summary>
    public abstract class Base
    {
        #region Propriedades

        /// <summary>
        /// Text appended to the file content before hashing in GerarHash and CompararHash. Changing
        /// it changes every digest, including the one CompararHash expects for Municipios.xml.
        /// </summary>
        const string bytesChave = "CHAVE_HASH_PLACEHOLDER";
        /// <summary>
        /// Expected digest in the uppercase, hyphen-separated hex form that BitConverter.ToString
        /// produces. CompararHash compares it with the salted MD5 of Municipios.xml.
        /// </summary>
        const string assinaturaMunicipioXml = "E9-F5-74-ED-1C-42-0C-D4-51-E4-80-F7-27-A3-AF-F5";

        public List<CriticaTO> ListaErro
        {
            get { return listaErro; }
            set { listaErro = value; }
        }

        public List<CriticaTO> ListaAlerta
        {
            get { return listaAlerta; }
            set { listaAlerta = value; }
        }
        #endregion

        #region Atributos validação

        /// <summary>
        /// Both lists start empty and nothing in this class removes entries, so reusing an instance
        /// keeps adding to earlier results.
        /// </summary>
        private List<CriticaTO> listaErro = new List<CriticaTO>();
        private List<CriticaTO> listaAlerta = new List<CriticaTO>();

        /// <summary>
        /// Static, so clearing or filling these from any instance affects all of them.
        /// _periodoReg0000 is null until something assigns it, such as LimparPeriodo.
        /// </summary>
        protected static List<string> _listaCNPJReg0010;        
        protected static string _periodoReg0000;
        protected static List<string> _listaRegistros5;
        protected static List<string> _listaUF;
        protected static List<int> _listaFormasPagamento;
        protected static List<string> _listaCodigoFormasPagamento;
        protected static List<int> _listaServicosContratados;
        protected static ArrayList _listaTrimestres;

        /// <summary>
        /// Runs once per process, before the first use of Base or a subclass, and fills the fixed
        /// lookup tables. The CNPJ list starts empty.
        /// </summary>
        static Base() {

             _listaCNPJReg0010 = new List<string>();

            // Record type codes kept as four-character strings, so lookups must use the exact
            // text, such as "0010", not 10.
            _listaRegistros5 = new List<string>();
            _listaRegistros5.Add("0000");
            _listaRegistros5.Add("0001");
            _listaRegistros5.Add("0010");
            _listaRegistros5.Add("0990");
            _listaRegistros5.Add("5001");
            _listaRegistros5.Add("5020");
            _listaRegistros5.Add("5030");
            _listaRegistros5.Add("5040");
            _listaRegistros5.Add("5050");
            _listaRegistros5.Add("5060");
            _listaRegistros5.Add("5070");
            _listaRegistros5.Add("5990");
            _listaRegistros5.Add("9900");            

            // The 27 two-letter state codes plus "EX", held as upper-case strings; a lower-case
            // "sp" would not match.
            _listaUF = new List<string>();
            _listaUF.Add("AC");
            _listaUF.Add("AL");
            _listaUF.Add("AP");
            _listaUF.Add("AM");
            _listaUF.Add("BA");            
            _listaUF.Add("CE");
            _listaUF.Add("DF");
            _listaUF.Add("ES");            
            _listaUF.Add("GO");
            _listaUF.Add("MA");
            _listaUF.Add("MT");
            _listaUF.Add("MS");
            _listaUF.Add("MG");
            _listaUF.Add("PA");
            _listaUF.Add("PB");
            _listaUF.Add("PR");            
            _listaUF.Add("PE");
            _listaUF.Add("PI");
            _listaUF.Add("RJ");
            _listaUF.Add("RN");
            _listaUF.Add("RS");
            _listaUF.Add("RO");
            _listaUF.Add("RR");
            _listaUF.Add("SC");            
            _listaUF.Add("SP");
            _listaUF.Add("SE");
            _listaUF.Add("TO");
            _listaUF.Add("EX");
            
            // The same payment values are kept as ints here and as two-digit strings below. A
            // numeric field can then match 1 while a text field must match "01".
            _listaFormasPagamento = new List<int>();
            _listaFormasPagamento.Add(1);
            _listaFormasPagamento.Add(2);
            _listaFormasPagamento.Add(3);
            _listaFormasPagamento.Add(4);
            _listaFormasPagamento.Add(5);
            _listaFormasPagamento.Add(6);
            _listaFormasPagamento.Add(99);

            _listaCodigoFormasPagamento = new List<string>();
            _listaCodigoFormasPagamento.Add("01");
            _listaCodigoFormasPagamento.Add("02");
            _listaCodigoFormasPagamento.Add("03");
            _listaCodigoFormasPagamento.Add("04");
            _listaCodigoFormasPagamento.Add("05");
            _listaCodigoFormasPagamento.Add("06");
            _listaCodigoFormasPagamento.Add("99");

            // Values are stepped by 100, so only these exact six ints match; a value such as 1050
            // falls between them and does not.
            _listaServicosContratados = new List<int>();
            _listaServicosContratados.Add(1000);
            _listaServicosContratados.Add(1100);
            _listaServicosContratados.Add(1200);
            _listaServicosContratados.Add(1300);
            _listaServicosContratados.Add(1400);
            _listaServicosContratados.Add(1500);

            // Contains compares the exact two-character text, so ValidarTrimestreNTAAAA accepts
            // "3T2023" but rejects "3t2023".
            _listaTrimestres = new ArrayList(new string[] { "1T", "2T", "3T", "4T" });
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Empties the static list, so every instance loses the CNPJs gathered so far, not just
        /// this one.
        /// </summary>
        public void LimparCNPJs()
        {
            _listaCNPJReg0010.Clear();
        }

        /// <summary>
        /// Leaves the shared period as an empty string rather than null.
        /// </summary>
        public void LimparPeriodo()
        {
            _periodoReg0000 = String.Empty;
        }

        /// <summary>
        /// Adiciona um erro na lista de erros a partir de informações fornecidas.
        /// </summary>
        /// <param name="_linha">Linha do erro</param>
        /// <param name="_erro">Descrição do erro</param>
        /// <param name="_registro">Registro do erro</param>
        /// <param name="_campo">Campo do erro</param>
        public void AddErro(int _linha, string _erro, string _registro, string _campo = null)
        {
            CriticaTO critica = new CriticaTO();
            
            critica.Linha = _linha;
            critica.Erro = _erro;
            critica.TpRegistro = _registro;
            critica.Campo = _campo;

            listaErro.Add(critica);
        }

        /// <summary>
        /// Same as AddErro, but it writes to the warning list and campo has no default.
        /// </summary>
        public void AddAlerta(int _linha, string _erro, string _registro, string _campo)
        {
            CriticaTO critica = new CriticaTO();

            critica.Linha = _linha;
            critica.Erro = _erro;
            critica.TpRegistro = _registro;
            critica.Campo = _campo;

            listaAlerta.Add(critica);
        }

        public bool ValidarCNPJ(string _cnpj)
        {
            bool validacao = true; 
            StringBuilder expRegular = new StringBuilder();

            // Exactly 14 bare digits. Formatted input like "11.222.333/0001-81" fails before any
            // arithmetic.
            expRegular.Append("^(\\d{8})(\\d{4})(\\d{2})$");

            Regex verificaExpressao = new Regex(expRegular.ToString());

            // The all-zero number would pass both checksums (sum 0 gives digit 0), so it is
            // excluded explicitly, together with the all-nine one.
            if (verificaExpressao.IsMatch(_cnpj) && _cnpj != "00000000000000" && _cnpj != "99999999999999")
            {
                int soma = 0;
                int resto;

                // First check digit uses weights 5,4,3,2,9..2 over the first 12 digits. For
                // 11222333000181 the sum is 102, 102 % 11 = 3 and 11 - 3 = 8, which matches the
                // 13th digit.
                soma = (Convert.ToInt32(_cnpj.Substring(0,1)) * 5) + 
                       (Convert.ToInt32(_cnpj.Substring(1,1)) * 4) +
                       (Convert.ToInt32(_cnpj.Substring(2,1)) * 3) +
                       (Convert.ToInt32(_cnpj.Substring(3,1)) * 2) +
                       (Convert.ToInt32(_cnpj.Substring(4,1)) * 9) +
                       (Convert.ToInt32(_cnpj.Substring(5,1)) * 8) +
                       (Convert.ToInt32(_cnpj.Substring(6,1)) * 7) +
                       (Convert.ToInt32(_cnpj.Substring(7,1)) * 6) +
                       (Convert.ToInt32(_cnpj.Substring(8,1)) * 5) +
                       (Convert.ToInt32(_cnpj.Substring(9,1)) * 4) +
                       (Convert.ToInt32(_cnpj.Substring(10,1)) * 3) +
                       (Convert.ToInt32(_cnpj.Substring(11,1)) * 2);
                
                
                resto = 11 - (soma %  11);

                // 11 minus the remainder ranges from 1 to 11; the results 10 and 11 (remainders 1
                // and 0) both become digit 0.
                if (resto > 9)
                {
                    resto = 0;
                }

                // A mismatch only clears the flag; the second digit is still computed and the
                // method still returns false.
                if (Convert.ToInt32(_cnpj.Substring(12, 1)) != resto)
                {
                    validacao = false;
                }

                // Second digit includes the first check digit, with weights 6..2,9..2. In the
                // example the sum is 120, 120 % 11 = 10 and 11 - 10 = 1, which matches the last
                // digit.
                soma = (Convert.ToInt32(_cnpj.Substring(0, 1)) * 6) +
                       (Convert.ToInt32(_cnpj.Substring(1, 1)) * 5) +
                       (Convert.ToInt32(_cnpj.Substring(2, 1)) * 4) +
                       (Convert.ToInt32(_cnpj.Substring(3, 1)) * 3) +
                       (Convert.ToInt32(_cnpj.Substring(4, 1)) * 2) +
                       (Convert.ToInt32(_cnpj.Substring(5, 1)) * 9) +
                       (Convert.ToInt32(_cnpj.Substring(6, 1)) * 8) +
                       (Convert.ToInt32(_cnpj.Substring(7, 1)) * 7) +
                       (Convert.ToInt32(_cnpj.Substring(8, 1)) * 6) +
                       (Convert.ToInt32(_cnpj.Substring(9, 1)) * 5) +
                       (Convert.ToInt32(_cnpj.Substring(10, 1)) * 4) +
                       (Convert.ToInt32(_cnpj.Substring(11, 1)) * 3) +
                       (Convert.ToInt32(_cnpj.Substring(12, 1)) * 2);

                resto = 11 - (soma % 11);

                if (resto > 9)
                {
                    resto = 0;
                }

                if (Convert.ToInt32(_cnpj.Substring(13, 1)) != resto)
                {
                    validacao = false;
                }
            }
            else
            {
                validacao = false;
            }

            return validacao;
        }

        /// <summary>
        /// Returns true only when the file starts with the UTF-8 byte order mark EF BB BF. UTF-8
        /// without a BOM and every other start give false.
        /// </summary>
        public bool ValidarArquivoUTF8(string caminho)
        {
            using (FileStream arquivo = new FileStream(caminho, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] bytes = new byte[4];

                // The count returned by Read is ignored; in a file shorter than four bytes the
                // unread slots stay zero.
                arquivo.Read(bytes, 0, 4);

                if ((bytes[0] == 0xFF) && (bytes[1] == 0xFE)) //UTF-16LE
                    return false;

                if ((bytes[0] == 0xFE) && (bytes[1] == 0xFF)) //UTF-16BE
                    return false;

                if ((bytes[0] == 0x00) && (bytes[1] == 0x00) && (bytes[2] == 0xFE) && (bytes[3] == 0xFF))
                    return false;

                // This fixed four-byte prefix is counted as not UTF-8; ValidarArquivoASCII accepts
                // it.
                if ((bytes[0] == 0x63) && (bytes[1] == 0x69) && (bytes[2] == 0x6E) && (bytes[3] == 0x74))
                    return false;

                if ((bytes[0] == 0xEF) && (bytes[1] == 0xBB) && (bytes[2] == 0xBF)) //UTF-8
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Returns true only when the file begins with the same fixed four-byte prefix; any BOM or
        /// other start gives false.
        /// </summary>
        public bool ValidarArquivoASCII(string caminho)
        {
            using (FileStream arquivo = new FileStream(caminho, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] bytes = new byte[4];

                arquivo.Read(bytes, 0, 4);

                if ((bytes[0] == 0xEF) && (bytes[1] == 0xBB) && (bytes[2] == 0xBF)) //UTF-8
                    return false;

                if ((bytes[0] == 0xFF) && (bytes[1] == 0xFE)) //UTF-16LE
                    return false;

                if ((bytes[0] == 0xFE) && (bytes[1] == 0xFF)) //UTF-16BE
                    return false;

                if ((bytes[0] == 0x00) && (bytes[1] == 0x00) && (bytes[2] == 0xFE) && (bytes[3] == 0xFF))
                    return false;

                if ((bytes[0] == 0x63) && (bytes[1] == 0x69) && (bytes[2] == 0x6E) && (bytes[3] == 0x74))
                    return true;
                
                return false;
            }
        }

        public bool ValidarCPF(string _cpf)
        {
            bool validacao = true;
            StringBuilder expRegular = new StringBuilder();

            expRegular.Append("^(\\d{9})(\\d{2})$");

            bool erroDuplicidade = true;

            // Flags strings whose 11 characters all equal the first, such as "11111111111". They
            // satisfy both checksums, so they have to be rejected separately.
            for (int i = 0; i < 11 && erroDuplicidade != false; i++)
            {
                if (_cpf[i] != _cpf[0])
                {
                    erroDuplicidade = false;
                }
            }

            Regex verificaExpressao = new Regex(expRegular.ToString());

            if (verificaExpressao.IsMatch(_cpf) && !erroDuplicidade)
            {
                int soma;
                int resto;

                // First check digit with weights 10..2. For 52998224725 the sum is 295 and 295 %
                // 11 = 9, so the digit is 11 - 9 = 2, which matches position 9.
                soma = (Convert.ToInt32(_cpf.Substring(0, 1)) * 10) +
                       (Convert.ToInt32(_cpf.Substring(1, 1)) * 9) +
                       (Convert.ToInt32(_cpf.Substring(2, 1)) * 8) +
                       (Convert.ToInt32(_cpf.Substring(3, 1)) * 7) +
                       (Convert.ToInt32(_cpf.Substring(4, 1)) * 6) +
                       (Convert.ToInt32(_cpf.Substring(5, 1)) * 5) +
                       (Convert.ToInt32(_cpf.Substring(6, 1)) * 4) +
                       (Convert.ToInt32(_cpf.Substring(7, 1)) * 3) +
                       (Convert.ToInt32(_cpf.Substring(8, 1)) * 2);

                resto = soma % 11;

                // Remainders 0 and 1 give digit 0; any other remainder r gives 11 - r.
                if (resto == 0 || resto == 1)
                {
                    resto = 0;
                }
                else
                {
                    resto = 11 - resto;
                }

                if (Convert.ToInt32(_cpf.Substring(9, 1)) != resto)
                {
                    validacao = false;
                }

                // Weights 11..2 include the first check digit. In the example the sum is 347 and
                // 347 % 11 = 6, so 11 - 6 = 5 matches the last digit.
                soma = (Convert.ToInt32(_cpf.Substring(0, 1)) * 11) +
                       (Convert.ToInt32(_cpf.Substring(1, 1)) * 10) +
                       (Convert.ToInt32(_cpf.Substring(2, 1)) * 9) +
                       (Convert.ToInt32(_cpf.Substring(3, 1)) * 8) +
                       (Convert.ToInt32(_cpf.Substring(4, 1)) * 7) +
                       (Convert.ToInt32(_cpf.Substring(5, 1)) * 6) +
                       (Convert.ToInt32(_cpf.Substring(6, 1)) * 5) +
                       (Convert.ToInt32(_cpf.Substring(7, 1)) * 4) +
                       (Convert.ToInt32(_cpf.Substring(8, 1)) * 3) +
                       (Convert.ToInt32(_cpf.Substring(9, 1)) * 2);

                resto = soma % 11;

                if (resto == 0 || resto == 1)
                {
                    resto = 0;
                }
                else
                {
                    resto = 11 - resto;
                }

                if (Convert.ToInt32(_cpf.Substring(10, 1)) != resto)
                {
                    validacao = false;
                }

            }
            else
            {
                validacao = false;
            }

            return validacao;
        }

        public bool ValidarEmail(string _email)
        {
            return Regex.IsMatch(_email, @"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9_\-]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
        }

        public bool ValidarIP(string _ip)
        {
            return Regex.IsMatch(_ip, @"^((25[0-5]|2[0-4][0-9]|1[0-9]{2}|[0-9]{1,2})\.){3}(25[0-5]|2[0-4][0-9]|1[0-9]{2}|[0-9]{1,2})$");
        }

        public bool ValidarNumero(string _numero)
        {
            // Digits only: the layout's numbers, codes and counts take no separator, and the two
            // checks below require a comma.
            return Regex.IsMatch(_numero, @"^\d+$");
        }
        
        public bool ValidarDecimalDuasCasas(string _valor)
        {
            // Comma as the decimal separator with exactly two decimals: "1234,50" passes;
            // "1234.50" and "1234,5" fail.
            return Regex.IsMatch(_valor, @"^\d+\,\d{2,2}$");
        }

        public bool ValidarDecimalQuatroCasas(string _valor)
        {
            // Same shape with exactly four decimals, such as "0,1234".
            return Regex.IsMatch(_valor, @"^\d+\,\d{4,4}$");
        }

        /// <summary>
        /// Expects eight digits with no separators, for example "31122023". Day limits depend on
        /// the month, and years run from 1900 to 9999.
        /// </summary>
        public bool ValidarDataDDMMYYYY(string _data)
        {
            StringBuilder expRegular = new StringBuilder();

            // The first alternative allows days up to 31 in 31-day months. The second allows up to
            // 30 in every month except February.
            expRegular.Append("^(((0[1-9]|[12]\\d|3[01])(0[13578]|1[02])((19|[2-9]\\d)\\d{2}))|");
            expRegular.Append("((0[1-9]|[12]\\d|30)(0[13456789]|1[012])((19|[2-9]\\d)\\d{2}))|");
            // February takes 01 to 28 in any year. The 29th needs a leap year: a year divisible by
            // 4 that does not end in 00, or a century divisible by 400, so "29022024" passes and
            // "29021900" fails.
            expRegular.Append("((0[1-9]|1\\d|2[0-8])02((19|[2-9]\\d)\\d{2}))|(2902((1[6-9]|");
            expRegular.Append("[2-9]\\d)(0[48]|[2468][048]|[13579][26])|((16|[2468][048]|[3579][26])00))))$");
            
            return Regex.IsMatch(_data, expRegular.ToString());
        }

        /// <summary>
        /// Twelve digits, with check digits at positions 9 and 12. Example 110042490114: the base
        /// 11004249 gives sum 164 and 164 % 11 = 10, which becomes 0 and matches position 9.
        /// </summary>
        public bool ValidarInscEstadualSP(string ie)
        {
            bool valida = false;
            if (ie.Length.Equals(12) && ValidarNumero(ie))
            {
                string pesoBase = "1|3|4|5|6|7|8|10";
                string pesoCondicao = "3|2|10|9|8|7|6|5|4|3|2";
                string valorBase = ie.Substring(0, 8);
                string valorCondic = ie.Substring(0, 11);
                int digVerificador1 = int.Parse(ie.Substring(8, 1));
                int digVerificador2 = int.Parse(ie.Substring(11, 1));

                int soma = 0;
                int dif1 = 0;
                int dif2 = 0;

                for (int i = 0; i <= valorBase.Length - 1; i++)
                {
                    soma = soma + System.Convert.ToInt32(valorBase[i].ToString()) * System.Convert.ToInt32(pesoBase.Split('|')[i]);
                }

                dif1 = soma % 11;

                // The digit is the remainder itself, not 11 minus it as in ValidarCNPJ, and
                // remainder 10 becomes 0.
                if (dif1.Equals(10)) dif1 = 0;

                soma = 0;
                // The second sum covers the first 11 digits, including the first check digit. In
                // the example it is 125 and 125 % 11 = 4, which matches the last digit.
                for (int i = 0; i <= valorCondic.Length - 1; i++)
                {
                    soma = soma + System.Convert.ToInt32(valorCondic[i].ToString()) * System.Convert.ToInt32(pesoCondicao.Split('|')[i]);
                }

                dif2 = soma % 11;

                if (dif2.Equals(10)) dif2 = 0;

                if (dif1.Equals(digVerificador1) && dif2.Equals(digVerificador2))
                    valida = true;
            }

            return valida;
        }

        public bool ValidarTrimestreNTAAAA(string trimestre)
        {
            bool valida = false;

            // Two-character quarter prefix from _listaTrimestres plus four digits; the year is not
            // range-checked, so "1T0000" passes.
            if (trimestre.Length == 6 && _listaTrimestres.Contains(trimestre.Substring(0, 2)) && ValidarNumero(trimestre.Substring(2, 4)))
                valida = true;

            return valida;
        }

        /// <summary>
        /// Maps months 1–3, 4–6, 7–9 and 10–12 to "1" to "4"; for example, May gives "2".
        /// </summary>
        public string RetornarTrimestreData(DateTime data)
        {
            string trimestre = "0";
            
            if (data.Month > 0 && data.Month < 4)
                trimestre = "1";
            else if (data.Month > 3 && data.Month < 7)
                trimestre = "2";
            else if (data.Month > 6 && data.Month < 10)
                trimestre = "3";
            else if (data.Month > 9 && data.Month < 13)
                trimestre = "4";

            return trimestre;
        }

        public bool ValidarCodigoMunicipio(int codigo)
        {
            bool valida = false;
            
            // The file is reloaded from disk on every call. XmlDocument.Load throws if it is
            // missing or malformed, and that is not caught here.
            string caminho = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Municipios.xml";
                
            XmlDocument doc = new XmlDocument();
            doc.Load(caminho);
            XmlElement UfRoot = doc.DocumentElement;

            // XPath relative to the root element; the int is concatenated, so code 3550308 yields
            // the predicate [@codigo=3550308]. Element names must match the file exactly, accent
            // included.
            XmlNodeList municipios = UfRoot.SelectNodes("Municípios/municipio[@codigo=" + codigo + "]");

            if (municipios.Count > 0)
                valida = true;

            return valida;
        }

        public bool ValidarCodigoMunicipioEstadoSaoPaulo(int codigo)
        {
            // Uses the same file lookup, so any code present in Municipios.xml is accepted.
            return ValidarCodigoMunicipio(codigo);
        }

        public bool ValidarUrl(string url)
        {
            return Regex.IsMatch(url, @"^(((h|H?)(t|T?)(t|T?)(p|P?)(s|S?))\://)?(www.|[a-zA-Z0-9].)[a-zA-Z0-9\-\.]+\.[a-zA-Z-/]*$");
        }

        public bool ValidarCepEstadoSaoPaulo(string cep)
        {
            bool valida = true;
            // Eight digits whose first digit is 0 or 1, for example "01310100"; "20040002" fails
            // on the first digit.
            if (string.IsNullOrEmpty(cep.Trim()) || cep.Length != 8 || !ValidarNumero(cep) || (cep.Substring(0, 1) != "0" && cep.Substring(0, 1) != "1"))
                valida = false;
            return valida;
        }

        /// <summary>
        /// Método que realiza a hash de um determinado stream de dados.
        /// </summary>
        /// <param name="stream">Stream de dados para realizar a hash.</param>
        /// <returns>String em Hexadecimal do resultado da hash.</returns>
        public string Hash(Stream stream)
        {
            // Hashes from the stream's current position to its end. No key is appended, so results
            // differ from GerarHash for the same content.
            MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
            provider.ComputeHash(stream);
            return BitConverter.ToString(provider.Hash);
        }

        /// <summary>
        /// Gera a hash md5 de um arquivo em formato string hexadecimal.
        /// </summary>
        /// <param name="_caminho">caminho do arquivo a ser gerado a hash.</param>
        public string GerarHash( string _caminho)
        {
            using (StreamReader sr = new StreamReader(_caminho))
            {
                ASCIIEncoding byteConverter = new ASCIIEncoding();
                MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
                // Reads the whole file as text through StreamReader's encoding detection, so the
                // digest covers the decoded characters, not the raw bytes.
                string saida = sr.ReadToEnd();
                string saides = saida + bytesChave;
                // ASCIIEncoding writes any non-ASCII character as '?' before hashing.
                byte[] Buffer = byteConverter.GetBytes(saides);
                provider.ComputeHash(Buffer);
                return BitConverter.ToString(provider.Hash);
            }
        }

        /// <summary>
        /// Compara a hash md5 do arquivo com sua entrada.
        /// </summary>
        /// <param name="_caminho">caminho do arquivo para comparar a hash.</param>
        public bool CompararHash(string _caminho)
        {
            bool verificacao = false;
            ASCIIEncoding byteConverter = new ASCIIEncoding();
            MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();

            // A missing file returns false instead of throwing.
            if (File.Exists(_caminho))
            {
                using (StreamReader sr = new StreamReader(_caminho))
                {                    
                    string saida = sr.ReadToEnd();
                    string saides = saida + bytesChave;
                    byte[] Buffer = byteConverter.GetBytes(saides);
                    provider.ComputeHash(Buffer);
                    saida = BitConverter.ToString(provider.Hash);
                    // The path has to equal the assembly-directory path string exactly, so a
                    // relative or differently written path gives false even when the content
                    // matches.
                    if (_caminho == Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Municipios.xml" && assinaturaMunicipioXml == saida)
                    {
                        verificacao = true;
                    }
                }                
            }
            return verificacao;
        }
        #endregion

    }
}

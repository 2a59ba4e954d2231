/*
 * Checks a pipe-separated file whose lines start with a four-digit record code, grouped into
 * blocks 0, 5 and 9. Lines go in file order to CriarInstanciaValidacao, which picks a per-record
 * validator, bumps that code's counter and injects running totals into closing records by
 * reflection, while ValidarHierarquia checks that codes never decrease. After the last line,
 * ValidaOcorrencia uses the counters to report missing or repeated records, and
 * ValidarDocumentoInformado checks the filer against the CNPJ and quarter read from 0000. Errors
 * and alerts are appended as ';'-separated lines to temp-folder logs, which the TotalErroBloco
 * properties read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Ionic.Zip;
using Eldanex.ValidaEcomm.BLL.ConcreteCreator;
using Eldanex.ValidaEcomm.Entity;

namespace Eldanex.ValidaEcomm.BLL
{
    /// <summary>
    /// Holds all state for one validation run: per-code counters, the last record code seen and the
    /// identity read from 0000. No method here resets these fields, so reusing one instance for a
    /// second file would carry the first file's counts over. AddErro, ListaErro and
    /// _listaRegistros5 are not declared here and come from Base.
    /// </summary>
    public class Validador :Base
    {

        /// <summary>
        /// The error and warning logs live in the user's temp folder and are only ever appended to
        /// here.
        /// </summary>
        readonly string pathArquivoErro = Path.GetTempPath() + "\\LogErros.txt";
        /// <summary>
        /// The alert log sits next to the error log and uses the same Linha;Erro;TpRegistro;Campo
        /// layout, written by AddAlertaArquivo.
        /// </summary>
        readonly string pathArquivoAlerta = Path.GetTempPath() + "\\LogAlertas.txt";
        /// <summary>
        /// A folder path ending in a backslash. In this class it is only exposed through
        /// PathMidias.
        /// </summary>
        readonly string pathMidias = Path.GetTempPath() + "Midias\\";

        /// <summary>
        /// Filled from field 5 of the 0000 line and compared with CNPJ, or with the authorised
        /// pairings, in ValidarDocumentoInformado.
        /// </summary>
        private string cnpjArquivo;
        /// <summary>
        /// Counts every line AddErroArquivo has written. Its value decides whether a later call
        /// writes anything at all.
        /// </summary>
        private int contadorErro;
        /// <summary>
        /// Replaced on every CriarInstanciaValidacao call, so after the call it always holds the
        /// validator for the line just read, never one from an earlier line.
        /// </summary>
        private IValidaRegistro validadorRegistro;
        /// <summary>
        /// registroAtual and registroAnterior hold record codes as parsed integers turned back into
        /// strings, so "0010" is kept as "10". Only ValidarHierarquia feeds them, through the
        /// RegistroAtual setter.
        /// </summary>
        private string registroAtual;
        private string registroAnterior;
        /// <summary>
        /// Raw text of the last 0000 line read, kept whole and not split into fields.
        /// </summary>
        private string registro0000;
        private string registro0010;
        private List<string> listaRegistro0010 = new List<string>();
        
        /// <summary>
        /// Each counter counts lines of one record code as they are read. ValidaOcorrencia later
        /// increments some of them to stand for a missing record, so after it runs they are no
        /// longer pure line counts. For example, a file with no 0001 leaves Contador0001 at 1 after
        /// validarRV013.
        /// </summary>
        private int contador0000 = 0;
        private int contador0001 = 0;
        private int contador0010 = 0;
        private int contador0990 = 0;
        private int contador5001 = 0;
        private int contador5020 = 0;
        private int contador5030 = 0;
        private int contador5040 = 0;
        private int contador5050 = 0;
        private int contador5060 = 0;
        private int contador5070 = 0;
        private int contador5990 = 0;
        private int contador9001 = 0;
        private int contador9900 = 0;
        private int contador9990 = 0;
        private int contador9999 = 0;

        private int contadorBloco90000 = 0;
        private int contadorBloco90001 = 0;
        private int contadorBloco90010 = 0;
        private int contadorBloco90990 = 0;
        private int contadorBloco95001 = 0;
        private int contadorBloco95020 = 0;
        private int contadorBloco95030 = 0;
        private int contadorBloco95040 = 0;
        private int contadorBloco95050 = 0;
        private int contadorBloco95060 = 0;
        private int contadorBloco95070 = 0;
        private int contadorBloco95990 = 0;
        private int contadorBloco99900 = 0;

        /// <summary>
        /// Each counts the 9900 lines whose field 1 names that code, not the quantity those lines
        /// declare. For example, "9900|5020|3" adds one to contadorOcorrencia99005020, whatever the
        /// 3 says.
        /// </summary>
        private int contadorOcorrencia99000000 = 0;
        private int contadorOcorrencia99000001 = 0;
        private int contadorOcorrencia99000010 = 0;
        private int contadorOcorrencia99000990 = 0;
        private int contadorOcorrencia99005001= 0;
        private int contadorOcorrencia99005020 = 0;
        private int contadorOcorrencia99005030 = 0;
        private int contadorOcorrencia99005040 = 0;
        private int contadorOcorrencia99005050 = 0;
        private int contadorOcorrencia99005060 = 0;
        private int contadorOcorrencia99005070 = 0;
        private int contadorOcorrencia99005990 = 0;
        private int contadorOcorrencia99009900 = 0;

        /// <summary>
        /// Field 1 of every 9900 line in reading order, with null where the field was absent and
        /// with repeats kept.
        /// </summary>
        private List<string> listaRegistro9900Campo2 = new List<string>();
        /// <summary>
        /// Scratch value for the line number that the ValidaOcorrencia checks report. Each check
        /// overwrites it before calling AddErro.
        /// </summary>
        private int linha = 0;

        
        public Validador()
        {
            
        }

        #region Propriedade
        /// <summary>
        /// CPF, CNPJ and Tipo describe who is submitting the file. ValidarDocumentoInformado
        /// compares them with what the 0000 line declared.
        /// </summary>
        public string CPF { get; set; }
        public string CNPJ { get; set; }
        public ETipoPessoa Tipo { get; set; }
        public string CnpjArquivo { get { return cnpjArquivo; } set { cnpjArquivo = value; } }
        /// <summary>
        /// Field 3 of the 0000 line. ValidarDocumentoInformado matches it by exact text against
        /// "nTyyyy" quarter strings.
        /// </summary>
        public string TrimestreArquivo { get; set; }
        /// <summary>
        /// Written only by ValidarDocumentoInformado: true on entry and false once any
        /// authorisation check fails.
        /// </summary>
        public bool DocumentoConsistido { get; set; }
        /// <summary>
        /// Counts lines written to the alert log. AddAlertaArquivo uses it as the limit for further
        /// writes, just as ContadorErro works for errors.
        /// </summary>
        public int ContadorAlerta { get; set; }
        public int ContadorErro { get { return contadorErro; } set { contadorErro = value; } }
        /// <summary>
        /// Callers read the validator chosen by CriarInstanciaValidacao through this property.
        /// Assigning it here replaces the one the last call picked.
        /// </summary>
        public IValidaRegistro ValidadorRegistro { get { return validadorRegistro; } set { validadorRegistro = value; } }


        
        public string PathArquivoErro
        {
            get { return pathArquivoErro; }
        }
        
        public string PathArquivoAlerta
        {
            get { return pathArquivoAlerta; }
        }

        public string PathMidias
        {
            get { return pathMidias; }
        }

        /// <summary>
        /// The previous value moves to registroAnterior only once a current value exists. On the
        /// very first assignment registroAnterior stays null, so the first record is never compared
        /// with anything.
        /// </summary>
        public string RegistroAtual
        {
            get { return registroAtual; }
            set
            {
                if (!string.IsNullOrEmpty(RegistroAtual) || !string.IsNullOrEmpty(RegistroAnterior))
                {
                    // The value that is about to be replaced becomes the previous one, so
                    // ValidarHierarquia can compare the new code with the old one.
                    registroAnterior = RegistroAtual;
                }

                registroAtual = value;
            }
        }
        /// <summary>
        /// Read-only and private, because it must only change through the RegistroAtual setter.
        /// </summary>
        private string RegistroAnterior
        {
            get { return registroAnterior; }

        }

        /// <summary>
        /// Kept only as the raw line. CnpjArquivo and TrimestreArquivo are parsed separately in
        /// CriarInstanciaValidacao.
        /// </summary>
        public string Registro0000
        {
            get { return registro0000; }
            set { registro0000 = value; }
        }

        public string Registro0010
        {
            get { return registro0010; }
            set { registro0010 = value; }
        }

        /// <summary>
        /// In this class nothing adds to the list. It is only exposed through this property.
        /// </summary>
        public List<string> ListaRegistro0010
        {
            get { return listaRegistro0010; }
            set { listaRegistro0010 = value; }
        }

        /// <summary>
        /// The Contador properties read and write the same fields CriarInstanciaValidacao
        /// increments. Part of the reflection copy in the 9900 case reads them by name, so renaming
        /// any of them would break that lookup.
        /// </summary>
        public int Contador0000
        {
            get { return contador0000; }
            set { contador0000 = value; }
        }
        public int Contador0001
        {
            get { return contador0001; }
            set { contador0001 = value; }
        }
        public int Contador0010
        {
            get { return contador0010; }
            set { contador0010 = value; }
        }
        public int Contador0990
        {
            get { return contador0990; }
            set { contador0990 = value; }
        }
        public int Contador5001
        {
            get { return contador5001; }
            set { contador5001 = value; }
        }
        public int Contador5020
        {
            get { return contador5020; }
            set { contador5020 = value; }
        }
        public int Contador5030
        {
            get { return contador5030; }
            set { contador5030 = value; }
        }
        public int Contador5040
        {
            get { return contador5040; }
            set { contador5040 = value; }
        }
        public int Contador5050
        {
            get { return contador5050; }
            set { contador5050 = value; }
        }
        public int Contador5060
        {
            get { return contador5060; }
            set { contador5060 = value; }
        }
        public int Contador5070
        {
            get { return contador5070; }
            set { contador5070 = value; }
        }
        public int Contador5990
        {
            get { return contador5990; }
            set { contador5990 = value; }
        }
        public int Contador9001
        {
            get { return contador9001; }
            set { contador9001 = value; }
        }
        public int Contador9900
        {
            get { return contador9900; }
            set { contador9900 = value; }
        }
        public int Contador9990
        {
            get { return contador9990; }
            set { contador9990 = value; }
        }
        public int Contador9999
        {
            get { return contador9999; }
            set { contador9999 = value; }
        }

        /// <summary>
        /// These block counters are only stored and exposed here. No method in this class reads or
        /// writes them.
        /// </summary>
        public int ContadorBloco90000
        {
            get { return contadorBloco90000; }
            set { contadorBloco90000 = value; }
        }
        public int ContadorBloco90001
        {
            get { return contadorBloco90001; }
            set { contadorBloco90001 = value; }
        }
        public int ContadorBloco90010
        {
            get { return contadorBloco90010; }
            set { contadorBloco90010 = value; }
        }
        public int ContadorBloco90990
        {
            get { return contadorBloco90990;}
            set { contadorBloco90990 = value; }
        }
        public int ContadorBloco95001
        {
            get { return contadorBloco95001; }
            set { contadorBloco95001 = value; }
        }
        public int ContadorBloco95020
        {
            get { return contadorBloco95020;}
            set { contadorBloco95020 = value; }
        }
        public int ContadorBloco95030
        {
            get { return contadorBloco95030; }
            set { contadorBloco95030 = value; }
        }
        public int ContadorBloco95040
        {
            get { return contadorBloco95040;}
            set { contadorBloco95040 = value; }
        }
        public int ContadorBloco95050
        {
            get { return contadorBloco95050;}
            set { contadorBloco95050 = value; }
        }
        public int ContadorBloco95060
        {
            get { return contadorBloco95060;}
            set { contadorBloco95060 = value; }
        }
        public int ContadorBloco95070
        {
            get { return contadorBloco95070;}
            set { contadorBloco95070 = value; }
        }
        public int ContadorBloco95990
        {
            get { return contadorBloco95990;}
            set { contadorBloco95990 = value; }
        }
        public int ContadorBloco99900
        {
            get { return contadorBloco99900;}
            set { contadorBloco99900 = value; }
        }

        /// <summary>
        /// CriarInstanciaValidacao increments these through the properties and hands them to each
        /// Registro9900 by reflection. validarRV084 reads the same values through the fields.
        /// </summary>
        public int ContadorOcorrencia99000000
        {
            get { return contadorOcorrencia99000000;}
            set { contadorOcorrencia99000000 = value; }
        }
        public int ContadorOcorrencia99000001
        {
            get { return contadorOcorrencia99000001;}
            set { contadorOcorrencia99000001 = value; }
        }
        public int ContadorOcorrencia99000010
        {
            get { return contadorOcorrencia99000010;}
            set { contadorOcorrencia99000010= value; }
        }
        public int ContadorOcorrencia99000990
        {
            get { return contadorOcorrencia99000990;}
            set { contadorOcorrencia99000990 = value; }
        }
        public int ContadorOcorrencia99005001
        {
            get { return contadorOcorrencia99005001;}
            set { contadorOcorrencia99005001 = value; }
        }
        public int ContadorOcorrencia99005020
        {
            get { return contadorOcorrencia99005020;}
            set { contadorOcorrencia99005020 = value; }
        }
        public int ContadorOcorrencia99005030
        {
            get { return contadorOcorrencia99005030;}
            set { contadorOcorrencia99005030 = value; }
        }
        public int ContadorOcorrencia99005040
        {
            get { return contadorOcorrencia99005040;}
            set { contadorOcorrencia99005040 = value; }
        }
        public int ContadorOcorrencia99005050
        {
            get { return contadorOcorrencia99005050;}
            set { contadorOcorrencia99005050 = value; }
        }
        public int ContadorOcorrencia99005060
        {
            get { return contadorOcorrencia99005060;}
            set { contadorOcorrencia99005060 = value; }
        }
        public int ContadorOcorrencia99005070
        {
            get { return contadorOcorrencia99005070;}
            set { contadorOcorrencia99005070 = value; }
        }
        public int ContadorOcorrencia99005990
        {
            get { return contadorOcorrencia99005990;}
            set { contadorOcorrencia99005990 = value; }
        }
        public int ContadorOcorrencia99009900
        {
            get { return contadorOcorrencia99009900;}
            set { contadorOcorrencia99009900 = value; }
        }

        /// <summary>
        /// Replacing the list through the setter drops every 9900 target gathered so far, and
        /// validarRV084 would then see none of them.
        /// </summary>
        public List<string> ListaRegistro9900Campo2
        {
            get { return listaRegistro9900Campo2;}
            set { listaRegistro9900Campo2 = value; }
        }

        /// <summary>
        /// Read when 0990 arrives, so it counts only lines seen so far. After ValidaOcorrencia it
        /// also includes any 0000, 0001, 0010 or 0990 counted as missing.
        /// </summary>
        public int TotalBloco0
        {
            get {
                return Contador0000 + Contador0001 + Contador0010 + Contador0990;
            }
        }

        /// <summary>
        /// Sums all eight block 5 counters. For example, 5001, two 5020, one 5030 and 5990 give
        /// 1+2+1+1 = 5.
        /// </summary>
        public int TotalBloco5
        {
            get
            {
                return Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990;
            }
        }

        /// <summary>
        /// Covers 9001, 9900 and 9990 only. 9999 is left out, because TotalLinhas accounts for it.
        /// </summary>
        public int TotalBloco9
        {
            get
            {
                return Contador9001 + Contador9900 + Contador9990;
            }
        }

        /// <summary>
        /// Counts logged errors whose record-type field, the third ';'-separated value, starts with
        /// "0". The error log must exist, and every line needs at least three fields. An error text
        /// containing ';' would shift the fields.
        /// </summary>
        public int TotalErroBloco0
        {
            get
            {
                // The local linha declared below hides the linha field, which the getter leaves
                // untouched.
                int total = 0;

                // The log is reopened from the start on each read. Nothing in this class truncates
                // it, so the count covers every line it holds, whichever run appended it.
                using (StreamReader arquivoLeitura = new StreamReader(pathArquivoErro))
                {
                    while (arquivoLeitura.Peek() >= 0)
                    {
                        string linha = arquivoLeitura.ReadLine();
                        string[] linhaValores = linha.Split(';');

                        // Index 2 is TpRegistro in the layout written by AddErroArquivo. For
                        // example, the line "12;text;0990;" counts here, while "12;text;5020;"
                        // does not.
                        if (linhaValores[2].StartsWith("0"))
                        {
                            total++;
                        }
                    }
                }

                return total;
            }
        }
        /// <summary>
        /// Same reading as TotalErroBloco0, counting record types that start with "5".
        /// </summary>
        public int TotalErroBloco5
        {
            get
            {
                int total = 0;

                using (StreamReader arquivoLeitura = new StreamReader(pathArquivoErro))
                {
                    while (arquivoLeitura.Peek() >= 0)
                    {
                        string linha = arquivoLeitura.ReadLine();
                        string[] linhaValores = linha.Split(';');

                        // For example, "7;text;5030;" counts for block 5 here.
                        if (linhaValores[2].StartsWith("5"))
                        {
                            total++;
                        }
                    }
                }

                return total;
            }
        }
        /// <summary>
        /// Same reading as TotalErroBloco0, counting record types that start with "9".
        /// </summary>
        public int TotalErroBloco9
        {
            get
            {
                int total = 0;

                using (StreamReader arquivoLeitura = new StreamReader(pathArquivoErro))
                {
                    while (arquivoLeitura.Peek() >= 0)
                    {
                        string linha = arquivoLeitura.ReadLine();
                        string[] linhaValores = linha.Split(';');

                        // Counts 9001, 9900, 9990 and 9999 errors alike, since all start with "9".
                        if (linhaValores[2].StartsWith("9"))
                        {
                            total++;
                        }
                    }
                }

                return total;
            }
        }

        /// <summary>
        /// Unlike TotalBloco9, this sum includes 9999, so it is the count of every recognised line
        /// in the file.
        /// </summary>
        public int TotalLinhas
        {
            get
            {
                // Fields and properties are mixed here, but each pair reads the same value. The
                // result counts every line whose code matched a case in CriarInstanciaValidacao,
                // so lines that became RegistroInvalido are left out.
                return contador0000 + Contador0001 + Contador0010 + Contador0990 +
                       contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 +
                       contador9001 + contador9900 + contador9990 + contador9999;
            }

        }
        #endregion

        #region Methods

        /// <summary>
        /// Left-pads with zeros to intTamanho characters. For example, ("42", 5) gives "00042". A
        /// string already that long or longer is returned unchanged, never cut.
        /// </summary>
        public string ZerosEsquerda(string strString, int intTamanho)
        {
            string strRetorno = "";
            // The loop runs intTamanho minus the current length times. For ("42", 5) that is three
            // passes giving "000". When the result is zero or negative the loop is skipped. A null
            // strString throws on Length.
            for (int intI = 1; intI <= intTamanho - strString.Length; intI++)
            {
                strRetorno += "0";
            }

            // The padding goes in front. For example "000" + "42" gives "00042".
            strRetorno = strRetorno + strString;
            return strRetorno;
        }

        /// <summary>
        /// Metodo responsavel por gerar arquivo de erros
        /// </summary>
        /// <param name="listaErros">Lista a partir de uma consulta de erros</param>
        public void AddErroArquivo(List<CriticaTO> listaErros)
        {
            // The limit is checked once per call, before the loop. A call that starts at 1000 or
            // below writes its whole list, even if that takes the count past 1000. Once the count
            // is above 1000, later calls write nothing.
            if (this.ContadorErro <= 1000)
            {
                // Opened in append mode with UTF-8, so the file is created if absent and earlier
                // lines are kept.
                using (StreamWriter sw = new StreamWriter(pathArquivoErro, true, Encoding.UTF8))
                {
                    foreach (CriticaTO item in listaErros)
                    {
                        StringBuilder buffer = new StringBuilder();

                        // Each item becomes "Linha;Erro;TpRegistro;Campo" followed by CRLF. A null
                        // Campo appends nothing, leaving an empty fourth field, for example
                        // "7;text;5001;". The TotalErroBloco properties rely on TpRegistro being
                        // third.
                        buffer.Append(item.Linha);
                        buffer.Append(";");
                        buffer.Append(item.Erro);
                        buffer.Append(";");
                        buffer.Append(item.TpRegistro);
                        buffer.Append(";");
                        buffer.Append(item.Campo);
                        buffer.Append("\r\n");

                        sw.Write(buffer.ToString());
                        // Counted per written line, not per call, so a list of 30 items raises the
                        // count by 30.
                        this.ContadorErro++;
                    }
                }
            }
        }

        /// <summary>
        /// Metodo responsavel por gerar arquivo de alertas
        /// </summary>
        /// <param name="listaAlerta">Lista a partir de uma consulta de alertas</param>
        public void AddAlertaArquivo(List<CriticaTO> listaAlerta)
        {
            // Same cap rule as AddErroArquivo, but with the separate ContadorAlerta, so errors and
            // alerts never limit each other.
            if (this.ContadorAlerta <= 1000)
            {
                using (StreamWriter sw = new StreamWriter(pathArquivoAlerta, true, Encoding.UTF8))
                {
                    foreach (CriticaTO item in listaAlerta)
                    {
                        StringBuilder buffer = new StringBuilder();

                        buffer.Append(item.Linha);
                        buffer.Append(";");
                        buffer.Append(item.Erro);
                        buffer.Append(";");
                        buffer.Append(item.TpRegistro);
                        buffer.Append(";");
                        buffer.Append(item.Campo);
                        buffer.Append("\r\n");

                        sw.Write(buffer.ToString());
                        // Counted per written line, so the cap refers to alert lines.
                        this.ContadorAlerta++;
                    }
                }
            }
        }

        /// <summary>
        /// Reads a fixed-width critique line. Characters 6-25 hold the line number, 32-286 the
        /// message, 298-301 the record type, and 310 onward the field. Shorter lines make Substring
        /// throw.
        /// </summary>
        private CriticaTO CarregarErro(string line)
        {
            // Convert.ToInt32 throws FormatException when the trimmed slice is not an integer. The
            // other fields are not trimmed, so the message keeps any padding up to its 255
            // characters.
            return new CriticaTO()
            {
                Linha = Convert.ToInt32(line.Substring(6, 20).Trim()),
                Erro = line.Substring(32, 255),
                TpRegistro = line.Substring(298, 4),
                Campo = line.Substring(310),
            };
        }

        /// <summary>
        /// Picks the validator for one pipe-separated line by its first field, the record code, and
        /// updates the running counters it needs. Lines must be fed in file order. Totals handed to
        /// closing records (0990, 5990, 9990, 9999, 9900) are read from the counters as they stand
        /// at that moment, so they cover only lines already seen. Any code not listed gets a
        /// RegistroInvalido and changes no counter.
        /// </summary>
        public void CriarInstanciaValidacao(string _line, int _nLine)
        {
            // Cleared first so that no validator from the previous line can survive. Every case
            // below assigns a new one.
            validadorRegistro = null;
            // Split always returns at least one element, so valores[0] exists even for an empty
            // line. An empty line yields "" and falls to the default case.
            string[] valores = _line.Split('|');

            // Codes match by exact text, so a code with extra spaces or one not listed gets a
            // RegistroInvalido, exactly as an unknown code does.
            switch (valores[0])
            {
                // Index 5 (CNPJ) and index 3 (quarter) are read; a shorter line leaves them null
                // and Registro0000 reports its field count. A second 0000 overwrites CnpjArquivo
                // and TrimestreArquivo, so the last one wins.
                case "0000":
                    {
                        // Only this case sets Registro on the new validator.
                        ValidadorRegistro = new Registro0000();
                        ValidadorRegistro.Registro = "0000";

                        // The raw text is kept before any field is read, so it is kept even when
                        // the line is too short for the fields below.
                        registro0000 = _line;

                        contador0000++;

                        // ElementAtOrDefault returns null instead of throwing when the line has
                        // fewer fields than needed. For example, "0000|a|b" leaves both
                        // CnpjArquivo and TrimestreArquivo null.
                        CnpjArquivo = valores.ElementAtOrDefault(5);

                        TrimestreArquivo = valores.ElementAtOrDefault(3);
                        break;
                    }

                case "0001":
                    {
                        validadorRegistro = new Registro0001();
                        // Goes through the property, but it updates the same field that
                        // TotalBloco0 reads.
                        Contador0001 += 1;
                        break;
                    }
                    
                case "0010":
                    {
                        validadorRegistro = new Registro0010();

                        contador0010++;
                        break;
                    }
                // contador0990 is incremented before TotalBloco0 is read, so the total includes
                // the 0990 line itself. For example, 0000, 0001, two 0010 and this 0990 give
                // 1+1+2+1 = 5.
                case "0990":
                    {
                        validadorRegistro = new Registro0990();
                        contador0990++;
                        // The property is looked up by name on the concrete validator. If the type
                        // has no public TotalBloco0, GetProperty returns null and SetValue throws
                        // NullReferenceException.
                        PropertyInfo propTotalBloco0 = validadorRegistro.GetType().GetProperty("TotalBloco0");
                        // The int total is boxed for SetValue and unboxed into the property on the
                        // Registro0990 instance.
                        propTotalBloco0.SetValue(validadorRegistro, TotalBloco0, null);
                        break;
                    }
                case "5001":
                    {
                        // Block 5 detail records only get their validator and a counter bump.
                        // Their totals are checked later by 5990 and by the 9900 lines.
                        validadorRegistro = new Registro5001();
                        contador5001++;
                        break;
                    }
                case "5020":
                    {
                        validadorRegistro = new Registro5020();
                        contador5020++;
                        break;
                    }
                case "5030":
                    {
                        validadorRegistro = new Registro5030();
                        contador5030++;
                        break;
                    }
                case "5040":
                    {
                        validadorRegistro = new Registro5040();
                        contador5040++;
                        break;
                    }
                case "5050":
                    {
                        validadorRegistro = new Registro5050();
                        contador5050++;
                        break;
                    }
                case "5060":
                    {
                        validadorRegistro = new Registro5060();
                        contador5060++;
                        break;
                    }
                case "5070":
                    {
                        validadorRegistro = new Registro5070();
                        contador5070++;
                        break;
                    }
                // As with 0990, the counter is bumped first, so TotalBloco5 counts this 5990 line.
                // For example, 5001, three 5020 and 5990 give 5.
                case "5990":
                    {
                        validadorRegistro = new Registro5990();
                        contador5990++;
                        PropertyInfo propTotalBloco5 = validadorRegistro.GetType().GetProperty("TotalBloco5");
                        // As with 0990, a Registro5990 without a public TotalBloco5 makes SetValue
                        // throw NullReferenceException.
                        propTotalBloco5.SetValue(validadorRegistro, TotalBloco5, null);
                        break;
                    }
                case "9001":
                    {
                        validadorRegistro = new Registro9001();
                        contador9001++;
                        break;
                    }
                // Field 1 of a 9900 line names the record type being counted; a line without it
                // names none, and Registro9900 reports its field count. Because records arrive in
                // ascending code order, blocks 0 and 5 are complete when the first 9900 is read,
                // and the counters passed on are final for those blocks.
                case "9900":
                    {
                        validadorRegistro = new Registro9900();
                        // Incremented before anything is handed on, so every value given to this
                        // validator already counts the current 9900 line.
                        contador9900++;

                        // Every 9900 target code is kept, including unknown and repeated ones, so
                        // validarRV084 can later check how often each code was declared.
                        listaRegistro9900Campo2.Add(valores.ElementAtOrDefault(1));
                        // Only the listed codes set a specific counter. A 9900 naming any other
                        // code, such as 9001, 9990 or 9999, still counts as a 9900 line but sets
                        // no per-type property here.
                        switch (valores.ElementAtOrDefault(1))
                        {
                            // Each case hands over the running count of the named code and records
                            // that this code was declared once more. For example, "9900|5020" read
                            // after three 5020 lines passes 3 and raises
                            // ContadorOcorrencia99005020 by one.
                            case "0000":
                                {
                                    PropertyInfo propContador0000 = validadorRegistro.GetType().GetProperty("Contador0000");
                                    propContador0000.SetValue(validadorRegistro, contador0000, null);
                                    ContadorOcorrencia99000000 += 1;
                                    break;
                                }
                            case "0001":
                                {
                                    PropertyInfo propContador0001 = validadorRegistro.GetType().GetProperty("Contador0001");
                                    propContador0001.SetValue(validadorRegistro, contador0001, null);
                                    ContadorOcorrencia99000001 += 1;
                                    break;
                                }
                            case "0010":
                                {
                                    PropertyInfo propContador0010 = validadorRegistro.GetType().GetProperty("Contador0010");
                                    propContador0010.SetValue(validadorRegistro, contador0010, null);
                                    ContadorOcorrencia99000010 += 1;
                                    break;
                                }
                            case "0990":
                                {
                                    PropertyInfo propContador0990 = validadorRegistro.GetType().GetProperty("Contador0990");
                                    propContador0990.SetValue(validadorRegistro, contador0990, null);
                                    ContadorOcorrencia99000990 += 1;
                                    break;
                                }
                            case "5001":
                                {
                                    PropertyInfo propContador5001 = validadorRegistro.GetType().GetProperty("Contador5001");
                                    propContador5001.SetValue(validadorRegistro, contador5001, null);
                                    ContadorOcorrencia99005001 += 1;
                                    break;
                                }
                            case "5020":
                                {
                                    PropertyInfo propContador5020 = validadorRegistro.GetType().GetProperty("Contador5020");
                                    propContador5020.SetValue(validadorRegistro, contador5020, null);
                                    ContadorOcorrencia99005020 += 1;
                                    break;
                                }
                            case "5030":
                                {
                                    PropertyInfo propContador5030 = validadorRegistro.GetType().GetProperty("Contador5030");
                                    propContador5030.SetValue(validadorRegistro, contador5030, null);
                                    ContadorOcorrencia99005030 += 1;
                                    break;
                                }
                            case "5040":
                                {
                                    PropertyInfo propContador5040 = validadorRegistro.GetType().GetProperty("Contador5040");
                                    propContador5040.SetValue(validadorRegistro, contador5040, null);
                                    ContadorOcorrencia99005040 += 1;
                                    break;
                                }
                            case "5050":
                                {
                                    PropertyInfo propContador5050 = validadorRegistro.GetType().GetProperty("Contador5050");
                                    propContador5050.SetValue(validadorRegistro, contador5050, null);
                                    ContadorOcorrencia99005050 += 1;
                                    break;
                                }
                            case "5060":
                                {
                                    PropertyInfo propContador5060 = validadorRegistro.GetType().GetProperty("Contador5060");
                                    propContador5060.SetValue(validadorRegistro, contador5060, null);
                                    ContadorOcorrencia99005060 += 1;
                                    break;
                                }
                            case "5070":
                                {
                                    PropertyInfo propContador5070 = validadorRegistro.GetType().GetProperty("Contador5070");
                                    propContador5070.SetValue(validadorRegistro, contador5070, null);
                                    ContadorOcorrencia99005070 += 1;
                                    break;
                                }
                            case "5990":
                                {
                                    PropertyInfo propContador5990 = validadorRegistro.GetType().GetProperty("Contador5990");
                                    propContador5990.SetValue(validadorRegistro, contador5990, null);
                                    ContadorOcorrencia99005990 += 1;
                                    break;
                                }
                            // contador9900 has already been incremented for the current line, so a
                            // 9900/9900 line receives the count of 9900 lines up to and including
                            // itself, not the final total.
                            case "9900":
                                {
                                    PropertyInfo propContador9900 = validadorRegistro.GetType().GetProperty("Contador9900");
                                    propContador9900.SetValue(validadorRegistro, contador9900, null);
                                    ContadorOcorrencia99009900 += 1;
                                    break;
                                }

                        }
                        // Registro9900 reads these per-type counts in its backward checks, to
                        // tell whether an earlier type without a 9900 line has records.
                        foreach (string tipo in _listaRegistros5)
                        {
                            // The value is read by reflection from this object's own Contador
                            // property. Each entry of _listaRegistros5 must therefore match a
                            // public Contador property both here and on the validator, or GetValue
                            // or SetValue throws on a null PropertyInfo.
                            validadorRegistro.GetType().GetProperty("Contador" + tipo).SetValue(validadorRegistro, GetType().GetProperty("Contador" + tipo).GetValue(this, null), null);
                        }
                        // From here on, every 9900 validator receives all occurrence and type
                        // counters, whatever code it names. The concrete Registro9900 must expose
                        // each of these property names, or SetValue throws on the null
                        // PropertyInfo.
                        PropertyInfo propContadorOcorrencia0000 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia0000");
                        // The values are cumulative up to this line. For example, when the first
                        // 9900 names 0000, ContadorOcorrencia0000 arrives as 1 and every other
                        // occurrence count as 0. A later 9900 sees more of them filled in.
                        propContadorOcorrencia0000.SetValue(validadorRegistro, ContadorOcorrencia99000000, null);

                        PropertyInfo propContadorOcorrencia0001 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia0001");
                        propContadorOcorrencia0001.SetValue(validadorRegistro, ContadorOcorrencia99000001, null);

                        PropertyInfo propContadorOcorrencia0010= validadorRegistro.GetType().GetProperty("ContadorOcorrencia0010");
                        propContadorOcorrencia0010.SetValue(validadorRegistro, ContadorOcorrencia99000010, null);

                        PropertyInfo propContadorOcorrencia0990 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia0990");
                        propContadorOcorrencia0990.SetValue(validadorRegistro, ContadorOcorrencia99000990, null);

                        PropertyInfo propContadorOcorrencia5001 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia5001");
                        propContadorOcorrencia5001.SetValue(validadorRegistro, ContadorOcorrencia99005001, null);

                        PropertyInfo propContadorOcorrencia5020 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia5020");
                        propContadorOcorrencia5020.SetValue(validadorRegistro, ContadorOcorrencia99005020, null);

                        PropertyInfo propContadorOcorrencia5030 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia5030");
                        propContadorOcorrencia5030.SetValue(validadorRegistro, ContadorOcorrencia99005030, null);

                        PropertyInfo propContadorOcorrencia5040 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia5040");
                        propContadorOcorrencia5040.SetValue(validadorRegistro, ContadorOcorrencia99005040, null);

                        PropertyInfo propContadorOcorrencia5050 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia5050");
                        propContadorOcorrencia5050.SetValue(validadorRegistro, ContadorOcorrencia99005050, null);

                        PropertyInfo propContadorOcorrencia5060 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia5060");
                        propContadorOcorrencia5060.SetValue(validadorRegistro, ContadorOcorrencia99005060, null);

                        PropertyInfo propContadorOcorrencia5070 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia5070");
                        propContadorOcorrencia5070.SetValue(validadorRegistro, ContadorOcorrencia99005070, null);

                        PropertyInfo propContadorOcorrencia5990 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia5990");
                        propContadorOcorrencia5990.SetValue(validadorRegistro, ContadorOcorrencia99005990, null);

                        PropertyInfo propContadorOcorrencia9900 = validadorRegistro.GetType().GetProperty("ContadorOcorrencia9900");
                        // For a 9900/9900 line this count already includes the line itself,
                        // because the inner switch ran first.
                        propContadorOcorrencia9900.SetValue(validadorRegistro, ContadorOcorrencia99009900, null);


                        // These pass the number of lines actually seen for each type, for
                        // comparison with the quantity declared on the 9900 line.
                        PropertyInfo propContador99000000 = validadorRegistro.GetType().GetProperty("Contador99000000");
                        // Contador99000000 receives the same value as the Contador0000 lookup in
                        // the inner switch, but it is passed on every 9900 line, whatever code
                        // that line names.
                        propContador99000000.SetValue(validadorRegistro, Contador0000, null);

                        PropertyInfo propContador99000001 = validadorRegistro.GetType().GetProperty("Contador99000001");
                        propContador99000001.SetValue(validadorRegistro, Contador0001, null);

                        PropertyInfo propContador99000010 = validadorRegistro.GetType().GetProperty("Contador99000010");
                        propContador99000010.SetValue(validadorRegistro, Contador0010, null);

                        PropertyInfo propContador99000990 = validadorRegistro.GetType().GetProperty("Contador99000990");
                        propContador99000990.SetValue(validadorRegistro, Contador0990, null);

                        PropertyInfo propContador99005001 = validadorRegistro.GetType().GetProperty("Contador99005001");
                        propContador99005001.SetValue(validadorRegistro, Contador5001, null);

                        PropertyInfo propContador99005020 = validadorRegistro.GetType().GetProperty("Contador99005020");
                        propContador99005020.SetValue(validadorRegistro, Contador5020, null);

                        PropertyInfo propContador99005030 = validadorRegistro.GetType().GetProperty("Contador99005030");
                        propContador99005030.SetValue(validadorRegistro, Contador5030, null);

                        PropertyInfo propContador99005040 = validadorRegistro.GetType().GetProperty("Contador99005040");
                        propContador99005040.SetValue(validadorRegistro, Contador5040, null);

                        PropertyInfo propContador99005050 = validadorRegistro.GetType().GetProperty("Contador99005050");
                        propContador99005050.SetValue(validadorRegistro, Contador5050, null);

                        PropertyInfo propContador99005060 = validadorRegistro.GetType().GetProperty("Contador99005060");
                        propContador99005060.SetValue(validadorRegistro, Contador5060, null);

                        PropertyInfo propContador99005070 = validadorRegistro.GetType().GetProperty("Contador99005070");
                        propContador99005070.SetValue(validadorRegistro, Contador5070, null);

                        PropertyInfo propContador99005990 = validadorRegistro.GetType().GetProperty("Contador99005990");
                        propContador99005990.SetValue(validadorRegistro, Contador5990, null);

                        PropertyInfo propContador99009900 = validadorRegistro.GetType().GetProperty("Contador99009900");
                        // Passed after the increment, so it includes the current 9900 line but
                        // none that follow it.
                        propContador99009900.SetValue(validadorRegistro, Contador9900, null);
                        break;
                    }
                // TotalBloco9 is read after the increment, so it counts 9001, every 9900 and this
                // 9990, but not 9999.
                case "9990":
                    {
                        validadorRegistro = new Registro9990();
                        contador9990++;
                        PropertyInfo propTotalBloco9 = validadorRegistro.GetType().GetProperty("TotalBloco9");
                        // For example, 9001, four 9900 lines and this 9990 give 1+4+1 = 6.
                        propTotalBloco9.SetValue(validadorRegistro, TotalBloco9, null);
                        break;
                    }
                // TotalLinhas includes contador9999, already incremented, so the 9999 line counts
                // itself. For example, a file of 12 lines ending in 9999 passes 12.
                case "9999":
                    {
                        validadorRegistro = new Registro9999();
                        contador9999++;
                        PropertyInfo propTotalLinhas9999 = validadorRegistro.GetType().GetProperty("TotalLinhas");
                        // The total includes only counters already raised, so any line read after
                        // 9999 is left out of the value passed here.
                        propTotalLinhas9999.SetValue(validadorRegistro, TotalLinhas, null);
                        break;
                    }
                default:
                    {
                        // Unknown codes, and lines whose first field is empty, get this validator
                        // and change no counter, so they are absent from every total above.
                        validadorRegistro = new RegistroInvalido();
                        break;
                    }
            }
        }

        /// <summary>
        /// Enforces that record codes never decrease through the file. Equal codes are allowed, so
        /// repeated 0010 or 5020 lines pass, while 5020 followed by 5001 is reported.
        /// </summary>
        public void ValidarHierarquia(string _line, int nLine)
        {
            // TryParse sets numRegistro to 0 whenever parsing fails.
            int numRegistro;
            // If the first field is not numeric, RegistroAtual keeps its old value and numRegistro
            // is 0. Once a previous record exists, 0 is below any code and the line is reported as
            // out of order.
            if (int.TryParse(_line.Split('|')[0], out numRegistro))
            {
                // Leading zeros are lost, so "0010" is stored as "10". The comparison below is
                // numeric, so order is unaffected. For example, 990 followed by 5001 passes.
                RegistroAtual = numRegistro.ToString();
            }
     
            // int.Parse on registroAnterior is safe here because only values produced by a
            // successful TryParse ever reach RegistroAtual.
            if (!string.IsNullOrEmpty(RegistroAtual) && !string.IsNullOrEmpty(RegistroAnterior) && numRegistro < int.Parse(registroAnterior))
            {
                // The reported record type is the parsed number, for example "10" rather than
                // "0010", and Campo is null, which leaves an empty last field in the log.
                AddErro(nLine, "Erro de localização do registro (campo REG). Os 4 primeiros dígitos que identificam o registro devem estar em ordem crescente em relação à posição que ocupam no arquivo.", numRegistro.ToString(), null);
            }
        }

        /// <summary>
        /// Call only after every line has gone through CriarInstanciaValidacao. The checks run in
        /// file order (block 0, 5, then 9) because each one increments the counter of a missing
        /// record. The next check then computes its line position as if that record had been
        /// inserted.
        /// </summary>
        public void ValidaOcorrencia()
        {
            // Block 0 checks run first, so any missing 0000, 0001, 0010 or 0990 they count shifts
            // the positions the block 5 and 9 checks compute.
            validarRV012();
            validarRV013();
            validarRV014();
            validarRV015();

            //Bloco5
            validarRV039();
            // validarRV040 places its line with the 5001 counter that validarRV039 may already
            // have raised.
            validarRV040();
            validarRV041();

            //Bloco9
            validarRV082();
            // validarRV084 runs after 9001 has been settled, and may raise contador9900 several
            // times, which moves the later 9990 and 9999 positions down.
            validarRV084();
            validarRV087();
            // validarRV089 sums every counter, including those raised by the checks above.
            validarRV089();


            // Every occurrence error gathered by the checks above is written to the error log in
            // one batch.
            AddErroArquivo(ListaErro);
        }

        /// <summary>
        /// Builds the table of who may sign for which company: CPF, CNPJ, first quarter and last
        /// quarter. A null last quarter means the authorisation runs up to the current quarter.
        /// </summary>
        public List<RelacaoPessoaAutorizadas> RetornaPessoasAutorizadas()
        {
            // Configured entries are added before the fixed ones.
            var relacaoCpfCpnj = new List<RelacaoPessoaAutorizadas>();
			
            // The optional CPFsTeste setting holds entries separated by ';', each
            // "cpf|cnpj|firstQuarter|lastQuarter". Every entry needs all four parts, or indexing
            // throws. An empty fourth part behaves like null, because RetornaListaTrimestre treats
            // blank as the current quarter.
            if(System.Configuration.ConfigurationManager.AppSettings.AllKeys.Contains("CPFsTeste"))
            {
                // The setting is split on ';' alone. A trailing ';' yields an empty entry whose
                // Split('|') has one part, so valor[1] throws.
                var valoresAppSetting = System.Configuration.ConfigurationManager.AppSettings["CPFsTeste"].Split(';');

                foreach(var val in valoresAppSetting)
                {
					var valor = val.Split('|');
                    // Arguments go in the order cpf, cnpj, first quarter, last quarter. An empty
                    // last quarter is passed through as "".
                    relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas(valor[0], valor[1], valor[2], valor[3]));
				}
            }
			
            // The fixed entries follow the configured ones. ValidarDocumentoInformado takes the
            // first pairing that matches both CPF and CNPJ, so a configured pairing for the same
            // two values wins over a fixed one.
            relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas("11111111111", "11111111000111", "1T2010", "3T2010"));
            relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas("22222222222", "11111111000111", "1T2010", "3T2010"));
            relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas("33333333333", "11111111000111", "1T2010", "3T2010"));

            // A null last quarter makes RetornaListaTrimestre run up to today's quarter, so these
            // authorisations stay open.
            relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas("11111111111", "22222222000122", "4T2010", null));
            relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas("22222222222", "22222222000122", "4T2010", null));
            relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas("33333333333", "22222222000122", "4T2010", null));

            relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas("11111111111", "33333333000133", "1T2010", null));
            relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas("22222222222", "33333333000133", "1T2010", null));
            relacaoCpfCpnj.Add(new RelacaoPessoaAutorizadas("33333333333", "33333333000133", "1T2010", null));

            return relacaoCpfCpnj;
        }

        /// <summary>
        /// Expands a range of quarters written as "nTyyyy" into every quarter between them,
        /// inclusive. For example, 3T2010 to 2T2011 gives 3T2010, 4T2010, 1T2011, 2T2011. Inputs
        /// need at least six characters, with the digit at position 0 and the year at positions 2
        /// to 5.
        /// </summary>
        public List<string> RetornaListaTrimestre(string _trimestreInicial, string _trimestreFinal)
        {
            var listaTrimestre = new List<string>();

            // A blank end quarter means open-ended, so the list stops at the quarter of today's
            // local date.
            if (string.IsNullOrWhiteSpace(_trimestreFinal))
            {
                // The value comes from the local clock, so the list changes over time. For
                // example, a run in May of a given year ends at 2T of that year.
                _trimestreFinal = RetornaTrimestreDataAtual();
            }

            // Only the first character is the quarter digit and characters 2 to 5 are the year.
            // For "4T2010" that gives ti = 4 and ai = 2010. A non-digit in either place makes
            // Convert.ToInt32 throw FormatException.
            int ti = Convert.ToInt32(_trimestreInicial.Substring(0, 1));
            int tf = Convert.ToInt32(_trimestreFinal.Substring(0, 1));
            int ai = Convert.ToInt32(_trimestreInicial.Substring(2, 4));
            int af = Convert.ToInt32(_trimestreFinal.Substring(2, 4));

            bool sair = true;
            while (sair)
            {
                // The value is built without padding, so its text matches inputs only when they
                // use the same single-digit "nTyyyy" form.
                var val = ti + "T" + ai;
                listaTrimestre.Add(val);
                // Quarter 4 rolls over to quarter 1 of the next year. For example, 4T2010 is
                // followed by 1T2011.
                if (ti < 4)
                {
                    ti++;
                }
                else
                {
                    ai++;
                    ti = 1;
                }
                // The loop always adds at least one quarter. It ends on an exact match with the
                // end quarter, or once the year passes the end year. So a start after the end
                // within the same year runs to 4T of that year.
                if (val == _trimestreFinal || ai > af)
                {
                    sair = false;
                }
            }
            return listaTrimestre;
        }


        /// <summary>
        /// Maps today's local month to "nTyyyy". Months 1-3 give 1T, 4-6 give 2T, 7-9 give 3T and
        /// 10-12 give 4T, with 1T as the fallback.
        /// </summary>
        public string RetornaTrimestreDataAtual()
        {
            // DateTime.Now uses the machine's local time zone, so near a year or quarter boundary
            // two machines can give different results.
            DateTime hoje = DateTime.Now;
            var mesAtual = hoje.Month;
            var trimestre = string.Empty;

            // DateTime.Month is always between 1 and 12.
            if (mesAtual.Between(1, 3))
            {
                trimestre = "1T" + hoje.Year;
            }
            else if (mesAtual.Between(4, 6))
            {
                trimestre = "2T" + hoje.Year;
            }
            else if (mesAtual.Between(7, 9))
            {
                trimestre = "3T" + hoje.Year;
            }
            else if (mesAtual.Between(10, 12))
            {
                trimestre = "4T" + hoje.Year;
            }
            else
            {
                trimestre = "1T" + hoje.Year;
            }
            return trimestre;
        }
        /// <summary>
        /// Checks that the filer may submit for the file's CNPJ and quarter. DocumentoConsistido
        /// starts true and is cleared by any failure. A Tipo other than the two person kinds always
        /// fails without logging an error.
        /// </summary>
        public void ValidarDocumentoInformado()
        {
            // Set at the start of every call, so a result from an earlier call never lingers.
            DocumentoConsistido = true;
            // A company filer must match the CNPJ read from 0000 exactly. No formatting is
            // stripped, so punctuation or padding makes them differ.
            if (Tipo == ETipoPessoa.PessoaJuridica)
            {
                // Plain string equality, case-sensitive and exact. If neither CNPJ nor CnpjArquivo
                // was set, both are null and compare equal.
                if (CnpjArquivo != CNPJ)
                {
                    AddErro(0, "Erro de validação para o bloco 0: O campo CNPJ do registro 0000 deve ser obrigatoriamente preenchido com o código CNPJ do estabelecimento informante.", "0000", "");
                    DocumentoConsistido = false;
                }
            }
            else if (Tipo == ETipoPessoa.PessoaFisica)
            {
                // An individual passes in three steps. The CPF must appear in the authorised list,
                // then be paired with the file's CNPJ, then the file's quarter must fall within
                // that pairing's range.
                var cpfjValidos = RetornaPessoasAutorizadas();
                // CPF is matched by exact string, so a CPF with punctuation matches no entry in
                // the list.
                var listaCpfjValidos = cpfjValidos.Where(pessoa => pessoa.CPF == CPF).ToList();
                if (listaCpfjValidos.Count() == 0)
                {
                    AddErro(0, "Erro de validação: CPF não consta na relação de autorizados.", "0000", "");
                    DocumentoConsistido = false;
                }
                else
                {
                    // Only the pairings for this CPF are searched. Another CPF authorised for the
                    // same CNPJ does not help.
                    if (listaCpfjValidos.Where(pessoa => pessoa.CNPJ == CnpjArquivo).Count() == 0)
                    {
                        AddErro(0, "Erro de validação: CPF não pode assinar para o CNPJ do arquivo.", "0000", "");
                        DocumentoConsistido = false;
                    }
                    else
                    {
                        //Verifica o trimestre
                        var autorizacao = listaCpfjValidos.Where(pessoa => pessoa.CNPJ == CnpjArquivo).FirstOrDefault();
                        // Passes the pairing's stored start and end quarters. A null or blank end
                        // quarter extends the list to today's quarter.
                        var listaTrimestreValidos = RetornaListaTrimestre(autorizacao.TrimestreAtual, autorizacao.TrimestreFinal);
                        // The comparison is an exact string match against "nTyyyy" values, so the
                        // 0000 quarter field must use that same format.
                        if (!listaTrimestreValidos.Contains(TrimestreArquivo))
                        {
                            AddErro(0, "Erro de validação: CPF não pode assinar para o Trimestre informado.", "0000", "");
                            DocumentoConsistido = false;
                        }
                    }
                }
            }
            else
            {
                // Any other Tipo value fails here without adding an error, so the log holds no
                // entry for this outcome.
                DocumentoConsistido = false;
            }
        }

        /// <summary>
        /// When 0000 is missing or repeated, contador0000 is bumped before the line number is
        /// taken, so the reported line is where a single 0000 should sit. With none present it
        /// reports line 1.
        /// </summary>
        private void validarRV012()
        {
            if (this.contador0000 != 1)
            {
                contador0000++;
                linha = Contador0000;
                AddErro(linha, "Erro de validação para o bloco 0. O registro 0000 deve ocorrer uma única vez e no início do arquivo. Verifique o Anexo I da Portaria CAT, bloco 0.", "0000", "");
            }
        }

        /// <summary>
        /// The line is the sum of 0000 and 0001 counters after the increment. With one 0000 and no
        /// 0001 it gives 1+1 = 2, the second line.
        /// </summary>
        private void validarRV013()
        {
            if (Contador0001 != 1)
            {
                contador0001++;
                linha = this.contador0000 + Contador0001;                
                AddErro(linha, "Erro de validação para o bloco 0. O registro 0001 deve ocorrer uma única vez na segunda linha do arquivo. Verifique o Anexo I da Portaria CAT, bloco 0.", "0001", "");
            }
        }

        /// <summary>
        /// This fires only when 0010 is absent. Several 0010 lines are allowed, matching the "at
        /// least once" rule.
        /// </summary>
        private void validarRV014()
        {
            if (contador0010 == 0)
            {
                contador0010++;
                linha = contador0000 + Contador0001 + Contador0010;
                AddErro(linha, "Erro de validação para o bloco 0. O registro 0010 deve ocorrer pelo menos uma vez no arquivo. Verifique o Anexo I da Portaria CAT, bloco 0.", "0010", "");
            }
        }

        /// <summary>
        /// This fires for both zero and more than one 0990. Its line position assumes all block 0
        /// records so far plus this one.
        /// </summary>
        private void validarRV015()
        {
            if (Contador0990 != 1)
            {
                contador0990++;
                linha = contador0000 + Contador0001 + contador0010 + contador0990;
                AddErro(linha, "Erro de validação para o bloco 0. O registro 0990 deve ocorrer pelo menos uma vez no arquivo. Verifique o Anexo I da Portaria CAT, bloco 0.", "0990", "");
            }
        }
        /// <summary>
        /// linha and the inline sum passed to AddErro are the same value.
        /// </summary>
        private void validarRV039()
        {
            if (Contador5001 != 1)
            {
                contador5001++;
                linha = contador0000 + Contador0001 + contador0010 + contador0990 + contador5001;
                AddErro(contador0000 + Contador0001 + contador0010 + contador0990 + contador5001, "Erro de validação para o bloco 5. O registro 5001 deve ocorrer uma única vez no arquivo. Verifique o Anexo I da Portaria CAT, bloco 5.", "5001", null);
            }
        }
        private void validarRV040()
        {
            if (Contador5020 == 0)
            {
                contador5020++;
                linha = contador0000 + Contador0001 + contador0010 + contador0990 + contador5001 + Contador5020;
                AddErro(linha, "Erro de validação para o bloco 5. O registro 5020 deve ocorrer obrigatoriamente ao menos uma vez no arquivo. Verifique o Anexo I da Portaria CAT, bloco 5.", "5020", null);
            }
        }
        /// <summary>
        /// Reported at the position after every block 5 record, as the closing line of that block.
        /// </summary>
        private void validarRV041()
        {
            // The optional 5030 to 5070 counters are added too, so optional records present in the
            // file push this position further down.
            if (contador5990 != 1)
            {
                contador5990++;
                linha = contador0000 + Contador0001 + contador0010 + contador0990 + contador5001 + Contador5020 +
                        Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 +
                        contador5990;
                AddErro(linha, "Erro de validação para o bloco 5. O registro 5990 deve ocorrer uma única vez no arquivo e informar exatamente o mesmo número de linhas constantes do bloco 5. Verifique o Anexo I da Portaria CAT, bloco 5.", "5990", null);
            }
        }
        private void validarRV082()
        {
            if (contador9001 != 1)
            {
                contador9001++;
                linha = contador0000 + Contador0001 + contador0010 + contador0990 + contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + contador5990 + contador9001;
                AddErro(linha, "Erro de validação para o bloco 9. O registro 9001 deve ocorrer uma única vez no arquivo. Verifique o Anexo I da Portaria CAT, bloco 9.", "9001", null);
            }
        }
        /// <summary>
        /// Checks that block 9 declares, through 9900 lines, the record types present in the file.
        /// With no 9900 at all, a single error is reported and no per-type check runs.
        /// </summary>
        private void validarRV084()
        {
            // The mandatory list includes 9900 itself, and the optional list holds the block 5
            // types that may be absent. 9001, 9990 and 9999 are in neither list, so they are never
            // checked here.
            List<string> registrosObrigatorios = new List<string>() { "0000", "0001", "0010", "0990", "5001", "5020", "5990", "9900" };
            List<string> registrosOpcionais = new List<string>() { "5030", "5040", "5050", "5060", "5070" };
            List<string> ocorrencias = new List<string>();

            if (Contador9900 == 0)
            {
                contador9900++;
                linha = contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;
                AddErro(linha, "O bloco 9, deve conter ao menos uma única ocorrência do registro ‘9900’", "9900", "QTD_REG_BLC");
                return;
            }

            // The per-type mandatory checks run only when at least one of the block 0 or 5001/5020
            // types has no 9900 declaration.
            if (contadorOcorrencia99000000 == 0 ||
                contadorOcorrencia99000001 == 0 ||
                contadorOcorrencia99000010 == 0 ||
                contadorOcorrencia99000990 == 0 ||
                contadorOcorrencia99005001 == 0 ||
                contadorOcorrencia99005020 == 0)
            {
                // The list is walked in file order, so errors come out in the same order as the
                // records they name.
                foreach (var item in registrosObrigatorios)
                {
                    // Holds every declaration of this code, so its count tells absent (0), single
                    // (1) or repeated (2 or more).
                    ocorrencias = ListaRegistro9900Campo2.FindAll(item1 => item1 == item);

                    switch (item)
                    {
                        case "0000":
                            {
                                // This error is raised only when none of the later mandatory types
                                // has a 9900 either. The code also demands exactly one
                                // declaration, so zero or two 9900/0000 lines both count.
                                if (contadorOcorrencia99000000 == 0 &&
                                    contadorOcorrencia99000001 == 0 &&
                                    contadorOcorrencia99000010 == 0 &&
                                    contadorOcorrencia99000990 == 0 &&
                                    contadorOcorrencia99005001 == 0 &&
                                    contadorOcorrencia99005020 == 0)
                                {
                                    // Each reported error bumps contador9900, so successive errors
                                    // get consecutive line numbers after the last 9900.
                                    if (ocorrencias.Count() != 1)
                                    {
                                        contador9900++;
                                        linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;
                                        AddErro(linha, "Bl.9 - Registro ‘9900/0000’ não encontrado, inválido ou repetido", "9900", "QTD_REG_BLC");
                                    }
                                }
                                break;
                            }
                        case "0001":
                            {
                                if (contadorOcorrencia99000001 == 0 &&
                                    contadorOcorrencia99000010 == 0 &&
                                    contadorOcorrencia99000990 == 0 &&
                                    contadorOcorrencia99005001 == 0 &&
                                    contadorOcorrencia99005020 == 0)
                                {
                                    if (ocorrencias.Count() != 1)
                                    {
                                        contador9900++;
                                        linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;
                                        AddErro(linha, "Bl.9 - Registro ‘9900/0001’ não encontrado, inválido ou repetido", "9900", "QTD_REG_BLC");
                                    }
                                }
                                break;
                            }
                        case "0010":
                            {
                                if (contadorOcorrencia99000010 == 0 &&
                                    contadorOcorrencia99000990 == 0 &&
                                    contadorOcorrencia99005001 == 0 &&
                                    contadorOcorrencia99005020 == 0)
                                {
                                    if (ocorrencias.Count() != 1)
                                    {
                                        contador9900++;
                                        linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;
                                        AddErro(linha, "Bl.9 - Registro ‘9900/0010’ não encontrado, inválido ou repetido", "9900", "QTD_REG_BLC");
                                    }
                                }
                                break;
                            }
                        case "0990":
                            {
                                if (contadorOcorrencia99000990 == 0 &&
                                    contadorOcorrencia99005001 == 0 &&
                                    contadorOcorrencia99005020 == 0)
                                {
                                    if (ocorrencias.Count() != 1)
                                    {
                                        contador9900++;
                                        linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;
                                        AddErro(linha, "Bl.9 - Registro ‘9900/0990’ não encontrado, inválido ou repetido", "9900", "QTD_REG_BLC");
                                    }
                                }
                                break;
                            }
                        case "5001":
                            {
                                if (contadorOcorrencia99005001 == 0 &&
                                    contadorOcorrencia99005020 == 0)
                                {
                                    if (ocorrencias.Count() != 1)
                                    {
                                        contador9900++;
                                        linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;
                                        AddErro(linha, "Bl.9 - Registro ‘9900/5001’ não encontrado, inválido ou repetido", "9900", "QTD_REG_BLC");
                                    }
                                }
                                break;
                            }
                        case "5020":
                            {
                                // Unlike the block 0 cases, this one looks ahead to the optional
                                // block 5 types, 5990 and 9900, but not to 5001 or any block 0
                                // type.
                                if (contadorOcorrencia99005020 == 0 &&
                                   contadorOcorrencia99005030 == 0 &&
                                   contadorOcorrencia99005040 == 0 &&
                                   contadorOcorrencia99005050 == 0 &&
                                   contadorOcorrencia99005060 == 0 &&
                                   contadorOcorrencia99005070 == 0 &&
                                   contadorOcorrencia99005990 == 0 &&
                                   contadorOcorrencia99009900 == 0)
                                {
                                    if (ocorrencias.Count() != 1)
                                    {
                                        contador9900++;
                                        linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;
                                        AddErro(linha, "Bl.9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "QTD_REG_BLC");
                                    }
                                }
                                break;
                            }
                        case "5990":
                            {
                                // The 5990 declaration is reported only when neither 5990 nor 9900
                                // was named by any 9900 line and 5990 is not declared exactly
                                // once.
                                if (contadorOcorrencia99005990 == 0 &&
                                    contadorOcorrencia99009900 == 0)
                                {
                                    if (ocorrencias.Count() != 1)
                                    {
                                        contador9900++;
                                        linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;
                                        AddErro(linha, "Bl.9 - Registro ‘9900/5990’ não encontrado, inválido ou repetido", "9900", "QTD_REG_BLC");
                                    }
                                }
                                break;
                            }
                        case "9900":
                            {
                                // For 9900 itself, no later type is considered. The error needs
                                // only that no 9900/9900 was read and that the code was not
                                // declared exactly once.
                                if (contadorOcorrencia99009900 == 0 &&
                                    ocorrencias.Count() != 1
                                    )
                                {
                                    contador9900++;
                                    linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;
                                    AddErro(linha, "Bl.9 - Registro ‘9900/9900’ não encontrado, inválido ou repetido", "9900", "QTD_REG_BLC");
                                }
                                break;
                            }
                    }
                    // ocorrencias is reassigned by FindAll on the next pass, so this Clear only
                    // empties the list just inspected.
                    ocorrencias.Clear();
                }
            }

            // Optional block 5 types need a 9900 only when their records are present. The error is
            // raised when records exist but neither this type nor any later one was declared.
            foreach (var item in registrosOpcionais)
            {
                // Optional types are checked whether or not the mandatory block above ran, so a
                // file may get both kinds of error.
                ocorrencias = ListaRegistro9900Campo2.FindAll(item1 => item1 == item);

                switch (item)
                {
                    case "5030":
                        {
                            if (contadorOcorrencia99005030 == 0 &&
                                contadorOcorrencia99005040 == 0 &&
                                contadorOcorrencia99005050 == 0 &&
                                contadorOcorrencia99005060 == 0 &&
                                contadorOcorrencia99005070 == 0 &&
                                contadorOcorrencia99005990 == 0 &&
                                contadorOcorrencia99009900 == 0 &&
                                ocorrencias.Count() == 0
                                )
                            {
                                // Records must actually exist. A file with no 5030 lines and no
                                // 9900/5030 passes here.
                                if (Contador5030 > 0)
                                {
                                    contador9900++;
                                    linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;

                                    // For example, two 5030 lines with no 9900 naming 5030, 5040
                                    // to 5070, 5990 or 9900 report one error one line past the
                                    // last 9900 counted so far.
                                    AddErro(linha, "Bl.9 - Registro ‘9900/5030’ inválido ou repetido", "9900", "QTD_REG_BLC");
                                }
                                break;
                            }
                            break;
                        }
                    case "5040":
                        {
                            // Each later optional type drops the types before it from the
                            // condition, so 5070 checks only itself, 5990 and 9900.
                            if (contadorOcorrencia99005040 == 0 &&
                                contadorOcorrencia99005050 == 0 &&
                                contadorOcorrencia99005060 == 0 &&
                                contadorOcorrencia99005070 == 0 &&
                                contadorOcorrencia99005990 == 0 &&
                                contadorOcorrencia99009900 == 0 &&
                                ocorrencias.Count() == 0
                                )
                            {
                                if (Contador5040 > 0)
                                {
                                    contador9900++;
                                    linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;

                                    AddErro(linha, "Bl.9 - Registro ‘9900/5040’ inválido ou repetido", "9900", "QTD_REG_BLC");
                                }
                            }
                            break;
                        }
                    case "5050":
                        {
                            if (contadorOcorrencia99005050 == 0 &&
                                contadorOcorrencia99005060 == 0 &&
                                contadorOcorrencia99005070 == 0 &&
                                contadorOcorrencia99005990 == 0 &&
                                contadorOcorrencia99009900 == 0 &&
                                ocorrencias.Count() == 0
                                )
                            {
                                if (Contador5050 > 0)
                                {
                                    contador9900++;
                                    linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;

                                    AddErro(linha, "Bl.9 - Registro ‘9900/5050’ inválido ou repetido", "9900", "QTD_REG_BLC");
                                }
                            }
                            break;
                        }
                    case "5060":
                        {
                            if (contadorOcorrencia99005060 == 0 &&
                                contadorOcorrencia99005070 == 0 &&
                                contadorOcorrencia99005990 == 0 &&
                                contadorOcorrencia99009900 == 0 &&
                                ocorrencias.Count() == 0
                                )
                            {
                                // For example, three 5060 lines and no 9900 naming 5060, 5070,
                                // 5990 or 9900 report one error.
                                if (Contador5060 > 0)
                                {
                                    contador9900++;
                                    linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;

                                    AddErro(linha, "Bl.9 - Registro ‘9900/5060’ inválido ou repetido", "9900", "QTD_REG_BLC");
                                }
                                break;
                            }
                            break;
                        }
                    case "5070":
                        {
                            if (contadorOcorrencia99005070 == 0 &&
                                contadorOcorrencia99005990 == 0 &&
                                contadorOcorrencia99009900 == 0 &&
                                ocorrencias.Count() == 0
                                )
                            {

                                if (Contador5070 > 0)
                                {
                                    contador9900++;
                                    linha = Contador0000 + Contador0001 + Contador0010 + Contador0990 + Contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + Contador5990 + contador9001 + contador9900;

                                    AddErro(linha, "Bl.9 - Registro ‘9900/5070’ inválido ou repetido", "9900", "QTD_REG_BLC");
                                }
                            }
                            break;
                        }

                }
                // Same as above: FindAll gives a new list next time, so clearing affects only the
                // one just used.
                ocorrencias.Clear();
            }
        }

        /// <summary>
        /// Stricter form of the 9900 rule. Each mandatory type must be declared exactly once. Each
        /// optional type may be declared at most once, and must be declared exactly once when its
        /// records exist.
        /// </summary>
        private void validarRV084CasoUsoAntigo()
        {
            // The same two lists as validarRV084, but each mandatory code is judged on its own,
            // with no look-ahead to later codes.
            List<string> registrosObrigatorios = new List<string>() { "0000", "0001", "0010", "0990", "5001", "5020", "5990", "9900" };
            List<string> registrosOpcionais = new List<string>() { "5030", "5040", "5050", "5060", "5070" };
            List<string> ocorrencias = new List<string>();

            foreach (var item in registrosObrigatorios)
            {
                ocorrencias = ListaRegistro9900Campo2.FindAll(item1 => item1 == item);

                // Zero and repeated declarations are treated alike. For example, 9900/0001
                // appearing twice or not at all each report one error.
                if (ocorrencias.Count() != 1)
                {
                    contador9900++;
                    // Each error raises contador9900 first, so successive errors get consecutive
                    // lines after the last 9900.
                    linha = contador0000 + Contador0001 + contador0010 + contador0990 + contador5001 + Contador5020 +
                                   Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + contador5990 +
                                   contador9001 + contador9900;
                    AddErro(linha, "Erro de validação para o bloco 9. O registro 9900 deve ocorrer pelo menos uma vez no arquivo em relação a registros informados nos blocos 0 e 5. Verifique o Anexo I da Portaria CAT, bloco 9.", "9900", "QTD_REG_BLC");
                }

                ocorrencias.Clear();
            }

            foreach (var item in registrosOpcionais)
            {
                int totalRegistro = 0;

                // The counter of each optional type tells whether its records exist. Any other
                // code leaves totalRegistro at 0.
                switch (item)
                {
                    case "5030":
                        totalRegistro = Contador5030;
                        break;
                    case "5040":
                        totalRegistro = Contador5040;
                        break;
                    case "5050":
                        totalRegistro = Contador5050;
                        break;
                    case "5060":
                        totalRegistro = Contador5060;
                        break;
                    case "5070":
                        totalRegistro = Contador5070;
                        break;
                }

                // The lambda compares with the current item of the loop, so each pass counts only
                // that type's declarations.
                ocorrencias = ListaRegistro9900Campo2.FindAll(item1 => item1 == item);

                // For example, two 5030 lines with no 9900/5030 fail, and so does a 9900/5030
                // declared twice. No 5030 lines and no declaration pass.
                if (ocorrencias.Count() > 1 || (totalRegistro > 0 && ocorrencias.Count() != 1))
                {
                    contador9900++;
                    linha = contador0000 + Contador0001 + contador0010 + contador0990 + contador5001 + Contador5020 +
                                   Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + contador5990 +
                                   contador9001 + contador9900;
                    AddErro(linha, "Erro de validação para o bloco 9. O registro 9900 deve ocorrer pelo menos uma vez no arquivo em relação a registros informados nos blocos 0 e 5. Verifique o Anexo I da Portaria CAT, bloco 9.", "9900", "QTD_REG_BLC");
                }

                // totalRegistro is declared inside the loop and starts again at 0 on the next pass
                // anyway.
                totalRegistro = 0;

                ocorrencias.Clear();
            }
        }

        /// <summary>
        /// This fires for zero or repeated 9990. It is placed after the last 9900, including any
        /// 9900 lines counted as missing above.
        /// </summary>
        private void validarRV087()
        {
            if (Contador9990 != 1)
            {
                contador9990++;

                linha = contador0000 + Contador0001 + contador0010 + contador0990 + contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + contador5990 + contador9001 + contador9900 + contador9990;
                AddErro(linha, "Erro de validação para o bloco 9. O registro 9990 deve ocorrer pelo menos uma vez no arquivo. Verifique o Anexo I da Portaria CAT, bloco 9.", "9990", null);
            }
        }
        /// <summary>
        /// 9999 is placed as the final line, after every counter including 9990.
        /// </summary>
        private void validarRV089()
        {
            if (contador9999 != 1)
            {
                contador9999++;

                // The sum matches TotalLinhas, so the reported line equals the line count the file
                // would have with one 9999.
                linha = contador0000 + Contador0001 + contador0010 + contador0990 + contador5001 + Contador5020 + Contador5030 + Contador5040 + Contador5050 + Contador5060 + Contador5070 + contador5990 + contador9001 + contador9900 + contador9990 + contador9999;
                AddErro(linha, "Erro de validação para o bloco 9. O registro 9999 deve ocorrer uma única vez no arquivo e informar exatamente o mesmo número de linhas constantes do bloco 9. Verifique o Anexo I da Portaria CAT, bloco 9.", "9999", null);
            }
        }
        #endregion
    }
}

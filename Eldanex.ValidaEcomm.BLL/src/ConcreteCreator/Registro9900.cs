/*
 * Checks one pipe-separated 9900 line, which names a record type and gives a quantity, against
 * three sets of counters that callers load through the public properties. ValidaRegistro splits
 * the line and, when it has exactly three pieces, passes the type code to validaCampo2 and the
 * quantity to validaCampo3. validaCampo2 uses each type's ContadorOcorrencia and Contador values
 * to decide whether the named type is missing, repeated or inconsistent. It then walks back along
 * a fixed order of earlier types and reports those that look absent too. validaCampo3 compares the
 * quantity with the matching Contador9900 value, every problem goes to AddErro with the line
 * number, a message, the code 9900 and a field name, and no method here changes a counter, so each
 * call sees only what the properties hold at that moment.
 */
using System;
namespace Eldanex.ValidaEcomm.BLL.ConcreteCreator
{
    /// <summary>
    /// Classs Registro9900 implementa validacoes no registros do Tipo 9900
    /// </summary>
    public class Registro9900:BaseRegistro, IValidaRegistro
    {
        #region Campos

        /// <summary>
        /// campo de contado de ocorrencia no registro 0000
        /// </summary>
        private int contador0000;

        /// <summary>
        /// campo de contado de ocorrencia no registro 0001
        /// </summary>
        private int contador0001;

        /// <summary>
        /// campo de contado de ocorrencia no registro 0010
        /// </summary>
        private int contador0010;

        /// <summary>
        /// campo de contado de ocorrencia no registro 0990
        /// </summary>
        private int contador0990;

        /// <summary>
        /// campo de contado de ocorrencia no registro 5001
        /// </summary>
        private int contador5001;

        /// <summary>
        /// campo de contado de ocorrencia no registro 5020
        /// </summary>
        private int contador5020;

        /// <summary>
        /// campo de contado de ocorrencia no registro 5030
        /// </summary>
        private int contador5030;

        /// <summary>
        /// campo de contado de ocorrencia no registro 5040
        /// </summary>
        private int contador5040;

        /// <summary>
        /// campo de contado de ocorrencia no registro 5050
        /// </summary>
        private int contador5050;

        /// <summary>
        /// campo de contado de ocorrencia no registro 5060
        /// </summary>
        private int contador5060;

        /// <summary>
        /// campo de contado de ocorrencia no registro 5070
        /// </summary>
        private int contador5070;


        /// <summary>
        /// campo de contado de ocorrencia no registro 5990
        /// </summary>
        private int contador5990;


        /// <summary>
        /// campo de contado de ocorrencia no registro 9900
        /// </summary>
        private int contador9900;

        /// <summary>
        /// Ocorrencia 0000
        /// </summary>
        private int ocorrencia0000;

        /// <summary>
        /// Ocorrencia 0000
        /// </summary>
        private int contadorOcorrencia0000;

        /// <summary>
        /// Ocorrencia 0001
        /// </summary>
        private int contadorOcorrencia0001;

        /// <summary>
        /// Ocorrencia 0010
        /// </summary>
        private int contadorOcorrencia0010;

        /// <summary>
        /// Ocorrencia 0990
        /// </summary>
        private int contadorOcorrencia0990;

        /// <summary>
        /// Ocorrencia 5001
        /// </summary>
        private int contadorOcorrencia5001;

        /// <summary>
        /// Ocorrencia 5020
        /// </summary>
        private int contadorOcorrencia5020;

        /// <summary>
        /// Ocorrencia 5030
        /// </summary>
        private int contadorOcorrencia5030;

        /// <summary>
        /// Ocorrencia 5040
        /// </summary>
        private int contadorOcorrencia5040;

        /// <summary>
        /// Ocorrencia 5050
        /// </summary>
        private int contadorOcorrencia5050;

        /// <summary>
        /// Ocorrencia 5060
        /// </summary>
        private int contadorOcorrencia5060;

        /// <summary>
        /// Ocorrencia 5070
        /// </summary>
        private int contadorOcorrencia5070;

        /// <summary>
        /// Ocorrencia 5990
        /// </summary>
        private int contadorOcorrencia5990;

        /// <summary>
        /// Ocorrencia 9900
        /// </summary>
        private int contadorOcorrencia9900;

        /// <summary>
        /// 99000000
        /// </summary>
        private int contador99000000;

        /// <summary>
        /// 99000001
        /// </summary>
        private int contador99000001;

        /// <summary>
        /// 99000010
        /// </summary>
        private int contador99000010;

        /// <summary>
        /// 99000990
        /// </summary>
        private int contador99000990;

        /// <summary>
        /// 99005001
        /// </summary>
        private int contador99005001;

        /// <summary>
        /// 99005020
        /// </summary>
        private int contador99005020;

        /// <summary>
        /// 99005030
        /// </summary>
        private int contador99005030;

        /// <summary>
        /// 99005040
        /// </summary>
        private int contador99005040;

        /// <summary>
        /// 99005050
        /// </summary>
        private int contador99005050;

        /// <summary>
        /// 99005060
        /// </summary>
        private int contador99005060;

        /// <summary>
        /// 99005070
        /// </summary>
        private int contador99005070;


        /// <summary>
        /// 99005990
        /// </summary>
        private int contador99005990;

        /// <summary>
        /// 99009900
        /// </summary>
        private int contador99009900;


        #endregion

        #region Propriedade

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador0000
        /// </summary>
        public int Contador0000
        {
            // Contador0000 is the second half of the "absent" test for type 0000:
            // ContadorOcorrencia0000 of 0 together with a non-zero Contador0000 makes validaCampo2
            // report 9900/0000. It is read in the look-back chains of the 0001, 0010, 0990, 5001
            // and 5020 cases. The accessors do no checking, so whatever value a caller stores,
            // negative included, goes straight into those tests.
            get { return contador0000; }
            set { contador0000 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador0001
        /// </summary>
        public int Contador0001
        {
            // Contador0001 is read only in the look-back chains of the 0010, 0990, 5001 and 5020
            // cases, always paired with ContadorOcorrencia0001 == 0.
            get { return contador0001; }
            set { contador0001 = value; }
        }
        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador0010
        /// </summary>
        public int Contador0010
        {
            // Contador0010 takes part only in the chains of the 0990, 5001 and 5020 cases; a zero
            // here silences the 9900/0010 report and everything the chain would examine below it.
            get { return contador0010; }
            set { contador0010 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador0990
        /// </summary>
        public int Contador0990
        {
            // Contador0990 is consulted only by the 5001 and 5020 cases, as the first or second
            // step of their chains.
            get { return contador0990; }
            set { contador0990 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador5001
        /// </summary>
        public int Contador5001
        {
            // Contador5001 is read only by the 5020 case, where it opens the chain that can run
            // all the way down to 0000.
            get { return contador5001; }
            set { contador5001 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador5020
        /// </summary>
        public int Contador5020
        {
            // Contador5020 is the last step of every chain for the 5030 to 9900 cases, and none of
            // those chains goes past it into 5001 or the 0xxx types.
            get { return contador5020; }
            set { contador5020 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador5030
        /// </summary>
        public int Contador5030
        {
            // Contador5030 has two roles: in the 5030 case it is compared with
            // ContadorOcorrencia5030 to find a mismatch, and in the 5040 to 9900 cases it is a
            // step in the look-back chain.
            get { return contador5030; }
            set { contador5030 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador5040
        /// </summary>
        public int Contador5040
        {
            get { return contador5040; }
            set { contador5040 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador5050
        /// </summary>
        public int Contador5050
        {
            // Contador5050 follows the same two-role pattern as Contador5030: its own consistency
            // check in the 5050 case, and a chain step in the 5060, 5070, 5990 and 9900 cases.
            get { return contador5050; }
            set { contador5050 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador5060
        /// </summary>
        public int Contador5060
        {
            get { return contador5060; }
            set { contador5060 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador5070
        /// </summary>
        public int Contador5070
        {
            get { return contador5070; }
            set { contador5070 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador5990
        /// </summary>
        public int Contador5990
        {
            // Contador5990 is checked in the 5990 case and is the first chain step only in the
            // 9900 case.
            get { return contador5990; }
            set { contador5990 = value; }
        }

        /// <summary>
        /// propriedade qhe recupere o campo ocorrencia contador9900
        /// </summary>
        public int Contador9900
        {
            // Contador9900 is read only by the 9900 case in validaCampo2, never in a chain,
            // because no later type looks back at 9900.
            get { return contador9900; }
            set { contador9900 = value; }
        }

        /// <summary>
        /// ocorrencia 0000
        /// </summary>
        public int Ocorrencia0000
        {
            get { return ocorrencia0000; }
            set { ocorrencia0000 = value; }
        }
        /// <summary>
        /// contador de ocorrencia 0000
        /// </summary>
        public int ContadorOcorrencia0000
        {
            // ContadorOcorrencia0000 through ContadorOcorrencia9900 are the counts validaCampo2
            // compares with 1. For 0000, 0001, 0010, 0990, 5001 and 5020 anything other than 1 is
            // an error. For 5030 through 9900 the count may be 0 only when the matching Contador
            // value is also 0. A value of 0 is also what marks a type as absent when a later case
            // looks back along its chain.
            get { return contadorOcorrencia0000; }
            set { contadorOcorrencia0000 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 0001
        /// </summary>
        public int ContadorOcorrencia0001
        {
            // ContadorOcorrencia0001 is checked in the 0001 case and in the chains of later cases,
            // but ValidaRegistrosObrigatorios skips it on its way from 0010 down to 0000.
            get { return contadorOcorrencia0001; }
            set { contadorOcorrencia0001 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 0010
        /// </summary>
        public int ContadorOcorrencia0010
        {
            get { return contadorOcorrencia0010; }
            set { contadorOcorrencia0010 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 0990
        /// </summary>
        public int ContadorOcorrencia0990
        {
            get { return contadorOcorrencia0990; }
            set { contadorOcorrencia0990 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 5001
        /// </summary>
        public int ContadorOcorrencia5001
        {
            // ContadorOcorrencia5001 decides both the 5001 case and the first step of the 5020
            // chain; ValidaRegistrosObrigatorios reads it only after finding
            // ContadorOcorrencia5020 at 0.
            get { return contadorOcorrencia5001; }
            set { contadorOcorrencia5001 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 5020
        /// </summary>
        public int ContadorOcorrencia5020
        {
            get { return contadorOcorrencia5020; }
            set { contadorOcorrencia5020 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 5030
        /// </summary>
        public int ContadorOcorrencia5030
        {
            get { return contadorOcorrencia5030; }
            set { contadorOcorrencia5030 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 5040
        /// </summary>
        public int ContadorOcorrencia5040
        {
            get { return contadorOcorrencia5040; }
            set { contadorOcorrencia5040 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 5050
        /// </summary>
        public int ContadorOcorrencia5050
        {
            get { return contadorOcorrencia5050; }
            set { contadorOcorrencia5050 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 5060
        /// </summary>
        public int ContadorOcorrencia5060
        {
            get { return contadorOcorrencia5060; }
            set { contadorOcorrencia5060 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 5070
        /// </summary>
        public int ContadorOcorrencia5070
        {
            get { return contadorOcorrencia5070; }
            set { contadorOcorrencia5070 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 5990
        /// </summary>
        public int ContadorOcorrencia5990
        {
            get { return contadorOcorrencia5990; }
            set { contadorOcorrencia5990 = value; }
        }

        /// <summary>
        /// contador de ocorrencia 9900
        /// </summary>
        public int ContadorOcorrencia9900
        {
            get { return contadorOcorrencia9900; }
            set { contadorOcorrencia9900 = value; }
        }


        /// <summary>
        /// propriedade Contador99000000
        /// </summary>
        public int Contador99000000
        {
            // Contador99000000 through Contador99009900 hold the expected quantities for
            // validaCampo3: each is read only by its own case, which compares it with the parsed
            // quantity field of a 9900 line naming that type. They play no part in validaCampo2.
            get { return contador99000000; }
            set { contador99000000 = value; }
        }

        /// <summary>
        /// propriedade Contador99000001
        /// </summary>
        public int Contador99000001
        {
            get { return contador99000001; }
            set { contador99000001 = value; }
        }

        /// <summary>
        /// propriedade Contador99000010
        /// </summary>
        public int Contador99000010
        {
            get { return contador99000010; }
            set { contador99000010 = value; }
        }

        /// <summary>
        /// propriedade Contador99000990
        /// </summary>
        public int Contador99000990
        {
            get { return contador99000990; }
            set { contador99000990 = value; }
        }

        /// <summary>
        /// propriedade Contador99005001
        /// </summary>
        public int Contador99005001
        {
            get { return contador99005001; }
            set { contador99005001 = value; }
        }

        /// <summary>
        /// propriedade Contador99005020
        /// </summary>
        public int Contador99005020
        {
            // Contador99005020 is read in validaCampo3 through its backing field rather than this
            // property; because the getter returns the field unchanged, both give the same number.
            get { return contador99005020; }
            set { contador99005020 = value; }
        }

        /// <summary>
        /// propriedade Contador99005030
        /// </summary>
        public int Contador99005030
        {
            get { return contador99005030; }
            set { contador99005030 = value; }
        }

        /// <summary>
        /// propriedade Contador99005040
        /// </summary>
        public int Contador99005040
        {
            get { return contador99005040; }
            set { contador99005040 = value; }
        }

        /// <summary>
        /// propriedade Contador99005050
        /// </summary>
        public int Contador99005050
        {
            get { return contador99005050; }
            set { contador99005050 = value; }
        }

        /// <summary>
        /// propriedade Contador99005060
        /// </summary>
        public int Contador99005060
        {
            get { return contador99005060; }
            set { contador99005060 = value; }
        }

        /// <summary>
        /// propriedade Contador99005070
        /// </summary>
        public int Contador99005070
        {
            get { return contador99005070; }
            set { contador99005070 = value; }
        }

        /// <summary>
        /// propriedade Contador99005990
        /// </summary>
        public int Contador99005990
        {
            get { return contador99005990; }
            set { contador99005990 = value; }
        }

        /// <summary>
        /// propriedade Contador99009900
        /// </summary>
        public int Contador99009900
        {
            // Contador99009900 is the quantity that a 9900 line naming type 9900 must carry.
            get { return contador99009900; }
            set { contador99009900 = value; }
        }

        #endregion

        #region Metodo

        /// <summary>
        /// Implementa as validacoes para os registro de Tipo 9900
        /// </summary>
        public void ValidaRegistro(string _line, int _nline)
        {
            // The split keeps empty pieces, so the line must arrive without a leading or trailing
            // pipe. For example, "9900|5020|1" gives ["9900", "5020", "1"], while "|9900|5020|1|"
            // gives five pieces and fails the count check. campos[0] is not examined here.
            string[] campos = _line.Split('|');

            // With the wrong number of pieces neither field check runs, so a malformed line
            // produces just this one error. Unlike every other error in this class, it is reported
            // with a null field name.
            if (campos.Length != 3)
            {
                AddErro(_nline, "Erro de validação para o bloco 9. Linha -" + _nline + "- número incorreto de campos. Observe a presença do caracter “|” (“pipe”) em campos descritivos ou de texto ou de caracteres “especiais” ou “estranhos” ao conjunto “pt-BR” do padrão UTF-8, podendo ocasionar quebra de linha.", "9900",null);
            }
            else
            {
                // The type code is checked first, but validaCampo3 still runs when validaCampo2
                // has reported an error, keyed by the same campos[1]. A known but repeated type
                // with a wrong quantity therefore yields two errors on one line, while an unknown
                // type yields only the REG_BLC error.
                validaCampo2(campos[1], _nline);
                validaCampo3(campos[2], _nline, campos[1]);
            }
        }

        /// <summary>
        /// Valida o campo 2 do registro de Tipo 9900
        /// </summary>
        private void validaCampo2(string campo, int _nLine)
        {
            // A null or empty code gets into the switch through the first operand and falls to the
            // default case, which gives the same message as the else branch below. Any non-empty
            // code must appear in Base._listaRegistros5; a code in that list without a case of its
            // own also ends in default.
            if (string.IsNullOrEmpty(campo) || Base._listaRegistros5.Contains(campo))
            {

                switch (campo)
                {

                    // 0000 begins the order, so it has nothing to look back at: a count of 0 or of
                    // 2 and more is the only thing reported.
                    case "0000":
                        if (ContadorOcorrencia0000 != 1)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0000’ não encontrado, inválido ou repetido.", "9900", "REG_BLC");
                        }
                        break;

                    // Mandatory types follow a fixed pattern. Their own count must be exactly 1,
                    // and only when it is does the else-if look back at the type just before them.
                    // For example, ContadorOcorrencia0001 = 1, ContadorOcorrencia0000 = 0 and
                    // Contador0000 = 2 report 9900/0000 against this line. If
                    // ContadorOcorrencia0001 were 2, only the 0001 error would be reported and
                    // 0000 would not be examined here.
                    case "0001":
                        if (ContadorOcorrencia0001 != 1)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0001’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                        }
                        else if (ContadorOcorrencia0000 == 0 && Contador0000 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0000’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                        }
                        break;

                    // Each step deeper is taken only after the step above it has reported. If
                    // ContadorOcorrencia0001 = 1, the chain stops there and 0000 is not looked at,
                    // even if it is absent. If 0001 counts as absent, 0000 is tested next.
                    case "0010":
                        if (ContadorOcorrencia0010 != 1)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0010’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                        }
                        else if (ContadorOcorrencia0001 == 0 && Contador0001 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0001’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia0000 == 0 && Contador0000 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/0000’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                            }
                        }
                        break;

                    // The 0990 chain has three levels, 0010, 0001 and 0000, each entered only
                    // after the previous one has reported.
                    case "0990":
                        if (ContadorOcorrencia0990 != 1)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0990’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                        }
                        else if (ContadorOcorrencia0010 == 0 && Contador0010 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0010’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia0001 == 0 && Contador0001 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/0001’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                if (ContadorOcorrencia0000 == 0 && Contador0000 != 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/0000’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                                }
                            }
                        }
                        break;

                    // The 5001 chain starts at 0990 and can go four levels down to 0000. With
                    // ContadorOcorrencia0990 = 0, Contador0990 = 1, ContadorOcorrencia0010 = 1, it
                    // reports only 9900/0990.
                    case "5001":
                        if (ContadorOcorrencia5001 != 1)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5001’ não encontrado, inválido ou repetido.", "9900", "REG_BLC");
                        }
                        else if (ContadorOcorrencia0990 == 0 && Contador0990 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0990’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia0010 == 0 && Contador0010 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/0010’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                if (ContadorOcorrencia0001 == 0 && Contador0001 != 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/0001’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                    if (ContadorOcorrencia0000 == 0 && Contador0000 != 0)
                                    {
                                        AddErro(_nLine, "Bloco 9 - Registro ‘9900/0000’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                                    }
                                }
                            }
                        }
                        break;

                    // 5020 has the deepest mandatory chain: five nested steps through 5001, 0990,
                    // 0010, 0001 and 0000. In the worst case one 9900/5020 line yields its own
                    // error is not raised yet five look-back errors are, provided
                    // ContadorOcorrencia5020 is exactly 1.
                    case "5020":
                        if (ContadorOcorrencia5020 != 1)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                        }
                        else if (ContadorOcorrencia5001 == 0 && Contador5001 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5001’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia0990 == 0 && Contador0990 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/0990’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                if (ContadorOcorrencia0010 == 0 && Contador0010 != 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/0010’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                    if (ContadorOcorrencia0001 == 0 && Contador0001 != 0)
                                    {
                                        AddErro(_nLine, "Bloco 9 - Registro ‘9900/0001’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                        if (ContadorOcorrencia0000 == 0 && Contador0000 != 0)
                                        {
                                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0000’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    // Optional types use a different own-check, which reports whenever the count
                    // and the Contador value disagree about presence or the count is above 1.
                    // Traced: ContadorOcorrencia5030 = 0 with Contador5030 = 0 is fine; 0 with
                    // Contador5030 = 4 is an error; 1 with Contador5030 = 0 is an error; 2 is an
                    // error whatever Contador5030 holds. A count below 0 matches neither inner
                    // branch and reports nothing.
                    case "5030":
                        if (ContadorOcorrencia5030 != 1)
                        {
                            if (ContadorOcorrencia5030 == 0)
                            {
                                if (Contador5030 > 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5030’ inválido ou repetido", "9900", "REG_BLC");
                                }
                            }
                            else if (ContadorOcorrencia5030 > 1)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5030’ inválido ou repetido.", "9900", "REG_BLC");
                            }
                        }
                        else if (Contador5030 == 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5030’ inválido ou repetido.", "9900", "REG_BLC");
                        }

                        // This look-back is a separate if, not an else, so it runs whatever the
                        // own-check found. The 5030 chain checks only 5020 and goes no further.
                        if (ContadorOcorrencia5020 == 0 && Contador5020 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                        }
                        break;

                    // Same own-check as 5030. The chain that follows starts at 5030 and reaches
                    // 5020 only when 5030 was reported as absent.
                    case "5040":
                        if (ContadorOcorrencia5040 != 1)
                        {
                            if (ContadorOcorrencia5040 == 0)
                            {
                                if (Contador5040 > 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5040’ inválido ou repetido", "9900", "REG_BLC");
                                }
                            }
                            else if (ContadorOcorrencia5040 > 1)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5040’ inválido ou repetido.", "9900", "REG_BLC");
                            }
                        }
                        else if (Contador5040 == 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5040’ inválido ou repetido.", "9900", "REG_BLC");
                        }

                        // Two-level chain: 5030, then 5020.
                        if (ContadorOcorrencia5030 == 0 && Contador5030 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5030’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia5020 == 0 && Contador5020 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                            }
                        }
                        break;

                    // The own-check is the same optional-type pattern, keyed on
                    // ContadorOcorrencia5050 and Contador5050.
                    case "5050":

                        if (ContadorOcorrencia5050 != 1)
                        {
                            if (ContadorOcorrencia5050 == 0)
                            {
                                if (Contador5050 > 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5050’ inválido ou repetido", "9900", "REG_BLC");
                                }
                            }
                            else if (ContadorOcorrencia5050 > 1)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5050’ inválido ou repetido.", "9900", "REG_BLC");
                            }
                        }
                        else if (Contador5050 == 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5050’ inválido ou repetido.", "9900", "REG_BLC");
                        }

                        // Three-level chain: 5040, 5030, 5020.
                        if (ContadorOcorrencia5040 == 0 && Contador5040 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5040’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia5030 == 0 && Contador5030 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5030’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                if (ContadorOcorrencia5020 == 0 && Contador5020 != 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                                }
                            }
                        }
                        break;

                    // Optional-type own-check for 5060, followed by a four-level chain from 5050
                    // down to 5020.
                    case "5060":
                        if (ContadorOcorrencia5060 != 1)
                        {
                            if (ContadorOcorrencia5060 == 0)
                            {
                                if (Contador5060 > 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5060’ inválido ou repetido", "9900", "REG_BLC");
                                }
                            }
                            else if (ContadorOcorrencia5060 > 1)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5060’ inválido ou repetido.", "9900", "REG_BLC");
                            }
                        }
                        else if (Contador5060 == 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5060’ inválido ou repetido.", "9900", "REG_BLC");
                        }

                        if (ContadorOcorrencia5050 == 0 && Contador5050 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5050’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia5040 == 0 && Contador5040 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5040’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                if (ContadorOcorrencia5030 == 0 && Contador5030 != 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5030’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                    if (ContadorOcorrencia5020 == 0 && Contador5020 != 0)
                                    {
                                        AddErro(_nLine, "Bloco 9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                                    }
                                }
                            }
                        }
                        break;

                    // Optional-type own-check for 5070. Its chain starts at 5060 and has five
                    // levels.
                    case "5070":

                        if (ContadorOcorrencia5070 != 1)
                        {
                            if (ContadorOcorrencia5070 == 0)
                            {
                                if (Contador5070 > 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5070’ inválido ou repetido", "9900", "REG_BLC");
                                }
                            }
                            else if (ContadorOcorrencia5070 > 1)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5070’ inválido ou repetido.", "9900", "REG_BLC");
                            }
                        }
                        else if (Contador5070 == 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5070’ inválido ou repetido.", "9900", "REG_BLC");
                        }

                        if (ContadorOcorrencia5060 == 0 && Contador5060 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5060’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia5050 == 0 && Contador5050 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5050’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                if (ContadorOcorrencia5040 == 0 && Contador5040 != 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5040’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                    if (ContadorOcorrencia5030 == 0 && Contador5030 != 0)
                                    {
                                        AddErro(_nLine, "Bloco 9 - Registro ‘9900/5030’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                        if (ContadorOcorrencia5020 == 0 && Contador5020 != 0)
                                        {
                                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    // Optional-type own-check for 5990. Its chain, starting at 5070, covers every
                    // optional 5xxx type and ends at 5020.
                    case "5990":
                        if (ContadorOcorrencia5990 != 1)
                        {
                            if (ContadorOcorrencia5990 == 0)
                            {
                                if (Contador5990 > 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5990’ inválido ou repetido", "9900", "REG_BLC");
                                }
                            }
                            else if (ContadorOcorrencia5990>1)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5990’ inválido ou repetido.", "9900", "REG_BLC");
                            }
                        }
                        else if (Contador5990 == 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5990’ inválido ou repetido.", "9900", "REG_BLC");
                        }

                        // Example: ContadorOcorrencia5070 = 0 with Contador5070 = 1,
                        // ContadorOcorrencia5060 = 1 reports only 9900/5070, because the presence
                        // of 5060 stops the descent.
                        if (ContadorOcorrencia5070 == 0 && Contador5070 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5070’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia5060 == 0 && Contador5060 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5060’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                if (ContadorOcorrencia5050 == 0 && Contador5050 != 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5050’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                    if (ContadorOcorrencia5040 == 0 && Contador5040 != 0)
                                    {
                                        AddErro(_nLine, "Bloco 9 - Registro ‘9900/5040’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                        if (ContadorOcorrencia5030 == 0 && Contador5030 != 0)
                                        {
                                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5030’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                            if (ContadorOcorrencia5020 == 0 && Contador5020 != 0)
                                            {
                                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                          break;

                    // 9900 uses the optional-type own-check on ContadorOcorrencia9900 and
                    // Contador9900. Its chain runs from 5990 down to 5020 and never reaches 5001
                    // or the 0xxx types.
                    case "9900":
                        if (ContadorOcorrencia9900 != 1)
                        {
                            if (ContadorOcorrencia9900 == 0)
                            {
                                if (Contador9900 > 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/9900’ inválido ou repetido", "9900", "REG_BLC");
                                }
                            }
                            else if (ContadorOcorrencia9900 > 1)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/9900’ inválido ou repetido.", "9900", "REG_BLC");
                            }
                        }
                        else if (Contador9900 == 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/9900’ inválido ou repetido.", "9900", "REG_BLC");
                        }

                        // Up to seven look-back errors can come from this chain, one for each of
                        // 5990, 5070, 5060, 5050, 5040, 5030 and 5020, but only while each one in
                        // turn counts as absent.
                        if (ContadorOcorrencia5990 == 0 && Contador5990 != 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5990’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia5070 == 0 && Contador5070 != 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5070’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                if (ContadorOcorrencia5060 == 0 && Contador5060 != 0)
                                {
                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5060’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                    if (ContadorOcorrencia5050 == 0 && Contador5050 != 0)
                                    {
                                        AddErro(_nLine, "Bloco 9 - Registro ‘9900/5050’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                        if (ContadorOcorrencia5040 == 0 && Contador5040 != 0)
                                        {
                                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/5040’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                            if (ContadorOcorrencia5030 == 0 && Contador5030 != 0)
                                            {
                                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5030’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                                                if (ContadorOcorrencia5020 == 0 && Contador5020 != 0)
                                                {
                                                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Reached by null or empty codes and by listed codes that have no case; the
                    // message lists the thirteen codes handled above.
                    default:
                        AddErro(_nLine, "Erro de validação para o bloco 9. O campo REG_BLC do registro 9900 deve conter um dentre os seguintes valores: 0000 | 0001 | 0010 | 0990 | 5001 | 5020 | 5030 | 5040 | 5050 | 5060 | 5070 | 5990 | 9900.", "9900", "REG_BLC");
                        break;
                }

            }
            else
            {
                // A non-empty code not found in Base._listaRegistros5 gets the same message and
                // field as the default case, so the two paths cannot be told apart from the error
                // alone.
                AddErro(_nLine, "Erro de validação para o bloco 9. O campo REG_BLC do registro 9900 deve conter um dentre os seguintes valores: 0000 | 0001 | 0010 | 0990 | 5001 | 5020 | 5030 | 5040 | 5050 | 5060 | 5070 | 5990 | 9900.", "9900", "REG_BLC");
            }
        }

        /// <summary>
        /// Reports the 9900 entries that are absent, working down from 5020, and reads only the
        /// ContadorOcorrencia counts, never the Contador values. Each level is examined only when
        /// the level above it was 0. For example, ContadorOcorrencia5020 = 0,
        /// ContadorOcorrencia5001 = 0 and ContadorOcorrencia0990 = 1 give two errors, for 5020 and
        /// 5001. A count of 2 or more is treated as present here.
        /// </summary>
        private void ValidaRegistrosObrigatorios(int _nLine)
        {
            if (ContadorOcorrencia5020 == 0)
            {
                AddErro(_nLine, "Bloco 9 - Registro ‘9900/5020’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                if (ContadorOcorrencia5001 == 0)
                {
                    AddErro(_nLine, "Bloco 9 - Registro ‘9900/5001’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                    if (ContadorOcorrencia0990 == 0)
                    {
                        AddErro(_nLine, "Bloco 9 - Registro ‘9900/0990’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                        if (ContadorOcorrencia0010 == 0)
                        {
                            AddErro(_nLine, "Bloco 9 - Registro ‘9900/0010’ não encontrado, inválido ou repetido", "9900", "REG_BLC");

                            if (ContadorOcorrencia0000 == 0)
                            {
                                AddErro(_nLine, "Bloco 9 - Registro ‘9900/0000’ não encontrado, inválido ou repetido", "9900", "REG_BLC");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Valida o campo 3 do registro de tipo 9900
        /// </summary>
        private void validaCampo3(string campo, int _nLine, string codCampo)
        {

            // The quantity is parsed only after ValidarNumero accepts it. Because this method keys
            // on codCampo and not on the result of validaCampo2, it also checks quantities for
            // types that validaCampo2 just reported as repeated or inconsistent.
            if (ValidarNumero(campo))
            {
                // There is no default case: a code without a case adds no error here, since
                // validaCampo2 has already reported it.
                switch (codCampo)
                {

                    case "0000":
                        // Int32.Parse ignores leading zeros, so a quantity of "007" is compared as
                        // 7. With Contador99000000 = 1, "1" passes and "2" reports QTD_REG_BLC.
                        if (Int32.Parse(campo) != Contador99000000)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;
                    case "0001":
                        if (Int32.Parse(campo) != Contador99000001)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "0010":
                        if (Int32.Parse(campo) != Contador99000010)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "0990":
                        if (Int32.Parse(campo) != Contador99000990)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "5001":
                        if (Int32.Parse(campo) != Contador99005001)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "5020":
                        // The comparison reads the backing field directly; it holds the same
                        // number Contador99005020 returns.
                        if (Int32.Parse(campo) != contador99005020)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "5030":
                        if (Int32.Parse(campo) != Contador99005030)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "5040":
                        if (Int32.Parse(campo) != Contador99005040)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "5050":
                        if (Int32.Parse(campo) != Contador99005050)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "5060":
                        if (Int32.Parse(campo) != Contador99005060)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "5070":
                        if (Int32.Parse(campo) != Contador99005070)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "5990":
                        if (Int32.Parse(campo) != Contador99005990)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;

                    case "9900":
                        // A 9900 line naming type 9900 is checked against Contador99009900 like
                        // any other type; no adjustment is made for the line being checked.
                        if (Int32.Parse(campo) != Contador99009900)
                        {
                            AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
                        }
                        break;
                }
            }
            else
            {
                // Anything ValidarNumero rejects gets the same message as a wrong number, so this
                // error does not tell a malformed quantity from one that merely disagrees with the
                // expected count.
                AddErro(_nLine, "Erro de validação para o  bloco 9. O campo  QTD_REG_BLC  do registro  9900  deve corresponder à quantidade de registros lidos anteriormente para o tipo indicado no campo imediamente anterior (REG_BLC).", "9900", "QTD_REG_BLC");
            }
        }
        #endregion
    }
}

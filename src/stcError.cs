/*
 * Carries one entry for an error list: the message as Text and Langtext, a Table name, a Column
 * and Row position, and codes held both as strings (Typ, Code, MessageCode) and as integers
 * (TypNum, CodeNum, MessageCodeNum). Every member is a field behind a get/set property that stores
 * the value as given. Init puts "error" into Table and resets the other ten fields to empty
 * strings or zero.
 */
using System;

namespace JalnoNix
{
    /// <summory>
    /// Fehlerstruktur zur Weiterverarbeitung Dateneintrag in Fehlerliste 
    /// Disksprungadresse: Fehlerliste
    /// </summory>
    public struct stcError
    {
        private string sG_Text;
        private string sG_Table;
        private string sG_Typ;
        private string sG_Code;
        private string sG_MessageCode;
        private string sG_Langtext;
        /// <summary>
        /// Column and Row are zero after Init and accept any int, negatives included, because their
        /// setters store the value unchecked.
        /// </summary>
        private int nG_Column;
        private int nG_Row;
        private int nG_TypNum;
        private int nG_CodeNum;
        private int nG_MessageCodeNum;

        /// <summory>
        /// Tablename
        /// </summory>
        public string Table
        {
            set { sG_Table = value; }
            get { return sG_Table; }
        }

        /// <summory>
        /// Fehlermeldungsstring als Langtext
        /// </summory>
        public string Text
        {
            set { sG_Text = value; }
            get { return sG_Text; }
        }

        /// <summory>
        /// Fehlermeldungsstring als Langtext
        /// </summory>
        public string Langtext
        {
            set { sG_Langtext = value; }
            get { return sG_Langtext; }
        }

        /// <summory>
        /// Columne 
        /// </summory>
        public int Column
        {
            set { nG_Column = value; }
            get { return nG_Column; }
        }

        /// <summory>
        /// Zeile
        /// </summory>
        public int Row
        {
            set { nG_Row = value; }
            get { return nG_Row; }
        }

        /// <summory>
        /// Fehlercode
        /// </summory>
        public string MessageCode
        {
            set { sG_MessageCode = value; }
            get { return sG_MessageCode; }
        }

        /// <summory>
        /// Kürzel Type
        /// </summory>
        public string Typ
        {
            set { sG_Typ = value; }
            get { return sG_Typ; }
        }

        /// <summory>
        /// Kürzel Code
        /// </summory>
        public string Code
        {
            set { sG_Code = value; }
            get { return sG_Code; }
        }
        
        ///<sumory>
        /// aus MessageCode numerisch berechnet
        ///</sumory> 
        public int MessageCodeNum
        {
            // Only stores what is assigned. Nothing in this struct derives it from MessageCode, so
            // a caller that changes MessageCode must also set this number for the two to agree.
            set { nG_MessageCodeNum = value; }
            get { return nG_MessageCodeNum; }
        }


        /// <summory>
        /// Typecode
        /// </summory>
        public int TypNum
        {
            set { nG_TypNum = value; }
            get { return nG_TypNum; }
        }

        /// <summory>
        /// Fehlercode
        /// </summory>
        public int CodeNum
        {
            set { nG_CodeNum = value; }
            get { return nG_CodeNum; }
        }

        /// <summory>
        /// alle Parameter werden zurückgesetzt 
        /// </summory>
        public void Init()
        {
            // The properties used here only store each value, so going through them has the same
            // effect as writing the fields directly.
            Table = "error";
            Text = "";
            Column = 0;
            Row = 0;
            MessageCode = "";
            Typ = "";
            Code = "";
            Langtext = "";
            MessageCodeNum = 0;
            TypNum = 0;
            CodeNum = 0;
        }


     
    }
}

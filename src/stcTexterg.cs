/*
 * Mutable record for a text supplement with a table name, two numbers and four strings, all plain
 * fields behind plain properties.
 */
namespace JalnoNix
{
    /// <summary>
    /// As a struct, a default instance has null strings and zero numbers until Init runs.
    /// </summary>
    public struct stcTexterg
    {
        // P E  _ T E X T E R G
       
        private string sG_Table;        // Tabelle
        private int nG_TitNummer;               // TitNummer
        private int nG_LpoNummer;               // LpoNummer
        private string sG_Id;           // TextErgId
        private string sG_Caption;      // TexErgCaption
        private string sG_Body;         // TexErgBody
        private string sG_Tail;         // TexErgTail

        #region Properties

        // Tabelle
        public string Table
        {
            get { return sG_Table; }
            set { sG_Table = value; }
        }

        // TitNummer
        public int TitNummer
        {
            get { return nG_TitNummer; }
            set { nG_TitNummer = value; }
        }

        // LpoNummer
        public int LpoNummer
        {
            get { return nG_LpoNummer; }
            set { nG_LpoNummer = value; }
        }

        // TexErgId
        public string Id
        {
            get { return sG_Id; }
            set { sG_Id = value; }
        }

        // TexErgTitel
        public string Caption
        {
            get { return sG_Caption; }
            set { sG_Caption = value; }
        }

        // TexErgBody
        public string Body
        {
            get { return sG_Body; }
            set { sG_Body = value; }
        }

        // TexErgTail
        public string Tail
        {
            get { return sG_Tail; }
            set { sG_Tail = value; }
        }
        #endregion Properties

          /// <summary>
          /// Sets the table to "pe_texterg", both numbers to 0 and the four strings to empty, so
          /// each string property reads as an empty string rather than null afterwards.
          /// </summary>
          public void Init()
        {
            Table = "pe_texterg";
            TitNummer = 0;
            LpoNummer = 0; 
            Id = "";
            Caption = "";
            Body = "";
            Tail = "";
        }
    }
}

/*
 * Mutable record of a table name and two strings, Ordnung and Zeile, with plain properties.
 */
namespace JalnoNix
{
    public struct stcX31
    {
        // P E  _ X 3 1
       
        private string sG_Table;        // Tabelle
        private string sG_Ordnung;                  
        private string sG_Zeile;        

        #region Properties

        // Tabelle
        public string Table
        {
            get { return sG_Table; }
            set { sG_Table = value; }
        }

        // Ordnung
        public string Ordnung
        {
            get { return sG_Ordnung; }
            set { sG_Ordnung = value; }
        }

        // Zeile
        public string Zeile
        {
            get { return sG_Zeile; }
            set { sG_Zeile = value; }
        }

        #endregion Properties

          /// <summary>
          /// Sets the table to "pe_x31" and both strings to empty; before this, a default instance
          /// has all three null.
          /// </summary>
          public void Init()
        {
            Table = "pe_x31";
            Ordnung = "";
            Zeile = "";
        }
    }
}

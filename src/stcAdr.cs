/*
 * Mutable address record with a table name, address fields and an error text; Init sets the table
 * to "se_adr" and every other field to an empty string, and Name1 and Name2 add to their current
 * content instead of replacing it.
 */
namespace JalnoNix
{
    /// <summary>
    /// As a struct it is copied on assignment, so changes made through a copy do not reach the
    /// original.
    /// </summary>
    public struct stcAdr
    {

        // ADRESSE
        private string sG_Table;
        private string sG_Ort;
        private string sG_Ansprechpartner;
        private string sG_Email;
        private string sG_Fax;
        private string sG_Name1;
        private string sG_Name2;
        private string sG_Plz;
        private string sG_Tel;
        private string sG_Strasse;
        private string sG_SteuerId;
        private string sG_TypAdresse;
        private string sG_Error;
        #region Properties

        public string Error
        {
            get { return sG_Error; }
            set { sG_Error = value; }
        }

        public string Table
        {
            get { return sG_Table; }
            set { sG_Table = value; }
        }

        public string Ort
        {
            get { return sG_Ort; }
            set { sG_Ort = value; }
        }

        public string Ansprechpartner
        {
            get { return sG_Ansprechpartner; }
            set { sG_Ansprechpartner = value; }
        }

        public string TypAdresse
        {
            get { return sG_TypAdresse; }
            set { sG_TypAdresse = value; }
        }

        public string Email
        {
            get { return sG_Email; }
            set { sG_Email = value; }
        }

        public string Fax
        {
            get { return sG_Fax; }
            set { sG_Fax = value; }
        }

        public string Name1
        {
            get { return sG_Name1; }
            set 
            { 
                // Appends and then keeps the first 40 characters: "ABC" followed by setting "DEF"
                // gives "ABCDEF", and a combined 50-character name is cut to 40. Before Init the
                // field is null, which concatenation treats as empty.
                sG_Name1 += value;
                sG_Name1 = (sG_Name1.Length > 40) ? sG_Name1.Substring(0, 40) : sG_Name1;
            }
        }

        public string Name2
        {
            get { return sG_Name2; }
            // Appends like Name1 but without a length limit.
            set { sG_Name2 += value; }
        }

        public string Plz
        {
            get { return sG_Plz; }
            set { sG_Plz = value; }
        }

        public string Tel
        {
            get { return sG_Tel; }
            set { sG_Tel = value; }
        }

        public string Strasse
        {
            get { return sG_Strasse; }
            set { sG_Strasse = value; }
        }

        public string SteuerId
        {
            get { return sG_SteuerId; }
            set { sG_SteuerId = value; }
        }
        #endregion Properties
        /// <summary>
        /// Assigns the fields directly, bypassing the appending setters, which makes Init the way
        /// to clear Name1 and Name2 before reuse.
        /// </summary>
        public void Init()
        {
            sG_Table = "se_adr";
            sG_Ort = "";
            sG_Ansprechpartner = "";
            sG_Email = "";
            sG_Fax = "";
            sG_Name1 = "";
            sG_Name2 = "";
            sG_Plz = "";
            sG_Tel = "";
            sG_Strasse = "";
            sG_SteuerId = "";
            sG_TypAdresse = "";
            sG_Error = "";
        }
    }
}

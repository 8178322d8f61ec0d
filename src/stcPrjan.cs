/*
 * Mutable record of project offer amounts with a table name and an error text; every setter stores
 * its value unchanged and no field is computed from another.
 */
namespace JalnoNix
{
    public struct stcPrjan
    {
        // PROJEKT ANGEBOTSFELDER
        private string sG_Table;
        private double dG_Pauschal;
        private double dG_Nachlass;
        private double dG_Netto;
        private double dG_NettoAngeb;  
        private double dG_MwstSum;
        private double dG_Brutto;
        /// <summary>
        /// Not reset by Init, so it keeps whatever text it held before.
        /// </summary>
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

        public double Pauschal
        {
            get { return dG_Pauschal; }
            set { dG_Pauschal = value; }
        }

        public double Nachlass
        {
            get { return dG_Nachlass; }
            set { dG_Nachlass = value; }
        }

        public double Netto
        {
            get { return dG_Netto; }
            set { dG_Netto = value; }
        }

        public double NettoAngeb
        {
            get { return dG_NettoAngeb; }
            set { dG_NettoAngeb = value; }
        }

        public double MwstSum
        {
            get { return dG_MwstSum; }
            set { dG_MwstSum = value; }
        }

        public double Brutto
        {
            get { return dG_Brutto; }
            set { dG_Brutto = value; }
        }   
        #endregion Properties
 
        /// <summary>
        /// Sets the table to "pe_prjan" and all six amounts to 0, in any order, since the setters
        /// have no side effects; before Init the table name is null.
        /// </summary>
        public void Init()
        {
            Table = "pe_prjan";
            Pauschal = 0;
            Nachlass = 0;
            Netto = 0;
            MwstSum = 0;
            NettoAngeb = 0;
            Brutto = 0;
        }
    }
}

/*
 * Mutable bid record holding address fields, amounts and an emptiness flag. Every property setter
 * except Table, Error and IsEmpty clears the flag, so IsEmpty stays true after Init only until one
 * of those properties is assigned, even with an empty string or zero. Init leaves Error unchanged.
 */
namespace JalnoNix
{
    public struct stcBiet
    {

        // BIETUNG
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
        private double dG_Netto;
        private double dG_Mwst;
        private double dG_Brutto;
        private double dG_Nachlass;
        private double dG_MwstSum;
        private double dG_NachlassSum;
        private double dG_NettoAngeb; 
        /// <summary>
        /// A default, never-initialised instance has this false, so IsEmpty is true only after Init
        /// has run.
        /// </summary>
        private bool bG_Empty;
        private string sG_Error;

        #region Properties

        public string Error
        {
            get { return sG_Error; }
            set { sG_Error = value; }
        }
        /// <summary>
        /// Setting Table does not touch the flag, so a record with only its table set still counts
        /// as empty.
        /// </summary>
        public string Table
        {
            get { return sG_Table; }
            set { sG_Table = value; }
        }

        public string Ort
        {
            get { return sG_Ort; }
            // Assigning Ort = "" still marks the record as not empty; the flag tracks assignments,
            // not content.
            set { bG_Empty = false; sG_Ort = value; }
        }

        public string Ansprechpartner
        {
            get { return sG_Ansprechpartner; }
            set { bG_Empty = false; sG_Ansprechpartner = value; }
        }

        public string Email
        {
            get { return sG_Email; }
            set
            {
                bG_Empty = false;
                sG_Email = value;
            }
        }

        public string Fax
        {
            get { return sG_Fax; }
            set { bG_Empty = false; sG_Fax = value; }
        }

        public string Name1
        {
            get { return sG_Name1; }
            // Unlike the address record, there is no 40-character cap here.
            set { bG_Empty = false; sG_Name1 = value; }
        }

        public string Name2
        {
            get { return sG_Name2; }
            set { bG_Empty = false; sG_Name2 = value; }
        }

        public string Plz
        {
            get { return sG_Plz; }
            set { bG_Empty = false; sG_Plz = value; }
        }

        public string Tel
        {
            get { return sG_Tel; }
            set { bG_Empty = false; sG_Tel = value; }
        }

        public string Strasse
        {
            get { return sG_Strasse; }
            set { bG_Empty = false; sG_Strasse = value; }
        }

        public string SteuerId
        {
            get { return sG_SteuerId; }
            set { bG_Empty = false; sG_SteuerId = value; }
        }

        /// <summary>
        /// Each amount setter clears the flag too, so assigning 0 to Netto counts as filled even
        /// though Init already left it at 0.
        /// </summary>
        public double Netto
        {
            get { return dG_Netto; }
            set { bG_Empty = false; dG_Netto = value; }
        }

        public double NettoAngeb
        {
            get { return dG_NettoAngeb; }
            set { bG_Empty = false; dG_NettoAngeb = value; }
        }

        public double Mwst
        {
            get { return dG_Mwst; }
            set { bG_Empty = false; dG_Mwst = value; }
        }

        public double MwstSum
        {
            get { return dG_MwstSum; }
            set { bG_Empty = false; dG_MwstSum = value; }
        }

        public double Brutto
        {
            get { return dG_Brutto; }
            set { bG_Empty = false; dG_Brutto = value; }
        }

        public double Nachlass
        {
            get { return dG_Nachlass; }
            set { bG_Empty = false; dG_Nachlass = value; }
        }

        public double NachlassSum
        {
            get { return dG_NachlassSum; }
            set { bG_Empty = false; dG_NachlassSum = value; }
        }       

        /// <summary>
        /// Reports whether no tracked property has been assigned since Init; it can also be set
        /// directly, which overrides that tracking.
        /// </summary>
        public bool IsEmpty
        {
            get {return bG_Empty; }
            // The first assignment is overwritten at once, so the result is just the given value.
            set {bG_Empty = false; bG_Empty = value;} 
        }

        #endregion Properties

        /// <summary>
        /// The string fields go through their setters, each of which clears bG_Empty, and the
        /// amounts are written directly; setting bG_Empty to true must come last, or those setters
        /// would clear it again.
        /// </summary>
        public void Init()
        {
            Table = "se_biet";
            Ort = "";
            Ansprechpartner = "";
            Email = "";
            Fax = "";
            Name1 = "";
            Name2 = "";
            Plz = "";
            Tel = "";
            Strasse = "";
            SteuerId = "";
            dG_Netto = 0;
            dG_NettoAngeb = 0;
            dG_Mwst = 0;
            dG_MwstSum = 0;
            dG_Brutto = 0;
            dG_Nachlass = 0;
            dG_NachlassSum = 0;  
            bG_Empty = true;
        }
    }
}

/*
 * Defines record structs for a bidder, project totals, a text supplement and an X31 row. Each Init
 * writes a default table name and clears the data fields. Being structs, they are copied on
 * assignment and when passed by value, so changes to a copy do not reach the original.
 */
namespace JalnoNix
{
    #region prj
    /// <summary>
    /// Bidder record for table se_biet; bG_Empty tracks whether any data property has been set
    /// since Init.
    /// </summary>
    public struct stcBiet
    {
        string sG_Table;
        string sG_Ort;
        string sG_Ansprechpartner;
        string sG_Email;
        string sG_Fax;
        string sG_Name1;
        string sG_Name2;
        string sG_Plz;
        string sG_Tel;
        string sG_Strasse;
        string sG_SteuerId;
        double dG_Netto;
        double dG_Mwst;
        double dG_Brutto;
        double dG_Nachlass;
        double dG_MwstSum;
        double dG_NachlassSum;
        double dG_NettoAngeb;
        /// <summary>
        /// False in a default struct, so IsEmpty reads false until Init runs. Init sets it true,
        /// and every data setter sets it false.
        /// </summary>
        bool bG_Empty;
        string sG_Error;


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
            set 
            {
                // Any assignment, even of an empty string, marks the record as not empty.
                bG_Empty = false; 
                sG_Ort=value;
            }
        }
        public string Ansprechpartner
        {
            get { return sG_Ansprechpartner; }
            set
            {
                bG_Empty = false; 
                sG_Ansprechpartner = value;
            }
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
            set
            {
                bG_Empty = false; 
                sG_Fax = value;
            }
        }
        public string Name1
        {
            get { return sG_Name1; }
            set
            {
                bG_Empty = false; 
                sG_Name1 = value;
            }
        }
        public string Name2
        {
            get { return sG_Name2; }
            set
            {
                bG_Empty = false; 
                sG_Name2 = value; 
            }
        }
        public string Plz
        {
            get { return sG_Plz; }
            set
            {
                bG_Empty = false; 
                sG_Plz = value;
            }
        }
        public string Tel
        {
            get { return sG_Tel; }
            set
            {
                bG_Empty = false;
                sG_Tel = value; 
            }
        }
        public string Strasse
        {
            get { return sG_Strasse; }
            set
            {
                bG_Empty = false; 
                sG_Strasse = value;
            }
        }
        public string SteuerId
        {
            get { return sG_SteuerId; }
            set
            {
                bG_Empty = false; 
                sG_SteuerId = value;
            }
        }
        public double Netto
        {
            get { return dG_Netto; }
            set
            {
                bG_Empty = false; 
                dG_Netto = value;
            }
        }
        public double NettoAngeb
        {
            get { return dG_NettoAngeb; }
            set
            {
                bG_Empty = false; 
                dG_NettoAngeb = value;
            }
        }
        public double Mwst
        {
            get { return dG_Mwst; }
            set
            {
                bG_Empty = false; 
                dG_Mwst = value;
            }
        }
        public double MwstSum
        {
            get { return dG_MwstSum; }
            set
            {
                bG_Empty = false; 
                dG_MwstSum = value;
            }
        }
        public double Brutto
        {
            get { return dG_Brutto; }
            set
            {
                bG_Empty = false;
                dG_Brutto = value;
            }
        }
        public double Nachlass
        {
            get { return dG_Nachlass; }
            set
            {
                bG_Empty = false; 
                dG_Nachlass = value;
            }
        }
        public double NachlassSum
        {
            get { return dG_NachlassSum; }
            set
            {
                bG_Empty = false; 
                dG_NachlassSum = value;
            }
        }
        public bool IsEmpty
        {
            get { return bG_Empty; }
            set
            {
                bG_Empty = false;
                // The line above is overwritten here, so the flag ends up equal to the value
                // assigned.
                bG_Empty = value;
            }
        }
        /// <summary>
        /// The amounts are set through their fields so the empty flag is not cleared; Init ends
        /// with the flag true.
        /// </summary>
        public void Init()
        {
            // The text fields go through their setters, which clear the flag; the last line of
            // Init sets it back. sG_Error is not reset.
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

    /// <summary>
    /// Project totals record for table pe_prjan. Its properties have no empty tracking, and Init
    /// leaves Error unchanged.
    /// </summary>
    public struct stcPrjan
    {
        string sG_Table;
        double dG_Pauschal;
        double dG_Nachlass;
        double dG_Netto;
        double dG_NettoAngeb;
        double dG_MwstSum;
        double dG_Brutto;
        string sG_Error;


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
    #endregion prj

    #region lpo

    /// <summary>
    /// Text supplement record for table pe_texterg: an Id, the three text parts Caption, Body and
    /// Tail, and the numbers TitNummer and LpoNummer.
    /// </summary>
    public struct stcTexterg
    {
        string sG_Table;
        string sG_Id;
        string sG_Caption;
        string sG_Body;
        string sG_Tail;
        int nG_TitNummer;
        int nG_LpoNummer;

        public string Table
        {
            get { return sG_Table; }
            set { sG_Table = value; }
        }
        public int TitNummer
        {
            get { return nG_TitNummer; }
            set { nG_TitNummer = value; }
        }
        public int LpoNummer
        {
            get { return nG_LpoNummer; }
            set { nG_LpoNummer = value; }
        }
        public string Id
        {
            get { return sG_Id; }
            set { sG_Id = value; }
        }
        public string Caption
        {
            get { return sG_Caption; }
            set { sG_Caption = value; }
        }
        public string Body
        {
            get { return sG_Body; }
            set { sG_Body = value; }
        }
        public string Tail
        {
            get { return sG_Tail; }
            set { sG_Tail = value; }
        }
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

    /// <summary>
    /// Row for table pe_x31 holding an Ordnung string and a Zeile string.
    /// </summary>
    public struct stcX31
    {
        string sG_Table;
        string sG_Ordnung;
        string sG_Zeile;

        public string Table
        {
            get { return sG_Table; }
            set { sG_Table = value; }
        }
        public string Ordnung
        {
            get { return sG_Ordnung; }
            set { sG_Ordnung = value; }
        }
        public string Zeile
        {
            get { return sG_Zeile; }
            set { sG_Zeile = value; }
        }
        public void Init()
        {
            Table = "pe_x31";
            Ordnung = "";
            Zeile = "";
        }
    }
    #endregion lpo
}

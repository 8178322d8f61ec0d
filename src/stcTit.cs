/*
 * Holds one title group from the pe_tit buffer: Ordnung, Bezeichnung, long text with its length,
 * title number, surcharge values and nine totals, each a stored field or auto-property. Init puts
 * "pe_tit" into Table and empties the texts and surcharge values. It leaves TitNummer and the
 * totals as they are, so those carry over when an instance is reused.
 */
using System;

namespace JalnoNix
{
    public struct stcTit
    {
        private string sG_Table;
        private string sG_Ordnung;
        private string sG_Bezeichnung;
        private string sG_Langtext;
        private int nG_LangtextLen;
        /// <summary>
        /// Not reset by Init. It keeps its value until assigned, so each title group needs its own
        /// assignment.
        /// </summary>
        private int nG_TitNummer;
        private double dG_SonstP;
        private double dG_Sonst;
       
        // GAEB - Buffer "pe_tit"
        /// <summory>
        /// Tablename
        /// </summory>
        public string Table
        {
            set { sG_Table = value; }
            get { return sG_Table; }
        }

        /// <summory>
        /// Ordnungszahl
        /// </summory>
        public string Ordnung
        {
            set { sG_Ordnung = value; }
            get { return sG_Ordnung; }
        }

        /// <summory>
        /// Bezeichnung
        /// </summory>
        public string Bezeichnung
        {
            set { sG_Bezeichnung = value; }
            get { return sG_Bezeichnung; }
        }

        /// <summory>
        /// Text
        /// </summory>
        public string Langtext
        {
            set
            {
                sG_Langtext = value;
                // Storing the length here keeps LangtextLen in step after every Langtext
                // assignment; for example, "Erdarbeiten" gives 11. Assigning null throws
                // NullReferenceException when Length is read.
                nG_LangtextLen = value.Length;
            }
            get { return sG_Langtext; }
        }

        /// <summory>
        /// Länge des Texts
        /// </summory>
        public int LangtextLen
        {
            set { nG_LangtextLen = value; }
            get { return nG_LangtextLen; }
        }

        /// <summory>
        /// TitNummer - aktuelle TitleCategory - TitleGrp
        /// </summory>
        public int TitNummer
        {
            set { nG_TitNummer = value; }
            get { return nG_TitNummer; }
        }

        /// <summory>
        /// SonstP
        /// </summory>
        public double SonstP
        {
            set { dG_SonstP = value; }
            get { return dG_SonstP; }
        }

        /// <summory>
        /// Sonst
        /// </summory>
        public double Sonst
        {
            set { dG_Sonst = value; }
            get { return dG_Sonst; }
        }

        /// <summory>
        /// Summen (r_totalnet .. r_totalgross in der View)
        /// </summory>
        public double TotalNet { get; set; }
        public double Totafterdisc { get; set; }
        public double Total { get; set; }
        public double Vat { get; set; }
        public double Discountpcnt { get; set; }
        public double Discountamt { get; set; }
        public double Totalsum { get; set; }
        public double Vatamount { get; set; }
        public double TotalGross { get; set; }

        /// <summory>
        /// alle Parameter werden zurückgesetzt 
        /// </summory>
        public void Init()
        {
            Table = "pe_tit";
            Ordnung = "";
            Bezeichnung = "";
            // Langtext = "" already sets LangtextLen to 0, so the next line stores the same value
            // again.
            Langtext = "";
            LangtextLen = 0;
            SonstP = 0.0;
            Sonst = 0.0;
        }
    }
}

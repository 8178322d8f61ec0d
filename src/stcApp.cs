using System;

namespace JalnoNix
{
    /// <summory>
    /// Speicher zum speichern der Materialreferenzen aus dem AW - "pe_app"
    /// </summory>
    public struct stcApp
    {
        private string sG_Table;
        private string sG_CtlgTyp;
        private string sG_Lokalit;
        private string sG_Lokalnr;
        /// <summary>
        /// Pairs this material reference with its position and title group in pe_lpo.
        /// </summary>
        private int nG_LpoNummer;       // count for position, equal to stcLpo.nG_LpoNummer
        private int nG_TitNummer;       // count for TitleGrp, equal to stcLpo.nG_TitNummer
        private double dG_Qty;          // Menge
        private double dG_QtyPcnt;      // Mehrprozentige Menge 
        
        // GAEB - Buffer "pe_app"
        /// <summory>
        /// Tablename
        /// </summory>
        public string Table
        {
            set { sG_Table = value; }
            get { return sG_Table; }
        }

        /// <summory>
        /// CtlgTyp
        /// </summory>
        public string CtlgTyp
        {
            set { sG_CtlgTyp = value; }
            get { return sG_CtlgTyp; }
        }

        /// <summory>
        /// Lokalit
        /// </summory>
        public string Lokalit
        {
            set { sG_Lokalit = value; }
            get { return sG_Lokalit; }
        }

        /// <summory>
        /// Lokalnr
        /// </summory>
        public string Lokalnr
        {
            set { sG_Lokalnr = value; }
            get { return sG_Lokalnr; }
        }

        /// <summory>
        /// Position im LV
        /// </summory>
        public int LpoNummer
        {
            set { nG_LpoNummer = value; }
            get { return nG_LpoNummer; }
        }

        /// <summory>
        /// aktuelle Titelgruppe
        /// </summory>
        public int TitNummer
        {
            set { nG_TitNummer = value; }
            get { return nG_TitNummer; }
        }

        /// <summory>
        /// Menge
        /// </summory>
        public double Qty
        {
            set { dG_Qty = value; }
            get { return dG_Qty; }
        }

        /// <summory>
        /// Mehrprozentige Menge 
        /// </summory>
        public double QtyPcnt
        {
            set { dG_QtyPcnt = value; }
            get { return dG_QtyPcnt; }
        }
        
        /// <summory>
        /// alle Parameter werden zurückgesetzt 
        /// </summory>
        public void Init()
        {
            // Init keeps LpoNummer and TitNummer, so consecutive references can stay attached to
            // the same position.
            Table = "pe_app";
            sG_CtlgTyp = "";
            sG_Lokalit = "";
            sG_Lokalnr = "";
            Qty = 0.0;
            QtyPcnt = 0.0;
        }
    }
}

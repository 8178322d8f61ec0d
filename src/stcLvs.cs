/*
 * Holds the data of one bill of quantities read through GaebToolBoxV330: identification, project
 * names, currency, dates, VAT and surcharge rates, up to six Kst labels, long text, totals and
 * order details. LvsOrdnung turns each GX_BoQBkdn breakdown into characters of Ordnung and counts
 * Item and Index units in CountP and CountI. It also records a level label through SetEbeneBez in
 * the first empty one of five EbeneBez slots. Init must run before the first breakdown because it
 * empties Ordnung and the slots and sets the level counter to 1. Every later call builds on what
 * earlier calls appended.
 */
using System;
using GaebToolBoxV330;

namespace JalnoNix
{
    /// <summory>
    /// Speicher für alle benötigten Informationen aus einem LVS
    /// </summory>
    public struct stcLvs
    {
        private string sG_Table;
        private string sG_Ordnung;
        private string sG_Bezeichnung;
        private string sG_Waehrung;
        private string sG_WaehrungBez;
        private string sG_Kennung;
        private string sG_Projektbezeichnung;
        private string sG_Projektkuerzel;
        private string sG_AngebDat;
        private string sG_ZuschlDat;
        private string sG_Langtext;
        private string sG_EbeneBez1;
        private string sG_EbeneBez2;
        private string sG_EbeneBez3;
        private string sG_EbeneBez4;
        private string sG_EbeneBez5;
        /// <summary>
        /// Labels for cost types. KstAnz tells how many of them, counted from Kst1, are in use, and
        /// nothing here keeps KstAnz within 0 to 6.
        /// </summary>
        private string sG_Kst1, sG_Kst2, sG_Kst3, sG_Kst4, sG_Kst5, sG_Kst6;
        private string sG_Nachsatz;
        /// <summary>
        /// Follows Langtext, because the Langtext setter stores the new text's length here. The
        /// LangtextLen setter can still overwrite it on its own.
        /// </summary>
        private int nG_LangtextLen;
        private int nG_KstAnz;
        private double dG_Mwst;
        private double dG_SonstP;
        /// <summary>
        /// Number of Item units appended by LvsOrdnung, one per unit of Length. It is read-only
        /// through CountP and reset only by Init.
        /// </summary>
        private int nG_Ordnung_CountP;
        /// <summary>
        /// The same count for Index units, exposed as CountI.
        /// </summary>
        private int nG_Ordnung_CountI;
        /// <summary>
        /// Current level number written into Ordnung for BoQLevel breakdowns. It is 1 after Init
        /// and rises by one after each non-Lot breakdown.
        /// </summary>
        private int nG_Ebenen;
        /// <summary>
        /// Counts BoQLevel units. LvsOrdnung increments it and Init resets it, and no property
        /// exposes it.
        /// </summary>
        private int nG_BoQLevel;
        private string sG_Error;

        /// <summory>
        /// Fehlerbeschreibung
        /// </summory>
        public string Error
        {
            set { sG_Error = value; }
            get { return sG_Error; }
        }

        // GAEB - Buffer "pe_lvs"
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
        /// Bezeichnung bzw. LV
        /// </summory>
        public string Bezeichnung
        {
            set { sG_Bezeichnung = value; }
            get { return sG_Bezeichnung; }
        }

        /// <summory>
        /// Währung
        /// </summory>
        public string Waehrung
        {
            set
            {
                sG_Waehrung = value;
            }
            get { return sG_Waehrung; }
        }

        public string RebVersion
        {
            set
            {
                sG_Waehrung = value;
            }
            get { return sG_Waehrung; }
        }

        /// <summory>
        /// Währungsbezeichung
        /// </summory>
        public string WaehrungBez
        {
            set { sG_WaehrungBez = value; }
            get { return sG_WaehrungBez; }
        }

        /// <summory>
        /// Kennung
        /// </summory>
        public string Kennung
        {
            set { sG_Kennung = value; }
            get { return sG_Kennung; }
        }

        /// <summory>
        /// Bezeichnung einer BoQBkdn
        /// </summory>
        public string EbeneBez1
        {
            set { sG_EbeneBez1 = value; }
            get { return sG_EbeneBez1; }
        }

        /// <summory>
        /// Bezeichnung einer BoQBkdn
        /// </summory>
        public string EbeneBez2
        {
            set { sG_EbeneBez2 = value; }
            get { return sG_EbeneBez2; }
        }

        /// <summory>
        /// Bezeichnung einer BoQBkdn
        /// </summory>
        public string EbeneBez3
        {
            set { sG_EbeneBez3 = value; }
            get { return sG_EbeneBez3; }
        }

        /// <summory>
        /// Bezeichnung einer BoQBkdn
        /// </summory>
        public string EbeneBez4
        {
            set { sG_EbeneBez4 = value; }
            get { return sG_EbeneBez4; }
        }

        /// <summory>
        /// Bezeichnung einer BoQBkdn
        /// </summory>
        public string EbeneBez5
        {
            set { sG_EbeneBez5 = value; }
            get { return sG_EbeneBez5; }
        }
        
        /// <summory>
        /// Kst1
        /// </summory>
        public string Kst1
        {
            set { sG_Kst1 = value; }
            get { return sG_Kst1; }
        }
        /// <summory>
        /// Kst2
        /// </summory>
        public string Kst2
        {
            set { sG_Kst2 = value; }
            get { return sG_Kst2; }
        }
        /// <summory>
        /// Kst3
        /// </summory>
        public string Kst3
        {
            set { sG_Kst3 = value; }
            get { return sG_Kst3; }
        }
        /// <summory>
        /// Kst4
        /// </summory>
        public string Kst4
        {
            set { sG_Kst4 = value; }
            get { return sG_Kst4; }
        }
        /// <summory>
        /// Kst5
        /// </summory>
        public string Kst5
        {
            set { sG_Kst5 = value; }
            get { return sG_Kst5; }
        }
        /// <summory>
        /// Kst6
        /// </summory>
        public string Kst6
        {
            set { sG_Kst6 = value; }
            get { return sG_Kst6; }
        }

        /// <summory>
        /// Bezeichnung der Baumaßnahme / Projektname
        /// </summory>
        public string Projektbezeichnung
        {
            set { sG_Projektbezeichnung = value; }
            get { return sG_Projektbezeichnung; }
        }

        /// <summory>
        /// Projekt-Kurzbezeichnung 
        /// </summory>
        public string Projektkuerzel
        {
            set { sG_Projektkuerzel = value; }
            get { return sG_Projektkuerzel; }
        }

        /// <summory>
        /// Mehrwertsteuer
        /// </summory>
        public double Mwst
        {
            set { dG_Mwst = value; }
            get { return dG_Mwst; }
        }

        /// <summory>
        /// % sonst
        /// </summory>
        public double SonstP
        {
            set { dG_SonstP = value; }
            get { return dG_SonstP; }
        }

        /// <summory>
        /// Anzahl der vorhandenen Kst - Werte ab Kst1, KstAnz = 4 => Kst1..4
        /// </summory>
        public int KstAnz
        {
            set { nG_KstAnz = value; }
            get { return nG_KstAnz; }
        }

        /// <summory>
        /// Lang - Text 
        /// </summory>
        public string Langtext
        {
            set
            {
                sG_Langtext = value;
                // Reading value.Length means that assigning null throws NullReferenceException. An
                // empty string sets LangtextLen to 0.
                nG_LangtextLen = value.Length;
            }
            get { return sG_Langtext; }
        }

        /// <summory>
        /// Nachsatz für das LV
        /// </summory>
        public string Nachsatz
        {
            set { sG_Nachsatz = value; }
            get { return sG_Nachsatz; }
        }

        /// <summory>
        /// Länge des LV - Textes 
        /// </summory>
        public int LangtextLen
        {
            set { nG_LangtextLen = value; }
            get { return nG_LangtextLen; }
        }

        /// <summory>
        /// Angebotsdatum
        /// </summory>
        public string AngebDat
        {
            set { sG_AngebDat = value;}
            get { return sG_AngebDat; }
        }

        /// <summory>
        /// Zuschlagsdatum
        /// </summory>
        public string ZuschlDat
        {
            set { sG_ZuschlDat = value; }
            get { return sG_ZuschlDat; }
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
        /// Bestellnummer, Bestelltitel, Vertragsdatum
        /// </summory>
        public string BestellNr { get; set; }
        /// <summary>
        /// Init resets BestellNr, BestellTitel and VertragDat to empty strings. Before that, an
        /// instance holds null in them.
        /// </summary>
        public string BestellTitel { get; set; }
        public string VertragDat { get; set; }

        /// <summary>
        /// Has no setter: the count only grows inside LvsOrdnung and goes back to 0 in Init.
        /// </summary>
        public int CountP
        {
            get { return nG_Ordnung_CountP; }
        }

        public int CountI
        {
            get { return nG_Ordnung_CountI; }
        }

        /// <summory>
        /// alle Parameter werden zurückgesetzt 
        /// </summory>
        public void Init()
        {
            // Resets identification, texts, level labels, Kst labels, rates, dates, order details
            // and both counters, and sets the level counter to 1. The nine total properties are
            // not touched, so a reused instance keeps their earlier values until they are assigned
            // again.
            Table = "pe_lvs";
            Ordnung = "";
            Bezeichnung = "";
            Waehrung = "";
            WaehrungBez = "";
            Kennung = "";
            Langtext = "";
            Nachsatz = "";
            LangtextLen = 0;
            // Numbering starts at 1, so the first BoQLevel breakdown writes "1" for each unit.
            nG_Ebenen = 1;
            sG_Error = ""; 
            nG_BoQLevel = 0;
            sG_Projektbezeichnung = "";
            sG_Projektkuerzel = "";
            EbeneBez1 = "";
            EbeneBez2 = "";
            EbeneBez3 = "";
            EbeneBez4 = "";
            EbeneBez5 = "";
            KstAnz = 0;
            Kst1 = "";
            Kst2 = "";
            Kst3 = "";
            Kst4 = "";
            Kst5 = "";
            Kst6 = "";
            Mwst = 0.0;
            SonstP = 0.0;
            sG_AngebDat = "";
            sG_ZuschlDat = "";
            BestellNr = "";
            BestellTitel = "";
            VertragDat = "";
            nG_Ordnung_CountP = 0;
            nG_Ordnung_CountI = 0;
        }

        public bool LvsOrdnung(GX_BoQBkdn clP_Object)
        {
            // Since stcLvs is a struct, Ordnung, the counters and the EbeneBez slots change only
            // in the instance the call is made on.
            bool b;
            
            b = true;
            try
            {   
                // An empty Length skips everything, including SetEbeneBez and the level step, and
                // the method returns true.
                if (!clP_Object.Length_isEmpty())
                {
                    // Taken once, so all units of the breakdown share one level text. Levels from
                    // 10 up add two characters per unit.
                    string sLevel = nG_Ebenen.ToString(); 

                    // Example after Init: a BoQLevel with Length 2 and label "Titel" gives Ordnung
                    // "11" and EbeneBez1 "Titel". An Item with Length 3 and no label then gives
                    // "11PPP", CountP 3 and EbeneBez2 "Position", and leaves the level counter at
                    // 3.
                    for (uint us = 1; us <= clP_Object.Length; us++)
                    {
                        if (clP_Object.Type == "Lot")
                        {
                            Ordnung += "L";
                        }
                        else if (clP_Object.Type == "Item")
                        {
                            Ordnung += "P";
                            nG_Ordnung_CountP++;
                        }
                        else if(clP_Object.Type == "Index")
                        {
                            Ordnung += "I";
                            nG_Ordnung_CountI++;
                        }
                        else if (clP_Object.Type == "BoQLevel") 
                        {
                            nG_BoQLevel = nG_BoQLevel + 1;      
                            Ordnung += sLevel;
                        }
                    }

                    // An Item without a label gets "Position", and a Lot gets "Los" whatever its
                    // label. Every other type passes its label through as it is. An empty label
                    // there makes SetEbeneBez write "" into the first empty slot, which stays
                    // empty, so the next breakdown fills that same slot.
                    if ((clP_Object.LblBoQBkdn_isEmpty() || clP_Object.LblBoQBkdn == "")  &&  clP_Object.Type == "Item")
                        SetEbeneBez("Position");
                    else if(clP_Object.Type == "Lot")
                        SetEbeneBez("Los");
                    else
                        SetEbeneBez(clP_Object.LblBoQBkdn);

                    // A Lot neither gets a level number nor advances it. A Lot breakdown placed
                    // between two levels therefore leaves the level numbering continuous.
                    if (clP_Object.Type != "Lot") nG_Ebenen = nG_Ebenen + 1;
                }
                
            }
            catch (Exception e)
            {
                // Part of this breakdown may already be in Ordnung and the counters when the
                // exception arrives. The message goes to Error and to
                // CGlobal.clLog.WriteException, and false is returned.
                Error = "LvsOrdnung: " + e.Message;
                CGlobal.clLog.WriteException("LvsOrdnung",e, Error);
                b = false;
            }
         
            return b;
        }

        /// <summory>
        /// Setzt für die EbeneBez Parameter, wenn diese noch Leer sind
        /// </summory>
        /// <param name="sP_EbeneBez">
        /// Inhalt, welcher eingetragen werden soll
        /// </param>
        public void SetEbeneBez(string sP_EbeneBez)
        {
            // Fills only the first of the five slots that equals "". Once all five hold text,
            // further labels are dropped without notice. The slots are compared with "" rather
            // than null, so on a default instance without Init every slot is null and nothing is
            // stored.
            if(EbeneBez1 == "") EbeneBez1 = sP_EbeneBez;
            else
                if (EbeneBez2 == "") EbeneBez2 = sP_EbeneBez;
                else
                    if (EbeneBez3 == "") EbeneBez3 = sP_EbeneBez;
                    else
                        if (EbeneBez4 == "") EbeneBez4 = sP_EbeneBez;
                        else
                            if (EbeneBez5 == "") EbeneBez5 = sP_EbeneBez;
        }
    }
}

/*
 * Gathers header data of a GAEB file read through GaebToolBoxV330 types: table name, Ordnung,
 * descriptions, currency, dates, version strings, program, file type and file length. Each value
 * is kept in a field behind a get/set property. LvsOrdnung also builds the Ordnung string from
 * GX_BoQBkdn breakdowns, using the private counters nG_Ebenen and nG_BoQLevel, which only Init and
 * LvsOrdnung touch. Init has to run first because it sets nG_Ebenen to 1 and Ordnung to an empty
 * string. LvsOrdnung then appends to Ordnung and raises the counters rather than starting fresh.
 */
using System;
using GaebToolBoxV330;
using JalnoNix;

namespace JalnoNix
{
    /// <summory>
    /// Speicher für alle benötigten Informationen aus einem GA82
    /// </summory>
    public struct stcInfo
    {

        #region Variablen Deklaration
        
        /// <summary>
        /// Init sets this to "info".
        /// </summary>
        private string sG_Table;
        private string sG_Ordnung;
        private string sG_Bezeichnung;
        private string sG_Waehrung;
        private string sG_Kennung;
        private string sG_Projektname;
        private string sG_KurzLang;
        private string sG_KennungBez;
        private string sG_MitPreise;
        private string sG_Version;
        private string sG_LVDatum;
        private string sG_AngDatum;
        private string sG_ZuDatum;
        private string sG_WaehrungKuerzel;
        private string sG_ToolboxVersion;
        private string sG_ProgName;
        private string sG_FileType;
        private string sG_Date;
        private string sG_Time;
        private string sG_LblTime;
        
        private long nG_Dateilaenge;        // Dateilänge
        /// <summary>
        /// Level number written into Ordnung for each BoQLevel breakdown. Init starts it at 1, and
        /// LvsOrdnung raises it by one after every non-Lot breakdown. On a default instance it is
        /// 0, so skipping Init shifts every level digit down by one.
        /// </summary>
        private int nG_Ebenen;
        /// <summary>
        /// Counts BoQLevel units seen by LvsOrdnung, one per unit of Length rather than one per
        /// call. Init resets it to 0, and no property exposes it.
        /// </summary>
        private int nG_BoQLevel;
        private string sG_Error;


        #endregion 

        /// <summory>
        /// Fehlerbeschreibung
        /// </summory>
        public string Error
        {
            set { sG_Error = value; }
            get { return sG_Error; }
        }

        // GAEB - Buffer "pe_lvs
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
            set { sG_Waehrung = value; }
            get { return sG_Waehrung; }
        }

        public string ProgName
        {
            set { sG_ProgName = value; }
            get { return sG_ProgName; }
        }

        public string FileType
        {
            set { sG_FileType = value; }
            get { return sG_FileType; }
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
        /// Bezeichnung einer BoQCtgy-RubCat
        /// </summory>
        public string KennungBez
        {
            set { sG_KennungBez = value; }
            get { return sG_KennungBez; }
        }

        /// <summory>
        /// Projektname
        /// </summory>
        public string Projektname
        {
            set { sG_Projektname = value; }
            get { return sG_Projektname; }
        }

        /// <summory>
        /// Kurz/Lang - Text "L-LV,K-KaTa,V-Vergabe"
        /// </summory>
        public string KurzLang
        {
            set { sG_KurzLang = value; }
            get { return sG_KurzLang; }
        }

        /// <summory>
        /// "mit" für 83/83VV und "oder" für 82 oder "ohne" für 81
        /// </summory>
        public string MitPreise
        {
            set { sG_MitPreise = value; }
            get { return sG_MitPreise; }
        }

        /// <summory>
        /// "gdb1,gdb2,gdb7"
        /// </summory>
        public string Version
        {
            set { sG_Version = value; }
            get { return sG_Version; }
        }

        /// <summory>
        /// GA81: z.B. "13042011", GA82: wenn gesetzt BGA der AW übernommen
        /// </summory>
        public string LVDatum
        {
            set { sG_LVDatum = value; }
            get { return sG_LVDatum; }
        }

        /// <summory>
        /// GA83: z.B. "23062011"
        /// </summory>
        public string AngDatum
        {
            set { sG_AngDatum = value; }
            get { return sG_AngDatum; }
        }

        /// <summory>
        /// GA83: z.B. "13.07.11"
        /// </summory>
        public string ZuDatum
        {
            set { sG_ZuDatum = value; }
            get { return sG_ZuDatum; }
        }

        /// <summory>
        /// GA81: z.B. "EUR"
        /// </summory>
        public string WaehrungKuerzel
        {
            set { sG_WaehrungKuerzel = value; }
            get { return sG_WaehrungKuerzel; }
        }

        /// <summory>
        /// Toolbox- Version
        /// </summory>
        public string ToolboxVersion
        {
            set { sG_ToolboxVersion = value; }
            get { return sG_ToolboxVersion; }
        }

        /// <summory>
        /// Erstellungsdatum der Datei
        /// </summory>
        public string Date
        {
            set { sG_Date = value; }
            get { return sG_Date; }
        }

        /// <summory>
        /// Erstellungszeit der Datei
        /// </summory>
        public string Time
        {
            set { sG_Time = value; }
            get { return sG_Time; }
        }

        /// <summory>
        /// Zeitpunkt der Kalkulation des AN
        /// </summory>
        public string LblTime
        {
            set { sG_LblTime = value; }
            get { return sG_LblTime; }
        }

        

        
        /// <summory>
        /// Dateilaenge 
        /// </summory>
        public long Dateilaenge
        {
            set { nG_Dateilaenge = value; }
            get { return nG_Dateilaenge; }
        }

        /// <summory>
        /// alle Parameter werden zurückgesetzt 
        /// </summory>
        public void Init()
        {
            Table = "info";
            Ordnung = "";
            Bezeichnung = "";
            Waehrung = "";
            Kennung = "";
            sG_Projektname = "";
            sG_KurzLang = "";
            sG_MitPreise = "";
            sG_Version = "";
            sG_LVDatum = "";
            sG_AngDatum = "";
            sG_ZuDatum = "";
            sG_WaehrungKuerzel = "";
            sG_ToolboxVersion = "";
          
            nG_Dateilaenge = 0;
            // Numbering starts at 1, so the first BoQLevel breakdown writes "1" for each of its
            // units.
            nG_Ebenen = 1;
            sG_Error = "";
            nG_BoQLevel = 0;
            LblTime = "";
            sG_Date = "";
            sG_Time = "";
            KennungBez = "";
            sG_ProgName = "";
            sG_FileType = "";
            sG_Date = "";
            sG_LblTime = "";
        }

        /// <summory>
        /// setzt die BoQBkdn Informationen in die Ordnungszahl
        /// </summory>
        /// <param name="clP_Object">
        /// GAEB - Struktur die auf den Disk liegt
        /// </param>
        public bool LvsOrdnung(GX_BoQBkdn clP_Object)
        {
            // Because stcInfo is a struct, the appends and counter changes land only in the
            // instance the method is called on. Calling it on a copy, such as one returned by a
            // property, leaves the caller's value unchanged.
            bool b;
            b = true;
            try
            {
                // When the breakdown has no Length, nothing is appended, no counter moves, and the
                // method still returns true.
                if (!clP_Object.Length_isEmpty())
                {
                    // The level text is taken once before the loop, so every unit of one breakdown
                    // gets the same number. From level 10 on it has two characters, so a BoQLevel
                    // of Length 2 at level 10 appends "1010".
                    string sLevel = nG_Ebenen.ToString();

                    // One character, or the level text, is appended per unit of Length, since Type
                    // is the same on every pass. Example after Init: a BoQLevel with Length 2
                    // gives "11", a second BoQLevel with Length 2 gives "1122", and an Item with
                    // Length 4 gives "1122PPPP". That leaves nG_Ebenen at 4 and nG_BoQLevel at 4.
                    for (uint us = 1; us <= clP_Object.Length; us++)
                    {
                        // A Type other than these four appends nothing, but it still advances
                        // nG_Ebenen below, because only Lot is excluded there.
                        if (clP_Object.Type == "Lot") Ordnung += "L";
                        else if (clP_Object.Type == "Item") Ordnung += "P";
                        else if (clP_Object.Type == "Index") Ordnung += "I";
                        else if (clP_Object.Type == "BoQLevel")
                        {
                            nG_BoQLevel = nG_BoQLevel + 1;
                            Ordnung += sLevel;
                        }
                    }
                    // Lots do not advance the level number, as in stcLvs.
                    if (clP_Object.Type != "Lot") nG_Ebenen = nG_Ebenen + 1;
                }

            }
            catch (Exception e)
            {
                // Ordnung may already hold some of this breakdown's units when the exception
                // arrives. The message is kept in Error and passed to
                // CGlobal.clLog.WriteException, and false is returned instead of rethrowing.
                Error = "LvsOrdnung: " + e.Message;
                CGlobal.clLog.WriteException("LvsOrdnung",e,Error);
                b = false;
            }

            return b;
        }

   

        

    }
}

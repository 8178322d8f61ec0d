using System;
using GaebToolBoxV330;

namespace JalnoNix
{
    /// <summary>
    /// Speicher für Daten einer Lpo
    /// </summary>
    public struct stcLpo
    {
        private string sG_Table;
        private string sG_Ordnung;
        private string sG_KText1;
        private string sG_KText2;
        private string sG_KText3;
        private string sG_KText4;
        private string sG_KText5;
        private string sG_KText6;
        private string sG_KText7;
        private string sG_KText8;
        private string sG_KText9;
        private string sG_KText10;
        private string sG_Einheit;
        private string sG_Langtext;
        private string sG_Stlb;
        private string sG_Art;
        private string sG_Lngtxtknz;
        private int nG_LangtextLen;
        private int nG_TitNummer;
        private int nG_LpoNummer;
        private uint nG_UPos;
        /// <summary>
        /// Both numbers are reset to 0 by InitUPos. The property comments say they must not be
        /// written otherwise.
        /// </summary>
        private uint nG_AltGrpNr;      // unsichtbare Gruppierungsnummer 
        private uint nG_AltLfd;        // unsichtbare, fortlaufende Nummer 
        private double dG_Menge;
        private double dG_Preis;
        private double dG_GPreis;
        private double dG_VStd;
        private double dG_MatKst, dG_GerKst, dG_Fre1Kst, dG_Fre2Kst, dG_Fre3Kst, dG_SonstKst, dG_LohnKst, dG_FreKst;
        private double dG_MinPreis;
        private double dG_MaxPreis;
        private double dG_MitPreis;
        /// <summary>
        /// Index of the next KText slot to fill, from 1 to 10. InitUPos resets it to 1, so the
        /// KText setter always starts at KText1.
        /// </summary>
        private int nG_KTextZaehler;
        private int nG_KstAnz;
        
        // GAEB - Buffer "pe_lpo"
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
        /// KText1
        /// </summory>
        public string KText1
        {
            set { sG_KText1 = value; }
            get { return sG_KText1; }
        }

        /// <summory>
        /// KText2
        /// </summory>
        public string KText2
        {
            set { sG_KText2 = value; }
            get { return sG_KText2; }
        }

        /// <summory>
        /// KText3
        /// </summory>
        public string KText3
        {
            set { sG_KText3 = value; }
            get { return sG_KText3; }
        }

        /// <summory>
        /// KText4
        /// </summory>
        public string KText4
        {
            set { sG_KText4 = value; }
            get { return sG_KText4; }
        }

        /// <summory>
        /// KText5
        /// </summory>
        public string KText5
        {
            set { sG_KText5 = value; }
            get { return sG_KText5; }
        }

        /// <summory>
        /// KText6 wird nicht mehr aktiv genutzt
        /// </summory>
        public string KText6
        {
            set { sG_KText6 = value; }
            get { return sG_KText6; }
        }

        /// <summory>
        /// KText7 wird nicht mehr aktiv genutzt
        /// </summory>
        public string KText7
        {
            set { sG_KText7 = value; }
            get { return sG_KText7; }
        }

        /// <summory>
        /// KText8 wird nicht mehr aktiv genutzt
        /// </summory>
        public string KText8
        {
            set { sG_KText8 = value; }
            get { return sG_KText8; }
        }

        /// <summory>
        /// KText9 wird nicht mehr aktiv genutzt
        /// </summory>
        public string KText9
        {
            set { sG_KText9 = value; }
            get { return sG_KText9; }
        }

        /// <summory>
        /// KText10 wird nicht mehr aktiv genutzt
        /// </summory>
        public string KText10
        {
            set { sG_KText10 = value; }
            get { return sG_KText10; }
        }

        /// <summory>
        /// Position als lange Version mit Text 
        /// </summory>
        public string Lngtxtknz
        {
            set { sG_Lngtxtknz = value; }
            get { return sG_Lngtxtknz; }
        }

        /// <summory>
        /// Lang - Text 
        /// </summory>
        public string Langtext
        {
            set
            {
                sG_Langtext = value;
                nG_LangtextLen = value.Length;
            }
            get { return sG_Langtext; }
        }

        /// <summory>
        /// Stlb
        /// </summory>
        public string Stlb
        {
            set { sG_Stlb = value; }
            get { return sG_Stlb; }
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
        /// LpoNummer -  position bzw. item 
        /// </summory>
        public int LpoNummer
        {
            set { nG_LpoNummer = value; }
            get { return nG_LpoNummer; }
        }

        /// <summory>
        /// Altgrppnr - ACHTUNG - Feld nicht BESCHREIBEN
        /// </summory>
        public uint AltGrpNr
        {
            // Marked in its summary as a field that must not be written, yet the setter is public.
            set { nG_AltGrpNr = value; }
            get { return nG_AltGrpNr; }
        }

        /// <summory>
        /// Altlfd - ACHTUNG - Feld nicht BESCHREIBEN
        /// </summory>
        public uint AltLfd
        {
            set { nG_AltLfd = value; }
            get { return nG_AltLfd; }
        }

        /// <summory>
        /// Einheit
        /// </summory>
        public string Einheit
        {
            set { sG_Einheit = value; }
            get { return sG_Einheit; }
        }

        /// <summory>
        /// Menge
        /// </summory>
        public double Menge
        {
            set { dG_Menge = value; }
            get { return dG_Menge; }
        }

        /// <summory>
        /// Preis
        /// </summory>
        public double Preis
        {
            set { dG_Preis = value; }
            get { return dG_Preis; }
        }

        /// <summory>
        /// minimaler Mitpreis
        /// </summory>
        public double MinPreis
        {
            set { dG_MinPreis = value; }
            get { return dG_MinPreis; }
        }

        /// <summory>
        /// maximaler Mitpreis
        /// </summory>
        public double MaxPreis
        {
            set { dG_MaxPreis = value; }
            get { return dG_MaxPreis; }
        }

        /// <summory>
        /// Mitpreis
        /// </summory>
        public double MitPreis
        {
            set { dG_MitPreis = value; }
            get { return dG_MitPreis; }
        }
        

        /// <summory>
        /// GesPreis
        /// </summory>
        public double GPreis
        {
            set { dG_GPreis = value; }
            get { return dG_GPreis; }
        }

        /// <summory>
        /// LangtextLen
        /// </summory>
        public int LangtextLen
        {
            set { nG_LangtextLen = value; }
            get { return nG_LangtextLen; }
        }
        
        /// <summory>
        /// UPos
        /// </summory>
        public uint UPos
            {
                set { nG_UPos = value; }
                get { return nG_UPos; }
            }


            /// <summory>
            /// Wert der gGAEB Eigenschaft Infield0 -> Art im GaebView
            /// </summory>
            public string Art
            {
                set { sG_Art = value; }
                get { return sG_Art; }
         }

            /// <summory>
            /// Wert der gGAEB Eigenschaft Infield0 -> Art im GaebView
            /// </summory>
            public string SetArt
            {
                // Appends to Art instead of replacing it. Setting "A" and then "B" yields "AB".
                // Assign Art = "" first to start over.
                set { sG_Art += value; }
                get { return sG_Art; }
            }

             /// <summory>
            /// Wert der gGAEB Eigenschaft VE -> VSt im GaebView
            /// </summory>
            public double VStd
            {
                    set { dG_VStd = value; }
                    get { return dG_VStd; }
            }

              /// <summory>
              /// Anzahl der vorhandenen Kst - Werte ab Kst1, KstAnz = 4 => Kst1..4
              /// </summory>
              public int KstAnz
              {
                    set { nG_KstAnz = value; }
                    get { return nG_KstAnz; }
              }

          
             /// <summary>
             /// Holds a cost share of the position. How many shares are present is given by KstAnz.
             /// </summary>
             public double MatKst
            {
                set { dG_MatKst = value; }
                get { return dG_MatKst; }
            }

            public double GerKst
            {
                set { dG_GerKst = value; }
                get { return dG_GerKst; }
            }

            public double Fre1Kst
            {
                set { dG_Fre1Kst = value; }
                get { return dG_Fre1Kst; }
            }

            public double Fre2Kst
            {
                set { dG_Fre2Kst = value; }
                get { return dG_Fre2Kst; }
            }

            public double Fre3Kst
            {
                set { dG_Fre3Kst = value; }
                get { return dG_Fre3Kst; }
            }

            public double SonstKst
            {
                set { dG_SonstKst = value; }
                get { return dG_SonstKst; }
            }

              public double LohnKst
              {
                  set { dG_LohnKst = value; }
                  get { return dG_LohnKst; }
              }

        public double FreKst
        {
            set { dG_FreKst = value; }
            get { return dG_FreKst; }
        }

            /// <summory>
            /// setzt nur die Komponenten der Position neu die zu den Eigenschaften der Position gehören 
            /// </summory>
            public void InitUPos()
            {
                Table = "pe_lpo";
                KText1 = "";
                KText2 = "";
                KText3 = "";
                KText4 = "";
                KText5 = "";
                KText6 = "";
                KText7 = "";
                KText8 = "";
                KText9 = "";
                KText10 = "";
                Langtext = "";
                Stlb = "";
                LangtextLen = 0;
                // Must be reset here, otherwise a new position would inherit the title group and
                // position number of the previous one.
                TitNummer = 0;              // sehr wichtig !  
                LpoNummer = 0;              // sehr wichtig !  
                UPos = 0;
                Einheit = "";
                Menge = 0.0;
                Preis = 0.0;
                MinPreis = 0.0;
                MaxPreis = 0.0;
                MitPreis = 0.0;
                GPreis = 0.0;
                AltGrpNr = 0;
                AltLfd = 0;
                // Restarts short-text filling at KText1. Without this, the next KText assignment
                // would continue after the last slot used.
                nG_KTextZaehler = 1;
                Art = "";

                VStd = 0.0;
                KstAnz = 0;
                MatKst = 0.0;
                GerKst = 0.0;
                Fre1Kst = 0.0;
                Fre2Kst = 0.0;
                Fre3Kst = 0.0;
                SonstKst= 0.0;
                LohnKst = 0.0;
                FreKst = 0.0;
                Lngtxtknz = "";
            }

        /// <summory>
            /// alle Parameter werden zurückgesetzt 
            /// </summory>
            public void Init()
            {
                // The order does not matter. Ordnung is the only field InitUPos leaves unchanged.
                InitUPos();
                Ordnung = "";
            }


        /// <summory>
        /// Setzt in den Langtext der Position                      => sG_KTextx
        /// </summory>
        public string KText
        {
            // Splits the value at CRLF, drops empty lines, and cuts each line into 40-character
            // pieces. The pieces go into KText1 to KText10 in order. A 90-character line fills
            // three slots with 40, 40 and 10 characters. Text beyond the tenth slot is dropped.
            set
            {
                /*
                 * Die notwendige Formatierung wird von der GAEB- Toolbox vorgenommen
                 * Das Drittel der einführenden Formatierung legt der AN im GA81 fest
                 * das 2. Drittel, der Langtext, wird vom AW in die Datenbank wegtransportiert
                 * und das 3. Drittel, das Ende, was meistens ein \r\n oder ein \n ist, wird von der
                 * GAEB - Toolbox an jeden Langtext rangehängt
                 */ 
                foreach (/*Einleitung*/ string single in value.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                 
                    /*Langtext*/
                    string[] tok = new string[10];      
                    // A fresh array is used for every line, so the first null entry marks where
                    // that line's pieces end.
                    SplitKText(single, ref tok);

                    foreach(string sToken in tok)        
                    {    
                        if (sToken != null)
                        {
                            switch (nG_KTextZaehler)
                            {
                                case 1: KText1 = sToken; break;
                                case 2: KText2 = sToken; break;
                                case 3: KText3 = sToken; break;
                                case 4: KText4 = sToken; break;
                                case 5: KText5 = sToken; break;
                                case 6: KText6 = sToken; break;
                                case 7: KText7 = sToken; break;
                                case 8: KText8 = sToken; break;
                                case 9: KText9 = sToken; break;
                                case 10: KText10 = sToken; break;
                            }
                            nG_KTextZaehler++;
                            // The break only leaves the inner loop. Later lines still run through
                            // it, but hit no switch case because the counter is above 10, and so
                            // are discarded.
                            if (nG_KTextZaehler > 10) break;  // nota-bene for String[10]
                        }
                        else break;                           // nota-bene (tok[/*Zeilennummer*/] == null)
                    }
                } 
                /*Endtext ist hier nicht mehr vorhanden, wird nämlich gar nicht angefasst, VORSICHT !!!*/
            }
        }

        /// <summory>
        /// splittet den Parameter auf 10 Parameter auf je 40 Zeichen
        /// </summory>
        /// <param name="sP_Text">
        /// Text, welcher geteilt werden soll
        /// </param>
        /// <param name="sP_Token">
        /// Array, in welchem der Text geteilt werden soll
        /// </param>
        private int SplitKText(string sP_Text,ref string[] sP_Token)
        {
            try
            {
            // A line of exactly 40 characters or fewer goes whole into slot 0.
            if (sP_Text.Length > 40)
            {
                int intern = 0;
                int extrn = 0;
                while (intern < sP_Text.Length)     
                {
                    int nextLen = sP_Text.Length - intern;
                    int actWrite = 40;              // Fenster wird gesetzt
                    if (nextLen <= 40) actWrite = nextLen;

                    sP_Token[extrn++] = sP_Text.Substring(intern, actWrite);
                    intern += actWrite;
                    // Stops after 10 pieces, at most 400 characters, so the index never passes the
                    // end of the 10-element array.
                    if (extrn > 9) break;          // nur 10 KText in der Lpo
                }
            }

            else sP_Token[0] = sP_Text;
            }
            catch (Exception)
            {}
            return sP_Token.Length;
        }

        /// <summary>
        /// Rejoins Ordnung with "." after splitting at '.', ';' and '*'. Blank parts become ". "
        /// except at the start. For example, " 01;02 * 3" becomes "01.02.3", and "01..02" becomes
        /// "01. .02".
        /// </summary>
        public string GetOrdnung
        {
            get 
            {
                string sLoc = "";

                if (Ordnung != "")
                {
                    string[] sTok = Ordnung.Split(new char[] { '.', ';', '*' });

                    foreach (string s in sTok)
                    {
                        // Trim() also removes tabs and other whitespace, not only blanks.
                        string trm = s.Trim(); // remove only blanks
                        if (trm != "")
                        {
                            sLoc = sLoc + (sLoc != "" ? "." : "") + trm;
                        }
                        else sLoc += (sLoc != "" ? ". " : "");
                    }
                }
                  
                return sLoc;
            }
            
        }
    }
}

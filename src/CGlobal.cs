/*
 * Holds program-wide state and helpers: the shared log, the last error code, and the table that
 * links cost types to component kinds and pe_lpo column names. Init must run first: it creates the
 * log, records ERR_PRODDIR if the log reports an error, and fills that table, which FindKst then
 * searches. Several helpers read the global options in COptionen, the phase and the format, to
 * decide on prices, address length, table names and toolbox format switches. Several helpers
 * swallow exceptions and return an empty or zero value instead.
 */
using System;
using System.Collections.Generic;

namespace JalnoNix
{
    public static class CGlobal
    {
                #region Error

        /// <summary>
        /// Codes stored through the Error property; ERR_NONE means no error.
        /// </summary>
        public const int ERR_NONE = 0;
        public const int ERR_GAEB = 101;
        public const int ERR_INIT = 102;
        public const int ERR_NOPID = 103;
        public const int ERR_DSN = 104;
        public const int ERR_LOAD = 105;
        public const int ERR_DLLLOAD = 106;
        public const int ERR_START = 107;
        public const int ERR_NOTFOUND = 108;
        public const int ERR_NODELETE = 109;
        public const int ERR_EXCEPTION = 110;
        public const int ERR_GAEB_ERROR = 111;
        public const int ERR_PRODDIR = 112;
        public const int ERR_GAEBART = 113;
        public const int ERR_GAEB_WARNING = 114;
        public const int ERR_GAEB_ASSEMBLY = 115;
        public const int ERR_GAEB_NOGAEBCONTENT = 116;
        /// <summary>
        /// RTF put in place of a text the import could not read; it shows a German warning in color
        /// 1 of its table (red) and points to the log file.
        /// </summary>
        public const string ERR_RTFLOAD = "{\\rtf1\\ansi {\\fonttbl{\\f0\\fswiss Arial;}}{\\colortbl;\\red255\\green0\\blue0;\\red0\\green0\\blue255;}\\cf1\\par\\pard\\plain ACHTUNG (Import - Fehler)\\line Die GAEB Datei beinhaltet an dieser Stelle einen RTF Text, der nicht eingelesen werden konnte.\\line N\\'e4here Informationen enth\\'e4lt die Protokolldatei.\\par\\pard\\plain}";
        /// <summary>
        /// RTF template for a "Position" line, with {0} and {1} marking where the values go.
        /// </summary>
        public const string FMT_RTFPOS = "{\\rtf1\\ansi {\\fonttbl{\\f0\\fswiss Arial;}}{\\colortbl;\\red255\\green255\\blue255;\\red0\\green0\\blue255;}\\cf1\\par\\pard\\plain Position {0}{1}\\par\\pard\\plain}";
        #endregion Error

        #region constant for GAEB-DA version 90 record type
        /// <summary>
        /// Names of GAEB 90 phase codes; GetKennungBez returns them for the code strings 80 to 89
        /// and 31.
        /// </summary>
        private const string D80 = "LV-Katalog";
        private const string D81 = "Leistungsbeschreibung";
        private const string D82 = "Kostenansatz";
        private const string D83 = "Angebotsaufforderung";
        private const string D84 = "Angebotsabgabe";
        private const string D85 = "Nebenangebot";
        private const string D86 = "Auftragserteilung";
        private const string D87 = "Auftragsbestand";
        private const string D88 = "Nachtrag";
        private const string D89 = "Rechnung";
        private const string D31 = "Mengenermittlung und Aufmaß";
        #endregion constant for GAEB-DA version 90 record type

        #region System constant - should not be changed !!!
        /// <summary>
        /// Usage text listing the command-line options with their defaults, followed by the
        /// documented return values.
        /// </summary>
        public const string SYNTAX =
        "Übergabeparameter Syntax /«OPTION»[=«WERT»]\r\n" +
        "/PID=«pid»\t\tProgrammID\r\n" +
        "/DNS=«dns»\t\tName der ODBC Verbindung (Default=CRGUP)\r\n" +
        "/USER=«user»\t\tName des DB-Users (Default=PLUS)\r\n" +
        "/PWD=«pwd»\t\tPasswort des DB Benutzers (Default=PLUS)\r\n" +
        "/DB=«db»\t\t\tName der datenbank (Default = teambau)\r\n" +
        "/PROT\t\t\tmit Protokollausgaben - Fehler werden immer protokolliert (Default=aus)\r\n" +
        "/PROTDIR=«dir»\t\tVerzeichnis der Protokollausgaben (Default=aktuelles Temp-Verzeichnis)\r\n" +
        "/DO=«aktion»\t\tVerarbeitung\r\n" +
        "\t\t\t[INFO] / nur Infosatz erzeugen\r\n" +
        "\t\t\t[IMPORT] / bestehende Gaebdatei einlesen\r\n" +
        "\t\t\t[EXPORT] / Gaebdaten in Datei ausgeben (Default=Leer)\r\n" +
        "\t\t\t[INITTABLE] / Initialisierung der Tabellen\r\n" +
        "/SILENT\t\t\tkein Programmfenster anzeigen (Default=aus)\r\n" +
        "/IGERR\t\t\tFehler ignorieren (Default=aus)\r\n" +
        "/NORTFK\t\t\tRTF Konverter ausschalten (ist defaultmäßig eingeschaltet!)\r\n" +
        "/PHASE=«phase»\t\tGaeb-Format in der die Daten geschrieben werden sollen (Default=83)\r\n" +
        "/KLTEXT=«[K|L]»\t\tKurz- Langtextformat (Default=L)\r\n" +
        "/ART\t\t\tFormat in der die Datei geschrieben werden soll (Default=90)\r\n" +
        "/GAEB=«dateiname»\tName der Gaeb Datei\r\n" +
        "/KSTART=«liste, reihenfolge der kostenarten»\r\n" +
        "/INI=«Pfad und Name der INI Datei zur nativen Datenanbindung»\r\n" +
        "/HOST=«IP-Adresse oder Bios-Name des Host auf dem die Datenbank liegt»\r\n" +
        "/SBMSSERVER=«Name des SqlBase - DBMS Server»\r\n" +
        "\r\n" +
        "Rückgabewerte\r\n" +
        " 0\tkein Fehler\r\n" +
        " 1\tGAEB DATEI nicht gefunden\r\n" +
        " 2\tInitialisierung ist fehlgeschlagen\r\n" +
        " 3\tkeine PID angegeben\r\n" +
        " 4\tDSN existiert nicht\r\n" +
        " 5\tLaden fehlgeschlagen\r\n" +
        " 6\tDll konnte nicht geladen werden\r\n" +
        " 7\tStarten fehlgeschlagen\r\n" +
        " 8\tDatei nicht gefunden\r\n" +
        " 9\tDatei konnte vor dem Export nicht gelöscht werden\r\n" +
        "10\tEs ist eine Exception aufgetreten\r\n" +
        "11\tGaeb Analyser hat Fehler gefunden\r\n" +
        "12\tProtokollverzeichnis ist fehlerhaft\r\n" +
        "13\tdie angegebene GAEB Art ist fehlerhalt (90,2000,XML)\r\n" +
        "14\tGaeb Analyser hat Warnungen gefunden";
        #endregion System constant - should not be changed !!!

        /// <summary>
        /// Stays null until Init runs, so logging before Init fails.
        /// </summary>
        public static CLog clLog = null;

        private static int nG_Error = 0;
        /// <summary>
        /// Filled by InitDictionary. Each call appends all eight entries again, so a second call
        /// leaves duplicates, and FindKst then returns the first match.
        /// </summary>
        public static List<MeldadorKst> listMeldadorKst = new List<MeldadorKst>();

        /// <summary>
        /// Creates the log and fills the cost table. Returns false with Error set to ERR_PRODDIR
        /// when the new log reports an error text, but the table is filled in either case.
        /// </summary>
        public static bool Init()
        {
            bool bL_Return = true;

            clLog = new CLog();

            if (clLog.Error != "")
            {
                Error = CGlobal.ERR_PRODDIR;
                bL_Return = false;
            }

            InitDictionary();

            return bL_Return;
        }

        public static void InitDictionary()
        {
            // Four cost types map to their own component kind. The three Fremdkst types and their
            // sum all map to Unknown, so a lookup by kind alone cannot tell them apart; only their
            // pe_lpo columns differ.
            listMeldadorKst.Add(new MeldadorKst(CMeldadorEnum.KstArt.Lohnkst, CGaebTypes.UpCompType.Wages, "r_lpo_lohnkst"));
            listMeldadorKst.Add(new MeldadorKst(CMeldadorEnum.KstArt.Matkst, CGaebTypes.UpCompType.Materials, "r_lpo_matkst"));
            listMeldadorKst.Add(new MeldadorKst(CMeldadorEnum.KstArt.Maschkst, CGaebTypes.UpCompType.Plant, "r_lpo_gerkst"));
            listMeldadorKst.Add(new MeldadorKst(CMeldadorEnum.KstArt.Sonstkst, CGaebTypes.UpCompType.Miscellaneous, "r_lpo_sonstkst"));
            listMeldadorKst.Add(new MeldadorKst(CMeldadorEnum.KstArt.Fremdkst1, CGaebTypes.UpCompType.Unknown, "r_lpo_fre1kst"));
            listMeldadorKst.Add(new MeldadorKst(CMeldadorEnum.KstArt.Fremdkst2, CGaebTypes.UpCompType.Unknown, "r_lpo_fre2kst"));
            listMeldadorKst.Add(new MeldadorKst(CMeldadorEnum.KstArt.Fremdkst3, CGaebTypes.UpCompType.Unknown, "r_lpo_fre3kst"));
            listMeldadorKst.Add(new MeldadorKst(CMeldadorEnum.KstArt.FremdkstSum, CGaebTypes.UpCompType.Unknown, "r_lpo_frekst"));
        }

        
        public static int Error
        {
            get { return nG_Error; }
            set { nG_Error = value; }
        }

        /// <summary>
        /// Returns the first directory in PATH that holds a file with the given name. It returns an
        /// empty string if no directory does, or if PATH is unset (Split on null throws, and the
        /// catch swallows it).
        /// </summary>
        public static string SearchFile(string sP_File)
        {
            string sL_Path = "";

            try
            {
                string sL_Env = Environment.GetEnvironmentVariable("path");
                foreach (string sL_EnvPath in sL_Env.Split(';'))
                {
                    // Example: the entry C:\Tools and the name x.dll give C:\Tools\x.dll; on a
                    // match the directory is returned, not the full file path.
                    string sL_File = sL_EnvPath + "\\" + sP_File;
                    if (System.IO.File.Exists(sL_File))
                    {
                        sL_Path = sL_EnvPath;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                //Ignore
            }

            return sL_Path;
        }

        /// <summary>
        /// Maps a phase code to its name; any other code, null included, gives an empty string.
        /// </summary>
        public static string GetKennungBez(string sP_Kennung)
        {
            string sL_Return = "";
            switch (sP_Kennung)
            {
                case "80":
                    sL_Return = CGlobal.D80;
                    break;
                case "81":
                    sL_Return = CGlobal.D81;
                    break;
                case "82":
                    sL_Return = CGlobal.D82;
                    break;
                case "83":
                    sL_Return = CGlobal.D83;
                    break;
                case "84":
                    sL_Return = CGlobal.D84;
                    break;
                case "85":
                    sL_Return = CGlobal.D85;
                    break;
                case "86":
                    sL_Return = CGlobal.D86;
                    break;
                case "87":
                    sL_Return = CGlobal.D87;
                    break;
                case "88":
                    sL_Return = CGlobal.D88;
                    break;
                case "89":
                    sL_Return = CGlobal.D89;
                    break;
                case "31":
                    sL_Return = CGlobal.D31;
                    break;
            }
            return sL_Return;
        }

        /// <summary>
        /// Reads the global phase: true for 80, 81, 82, 84, 85 and 86; false for 83 and for any
        /// other value, such as 31 or 87 to 89.
        /// </summary>
        public static bool MitPreise()
        {
            bool bL_Return = false;
            switch (COptionen.stcG_Optionen.sPhase)
            {
                case "80":
                    bL_Return = true;
                    break;
                case "81":
                    bL_Return = true;
                    break;
                case "82":
                    bL_Return = true;
                    break;
                case "83":
                    bL_Return = false;
                    break;
                case "84":
                    bL_Return = true;
                    break;
                case "85":
                    bL_Return = true;
                    break;
                case "86":
                    bL_Return = true;
                    break;
            }
            return bL_Return;
        }

        /// <summary>
        /// Address line length for the chosen format: 60 for "90", 40 for "2000" and "XML3.0" to
        /// "XML3.3", and 0 for any other value.
        /// </summary>
        public static int AdressLength
        {
            get
            {
                int nL_Return = 0;
                switch (COptionen.stcG_Optionen.sArt)
                {
                    case "90":
                        nL_Return = 60;
                        break;
                    case "2000":
                        nL_Return = 40;
                        break;
                    // A bare XML value also gives 40.
                    case "XML":
                    case "XML3.0":
                    case "XML3.1":
                    case "XML3.2":
                    case "XML3.3":
                        nL_Return = 40;
                        break;
                }
                return nL_Return;
            }
        }

        /// <summary>
        /// Table names for the current phase: pe_psp for 84, both tables joined by a comma for 85,
        /// otherwise pe_lpo.
        /// </summary>
        public static string PspLpo
        {
            get
            {
                string sL_Return = "pe_lpo";
                switch (COptionen.stcG_Optionen.sPhase)
                {
                    case "84":
                        sL_Return = "pe_psp";
                        break;
                    case "85":
                        sL_Return = "pe_psp, pe_lpo";
                        break;
                }
                return sL_Return;
            }
        }

        public static string Fkt_CheckLvsOrdnung(string sP_LvsOrdnung)
        {
            string sL_Return = "";

            try
            {
                if (!sP_LvsOrdnung.Contains("."))
                {
                    char[] arrChrOrdnung = sP_LvsOrdnung.ToCharArray();
                    char chrPrior = '\0';
                    foreach (char c in arrChrOrdnung)
                    {
                        // chrPrior starts as the zero char, so the first character never gets a
                        // leading dot.
                        if (c == chrPrior || chrPrior == 0)
                        {
                            sL_Return += c.ToString();
                        }
                        else
                        {
                            if (c == 'I')
                                sL_Return += c.ToString();
                            else
                                sL_Return += "." + c.ToString();
                        }

                        chrPrior = c;
                    }
                }
                else
                    sL_Return = sP_LvsOrdnung;
            }
            catch (Exception)
            {
                //Ignore
            }

            return sL_Return;
        }

        /// <summary>
        /// Turns a dotted mask into a pattern of digit-or-blank fields, one per title level; the
        /// item level ('P') is left out, since Fkt_X31InsertTitel matches the title with it.
        /// Example: "TT.PPPPI" gives "[0-9 ]{1,2}", with bP_Index true and nP_IndexLength 1.
        /// </summary>
        public static string FktGetRegExLvsOrdnung(string sP_LvsOrdnung, ref bool bP_Index, ref int nP_IndexLength)
        {
            string sL_Return = "";
            // Double braces are literal braces in string.Format, so a length of 2 gives [0-9
            // ]{1,2}.
            string sL_RegEx = "[0-9 ]{{1,{0}}}";
            string sL_RegExIndex = "";

            bP_Index = false;

            // A null mask throws here, because this method has no catch.
            string[] arrOrdung = sP_LvsOrdnung.Split('.');
            foreach (string sOrdnung in arrOrdung)
            {
                string sValue = sOrdnung;

                if (sOrdnung.Contains("I"))
                {
                    bP_Index = true;
                    sValue = sOrdnung.Replace("I", "");
                    nP_IndexLength = sOrdnung.Length - sValue.Length;
                    sL_RegExIndex = string.Format(sL_RegEx, nP_IndexLength);
                }
                if (sValue.Length > 0)
                {
                    // Any segment that still holds a P, such as PPPP or a mixed TP, adds nothing;
                    // each remaining segment adds one field, and fields are joined by dots.
                    if (!sValue.Contains("I") && !sValue.Contains("P"))
                        sL_Return += ((sL_Return.Length > 0) ? "." : "") + string.Format(sL_RegEx, sValue.Length);
                }
            }

            return sL_Return;
        }

        /// <summary>
        /// Sets the toolbox options. For reading, GAEB 90, 2000 and XML 3.0 to 3.3 are all enabled.
        /// For writing, 90, 2000, XML 3.0 and 3.1 are switched off, then the one format named by
        /// the global Art option is switched on. Exceptions from the toolbox are swallowed.
        /// </summary>
        public static void Fkt_InitGaebFormat(GaebToolBoxV330.GX_GAEB clP_GaebToolBox, bool bP_Read)
        {
            try
            {
                // These three options are set in both read and write mode.
                clP_GaebToolBox.gSetOptions("loadMessageFile");
                clP_GaebToolBox.gSetOptions("xmlPrettyPrintOn");
                clP_GaebToolBox.gSetOptions("xmlNotUseUnknownObjects");

                if (bP_Read)
                {
                    clP_GaebToolBox.gSetOptions("enableGaeb90");
                    clP_GaebToolBox.gSetOptions("enableGaeb2000");
                    clP_GaebToolBox.gSetOptions("SaveGaeb2000RtfTexte");
                    clP_GaebToolBox.gSetOptions("SaveGaeb2000OZ");
                    clP_GaebToolBox.gSetOptions("enableGaebXml30");
                    clP_GaebToolBox.gSetOptions("enableGaebXml31");
                    clP_GaebToolBox.gSetOptions("enableGaebXml32");
                    clP_GaebToolBox.gSetOptions("enableGaebXml33");
                }
                else
                {
                    clP_GaebToolBox.gSetOptions("disableGaeb2000");
                    clP_GaebToolBox.gSetOptions("disableGaeb90");
                    clP_GaebToolBox.gSetOptions("disableGaebXml30");
                    clP_GaebToolBox.gSetOptions("disableGaebXml31");

                    // A bare XML or any other Art value matches no branch, so no format is
                    // switched on here.
                    if (COptionen.stcG_Optionen.sArt == "90")
                    {
                        clP_GaebToolBox.gSetOptions("enableGaeb90");
                    }
                    else if (COptionen.stcG_Optionen.sArt == "2000")
                    {
                        clP_GaebToolBox.gSetOptions("enableGaeb2000");
                        clP_GaebToolBox.gSetOptions("SaveGaeb2000RtfTexte");
                        clP_GaebToolBox.gSetOptions("SaveGaeb2000OZ");
                    }
                    else if (COptionen.stcG_Optionen.sArt == "XML3.0")
                    {
                        clP_GaebToolBox.gSetOptions("enableGaebXml30");
                    }
                    else if (COptionen.stcG_Optionen.sArt == "XML3.1")
                    {
                        clP_GaebToolBox.gSetOptions("enableGaebXml31");
                    }
                    else if (COptionen.stcG_Optionen.sArt == "XML3.2")
                    {
                        clP_GaebToolBox.gSetOptions("enableGaebXml32");
                    }
                    else if (COptionen.stcG_Optionen.sArt == "XML3.3")
                    {
                        clP_GaebToolBox.gSetOptions("enableGaebXml33");
                    }
                }
            }
            catch (Exception)
            {
                //Ignore
            }
        }

        /// <summary>
        /// Longer text is cut to nP_Length characters. Example: 10 characters with length 5 give
        /// 5. A null text comes back as null.
        /// </summary>
        public static string Fkt_CutString(string sP_Text, int nP_Length)
        {
            string sL_Return = sP_Text;
            try
            {
                // A negative length makes Substring throw; the catch then returns the text uncut.
                if (sL_Return.Length > nP_Length)
                    sL_Return = sP_Text.Substring(0, nP_Length);
            }
            catch (Exception)
            {
                //Ignore
            }

            return sL_Return;
        }

        /// <summary>
        /// Formats with the current culture. An invalid pattern makes ToString throw, and the
        /// result is then an empty string.
        /// </summary>
        public static string Fkt_FmtString(DateTime dtP_Date, string sP_Format)
        {
            string sL_Return = "";
            try
            {
                sL_Return = dtP_Date.ToString(sP_Format);
            }
            catch (Exception)
            {
                //Ignore
            }

            return sL_Return;
        }

        /// <summary>
        /// Parses with the current culture and rounds; unparsable or null text gives 0. Example:
        /// 2.456 with 2 digits gives 2.46 where the culture uses a dot for decimals.
        /// </summary>
        public static double Fkt_FmtString(string sP_Value, int nP_Nachkomma)
        {
            double nL_Return = 0;
            try
            {
                double.TryParse(sP_Value, out nL_Return);
                // Math.Round rounds midpoints to even by default, so 2.5 with 0 digits gives 2. A
                // digit count outside 0 to 15 throws, and the caught case returns the unrounded
                // parsed value.
                nL_Return = Math.Round(nL_Return, nP_Nachkomma);
            }
            catch (Exception)
            {
                //Ignore
            }

            return nL_Return;
        }

        /// <summary>
        /// Compares the text, ignoring case, with the KstArt enum names, then returns the first
        /// table entry of that kind. Returns null when the name is unknown or Init has not filled
        /// the table.
        /// </summary>
        public static MeldadorKst FindKst(string sP_KstArtBezeichnung)
        {
            MeldadorKst meldadorKst = null;

            Array allKstArts = Enum.GetValues(typeof(CMeldadorEnum.KstArt));
            foreach (CMeldadorEnum.KstArt art in allKstArts)
            {
                if (String.Compare(sP_KstArtBezeichnung, art.ToString(), true)==0)
                {
                    foreach (MeldadorKst item in listMeldadorKst)
                    {
                        if (item.art == art)
                        {
                            meldadorKst = item;
                            break;
                        }
                    }
                }
                // Stops the outer loop once an entry has been found.
                if (meldadorKst != null)
                {
                    break;
                }
            }

            return meldadorKst;
        }
    }
}

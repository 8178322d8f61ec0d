using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;

namespace JalnoNix
{
    /// <summary>
    /// Global option store, filled once from the command line by Fkt_Optionen and read everywhere
    /// through stcG_Optionen.
    /// </summary>
    public static class COptionen
    {
        /// <summary>
        /// Struktur für Option; es geht hiermit das gesamte Handling; alle Übergabe-Werte / Packages
        /// kurz = 1 Buchstabe + '='
        /// lang = länger als 1 Buchstabe + '='
        /// </summary>
        public struct stcOptionen
        {
            public string sDsn;          //Datenquellenname
            public string sIni;
            public string sUser;         //User bei zur Anmeldung an der DB
            public string sPwd;          //Password bei Anmeldung an der DB
            /// <summary>
            /// Also the text searched for in serverpath rows of the sql.ini file when host and
            /// server are derived from it.
            /// </summary>
            public string sDb;           //DB-Name, Kürzel oder durch vorherige Übergabe = DSN einfach Name
            /// <summary>
            /// Read by the CLog constructor; when empty, the user's temp directory is used instead.
            /// </summary>
            public string sProtdir;      //Verz für die Protokolldatei
            public string sPid;           //pid bei nur Importprojekt suche
            public string sProtfile;     //Protokolldatei in Protdir
            public string sGaebfile;
            public string sDo;           //gewünschte Funktion info, import, export
            public string sPhase;        //Phase/Version des GAEB Standards
            public string sKLText;       //Kurz- oder Langtext
            public string sArt;          //welcher Standard (ONORM 90 , 2000 oder XML )
            public string sProgName;
            public string sFont;
            public string sFontSize;
            public string sHost;
            public string sDbmsServer;
            public Boolean bProt;        //soll protokolliert werden
            public Boolean bInfo;        //zusätzlich Anzeige der Groesse der großen Entitäten , wird in globale Variable gesichert
            public Boolean bSilent;      //kein Schutz abfrage , keine Infomation am Schluss
            public Boolean bIgerr;       //nur bei Import : Prüfung fehlerhafte Zeichen wird  übergangen
            public Boolean bImport;
            public Boolean bExport;
            public Boolean bInitTable;
            public Boolean bNoIntro;     //wenn wegen Pervasive Intro Anzeigen ausgewählt wird
            public Boolean bRtfk;         //Lang / Kurztext als RTF behandeln
            /// <summary>
            /// Stays null until Init runs, and "kstart" calls AddRange on it, so Init must be
            /// called before Fkt_Optionen.
            /// </summary>
            public List<string> listKstArt;
            /// <summary>
            /// allgemeine Initialisierung
            /// </summary>
            public void Init()
            {
                sDsn = "CRGUP";
                sUser = "PLUS";
                sPwd = "<DB_PASSWORD>";
                sDb = "TEAMBAU";
                sIni = "";
                sPid = "";
                sProtfile = "MyGAEB.txt";
                sGaebfile = "";
                sPhase = "83";
                sKLText = "L";
                //Protokollverzeichnis das Temp Verzeichnis des Users
                sProtdir = System.IO.Path.GetTempPath();
                sDo = "import";
                sArt = "90";
                bProt = false;
                bInfo = false;
                bImport = true;
                bExport = false;
                bInitTable = false;
                bSilent = false;
                bIgerr = false;
                bRtfk = true;
                bNoIntro = false;
                // The version is the file version of the running assembly and is empty if it
                // cannot be read.
                sProgName = "NORLELIN Software GmbH, JalnoNix V" + COptionen.GetVersion();
                listKstArt = new List<string>();
                sIni = "";
                // Sets the static flag of COptionen, so Init also resets that global state.
                bIsKstArtOption = false;
                sFont = "";
                sFontSize = "";
                sHost = "";
                sDbmsServer = "";
            }
        }
        #region private
        private static string sG_Error;
        private static int nG_ErrorId = 0;
        #endregion
        #region public
        public static COptionen.stcOptionen stcG_Optionen = new COptionen.stcOptionen();
        /// <summary>
        /// Set to true only when a kstart option supplied at least one entry.
        /// </summary>
        public static bool bIsKstArtOption = false;
        public static string Error
        {
            get { return sG_Error; }
            set { sG_Error = value; }
        }
        /// <summary>
        /// Getter, Setter von ErrorID
        /// </summary>
        public static int ErrorId
        {
            get { return nG_ErrorId; }
            set { nG_ErrorId = value; }
        }
        /// <summary>
        /// Joins the arguments with no separator; Fkt_Optionen uses string.Join for the same
        /// result.
        /// </summary>
        private static string Fkt_ConcatArrayToString(string[] sP_Args)
        {
            string sL_Argument = "";
            try
            {
                foreach (string sl_ArrayArg in sP_Args)
                {
                    sL_Argument += sl_ArrayArg;
                }
            }
            catch (System.Exception ex)
            {
                Error = ex.Message;
            }
            return sL_Argument;
        }
        /// <summary>
        /// Passwort-Angaben für die Protokollierung unkenntlich machen
        /// </summary>
        private static string Fkt_MaskPassword(string sP_Text)
        {
            if (string.IsNullOrEmpty(sP_Text))
                return sP_Text;
            return Regex.Replace(sP_Text, @"(pwd\s*=)[^/]*", "$1***", RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Übergabe der Options
        /// die gesamte Steuerung usw
        /// </summary>
        /// <param name="sP_Args"></param>
        /// <returns></returns>
        public static bool Fkt_Optionen(string[] sP_Args)
        {
            bool blL_return = true;
            string sl_LogDir = "";
            string sl_LogFiledir = "";
            // The logger is built before parsing, so its directory and file name come from the
            // defaults or from any earlier run.
            CLog clL_Log = new CLog();
            clL_Log.WriteAlways("Fkt_Optionen Funktion", "start");
            try
            {
                // Teste alle zurückgegebenen Werte
                int n = 1;
                foreach (string argument in sP_Args)
                {
                    clL_Log.WriteAlways("Param", "Arg" + n.ToString() + ": " + Fkt_MaskPassword(argument));
                    n++;
                }
                clL_Log.WriteAlways("Fkt_Optionen vor Fkt_ConcatArrayToString ", Fkt_MaskPassword(string.Join("", sP_Args)));
                // The arguments are joined without spaces and then split on '/'. Only the '/'
                // marks where an option begins, so a value containing '/' is cut at that point.
                // Example: "/db=X" "/do=export" becomes "/db=X/do=export".
                string sl_Argument = string.Join("", sP_Args);
                clL_Log.WriteAlways("Fkt_Optionen nach Fkt_ConcatArrayToString", Fkt_MaskPassword(sl_Argument));

                foreach (string sl_NextArgument in sl_Argument.Split(new Char[] { '/' }))
                {
                    if (!string.IsNullOrEmpty(sl_NextArgument))
                    {
                        clL_Log.WriteAlways("Fkt_Optionen vor Tolower", string.Format("sL_NextArgument »{0}«", Fkt_MaskPassword(sl_NextArgument)));
                        // Prefix matching is done on the lowered copy; values read from sl_Arg are
                        // therefore lower case, while "ini", "gaeb", "progname" and "font" keep
                        // their spacing and "progname", "font" and "pwd" also keep their case.
                        string sl_Arg = sl_NextArgument.ToLower();
                        clL_Log.WriteAlways("Fkt_Optionen nach Tolower", string.Format("sL_Argument «{0}»", Fkt_MaskPassword(sl_Arg)));
                        // First match wins, so the order of these tests matters: "protdir" must
                        // come before "prot", and "db" has to exclude "dbmsserver".
                        if (sl_Arg.StartsWith("dsn"))
                        {//ODBCQuelle
                            stcG_Optionen.sDsn = Fkt_GetArgument(sl_Arg);
                            // wenn die sql.ini im aktuellen Verzeichnis steht diese löschen
                            if (File.Exists(Environment.CurrentDirectory + "\\sql.ini"))
                            {
                                File.Delete(Environment.CurrentDirectory + "\\sql.ini");
                            }
                        }
                        else if (sl_Arg.StartsWith("ini"))
                        {
                            clL_Log.WriteAlways("Fkt_Optionen", sl_Arg);
                            string sl_INI = Fkt_GetArgument(sl_Arg, false);
                            //vorhandene INI-Datei wird kopiert und im aktuellen Verzeichnis abgelegt
                            if (File.Exists(sl_INI))
                            {
                                clL_Log.WriteAlways("Fkt_Optionen", "Prüfung, gibt es bereits eine lokale Datei");
                                if (File.Exists(Environment.CurrentDirectory + "\\sql.ini"))
                                {
                                    clL_Log.WriteAlways("Fkt_Optionen", "Prüfung auf Änderung");
                                    FileInfo localFileInfo = new FileInfo(Environment.CurrentDirectory + "\\sql.ini");
                                    FileInfo netFileInfo = new FileInfo(sl_INI);
                                    // The copy is refreshed only when the last-access times
                                    // differ.
                                    if (localFileInfo.LastAccessTimeUtc != netFileInfo.LastAccessTimeUtc)
                                    {
                                        File.Copy(sl_INI, Environment.CurrentDirectory + "\\sql.ini", true);
                                    }
                                }
                                else
                                {
                                    clL_Log.WriteAlways("Fkt_Optionen", "kopiere sql.ini");
                                    File.Copy(sl_INI, Environment.CurrentDirectory + "\\sql.ini");
                                }
                                // Using an ini clears the DSN, so a later "dsn" option overrides
                                // it while an earlier one is lost.
                                stcG_Optionen.sDsn = "";
                                stcG_Optionen.sIni = sl_INI;
                                clL_Log.WriteAlways("Fkt_Optionen", "folgende SQL.INI wird verwendet " + stcG_Optionen.sIni);
                            }
                            else
                            {
                                // A missing ini file aborts the whole parse through the outer
                                // catch, with ErrorId 110.
                                throw new Exception(string.Format("Die angegebene Datei {0} wurde nicht gefunden", sl_INI));
                            }
                        }
                        else if (sl_Arg.StartsWith("user")) //User der ODBC Verbindung
                        {
                            stcG_Optionen.sUser = Fkt_GetArgument(sl_Arg);
                        }
                        else if (sl_Arg.StartsWith("pwd")) // Password der ODBC Verbindung
                        {
                            stcG_Optionen.sPwd = Fkt_GetArgument(sl_NextArgument);
                        }
                        else if (sl_Arg.StartsWith("db") && !sl_Arg.StartsWith("dbmsserver"))
                        {//Datenbankname
                            stcG_Optionen.sDb = Fkt_GetArgument(sl_Arg);
                        }
                        else if (sl_Arg.StartsWith("protdir"))
                        {// Protokollverzeichnis bei Protokollausgabe leider keine Temp Verzeichnis Bezeichnung möglich ??!!!!
                            sl_LogDir = Fkt_GetArgument(sl_Arg);
                            stcG_Optionen.sProtdir = sl_LogDir;
                        }
                        else if (sl_Arg.StartsWith("host"))
                        {//Host
                            stcG_Optionen.sHost = Fkt_GetArgument(sl_Arg);
                        }
                        else if (sl_Arg.StartsWith("dbmsserver"))
                        {//DBMS-Servername
                            stcG_Optionen.sDbmsServer = Fkt_GetArgument(sl_Arg);
                        }

                        else if (sl_Arg.StartsWith("kstart"))
                        {
                            // String: 023,025,027,029,024,043,045,047,049,050
                            string s = Fkt_GetArgument(sl_Arg);
                            // Spaces are removed and the list is split on commas; entries from
                            // repeated kstart options are added to the list, not substituted.
                            stcG_Optionen.listKstArt.AddRange(s.Replace(" ", "").Split(','));
                            bIsKstArtOption = stcG_Optionen.listKstArt.Count > 0;
                        }
                        else if (sl_Arg.StartsWith("progname"))
                        {//Programm kurzname
                            // Read from the unlowered argument so the program name keeps its case.
                            stcG_Optionen.sProgName = Fkt_GetArgument(sl_NextArgument, false);
                        }
                        else if (sl_Arg.StartsWith("art"))
                        {//Gaeb Phase/Version
                            // Compared in upper case, so "xml3.1" is accepted as "XML3.1". An
                            // unknown value only marks the result as failed; parsing continues
                            // with the remaining options.
                            stcG_Optionen.sArt = Fkt_GetArgument(sl_Arg).ToUpper();
                            if (stcG_Optionen.sArt != "90" && stcG_Optionen.sArt != "2000"
                                && stcG_Optionen.sArt != "XML3.0" && stcG_Optionen.sArt != "XML3.1" && stcG_Optionen.sArt != "XML3.2" && stcG_Optionen.sArt != "XML3.3")
                            {
                                Error = "Die Gaeb-Art ist unbekannt";
                                ErrorId = CGlobal.ERR_GAEBART;
                                blL_return = false;
                            }
                        }
                        else if (sl_Arg.StartsWith("font"))
                        {//Schriftart;Schriftgroesse
                            // Expects "name;size"; without a ';' the access to sa[1] throws and
                            // the outer catch ends the parse with ErrorId 110.
                            string s = Fkt_GetArgument(sl_NextArgument, false);
                            string[] sa = s.Split(';');
                            stcG_Optionen.sFont = sa[0];
                            stcG_Optionen.sFontSize = sa[1];
                        }
                        else if (sl_Arg.StartsWith("prot"))
                        {// bisher nix !!!!!!!!!!
                            stcG_Optionen.bProt = true;
                        }
                        else if (sl_Arg.StartsWith("do"))
                        {
                            stcG_Optionen.sDo = Fkt_GetArgument(sl_Arg);
                            // Only the four listed values set a mode flag; any other value clears
                            // all four flags.
                            stcG_Optionen.bInfo = (stcG_Optionen.sDo == "info");
                            stcG_Optionen.bImport = (stcG_Optionen.sDo == "import");
                            stcG_Optionen.bExport = (stcG_Optionen.sDo == "export");
                            stcG_Optionen.bInitTable = (stcG_Optionen.sDo == "inittable");
                        }
                        else if (sl_Arg.StartsWith("silent"))
                        {
                            stcG_Optionen.bSilent = true;   //Standardverhalten : keine Eingaben auch kein Endefeedback
                        }
                        else if (sl_Arg.StartsWith("nointro"))
                        {
                            stcG_Optionen.bNoIntro = true;  //Standardverhalten : kein Datenbank Treiber ruft Intro Fenster hervor
                        }
                        else if (sl_Arg.StartsWith("igerr"))
                        {
                            stcG_Optionen.bIgerr = true;    //bei fehlerhaft Zeichen im Text : übergehe die Zeichen wenn dieses Flag gesetzt ist einfach
                        }
                        else if (sl_Arg.StartsWith("nortfk"))
                        {
                            stcG_Optionen.bRtfk = false;    //Lang / Kurztext als RTF behandeln
                        }
                        else if (sl_Arg.StartsWith("gaeb"))
                        {
                            stcG_Optionen.sGaebfile = Fkt_GetArgument(sl_Arg, false);
                            clL_Log.WriteAlways("Fkt_Optionen", string.Format("GetPathRoot {0}", Path.GetPathRoot(stcG_Optionen.sGaebfile)));
                        }
                        else if (sl_Arg.StartsWith("pid"))
                        {
                            stcG_Optionen.sPid = Fkt_GetArgument(sl_Arg);
                        }
                        else if (sl_Arg.StartsWith("phase"))
                        {   //Gaeb Phase/Version
                            stcG_Optionen.sPhase = Fkt_GetArgument(sl_Arg);
                        }
                        else if (sl_Arg.StartsWith("kltext"))
                        {   //Kurz- oder Langtext
                            stcG_Optionen.sKLText = Fkt_GetArgument(sl_Arg);
                            stcG_Optionen.sKLText = stcG_Optionen.sKLText.ToUpper();
                        }
                    }
                    else
                        clL_Log.WriteAlways("Fkt_Optionen", "empty argument");
                }
                //Protokolldatei wird im Protokollverzeichnis abgegeben (ohne protdir im Temp-Verzeichnis)
                sl_LogFiledir = string.Format("{0}\\{1}.log", string.IsNullOrEmpty(sl_LogDir) ? Path.GetTempPath() : sl_LogDir, Path.GetFileNameWithoutExtension(clL_Log.LogFilename));
                // Copies what has been logged so far into the new file, overwriting it, before
                // logging is redirected there below.
                if (!string.IsNullOrEmpty(stcG_Optionen.sProtdir) && File.Exists(clL_Log.LogFiledir))
                {
                    using (StreamReader sr = new StreamReader(clL_Log.LogFiledir))
                    {
                        using (StreamWriter sw = new StreamWriter(sl_LogFiledir, false))
                        {
                            //zeilenweise kopieren
                            string sl_Buffer = "";
                            while ((sl_Buffer = sr.ReadLine()) != null)
                            {
                                sw.WriteLine(sl_Buffer);
                            }
                        }
                    }
                }
                // Host and DBMS server are read from the ini only when neither was given on the
                // command line.
                if (!string.IsNullOrEmpty(stcG_Optionen.sIni) && string.IsNullOrEmpty(stcG_Optionen.sHost) && string.IsNullOrEmpty(stcG_Optionen.sDbmsServer))
                {
                    Fkt_GetHostFromIni();
                }
                // From here on this logger writes to the protdir file; the closing line below
                // already goes there.
                clL_Log.LogFiledir = sl_LogFiledir;
            }
            catch (Exception ex)
            {
                blL_return = false;
                Error = ex.Message;
                ErrorId = CGlobal.ERR_EXCEPTION;
            }
            clL_Log.WriteAlways("Fkt_Optionen Funktion ", "ende");
            return blL_return;
        }
        /// <summary>
        /// lese aus eine SQL.INI Datei Host und DBMS_SERVER_NAME zum Extrhieren der interessanten Infos, die ausserhalb nicht benötigt werden
        /// </summary>
        /// <returns></returns>
        private static void Fkt_GetHostFromIni()
        {
            try
            {
                // im Normalfall belegt stDatabaseConnection
                // wenn Parameter von Aussen kommt überschreiben wir den String
                string generallyHost = "";
                string generallyServer = "";
                // Rows are split on the environment's line break only, so a file with other line
                // endings is read as a single row.
                string sl_Buffer = File.ReadAllText(stcG_Optionen.sIni);
                string[] rows = sl_Buffer.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string row in rows)
                {
                    if (row.StartsWith("serverpath", StringComparison.OrdinalIgnoreCase))
                    {
                        // The row is split on '/', '=' and ',', and at least four parts are
                        // required. The entry for the current database name wins and ends the
                        // search; a row containing '*' is kept as a fallback.
                        string[] pathConnection = row.Split(new char[] { '/', '=', ',' });
                        if (pathConnection.Length >= 4)
                        {
                            // zur Sicherheit alles in Kleinbuchstaben drehen
                            if (row.ToLower().Contains(stcG_Optionen.sDb.ToLower()))
                            {
                                stcG_Optionen.sDbmsServer = pathConnection[1];
                                stcG_Optionen.sHost = pathConnection[2];
                                break;
                            }
                            else if (row.ToLower().Contains("*"))
                            {
                                // falls im ini keine originär passende Datenbank gefunden wird dann das * nehmen
                                generallyServer = pathConnection[1];
                                generallyHost = pathConnection[2];
                            }
                        }
                    }
                }
                // wenn kein originärer Sender gefunden wurde nehme den generellen
                if (string.IsNullOrEmpty(stcG_Optionen.sHost) && string.IsNullOrEmpty(stcG_Optionen.sDbmsServer))
                {
                    stcG_Optionen.sDbmsServer = generallyServer;
                    stcG_Optionen.sHost = generallyHost;
                }
            }
            catch (Exception)
            {
                // soll hier auslaufen
            }
        }
        /// <summary>
        /// Wert hinter dem "=" liefern
        /// </summary>
        /// <param name="sP_Argument">Argument bzw Übergabe Argument</param>
        /// <returns>gelieferter Wert</returns>
        private static string Fkt_GetArgument(string sP_Argument)
        {
            return Fkt_GetArgument(sP_Argument, true);
        }
        /// <summary>
        /// Returns the text after the first '='. With trimming on, only the whole argument is
        /// trimmed before splitting; the value itself is trimmed only at its start.
        /// </summary>
        private static string Fkt_GetArgument(string sP_Argument, bool bP_Trim)
        {
            string sl_return = "";
            try
            {
                sl_return = (bP_Trim) ? sP_Argument.Trim() : sP_Argument;
                string[] sl_split = sl_return.Split('=');
                if (sl_split.Length > 0)
                {
                    // An argument without '=' makes this index throw; the caller then gets an
                    // empty value, and Error and ErrorId 110 are set without stopping the parse.
                    sl_return = sl_split[1].TrimStart();
                    sl_return.TrimEnd();
                }
            }
            catch (Exception ex)
            {
                sl_return = "";
                Error = ex.Message;
                ErrorId = CGlobal.ERR_EXCEPTION;
            }
            return sl_return;
        }

        public static bool IsRtfDocument
        {
            // RTF handling needs both the option and the RTF assembly to be present.
            get { return stcG_Optionen.bRtfk && CRtfMerge.getInstance().AssemblyAvailable; }
        }

        public static bool IsKonverterEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// File Version der ausgeführt aktuell ausgeführten Datei
        /// </summary>
        /// <returns></returns>
        public static string GetVersion()
        {
            string sL_GetVersion = "";
            try
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(executingAssembly.Location);
                sL_GetVersion = fvi.FileVersion;
            }
            catch (Exception)
            {
                // macht nix, weil eh nicht ausgewertet wird
            }

            return sL_GetVersion;
        }

        #endregion
    }
}

using System;
using System.IO;
using System.Diagnostics;

namespace JalnoNix
{
    /// <summary>
    /// Klasse zum Protokollieren der einzelnen Programm-Aktionen
    /// Die Protokolldatei wird im TEMP-Verzeichnis abgelegt
    /// </summary>
    public class CLog
    {
        /// <summary>
        /// Fixed base name; DeleteTempLog and Fkt_Optionen derive file names from it, so it is
        /// independent of the sProtfile option.
        /// </summary>
        private const string sG_Logfilename = "MyGAEB.txt";    //Protokolldatei
        /// <summary>
        /// Zum Vermeiden von Rekursionsschleifen im Fehlerfall
        /// Es gibt nur eine allgemeine Message Collection MessageCode=JalnoNix
        /// </summary>
        private static bool WriteDBExceptionActive = false;
        public enum LogMode
        {
            /// <summary>
            /// In Datenbank und Log-Datei protokollieren
            /// </summary>
            All,
            /// <summary>
            /// Nur in Log-Datei protokollieren, nicht in DB !!!
            /// </summary>
            NoDbInsert
        }

        #region private
        /// <summary>
        /// Full path of the file currently written; Init overwrites this default with the log
        /// directory plus sProtfile, and Fkt_Optionen may redirect it afterwards.
        /// </summary>
        private string sG_LogFiledir = "MyGAEB.txt";  // Verzeichnis des aktuellenLogs
        private string sG_LogDir = "";          //Basisverzeichnis der Logging Dateien
        /// <summary>
        /// Gates Write only; WriteAlways and the WriteException overloads ignore it.
        /// </summary>
        private Boolean bG_Enable = true;
        private string sG_Error = "";
        /// <summary>
        /// Text of the last row sent to the database; an identical consecutive message is not
        /// inserted a second time.
        /// </summary>
        private string sG_LastError = "";

        #endregion
        #region public
        //Konstruktoren
        public CLog()
        {
            // The options must already be filled before a CLog is created, since both the
            // directory and the file name are read from COptionen here.
            sG_LogDir = string.IsNullOrEmpty(COptionen.stcG_Optionen.sProtdir) ? Path.GetTempPath() : COptionen.stcG_Optionen.sProtdir;
            this.Init(sG_LogDir);
        }
       
        public string LogFilename
        {
            get { return sG_Logfilename; }
        }

        public string LogFiledir
        {
            get { return sG_LogFiledir; }
            set { this.sG_LogFiledir = value; }
        }
        /// <summary>
        /// verändern des basis Logging Verzeichnis im Sourcecode
        /// </summary>
        /// <param name="sP_LogDir">gewünschtes neues Verzeichnis</param>
        private void Init(string sP_LogDir)
        {
            try
            {
                if (!System.IO.Directory.Exists(sP_LogDir)) { System.IO.Directory.CreateDirectory(sP_LogDir); }
                this.sG_LogDir = sP_LogDir;
                // Built by plain concatenation, so sProtfile is expected to be a bare file name
                // without a leading separator.
                this.sG_LogFiledir = this.sG_LogDir + "\\" + COptionen.stcG_Optionen.sProtfile;
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                CGlobal.Error = CGlobal.ERR_PRODDIR;
                this.Error = "auf das Temp Verzeichnis kann nicht zugegriffen werden";
                this.bG_Enable = false;
            }
            catch (Exception)
            {
                CGlobal.Error = CGlobal.ERR_PRODDIR;
                this.Error = "Protokollverzeichnis fehlerhalt";
                this.bG_Enable = false;
            }
        }
        public string Error
        {
            get { return sG_Error; }
            set { sG_Error = value; }
        }
        /// <summary>
        /// Hiermit aktivert bzw. inaktiv Protokollierung
        /// benutzt den Konstruktor
        /// </summary>
        /// <param name="bP_Enable">true=Protokollieren aktivieren sonst nicht</param>
        public void Enable(Boolean bP_Enable)
        {
            this.bG_Enable = bP_Enable;
        }
        public void DeleteLog()
        {
            try
            {
                // Written before the delete, so this line goes into the file that is about to be
                // removed.
                WriteAlways("DeleteLog", string.Format("Suche vorhandenes Logfile {0}", this.sG_LogFiledir));
                if (File.Exists(this.sG_LogFiledir))
                {
                    File.Delete(this.sG_LogFiledir);
                    // With the file gone, this append creates a fresh log holding only this line.
                    WriteAlways("DeleteLog", string.Format("vorhandenes Logfile {0} wurde geloescht", this.sG_LogFiledir));
                }
            }
            catch (Exception ex)
            {
                WriteAlways("DeleteLog", ex.Message);
            }
        }
        public void DeleteTempLog()
        {
            try
            {
                if (File.Exists(Path.GetTempPath() + "\\\\" + sG_Logfilename))
                {
                    File.Delete(Path.GetTempPath() + "\\\\" + sG_Logfilename);
                }
            }
            catch (Exception ex)
            {
                WriteAlways("DeleteLog", ex.Message);
            }
        }
        /// <summary>
        /// Only writes while logging is enabled; a failed Init leaves it disabled.
        /// </summary>
        public void Write(string sP_Funktion, string sP_Text)
        {
            if (this.bG_Enable)
            {
                _WriteLog(sP_Funktion, sP_Text, false);
            }
        }
        /// <summary>
        /// unabhängig vom Schalter bG_Enable
        /// wird ins Logbüch geschrieben
        /// </summary>
        /// <param name="sP_Funktion">Funktion</param>
        /// <param name="sP_Text">Zusätzlicher Text</param>
        public void WriteAlways(string sP_Funktion, string sP_Text)
        {
            _WriteLog(sP_Funktion, sP_Text, false);
        }
        /// <summary>
        /// unabhängig vom Schalter bG_Enable
        /// wird ins Logbücher geschrieben
        /// </summary>
        /// <param name="sP_Funktion">Funktion</param>
        /// <param name="ex"></param>
        /// <param name="sP_Text">Zusätzlicher Text</param>
        public void WriteException(string sP_Funktion, System.Exception ex, string sP_Text)
        {
            // Only the caller's text is logged here; the exception message appears only in the
            // location line written by WriteLinenumber.
            _WriteLog(sP_Funktion, sP_Text, false);
            FktWriteDbException(sP_Funktion, sP_Text);
            WriteLinenumber(sP_Funktion, ex, LogMode.All);
        }

        /// <summary>
        /// unabhaengig vom Schalter bG_Enable
        /// wird ins Logbuch geschrieben
        /// </summary>
        /// <param name="sP_Funktion">Funktion</param>
        /// <param name="ex"></param>
        /// <param name="sP_Text">Zusaetzlicher Text</param>
        /// <param name="clMode">Log-Modus: Soll zusaetzlich ein Datensatz in der Datenbank erzeugt werden?</param>
        public void WriteException(string sP_Funktion, System.Exception ex, string sP_Text, LogMode clMode)
        {
            _WriteLog(sP_Funktion, ex.Message, false);
            _WriteLog(sP_Funktion, sP_Text, false);
            // NoDbInsert keeps every entry of this call in the file only.
            if (!(clMode == LogMode.NoDbInsert))
            {
                // Message and text are inserted as separate rows, so the duplicate check in
                // FktWriteDbException sees them as two different entries.
                FktWriteDbException(sP_Funktion, ex.Message);
                FktWriteDbException(sP_Funktion, sP_Text);
            }
            WriteLinenumber(sP_Funktion, ex, clMode);
        }
        
        /// <summary>
        /// unabhaengig vom Schalter bG_Enable
        /// wird ins Logbuch geschrieben
        /// </summary>
        /// <param name="sP_Funktion">Funktion</param>
        /// <param name="exception"></param>
        /// <param name="clMode">Log-Modus: Soll zusaetzlich ein Datensatz in der Datenbank erzeugt werden?</param>
        private void WriteLinenumber(string sP_Funktion, System.Exception exception, LogMode clMode)
        {
            // Any failure here is swallowed, so logging the location can never replace the
            // exception being reported.
            try
            {
                // Frame 0 is where the exception was thrown; line, column and file name are only
                // filled when debug symbols are present, otherwise they come out as 0 and empty.
                StackTrace st = new StackTrace(exception, true);
                StackFrame frame = st.GetFrame(0);
                // {3} is used twice: one line break before the file name and another before the
                // message, so the entry spans three lines.
                string s = string.Format("At line {0} column {1} in {2}: {3} {4}{3}{5}  ",
                    frame.GetFileLineNumber(), frame.GetFileColumnNumber(), frame.GetMethod(), Environment.NewLine, frame.GetFileName(), exception.Message);
                _WriteLog(sP_Funktion, s, false);
                if (!(clMode == LogMode.NoDbInsert))
                {
                    FktWriteDbException(sP_Funktion, s);
                }
            }
            catch (Exception)
            {
                //wird nicht schlimm sein
            }
        }

        /// <summary>
        /// Logs only the exception message, with no stack location.
        /// </summary>
        public void WriteException(string sP_Funktion, System.Exception ex, LogMode clMode)
        {
            _WriteLog(sP_Funktion, ex.Message, false);
            if (!(clMode == LogMode.NoDbInsert))
              FktWriteDbException(sP_Funktion, ex.Message);
        }
        #endregion
        #region private functions
        /// <summary>
        /// Schreibt in die Logdatei; wenn diese nicht existiert; wird sie angelegt
        /// im TEMP Verzeichnis
        /// Es wird immer ein Zeitstempel und Maschinnename davorgesetzt
        /// </summary>
        /// <param name="sP_Funktion"></param>
        /// <param name="sP_Zusatztext"></param>
        /// <param name="bP_NoLF"></param>
        private void _WriteLog(string sP_Funktion, string sP_Zusatztext, Boolean bP_NoLF)
        {
            try
            {
                StreamWriter sw = null;
                DateTime dt = DateTime.Now;
                string sl_Zeit = "";
                // püfe , ob Dateiname gefüllt ist
                //wenn nicht, dann wurde das Verzeichnis von der Datenbank nicht als Sender gefunden
                //dann halt im Temp-Verzeichnis protokollieren

                if (sG_LogFiledir != "")
                {
                    try
                    {
                        //Prüfe ob die Datei im Temp-Verzeichnis bereits existiert
                        // wenn dann wird sie verwendet sonst wird sie neu angelegt
                        if (!System.IO.File.Exists(sG_LogFiledir))
                        {
                            // The log directory may have been removed since Init, so it is checked
                            // again before each new file.
                            if (!System.IO.Directory.Exists(sG_LogDir))
                            {
                                System.IO.Directory.CreateDirectory(sG_LogDir);
                            }
                            // Append mode with UTF-8; both branches open the file the same way
                            // because append mode also creates a missing file.
                            sw = new System.IO.StreamWriter(sG_LogFiledir, true, System.Text.Encoding.UTF8);
                        }
                        else
                        {
                            sw = new System.IO.StreamWriter(sG_LogFiledir, true, System.Text.Encoding.UTF8);
                        }
                        //Datum formatieren
                        sl_Zeit = dt.ToString("dd.MM.yyyy HH:mm:ss ") + Environment.MachineName;
                        // Schreibe die Zeile in die Logbuch-Datei:
                        if (bP_NoLF)
                            sw.Write(" {0} {1}", sP_Funktion, sP_Zusatztext);
                        else
                            sw.WriteLine("{0} : {1} / {2}", sl_Zeit, sP_Funktion, sP_Zusatztext);
                        sw.Flush();
                        // Schliesse die Datei
                        sw.Close();
                    }
                    catch (System.Exception e)
                    {
                        // A write failure only ends up in Error; nothing else reports it.
                        this.Error = "_WriteLog" + e.Message;
                        if (sw != null)
                            sw.Dispose();
                    }
                }
            }
            catch (System.Exception e)
            {
                this.Error = "Writelog : " + e.Message;
            }
        }
        /// <summary>
        /// Schreibe allgemeine Fehler in die DB
        /// Voll DBA-konform und etwaige "Intro" von externem Datenbank Treiber (nicht Pervasive!) ist zu unterdrücken
        /// </summary>
        /// <param name="sP_Funktion">Methodenname von wo der Fehler geworfen wurde</param>
        /// <param name="sP_Text">Optionaler Beschreibungstext vom Programmier, leer wenn nicht gewollt</param>
        private void FktWriteDbException(string sP_Funktion, string sP_Text)
        {
    
            try
            {
                // The guard keeps a failing insert from logging into itself; the catch below
                // resets it too, so one failed insert does not stop all later ones.
                if (WriteDBExceptionActive == false)
                {
                    WriteDBExceptionActive = true;
                    if(this.sG_LastError != sP_Funktion + " " + sP_Text)
                    {
                        this.sG_LastError = sP_Funktion + " " + sP_Text;
                        // A new CGaeb is built for every row; InitLevel.None is passed to it.
                        CGaeb clLL_gb = new CGaeb();
                        clLL_gb.Fkt_Init(CGaeb.InitLevel.None);
                        stcError stcL_db_LLError = new stcError();
                        stcL_db_LLError.Init();
                        // All rows share this one message code, so they can be told apart only by
                        // their long text.
                        stcL_db_LLError.MessageCode = "JalnoNix";
                        stcL_db_LLError.Langtext = sP_Funktion + " " + sP_Text;
                        clLL_gb.InsertError(stcL_db_LLError);
                    }
                    WriteDBExceptionActive = false;
                }
            }
            catch (Exception)
            {
                // wenn beim Schreiben in die DB ein Fehler auftritt
                // also auch hier keine Fehlerprotokollierung
                WriteDBExceptionActive = false;
            }
        }
        #endregion
    }
}

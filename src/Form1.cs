/*
 * Runs one command-line job (table setup, export, import or info) and turns its outcome into the
 * process exit code. Options come from COptionen.stcG_Optionen, and the log and shared error state
 * come from CGlobal. The constructor starts Fkt_Start either at once or on the Shown event.
 * Fkt_Start picks one of the Fkt_ job methods, which return an error code. It then merges that
 * code into CGlobal.Error, sets Environment.ExitCode and shows and logs the result.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using JalnoNix;

namespace Gaeb
{
    /// <summary>
    /// Hauptfenster. Führt den mit /do= gewählten Job aus: im stillen Lauf sofort im Konstruktor,
    /// sonst sobald das Fenster angezeigt wird. Der Returncode (CGlobal.Error) wird Exitcode.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// The progress bar and label are added to this strip in the constructor. Fkt_Import then
        /// hands them to Progress and CReadXml, so import progress shows in this window.
        /// </summary>
        private StatusStrip ssStatus = new StatusStrip();
        private ToolStripProgressBar tsProgress = new ToolStripProgressBar();
        private ToolStripLabel tsLabel = new ToolStripLabel();
        private TextBox txtInfo = new TextBox();

        public Form1(string[] args)
        {
            // Reads the parsed options already, so COptionen.stcG_Optionen must be filled before
            // the form is built.
            Text = "JalnoNix - " + COptionen.stcG_Optionen.sDo;
            ClientSize = new Size(640, 400);
            txtInfo.Multiline = true;
            txtInfo.ReadOnly = true;
            txtInfo.ScrollBars = ScrollBars.Both;
            txtInfo.Dock = DockStyle.Fill;
            ssStatus.Items.Add(tsProgress);
            ssStatus.Items.Add(tsLabel);
            Controls.Add(txtInfo);
            Controls.Add(ssStatus);

            // Init nur einmal je Prozess: ein zweiter Aufruf trägt die Kostenarten doppelt ein.
            if (CGlobal.clLog == null && !CGlobal.Init())
                Environment.ExitCode = CGlobal.Error;
            else if (COptionen.stcG_Optionen.bSilent)
                Fkt_Start();
            else
                Shown += (sender, e) => Fkt_Start();
        }

        /// <summary>
        /// Job ausführen; ein Fehler setzt CGlobal.Error, ein vorher gesetzter Fehler bleibt.
        /// </summary>
        private void Fkt_Start()
        {
            int nL_Error = CGlobal.ERR_NONE;
            CCursor clL_Cursor = null;
            CGlobal.clLog.WriteAlways("Form1", string.Format("Job {0} PID {1} Datei {2}", COptionen.stcG_Optionen.sDo, COptionen.stcG_Optionen.sPid, COptionen.stcG_Optionen.sGaebfile));
            try
            {
                // Only these four flags start a job, and any other combination shows the syntax
                // text. Info has no branch of its own: with only bInfo set, the final else below
                // runs Fkt_Import.
                if (!(COptionen.stcG_Optionen.bInitTable || COptionen.stcG_Optionen.bExport || COptionen.stcG_Optionen.bImport || COptionen.stcG_Optionen.bInfo))
                {
                    txtInfo.Text = CGlobal.SYNTAX;
                    CGlobal.clLog.WriteAlways("Form1", CGlobal.SYNTAX);
                }
                else if (COptionen.stcG_Optionen.sPid == "" && !Fkt_AskPid())
                    nL_Error = CGlobal.ERR_NOPID;
                else
                {
                    // In silent mode no cursor or wait form is created, so clL_Cursor stays null
                    // and the finally block hides nothing.
                    if (!COptionen.stcG_Optionen.bSilent)
                    {
                        clL_Cursor = new CCursor();
                        CFrmWait.Show();
                    }
                    if (COptionen.stcG_Optionen.bInitTable)
                        nL_Error = Fkt_InitTable();
                    else if (COptionen.stcG_Optionen.bExport)
                        nL_Error = Fkt_Export();
                    else
                        nL_Error = Fkt_Import();
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file is rethrown rather than turned into a code. It leaves Fkt_Start
                // after the finally block, so the exit code and the closing log line below are
                // skipped.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception message goes through the IM002 check too, so a missing data
                // source that surfaces here gives ERR_DSN instead of ERR_EXCEPTION.
                nL_Error = Fkt_InitError(ex.Message, CGlobal.ERR_EXCEPTION);
                CGlobal.clLog.WriteException("Form1", ex, ex.Message);
            }
            finally
            {
                // The cursor also marks that the wait form was shown, so both are hidden together
                // even after an exception.
                if (clL_Cursor != null)
                {
                    CFrmWait.Hide();
                    clL_Cursor.Hide();
                }
            }
            // A success never clears an error that is already in CGlobal.Error; only a new nonzero
            // code replaces it.
            if (nL_Error != CGlobal.ERR_NONE)
                CGlobal.Error = nL_Error;
            Environment.ExitCode = CGlobal.Error;
            string sL_Ende = string.Format("Job {0} Returncode {1}", COptionen.stcG_Optionen.sDo, CGlobal.Error);
            txtInfo.AppendText(Environment.NewLine + sL_Ende);
            CGlobal.clLog.WriteAlways("Form1", sL_Ende);
        }

        /// <summary>
        /// Im Fenster fragt Dlg_Parameter die PID ab; still oder mit Abbrechen gibt es keine.
        /// </summary>
        private bool Fkt_AskPid()
        {
            // Without a window no dialog can be shown, so a silent job with no PID always ends
            // with ERR_NOPID.
            if (COptionen.stcG_Optionen.bSilent)
                return false;
            // After the dialog the PID is read back from COptionen rather than from the dialog. OK
            // with an empty PID therefore counts as no PID.
            using (Dlg_Parameter dlgL_Parameter = new Dlg_Parameter())
                return dlgL_Parameter.ShowDialog(this) == DialogResult.OK && COptionen.stcG_Optionen.sPid != "";
        }

        /// <summary>
        /// Fehler beim Einrichten: fehlende ODBC-Datenquelle (IM002) oder sonst der übergebene Code.
        /// </summary>
        private static int Fkt_InitError(string sP_Error, int nP_Error)
        {
            // A plain substring test: a message such as "... [IM002] ..." gives ERR_DSN, whatever
            // code was passed in.
            return sP_Error.Contains("IM002") ? CGlobal.ERR_DSN : nP_Error;
        }

        /// <summary>
        /// Tabelle und Views anlegen.
        /// </summary>
        private int Fkt_InitTable()
        {
            try
            {
                new CGaeb().Fkt_Init(CGaeb.InitLevel.Create_Table);
            }
            catch (Exception ex)
            {
                return Fkt_InitError(ex.Message, CGlobal.ERR_INIT);
            }
            return CGlobal.ERR_NONE;
        }

        /// <summary>
        /// GAEB-Datei lesen (Import oder Info); CReadXml legt die Tabellen an und füllt sie.
        /// </summary>
        private int Fkt_Import()
        {
            string sL_File = COptionen.stcG_Optionen.sGaebfile;
            // The file is checked before the toolbox object is created, so a missing input returns
            // ERR_GAEB and logs no file type.
            if (!File.Exists(sL_File))
                return CGlobal.ERR_GAEB;

            GaebToolBoxV330.GX_GAEB clL_GaebToolBox = new GaebToolBoxV330.GX_GAEB();
            // The serial number and options are set first, then the format and progress, and only
            // then is the file type queried and the file read.
            clL_GaebToolBox.gSetSerialNumber("<GAEB_TOOLBOX_SERIAL>");
            if (COptionen.IsKonverterEnabled)
                clL_GaebToolBox.gSetOptions("konverterKey:<KONVERTER_KEY>");
            CGlobal.Fkt_InitGaebFormat(clL_GaebToolBox, true);
            clL_GaebToolBox.gSetProgress(new Progress(tsProgress));
            string sL_FileType = clL_GaebToolBox.gGetFileType(sL_File).Trim();
            // The file length and trimmed type are logged and also passed to CReadXml.
            long lL_Filelen = new FileInfo(sL_File).Length;
            CGlobal.clLog.WriteAlways("Form1", string.Format("Dateityp {0} Länge {1}", sL_FileType, lL_Filelen));
            try
            {
                clL_GaebToolBox.gRead(sL_File);
            }
            catch (Exception ex)
            {
                CGlobal.clLog.WriteException("Form1", ex, "Laden fehlgeschlagen: " + ex.Message);
                return CGlobal.ERR_LOAD;
            }

            CReadXml clL_Reader;
            try
            {
                clL_Reader = new CReadXml(clL_GaebToolBox, tsProgress, tsLabel, lL_Filelen, sL_FileType);
            }
            catch (Exception ex)
            {
                return Fkt_InitError(ex.Message, CGlobal.ERR_INIT);
            }
            // A nonzero ErrNumber from the reader constructor is returned unchanged, so it becomes
            // the job's code.
            if (clL_Reader.ErrNumber != 0)
                return clL_Reader.ErrNumber;
            bool bL_ErrorTyp = false;
            // Any nonzero result from Start is reported as ERR_GAEB_ERROR. Unlike export, the
            // bL_ErrorTyp flag is not read here.
            return clL_Reader.Start(ref bL_ErrorTyp) != 0 ? CGlobal.ERR_GAEB_ERROR : CGlobal.ERR_NONE;
        }

        /// <summary>
        /// GAEB-Datei aus den Views schreiben; CWriteXml prüft die geschriebene Datei.
        /// </summary>
        private int Fkt_Export()
        {
            string sL_File = COptionen.stcG_Optionen.sGaebfile;
            CWriteXml clL_Writer = new CWriteXml(sL_File);
            // A nonempty Error string means the writer could not be set up, and its text is passed
            // through the IM002 check.
            if (clL_Writer.Error != "")
                return Fkt_InitError(clL_Writer.Error, CGlobal.ERR_INIT);
            bool bL_ErrorTyp = false;
            int nL_Ret = clL_Writer.Start(ref bL_ErrorTyp);
            if (nL_Ret != 0)
                return bL_ErrorTyp ? CGlobal.ERR_GAEB_ERROR : CGlobal.ERR_GAEB_WARNING;
            // Even when Start returns 0, the job counts as a success only if the output file now
            // exists; otherwise it gives ERR_NOTFOUND.
            return File.Exists(sL_File) ? CGlobal.ERR_NONE : CGlobal.ERR_NOTFOUND;
        }
    }
}

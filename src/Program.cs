/*
 * Starts the application: registers handlers for unhandled exceptions and failed assembly
 * resolution, initialises options, clears the temporary log and parses the command line through
 * COptionen. Valid options lead either to a silent run, where Form1 is only constructed,
 * optionally behind a wait window naming the task, or to an interactive run with Form1 as the main
 * window. Invalid options show COptionen.Error and exit with COptionen.ErrorId. Startup exceptions
 * exit with CGlobal error codes.
 */
using System;
using System.Windows.Forms;
using JalnoNix;
using System.Data.SqlClient;
using Gupta.SQLBase.Data;
using JalnoNix.Properties;
using System.Reflection;
using Gaeb;
using System.Security.Permissions;
using System.IO;
using System.Diagnostics;

namespace JalnoNix
{
    static class Program
    {
        /// <summary>
        /// Parameter als Programm Parameter -s -i -o -p XXXXXX -l Logfile -v viewer  {P-> Datei; Logfile, Viewer
        /// </summary>
        [STAThread]
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        static void Main()
        {
            // The first element is the program path, followed by the actual arguments.
            String[] args = Environment.GetCommandLineArgs();
            CGlobal.Error = 0;
            try
            {
                // Must run before any form is created, or WinForms throws
                // InvalidOperationException.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // AssemblyResolve fires only after the runtime fails to find an assembly itself.
                AppDomain.CurrentDomain.AssemblyResolve += AssemblyLoadError;
                COptionen.stcG_Optionen.Init();
                // Set before anything loads, so AssemblyLoadError can later reset it to false when
                // TXTextControl cannot be resolved.
                JalnoNix.CRtfMerge.getInstance().AssemblyAvailable = true;
                CLog clLog = new CLog();
                clLog.DeleteTempLog();
                // A false result leaves its reason in COptionen.Error and ErrorId, used by the
                // else branch.
                if (COptionen.Fkt_Optionen(args))
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    FrmWait frmWait = null;
                    // The wait window only appears in silent runs without bNoIntro, so frmWait
                    // stays null otherwise.
                    if (COptionen.stcG_Optionen.bSilent && !COptionen.stcG_Optionen.bNoIntro)
                    {
                        frmWait = new FrmWait();
                        frmWait.StartPosition = FormStartPosition.CenterScreen;
                        frmWait.Show();
                        if(COptionen.stcG_Optionen.bInfo)
                            frmWait.SetStatus = "GAEB Info lesen ...";
                        else if (COptionen.stcG_Optionen.bImport)
                            frmWait.SetStatus = "GAEB Datei einlesen ...";
                        else if (COptionen.stcG_Optionen.bExport)
                            frmWait.SetStatus = "GAEB Datei ausgeben ...";
                        else if (COptionen.stcG_Optionen.bInitTable)
                            frmWait.SetStatus = "GAEB Tabellen vorbereiten ...";
                        frmWait.Invalidate();
                        // Pumps pending messages so the window and status text are painted before
                        // the constructor below blocks the thread.
                        Application.DoEvents();
                    }
                    // In silent mode this form is never shown or run; only its constructor
                    // executes.
                    Form1 frmMain = new Form1(args);
                    if (COptionen.stcG_Optionen.bSilent )
                    {
                        if (!COptionen.stcG_Optionen.bNoIntro)
                        {
                            // Keeps the wait window visible at least half a second before closing
                            // it.
                            System.Threading.Thread.Sleep(500);
                            frmWait.Close();
                            frmWait = null;
                        }
                    }
                    else
                    {
                        frmMain.Show();
                        Application.Run(frmMain);
                        clLog.WriteAlways("Program", "JALNONIX beenden");
                    }
                }
                else
                {
                    MessageBox.Show(COptionen.Error, "JalnoNix wird beendet");
                    // Setting ExitCode and passing the same value to Exit gives the process that
                    // exit code.
                    Environment.ExitCode = COptionen.ErrorId;
                    Environment.Exit(COptionen.ErrorId);
                }
            }
            catch (FileNotFoundException cFNE)
            {
                MessageBox.Show(cFNE.Message + Environment.NewLine + cFNE.StackTrace);
                // This catch must precede the general one, which would otherwise absorb it.
                Environment.Exit(CGlobal.ERR_DLLLOAD);
            }
            catch (Exception e)
            {
                MessageBox.Show("Exeption: " + e.Message);
                Environment.Exit(CGlobal.ERR_START);
            }
        }

        private static System.Reflection.Assembly AssemblyLoadError(object sender, ResolveEventArgs args)
        {
            // The handler raises no error itself; except for names containing TXTextControl it
            // only lets the load fail.
            if (!String.IsNullOrEmpty(args.Name))
            {
                CLog cLog = new CLog();
                if (args.Name.Contains("TXTextControl"))
                {
                    cLog.WriteAlways("AssemblyLoadError", string.Format("Assembly konnte nicht geladen werden: {0}", args.Name));
                    CRtfMerge.getInstance().AssemblyAvailable = false;
                    CGlobal.Error = CGlobal.ERR_GAEB_ASSEMBLY;
                    System.Windows.Forms.MessageBox.Show(string.Format("Assembly konnte nicht geladen werden: {0}", args.Name));
                }
            }
            // Returning null tells the runtime no substitute exists, so the original load still
            // fails.
            return null;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // A thrown object that is not an Exception makes this cast fail and lands in the
                // catch below.
                Exception ex = (Exception)e.ExceptionObject;
                string errorMsg = "An application error occurred. Please contact the adminstrator " +
                "with the following information:\n\n";
                // Since we can't prevent the app from terminating, log this to the event log.
                if (!EventLog.SourceExists("ThreadException"))
                {
                    // Creating an event source usually needs administrative rights; a failure here
                    // also leads to the message box and exit.
                    EventLog.CreateEventSource("ThreadException", "Application");
                }
                // Create an EventLog instance and assign its source.
                EventLog myLog = new EventLog();
                myLog.Source = "ThreadException";
                myLog.WriteEntry(errorMsg + ex.Message + "\n\nStack Trace:\n" + ex.StackTrace);
            }
            catch (Exception exc)
            {
                try
                {
                    MessageBox.Show("Fatal Non-UI Error. Could not write the error to the event log. Reason: "
                        + exc.Message, "Fatal Non-UI Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    // Runs even if the message box itself throws.
                    Application.Exit();
                }
            }
        }

        private static void loadAssembly(string executablePath, string moduleName)
        {
            try
            {
                // Joins folder and file with the platform separator, e.g. "bin" and "Mod.dll" give
                // "bin\Mod.dll" on Windows.
                Assembly.LoadFile(executablePath + Path.DirectorySeparatorChar + moduleName);
            }
            catch (Exception ex)
            {
                // Keeps the original failure as InnerException and adds the current directory.
                throw new Exception($"DLL {moduleName} konnte nicht geladen werden. PWD {(Directory.GetCurrentDirectory())}", ex);
            }        
        }
    }
}

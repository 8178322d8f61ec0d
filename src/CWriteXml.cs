/*
 * Builds a GAEB XML tree in a toolbox object from the tables CGaeb loads, then writes the file,
 * reads it back and checks it. Start calls Init. Phase "31" builds a quantity determination
 * through InsertX31 and Fkt_X31InsertTitel. Any other phase builds an award, or an invoice for
 * "89", through InsertLvs; InsertTit then walks the titles recursively down to the items written
 * by InsertLpo or InsertPsp. Shared fields carry state between steps: nG_Index numbers every node
 * ID, the breakdown methods fill sG_LvsOrdnung and sG_BereichMuster before the title walk reads
 * them, and tgCtlgGroup holds the catalogs that items refer to. Each step returns false and leaves
 * a message in Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using TXTextControl;
using System.Text.RegularExpressions;

namespace JalnoNix
{
    /// <summary>
    /// In dieser Klasse wird die Gaeb-Datei erzeugt und geschrieben
    /// </summary>
    class CWriteXml
    {
        /// <summary>
        /// Only its prefixes are used. Substring(0, n) yields n dots, and in a regular expression
        /// each dot matches any one character, so a level n characters wide becomes a pattern of n
        /// wildcards. A level wider than this string makes Substring throw.
        /// </summary>
        private const string STR_PLATZHALTER_EINZEICHEN = "..........................";
        /// <summary>
        /// Set from CGlobal.clLog in the constructor; every catch block in the class writes to it.
        /// </summary>
        private CLog clLog = null;
        // Gaeb-Toolbox, in der die Struktur der GAEB-Datei aufgebaut wird
        private GaebToolBoxV330.GX_GAEB clG_GaebToolBox;
        // ID für die Objekte die geschrieben werden Default beginnt mit 1
        private int nG_Index = 1;
        // Filename, in dem die Gaeb-Datei geschrieben werden soll
        private string sG_Filename;
        // Gaeb-Error String der von Toolbox abgerufen wird
        private string sG_Error = "";
        // Gefüllt wird die Lvs-Ordnung aus XML-Datei angeliefert wird
        private string sG_LvsOrdnung = "";
        // Gibt an, ob es einen Ordnungsbereich gibt, der den Ordnungsknoten noch etwas hinzufügt
        private bool bG_Index = false;
        // Gib an, wenn es einen Ordnungsbereich gibt, wie viele Indexzeichen am Ende der LPO-Ordnung
        private int nG_IndexLength = 0;
        // ein Zuordnungsarray der einzelnen Ebenen mit dem entsprechenden muster der gefunden Unterordnung
        private string[] sG_BereichMuster=new string[20];
        // Anzahl gefunden LVS-Ebenen wird in InsertLvs() eingetragen
        private int nG_Ebene = 0;
        // In dieser Struktur wird der Gaeb-Fehler abgelegt
        private stcError stcL_Error = new stcError();
        // Konvertklasse um Datumswerte zu erkennen
        private CConvert clConvert = new CConvert();
        // Hier steht der erste BoQBody drin, wird benoetigt für InsertTit Funktion
        private GaebToolBoxV330.GX_BoQBody clG_FirstBoQBody = null;
        // Hier steht die BoQ Info drin, wird benoetigt für Kostenartengruppen
        private GaebToolBoxV330.GX_BoQInfo clG_BoQInfo = null;
        // GAEB Klasse zum behandeln der Felder
        private CGaeb clGaeb = null;
        // Alternative Klasse zum behandeln der Alternativpositionen
        private CAlternative clAlternative = new CAlternative();
        /// <summary>
        /// Running sum of the IT values of the items written by InsertLpo and InsertPsp. InsertLvs
        /// sets it to 0 before the first body is created. InsertTit adds it to dG_SumTotal and
        /// resets it each time it has written a title's totals, so each addition holds the items
        /// written since the previous title.
        /// </summary>
        private double dG_Total = 0;
        /// <summary>
        /// Accumulates dG_Total across titles in InsertTit; InsertLvs writes its current value to
        /// the log.
        /// </summary>
        private double dG_SumTotal = 0;
        // Gibt an, ob die Daten eingelesen wurden
        private bool bG_TableCreated = false;
        /// <summary>
        /// Progress window singleton. Every status update is guarded by a null check, so the writer
        /// also runs when no instance is returned.
        /// </summary>
        private FrmWait frmWait = FrmWait.getInstance();
        /// <summary>
        /// Used by Invoice to fill the creator and recipient addresses; when that fails, its own
        /// Error text is copied into this class's Error.
        /// </summary>
        private CGaebObject clGaebOject = new CGaebObject();
        /// <summary>
        /// Catalog entries (ID, type, name) added in InsertLvs, one per distinct c_app_lokalnr.
        /// InsertLpo writes quantity splits only when this list is not empty, and finds each
        /// split's CtlgID by matching the catalog name.
        /// </summary>
        System.Collections.ArrayList tgCtlgGroup = new System.Collections.ArrayList();

        /// <summary>
        /// Im Konstruktor werden folgende Aktionen vorgenommen:
        /// <list type="number">
        ///    <item>Die Daten für die Gaeb-Datei werden eingelesen.</item>
        ///    <item>Die Gaeb-Toolbox wird angelegt.</item>
        ///    <item>Der Filename wird in globales Member umgesetzt.</item> 
        /// </list>
        /// <param name="sP_Filename">Der Name der Datei in die geschrieben werden soll</param>
        /// </summary>
        public CWriteXml(string sP_Filename)
        {
            // Any failure here is logged and put into Error, but the object is still created;
            // callers see the failure only through Error and TableCreated.
            try
            {
                tgCtlgGroup.Clear();
                clLog = CGlobal.clLog;
                clGaeb = new CGaeb();
                // CGaeb is initialised with level Delete_Error before FillDataset reads the data.
                clGaeb.Fkt_Init(CGaeb.InitLevel.Delete_Error);
                // Read Data for Generation of GAEB-File
                bG_TableCreated = clGaeb.FillDataset();

                // One toolbox instance holds the whole tree: Init builds into it, and Start writes
                // and re-reads through it.
                clG_GaebToolBox = new GaebToolBoxV330.GX_GAEB();
                // The serial number is set right after creation, before any other toolbox call;
                // Fkt_StlbBearbeitung does the same for its second toolbox.
                clG_GaebToolBox.gSetSerialNumber("<GAEB_TOOLBOX_SERIAL>");
                // The converter option is passed only when COptionen.IsKonverterEnabled is set.
                if (COptionen.IsKonverterEnabled)
                    clG_GaebToolBox.gSetOptions("konverterKey:<KONVERTER_KEY>");
                // Start treats an empty name as "build the tree but write nothing".
                sG_Filename = sP_Filename;
            }
            catch (Exception ex)
            {
                clLog.WriteException("CWriteXml", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                Error = "CWriteXml: " + ex.Message;
            }
        }

        public bool TableCreated
        {
            get
            {
                // False both when FillDataset reported failure and when the constructor threw
                // before storing its result.
                return bG_TableCreated;
            }
        }
        /// <summary>
        /// Diese Prozedur ruft die einazelnen Datenbereiche des Gaeb-XML auf.
        /// </summary>
        public int Start(ref bool bP_ErrorTyp)
        {
            // Returns 0 when the file was written and the check found nothing. Returns 1, with
            // bP_ErrorTyp true, when building the tree failed or writing, reading back or checking
            // the file threw. Otherwise returns the value from CGaebError.Fkt_LeseFehler. With an
            // empty filename the tree is built, but nothing is written or checked.
            int nL_Ret = 0;
            // Reset first, so a value the caller passed in never survives a successful run.
            bP_ErrorTyp = false;
            try
            {
                // Init builds the whole tree in memory. The file is touched only when that
                // succeeded; otherwise the result is 1 with bP_ErrorTyp true.
                if (Init())
                {
                    if (sG_Filename != "")
                    {
                        // An existing file of the same name is removed first, so the file read
                        // back below is the one this call wrote.
                        if (File.Exists(sG_Filename))
                            File.Delete(sG_Filename);
                        clG_GaebToolBox.gWrite(sG_Filename);

                        // After writing, the in-memory tree and its errors are flushed and the
                        // file is read back, so the check runs on what is on disk rather than on
                        // the tree that was built.
                        clG_GaebToolBox.gFlush();
                        clG_GaebToolBox.gFlushError();

                        clG_GaebToolBox.gRead(sG_Filename);
                        // The error structure is reset before CGaebError fills it from this check.
                        stcL_Error.Init();
                        // The type string is compared including its trailing space. A file of any
                        // other type is neither checked nor counted as an error, and the result
                        // stays 0.
                        if (clG_GaebToolBox.gGetFileType(sG_Filename).Equals("GAEBDAXML ")) //GAEB XML file
                        {
                            clLog.WriteAlways("Start", "Analysiere Datei : " + sG_Filename);
                            // gCheck(1) fills the toolbox's Errors list. Only when that list is
                            // non-empty does Fkt_LeseFehler decide the return value and
                            // bP_ErrorTyp.
                            clG_GaebToolBox.gCheck(1);

                            if (clG_GaebToolBox.Errors.Count > 0)
                            {
                                nL_Ret = CGaebError.Fkt_LeseFehler(clG_GaebToolBox, ref bP_ErrorTyp, stcL_Error, clGaeb);
                            }
                        }
                    }
                }
                else
                {
                    nL_Ret = 1;
                    bP_ErrorTyp = true;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from deleting, writing, reading or checking end here: they are
                // logged, the result is 1 and bP_ErrorTyp is true.
                clLog.WriteException("Start", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                nL_Ret = 1;
                bP_ErrorTyp = true;
            }
            return nL_Ret;
        }

        /// <summary>
        /// Each failing step overwrites this text, so after a run it holds the last message set,
        /// not the first. Invoice also reads it to decide its own result.
        /// </summary>
        public string Error
        {
            get
            {
                return sG_Error;
            }
            set
            {
                sG_Error = value;
            }
        } // Error

        /// <summary>
        /// Hier wird zuerst der GaebXML infos geschrieben
        /// </summary>
        private bool Init()
        {
            // Writes the GAEB header and then the phase-specific tree. Returns true unless a step
            // below reports failure or throws.
            bool bL_Ret = true;
            try
            {
                // Fortschrittsanzeige aktualisieren
                if (frmWait != null)
                    frmWait.SetStatus = string.Format("lese Gaeb Info");

                // The toolbox flush calls run before the tree is built; Start calls them again
                // after writing.
                clG_GaebToolBox.gFlush();
                clG_GaebToolBox.gFlushError();

                // The toolbox format is prepared through CGlobal, with false as the second
                // argument, before the header is created.
                CGlobal.Fkt_InitGaebFormat(clG_GaebToolBox, false);
                // The header carries the program name cut with the 60-character constant, the
                // version date as year-month, and the date and time. Each value is formatted from
                // its own DateTime.Now call.
                GaebToolBoxV330.GX_GAEBInfo clGaebInfo = clG_GaebToolBox.create_GAEBInfo();
                if (clGaebInfo != null)
                {
                    clGaebInfo.ProgName = CGlobal.Fkt_CutString(COptionen.stcG_Optionen.sProgName, CKonstante.tgNormalizedString60);
                    clGaebInfo.VersDate = CGlobal.Fkt_FmtString(DateTime.Now, CKonstante.tgYearMonth);
                    clGaebInfo.Date = CGlobal.Fkt_FmtString(DateTime.Now, CKonstante.tgDate);
                    clGaebInfo.Time = CGlobal.Fkt_FmtString(DateTime.Now, CKonstante.tgTime);
                    // Only phase "31" takes the quantity-determination path; every other phase,
                    // "89" included, goes through InsertLvs and then the title walk.
                    if (COptionen.stcG_Optionen.sPhase == "31")
                    {
                        bL_Ret = InsertX31();
                    }
                    else
                    {
                        bL_Ret = InsertLvs();
                        if (bL_Ret)
                        {
                            // FktCreateBoQbkdn leaves nG_Ebene at the number of levels it
                            // processed. It is reset here; InsertTit itself works with its own
                            // level parameter.
                            nG_Ebene = 0;
                            // The walk starts at level 0 with no parent title, on
                            // clG_FirstBoQBody. InsertLvs sets that body for an award and
                            // FktCreateBoQ sets it for an invoice. The walk runs only when
                            // InsertLvs succeeded.
                            bL_Ret = InsertTit("", clG_FirstBoQBody, 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Init", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                bL_Ret = false;
                Error = "Init" + ex.Message;
            }
            return bL_Ret;
        }

        /// <summary>
        /// Builds the branch for phase "31". It writes header info (method version, project and
        /// description), the creator and profiler addresses, then a BoQ with its breakdown and the
        /// category and item tree from the X31 rows. Returns false when a table is empty, the
        /// version is not accepted, or a step fails.
        /// </summary>
        private bool InsertX31()
        {
            bool bL_Ret = true;
            try
            {
                // IDs restart at ID1 for the quantity determination.
                nG_Index = 1;
                // Only the first LV row is used. The X31 rows are selected here only to confirm
                // that at least one exists; Fkt_X31InsertTitel selects them again in the same
                // order.
                DataRow[] clLvsRows = clGaeb.LvsX31Table.Select("", "");
                DataRow[] clX31Rows = clGaeb.X31Table.Select("", "c_lpo_ordnung");
                // Both tables must have rows. When both are empty, the message names the LV table.
                if (clLvsRows.Length != 0 && clX31Rows.Length != 0)
                {
                    DataRow clRow = clLvsRows[0];
                    GaebToolBoxV330.GX_QtyDetermination clQtyDeterm = clG_GaebToolBox.create_QtyDeterm();
                    if (clQtyDeterm != null)
                    {
                        // DP carries the phase, which on this path is always "31".
                        clQtyDeterm.DP = COptionen.stcG_Optionen.sPhase;
                        GaebToolBoxV330.GX_QtyDetermInfo clQtyDetermInfo = clQtyDeterm.create_QtyDetermInfo();
                        if (clQtyDetermInfo != null)
                        {
                            //Prüfung: Bei REB 23.003 2009 (Variante1) und 2034 (Variante2) enthalten die mit X103ff gekennzeichneten Zeilen (Positionsinfo ohne LV-Eintrag: 
                            //- 19xx Positionsinfo kurz, 
                            //- 20xx Positionsinfo lang) keine def. Mengenermittlung.
                            //- Bei REB 23.003 2009 sind ebenfalls die Zeilen zur Positions- und Ordnungszahl im selben Satz nicht belegt. Bei REB 23.003 2034 sind die Zahlen wieder im selben Satz abgelegt.
                            if (clRow["C_REB_VERSION"].ToString().Equals(CKonstante.tgRebVersion2009) ||
                                clRow["C_REB_VERSION"].ToString().Equals(CKonstante.tgRebVersion1979))
                            {
                                clQtyDetermInfo.MethodDescription = clRow["C_REB_VERSION"].ToString();
                                //Projektbezeichnung
                                clQtyDetermInfo.ProjDescr = clRow["c_projektbez"].ToString();
                                //Mengenermittlungsbezeichnung
                                clQtyDetermInfo.OrdDescr = clRow["c_lvs_bezeich"].ToString();
                                //Teilnehmer (ERSTELLER)
                                bL_Ret = Fkt_GaebX31Adress(clQtyDetermInfo, CKonstante.ADR_TYP_CREATOR);
                                //Teilnehmer (PRUEFER)
                                if (bL_Ret)
                                    bL_Ret = Fkt_GaebX31Adress(clQtyDetermInfo, CKonstante.ADR_TYP_PROFILER);
                            }
                            else
                            {
                                bL_Ret = false;
                                Error = "InsertX31: Falsche MethodDescription";
                            }
                        }
                        if (bL_Ret)
                        {
                            //BoQQD anlegen
                            GaebToolBoxV330.GX_BoQQD clBoQQD = clQtyDeterm.create_BoQ();
                            if (clBoQQD != null)
                            {
                                nG_Index = 1;
                                // The counter is reset once more, so the BoQ node takes ID1 and
                                // the categories and items created later start at ID2.
                                clBoQQD.att_ID = "ID" + nG_Index++.ToString();
                                // The normalised ordnung must be stored before FktCreateBoQbkdn
                                // runs, because that method splits it into levels and fills
                                // sG_BereichMuster.
                                sG_LvsOrdnung = CGlobal.Fkt_CheckLvsOrdnung(clRow["C_LVS_ORDNUNG"].ToString());
                                //BoQQD BoqBkdn anlegen
                                bL_Ret = FktCreateBoQbkdn(clBoQQD, GaebToolBoxV330.G_Object.ClassID_BoQQD, clRow);
                                //BoQQD BoqBody anlegen
                                GaebToolBoxV330.GX_BoQBodyQD clBoQBody = clBoQQD.create_BoQBody();
                                // X31 data is written only when the breakdown succeeded and the
                                // body exists.
                                if (clBoQBody != null && bL_Ret)
                                {
                                    //X31-Daten anlegen
                                    bL_Ret = Fkt_X31InsertTitel("", clBoQBody, 0, CGlobal.FktGetRegExLvsOrdnung(sG_LvsOrdnung, ref bG_Index, ref nG_IndexLength));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No quantity determination is created in this case; Error tells which table
                    // was empty.
                    bL_Ret = false;
                    if (clLvsRows.Length == 0)
                        Error = "InsertX31: Es wurde kein LV Datensatz gefunden";
                    else
                        Error = "InsertX31: Es wurde kein X31 Datensatz gefunden";
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("InsertX31", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                bL_Ret = false;
                Error = "InsertX31" + ex.Message;
            }
            return bL_Ret;
        }
        /// <summary>
        /// Walks all X31 rows in c_lpo_ordnung order and splits each ordnung into a title part and
        /// an item number, using the pattern built from the LV ordnung. When the title changes, a
        /// chain of categories is created below clP_Body, one per dot-separated title token, and
        /// gets a new item list. Each distinct full ordnung becomes one item through
        /// Fkt_X31CreateItem. Rows without a title part share one item list on clP_Body itself.
        /// </summary>
        private bool Fkt_X31InsertTitel(string sP_Titel, GaebToolBoxV330.GX_BoQBodyQD clP_Body, int nP_Ebene, string sP_RegExMuster)
        {
            bool bL_Ret = true;
            try
            {
                string sL_Titel = "";
                // The Old values hold the previous row's state. The rows are sorted, so rows of
                // the same title or ordnung are adjacent and these comparisons detect each change
                // once.
                string sL_OldRNoPart = "";
                string sL_Ordnung = ""; string sL_OldOrdnung = "";
                string sL_Index = ""; string sL_OldIndex = "";
                string sL_OldLpoOrdnung = "";
                string sL_Select = "";
                GaebToolBoxV330.GX_BoQBodyQD clBody = clP_Body;
                GaebToolBoxV330.GX_ItemlistQD clItemlist = null;
                // m.Value below is the part of each ordnung this pattern matches, and is taken as
                // the title part.
                Regex clRegEx = new Regex(sP_RegExMuster);
                // Unterordnung
                if (clGaeb.X31Table.Rows.Count > 0)
                {
                    // sL_Select is empty, so all rows are taken, sorted by c_lpo_ordnung.
                    DataRow[] foundRows = clGaeb.X31Table.Select(sL_Select, "c_lpo_ordnung");
                    foreach (DataRow clRow in foundRows)
                    {
                        string sL_LpoOrdnung = clRow["C_LPO_ORDNUNG"].ToString();
                        // When the ordnung, with dots removed, is as long as the LV ordnung and
                        // the LV ordnung has an index, its last nG_IndexLength characters are the
                        // index. Example: with 9 characters without dots on both sides and
                        // nG_IndexLength 1, "01.02.0010A" gives index "A".
                        string sL_LpoIndex = "";
                        //Jetzt muss der Indexteil aus der Lpo herausgeschnitten werden
                        if (sL_LpoOrdnung.Replace(".", "").Length == sG_LvsOrdnung.Replace(".", "").Length)
                        {
                            //das heisst, dass kein Titelschlüssel in Lpo mitgeliefert wurde, sondern nur die Position
                            if (bG_Index)
                            {
                                //dann schneide ich die Ordnung vom Anfang und nicht vom Ende ab
                                clLog.Write("Fkt_X31InsertTitel", "Indexzeichen herausfiltern!");
                                sL_LpoIndex = sL_LpoOrdnung.Substring(sL_LpoOrdnung.Length - nG_IndexLength, nG_IndexLength);
                            }
                        }
                        // Titel bzw. Location
                        Match m = clRegEx.Match(sL_LpoOrdnung);
                        sL_Titel = m.Value;
                        // Three cases decide title and item number. If the matched title contains
                        // a dot, the title is everything before the last dot of the whole ordnung
                        // and the item number is what follows it; "01.02.0010A" then gives "01.02"
                        // and "0010A". A title without dots is cut off together with its
                        // separator, so title "01" and "01.0010" give "0010". With no title, the
                        // whole ordnung is the item number; when an index is expected but none was
                        // found for this row, only its characters up to one fewer than the LV
                        // ordnung's length are kept.
                        if (sL_Titel.Contains("."))
                        {
                            sL_Titel = sL_LpoOrdnung.Substring(0, sL_LpoOrdnung.LastIndexOfAny(new char[] { '.' }));
                            sL_Ordnung = sL_LpoOrdnung.Substring(sL_LpoOrdnung.LastIndexOfAny(new char[] { '.' }) + 1);
                        }
                        else if (!string.IsNullOrEmpty(sL_Titel))
                        {
                            sL_Ordnung = sL_LpoOrdnung.Substring(sL_Titel.Length + 1);
                        }
                        else
                        {
                            if (bG_Index && string.IsNullOrEmpty(sL_LpoIndex))
                            {
                                sL_Ordnung = sL_LpoOrdnung.Substring(0, sG_LvsOrdnung.Length - 1);
                            }
                            else
                            {
                                sL_Ordnung = sL_LpoOrdnung;
                            }
                        }
                        // The index is cut from the end of the item number, and a dot left in
                        // front of it is removed too, so "0010A" with index "A" becomes "0010".
                        if (!string.IsNullOrEmpty(sL_LpoIndex))
                        {
                            sL_Ordnung = sL_Ordnung.Substring(0, sL_Ordnung.Length - sL_LpoIndex.Length);
                            if (sL_Ordnung.Substring(sL_Ordnung.Length - 1, 1) == ".")
                                sL_Ordnung = sL_Ordnung.Substring(0, sL_Ordnung.Length - 1);
                        }
                        if (!string.IsNullOrEmpty(sL_Titel))
                        {
                            // A new category chain is needed only when the title changes; a change
                            // of index alone just updates the remembered index.
                            if (!sL_Titel.Equals(sL_OldOrdnung) || !sL_LpoIndex.Equals(sL_OldIndex))
                            {
                                if (!sL_Titel.Equals(sL_OldOrdnung))
                                {
                                    //Ordnungsbereiche zerlegen
                                    clBody = clP_Body;
                                    // The chain is built again from clP_Body for every new title.
                                    // Each non-empty token becomes a category with that token as
                                    // RNoPart, nested in the previous category's body. Titles
                                    // "01.02" and then "01.03" therefore yield two separate
                                    // categories with RNoPart "01".
                                    string[] tokens = sL_Titel.Split('.');
                                    for (int i = 0; i <= tokens.Length - 1; i++)
                                    {
                                        string astrTemp = tokens[i];
                                        if (!string.IsNullOrEmpty(astrTemp))
                                        {
                                            if (clBody != null)
                                            {
                                                GaebToolBoxV330.GX_BoQCtgyQD clBoQCtgy = clBody.create_BoQCtgy();
                                                if (clBoQCtgy != null)
                                                {
                                                    clBoQCtgy.att_ID = "ID" + nG_Index++.ToString();
                                                    clBoQCtgy.att_RNoPart = astrTemp;
                                                    clBody = clBoQCtgy.create_BoQBody();
                                                    // A missing body ends the token loop with bL_Ret
                                                    // false.
                                                    if (clBody == null)
                                                    {
                                                        bL_Ret = false;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        if (!bL_Ret)
                                            break;
                                    }
                                    if (clBody != null)
                                    {
                                        // Items of this title go into a fresh item list in the
                                        // deepest category; if that list cannot be created, the
                                        // row loop ends.
                                        clItemlist = clBody.create_Itemlist();
                                        if (clItemlist == null)
                                        {
                                            bL_Ret = false;
                                            break;
                                        }
                                    }
                                }
                                sL_OldOrdnung = sL_Titel;
                                sL_OldIndex = sL_LpoIndex;
                            }

                            // The rows are sorted, so duplicates of one ordnung are adjacent and
                            // only the first creates an item. The select passes the item all rows
                            // whose ordnung starts with this one, and, when there is an index,
                            // also ends with it.
                            if (!sL_LpoOrdnung.Equals(sL_OldLpoOrdnung))
                            {
                                //Item anlegen
                                if (!string.IsNullOrEmpty(sL_OldIndex))
                                    bL_Ret = Fkt_X31CreateItem(clItemlist, clGaeb.X31Table.Select(string.Format("c_lpo_ordnung like '{0}%' AND c_lpo_ordnung like '%{1}'", sL_LpoOrdnung, sL_OldIndex), "c_lpo_ordnung"), sL_Ordnung, sL_OldIndex);
                                else
                                {
                                    bL_Ret = Fkt_X31CreateItem(clItemlist, clGaeb.X31Table.Select(string.Format("c_lpo_ordnung like '{0}%'", sL_LpoOrdnung), "c_lpo_ordnung"), sL_Ordnung, "");
                                }
                                sL_OldLpoOrdnung = sL_LpoOrdnung;
                            }
                        }
                        else
                        {
                            if (!sL_LpoOrdnung.Equals(sL_OldLpoOrdnung))
                            {
                                // Rows without a title share one item list on clP_Body, created
                                // with the first such row.
                                if (clItemlist == null)
                                {
                                    clItemlist = clP_Body.create_Itemlist();
                                    if (clItemlist == null)
                                    {
                                        bL_Ret = false;
                                        break;
                                    }
                                }
                                // With an index, rows are selected with the cut item number as
                                // prefix and the index as suffix. Without one, the LIKE pattern
                                // has no wildcard and matches the ordnung exactly.
                                if (!string.IsNullOrEmpty(sL_LpoIndex))
                                    bL_Ret = Fkt_X31CreateItem(clItemlist, clGaeb.X31Table.Select(string.Format("c_lpo_ordnung like '{0}%' AND c_lpo_ordnung like '%{1}'", sL_Ordnung, sL_LpoIndex), "c_lpo_ordnung"), sL_Ordnung, sL_LpoIndex);
                                else
                                {
                                    bL_Ret = Fkt_X31CreateItem(clItemlist, clGaeb.X31Table.Select(string.Format("c_lpo_ordnung like '{0}'", sL_LpoOrdnung), "c_lpo_ordnung"), sL_Ordnung, "");
                                }
                            }
                            sL_OldLpoOrdnung = sL_LpoOrdnung;
                            sL_OldIndex = sL_LpoIndex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_X31InsertTitel", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                bL_Ret = false;
                Error = "Fkt_X31InsertTitel" + ex.Message;
            }
            // The result is logged on every exit, including after an exception.
            clLog.Write("Fkt_X31InsertTitel", "Ende mit " + bL_Ret.ToString());
            return bL_Ret;
        }

        /**
        * @name Fkt_X31CreateItem()
        * @brief Erzeug eine Position in der X31
        * @retval
        * @param clItemlist Parent
        * @return True, falls XML-Struktur erzeugt werden konnte.
        */
        private bool Fkt_X31CreateItem(GaebToolBoxV330.GX_ItemlistQD clItemlistQD, DataRow[] hL_X31Rows, string sP_Ordnung, string sP_Index)
        {
            bool bL_Ret = true;
            try
            {
                // The item takes the next ID from the shared counter before its number is set.
                GaebToolBoxV330.GX_ItemQD clItem = clItemlistQD.create_Item();
                if (clItem != null)
                {
                    clItem.att_ID = "ID" + nG_Index++.ToString();
                    // Without an index the item number is the last segment after the dot of the
                    // first row. With an index it is sP_Ordnung, which the caller has already cut
                    // free of the index and a dot in front of it. Example: "01.02.0010A" and
                    // "01.02.0010.A" with index "A" both give RNoPart "0010". At least one row is
                    // needed; with none the indexer throws and the catch returns false.
                    string sL_Ordnung = hL_X31Rows[0]["C_LPO_ORDNUNG"].ToString();
                    if (sL_Ordnung.Contains("."))
                    {
                        sL_Ordnung = sL_Ordnung.Substring(sL_Ordnung.LastIndexOfAny(new char[] { '.' }) + 1);
                    }
                    if (string.IsNullOrEmpty(sP_Index))
                        clItem.att_RNoPart = sL_Ordnung;
                    else
                        clItem.att_RNoPart = sP_Ordnung;
                    if (!string.IsNullOrEmpty(sP_Index))
                    {
                        clItem.att_RNoIndex = sP_Index;
                    }
                    // One QDetermItem with a QTakeoff is added per passed row, in the order
                    // passed, and each carries that row's C_X31_ZEILE as its Row attribute.
                    GaebToolBoxV330.GX_QtyDeterm clQtyDeterm = clItem.create_QtyDeterm();
                    if (clQtyDeterm != null)
                    {
                        foreach (DataRow X31Row in hL_X31Rows)
                        {
                            string[] tokens = X31Row["C_LPO_ORDNUNG"].ToString().Split('.');
                            GaebToolBoxV330.GX_QDetermItem clQDetermItem = clQtyDeterm.create_QDetermItem();
                            if (clQDetermItem != null)
                            {
                                GaebToolBoxV330.GX_QTakeoff clQTakeoff = clQDetermItem.create_QTakeoff();
                                if (clQTakeoff != null)
                                {
                                    //für Kapitel-Nr.
                                    clQTakeoff.att_Row = X31Row["C_X31_ZEILE"].ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_X31CreateItemlist", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                bL_Ret = false;
                Error = "Fkt_X31CreateItemlist" + ex.Message;
            }
            return bL_Ret;
        }
        /// <summary>
        /// Um den EG-Ersteller in die X31 zu schreiben
        /// </summary>
        /// <param name="clQtyDetermInfo"></param>
        private bool Fkt_GaebX31Adress(GaebToolBoxV330.GX_QtyDetermInfo clQtyDetermInfo, string sP_AdrTyp)
        {
            bool bL_Ret = true;
            try
            {
                // With a null info object, or with no address row of the given type, nothing is
                // written and the result is still true.
                if (clQtyDetermInfo != null)
                {
                    // sP_AdrTyp is placed in quotes in the filter; only the first matching row is
                    // used.
                    DataRow[] foundRows = clGaeb.AdrTable.Select("c_adr_typ_adresse = '" + sP_AdrTyp + "'" + "", "");
                    if (foundRows.Length != 0)
                    {
                        DataRow clRow = foundRows[0];
                        // The type decides the node: the creator constant gives a Creator, and any
                        // other value gives a Profiler.
                        GaebToolBoxV330.GX_Address clAddress = sP_AdrTyp.Equals(CKonstante.ADR_TYP_CREATOR) ? clQtyDetermInfo.create_Creator() : clQtyDetermInfo.create_Profiler();
                        if (clAddress != null)
                        {
                            // Fields that are DBNull are left unset; the others are cut to the
                            // length constant named beside them.
                            if (!(clRow["c_adr_name1"] == DBNull.Value)) clAddress.Name1 = CGlobal.Fkt_CutString(clRow["c_adr_name1"].ToString(), CKonstante.tgNormalizedString40);
                            if (!(clRow["c_adr_name2"] == DBNull.Value)) clAddress.Name2 = CGlobal.Fkt_CutString(clRow["c_adr_name2"].ToString(), CKonstante.tgNormalizedString40);
                            if (!(clRow["c_adr_plz"] == DBNull.Value)) clAddress.PCode = CGlobal.Fkt_CutString(clRow["c_adr_plz"].ToString(), CKonstante.tgNormalizedString20);
                            if (!(clRow["c_adr_ort"] == DBNull.Value)) clAddress.City = CGlobal.Fkt_CutString(clRow["c_adr_ort"].ToString(), CKonstante.tgNormalizedString40);
                            if (!(clRow["c_adr_strasse"] == DBNull.Value)) clAddress.Street = CGlobal.Fkt_CutString(clRow["c_adr_strasse"].ToString(), CKonstante.tgNormalizedString40);
                            if (!(clRow["c_adr_tel1"] == DBNull.Value)) clAddress.Phone = CGlobal.Fkt_CutString(clRow["c_adr_tel1"].ToString(), CKonstante.tgNormalizedString20);
                            if (!(clRow["c_adr_btx"] == DBNull.Value)) clAddress.Email = CGlobal.Fkt_CutString(clRow["c_adr_btx"].ToString(), CKonstante.tgNormalizedString256);
                            if (!(clRow["c_adr_steuerid"] == DBNull.Value)) clAddress.VATID = CGlobal.Fkt_CutString(clRow["c_adr_steuerid"].ToString(), CKonstante.tgNormalizedString80);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_GaebX31Adress", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                bL_Ret = false;
                Error = "Fkt_GaebX31Adress" + ex.Message;
            }
            return bL_Ret;
        }
        /// <summary>
        /// Die Funktion schreibt den Datensatz "00" also die Gaeb-Info und den AWARD in die Gaeb Xml-Datei
        /// </summary>
        /// <returns>The function returns true if successful, false if not</returns> 
        private bool InsertLvs()
        {
            // Writes the project info and then either the invoice (phase "89") or an award. The
            // award gets owner, contractor, preface and closing text, and a BoQ with info, totals,
            // breakdown and catalogs, ending with the first body for InsertTit. Steps before the
            // BoQ record a failure but keep going.
            bool bL_Ret = true;
            try
            {
                // Only the first LV row is used. The first project-analysis row, if there is one,
                // supplies the totals when there is no bidder.
                DataRow[] foundRows = clGaeb.LvsTable.Select("", "");
                DataRow[] foundPrjanRows = clGaeb.PrjanTable.Select("", "");
                if (foundRows.Length != 0)
                {
                    DataRow clRow = foundRows[0];
                    {
                        // The project info comes from the LV row: name, short name, currency and
                        // currency label, each cut to its length constant.
                        GaebToolBoxV330.GX_PrjInfo clPrjInfo = clG_GaebToolBox.create_PrjInfo();
                        if (clPrjInfo != null)
                        {
                            clPrjInfo.LblPrj = CGlobal.Fkt_CutString(clRow["c_projektbez"].ToString(), CKonstante.tgNormalizedString60);
                            clPrjInfo.NamePrj = CGlobal.Fkt_CutString(clRow["c_projektkuerzel"].ToString(), CKonstante.tgNormalizedString8);
                            clPrjInfo.Cur = CGlobal.Fkt_CutString(clRow["c_waehrung"].ToString(), CKonstante.tgNormalizedString4);
                            clPrjInfo.CurLbl = CGlobal.Fkt_CutString(clRow["c_waehrungbez"].ToString(), CKonstante.tgNormalizedString50);
                        }
                    }
                    //clAward Award aufsetzen
                    if (COptionen.stcG_Optionen.sPhase == "89")
                    {
                        // In phase "89" an invoice is written instead of an award, and the result
                        // of Invoice is this method's result; nothing further below runs on that
                        // path.
                        bL_Ret = Invoice();
                    }
                    else
                    {
                        GaebToolBoxV330.GX_Award clAward = clG_GaebToolBox.create_Award();
                        if (clAward != null)
                        {
                            // The award's DP is the phase itself.
                            clAward.DP = COptionen.stcG_Optionen.sPhase;
                            GaebToolBoxV330.GX_AwardInfo clAwardInfo = clAward.create_AwardInfo();
                            if (clAwardInfo != null)
                            {
                                clAwardInfo.Cur = CGlobal.Fkt_CutString(clRow["c_waehrung"].ToString(), CKonstante.tgNormalizedString4);
                                clAwardInfo.CurLbl = CGlobal.Fkt_CutString(clRow["c_waehrungbez"].ToString(), CKonstante.tgNormalizedString50);
                                // Dates are set only when present; CTime converts them to the
                                // toolbox date format.
                                if (!(clRow["c_lvs_angebdat"] == DBNull.Value))
                                    clAwardInfo.BidDate = CTime.Fkt_ToDateFormat(clRow["c_lvs_angebdat"].ToString(), CKonstante.tgDate);
                                if (!(clRow["c_lvs_zuschldat"] == DBNull.Value))
                                    clAwardInfo.EvalEnd = CTime.Fkt_ToDateFormat(clRow["c_lvs_zuschldat"].ToString(), CKonstante.tgDate);
                            }
                            else
                            {
                                bL_Ret = false;
                                Error = "InsertLvs: clAwardInfo konnte nicht erzeugt werden";
                            }
                            //clOwn setzen
                            if (Fkt_AdrCount() > 0)
                            {
                                // An owner is written only when the address table has rows, and
                                // Fkt_Adr takes the first one. A failure here sets false but the
                                // method goes on; the BoQ further down is then skipped.
                                GaebToolBoxV330.GX_OWN clOwn = clAward.create_OWN();
                                if (clOwn != null)
                                {
                                    GaebToolBoxV330.GX_Address clAdress = clOwn.create_Address();
                                    if (clAdress != null)
                                    {
                                        Fkt_Adr(clAdress);
                                    }
                                    else
                                    {
                                        bL_Ret = false;
                                        Error = "InsertLvs: clAdress konnte nicht erzeugt werden";
                                    }
                                }
                                else
                                {
                                    bL_Ret = false;
                                    Error = "InsertLvs: clOwn konnte nicht erzeugt werden";
                                }
                            }
                            // clCTR setzen
                            if (Fkt_BietCount() > 0)
                            {
                                // The contractor block is written only when bidder rows exist;
                                // Fkt_Biet fills it from the first one.
                                GaebToolBoxV330.GX_CTR clCtr = clAward.create_CTR();
                                if (clCtr != null)
                                {
                                    GaebToolBoxV330.GX_Address clAdress = clCtr.create_Address();
                                    if (clAdress != null)
                                    {
                                        Fkt_Biet(clAdress);
                                    }
                                    else
                                    {
                                        bL_Ret = false;
                                        Error = "InsertLvs: clAdress konnte nicht erzeugt werden";
                                    }
                                }
                                else
                                {
                                    bL_Ret = false;
                                    Error = "InsertLvs: clOwn konnte nicht erzeugt werden";
                                }
                            }
                            // A text length that is missing or not a number counts as 0, and then
                            // no preface is written.
                            int nL_Len = 0;
                            int.TryParse(clRow["i_lvs_textlen"].ToString(), out nL_Len);
                            if (nL_Len > 0)
                            {
                                // The preface goes into the award's AddText unless
                                // text-determination rows exist for title 0 and item 0 and the
                                // output is RTF. In that case it is written later as a remark in
                                // the first body, with its merge fields turned into bookmarks.
                                if (!Fkt_TextenthältMergefield("0", "0") || !COptionen.IsRtfDocument)
                                {
                                    GaebToolBoxV330.GX_AddText clText = clAward.create_AddText();
                                    if (clText != null)
                                    {
                                        string sL_RtfText = ConvertObjectToString(clRow["l_lvs_vorwort"]);
                                        GaebToolBoxV330.GX_FText clFtext = clText.create_DetailAddText();
                                        // RTF output keeps the stored RTF; otherwise GetPlainText
                                        // reduces it to plain text.
                                        if (COptionen.IsRtfDocument)
                                            clFtext.gRtf = sL_RtfText;
                                        else
                                            clFtext.gText = GetPlainText(sL_RtfText);
                                    }
                                    else
                                    {
                                        bL_Ret = false;
                                        Error = "InsertLvs: clText konnte nicht erzeugt werden";
                                    }
                                }
                            }
                            // The closing text goes to the toolbox root, not to the award.
                            string sL_Nachsatz = ConvertObjectToString(clRow["l_lvs_nachsatz"]);
                            //clText lvs_nachsatz
                            if (!string.IsNullOrEmpty(sL_Nachsatz))
                            {
                                // The closing text is written only when it is not empty.
                                GaebToolBoxV330.GX_AddText clText = clG_GaebToolBox.create_AddText();
                                GaebToolBoxV330.GX_FText clFtext = clText.create_DetailAddText();
                                if (COptionen.IsRtfDocument)
                                    clFtext.gRtf = sL_Nachsatz;
                                else
                                    // gText - Problem wenn der Text länger als 255 Zeichen ist
                                    // wird nach PlainText gewandelt!!!
                                    clFtext.gText = GetPlainText(sL_Nachsatz);
                                    // Hier ist bei ausgiebigem Test ein Verlust von passus und passusok festgestellt worden.
                            }
                            // Wenn alles bisher funktioniert hat weiter mit dem BoQ
                            if (bL_Ret)
                            {
                                // The BoQ is created only when every step above succeeded;
                                // otherwise the award has no BoQ and false is returned.
                                GaebToolBoxV330.GX_BoQ clBoQ = clAward.create_BoQ();
                                if (clBoQ != null)
                                {
                                    // Fortschrittsanzeige aktualisieren
                                    if (frmWait != null)
                                        frmWait.SetStatus = string.Format("LV {0} {1}", clRow["C_LVS_ORDNUNG"].ToString(), clRow["C_LVS_BEZEICH"].ToString());

                                    // The BoQ takes the next shared ID.
                                    clBoQ.att_ID = "ID" + nG_Index++.ToString();
                                    //clBoQInfo 
                                    GaebToolBoxV330.GX_BoQInfo clBoQInfo = clBoQ.create_BoQInfo();
                                    if (clBoQInfo != null)
                                    {
                                        // Kept in clG_BoQInfo so that Fkt_ExistsCtlg can search
                                        // its catalogs.
                                        clG_BoQInfo = clBoQInfo;
                                        // Name and label both come from C_LVS_BEZEICH, cut with
                                        // the 8- and 60-character constants.
                                        clBoQInfo.Name = CGlobal.Fkt_CutString(clRow["C_LVS_BEZEICH"].ToString(), CKonstante.tgNormalizedString8);
                                        clBoQInfo.LblBoQ = CGlobal.Fkt_CutString(clRow["C_LVS_BEZEICH"].ToString(), CKonstante.tgNormalizedString60);
                                        clBoQInfo.Date = CGlobal.Fkt_FmtString(DateTime.Now, CKonstante.tgDate);
                                        // LblTime is first set from the current time and then
                                        // overwritten two lines below, so the value written is
                                        // "Stunden".
                                        clBoQInfo.LblTime = CGlobal.Fkt_CutString(DateTime.Now.ToString(CKonstante.tgTime), CKonstante.tgNormalizedString20);
                                        // OutlCompl is "AllTxt" when sKLText is "L" in either
                                        // case, and "OutTxt" otherwise.
                                        clBoQInfo.OutlCompl = COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? "AllTxt" : "OutTxt";
                                        clBoQInfo.LblTime = "Stunden";
                                        // Each known cost type takes the first free label slot
                                        // from 1 to 6. The slot gets the type and the label from
                                        // C_LVS_KSTBEZ1, C_LVS_KSTBEZ2 and so on, in list order.
                                        // Example: two types give LblUPComp1 with C_LVS_KSTBEZ1
                                        // and LblUPComp2 with C_LVS_KSTBEZ2. A seventh type finds
                                        // no free slot and is not written, though NoUPComps still
                                        // counts it. An unknown type throws, which makes InsertLvs
                                        // fail.
                                        int nL_KstArt = COptionen.stcG_Optionen.listKstArt.Count;
                                        if (nL_KstArt > 0)
                                        {
                                            clBoQInfo.NoUPComps = COptionen.stcG_Optionen.listKstArt.Count.ToString();
                                            //Es werden immer die ersten 6 Kostenarten genommen, es sind mehr als 6 nicht zulässig
                                            int nL_index = 1;
                                            foreach (string s in COptionen.stcG_Optionen.listKstArt)
                                            {
                                                MeldadorKst clKst = CGlobal.FindKst(s);
                                                if (clKst != null)
                                                {
                                                    GaebToolBoxV330.GX_LblUpComp clLblUpComp = null;
                                                    if (clBoQInfo.LblUPComp1() == null) 
                                                        clLblUpComp = clBoQInfo.create_LblUPComp1();
                                                    else if (clBoQInfo.LblUPComp2() == null) 
                                                        clLblUpComp = clBoQInfo.create_LblUPComp2();
                                                    else if (clBoQInfo.LblUPComp3() == null) 
                                                        clLblUpComp = clBoQInfo.create_LblUPComp3();
                                                    else if (clBoQInfo.LblUPComp4() == null) 
                                                        clLblUpComp = clBoQInfo.create_LblUPComp4();
                                                    else if (clBoQInfo.LblUPComp5() == null) 
                                                        clLblUpComp = clBoQInfo.create_LblUPComp5();
                                                    else if (clBoQInfo.LblUPComp6() == null) 
                                                        clLblUpComp = clBoQInfo.create_LblUPComp6();
                                                    if (clLblUpComp != null)
                                                    {
                                                        clLblUpComp.att_Type = clKst.type.ToString();
                                                        clLblUpComp.gValue = clRow[string.Format("C_LVS_KSTBEZ{0}", nL_index++)].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception(string.Format("Kostenart {0} ist unbekannt", s));
                                                }
                                            }
                                        }
                                        //Totals im Angebot 
                                        GaebToolBoxV330.GX_Totals clTotals = clBoQInfo.create_Totals();
                                        // All totals start at 0, so each is present even when no
                                        // source row fills it. With bidder rows, the first bidder
                                        // row overwrites them. Otherwise the LV row gives VAT and
                                        // discount percent, and the first project-analysis row
                                        // gives the amounts. Only non-DBNull columns overwrite a
                                        // value.
                                        if (clTotals != null)
                                        {
                                            clTotals.Total = CGlobal.Fkt_FmtString("0", 2);
                                            clTotals.TotalLSUM = CGlobal.Fkt_FmtString("0", 2);
                                            clTotals.DiscountAmt = CGlobal.Fkt_FmtString("0", 2);
                                            clTotals.VATAmount = CGlobal.Fkt_FmtString("0", 2);
                                            clTotals.TotalNet = CGlobal.Fkt_FmtString("0", 2);
                                            clTotals.TotalGross = CGlobal.Fkt_FmtString("0", 2);
                                            // Bieterinfos Sind aber nur bei Phase 81 vorhanden
                                            if (Fkt_BietCount() > 0)
                                            {
                                                DataRow clBietRow = Fkt_GetBietRow();
                                                if (clBietRow != null)
                                                {
                                                    if (!(clBietRow["r_biet_nettoangeb"] == DBNull.Value)) clTotals.Total = CGlobal.Fkt_FmtString(clBietRow["r_biet_nettoangeb"].ToString(), 2);
                                                    if (!(clBietRow["r_biet_mwst"] == DBNull.Value)) clTotals.VAT = CGlobal.Fkt_FmtString(clBietRow["r_biet_mwst"].ToString(), 2);
                                                    if (!(clBietRow["r_biet_brutto"] == DBNull.Value)) clTotals.TotalGross = CGlobal.Fkt_FmtString(clBietRow["r_biet_brutto"].ToString(), 2);
                                                    if (!(clBietRow["r_biet_nachlass"] == DBNull.Value)) clTotals.DiscountPcnt = CGlobal.Fkt_FmtString(clBietRow["r_biet_nachlass"].ToString(), 2);
                                                    if (!(clBietRow["r_biet_nachlasssum"] == DBNull.Value)) clTotals.DiscountAmt = CGlobal.Fkt_FmtString(clBietRow["r_biet_nachlasssum"].ToString(), 2);
                                                    if (!(clBietRow["r_biet_netto"] == DBNull.Value)) clTotals.TotalNet = CGlobal.Fkt_FmtString(clBietRow["r_biet_netto"].ToString(), 2);
                                                    if (!(clBietRow["r_biet_mwstsum"] == DBNull.Value)) clTotals.VATAmount = CGlobal.Fkt_FmtString(clBietRow["r_biet_mwstsum"].ToString(), 2);
                                                }
                                            }
                                            else
                                            {
                                                clTotals.VAT = CGlobal.Fkt_FmtString(clRow["r_lvs_mwst"].ToString(), 2);
                                                if (!(clRow["r_lvs_sonstp"] == DBNull.Value)) clTotals.DiscountPcnt = CGlobal.Fkt_FmtString(clRow["r_lvs_sonstp"].ToString(), 2);
                                                else if (!(clRow["r_lvs_sonstp"] == DBNull.Value)) clTotals.DiscountPcnt = CGlobal.Fkt_FmtString(clRow["r_vat"].ToString(), 2);

                                                if (foundPrjanRows.Length != 0)
                                                {
                                                    DataRow clPrjRow = foundPrjanRows[0];
                                                    {
                                                        if (!(clPrjRow["r_prjan_nettoangeb"] == DBNull.Value)) clTotals.Total = CGlobal.Fkt_FmtString(clPrjRow["r_prjan_nettoangeb"].ToString(), 2);
                                                        if (!(clPrjRow["r_prjan_pauschal"] == DBNull.Value)) clTotals.TotalLSUM = CGlobal.Fkt_FmtString(clPrjRow["r_prjan_pauschal"].ToString(), 2);
                                                        if (!(clPrjRow["r_prjan_nachlass"] == DBNull.Value)) clTotals.DiscountAmt = CGlobal.Fkt_FmtString(clPrjRow["r_prjan_nachlass"].ToString(), 2);
                                                        if (!(clPrjRow["r_prjan_mwstsum"] == DBNull.Value)) clTotals.VATAmount = CGlobal.Fkt_FmtString(clPrjRow["r_prjan_mwstsum"].ToString(), 2);
                                                        if (!(clPrjRow["r_prjan_netto"] == DBNull.Value)) clTotals.TotalNet = CGlobal.Fkt_FmtString(clPrjRow["r_prjan_netto"].ToString(), 2);
                                                        if (!(clPrjRow["r_prjan_brutto"] == DBNull.Value)) clTotals.TotalGross = CGlobal.Fkt_FmtString(clPrjRow["r_prjan_brutto"].ToString(), 2);
                                                    }
                                                }
                                            }
                                            clLog.Write("InsertLvs", string.Format("Summe Total = {0}", dG_SumTotal));
                                        }
                                        // The ordnung is normalised and stored before
                                        // FktCreateBoQbkdn, which writes one breakdown per level
                                        // and fills sG_BereichMuster for InsertTit.
                                        sG_LvsOrdnung = clRow["C_LVS_ORDNUNG"].ToString();
                                        //Ordnung übernehmen
                                        sG_LvsOrdnung = CGlobal.Fkt_CheckLvsOrdnung(sG_LvsOrdnung);
                                        //BoQInfo BoqBkdn anlegen
                                        bL_Ret = FktCreateBoQbkdn(clBoQInfo, GaebToolBoxV330.G_Object.ClassID_BoQInfo, clRow);
                                    }
                                    else
                                    {
                                        bL_Ret = false;
                                        Error = "InsertLvs: clBoQInfo konnte nicht erzeugt werden";
                                    }
                                    //Ctlg
                                    System.Collections.ArrayList clUniqueIk = new System.Collections.ArrayList();
                                    // Distinct c_app_lokalnr values, in table order, become
                                    // catalogs IK1, IK2 and so on, and each is also stored in
                                    // tgCtlgGroup. Example: rows with "A", "B", "A" give IK1 named
                                    // "A" and IK2 named "B".
                                    foreach (DataRow clAppRow in clGaeb.AppTable.Select("", ""))
                                    {
                                        if (clUniqueIk.Count == 0 || !clUniqueIk.Contains(clAppRow["c_app_lokalnr"].ToString()))
                                        {
                                            clUniqueIk.Add(clAppRow["c_app_lokalnr"].ToString());
                                        }
                                    }
                                    int nL_Series = 1;
                                    foreach (string sL_IK in clUniqueIk)
                                    {
                                        GaebToolBoxV330.GX_Ctlg clCtlgBoQ = clBoQInfo.create_Ctlg();
                                        if (clCtlgBoQ != null)
                                        {
                                            clCtlgBoQ.CtlgID = string.Format("IK{0}", nL_Series++);
                                            clCtlgBoQ.CtlgType = "cost group DIN 276-81";
                                            clCtlgBoQ.CtlgName = sL_IK;
                                            tgCtlgGroup.Add(new CtgCtlg(clCtlgBoQ.CtlgID, clCtlgBoQ.CtlgType, clCtlgBoQ.CtlgName));
                                        }
                                    }
                                    //BoQ BoqBody anlegen
                                    dG_Total = 0;
                                    // dG_Total starts from 0 for the title walk. This body is
                                    // where InsertTit starts; the preface remark, if any, is its
                                    // first child.
                                    clG_FirstBoQBody = clBoQ.create_BoQBody();
                                    if (clG_FirstBoQBody != null)
                                    {
                                        if (nL_Len > 0)
                                        {
                                            // Unlike the check for the AddText, this one does not
                                            // look at IsRtfDocument. Whenever text-determination
                                            // rows exist for title 0 and item 0, the preface is
                                            // written here as a remark, with its merge fields
                                            // turned into bookmarks.
                                            if (Fkt_TextenthältMergefield("0", "0"))
                                            {
                                                GaebToolBoxV330.GX_Remark clText = clG_FirstBoQBody.create_Remark();
                                                if (clText != null)
                                                {
                                                    clText.att_ID = "ID" + nG_Index++.ToString();
                                                    GaebToolBoxV330.GX_Description clTextGx = clText.create_Description();
                                                    if (clTextGx != null)
                                                    {
                                                        string sL_RtfText = ConvertObjectToString(clRow["l_lvs_vorwort"]);
                                                        clTextGx.gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark("0", "0", sL_RtfText), "");
                                                    }
                                                }
                                                else
                                                {
                                                    bL_Ret = false;
                                                    Error = "InsertLvs: clText konnte nicht erzeugt werden";
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    bL_Ret = false;
                                    Error = "InsertLvs: clBoQ konnte nicht erzeugt werden";
                                }
                            }
                        }
                        else
                        {
                            Error = "InsertLvs: clAward konnte nicht erzeugt werden";
                            bL_Ret = false;
                        }
                    }
                }
                else
                {
                    bL_Ret = false;
                    Error = "InsertLvs: Es wurde kein LV Datensatz gefunden";
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("InsertLvs", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                bL_Ret = false;
                Error = "InsertLvs" + ex.Message;
            }
            return bL_Ret;
        }  // InsertLvs

        /// <summary>
        /// Die Prozedur schreibt den Datensatz "89" also die Invoice in die Gaeb Xml-Datei
        /// </summary>
        private bool Invoice()
        {
            // Builds the phase "89" invoice from its own tables: header, creator, recipient,
            // shares, BoQ, payments and terms.
            bool bL_Ret = true;
            try
            {
                // All four required tables are checked before the method stops, so Error holds the
                // message of the last empty one.
                DataRow[] foundHeaderRows = clGaeb.InvHeaderTable.Select("", "");
                if (foundHeaderRows == null || foundHeaderRows.Length == 0)
                {
                    Error = "Invoice: Es konnten keine Daten für den Inv_Header ermittelt werden";
                    bL_Ret = false;
                }
                DataRow[] foundCreatorRows = clGaeb.InvCreatorTable.Select("", "");
                if (foundCreatorRows == null || foundCreatorRows.Length == 0)
                {
                    Error = "Invoice: Es konnten keine Daten für den Inv_Creator ermittelt werden";
                    bL_Ret = false;
                }
                DataRow[] foundRecipientRows = clGaeb.InvRecipientTable.Select("", "");
                if (foundRecipientRows == null || foundRecipientRows.Length == 0)
                {
                    Error = "Invoice: Es konnten keine Daten für den Inv_Recipient ermittelt werden";
                    bL_Ret = false;
                }
                DataRow[] foundLvsRows = clGaeb.LvsTable.Select("", "");
                if (foundLvsRows == null || foundLvsRows.Length == 0)
                {
                    Error = "Invoice: Es konnten keine Daten für den Lvs ermittelt werden";
                    bL_Ret = false;
                }
                // Only when all four tables have rows is the first row of each used.
                if (bL_Ret)
                {
                    DataRow clInvHeaderRow = foundHeaderRows[0];
                    DataRow clCreatorRow = foundCreatorRows[0];
                    DataRow clRecipientRow = foundRecipientRows[0];
                    DataRow clLvsRow = foundLvsRows[0];
                    #region Erstellung der Invoice
                    //clInvoice
                    GaebToolBoxV330.GX_Invoice clInvoice = clG_GaebToolBox.create_Invoice();
                    if (clInvoice != null)
                    {
                        clInvoice.DP = COptionen.stcG_Optionen.sPhase;
                        // The gross total comes from the header row, formatted to 2 decimals.
                        clInvoice.TotalGross = CGlobal.Fkt_FmtString(clInvHeaderRow["r_brutto"].ToString(), 2);
                        //clInvoiceHeader setzen
                        GaebToolBoxV330.GX_InvoiceHeader clInvoiceHeader = clInvoice.create_InvoiceHeader();
                        if (clInvoiceHeader != null)
                        {
                            // Header: the number is cut to its length constant, the invoice and
                            // service dates go through CTime, and the invoice type is mapped by
                            // CGaebTypes from c_rech_type.
                            clInvoiceHeader.InvoiceNo = CGlobal.Fkt_CutString(clInvHeaderRow["c_ral_nr"].ToString(), CKonstante.tgNormalizedString80);
                            clInvoiceHeader.InvoiceDate =
                                CTime.Fkt_ToDateFormat(clInvHeaderRow["d_ral_datum"].ToString(), CKonstante.tgDate);
                            clInvoiceHeader.InvoiceType =
                                CGaebTypes.fGetInvoiceType(clInvHeaderRow["c_rech_type"].ToString());
                            clInvoiceHeader.ServiceProvisionStartDate =
                                CTime.Fkt_ToDateFormat(clInvHeaderRow["d_ral_blei"].ToString(), CKonstante.tgDate);
                            clInvoiceHeader.ServiceProvisionEndDate =
                                CTime.Fkt_ToDateFormat(clInvHeaderRow["d_ral_elei"].ToString(), CKonstante.tgDate);
                        }
                        else
                        {
                            Error = "InsertLvs: clInvoiceHeader konnte nicht erzeugt werden";
                            bL_Ret = false;
                        }
                        //clInvoiceCreator setzen
                        GaebToolBoxV330.GX_InvoiceCreator clInvoiceCreator = clInvoice.create_InvoiceCreator();
                        if (clInvoiceCreator != null)
                        {
                            // The creator's tax number is always set. InvAdress fills the address;
                            // it is called with true here and with false for the recipient.
                            clInvoiceCreator.TaxNo = CGlobal.Fkt_CutString(clCreatorRow["c_adr_steuerid"].ToString(), CKonstante.tgNormalizedString80);
                            if (!clGaebOject.InvAdress(clCreatorRow, clInvoiceCreator, true))
                            {
                                bL_Ret = false;
                                Error = clGaebOject.Error;
                            }
                        }
                        else
                        {
                            Error = "Invoice: clInvoiceCreator konnte nicht erzeugt werden";
                            bL_Ret = false;
                        }
                        //clInvoiceRecipient setzen
                        if (bL_Ret)
                        {
                            // The recipient and everything after it are written only when header
                            // and creator succeeded.
                            GaebToolBoxV330.GX_InvoiceRecipient clInvoiceRecipient = clInvoice.create_InvoiceRecipient();
                            if (clInvoiceRecipient != null)
                            {
                                // The recipient's tax number is optional and is set only when it
                                // is not empty.
                                if (clRecipientRow["c_adr_steuerid"] != null &&
                                    !String.IsNullOrEmpty(clRecipientRow["c_adr_steuerid"].ToString()))
                                    clInvoiceRecipient.TaxNo = CGlobal.Fkt_CutString(clRecipientRow["c_adr_steuerid"].ToString(), CKonstante.tgNormalizedString80);
                                if (!clGaebOject.InvAdress(clRecipientRow, clInvoiceRecipient, false))
                                {
                                    bL_Ret = false;
                                    Error = clGaebOject.Error;
                                }
                            }
                            else
                            {
                                Error = "Invoice: clInvoiceRecipient konnte nicht erzeugt werden";
                                bL_Ret = false;
                            }
                            //clInvoiceShare setzen
                            DataRow[] foundShareRows = clGaeb.InvShareTable.Select("", "");
                            // Each share row becomes an InvoiceShare. If mapping the type throws,
                            // the error is only logged and the share is still written.
                            foreach (DataRow shareRow in foundShareRows)
                            {
                                GaebToolBoxV330.GX_InvoiceShare clInvoiceShare = clInvoice.create_InvoiceShare();
                                if (clInvoiceShare != null)
                                {
                                    try
                                    {
                                        clInvoiceShare.InvoiceShareType =
                                            CGaebTypes.fGetShareType(shareRow["c_type"].ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        clLog.WriteException("Invoice InvoiceShareType", ex,
                                            string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                                    }
                                    // Optionales Attribut - CounterClaim - wenn gefüllt, dann muss es mit "Yes" gefüllt sein
                                    // Wird ansonsten übergangen!
                                    string sL_CounterClaim = shareRow["c_counterclaim"].ToString();
                                    if (!String.IsNullOrEmpty(sL_CounterClaim) && sL_CounterClaim.Equals("Yes"))
                                        clInvoiceShare.CounterClaim = sL_CounterClaim;

                                    // Pflichtangabe Description
                                    clInvoiceShare.Description = CGlobal.Fkt_CutString(shareRow["c_text"].ToString(), CKonstante.NUM_CHARLEN);
                                    // Pflichtangabe Total oder Percent entweder oder wird überprüft
                                    if ((shareRow["r_Total"] == null || String.IsNullOrEmpty(shareRow["r_Total"].ToString())) &&
                                        (shareRow["r_percent"] == null || String.IsNullOrEmpty(shareRow["r_percent"].ToString())))
                                    {
                                        // A share with neither amount nor percent ends the share
                                        // loop with an error.
                                        Error = "Invoice: clInvoiceShare keine Angabe zu Betrag und Prozent";
                                        bL_Ret = false;
                                        break;
                                    }
                                    else
                                    {
                                        // Either value or both are written: Total with 2 decimals,
                                        // Percent with 6.
                                        if (shareRow["r_Total"] != null && !String.IsNullOrEmpty(shareRow["r_Total"].ToString()))
                                            clInvoiceShare.Total = CGlobal.Fkt_FmtString(shareRow["r_Total"].ToString(), 2);
                                        if (shareRow["r_percent"] != null && !String.IsNullOrEmpty(shareRow["r_percent"].ToString()))
                                            clInvoiceShare.Percent = CGlobal.Fkt_FmtString(shareRow["r_percent"].ToString(), 6);
                                    }
                                }
                                else
                                {
                                    Error = "Invoice: clInvoiceShare konnte nicht erzeugt werden";
                                    bL_Ret = false;
                                    break;
                                }
                            }
                            // FktCreateBoQ adds the BoQ with totals and breakdown under the
                            // invoice and sets clG_FirstBoQBody, where the title walk later places
                            // the items. Its result is superseded by the Error test at the end.
                            bL_Ret = FktCreateBoQ(clInvoice, GaebToolBoxV330.G_Object.ClassID_Invoice);

                            //clPaymentMade setzen
                            DataRow[] foundPaymentRows = clGaeb.InvPaymentTable.Select("", "");
                            // Each payment row needs VAT, net amount, payment date and invoice
                            // number. The first missing value ends the loop with an error, after
                            // that row's payment node has been created.
                            foreach (DataRow paymentRow in foundPaymentRows)
                            {
                                GaebToolBoxV330.GX_PaymentMade clPaymentMade = clInvoice.create_PaymentMade();
                                if (clPaymentMade != null)
                                {
                                    if (paymentRow["r_sum_mwst"] == null || String.IsNullOrEmpty(paymentRow["r_sum_mwst"].ToString()))
                                    {
                                        Error = "Invoice: Es konnten keine Daten für den Inv_Payment Mwst ermittelt werden";
                                        bL_Ret = false;
                                        break;
                                    }
                                    if (paymentRow["r_netto"] == null || String.IsNullOrEmpty(paymentRow["r_netto"].ToString()))
                                    {
                                        Error = "Invoice: Es konnten keine Daten für den Inv_Payment Netto ermittelt werden";
                                        bL_Ret = false;
                                        break;
                                    }
                                    if (paymentRow["d_zahlungsdatum"] == null || String.IsNullOrEmpty(paymentRow["d_zahlungsdatum"].ToString()))
                                    {
                                        Error = "Invoice: Es konnten keine Daten für den Inv_Payment Rechnungsdatum ermittelt werden";
                                        bL_Ret = false;
                                        break;
                                    }
                                    if (paymentRow["c_rechnr"] == null || String.IsNullOrEmpty(paymentRow["c_rechnr"].ToString()))
                                    {
                                        Error = "Invoice: Es konnten keine Daten für den Inv_Payment Rechnungsnummer ermittelt werden";
                                        bL_Ret = false;
                                        break;
                                    }
                                    // Payment amounts are formatted with 2 decimals and the date
                                    // goes through CTime. The payment type is mapped by
                                    // CGaebTypes, and the numbers and the note are cut to their
                                    // length constants.
                                    clPaymentMade.TotalVAT = CGlobal.Fkt_FmtString(paymentRow["r_sum_mwst"].ToString(), 2);
                                    clPaymentMade.DiscountAmt = CGlobal.Fkt_FmtString(paymentRow["r_sum_skonto"].ToString(), 2);
                                    clPaymentMade.DiscountVATAmt = CGlobal.Fkt_FmtString(paymentRow["r_sum_mwst_skonto"].ToString(), 2);
                                    clPaymentMade.Total = CGlobal.Fkt_FmtString(paymentRow["r_netto"].ToString(), 2);
                                    clPaymentMade.PaymentDate = CTime.Fkt_ToDateFormat(paymentRow["d_zahlungsdatum"].ToString(), CKonstante.tgDate);
                                    clPaymentMade.InvoiceType = CGaebTypes.fGetPaymentType(paymentRow["c_zahlungstyp"].ToString());
                                    clPaymentMade.InvoiceNo = CGlobal.Fkt_CutString(paymentRow["c_rechnr"].ToString(), CKonstante.tgNormalizedString40);
                                    clPaymentMade.PaymentNo = CGlobal.Fkt_CutString(paymentRow["c_zahlnr"].ToString(), CKonstante.tgNormalizedString40);
                                    clPaymentMade.PaymentNote = CGlobal.Fkt_CutString(paymentRow["c_bemerkung"].ToString(), CKonstante.tgNormalizedString256);
                                }
                            }
                            //clTerms setzen
                            DataRow[] foundTermRows = clGaeb.InvTermTable.Select("", "");
                            // Each term row gives a cash discount with a 6-decimal percent. Its
                            // date is set only when present, parsed by CConvert and formatted as a
                            // date.
                            foreach (DataRow termRow in foundTermRows)
                            {
                                GaebToolBoxV330.GX_CashDiscount clCashDiscount = clInvoice.create_Terms();
                                if (clCashDiscount != null)
                                {
                                    clCashDiscount.DiscountPcnt = CGlobal.Fkt_FmtString(termRow["R_PERCENT"].ToString(), 6);
                                    if (termRow["D_ZAHLUNGSZIEL"] != null && !String.IsNullOrEmpty(termRow["D_ZAHLUNGSZIEL"].ToString()))
                                    {
                                        DateTime clDateTime = clConvert.ToDate(termRow["D_ZAHLUNGSZIEL"].ToString());
                                        clCashDiscount.CashDiscDate = CGlobal.Fkt_FmtString(clDateTime, CKonstante.tgDate);
                                    }
                                }
                            }
                            // The result is decided by Error alone and is false whenever a message
                            // is set. Error is not reset in this method, so a message from an
                            // earlier step of the run also counts.
                            bL_Ret = (string.IsNullOrEmpty(Error));
                            if (!bL_Ret)
                                clLog.WriteAlways("Invoice", Error);
                        }
                    }
                    else
                    {
                        Error = "Invoice: clInvoice konnte nicht erzeugt werden";
                        bL_Ret = false;
                    }
                    #endregion Erstellung der Inovice
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Invoice", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                bL_Ret = false;
                Error = "Invoice" + ex.Message;
            }
            return bL_Ret;
        }
        /// <summary>
        /// Schreibt die Ordnungsbezeichnungen wie lvs_ordnung in wie hierarchie-länge und bezeichnung!
        /// </summary>
        /// <returns>The function returns true if successful, false if not</returns> 
        private bool FktCreateBoQbkdn(GaebToolBoxV330.G_Object clObject, int nP_ObjectID, DataRow hL_Row)
        {
            // Level counting restarts at 0; after the loop, nG_Ebene is the number of levels.
            bool bL_Ret = true;
            nG_Ebene = 0;
            int nL_Lot = 0;
            string sL_Text = "";
            string sL_Alignment = "left";
            GaebToolBoxV330.GX_BoQInfo clBoQInfo = null;
            GaebToolBoxV330.GX_BoQQD clQD = null;

            // The object ID selects the owner of the breakdowns: BoQInfo for an award, BoQQD for a
            // quantity determination.
            if (nP_ObjectID == GaebToolBoxV330.G_Object.ClassID_BoQInfo)
                clBoQInfo = (GaebToolBoxV330.GX_BoQInfo)clObject;
            else
                clQD = (GaebToolBoxV330.GX_BoQQD)clObject;
            // The loop runs once per dot-separated level of sG_LvsOrdnung. A level's pattern is
            // its width in wildcard dots, with an escaped dot in front after level 0. Example:
            // "11.22.PPPP" gives "..", "\..." and "\....." for levels 0 to 2. sG_BereichMuster has
            // 20 slots, so more levels throw out of this method to the caller's catch.
            foreach (string sL_Item in sG_LvsOrdnung.Split('.'))
            {
                // Jede Ebene die vom LPO Parsing abweicht wird in frmMain eingetragen
                sG_BereichMuster[nG_Ebene] = (nG_Ebene == 0 ? "" : @"\.") + STR_PLATZHALTER_EINZEICHEN.Substring(0, sL_Item.Length);
                nG_Ebene++;
                // Labels come from C_EBENEBEZ1 to C_EBENEBEZ5; deeper levels get an empty label.
                if (nG_Ebene <= 5)
                    sL_Text = hL_Row["C_EBENEBEZ" + nG_Ebene.ToString()].ToString();
                else
                    sL_Text = "";
                GaebToolBoxV330.GX_BoQBkdn clBoQBkdn = (clBoQInfo != null ? clBoQInfo.create_BoQBkdn() : clQD.create_BoQBkdn());
                if (clBoQBkdn != null)
                {
                    //wenn es eine LPO Ordnung ist
                    if (sL_Item.StartsWith("P"))
                    {
                        // A level starting with "P" is the item level. Its length does not count
                        // "I" characters, and a trailing "I" adds a separate Index breakdown of
                        // length 1, so "PPPPI" gives Item length 4 plus Index length 1. Without a
                        // level label, the item label is "Position".
                        string sL_Filter = sL_Item.Replace("I", "");
                        clBoQBkdn.Type = "Item";
                        clBoQBkdn.LblBoQBkdn = sL_Text == "" ? "Position" : CGlobal.Fkt_CutString(sL_Text, CKonstante.tgNormalizedString40);
                        clBoQBkdn.Length = (uint)sL_Filter.Length;
                        clBoQBkdn.Num = "No";
                        clBoQBkdn.Alignment = sL_Alignment;

                        //Falls es sich um eine Unterordnung handelt
                        if (sL_Item.EndsWith("I"))
                        {
                            GaebToolBoxV330.GX_BoQBkdn clBoQBkdn2 = (clBoQInfo != null ? clBoQInfo.create_BoQBkdn() : clQD.create_BoQBkdn());
                            if (clBoQBkdn != null)
                            {
                                clBoQBkdn2.Type = "Index";
                                clBoQBkdn2.LblBoQBkdn = "Index";
                                clBoQBkdn2.Length = 1;
                                clBoQBkdn2.Num = "No";
                                clBoQBkdn2.Alignment = sL_Alignment;
                            }
                        }
                    }
                    //oder wenn es eine LOT Ordnung ist
                    else if (sL_Item.StartsWith("L"))
                    {
                        // A level starting with "L" is a lot. Lots are counted, and more than one
                        // makes the method fail after all levels have been written.
                        clBoQBkdn.Type = "Lot";
                        clBoQBkdn.LblBoQBkdn = CGlobal.Fkt_CutString(sL_Text, CKonstante.tgNormalizedString40);
                        clBoQBkdn.Length = (uint)sL_Item.Length;
                        clBoQBkdn.Num = "No";
                        clBoQBkdn.Alignment = sL_Alignment;
                        nL_Lot++;
                    }
                    // oder wenn es eine Titel/Kapitel-Ordnung ist, Level-Nummer 1 bis 5
                    // Achtung, die Bezeichnung muss in die dazugehörige Titel/Tit-Struktur geschrieben werden Level 1-5!!!
                    else
                    {
                        // Any other first character makes an ordinary BoQ level with the segment's
                        // length.
                        clBoQBkdn.Type = "BoQLevel";
                        clBoQBkdn.LblBoQBkdn = CGlobal.Fkt_CutString(sL_Text, CKonstante.tgNormalizedString40);
                        clBoQBkdn.Length = (uint)sL_Item.Length;
                        clBoQBkdn.Num = "No";
                        clBoQBkdn.Alignment = sL_Alignment;
                    }
                }
                else
                {
                    // A breakdown that cannot be created stops the loop with false.
                    bL_Ret = false;
                    Error = "InsertLvs: clBoQBkdn konnte nicht erzeugt werden";
                    break;
                }
            }
            if (nL_Lot > 1)
            {
                bL_Ret = false;
                Error = "InsertLvs: Es darf maxminal nur eine Los-Ebene geben";
            }
            return bL_Ret;
        }  // FktCreateBoQbkdn

        /// <summary>
        /// Builds the invoice's BoQ: its ID, a BoQInfo from the first LV row, totals, and the same
        /// per-level breakdowns and patterns as FktCreateBoQbkdn, then the body the title walk
        /// starts from. For any other object ID it does nothing and returns true.
        /// </summary>
        private bool FktCreateBoQ(GaebToolBoxV330.G_Object clObject, int nP_ObjectID)
        {
            bool bL_Ret = true;
            string sL_Text = "";
            GaebToolBoxV330.GX_Invoice clInvoice = null;
            int nL_Lot = 0;
            string sL_Alignment = "left";
            if (nP_ObjectID == GaebToolBoxV330.G_Object.ClassID_Invoice)
                clInvoice = (GaebToolBoxV330.GX_Invoice)clObject;
            if (clInvoice != null)
            {
                // Invoice has already checked that the LV table has rows.
                DataRow[] foundLvsRows = clGaeb.LvsTable.Select("", "");
                DataRow clRow = foundLvsRows[0];
                //BoQ.. clAward
                GaebToolBoxV330.GX_BoQ clBoQ = clInvoice.create_BoQ();
                if (clBoQ != null)
                {
                    // The ordnung is normalised and stored before the breakdown loop reads it.
                    clBoQ.att_ID = "ID" + nG_Index++.ToString();
                    sG_LvsOrdnung = CGlobal.Fkt_CheckLvsOrdnung(clRow["C_LVS_ORDNUNG"].ToString());
                    //BoQ.. clBoQInfo 
                    GaebToolBoxV330.GX_BoQInfo clBoQInfo = clBoQ.create_BoQInfo();
                    if (clBoQInfo != null)
                    {
                        // Unlike in InsertLvs, the name is cut with the 20-character constant
                        // here.
                        clBoQInfo.Name = CGlobal.Fkt_CutString(clRow["C_LVS_BEZEICH"].ToString(), CKonstante.tgNormalizedString20);
                        clBoQInfo.LblBoQ = CGlobal.Fkt_CutString(clRow["C_LVS_BEZEICH"].ToString(), CKonstante.tgNormalizedString60);
                        clBoQInfo.Date = CGlobal.Fkt_FmtString(DateTime.Now, CKonstante.tgDate);
                        clBoQInfo.LblTime = CGlobal.Fkt_CutString(DateTime.Now.ToString(CKonstante.tgTime), CKonstante.tgNormalizedString20);
                        clBoQInfo.OutlCompl = COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? "AllTxt" : "OutTxt";
                        clBoQInfo.LblTime = "Stunden";
                        // VAT comes from r_lvs_mwst; when that is missing or formats to 0, r_vat
                        // is used.
                        double dL_WertMWST = 0;
                        if (!(clRow["r_lvs_mwst"] == DBNull.Value)) dL_WertMWST = CGlobal.Fkt_FmtString(clRow["r_lvs_mwst"].ToString(), 2);
                        if (dL_WertMWST == 0 && !(clRow["r_vat"] == DBNull.Value)) dL_WertMWST = CGlobal.Fkt_FmtString(clRow["r_vat"].ToString(), 2);
                        // CGaebObject.Create_GX_Total writes these totals into the BoQInfo. Its
                        // result becomes this method's result unless the lot check below fails.
                        CTotals clTotals = new CTotals
                                   {
                                       Total = CGlobal.Fkt_FmtString(clRow["r_total"].ToString(), 2),
                                       VAT = dL_WertMWST,
                                       DiscountPcnt = CGlobal.Fkt_FmtString(clRow["r_lvs_sonstp"].ToString(), 2),
                                       TotalNet = CGlobal.Fkt_FmtString(clRow["r_totalnet"].ToString(), 2),
                                       TotAfterDisc = CGlobal.Fkt_FmtString(clRow["r_totafterdisc"].ToString(), 2),
                                       DiscountAmt = CGlobal.Fkt_FmtString(clRow["r_discountamt"].ToString(), 2),
                                       TotalLSUM = CGlobal.Fkt_FmtString(clRow["r_totalsum"].ToString(), 2),
                                       VATAmount = CGlobal.Fkt_FmtString(clRow["r_vatamount"].ToString(), 2),
                                       TotalGross = CGlobal.Fkt_FmtString(clRow["r_totalgross"].ToString(), 2)
                                   };

                        CGaebObject clGaebObject = new CGaebObject();
                        bL_Ret = clGaebObject.Create_GX_Total(clTotals, clBoQInfo);

                        // Levels are handled as in FktCreateBoQbkdn, but nG_Ebene is not reset
                        // here, so the patterns are stored from its current value onward.
                        foreach (string sL_Item in sG_LvsOrdnung.Split('.'))
                        {
                            GaebToolBoxV330.GX_BoQBkdn clBoQBkdn = clBoQInfo.create_BoQBkdn();
                            if (clBoQBkdn != null)
                            {
                                // Jede Ebene die vom LPO Parsing abweicht wird in frmMain eingetragen
                                sG_BereichMuster[nG_Ebene] = (nG_Ebene == 0 ? "" : @"\.") + STR_PLATZHALTER_EINZEICHEN.Substring(0, sL_Item.Length);
                                nG_Ebene++;
                                if (nG_Ebene <= 5)
                                    sL_Text = clRow["C_EBENEBEZ" + nG_Ebene.ToString()].ToString();
                                else
                                    sL_Text = "";
                                //wenn es eine LPO Ordnung ist
                                if (sL_Item.StartsWith("P"))
                                {
                                    string sL_Filter = sL_Item.Replace("I", "");
                                    clBoQBkdn.Type = "Item";
                                    clBoQBkdn.LblBoQBkdn = (sL_Text == "" ? "Position" : CGlobal.Fkt_CutString(sL_Text, CKonstante.tgNormalizedString40));
                                    clBoQBkdn.Length = (uint)sL_Filter.Length;
                                    clBoQBkdn.Num = "No";
                                    clBoQBkdn.Alignment = sL_Alignment;

                                    //Falls es sich um eine Unterordnung handelt
                                    if (sL_Item.EndsWith("I"))
                                    {
                                        GaebToolBoxV330.GX_BoQBkdn clBoQBkdn2 = clBoQInfo.create_BoQBkdn();
                                        if (clBoQBkdn != null)
                                        {
                                            clBoQBkdn2.Type = "Index";
                                            clBoQBkdn2.LblBoQBkdn = "Index";
                                            clBoQBkdn2.Length = 1;
                                            clBoQBkdn2.Num = "No";
                                            clBoQBkdn2.Alignment = sL_Alignment;
                                        }
                                    }
                                }
                                //oder wenn es eine LOT Ordnung ist
                                else if (sL_Item.StartsWith("L"))
                                {
                                    clBoQBkdn.Type = "Lot";
                                    clBoQBkdn.LblBoQBkdn = CGlobal.Fkt_CutString(sL_Text, CKonstante.tgNormalizedString40);
                                    clBoQBkdn.Length = (uint)sL_Item.Length;
                                    clBoQBkdn.Num = "No";
                                    clBoQBkdn.Alignment = sL_Alignment;
                                    nL_Lot++;
                                }
                                // oder wenn es eine Titel/Kapitel-Ordnung ist, Level-Nummer 1 bis 5
                                // Achtung, die Bezeichnung muss in die dazugehörige Titel/Tit-Struktur geschrieben werden Level 1-5!!!
                                else
                                {
                                    clBoQBkdn.Type = "BoQLevel";
                                    clBoQBkdn.LblBoQBkdn = CGlobal.Fkt_CutString(sL_Text, CKonstante.tgNormalizedString40);
                                    clBoQBkdn.Length = (uint)sL_Item.Length;
                                    clBoQBkdn.Num = "No";
                                    clBoQBkdn.Alignment = sL_Alignment;
                                }
                            }
                        }
                        // More than one lot level makes the method fail.
                        if (nL_Lot > 1)
                        {
                            bL_Ret = false;
                            Error = "InsertLvs: Es darf maxminal nur eine Los-Ebene geben";
                        }

                    }
                    // The body is created even when the breakdown failed; InsertTit starts from
                    // it.
                    clG_FirstBoQBody = clBoQ.create_BoQBody();
                }
            }
            return bL_Ret;
        } // FktCreateBoQ()

        /// <summary>
        /// Number of address rows; InsertLvs writes an owner address only when it is above 0.
        /// </summary>
        private int Fkt_AdrCount()
        {
            return clGaeb.AdrTable.Select("", "").Length;
        }

        /// <summary>
        /// Fills the given address from the first address row, with every field cut to its length
        /// constant; DBNull values become empty strings through ToString. Errors are logged and put
        /// into Error, and nothing is returned.
        /// </summary>
        private void Fkt_Adr(GaebToolBoxV330.GX_Address clAdress)
        {
            try
            {
                DataRow[] foundRows = clGaeb.AdrTable.Select("", "");
                if (foundRows.Length != 0)
                {
                    DataRow clRow = foundRows[0];
                    if (frmWait != null)
                        frmWait.SetStatus = string.Format("Adresse {0}", clRow["c_adr_name1"].ToString());
                    clAdress.Name1 = CGlobal.Fkt_CutString(clRow["c_adr_name1"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.Name2 = CGlobal.Fkt_CutString(clRow["c_adr_name2"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.Street = CGlobal.Fkt_CutString(clRow["c_adr_strasse"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.PCode = CGlobal.Fkt_CutString(clRow["c_adr_plz"].ToString(), CKonstante.tgNormalizedString20);
                    clAdress.City = CGlobal.Fkt_CutString(clRow["c_adr_ort"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.Contact = CGlobal.Fkt_CutString(clRow["ansprechpartner"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.Phone = CGlobal.Fkt_CutString(clRow["c_adr_tel1"].ToString(), CKonstante.tgNormalizedString20);
                    clAdress.Fax = CGlobal.Fkt_CutString(clRow["c_adr_fax"].ToString(), CKonstante.tgNormalizedString20);
                    clAdress.Email = CGlobal.Fkt_CutString(clRow["c_adr_btx"].ToString(), CKonstante.tgNormalizedString256);
                    clAdress.VATID = CGlobal.Fkt_CutString(clRow["c_adr_steuerid"].ToString(), CKonstante.tgNormalizedString80);
                }
            }
            catch (System.Exception ex)
            {
                clLog.WriteException("Fkt_Adr", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                Error = "Fkt_Adr" + ex.Message;
            }
        }

        /// <summary>
        /// Number of bidder rows. A non-zero count makes InsertLvs write a contractor and take the
        /// totals from the bidder.
        /// </summary>
        private int Fkt_BietCount()
        {
            return clGaeb.BietTable.Select("", "").Length;
        }

        /// <summary>
        /// Returns the first bidder row, or null when the table is empty.
        /// </summary>
        private DataRow Fkt_GetBietRow()
        {
            DataRow clBietRow = null;
            DataRow[] foundRows = clGaeb.BietTable.Select("", "");
            if (foundRows.Length != 0)
                clBietRow = foundRows[0];
            return clBietRow;
        }

        /// <summary>
        /// Biet mit Bieterinformationen anlegen
        /// </summary>
        private bool Fkt_Biet(GaebToolBoxV330.GX_Address clAdress)
        {
            // Fills the contractor address from the first bidder row. Returns true only when a row
            // existed and all fields were set.
            bool bL_Ret = false;
            try
            {
                DataRow clRow = Fkt_GetBietRow();
                if (clRow != null)
                {
                    clAdress.Name1 = CGlobal.Fkt_CutString(clRow["c_adr_name1"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.Name2 = CGlobal.Fkt_CutString(clRow["c_adr_name2"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.Street = CGlobal.Fkt_CutString(clRow["c_adr_strasse"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.PCode = CGlobal.Fkt_CutString(clRow["c_adr_plz"].ToString(), CKonstante.tgNormalizedString20);
                    clAdress.City = CGlobal.Fkt_CutString(clRow["c_adr_ort"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.Contact = CGlobal.Fkt_CutString(clRow["ansprechpartner"].ToString(), CKonstante.tgNormalizedString40);
                    clAdress.Phone = CGlobal.Fkt_CutString(clRow["c_adr_tel1"].ToString(), CKonstante.tgNormalizedString20);
                    clAdress.Fax = CGlobal.Fkt_CutString(clRow["c_adr_fax"].ToString(), CKonstante.tgNormalizedString20);
                    clAdress.Email = CGlobal.Fkt_CutString(clRow["c_adr_btx"].ToString(), CKonstante.tgNormalizedString256);
                    clAdress.VATID = CGlobal.Fkt_CutString(clRow["c_adr_steuerid"].ToString(), CKonstante.tgNormalizedString80);
                    bL_Ret = true;
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_Biet", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                Error = "Fkt_Biet" + ex.Message;
            }
            return bL_Ret;
        }  // Fkt_Biet

        /**
        * @name InsertTit()
        * @brief Erzeug ein Titelobjekt rekursiv bis zur letzten Ebene und ruft die Lpo-Insert anstelle des Items auf
        * @retval
        * @param sP_Titel Für jede neue Ebene wird mit sP_Titel der bereits für die übergeordnete Ebene bestimmte Schlüssel überschrieben und dann werden für die dann folgenden Ebenen neue Schlüssel vergeben.
        * @param clP_Body Übergabe des BoqBody für die übergeordnete Ebene
        * @param nP_Ebene Ebenenzähler, nur zur Information bzw. Berechnung des Logikmaskenindex zum Vergleich.
        * @return True, falls XML-Struktur erzeugt werden konnte.
        */
        private bool InsertTit(string sP_Titel, GaebToolBoxV330.GX_BoQBody clP_Body, int nP_Ebene)
        {
            bool bL_Ret = true;
            try
            {
                Regex clRegEx;
                string sL_Select = "";
                // At level 0 the pattern stands alone; at deeper levels the parent's full ordnung
                // is put in front of it. Example: patterns "..", "\..." and parent "01" give
                // "^..$" at level 0 and "^01\...$" at level 1, which matches "01.02" but not
                // "01.02.0010". The parent's own dots are not escaped, so they match any
                // character.
                if (nP_Ebene == 0)
                    clRegEx = new Regex("^" + sG_BereichMuster[nP_Ebene] + "$");
                else
                    clRegEx = new Regex("^" + sP_Titel + sG_BereichMuster[nP_Ebene] + "$");
                clLog.Write("InsertTit", "Match = " + clRegEx.ToString());
                // Unterordnung
                if (clGaeb.TitTable.Rows.Count > 0)
                {
                    // Every call scans the whole title table in c_tit_ordnung order and keeps the
                    // rows that match this level's pattern.
                    DataRow[] foundRows = clGaeb.TitTable.Select(sL_Select, "c_tit_ordnung");
                    foreach (DataRow clRow in foundRows)
                    {
                        string sL_TitOrdnung = clRow["C_TIT_ORDNUNG"].ToString();
                        // Fortschrittsanzeige aktualisieren
                        if (frmWait != null)
                            frmWait.SetStatus = string.Format("Titel {0}", sL_TitOrdnung);

                        if (clRegEx.IsMatch(sL_TitOrdnung))
                        {
                            clLog.Write("InsertTit", sL_TitOrdnung);
                            // Each matching title gets a category with the next ID, a label from
                            // C_TIT_BEZEICH, and a body that holds its remark and either its child
                            // titles or its item list.
                            GaebToolBoxV330.GX_BoQCtgy clBoQCtgy = clP_Body.create_BoQCtgy();
                            if (clBoQCtgy != null)
                            {
                                clBoQCtgy.att_ID = "ID" + nG_Index++.ToString();
                                // RNoPart is the title's own segment: "01.02" under parent "01"
                                // gives "02".
                                clBoQCtgy.att_RNoPart = (sP_Titel != "") ? sL_TitOrdnung.Substring(sP_Titel.Length + 1) : sL_TitOrdnung;
                                GaebToolBoxV330.GX_MLText clLblTx = clBoQCtgy.create_LblTx();
                                if (clLblTx != null)
                                {
                                    clLblTx.gText = clRow["C_TIT_BEZEICH"].ToString();
                                }
                                //Totaldefinition
                                double dL_Total = CGlobal.Fkt_FmtString(clRow["r_tit_sonst"].ToString(), 2);
                                if (dL_Total == 0)
                                {
                                    dL_Total = CGlobal.Fkt_FmtString(clRow["r_total"].ToString(), 2);
                                }
                                GaebToolBoxV330.GX_BoQBody clBoQBody = clBoQCtgy.create_BoQBody();
                                if (clBoQBody != null)
                                {
                                    CTotals clTotals = new CTotals
                                                              {
                                                                  Total = dL_Total,
                                                                  TotalNet = CGlobal.Fkt_FmtString(clRow["r_totalnet"].ToString(), 2),
                                                                  TotAfterDisc = CGlobal.Fkt_FmtString(clRow["r_totafterdisc"].ToString(), 2),
                                                                  DiscountPcnt = CGlobal.Fkt_FmtString(clRow["r_tit_sonstp"].ToString(), 2),
                                                                  VAT = CGlobal.Fkt_FmtString(clRow["r_vat"].ToString(), 2),
                                                                  DiscountAmt = CGlobal.Fkt_FmtString(clRow["r_discountamt"].ToString(), 2),
                                                                  TotalLSUM = CGlobal.Fkt_FmtString(clRow["r_totalsum"].ToString(), 2),
                                                                  VATAmount = CGlobal.Fkt_FmtString(clRow["r_vatamount"].ToString(), 2),
                                                                  TotalGross = CGlobal.Fkt_FmtString(clRow["r_totalgross"].ToString(), 2)
                                                              };
                                    CGaebObject clGaebObject = new CGaebObject();
                                    // When the totals have been written, the item sum gathered so
                                    // far moves into dG_SumTotal. This title's items are written
                                    // only afterwards, so they count toward the next title's
                                    // addition.
                                    if (clGaebObject.Create_GX_Total(clTotals, clBoQCtgy))
                                    {
                                        dG_SumTotal += dG_Total;
                                        dG_Total = 0;
                                    }
                                    // Titelvorwort                                
                                    TitelVorwort(clRow, clBoQBody);

                                    // Falls keine Unterordnungen mehr gefunden werden, dann erst den Item eintragen
                                    DataRow[] foundChildTitRows = clGaeb.TitTable.Select(string.Format("c_tit_ordnung like '{0}.%'", clRow["c_tit_ordnung"].ToString()), "c_tit_ordnung");
                                    // A title with child titles (rows like "01.02.%" for "01.02")
                                    // recurses one level deeper. A leaf title gets an item list,
                                    // filled by InsertPsp when CGlobal.PspLpo is "pe_psp" and by
                                    // InsertLpo otherwise, with the title's ordnung as prefix.
                                    if (foundChildTitRows.Length == 0)
                                    {
                                        GaebToolBoxV330.GX_Itemlist clItemlist = clBoQBody.create_Itemlist();
                                        if (CGlobal.PspLpo == "pe_psp")
                                        {
                                            if (!InsertPsp(clRow["C_TIT_ORDNUNG"].ToString(), clItemlist))
                                                bL_Ret = false;
                                        }
                                        else if (!InsertLpo(clRow["C_TIT_ORDNUNG"].ToString(), clItemlist))
                                            bL_Ret = false;
                                    }
                                    else
                                    {
                                        // A failure in the sub-titles makes this level fail too;
                                        // the remaining titles are still written.
                                        if (!InsertTit(clRow["c_tit_ordnung"].ToString(), clBoQBody, nP_Ebene + 1))
                                            bL_Ret = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without any titles, a single item list on the starting body receives all LPO
                    // rows; InsertPsp is not used on this path.
                    GaebToolBoxV330.GX_Itemlist clItemlist = clP_Body.create_Itemlist();
                    bL_Ret = InsertLpo("", clItemlist);
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("InsertTit", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                bL_Ret = false;
                Error = "InsertTit" + ex.Message;
            }
            clLog.Write("InsertTit", "Ende mit " + bL_Ret.ToString());
            return bL_Ret;
        }  // InsertTit

        /// <summary>
        /// Adds a title's preface as a remark in the title's body. This happens only when sKLText
        /// is exactly "L" (case-sensitive here), the text length is positive, and, with bRtfk set,
        /// the RTF text length is above 0. Errors are only logged, so the title itself is kept.
        /// </summary>
        private void TitelVorwort(DataRow hL_Row, GaebToolBoxV330.GX_BoQBody clBoQBody)
        {
            try
            {
                //Titelvorwort
                int nL_Len = 0;
                if (COptionen.stcG_Optionen.sKLText == "L")
                {
                    int.TryParse(hL_Row["i_tit_vorlen"].ToString(), out nL_Len);
                    // The RTF text length is measured only when bRtfk is set. CheckRtfTextLength
                    // returns 0 on failure, which then suppresses the preface.
                    if (nL_Len > 0 && (!COptionen.stcG_Optionen.bRtfk || CheckRtfTextLength(hL_Row["l_tit_tvor"].ToString()) > 0))
                    {
                        // The remark takes the next shared ID, which also names the problem file
                        // below.
                        GaebToolBoxV330.GX_Remark clText = clBoQBody.create_Remark();
                        if (clText != null)
                        {
                            clText.att_ID = "ID" + nG_Index++.ToString();
                            GaebToolBoxV330.GX_Description clTextGx = clText.create_Description();
                            if (clTextGx != null)
                            {
                                // RTF output goes through Fkt_MergefieldToBookmark with the title
                                // number and item "0"; plain output goes through GetPlainText.
                                if (COptionen.IsRtfDocument)
                                {
                                    clTextGx.gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark(hL_Row["tit_nummer"].ToString(), "0", ConvertObjectToString(hL_Row["l_tit_tvor"])), "");
                                }
                                else
                                    clTextGx.gTextCompleteAndOutlineText(GetPlainText(ConvertObjectToString(hL_Row["l_tit_tvor"])), "");
                            }
                            // If the toolbox yields no plain text from the description, the source
                            // RTF and the RTF the toolbox produced are written to a file in
                            // sProtdir named after the remark ID. Both the description and the
                            // remark are then removed from the tree.
                            if (String.IsNullOrEmpty(clTextGx.gTextCompleteText()))
                            {
                                WriteAllText(string.Format(@"{0}\RTF-Problem_{1}.txt", COptionen.stcG_Optionen.sProtdir, clText.att_ID),
                                    string.Format("### RTF Test in teamBAU ###{0}{1}{0}{0}### Toolbox macht daraus einen Leeren RTF Text###{0}{2}", Environment.NewLine, ConvertObjectToString(hL_Row["l_tit_tvor"]), clTextGx.gRtfCompleteText()));
                                clTextGx.gRemove();
                                clText.gRemove();
                                clLog.WriteAlways("TitelVorwort", "Delete Description");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("TitelVorwort", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        private int CheckRtfTextLength(string sP_Text)
        {
            int nL_Ret = 0;
            try
            {
                // Input starting with "{\rtf1" is measured by CRtfMerge, which is cleared before
                // and after so that no other text is counted or left behind; any other input
                // counts its characters. An exception is logged and gives 0.
                if (sP_Text.StartsWith("{\\rtf1"))
                {
                    CRtfMerge.getInstance().Clear();
                    nL_Ret = CRtfMerge.getInstance().GetTextLen(sP_Text);
                    CRtfMerge.getInstance().Clear();
                }
                else
                {
                    nL_Ret = sP_Text.Length;
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("CheckRtfTextLength", ex, string.Format("Exception {0} {1}\n{2}", ex.Message, ex.StackTrace, sP_Text));
            }
            return nL_Ret;
        }
        /**
         * @name InsertLpo()
         * @brief Erzeug ein Lpo-Objekt für Itemlist
         * @retval
         * @param sP_TitOrdnung
         * @param clP_Itemlist
         * @return True, falls XML-Struktur erzeugt werden konnte.
         */
        private bool InsertLpo(string sP_TitOrdnung, GaebToolBoxV330.GX_Itemlist clP_Itemlist)
        {
            bool bL_Ret = true;
            GaebToolBoxV330.GX_Item clGuItem = null;
            try
            {
                // An empty LPO table writes nothing, and the method still returns true.
                if (clGaeb.LpoTable.Rows.Count > 0)
                {
                    // Takes the rows whose ordnung starts with the title's ordnung, in ordnung and
                    // sub-line order, so each sub-line follows the item it belongs to.
                    foreach (DataRow clRow in clGaeb.LpoTable.Select("c_lpo_ordnung like '" + sP_TitOrdnung + "%'", "c_lpo_ordnung, i_lpo_uposlfd"))
                    {
                        if (frmWait != null)
                            frmWait.SetStatus = string.Format("Lpo {0} {1}", clRow["C_LPO_ORDNUNG"].ToString(), clRow["C_LPO_KTEXT01"].ToString());

                        //Itemlist
                        GaebToolBoxV330.GX_Item clItem = null;
                        GaebToolBoxV330.GX_SubDescr clUnterzeile = null;
                        string sL_Art = clRow["c_lpo_art"].ToString();
                        // A row whose c_lpo_art contains "U" is a sub-line. It is attached to
                        // clGuItem, the last item created from a non-"U" row; any other row
                        // becomes a new item.
                        if (sL_Art.Contains("U"))
                            clUnterzeile = clGuItem.create_SubDescr();
                        else
                            clItem = clP_Itemlist.create_Item();
                        if (clItem != null || clUnterzeile != null)
                        {
                            clLog.Write("InsertLpo", clRow["C_LPO_ORDNUNG"].ToString());
                            string sL_LpoOrdnung;
                            // Kostenart
                            if (clItem != null)
                            {
                                // Cost components: TimeQu comes from r_lpo_vstd, then UPComp1 to
                                // UPComp6 from each type's lpoColumn in list order. Types past the
                                // sixth are skipped by the switch, and an unknown type throws and
                                // makes the method fail.
                                int nL_KostenartCnt = COptionen.stcG_Optionen.listKstArt.Count;
                                if (nL_KostenartCnt > 0)
                                {
                                    clItem.TimeQu = CGlobal.Fkt_FmtString(clRow["r_lpo_vstd"].ToString(), 2);
                                    int i = 1;
                                    foreach (string s in COptionen.stcG_Optionen.listKstArt)
                                    {
                                        MeldadorKst clKst = CGlobal.FindKst(s);
                                        if (clKst != null)
                                        {
                                            switch (i)
                                            {
                                                case 1: clItem.UPComp1 = CGlobal.Fkt_FmtString(clRow[clKst.lpoColumn].ToString(), 2); break;
                                                case 2: clItem.UPComp2 = CGlobal.Fkt_FmtString(clRow[clKst.lpoColumn].ToString(), 2); break;
                                                case 3: clItem.UPComp3 = CGlobal.Fkt_FmtString(clRow[clKst.lpoColumn].ToString(), 2); break;
                                                case 4: clItem.UPComp4 = CGlobal.Fkt_FmtString(clRow[clKst.lpoColumn].ToString(), 2); break;
                                                case 5: clItem.UPComp5 = CGlobal.Fkt_FmtString(clRow[clKst.lpoColumn].ToString(), 2); break;
                                                case 6: clItem.UPComp6 = CGlobal.Fkt_FmtString(clRow[clKst.lpoColumn].ToString(), 2); break;
                                            }
                                            i++;
                                        }
                                        else
                                        {
                                            throw new Exception(string.Format("Kostenart {0} ist unbekannt", s));
                                        }
                                    }
                                }
                                //für X89
                                if (COptionen.stcG_Optionen.sPhase == "89")
                                {
                                    // Phase "89" sets the billed quantity, total and unit price;
                                    // when prices are enabled, UP and IT are overwritten below.
                                    clItem.BillQty = CGlobal.Fkt_FmtString(clRow["r_lpo_blankmenge"].ToString(), 2);
                                    clItem.IT = CGlobal.Fkt_FmtString(clRow["R_LPO_GPREIS"].ToString(), 2);
                                    clItem.UP = CGlobal.Fkt_FmtString(clRow["R_LPO_PREIS"].ToString(), 2);
                                }
                                //OZ im LV und X31
                                sL_LpoOrdnung = clRow["c_lpo_ordnung"].ToString();
                                if (clItem != null)
                                {
                                    string[] tokens = sL_LpoOrdnung.Split('.');
                                    if (tokens.Length != 0)
                                    {
                                        //Wenn es eine Indexposition ist
                                        if (sG_LvsOrdnung.Contains("I"))
                                        {
                                            // When the LV ordnung has an index level and the row's
                                            // ordnung is longer than it, the last token is the
                                            // index and the one before it is the item number.
                                            // Example: LV "11.22.PPPPI" (11 characters) and row
                                            // "01.02.0010.A" (12) give RNoPart "0010" and RNoIndex
                                            // "A". Otherwise the last token is the item number.
                                            if (sL_LpoOrdnung.Length > sG_LvsOrdnung.Length)
                                            {
                                                //Falls in der lpo_ordnung ein titlnr vor der Positionsnummer
                                                if (tokens.Length >= 2)
                                                {
                                                    clLog.Write("InsertLpo", string.Format("Token {0} sL_NoIndexPart {1}", tokens[tokens.Length - 2], tokens[tokens.Length - 1]));
                                                    clItem.att_RNoPart = tokens[tokens.Length - 2];
                                                    clItem.att_RNoIndex = tokens[tokens.Length - 1];
                                                }
                                                else
                                                    clLog.WriteAlways("InsertLpo", string.Format("ERROR: sL_LpoOrdnung {0} sG_LvsOrdnung {1} sL_LpoOrdnung.Length {2} sG_LvsOrdnung.Length {3}",
                                                        sL_LpoOrdnung, sG_LvsOrdnung, sL_LpoOrdnung.Length, sG_LvsOrdnung.Length));
                                            }
                                            else
                                            {
                                                clLog.Write("InsertLpo", string.Format("Token {0}", tokens[tokens.Length - 1]));
                                                clItem.att_RNoPart = tokens[tokens.Length - 1];
                                            }
                                        }
                                        else
                                            clItem.att_RNoPart = tokens[tokens.Length - 1];
                                    }
                                    // The item ID is taken from the shared counter after the item
                                    // number is set.
                                    clItem.att_ID = "ID" + nG_Index++.ToString();
                                }
                            }
                            // Preise
                            if (CGlobal.MitPreise())
                            {
                                if (clItem != null)
                                {
                                    // The unit price has 3 decimals and the total 2; the total is
                                    // added to dG_Total for the title sums.
                                    clItem.UP = CGlobal.Fkt_FmtString(clRow["r_lpo_preis"].ToString(), 3);
                                    clItem.IT = CGlobal.Fkt_FmtString(clRow["r_lpo_gpreis"].ToString(), 2);
                                    dG_Total += clItem.IT;
                                    //Minimum und Höchstpreis (MiP und HPr)
                                    clItem.UPFrom = CGlobal.Fkt_FmtString(clRow["r_lpo_minpreis"].ToString(), 2);
                                    clItem.UPAvg = CGlobal.Fkt_FmtString(clRow["r_lpo_mitpreis"].ToString(), 2);
                                    clItem.UPTo = CGlobal.Fkt_FmtString(clRow["r_lpo_maxpreis"].ToString(), 2);
                                }
                                else
                                {
                                    // The row is an LPO row in PSP mode too, so its price is
                                    // r_lpo_preis, as for the item above.
                                    clUnterzeile.UP = CGlobal.Fkt_FmtString(clRow["r_lpo_preis"].ToString(), 3);
                                }
                            }
                            //Summenzeile-Hauptposition, bzw. Einzelpos. mit Summenzeile
                            if (clItem != null)
                            {
                                // Art "H" marks an item with a sum line.
                                if (sL_Art.Contains("H"))
                                    clItem.SumDescr = "Yes";
                            }
                            else
                            {
                                uint nL_SubDNo = 0;
                                // The sub-line number comes from i_lpo_uposlfd and is 0 when
                                // missing or not a number.
                                uint.TryParse(clRow["i_lpo_uposlfd"].ToString(), out nL_SubDNo);
                                clUnterzeile.SubDNo = nL_SubDNo;
                            }
                            if (clItem != null)
                            {
                                // "E" gives WithoutTotal; "B" counts only when "E" is absent.
                                if (sL_Art.Contains("E"))
                                {
                                    clItem.Provis = "WithoutTotal";
                                }
                                else if (sL_Art.Contains("B"))
                                {
                                    clItem.Provis = "WithTotal";
                                }
                                uint nL_GroupNo = 0;
                                // For "A" the series number comes from i_lpo_altlfd, and "G"
                                // forces series 0; both use i_lpo_altnr as group. An art
                                // containing both letters ends with series 0.
                                uint.TryParse(clRow["i_lpo_altnr"].ToString(), out nL_GroupNo);
                                //evtl. muss noch der Alternativindex der Leistungsposition beachtet werden.
                                if (sL_Art.Contains("A"))
                                {
                                    uint nL_SerNo = 0;
                                    uint.TryParse(clRow["i_lpo_altlfd"].ToString(), out nL_SerNo);
                                    clItem.ALNSerNo = nL_SerNo;
                                    clItem.ALNGroupNo = nL_GroupNo;
                                }
                                if (sL_Art.Contains("G"))
                                {
                                    clItem.ALNSerNo = 0;
                                    clItem.ALNGroupNo = nL_GroupNo;
                                }
                            }
                            //bei Unterzeilen ist M, U oder S
                            if (!sL_Art.Contains("U"))
                                clGuItem = clItem;

                            // BoQBody 'Description' & 'Item' setzen
                            //Description bei Kurztext, Position und Unterzeile
                            string sL_Text = clRow["C_LPO_KTEXT01"].ToString();
                            sL_Text += clRow["C_LPO_KTEXT02"].ToString() != "" ? "\n" + clRow["C_LPO_KTEXT02"].ToString() : "";
                            sL_Text += clRow["C_LPO_KTEXT03"].ToString() != "" ? "\n" + clRow["C_LPO_KTEXT03"].ToString() : "";
                            sL_Text += clRow["C_LPO_KTEXT04"].ToString() != "" ? "\n" + clRow["C_LPO_KTEXT04"].ToString() : "";
                            sL_Text += clRow["C_LPO_KTEXT05"].ToString() != "" ? "\n" + clRow["C_LPO_KTEXT05"].ToString() : "";
                            sL_Text += clRow["C_LPO_KTEXT06"].ToString() != "" ? "\n" + clRow["C_LPO_KTEXT06"].ToString() : "";
                            sL_Text += clRow["C_LPO_KTEXT07"].ToString() != "" ? "\n" + clRow["C_LPO_KTEXT07"].ToString() : "";
                            sL_Text += clRow["C_LPO_KTEXT08"].ToString() != "" ? "\n" + clRow["C_LPO_KTEXT08"].ToString() : "";
                            sL_Text += clRow["C_LPO_KTEXT09"].ToString() != "" ? "\n" + clRow["C_LPO_KTEXT09"].ToString() : "";
                            sL_Text += clRow["C_LPO_KTEXT10"].ToString() != "" ? "\n" + clRow["C_LPO_KTEXT10"].ToString() : "";
                            int nL_Len = 0;
                            // i_lpo_textlen gates the long text; a missing or non-numeric value
                            // counts as 0.
                            int.TryParse(clRow["i_lpo_textlen"].ToString(), out nL_Len);
                            if (clItem != null)
                            {
                                GaebToolBoxV330.GX_Description clDescription = clItem.create_Description();
                                // With long-text flag "S", the STLB XML is put into the
                                // description first, then the long text with its bookmark markers
                                // resolved. Unlike the other branches, this one does not check
                                // sKLText.
                                if (clRow["C_LPO_LNGTXTKNZ"].ToString() == "S")
                                {
                                    Fkt_StlbBearbeitung(clItem, clDescription, ConvertObjectToString(clRow["L_LPO_STLB"]));
                                    if (COptionen.IsRtfDocument)
                                    {
                                        clDescription.gRtfCompleteAndOutlineText(Fkt_StlbBookmark(clRow["TIT_NUMMER"].ToString(), clRow["LPO_NUMMER"].ToString(), nL_Len > 0 ? ConvertObjectToString(clRow["L_LPO_LANGTEXT"]) : null), sL_Text);
                                    }
                                    else
                                        clItem.Description().gTextCompleteAndOutlineText(nL_Len > 0 ? GetPlainText(ConvertObjectToString(clRow["L_LPO_LANGTEXT"])) : null, sL_Text);
                                }
                                else if (COptionen.IsRtfDocument)
                                {
                                    // Otherwise the long text is written only when it has a length
                                    // and sKLText is "L" in either case; the short text is always
                                    // the outline text.
                                    clDescription.gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark(clRow["TIT_NUMMER"].ToString(), clRow["LPO_NUMMER"].ToString(), nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? ConvertObjectToString(clRow["L_LPO_LANGTEXT"]) : null), sL_Text);
                                }
                                else
                                {
                                    clItem.Description().gTextCompleteAndOutlineText(nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? GetPlainText(ConvertObjectToString(clRow["L_LPO_LANGTEXT"])) : null, sL_Text);
                                }
                                // The item unit is written uncut and the quantity with 3 decimals;
                                // sub-lines below cut the unit with the 4-character constant.
                                clItem.QU = clRow["C_LPO_EINHEIT"].ToString();
                                clItem.Qty = CGlobal.Fkt_FmtString(clRow["R_LPO_BLANKMENGE"].ToString(), 3);
                            }
                            else
                            {
                                GaebToolBoxV330.GX_Description clDescription = clUnterzeile.create_Description();
                                // For a sub-line in RTF mode, the long text also depends on
                                // sKLText. In plain mode it depends only on the length, with an
                                // empty string instead of null when there is none.
                                if (COptionen.IsRtfDocument)
                                {
                                    clUnterzeile.Description().gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark(clRow["TIT_NUMMER"].ToString(), clRow["LPO_NUMMER"].ToString(), (nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? ConvertObjectToString(clRow["L_LPO_LANGTEXT"]) : null)), sL_Text);
                                }
                                else
                                    clUnterzeile.Description().gTextCompleteAndOutlineText(nL_Len > 0 ? GetPlainText(ConvertObjectToString(clRow["L_LPO_LANGTEXT"])) : "", sL_Text);
                                //Muss zwingend angegeben werden.!!
                                clUnterzeile.Qty = CGlobal.Fkt_FmtString(clRow["R_LPO_BLANKMENGE"].ToString(), 3);
                                clUnterzeile.QU = CGlobal.Fkt_CutString(clRow["C_LPO_EINHEIT"].ToString(), CKonstante.tgNormalizedString4);
                            }
                            if (clItem != null)
                            {
                                // Quantity splits are written only when InsertLvs created
                                // catalogs, one per application row with this item's lpo_nummer.
                                // Each holds the row's quantity (0 if not a number), catalog code
                                // "0", a GAEB90 LOKALIT object with c_app_lokalit, and the CtlgID
                                // of the catalog named by the row's c_app_lokalnr.
                                if (tgCtlgGroup.Count > 0)
                                {
                                    foreach (DataRow clAppRow in clGaeb.AppTable.Select("lpo_nummer = " + clRow["lpo_nummer"], ""))
                                    {
                                        GaebToolBoxV330.GX_QtySplit clQtySplit = clItem.create_QtySplit();
                                        if (clQtySplit != null)
                                        {
                                            double dL_Qty = 0;
                                            double.TryParse(clAppRow["r_app_qty"].ToString(), out dL_Qty);
                                            clQtySplit.Qty = dL_Qty;
                                            GaebToolBoxV330.GX_CtlgAssign clCtlgAssign = clQtySplit.create_CtlgAssign();
                                            clCtlgAssign.CtlgCode = "0";
                                            GaebToolBoxV330.G_Object clLocalit = clCtlgAssign.create_Object("GAEB90", "LOKALIT");
                                            clLocalit.gXml(clAppRow["c_app_lokalit"].ToString());
                                            foreach (CtgCtlg ctgCtlg in tgCtlgGroup)
                                            {
                                                if (ctgCtlg.CtlgName == clAppRow["c_app_lokalnr"].ToString())
                                                {
                                                    clCtlgAssign.CtlgID = ctgCtlg.CtlgID;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when the toolbox did not create the item or sub-line; the
                            // row loop goes on.
                            Error = "InsertLpo: Es wurde kein LPO Datensatz gefunden";
                            bL_Ret = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("InsertLpo", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                bL_Ret = false;
                Error = "InsertLpo" + ex.Message;
            }
            return bL_Ret;
        }  // InsertLpo

        /// <summary>
        /// Puts STLB content into the given description. Text naming STLBBauCtlg is parsed into
        /// STLB nodes; any other text is read as a GAEB document, and its first item's description
        /// is copied.
        /// </summary>
        private string Fkt_StlbBearbeitung(GaebToolBoxV330.GX_Item clItem, GaebToolBoxV330.GX_Description clDescription, string sP_StlbXml)
        {
            string sL_StlbCaption = "";

            // GAEB 2172a
            // Falls es sich aber um "STLBBauCtlg" XML GAEB 2172a handelt, dann...
            if (sP_StlbXml.Contains("STLBBauCtlg"))
            {
                // CStlb parses the XML. If parsing succeeds, the catalog fields (optional ones
                // only when non-empty) and one STLBBauID per parsed ID are added under a new
                // STLBBau in clDescription; if it fails, nothing is added.
                CStlb clStlb = new CStlb();
                if (clStlb.ReadGaebStruct(sP_StlbXml))
                {
                    GaebToolBoxV330.GX_Description clGxDescription = null;
                    if (clItem.Description() != null)
                        clGxDescription = clItem.Description();
                    else
                        clGxDescription = clItem.create_Description();
                    if (clGxDescription != null)
                    {
                        GaebToolBoxV330.GX_STLBBau clGxStlbBau = clDescription.create_STLBBau();
                        if (clGxStlbBau != null)
                        {
                            GaebToolBoxV330.GX_STLBBauCtlg clGxStlbBauCtlg = clGxStlbBau.create_STLBBauCtlg();
                            if (clGxStlbBauCtlg != null)
                            {
                                clGxStlbBauCtlg.CtlgName = clStlb.clStlbBauCtlg.CtlgName;
                                clGxStlbBauCtlg.Group = clStlb.clStlbBauCtlg.Group;
                                if (!string.IsNullOrEmpty(clStlb.clStlbBauCtlg.VersDate))
                                    clGxStlbBauCtlg.VersDate = clStlb.clStlbBauCtlg.VersDate;
                                if (!string.IsNullOrEmpty(clStlb.clStlbBauCtlg.Wctg))
                                    clGxStlbBauCtlg.WCtg = clStlb.clStlbBauCtlg.Wctg;
                                if (!string.IsNullOrEmpty(clStlb.clStlbBauCtlg.CostGrp))
                                    clGxStlbBauCtlg.CostGrp = clStlb.clStlbBauCtlg.CostGrp;
                            }
                            foreach (CStlbBauID item in clStlb.clStlbBauCtlg.clArrStlbBauID)
                            {
                                GaebToolBoxV330.GX_STLBBauID clGxStlbBauID = clGxStlbBau.create_STLBBauID();
                                if (clGxStlbBauID != null)
                                {
                                    clGxStlbBauID.ArtChrIdent = item.ArtChrIdent;
                                    clGxStlbBauID.ArtChIdx = item.ArtChIdx;
                                    clGxStlbBauID.ChVIdent = item.ChVIdent;
                                    if (!String.IsNullOrEmpty(item.OutlTextPart))
                                        clGxStlbBauID.OutlTextPart = item.OutlTextPart;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // andernfalls die XML als Description übernehmen. Wird nicht weiter geprüft....
                string sL_XmlHeader = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\" ?>";
                // Other XML is treated as a full GAEB document: an XML declaration is added in
                // front unless the text already starts with one.
                if (sP_StlbXml.StartsWith("<?"))
                    sL_XmlHeader = "";
                string sL_Xml = sL_XmlHeader + sP_StlbXml;
                try
                {
                    // A separate toolbox reads the string, so the main tree is not touched. The
                    // description of the first item in the first item list is copied as XML into
                    // clDescription. If any node on that path is missing, nothing is copied;
                    // exceptions are only logged.
                    GaebToolBoxV330.GX_GAEB clP_GaebToolBox = new GaebToolBoxV330.GX_GAEB();
                    if (clP_GaebToolBox != null)
                    {
                        clP_GaebToolBox.gSetSerialNumber("<GAEB_TOOLBOX_SERIAL>");
                        clP_GaebToolBox.gReadFromString(sL_Xml);

                        if (!clP_GaebToolBox.gIsEmpty())
                        {
                            GaebToolBoxV330.GX_Award clGxAward = clP_GaebToolBox.Award();
                            if (clGxAward != null)
                            {
                                GaebToolBoxV330.GX_BoQ clP_GxBoQ = clGxAward.BoQ();
                                if (clP_GxBoQ != null)
                                {
                                    GaebToolBoxV330.GX_BoQBody clP_GxBoQBody = clP_GxBoQ.BoQBody();
                                    if (clP_GxBoQBody != null)
                                    {
                                        GaebToolBoxV330.GX_Itemlist clP_GxItemList = clP_GxBoQBody.Itemlist();
                                        if (clP_GxItemList != null)
                                        {
                                            GaebToolBoxV330.GX_Item clP_GxItem = clP_GxItemList.Item();
                                            if (clP_GxItem != null)
                                            {
                                                GaebToolBoxV330.GX_Description clP_GxDecription = clP_GxItem.Description();
                                                if (clP_GxDecription != null)
                                                {
                                                    clDescription.gXml(clP_GxDecription.gXml());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    clLog.WriteException("Fkt_StlbBearbeitung", ex, ex.StackTrace);
                }
            }
            return sL_StlbCaption;
        }  // Fkt_StlbBearbeitung()
        private bool Fkt_ExistsCtlg(string sP_Id)
        {
            // Looks among the child nodes of clG_BoQInfo for a catalog with the given CtlgID.
            // Returns false when there is none, and also when clG_BoQInfo is unset, through the
            // logged exception.
            bool bL_Ret = false;
            try
            {
                List<GaebToolBoxV330.G_Object> clNodes = clG_BoQInfo.Nodes;
                if (clNodes != null)
                {
                    foreach (GaebToolBoxV330.G_Object item in clNodes)
                    {
                        if (item is GaebToolBoxV330.GX_Ctlg)
                        {
                            GaebToolBoxV330.GX_Ctlg clGxCtlg = item as GaebToolBoxV330.GX_Ctlg;
                            if (clGxCtlg != null)
                            {
                                if (clGxCtlg.CtlgID == sP_Id)
                                {
                                    bL_Ret = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_ExistsCtlg", ex, ex.StackTrace);
            }
            return bL_Ret;
        }

        // Die Funktion liest alle evtl. vorhandenen Textermittlungen zu einer Position aus und gibt das nach der Austauschung neugeschriebene RtfPlainText-Feld als return zurück.        
        private string Fkt_MergefieldToBookmark(string sP_TitNummer, string sP_LpoNummer, string sP_Langtext)
        {
            // Null or empty text is returned unchanged. If the text-determination table has rows,
            // each row for this title and item number has its merge field replaced by a bookmark
            // through Fkt_ReplaceToBookmark, one row at a time; with no matching rows the text
            // stays as it is. If the table is empty, all fields are stripped instead. After an
            // exception, the text as replaced so far is returned.
            string sL_Text = sP_Langtext;
            try
            {
                if (!String.IsNullOrEmpty(sP_Langtext))
                {
                    if (clGaeb.TextergTable.Rows.Count > 0)
                    {
                        // The numbers go into the filter unquoted, so they must be numeric; "0",
                        // "0" addresses the LV preface.
                        foreach (DataRow clTextergRow in clGaeb.TextergTable.Select(string.Format("tit_nummer = {0} and lpo_nummer = {1}", sP_TitNummer, sP_LpoNummer)))
                        {
                            sL_Text = Fkt_ReplaceToBookmark(sL_Text, new CBookmark(clTextergRow["c_texterg_id"].ToString(), clTextergRow["c_texterg_caption"].ToString(), clTextergRow["c_texterg_tail"].ToString(), ConvertObjectToString(clTextergRow["l_texterg_body"])));
                        }
                    }
                    else
                        sL_Text = Fkt_GetRtfTextWithoutBookmarks(sP_Langtext);
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_MergefieldToBookmark", ex, string.Format("LPONummer {0} TITNummer {1} Exception {2}", sP_LpoNummer, sP_TitNummer, ex.Message));
            }
            return sL_Text;
        }
        /// <summary>
        /// Die Funktion liest alle evtl. vorhandenen Textermittlungen zu einer Position aus und gibt das nach der Austauschung neugeschriebene RtfPlainText-Feld als return zurück.        
        /// </summary>
        /// <param name="sP_TitNummer"></param>
        /// <param name="sP_LpoNummer"></param>
        /// <param name="sP_Langtext"></param>
        /// <returns></returns>
        private string Fkt_StlbBookmark(string sP_TitNummer, string sP_LpoNummer, string sP_Langtext)
        {
            // Fields are stripped at once, before the emptiness check. The rows then replace plain
            // "<BOOKMARK>id</BOOKMARK>" markers in that stripped text; with no matching rows, the
            // stripped text is returned.
            string sL_Text = Fkt_GetRtfTextWithoutBookmarks(sP_Langtext);
            try
            {
                if (!String.IsNullOrEmpty(sP_Langtext))
                {
                    if (clGaeb.TextergTable.Rows.Count > 0)
                    {
                        foreach (DataRow clTextergRow in clGaeb.TextergTable.Select(string.Format("tit_nummer = {0} and lpo_nummer = {1}", sP_TitNummer, sP_LpoNummer)))
                        {
                            sL_Text = Fkt_StlbReplaceToBookmark(sL_Text, new CBookmark(clTextergRow["c_texterg_id"].ToString(), clTextergRow["c_texterg_caption"].ToString(), clTextergRow["c_texterg_tail"].ToString(), ConvertObjectToString(clTextergRow["l_texterg_body"])));
                        }
                    }
                    else
                        sL_Text = Fkt_GetRtfTextWithoutBookmarks(sP_Langtext);
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_StlbBookmark", ex, string.Format("LPONummer {0} TITNummer {1} Exception {2}", sP_LpoNummer, sP_TitNummer, ex.Message));
            }
            return sL_Text;
        }
        /// <summary>
        /// Die Funktion prüft, ob es zu einer Position Textermittlungen gibt.
        /// </summary>
        /// <param name="sP_TitNummer"></param>
        /// <param name="sP_LpoNummer"></param>
        /// <returns></returns>
        private bool Fkt_TextenthältMergefield(string sP_TitNummer, string sP_LpoNummer)
        {
            bool bL_Ret = false;
            try
            {
                // True when at least one text-determination row has these title and item numbers;
                // an empty table or a failed select gives false.
                if (clGaeb.TextergTable.Rows.Count > 0)
                {
                    DataRow[] foundChildRows = clGaeb.TextergTable.Select(string.Format("tit_nummer = {0} and lpo_nummer = {1}", sP_TitNummer, sP_LpoNummer));
                    bL_Ret = (foundChildRows.Length != 0);
                }
                else
                    bL_Ret = false;
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_TextenthältMergefield", ex, string.Format("LPONummer {0} TITNummer {1} Exception {2}", sP_LpoNummer, sP_TitNummer, ex.Message));
            }
            return bL_Ret;
        }
        //Die Notbremse für fehlende Bookmarks
        private string Fkt_ReplaceToBookmark(string sP_RtfText, CBookmark clBookmark)
        {
            string sL_Ret = sP_RtfText;
            try
            {
                int nL_Index = 0;
                // Finds the first field whose instruction starts with "MERGEFIELD " followed by
                // the bookmark ID. A match at position 0 is not replaced.
                string sL_Orig = "{\\field{\\*\\fldinst{ MERGEFIELD ";
                sL_Orig += clBookmark.Id;
                nL_Index = sP_RtfText.IndexOf(sL_Orig, 0);
                if (nL_Index > 0)
                {
                    // The counter starts at 3 because the searched prefix opens three groups.
                    // Scanning on, each "{" adds one and each "}" subtracts one, and at 0 nEnd
                    // sits on the brace that closes the \field group. Example: after the ID,
                    // "}}{\fldrslt x}}" counts 2, 1, 2, 1, 0, so the whole field, result included,
                    // is replaced by the bookmark tag. Without a balancing brace the substring
                    // throws, and the original text is returned.
                    int nParser = 3, nEnd = 0;
                    nEnd = nL_Index + sL_Orig.Length;
                    //Suche nach dem Ende von Orig und {}, damit der Text nicht geschändet wird
                    for (; nEnd < sP_RtfText.Length; nEnd++)
                    {
                        if (sP_RtfText[nEnd] == '{') nParser++;
                        else if (sP_RtfText[nEnd] == '}') nParser--;
                        if (nParser == 0)
                        {
                            break;
                        }
                    }
                    sL_Ret = sP_RtfText.Substring(0, nL_Index) + clBookmark.WriteTag + sP_RtfText.Substring(nEnd + 1, sP_RtfText.Length - nEnd - 1);
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_ReplaceToBookmark", ex, string.Format("Bookmark {0} Exception {1}", clBookmark.Id, ex.Message));
            }
            return sL_Ret;
        }
        /// <summary>
        /// Die Notbremse für fehlende Bookmarks aus dem StlbCtlg
        /// </summary>
        /// <param name="sP_PlainText"></param>
        /// <param name="clBookmark"></param>
        /// <returns></returns>
        private string Fkt_StlbReplaceToBookmark(string sP_PlainText, CBookmark clBookmark)
        {
            string sL_Ret = sP_PlainText;
            try
            {
                string sL_Bookmark = string.Format("<BOOKMARK>{0}</BOOKMARK>", clBookmark.Id);
                // Every occurrence of the marker is replaced, not only the first.
                sL_Ret = sP_PlainText.Replace(sL_Bookmark, clBookmark.WriteTag);
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_StlbReplaceToBookmark", ex, string.Format("Bookmark {0} Exception {1}", clBookmark.Id, ex.Message));
            }
            return sL_Ret;
        }

        private string Fkt_GetRtfTextWithoutBookmarks(string sP_Text)
        {
            string sL_Ret = "";
            // The text goes through a temp file into CRtfMerge: RTF has its fields deleted, any
            // other text is loaded as plain text, and the result is read back as RTF. On failure
            // the input comes back unchanged, and the temp file is deleted in every case.
            string sL_Name = System.IO.Path.GetTempFileName();
            try
            {
                CRtfMerge.getInstance().Clear();
                WriteAllText(sL_Name, sP_Text);
                if (sP_Text.StartsWith("{\\rtf1"))
                {
                    CRtfMerge.getInstance().AddRtfFile(sL_Name);
                    CRtfMerge.getInstance().DeleteFields();
                }
                else
                    CRtfMerge.getInstance().AddTextFile(sL_Name);
                sL_Ret = CRtfMerge.getInstance().ReadRtf();
            }
            catch (Exception ex)
            {
                clLog.WriteException("Fkt_GetRtfTextWithoutBookmarks",
                    ex, string.Format("Exception {0}", ex.Message));
                sL_Ret = sP_Text;
            }
            finally
            {
                File.Delete(sL_Name);                
            }
                return sL_Ret;
        }

        // Die Funktion konvertiert die Werte als Byte String, damit Rtf ohne loch gehen
        private string ConvertObjectToByteString(object objP_String)
        {
            // Starts from ToString. A byte array is decoded with the system default encoding. For
            // anything else the cast gives null, GetString throws, and the catch keeps the
            // ToString result.
            string sL_Ret = objP_String.ToString();
            try
            {
                byte[] bL_Bytes = objP_String as byte[];
                sL_Ret = System.Text.Encoding.Default.GetString(bL_Bytes);
            }
            catch (Exception ex)
            {
                clLog.WriteException("ConvertObjectToString", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
            }
            return sL_Ret;
        }
        private string ConvertObjectToString(object objP_String)
        {
            // Byte arrays are decoded with the system default encoding and char arrays are joined.
            // Any other value, DBNull included, keeps its ToString result, which is empty for
            // DBNull. A null argument throws before the try.
            string sL_Ret = objP_String.ToString();
            try
            {
                if (objP_String.GetType() == typeof(byte[]))
                {
                    byte[] bL_Bytes = objP_String as byte[];
                    sL_Ret = System.Text.Encoding.Default.GetString(bL_Bytes);
                }
                else if (objP_String.GetType() == typeof(char[]))
                {
                    sL_Ret = new string(objP_String as char[]);
                }
            }
            catch (Exception ex)
            {
                clLog.WriteException("ConvertObjectToString", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
            }
            return sL_Ret;
        }

        /// <summary>
        /// Writes items from the PSP table, walking it as InsertLpo walks the LPO table, with
        /// prices from r_psp_epreis and r_psp_gespreis. It writes no cost components or price
        /// ranges, and an empty table is an error. "A" fixes the series to 1 with the group from
        /// i_lpo_altnr, and "G" only sets series 0. Texts, unit and quantity come from the LPO row
        /// with the same lpo_nummer, and only for items.
        /// </summary>
        private bool InsertPsp(string sP_TitOrdnung, GaebToolBoxV330.GX_Itemlist clP_Itemlist)
        {
            bool bL_Ret = true;
            GaebToolBoxV330.GX_Item clGuItem = null;
            try
            {
                if (clGaeb.PspTable.Rows.Count > 0)
                {
                    // Rows are selected and ordered as in InsertLpo, by ordnung prefix and
                    // sub-line number.
                    foreach (DataRow clRow in clGaeb.PspTable.Select("c_lpo_ordnung like '" + sP_TitOrdnung + "%'", "c_lpo_ordnung, i_lpo_uposlfd"))
                    {
                        if (frmWait != null)
                            frmWait.SetStatus = string.Format("Psp {0}", clRow["C_LPO_ORDNUNG"].ToString());

                        //Itemlist
                        GaebToolBoxV330.GX_Item clItem = null;
                        GaebToolBoxV330.GX_SubDescr clUnterzeile = null;
                        string sL_Art = clRow["c_lpo_art"].ToString();
                        // A "U" row attaches a sub-line to the last non-"U" item, as in InsertLpo.
                        if (sL_Art.Contains("U"))
                            clUnterzeile = clGuItem.create_SubDescr();
                        else
                            clItem = clP_Itemlist.create_Item();
                        if (clItem != null || clUnterzeile != null)
                        {
                            clLog.Write("InsertPsp1", clRow["C_LPO_ORDNUNG"].ToString() + " - " + sG_LvsOrdnung);
                            string sL_LpoOrdnung;
                            if (clItem != null)
                            {
                                //OZ im LV und X31
                                sL_LpoOrdnung = clRow["c_lpo_ordnung"].ToString();
                                string[] tokens = sL_LpoOrdnung.Split('.');
                                if (tokens.Length != 0)
                                {
                                    //Wenn es eine Indexposition ist
                                    if (sG_LvsOrdnung.Contains("I"))
                                    {
                                        // Item number and index are split exactly as in InsertLpo.
                                        if (sL_LpoOrdnung.Length > sG_LvsOrdnung.Length)
                                        {
                                            //Falls in der lpo_ordnung ein titlnr vor der Positionsnummer
                                            if (tokens.Length >= 2)
                                            {
                                                clLog.Write("InsertPsp2", string.Format("Token {0} sL_NoIndexPart {1} Ordnung ges.: (" + sL_LpoOrdnung + ")", tokens[tokens.Length - 2], tokens[tokens.Length - 1]));
                                                clItem.att_RNoPart = tokens[tokens.Length - 2];
                                                clItem.att_RNoIndex = tokens[tokens.Length - 1];
                                            }
                                            else
                                                clLog.WriteAlways("InsertPsp3", string.Format("ERROR: sL_LpoOrdnung {0} sG_LvsOrdnung {1} sL_LpoOrdnung.Length {2} sG_LvsOrdnung.Length {3}",
                                                    sL_LpoOrdnung, sG_LvsOrdnung, sL_LpoOrdnung.Length, sG_LvsOrdnung.Length));
                                        }
                                        else
                                        {
                                            clLog.Write("InsertPsp4", string.Format("Token {0} ", tokens[tokens.Length - 1]));
                                            clItem.att_RNoPart = tokens[tokens.Length - 1];
                                        }
                                    }
                                    else
                                        clItem.att_RNoPart = tokens[tokens.Length - 1];
                                }
                                clItem.att_ID = "ID" + nG_Index++.ToString();
                            }
                            if (CGlobal.MitPreise())
                            {
                                if (clItem != null)
                                {
                                    clItem.UP = CGlobal.Fkt_FmtString(clRow["r_psp_epreis"].ToString(), 3);
                                    clItem.IT = CGlobal.Fkt_FmtString(clRow["r_psp_gespreis"].ToString(), 2);
                                    // The total is added to dG_Total for the title sums.
                                    dG_Total += clItem.IT;
                                    // Es gibt bei Psp keine Min. und Maximalpreise und Mittelpreise
                                }
                                else
                                {
                                    clUnterzeile.UP = CGlobal.Fkt_FmtString(clRow["r_psp_epreis"].ToString(), 3);
                                }
                            }
                            //Summenzeile-Hauptposition, bzw. Einzelpos. mit Summenzeile
                            if (clItem != null)
                            {
                                if (sL_Art.Contains("H"))
                                    clItem.SumDescr = "Yes";
                            }
                            else
                            {
                                uint nL_SubDNo = 0;
                                // The sub-line number comes from i_lpo_uposlfd and is 0 when
                                // missing or not a number.
                                uint.TryParse(clRow["i_lpo_uposlfd"].ToString(), out nL_SubDNo);
                                clUnterzeile.SubDNo = nL_SubDNo;
                            }
                            if (clItem != null)
                            {
                                if (sL_Art.Contains("E"))
                                    clItem.Provis = "WithoutTotal";
                                //evtl. muss noch der Alternativindex der Leistungsposition beachtet werden.
                                if (sL_Art.Contains("A"))
                                {
                                    uint nL_GroupNo = 0;
                                    uint.TryParse(clRow["i_lpo_altnr"].ToString(), out nL_GroupNo);
                                    clItem.ALNSerNo = 1;
                                    clItem.ALNGroupNo = nL_GroupNo;
                                }
                                if (sL_Art.Contains("G"))
                                    clItem.ALNSerNo = 0;
                            }
                            //bei Unterzeilen ist M, U oder S
                            if (!sL_Art.Contains("U"))
                                clGuItem = clItem;
                            // A DBNull lpo_nummer is replaced by 0 in the filter. Without a
                            // matching LPO row, the item gets no description, unit or quantity.
                            DataRow[] foundChildRows = clGaeb.LpoTable.Select(string.Format("lpo_nummer = {0}", clRow["lpo_nummer"] != DBNull.Value ? clRow["lpo_nummer"] : 0));
                            if (foundChildRows != null && foundChildRows.Length != 0)
                            {
                                // BoQBody 'Description' & 'Item' setzen
                                //Description bei Kurztext, Position und Unterzeile
                                string sL_Text = foundChildRows[0]["C_LPO_KTEXT01"].ToString();
                                sL_Text += foundChildRows[0]["C_LPO_KTEXT02"].ToString() != "" ? "\n" + foundChildRows[0]["C_LPO_KTEXT02"].ToString() : "";
                                sL_Text += foundChildRows[0]["C_LPO_KTEXT03"].ToString() != "" ? "\n" + foundChildRows[0]["C_LPO_KTEXT03"].ToString() : "";
                                sL_Text += foundChildRows[0]["C_LPO_KTEXT04"].ToString() != "" ? "\n" + foundChildRows[0]["C_LPO_KTEXT04"].ToString() : "";
                                sL_Text += foundChildRows[0]["C_LPO_KTEXT05"].ToString() != "" ? "\n" + foundChildRows[0]["C_LPO_KTEXT05"].ToString() : "";
                                sL_Text += foundChildRows[0]["C_LPO_KTEXT06"].ToString() != "" ? "\n" + foundChildRows[0]["C_LPO_KTEXT06"].ToString() : "";
                                sL_Text += foundChildRows[0]["C_LPO_KTEXT07"].ToString() != "" ? "\n" + foundChildRows[0]["C_LPO_KTEXT07"].ToString() : "";
                                sL_Text += foundChildRows[0]["C_LPO_KTEXT08"].ToString() != "" ? "\n" + foundChildRows[0]["C_LPO_KTEXT08"].ToString() : "";
                                sL_Text += foundChildRows[0]["C_LPO_KTEXT09"].ToString() != "" ? "\n" + foundChildRows[0]["C_LPO_KTEXT09"].ToString() : "";
                                sL_Text += foundChildRows[0]["C_LPO_KTEXT10"].ToString() != "" ? "\n" + foundChildRows[0]["C_LPO_KTEXT10"].ToString() : "";
                                int nL_Len = 0;
                                int.TryParse(foundChildRows[0]["i_lpo_textlen"].ToString(), out nL_Len);
                                if (clItem != null)
                                {
                                    GaebToolBoxV330.GX_Description clDescription = clItem.create_Description();
                                    if (COptionen.IsRtfDocument)
                                    {
                                        clDescription.gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark(foundChildRows[0]["TIT_NUMMER"].ToString(), foundChildRows[0]["LPO_NUMMER"].ToString(), nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? ConvertObjectToString(foundChildRows[0]["L_LPO_LANGTEXT"]) : null), sL_Text);
                                    }
                                    else
                                    {
                                        clItem.Description().gTextCompleteAndOutlineText(nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? GetPlainText(ConvertObjectToString(foundChildRows[0]["L_LPO_LANGTEXT"])) : null, sL_Text);
                                    }
                                    clItem.QU = foundChildRows[0]["C_LPO_EINHEIT"].ToString();
                                    clItem.Qty = CGlobal.Fkt_FmtString(foundChildRows[0]["R_LPO_BLANKMENGE"].ToString(), 3);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Error = "InsertPsp: Es wurde kein LPO Datensatz gefunden";
                    bL_Ret = false;
                }
            }
            catch (System.Exception ex)
            {
                bL_Ret = false;
                clLog.WriteException("InsertPsp", ex, string.Format("Exception {0} {1}", ex.Message, ex.StackTrace));
                Error = "InsertPsp" + ex.Message;
            }
            return bL_Ret;
        }

        private string GetPlainText(string sP_Langtext)
        {
            // Without the RTF assembly the text comes back unchanged, RTF codes included. The
            // temp file is deleted in any case.
            if (CRtfMerge.getInstance().AssemblyAvailable)
            {
                // CRtfMerge is a shared instance, so it is cleared before loading; RTF is
                // recognised by the "{\rtf1" prefix.
                CRtfMerge.getInstance().Clear();
                string sL_Name = System.IO.Path.GetTempFileName();
                try
                {
                    WriteAllText(sL_Name, sP_Langtext);
                    if (sP_Langtext.StartsWith("{\\rtf1"))
                        CRtfMerge.getInstance().AddRtfFile(sL_Name);
                    else
                        CRtfMerge.getInstance().AddTextFile(sL_Name);
                    return CRtfMerge.getInstance().ReadPlainText();
                }
                finally
                {
                    File.Delete(sL_Name);
                }
            }
            else
                return sP_Langtext;
        }
        private bool WriteAllText(string sP_Filename, string sP_Content)
        {
            // CConvert chooses the encoding from the content. The result only reports whether the
            // file exists afterwards, and write errors are thrown to the caller.
            File.WriteAllText(sP_Filename, sP_Content, clConvert.GetStringEncoding(sP_Content));
            return File.Exists(sP_Filename);
        }
    }   // End Of Class
}

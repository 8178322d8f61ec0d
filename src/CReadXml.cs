/*
 * Imports a GAEB tree that GaebToolBoxV330 has already parsed into database tables through CGaeb,
 * one record type at a time. Start may first run the toolbox error check and then calls
 * Fkt_LeseLV, which looks at the root's children. The award subtree is walked recursively by
 * Fkt_LeseAward, and quantity determinations go through Fkt_GaebX31. While walking, the code fills
 * shared stc records for info, bill header, titles, positions, addresses, totals and text
 * complements, and inserts each record as soon as it is complete. Long texts are built as plain
 * text or as RTF through the CRtfMerge singleton, whose buffer keeps its content from one call to
 * the next, so the order of merge calls decides the result. Errors set bG_Errorflag, which stops
 * the walk at the next sibling and makes Start return 1.
 */
using System;
using System.Windows.Forms;
using System.IO;

using GaebToolBoxV330;

namespace JalnoNix
{
    /// <summary>
    /// Holds all state of one import: the toolbox tree, the CGaeb database interface, the record
    /// structures that are filled during the walk and written when complete, and the running
    /// counters for titles and positions. Methods share these fields instead of passing values, so
    /// the order in which branches fill and reset them decides what each inserted record contains.
    /// </summary>
    class CReadXml
    {
        #region Init
        // GAEB-Knoten
        private GX_GAEB clG_GaebToolBox;
        // Datenbank-Schnittstelle
        private CGaeb clGaeb = null;

        // stc structures
        private stcLpo stcL_Lpo = new stcLpo();
        /// <summary>
        /// Current title record. The category branch of Fkt_LeseAward fills it, inserts it and
        /// resets it. Its TitNummer is copied into each position, sub-description, application
        /// record and text complement written while the title is current.
        /// </summary>
        private stcTit stcL_Tit = new stcTit();
        /// <summary>
        /// Header record of the bill of quantities. Many branches fill it during the walk, and
        /// Fkt_LeseLV inserts it once after the root loop. Its Ordnung mask is set when a BoQBkdn
        /// node is read, and GetGaeb90Item and the item branch use it to format the position
        /// numbers met after that.
        /// </summary>
        private stcLvs stcL_Lvs = new stcLvs();
        /// <summary>
        /// Passed to CGaebError.Fkt_LeseFehler by Start to receive the results of the error check
        /// on GAEBDAXML files.
        /// </summary>
        private stcError stcL_Error = new stcError();
        /// <summary>
        /// File and project information. The constructor sets file length and type, and Fkt_LeseLV
        /// and the award walk add program, project, dates, ordering and identifier. It is inserted
        /// in the award branch and again at the end of Fkt_GaebX31.
        /// </summary>
        private stcInfo stcL_Info = new stcInfo();
        /// <summary>
        /// Address record shared by the owner addresses in Fkt_LeseAward and by the creator and
        /// profiler addresses in Fkt_GaebX31Adress; only Fkt_GaebX31Adress resets it after
        /// inserting.
        /// </summary>
        private stcAdr stcL_Adr = new stcAdr();
        /// <summary>
        /// Bidder record. Contractor addresses and, for identifier "84", the bill totals are stored
        /// here. Fkt_LeseLV inserts it after the root loop, and only when IsEmpty is false.
        /// </summary>
        private stcBiet stcL_Biet = new stcBiet();
        /// <summary>
        /// Totals record, filled and inserted only when a Totals node under BoQInfo carries a lump
        /// sum.
        /// </summary>
        private stcPrjan stcL_Prjan = new stcPrjan();
        /// <summary>
        /// Text complement record. Fkt_Textergaenzung initializes it anew for every complement
        /// before setting its fields and inserting it.
        /// </summary>
        private stcTexterg stcL_Texterg = new stcTexterg();
        /// <summary>
        /// Quantity takeoff row. Fkt_ItemlistX31 initializes it once per item and sets its Ordnung,
        /// then inserts it again for each takeoff entry with only Zeile changed.
        /// </summary>
        private stcX31 stcL_X31 = new stcX31();

        /// <summary>
        /// Taken from CGlobal.clLog in the constructor; every method logs through it.
        /// </summary>
        private JalnoNix.CLog clLog = null;
        private bool bG_Log = false;
        private bool bG_Continue = true;
        /// <summary>
        /// Backing field of the Error property. The constructor sets it on an unknown file type and
        /// before rethrowing an exception.
        /// </summary>
        private string sG_Error = "";
        /// <summary>
        /// Supplies the text encoding that WriteAllText uses for each temporary file.
        /// </summary>
        private CConvert clConvert = new CConvert();
        /// <summary>
        /// Becomes true right after CGaeb.Fkt_Init has run with Create_Table in the constructor,
        /// and is read through TableCreated.
        /// </summary>
        private bool bG_TableCreated = false;


        // keep APK Group
        private System.Collections.ArrayList tgCtlgGroup = new System.Collections.ArrayList();
        /// <summary>
        /// Quantity splits of the item being read, as QtySplit entries. Catalog assignments are
        /// always attached to the last entry, so a split must be added before its assignments are
        /// read. The list is cleared at every item and read by SchreibeApp.
        /// </summary>
        private System.Collections.ArrayList tgQtySplit = new System.Collections.ArrayList();

        /// <summary>
        /// Running position number shared by items, "H" positions and sub-descriptions. It starts
        /// at 1 and only grows. An item takes the current value and advances it afterwards, while a
        /// sub-description advances it first and then takes it. For example, an item numbered 5
        /// with two sub-descriptions uses 5, 6 and 7, and the next item gets 8.
        /// </summary>
        private int nG_LpoNummer = 1;

        /// <summary>
        /// Singleton wait form, fetched once. Every use checks it for null before calling Refresh
        /// or setting SetStatus.
        /// </summary>
        private FrmWait frmWait = FrmWait.getInstance();

        /// <summary>
        /// Collects the texts of remarks directly under a BoQBody once a nested category has been
        /// seen; cleared whenever a title is inserted.
        /// </summary>
        private String sG_Remark = "";
        /// <summary>
        /// Error flag of this reader; each import starts with a new reader and so without error.
        /// </summary>
        private bool bG_Errorflag;

        /// <summary>
        /// Default font name passed to the toolbox for XML conversion. The constructor replaces it
        /// with the option value when that value is not empty.
        /// </summary>
        private String sG_DefaultFont = "Arial";
        /// <summary>
        /// Default font size kept as text, because it is concatenated into the toolbox option
        /// string; a nonempty option value also replaces it.
        /// </summary>
        private String sG_DefaultFontSize ="10";

        /// <summary>
        /// Set in the category branch to whether the category's own path already contains
        /// "BoQCtgy", that is, whether the category lies inside another category. BoQBody remarks
        /// are collected into sG_Remark only while it is true.
        /// </summary>
        private bool bG_ErsteCtgyGefunden = false;

        /// <summary>
        /// List of position records, cleared in the constructor and after each item.
        /// </summary>
        private System.Collections.Generic.List<stcLpo> stcLpoSubDescr = new System.Collections.Generic.List<stcLpo>();
        /// <summary>
        /// Performance descriptions (ID, number, label) of the most recent category item list that
        /// had nodes. Items look them up by reference ID through FindPerfText.
        /// </summary>
        private System.Collections.Generic.List<PerfDescr> stcPerfDescr = new System.Collections.Generic.List<PerfDescr>();

        /// <summary>
        /// Remembers the ID and number of the last item marked "Ref", so that a following "Rep"
        /// item can name it. It is cleared by items without a reference marker and by items with
        /// another marker.
        /// </summary>
        private RefDescr stcRefDescr = new RefDescr();

        /// <summary>
        /// Error number exposed through ErrNumber. It is set for an unknown file type or for an
        /// exception in the constructor.
        /// </summary>
        private int nG_ErrNumber = 0;
        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="clP_GaebToolBox"></param>
        /// <param name="clP_Progress"></param>
        /// <param name="clP_Label"></param>
        /// <param name="lP_Filelen"></param>
        /// <param name="sP_FileType"></param>
        public CReadXml(GaebToolBoxV330.GX_GAEB clP_GaebToolBox, ToolStripProgressBar clP_Progress, ToolStripLabel clP_Label, long lP_Filelen, string sP_FileType)
        {
            try
            {
                nG_ErrNumber = 0;
                // Logging and the protocol option are read from global state, so CGlobal and
                // COptionen must be set up before a reader is constructed.
                clLog = CGlobal.clLog;
                bG_Log = COptionen.stcG_Optionen.bProt;

                // The database interface is created and initialized with table creation before
                // anything else. If this throws, the catch block below maps the message and
                // rethrows, so no reader exists without an initialized CGaeb.
                clGaeb = new CGaeb();
                if (clGaeb != null)
                {
                    clGaeb.Fkt_Init(CGaeb.InitLevel.Create_Table);
                    bG_TableCreated = true;

                    clG_GaebToolBox = clP_GaebToolBox;

                    // All record structures are reset here, and the title number is set to 1 after
                    // Init. The running title and position numbers therefore start fresh for each
                    // reader.
                    stcL_Lpo.Init();
                    stcL_Tit.Init();
                    stcL_Tit.TitNummer = 1;
                    stcL_Lvs.Init();
                    stcLpoSubDescr.Clear();

                    stcL_Error.Init();
                    stcL_Info.Init();
                    stcL_Adr.Init();
                    stcL_Biet.Init();
                    stcL_Prjan.Init();
                    stcL_Texterg.Init();
                    stcL_X31.Init();

                    // File length and type come from the caller. Start compares the type with
                    // "GAEBDAXML", and GetGaeb90Item uses it to decide whether GAEB90 children are
                    // read.
                    stcL_Info.Dateilaenge = lP_Filelen;
                    stcL_Info.FileType = sP_FileType;

                    // An unknown type only records an error text and number; the constructor does
                    // not throw, so the caller has to check ErrNumber or Error. ToUpper makes the
                    // comparison ignore case, so "unknown" and "Unknown" both match.
                    if (stcL_Info.FileType.ToUpper().Equals("UNKNOWN"))
                    {
                        Error = "Keine gültige GAEB-Datei";
                        nG_ErrNumber = CGlobal.ERR_GAEB_NOGAEBCONTENT;
                    }

                    // An empty option keeps the built-in default, so only a nonempty font name or
                    // size replaces "Arial" and "10".
                    if (COptionen.stcG_Optionen.sFont != "")
                        sG_DefaultFont = COptionen.stcG_Optionen.sFont;
                    if (COptionen.stcG_Optionen.sFontSize != "")
                        sG_DefaultFontSize = COptionen.stcG_Optionen.sFontSize;

                    // The toolbox takes options as "name:value" strings. With the defaults these
                    // become "xmlKonverterDefaultFontName:Arial" and
                    // "xmlKonverterDefaultFontSize:10".
                    clG_GaebToolBox.gSetOptions("xmlKonverterDefaultFontName:" 
                        + sG_DefaultFont);
                    clG_GaebToolBox.gSetOptions("xmlKonverterDefaultFontSize:" 
                        + sG_DefaultFontSize);
                    clLog.WriteAlways("CReadXml", "Default FONT ist "+sG_DefaultFont + " " + sG_DefaultFontSize);
                    // The label is optional; a null label is left alone.
                    if (clP_Label != null)
                        clP_Label.Text = "Gaebdaten in die Datenbank übernehmen";
                }
            }
            catch (Exception e)
            {
                // Any exception during setup ends up here, including one from creating or
                // initializing CGaeb.
                nG_ErrNumber = CGlobal.ERR_EXCEPTION;
                // The exact message "IM002" is replaced by a readable text about the ODBC DSN.
                // Every other message gets a prefix saying that the reader could not be
                // initialized.
                if (e.Message == "IM002")
                    Error = "IM002: Die angegebene ODBC-DSN konnte nicht gefunden werden";
                else
                    Error = "Fehler bei der Initialiserung der Readerklasse: " + e.Message;
                CGlobal.clLog.WriteException("CReadXml", e, Error);
                // A new exception carrying only the mapped text is thrown. The caller sees the
                // German message, and the original exception is kept only in the log.
                throw new Exception(Error);
            }
        }

        /// <summary>
        /// Tabelle angelegt ?
        /// </summary>
        public bool TableCreated
        {
            get
            {
                return bG_TableCreated;
            }
        }

        /// <summary>
        /// Errortext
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
        }

        /// <summary>
        /// Fehlernummer
        /// </summary>
        public int ErrNumber
        {
            get
            {
                return nG_ErrNumber;
            }
        }

        /// <summary>
        /// Start der Konvertierung
        /// </summary>
        /// <param name="bL_ErrorTyp"></param>
        /// <returns></returns>
        public int Start(ref bool bL_ErrorTyp)
        {
            // Starts at 0, so for files other than GAEBDAXML the error check is skipped and the
            // reading step below always runs.
            int nL_RtnCode = 0;
            // The ref parameter reports whether the import failed. It is cleared first and set
            // again from the final return code.
            bL_ErrorTyp = false;

            try
            {
                if (stcL_Info.FileType.Equals("GAEBDAXML"))
                {
                    // Only GAEBDAXML files run the toolbox error check. A nonzero result is logged
                    // and, unless the condition below allows it, keeps the bill from being read.
                    nL_RtnCode = CGaebError.Fkt_LeseFehler(clG_GaebToolBox, ref bL_ErrorTyp, stcL_Error, clGaeb);
                    if (nL_RtnCode != 0)
                    {
                        CGlobal.clLog.WriteAlways("Start", string.Format("Fehler in der Datei entdeckt {0}", nL_RtnCode));
                    }
                }
                // Reading goes ahead when the check found nothing, or when the ignore-errors
                // option is set and the check did not report an error type through bL_ErrorTyp.
                // Example: the check returns 2 with bL_ErrorTyp false. With bIgerr true,
                // Fkt_LeseLV runs; with bIgerr false it is skipped, and 2 stays the return code.
                if (nL_RtnCode == 0 || (COptionen.stcG_Optionen.bIgerr == true && !bL_ErrorTyp))
                {
                    CGlobal.clLog.WriteAlways("Start", "Lese LV");
                    nL_RtnCode = Fkt_LeseLV(clG_GaebToolBox);
                }
                // Any nonzero code, whether from the check or the -1 of Fkt_LeseLV, counts as an
                // error, and the error flag field takes the same value here.
                bL_ErrorTyp = (nL_RtnCode == 0 ? false : true);
                bG_Errorflag = bL_ErrorTyp;
            }
            catch (Exception e)
            {
                // An exception here counts as a failure even when the return code was already 0.
                clLog.WriteException("Start", e, e.Message);
                bL_ErrorTyp = true;
                bG_Errorflag = true;
            }
            // The public result is normalized to 1 for every failure, so callers see only 0 or 1.
            // The log line below still shows the raw flag and the global error state.
            if (bG_Errorflag)
                nL_RtnCode = 1;

            CGlobal.clLog.WriteAlways("Start", string.Format("Returncode {0} bL_Error = {1:B} CGlobal.Error {2}", nL_RtnCode, bL_ErrorTyp, CGlobal.Error));
            return nL_RtnCode;
        }



        /// <summary>
        /// Liest das Leistungsverzeichnis
        /// </summary>
        /// <param name="clP_Tree"></param>
        /// <returns></returns>
        private int Fkt_LeseLV(G_Object clP_Tree)
        {
            int nL_RtnCode = 0;
            try
            {
                // Lets the wait form repaint before the possibly long walk starts.
                if (frmWait != null)
                    frmWait.Refresh();

                // Catalogs are gathered fresh for each bill, because SchreibeApp matches
                // assignments only against catalogs collected during this walk.
                tgCtlgGroup.Clear();

                // Only the direct children of the root are examined here. The award subtree is
                // walked by Fkt_LeseAward and quantity determinations by Fkt_GaebX31.
                System.Collections.Generic.List<G_Object> nodesL = clP_Tree.Nodes;
                String clL_Name = clP_Tree.gName();
                if (nodesL != null)
                {
                    foreach (G_Object child in nodesL)
                    {
                        // clL_Name holds the current child's name and becomes the starting path
                        // for Fkt_LeseAward, which appends each deeper node name after a "/".
                        clL_Name = child.gName();
                        if (child is GX_GAEBInfo)
                        {
                            clLog.Write("Fkt_LeseLV", "G_Object.ClassID_GAEBInfo");
                            GX_GAEBInfo child2 = child as GX_GAEBInfo;
                            if (child2 != null)
                            {
                                // Each GAEBInfo field is taken only when present, so an absent
                                // field keeps the value Init left. The program name falls back to
                                // the program system when no name is given.
                                if (!child2.ProgSystem_isEmpty())
                                    stcL_Info.ToolboxVersion = child2.ProgSystem;
                                if(!child2.ProgName_isEmpty())
                                    stcL_Info.ProgName = child2.ProgName;
                                else if (!child2.ProgSystem_isEmpty())
                                    stcL_Info.ProgName = child2.ProgSystem;

                                if(!child2.Version_isEmpty())
                                    stcL_Info.Version = child2.Version;
                                // The date is converted to German format before it is stored; the
                                // time is stored as given.
                                if(!child2.Date_isEmpty())
                                    stcL_Info.Date = CTime.Fkt_ToGermanDate(child2.Date);
                                if(!child2.Time_isEmpty())
                                    stcL_Info.Time = child2.Time;
                            }
                        }
                        else if (child is GX_PrjInfo)
                        {
                            clLog.Write("Fkt_LeseLV", "G_Object.ClassID_PrjInfo");
                            GX_PrjInfo child2 = child as GX_PrjInfo;
                            if (child2 != null)
                            {
                                // The project label goes into both the info and the header record;
                                // the short project name goes into the header only.
                                stcL_Info.Projektname = child2.LblPrj;
                                stcL_Lvs.Projektbezeichnung = child2.LblPrj;
                                stcL_Lvs.Projektkuerzel = child2.NamePrj;
                            }
                        }
                        else if (child is GX_Award)
                        {
                            clLog.Write("Fkt_LeseLV", "G_Object.ClassID_Award");
                            GX_Award child2 = child as GX_Award;
                            if (child2 != null)
                            {
                                clLog.Write("Fkt_LeseAward", "stcL_Lvs.Kennung");
                                // The award's DP value becomes the bill identifier. It is also
                                // written into the global options as the phase, so code that reads
                                // sPhase later sees the identifier of the last award read.
                                stcL_Lvs.Kennung = child2.DP;
                                COptionen.stcG_Optionen.sPhase = stcL_Lvs.Kennung;

                                // The readable identifier text is looked up once here and stored
                                // in the info record together with the code.
                                stcL_Info.KennungBez = CGlobal.GetKennungBez(stcL_Lvs.Kennung);
                                stcL_Info.Kennung = stcL_Lvs.Kennung;

                                // The award subtree is read completely before the info record is
                                // inserted, so dates, currency, label and ordering collected
                                // during the walk end up in that record.
                                Fkt_LeseAward(child2, clL_Name);
                                if (frmWait != null)
                                    frmWait.SetStatus = string.Format("Info {0}", stcL_Info.Bezeichnung.Trim());
                                clLog.Write("Fkt_LeseAward", string.Format("----- INSERT INFO"));
                                // A failed insert only logs and sets the error flag; the loop over
                                // the root's children goes on.
                                if (!clGaeb.InsertInfo(stcL_Info))
                                {
                                    clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                                    bG_Errorflag = true;
                                }
                                bG_Continue = !COptionen.stcG_Optionen.bInfo;
                                // The preface is read after the info record is written, and only
                                // from the award node. It fills the header's long text from
                                // AddText children and the leading remarks of the bill body.
                                Fkt_GetLvsVorwort(child2);
                            }
                        }
                        else if (child is GX_AddText)
                        {
                            clLog.Write("Fkt_LeseLV", "G_Object.ClassID_AddText");
                            // An AddText at root level is appended to the header's closing text,
                            // without its outline text.
                            stcL_Lvs.Nachsatz = GetAddText(child, stcL_Lvs.Nachsatz, false);
                        }
                        else if (child is GX_QtyDetermination)
                        {
                            // A quantity determination switches the header's target table to the
                            // takeoff table before Fkt_GaebX31 fills the header fields and writes
                            // the rows.
                            stcL_Lvs.Table = "pe_lvs_x31";
                            GX_QtyDetermination child2 = child as GX_QtyDetermination;
                            Fkt_GaebX31(child2);
                        }
                        else
                        {
                            clLog.Write("Fkt_LeseLV", "else");
                        }
                    }
                    // The header and bidder are written only when import is enabled, and only
                    // after all root children have been read. The header therefore holds data from
                    // every branch, including preface and closing text.
                    if (COptionen.stcG_Optionen.bImport)
                    {
                        clLog.Write("Fkt_LeseAward", string.Format("----- INSERT LVS: Ordnung {0} Bezeichnung {1}", stcL_Lvs.Ordnung, stcL_Lvs.Bezeichnung));
                        if (frmWait != null)
                            frmWait.SetStatus = string.Format("LV {0} {1}", stcL_Lvs.Ordnung.Trim(), stcL_Lvs.Bezeichnung.Trim());
                        if (!clGaeb.InsertLvs(stcL_Lvs))
                        {
                            clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                            bG_Errorflag = true;
                        }
                        // The bidder record is written only if something filled it, that is, a
                        // contractor address or totals under identifier "84".
                        if (!stcL_Biet.IsEmpty)
                        {
                            if (!clGaeb.InsertBiet(stcL_Biet))
                            {
                                clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                                bG_Errorflag = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including the wrapped ones Fkt_LeseAward rethrows, ends reading
                // with -1 and sets the error flag. Records inserted before are not undone here.
                clLog.WriteException("Fkt_LeseLV", e, e.Message);
                nL_RtnCode = -1;
                bG_Errorflag = true;
            }
            return nL_RtnCode;
        }

        /// <summary>
        /// Descends through the first category of each quantity-determination body until it reaches
        /// a body without a category, and returns that body's item list. If a category has no body,
        /// the category itself is tried as an item list. Exceptions are logged, set the error flag
        /// and yield null, which the caller treats as no item list.
        /// </summary>
        private GX_ItemlistQD Fkt_X31GetItemList(GX_BoQBodyQD clBodyQd)
        {
            GX_ItemlistQD clL_ItemList = null;
            try
            {
                GaebToolBoxV330.GX_BoQCtgyQD clBoQCtgyQD = clBodyQd.BoQCtgy();
                if (clBoQCtgyQD != null)
                {
                    GX_BoQBodyQD clBoQBodyQD = (clBoQCtgyQD.BoQBody());
                    if (clBoQBodyQD != null)
                        clL_ItemList = (Fkt_X31GetItemList(clBoQBodyQD));
                    else
                    {
                        clL_ItemList = clBoQCtgyQD as GX_ItemlistQD;
                    }
                }
                else
                    clL_ItemList = clBodyQd.Itemlist();
            }
            catch (Exception e)
            {
                clLog.WriteException("Fkt_X31GetItemList", e, e.Message);
                bG_Errorflag = true;
            }
            return (clL_ItemList);
        }

        /// <summary>
        /// Imports a quantity determination. It copies the header texts, writes the creator and
        /// profiler addresses and takes the identifier. It then walks the body down to the item
        /// lists, whose takeoff rows Fkt_ItemlistX31 inserts, picks up the ordering mask, and
        /// finally inserts the info record. The return value comes from the address inserts; other
        /// failures only set the error flag.
        /// </summary>
        private bool Fkt_GaebX31(GX_QtyDetermination clQtyDetermination)
        {
            bool bL_Ok = true;
            try
            {
                if (clQtyDetermination != null)
                {
                    GaebToolBoxV330.GX_QtyDetermInfo clQtyDetermInfo = clQtyDetermination.QtyDetermInfo();
                    if (clQtyDetermInfo != null)
                    {
                        // Each descriptive field overwrites the header value only when present, so
                        // an empty method, order or project description keeps what earlier reading
                        // stored.
                        if (!clQtyDetermInfo.MethodDescription_isEmpty()) 
                            stcL_Lvs.RebVersion = clQtyDetermInfo.MethodDescription;
                        if (!clQtyDetermInfo.OrdDescr_isEmpty()) 
                            stcL_Lvs.Bezeichnung = clQtyDetermInfo.OrdDescr;
                        if (!clQtyDetermInfo.ProjDescr_isEmpty()) 
                            stcL_Lvs.Projektbezeichnung = clQtyDetermInfo.ProjDescr;

                        // Creator and profiler are inserted as separate address records with
                        // different address types.
                        bL_Ok = Fkt_GaebX31Adress(clQtyDetermInfo, CKonstante.ADR_TYP_CREATOR);
                        bL_Ok = Fkt_GaebX31Adress(clQtyDetermInfo, CKonstante.ADR_TYP_PROFILER);
                    }
                    // The identifier is set on the info record only; unlike the award branch, this
                    // leaves the header's Kennung as it was.
                    if(!clQtyDetermination.DP_isEmpty())
                    {
                        stcL_Info.KennungBez = CGlobal.GetKennungBez(clQtyDetermination.DP);
                        stcL_Info.Kennung = clQtyDetermination.DP;
                    }
                    GX_OWN clOwn = clQtyDetermination.OWN();
                    if (clOwn != null)
                    {
                    }

                    // The body is read to a fixed depth: body, category, body, and then either a
                    // further category whose body leads to an item list, or an item list directly.
                    GX_BoQQD clBoQQD = clQtyDetermination.BoQ();
                    if (clBoQQD != null)
                    {
                        System.Collections.Generic.List<G_Object> nodesL2 = clBoQQD.Nodes;
                        if (nodesL2 != null)
                        {
                            foreach (G_Object child in nodesL2)
                            {
                                if (child is GX_BoQBodyQD)
                                {
                                    GX_BoQBodyQD child2 = child as GX_BoQBodyQD;
                                    if (child2 != null)
                                    {
                                        System.Collections.Generic.List<G_Object> nodesL3 = child2.Nodes;
                                        if (nodesL3 != null)
                                        {
                                            foreach (G_Object child3 in nodesL3)
                                            {
                                                // At the first level only category children are
                                                // followed; other node types in the body are
                                                // ignored.
                                                GX_BoQCtgyQD child4 = child3 as GX_BoQCtgyQD;
                                                if (child4 != null)
                                                {

                                                    GX_BoQBodyQD clBoQBodyQD = (child4.BoQBody());
                                                    if (clBoQBodyQD != null)
                                                    {
                                                        System.Collections.Generic.List<G_Object> nodesL4 = clBoQBodyQD.Nodes;
                                                        if (nodesL4 != null)
                                                        {
                                                            foreach (G_Object child5 in nodesL4)
                                                            {
                                                                GX_BoQCtgyQD child7 = child5 as GX_BoQCtgyQD;
                                                                if (child7 != null)
                                                                {
                                                                    GX_BoQBodyQD clBoQBodyQD2 = (child7.BoQBody());
                                                                    if (clBoQBodyQD2 != null)
                                                                    {
                                                                        // Deeper levels are resolved by Fkt_X31GetItemList,
                                                                        // which follows the chain of first categories down
                                                                        // to an item list.
                                                                        GX_ItemlistQD clItemList = Fkt_X31GetItemList(clBoQBodyQD2);
                                                                        if (clItemList != null)
                                                                        {
                                                                            Fkt_ItemlistX31(clItemList);
                                                                        }
                                                                        else
                                                                        {
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // An item list that sits directly in the
                                                                    // second-level body is read without further descent.
                                                                    GX_ItemlistQD child6 = child5 as GX_ItemlistQD;
                                                                    if (child6 != null)
                                                                        Fkt_ItemlistX31(child6);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                }
                                            }
                                        }
                                        else
                                        {
                                        }
                                    }
                                }
                                else if (child is GX_BoQBkdn)
                                {
                                    // The ordering mask is taken into the header and copied to the
                                    // info record before the info insert below.
                                    GX_BoQBkdn child2 = child as GX_BoQBkdn;
                                    if (child2 != null)
                                    {
                                        stcL_Lvs.LvsOrdnung(child2);
                                        stcL_Info.Ordnung = stcL_Lvs.Ordnung;
                                    }
                                }
                            }
                        }
                        else
                        {
                        }
                    }
                    // Inserted after the body walk, so the ordering found there is included. If an
                    // award was read too, this is a second info insert.
                    if (!clGaeb.InsertInfo(stcL_Info))
                    {
                        clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                        bG_Errorflag = true;
                    }
                }
                else
                {
                }
            }
            catch (Exception e)
            {
                clLog.WriteException("Fkt_GaebX31", e, e.Message);
                bG_Errorflag = true;
            }
            return bL_Ok;
        }


        /// <summary>
        /// Writes one takeoff row for each takeoff entry of every item in the list; items without a
        /// quantity determination produce no row. A failed insert sets the error flag, and the loop
        /// goes on.
        /// </summary>
        private bool Fkt_ItemlistX31(GX_ItemlistQD clItemlistQD)
        {
            bool bL_Ok = true;

            if (clItemlistQD != null)
            {
                System.Collections.Generic.List<G_Object> nodesL4 = clItemlistQD.Nodes;
                if (nodesL4 != null)
                {
                    foreach (G_Object child in nodesL4)
                    {
                        if (child is GX_ItemQD)
                        {
                            // The row is reset per item, so fields of the previous item never
                            // carry over to the next one.
                            stcL_X31.Init();
                            GX_ItemQD clItemQD = child as GX_ItemQD;
                            if (clItemQD != null)
                            {
                                // The formatted position number is used unless, for files other
                                // than GAEBDAXML, an "OS" child supplies a raw number that
                                // GetGaeb90Item reformats with the bill's mask.
                                stcL_X31.Ordnung = clItemQD.gGetFormattedRNo();
                                stcL_X31.Ordnung = GetGaeb90Item("OS", clItemQD, stcL_X31.Ordnung);
                                GaebToolBoxV330.GX_QtyDeterm clQtyDeterm = clItemQD.QtyDeterm();
                                if (clQtyDeterm != null)
                                {
                                    System.Collections.Generic.List<G_Object> nodesL5 = clQtyDeterm.Nodes;
                                    if (nodesL5 != null)
                                    {
                                        foreach (G_Object child5 in nodesL5)
                                        {
                                            if (child5 is GX_QDetermItem)
                                            {
                                                GX_QDetermItem child6 = child5 as GX_QDetermItem;
                                                if (child6 != null)
                                                {
                                                    // Entries without a takeoff node are skipped. Each
                                                    // takeoff gives one row, and the only field that
                                                    // changes is the row text taken from att_Row.
                                                    GX_QTakeoff clQTakeoff = child6.QTakeoff();
                                                    if (clQTakeoff != null)
                                                    {
                                                        stcL_X31.Zeile = clQTakeoff.att_Row;
                                                        if (!clGaeb.InsertX31(stcL_X31))
                                                        {
                                                            clLog.Write("Fkt_X31", "Fehler beim Einfügen: " + clGaeb.Error);
                                                            bG_Errorflag = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                }
                            }
                        }
                        else
                        {
                        }
                    }
                }
                else
                {
                }
            }
            else
            {
            }
            return bL_Ok;
        }

        /// <summary>
        /// Copies the creator or profiler address of the quantity determination into stcL_Adr and
        /// inserts it; the type string chooses which address is read. The record is reset
        /// afterwards, so the next address starts from Init values.
        /// </summary>
        private bool Fkt_GaebX31Adress(GX_QtyDetermInfo clQtyDetermInfo, String sP_AdrTyp)
        {
            bool bL_Ok = true;
            try
            {
                if (clQtyDetermInfo != null)
                {
                    // Any type other than the creator constant reads the profiler.
                    GaebToolBoxV330.GX_Address clAddress = (sP_AdrTyp.Equals(CKonstante.ADR_TYP_CREATOR) ?
                        clQtyDetermInfo.Creator() : clQtyDetermInfo.Profiler());
                    if (clAddress != null)
                    {
                        stcL_Adr.TypAdresse = sP_AdrTyp;

                        // Missing fields become empty strings, so no value of an earlier address
                        // remains in these fields.
                        stcL_Adr.Name1 = (!clAddress.Name1_isEmpty() ? clAddress.Name1 : "");
                        stcL_Adr.Name2 = (!clAddress.Name2_isEmpty() ? clAddress.Name2 : "");

                        stcL_Adr.Plz = (!clAddress.PCode_isEmpty() ? clAddress.PCode : "");
                        stcL_Adr.Ort = (!clAddress.City_isEmpty() ? clAddress.City : "");
                        stcL_Adr.Strasse = (!clAddress.Street_isEmpty() ? clAddress.Street : "");
                        stcL_Adr.Tel = (!clAddress.Phone_isEmpty() ? clAddress.Phone : "");
                        stcL_Adr.Email = (!clAddress.Email_isEmpty() ? clAddress.Email : "");
                        stcL_Adr.SteuerId = (!clAddress.VATID_isEmpty() ? clAddress.VATID : "");
                    }
                    else
                    {
                    }
                    // The insert runs even when the chosen address node is absent, and then writes
                    // the record as it stands.
                    if (!clGaeb.InsertAdr(stcL_Adr))
                    {
                        clLog.Write("Fkt_GaebX31Creator", "Fehler beim Einfügen: " + clGaeb.Error);
                        bG_Errorflag = true;
                        bL_Ok = false;
                    }
                    // Reset after every insert, whether it succeeded or not.
                    stcL_Adr.Init();
                }
                else
                {
                }
            }
            catch (Exception e)
            {
                clLog.WriteException("Fkt_GaebX31", e, e.Message);
                bG_Errorflag = true;
            }
            return bL_Ok;
        }

        /// <summary>
        /// Liest rekursiv die Knoten unterhalb der Vergabe
        /// </summary>
        /// <param name="clP_Award"></param>
        /// <param name="sP_Path"></param>
        private void Fkt_LeseAward(G_Object clP_Award, String sP_Path)
        {
            // Repaints the wait form at each level of recursion, so the window keeps responding
            // while deep trees are read.
            if (frmWait != null)
                frmWait.Refresh();

            // sP_Path is the chain of node names from the award down, joined by "/". Several
            // branches decide by substrings of it: "OWN", "CTR", "Item", "BoQCtgy", "BoQBody" and
            // "BoQInfo".
            clLog.Write("Fkt_LeseAward", sP_Path);

            // A node without children leaves the loop below with nothing to do.
            System.Collections.Generic.List<G_Object> nodesL = clP_Award.Nodes;
            try
            {
                if (nodesL != null)
                {
                    foreach (G_Object child in nodesL)
                    {
                        // After the first error the remaining siblings at this level are skipped.
                        // The flag stays set, so this also holds in every caller.
                        if (bG_Errorflag)
                        {
                            break;
                        }
                        if (frmWait != null)
                            frmWait.Refresh();

                        // The class name is only logged. Dispatch uses the type tests below, where
                        // the first matching test wins.
                        String sL_ClassID = child.gGetClassName();
                        clLog.Write("Fkt_LeseAward", "sL_ClassID:" + sL_ClassID);
                        if (child is GaebToolBoxV330.GX_Address)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Address");
                            GaebToolBoxV330.GX_Address child2 = child as GaebToolBoxV330.GX_Address;
                            if (child2 != null)
                            {
                                // The owner test comes first, so a path containing both "OWN" and
                                // "CTR" is treated as an owner address.
                                if (sP_Path.Contains("OWN"))
                                {
                                    // The owner address is copied field by field and inserted
                                    // right away.
                                    stcL_Adr.Ort = child2.City;
                                    stcL_Adr.Ansprechpartner = child2.Contact;
                                    stcL_Adr.Email = child2.Email;
                                    stcL_Adr.Fax = child2.Fax;
                                    stcL_Adr.Name1 = child2.Name1;
                                    stcL_Adr.Name2 = child2.Name2;
                                    stcL_Adr.Plz = child2.PCode;
                                    stcL_Adr.Tel = child2.Phone;
                                    stcL_Adr.Strasse = child2.Street;
                                    stcL_Adr.SteuerId = child2.VATID;
                                    clLog.Write("Fkt_LeseAward", string.Format("----- INSERT ADR:"));
                                    if (frmWait != null)
                                        frmWait.SetStatus = string.Format("Adresse {0}", stcL_Adr.Name1.Trim());
                                    if (!clGaeb.InsertAdr(stcL_Adr))
                                    {
                                        clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                                        bG_Errorflag = true;
                                    }
                                }
                                else if (sP_Path.Contains("CTR"))
                                {
                                    // A contractor address only fills the bidder record and is not
                                    // inserted here; Fkt_LeseLV writes it after the root loop.
                                    stcL_Biet.Ort = child2.City;
                                    stcL_Biet.Ansprechpartner = child2.Contact;
                                    stcL_Biet.Email = child2.Email;
                                    stcL_Biet.Fax = child2.Fax;
                                    stcL_Biet.Name1 = child2.Name1;
                                    stcL_Biet.Name2 = child2.Name2;
                                    stcL_Biet.Plz = child2.PCode;
                                    stcL_Biet.Tel = child2.Phone;
                                    stcL_Biet.Strasse = child2.Street;
                                    stcL_Biet.SteuerId = child2.VATID;
                                    clLog.Write("Fkt_LeseAward", string.Format("----- INSERT BIET:"));
                                    if (frmWait != null)
                                        frmWait.SetStatus = string.Format("Bieter {0}", (stcL_Biet.Name1 ?? "").Trim());
                                }
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Article)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Article");
                            GaebToolBoxV330.GX_Article child2 = child as GaebToolBoxV330.GX_Article;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Award)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Award");
                            GaebToolBoxV330.GX_Award child2 = child as GaebToolBoxV330.GX_Award;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_AwardInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_AwardInfo");
                            GaebToolBoxV330.GX_AwardInfo child2 = child as GaebToolBoxV330.GX_AwardInfo;
                            if (child2 != null)
                            {
                                clLog.Write("Fkt_LeseAward", "stcL_Lvs.Waehrung");
                                // Currency code and label go to the header; the code is also
                                // copied to the info record below.
                                stcL_Lvs.Waehrung = child2.Cur;
                                stcL_Lvs.WaehrungBez = child2.CurLbl;
                                // Bid date and end of evaluation are each stored only when
                                // present, converted to German date format, in both the header and
                                // the info record.
                                if (!child2.BidDate_isEmpty())
                                {
                                    stcL_Lvs.AngebDat = CTime.Fkt_ToGermanDate(child2.BidDate);
                                    stcL_Info.AngDatum = CTime.Fkt_ToGermanDate(child2.BidDate);
                                }
                                if (!child2.EvalEnd_isEmpty())
                                {
                                    stcL_Lvs.ZuschlDat = CTime.Fkt_ToGermanDate(child2.EvalEnd);
                                    stcL_Info.ZuDatum = CTime.Fkt_ToGermanDate(child2.EvalEnd);
                                }
                                stcL_Info.WaehrungKuerzel = child2.Cur;
                                // AwardInfo is descended into with its name appended to the path.
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Bank)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Bank");
                            GaebToolBoxV330.GX_Bank child2 = child as GaebToolBoxV330.GX_Bank;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_BoQ)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_BoQ");
                            GaebToolBoxV330.GX_BoQ child2 = child as GaebToolBoxV330.GX_BoQ;
                            if (child2 != null)
                            {
                                // Containers such as BoQ, BoQBody, BoQText, CompleteText, CTR, OWN
                                // and OutlineText add nothing themselves and are only descended
                                // into.
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_BoQBkdn)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_BoQBkdn");
                            GaebToolBoxV330.GX_BoQBkdn child2 = child as GaebToolBoxV330.GX_BoQBkdn;
                            if (child2 != null)
                            {
                                // The ordering mask is stored in the header and copied to the info
                                // record. GetGaeb90Item and the item branch use it for every item
                                // read after this point.
                                stcL_Lvs.LvsOrdnung(child2);
                                stcL_Info.Ordnung = stcL_Lvs.Ordnung;
                                clLog.Write("Fkt_LeseAward", "stcL_Lvs.LvsOrdnung: " + stcL_Lvs.Ordnung);
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_BoQBody)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_BoQBody");
                            GaebToolBoxV330.GX_BoQBody child2 = child as GaebToolBoxV330.GX_BoQBody;
                            if (child2 != null)
                            {
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_BoQCtgy)
                        {
                            // True only when this category lies inside another category, because
                            // the path passed down contains "BoQCtgy" only after a category has
                            // been entered. The value stays until the next category sets it again.
                            bG_ErsteCtgyGefunden = sP_Path.Contains("BoQCtgy");
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_BoQCtgy");
                            GaebToolBoxV330.GX_BoQCtgy child2 = child as GaebToolBoxV330.GX_BoQCtgy;
                            if (child2 != null)
                            {
                                // Each category starts a new title: the record is reset and its
                                // number is raised by one from the value Init leaves.
                                stcL_Tit.Init();
                                stcL_Tit.TitNummer++;
                                stcL_Tit.Ordnung = child2.gGetFormattedRNo();

                                // Discount percentage and total default to 0 when absent.
                                GX_Totals clL_Totals = child2.Totals();
                                if (clL_Totals != null)
                                {
                                    stcL_Tit.SonstP = clL_Totals.DiscountPcnt_isEmpty() ? 0 : clL_Totals.DiscountPcnt;
                                    stcL_Tit.Sonst = clL_Totals.Total_isEmpty() ? 0 : clL_Totals.Total;
                                }

                                GX_BoQBody clL_BoQBody;

                                // For identifier "84" the title label is not read here, so it
                                // keeps the value Init left.
                                if (stcL_Lvs.Kennung != "84")
                                {
                                    GX_MLText clLblTx = child2.LblTx();
                                    if (clLblTx != null)
                                    {
                                        stcL_Tit.Bezeichnung = clLblTx.gValueInTree();
                                    }
                                    else
                                        stcL_Tit.Bezeichnung = "";
                                }


                                // A category without a body is inserted with only its number,
                                // label and totals.
                                clL_BoQBody = child2.BoQBody();
                                if (clL_BoQBody != null)
                                {
                                    #region langtext
                                    // get Langtext
                                    if(clL_BoQBody.Nodes.Count > 0 && clL_BoQBody.Nodes[0] is GX_Itemlist)
                                    {
                                        // When the body starts with an item list, the leading
                                        // remarks of that list form the title's long text. Text
                                        // complements are then resolved under every remark of the
                                        // list. Otherwise the leading remarks of the body itself
                                        // are used.
                                        stcL_Tit.Langtext = Fkt_GetRemarkBlock(clL_BoQBody.Nodes[0], 
                                            stcL_Tit.Langtext);
                                        if(stcL_Tit.Langtext.Length>0)
                                        {
                                            System.Collections.Generic.List<G_Object> nodesL2 = 
                                                clL_BoQBody.Nodes[0].Nodes;
                                            // Every remark in the item list goes to
                                            // Fkt_CollectTextergänzungUnterNode, which finds the
                                            // first description under it and replaces the
                                            // bookmarks of its complements in the title text.
                                            foreach (G_Object clChild in nodesL2)
                                            {
                                                if (clChild is GX_Remark)
                                                {
                                                    stcL_Tit.Langtext = Fkt_CollectTextergänzungUnterNode(clChild, stcL_Tit.Langtext, stcL_Tit.TitNummer, 0);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Complements are resolved only if the remark block
                                        // produced text, because bookmarks can only be replaced in
                                        // existing text.
                                        stcL_Tit.Langtext = Fkt_GetRemarkBlock(clL_BoQBody,
                                        stcL_Tit.Langtext);
                                        if (stcL_Tit.Langtext.Length > 0)
                                            stcL_Tit.Langtext = Fkt_CollectTextergänzungUnterNode(clL_BoQBody, stcL_Tit.Langtext, stcL_Tit.TitNummer, 0);
                                    }
                                    #endregion langtext
                                    #region perfdescr
                                    // Itemlist instances
                                    GX_Itemlist clL_Itemlist = clL_BoQBody.Itemlist();
                                    // The item list is scanned for ranges of positions between
                                    // remarks and for performance descriptions; both are added to
                                    // the title's long text.
                                    if (clL_Itemlist != null)
                                    {
                                        string sL_FromPos = "";
                                        string sL_ToPos = "";
                                        string sL_RtfText = "";
                                        string sL_HelpText = "";

                                        System.Collections.Generic.List<G_Object> nodesL3 = clL_Itemlist.Nodes;
                                        if (nodesL3 != null)
                                        {
                                            if (nodesL3.Count > 0)
                                            {
                                                // Cleared for each nonempty item list. The items of
                                                // this category are read later, by the recursion at
                                                // the end of this branch, so their reference lookups
                                                // see this list.
                                                stcPerfDescr.Clear();

                                                // bL_BodyStartFound stays false while the loop
                                                // passes over leading remarks. bL_PerfDescrFound
                                                // becomes true once the first range block is
                                                // written, and from then on puts a separator in
                                                // front of each later block.
                                                bool bL_BodyStartFound = false;
                                                bool bL_PerfDescrFound = false;

                                                // In RTF mode, sL_Rtf gathers the range hints
                                                // through the merge buffer; sL_HintBlock gathers the
                                                // same headings as raw RTF so they can be appended
                                                // to a title text that already exists.
                                                string sL_Rtf = "";
                                                // Begins with a bold heading "Weitere Hinweistexte
                                                // zu den Positionen" between RTF paragraph breaks;
                                                // the \b0 turns bold off for what follows.
                                                string sL_HintBlock = "\\par\\par\\b Weitere Hinweistexte zu den Positionen \\par\\par\\b0 ";
                                                // Nodes before the first item or performance
                                                // description are skipped; those are the leading
                                                // remarks, which are handled above.
                                                // After that, a remark closes a run of items. The
                                                // run is labelled "Position <first>" or "Position
                                                // <first> bis <last>". For example, items 01.0010 to
                                                // 01.0030 followed by a remark give "Position
                                                // 01.0010 bis 01.0030".
                                                foreach (G_Object child3 in nodesL3)
                                                {
                                                    // The flag latches: once the first item or
                                                    // performance description has been seen, it stays
                                                    // true for the rest of the list.
                                                    if (!bL_BodyStartFound)
                                                        bL_BodyStartFound = child3 is GX_Item || child3 is GX_PerfDescr;
                                                    if (!bL_BodyStartFound)
                                                        continue;

                                                    // A remark closes the current run only if at least
                                                    // one item was seen since the previous closing
                                                    // remark; otherwise it is ignored.
                                                    if (child3 is GX_Remark)
                                                    {
                                                        sL_HelpText = "";
                                                        if ((sL_FromPos != "") || (sL_ToPos != ""))
                                                        {
                                                            // The first block gets no leading blank lines, and
                                                            // later blocks get two line breaks in front. With
                                                            // only item 01.0040 before the remark, the heading
                                                            // is "Position 01.0040" without "bis".
                                                            sL_HelpText = (!bL_PerfDescrFound ? "" : System.Environment.NewLine + System.Environment.NewLine) + string.Format("Position {0}{1}", sL_FromPos, (sL_ToPos != "" ? string.Format(" bis {0}", sL_ToPos) : ""));
                                                            // sL_HintBlock collects the raw RTF heading and the
                                                            // outline texts. It is appended to the title long
                                                            // text after the loop, not inside it.
                                                            sL_HintBlock += (!bL_PerfDescrFound ? "" : "\\par\\par ") + string.Format("Position {0}{1}", sL_FromPos, (sL_ToPos != "" ? string.Format(" bis {0}", sL_ToPos) : ""));

                                                            // The remark's text is its complete text followed,
                                                            // on a new line, by its outline text. A missing or
                                                            // empty description leaves the text empty, so only
                                                            // the heading goes into the hint block.
                                                            GX_Description clL_Description = ((GX_Remark)child3).Description();
                                                            if (clL_Description != null)
                                                            {
                                                                if (!clL_Description.gIsEmpty())
                                                                {
                                                                    sL_RtfText = clL_Description.gTextCompleteText();
                                                                    sL_RtfText += (sL_RtfText.Length > 0 ? System.Environment.NewLine : "") + clL_Description.gTextOutlineText();
                                                                    // The raw hint block takes only the outline text,
                                                                    // after a paragraph break when the complete text and
                                                                    // outline gave any text.
                                                                    sL_HintBlock += (sL_RtfText.Length > 0 ? "\\par " : "") + clL_Description.gTextOutlineText();
                                                                }
                                                            }
                                                            if (sL_RtfText != "")
                                                            {
                                                                // In RTF mode the heading and text go into sL_Rtf
                                                                // through the merge buffer, and the first block
                                                                // starts a new buffer. In plain mode they are
                                                                // appended to the title long text, after a line
                                                                // break if it already holds text.
                                                                if (COptionen.IsRtfDocument)
                                                                {
                                                                    clLog.Write("Fkt_LeseAward", string.Format("Langtext: Teiltext 1 setzen Titel {0}", stcL_Tit.Ordnung));
                                                                    sL_Rtf = RtfLangtextAddString(string.IsNullOrEmpty(sL_Rtf), sL_HelpText + System.Environment.NewLine + sL_RtfText);
                                                                }
                                                                else
                                                                {
                                                                    if (stcL_Tit.LangtextLen > 0)
                                                                    {
                                                                        stcL_Tit.Langtext += System.Environment.NewLine;
                                                                    }
                                                                    stcL_Tit.Langtext += (sL_HelpText + System.Environment.NewLine + sL_RtfText);
                                                                }
                                                            }
                                                            // Reset so the next remark starts a new range and
                                                            // does not repeat this text.
                                                            sL_RtfText = "";
                                                            sL_FromPos = "";
                                                            sL_ToPos = "";
                                                            bL_PerfDescrFound = true;
                                                        }
                                                    }
                                                    else if (child3 is GX_Item)
                                                    {
                                                        GX_Item child4 = child3 as GX_Item;
                                                        if (child4 != null)
                                                        {
                                                            // The first item after a closing remark sets the
                                                            // start of the range. Every later item moves the
                                                            // end, so the end is the last item before the next
                                                            // remark.
                                                            if (sL_FromPos == "")
                                                                sL_FromPos = child4.gGetFormattedRNo();
                                                            else
                                                                sL_ToPos = child4.gGetFormattedRNo();
                                                        }
                                                    }
                                                    else if (child3 is GX_PerfDescr)
                                                    {
                                                        GX_PerfDescr child4 = child3 as GX_PerfDescr;

                                                        if (child4 != null)
                                                        {
                                                            // Number, ID and optional label of the performance
                                                            // description are kept for the heading and for the
                                                            // later lookup by items.
                                                            uint uiL_Perf = child4.PerfNo;
                                                            String sL_Id = child4.att_ID;
                                                            String sL_PerfLbl = "";
                                                            if (!child4.PerfLbl_isEmpty())
                                                                sL_PerfLbl = child4.PerfLbl;

                                                            // Each performance description is added under the
                                                            // heading "Ausführungsbeschreibung <PerfNo>
                                                            // (<PerfLbl>)". The merge buffer is cleared only
                                                            // when the title long text is still empty; else it
                                                            // is first loaded with the title long text, which
                                                            // the remark block put together outside of it.
                                                            if (!string.IsNullOrEmpty(stcL_Tit.Langtext))
                                                                stcL_Tit.Langtext = RtfLangtext("", stcL_Tit.Langtext);
                                                            stcL_Tit.Langtext = RtfLangtextAddString(string.IsNullOrEmpty(stcL_Tit.Langtext),
                                                                    string.Format("{0}Ausführungsbeschreibung {1} ({2}){3}",
                                                                    string.IsNullOrEmpty(stcL_Tit.Langtext)
                                                                    ? "" : System.Environment.NewLine,
                                                                    uiL_Perf, sL_PerfLbl, System.Environment.NewLine));

                                                            // The description text is merged as RTF in RTF mode
                                                            // and appended as plain text otherwise.
                                                            GX_Description descr = child4.Description();
                                                            if (descr != null)
                                                            {
                                                                if (COptionen.IsRtfDocument)
                                                                    stcL_Tit.Langtext = RtfLangtext(
                                                            stcL_Tit.Langtext, descr.gRtfCompleteText());
                                                                else
                                                                    stcL_Tit.Langtext += descr.gTextCompleteText();
                                                            }
                                                            // Stored so that items referring to this ID through
                                                            // RefPerfNo get a reference line from FindPerfText.
                                                            stcPerfDescr.Add(new PerfDescr(sL_Id, uiL_Perf, sL_PerfLbl));
                                                        }
                                                    }
                                                }
                                                // The title long text is RTF ending in its closing
                                                // brace. That brace is cut off, the hint block is
                                                // appended, and the brace is put back. The result is
                                                // "…text" + sL_HintBlock + "}".
                                                if (!string.IsNullOrEmpty(sL_Rtf))
                                                {
                                                    // If the title has no long text yet, the result is
                                                    // the RTF of the hint texts collected in sL_Rtf.
                                                    if (string.IsNullOrEmpty(stcL_Tit.Langtext))
                                                        stcL_Tit.Langtext = sL_Rtf;
                                                    else
                                                        stcL_Tit.Langtext = stcL_Tit.Langtext.Substring(0, stcL_Tit.Langtext.Length - 1) + sL_HintBlock + "}";
                                                }
                                            }
                                            else
                                            {
                                                clLog.Write("Fkt_LeseAward", string.Format("Langtext: keine Positionen oder Remark in der Itemlist {0}", stcL_Tit.Ordnung));
                                            }
                                        }
                                    }
                                    // Itemlist end
#endregion
                                }
                                else
                                {
                                }
                                // The title is inserted before its subtree is walked, so the title
                                // record exists before any of its positions.
                                clLog.Write("Fkt_LeseAward", string.Format("----- INSERT I TIT: Nummer {0} Ordnung {1} Bezeichnung {2}", stcL_Tit.TitNummer, stcL_Tit.Ordnung, stcL_Tit.Bezeichnung));
                                if (frmWait != null)
                                    frmWait.SetStatus = string.Format("Titel {0} {1}", stcL_Tit.Ordnung.Trim(), stcL_Tit.Bezeichnung.Trim());
                                // With import off, nothing is inserted and the title record is not
                                // reset, so its values stay for the positions read below.
                                if (COptionen.stcG_Optionen.bImport)
                                {
                                    if (!clGaeb.InsertTit(stcL_Tit))
                                    {
                                        clLog.WriteAlways("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                                        bG_Errorflag = true;
                                    }
                                    // After the insert, the collected remarks are discarded and
                                    // the record is reset, so the positions that follow take
                                    // TitNummer as Init leaves it.
                                    sG_Remark = "";
                                    stcL_Tit.Init();
                                }
                                clLog.Write("Fkt_LeseAward", string.Format("stcL_Tit.Init Ordnung {0}", stcL_Tit.Ordnung));
                            }
                            // The category's subtree is read after the title record is finished;
                            // its items, sub-categories and remarks are handled by the other
                            // branches.
                            Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                        }
                        else if (child is GaebToolBoxV330.GX_BoQInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_BoQInfo");
                            GaebToolBoxV330.GX_BoQInfo child2 = child as GaebToolBoxV330.GX_BoQInfo;
                            if (child2 != null)
                            {
                                clLog.Write("Fkt_LeseAward", "stcL_Lvs.Bezeichnung");
                                // The bill label goes to both the header and the info record.
                                stcL_Lvs.Bezeichnung = child2.LblBoQ;

                                // Up to six unit price component labels are read when the count is
                                // positive; a missing label becomes "-".
                                stcL_Lvs.KstAnz = (child2.NoUPComps_isEmpty() ? 0 : Convert.ToInt32(child2.NoUPComps));
                                if (stcL_Lvs.KstAnz > 0)
                                {
                                    stcL_Lvs.Kst1 = (child2.LblUPComp1() == null ? "-" : child2.LblUPComp1().gValue);
                                    stcL_Lvs.Kst2 = (child2.LblUPComp2() == null ? "-" : child2.LblUPComp2().gValue);
                                    stcL_Lvs.Kst3 = (child2.LblUPComp3() == null ? "-" : child2.LblUPComp3().gValue);
                                    stcL_Lvs.Kst4 = (child2.LblUPComp4() == null ? "-" : child2.LblUPComp4().gValue);
                                    stcL_Lvs.Kst5 = (child2.LblUPComp5() == null ? "-" : child2.LblUPComp5().gValue);
                                    stcL_Lvs.Kst6 = (child2.LblUPComp6() == null ? "-" : child2.LblUPComp6().gValue);

                                    // The global component list is filled only while it is empty,
                                    // and this code does not change it again afterwards. The item
                                    // branch takes the component count from its size and walks its
                                    // labels in order.
                                    if (COptionen.stcG_Optionen.listKstArt.Count == 0)
                                    {
                                        COptionen.stcG_Optionen.listKstArt.Add(stcL_Lvs.Kst1);
                                        COptionen.stcG_Optionen.listKstArt.Add(stcL_Lvs.Kst2);
                                        COptionen.stcG_Optionen.listKstArt.Add(stcL_Lvs.Kst3);
                                        COptionen.stcG_Optionen.listKstArt.Add(stcL_Lvs.Kst4);
                                        COptionen.stcG_Optionen.listKstArt.Add(stcL_Lvs.Kst5);
                                        COptionen.stcG_Optionen.listKstArt.Add(stcL_Lvs.Kst6);
                                    }
                                }
                                stcL_Info.Bezeichnung = child2.LblBoQ;
                                stcL_Info.LVDatum = CTime.Fkt_ToGermanDate(child2.Date);
                                // "AllTxt" marks the bill as having complete texts, "L"; any other
                                // value gives "K".
                                stcL_Info.KurzLang = (child2.OutlCompl == "AllTxt" ? "L" : "K");
                                stcL_Info.LblTime = (child2.LblTime_isEmpty() ? "" : child2.LblTime);

                                // For identifier "84" the bill totals are copied into the bidder
                                // record, each only when present.
                                if (stcL_Lvs.Kennung == "84")
                                {
                                    GX_Totals clL_Totals = child2.Totals();
                                    if (clL_Totals != null)
                                    {
                                        if(!clL_Totals.TotalNet_isEmpty()) 
                                            stcL_Biet.NettoAngeb = clL_Totals.TotalNet;
                                        if(!clL_Totals.Total_isEmpty())
                                            stcL_Biet.Netto = clL_Totals.Total;
                                        if(!clL_Totals.VAT_isEmpty())
                                            stcL_Biet.Mwst = clL_Totals.VAT;
                                        if(!clL_Totals.TotalGross_isEmpty()) 
                                            stcL_Biet.Brutto = clL_Totals.TotalGross;
                                    }
                                }
                                // BoQInfo is descended into, so its Totals child reaches the
                                // Totals branch with "BoQInfo" in the path.
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_BoQText)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_BoQText");
                            GaebToolBoxV330.GX_BoQText child2 = child as GaebToolBoxV330.GX_BoQText;
                            if (child2 != null)
                            {
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_br)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_br");
                            GaebToolBoxV330.GX_br child2 = child as GaebToolBoxV330.GX_br;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_CashDiscDays)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_CashDiscDays");
                            GaebToolBoxV330.GX_CashDiscDays child2 = child as GaebToolBoxV330.GX_CashDiscDays;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_CashDiscount)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_CashDiscount");
                            GaebToolBoxV330.GX_CashDiscount child2 = child as GaebToolBoxV330.GX_CashDiscount;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_CnstSite)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_CnstSite");
                            GaebToolBoxV330.GX_CnstSite child2 = child as GaebToolBoxV330.GX_CnstSite;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_COInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_COInfo");
                            GaebToolBoxV330.GX_COInfo child2 = child as GaebToolBoxV330.GX_COInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Communication)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Communication");
                            GaebToolBoxV330.GX_Communication child2 = child as GaebToolBoxV330.GX_Communication;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_ComplBodyDec)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_ComplBodyDec");
                            GaebToolBoxV330.GX_ComplBodyDec child2 = child as GaebToolBoxV330.GX_ComplBodyDec;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_ComplBodyInt)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_ComplBodyInt");
                            GaebToolBoxV330.GX_ComplBodyInt child2 = child as GaebToolBoxV330.GX_ComplBodyInt;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_CompleteText)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_CompleteText");
                            GaebToolBoxV330.GX_CompleteText child2 = child as GaebToolBoxV330.GX_CompleteText;
                            if (child2 != null)
                            {
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_ContrValCode)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_ContrValCode");
                            GaebToolBoxV330.GX_ContrValCode child2 = child as GaebToolBoxV330.GX_ContrValCode;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_CPVCode)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_CPVCode");
                            GaebToolBoxV330.GX_CPVCode child2 = child as GaebToolBoxV330.GX_CPVCode;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Ctlg)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Ctlg");
                            GaebToolBoxV330.GX_Ctlg child2 = child as GaebToolBoxV330.GX_Ctlg;
                            if (child2 != null)
                            {
                                // Each catalog is recorded with its ID, type and name; SchreibeApp
                                // later matches split assignments against these IDs.
                                tgCtlgGroup.Add(new CtgCtlg(child2.CtlgID, child2.CtlgType, child2.CtlgName));
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_CtlgAssign)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_CtlgAssign");
                            GaebToolBoxV330.GX_CtlgAssign child2 = child as GaebToolBoxV330.GX_CtlgAssign;
                            if (child2 != null)
                            {
                                clLog.Write("Fkt_LeseAward", string.Format("CtlgID {0} CtlgCode {1}",
                                    child2.CtlgID, child2.CtlgCode));

                                // The location value is read from GAEB90 children named "LOKALIT".
                                // If there are several, the last one wins; if there is none, it
                                // stays empty.
                                string sL_Lokalit = "";
                                System.Collections.Generic.List<GaebToolBoxV330.G_Object> nodesL3 = child2.Nodes;
                                if (nodesL3 != null)
                                {
                                    foreach (GaebToolBoxV330.G_Object child3 in nodesL3)
                                    {
                                        if (child3.gSchema() == "GAEB90")
                                        {
                                            if (child3.gName() == "LOKALIT")
                                            {
                                                clLog.Write("Fkt_LeseAward", string.Format("LOKALIT={0}", child3.gValue));
                                                sL_Lokalit = child3.gValue;
                                            }
                                        }
                                        else
                                        {
                                            clLog.Write("Fkt_LeseAward", string.Format("SCHEMANAME={0} / {1} ", child3.gSchema(), child3.gName()));
                                        }
                                    }
                                }
                                string sL_Id = child2.CtlgID;
                                string sL_Code = child2.CtlgCode;
                                // The assignment is attached to the most recent split, but only
                                // when it has an ID and a split exists; otherwise it is dropped.
                                if (!child2.CtlgID_isEmpty()
                                    && tgQtySplit.Count > 0
                                    )
                                    ((QtySplit)tgQtySplit[tgQtySplit.Count - 1]).setCtlgAssign(new CtlgAssign(child2.CtlgID, child2.CtlgCode, sL_Lokalit));
                                clLog.Write("Fkt_LeseAward", string.Format("sL_Id {0} sL_Code {1}", sL_Id, sL_Code));
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_CTR)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_CTR");
                            GaebToolBoxV330.GX_CTR child2 = child as GaebToolBoxV330.GX_CTR;
                            if (child2 != null)
                            {
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_DeliveryPlaceInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_DeliveryPlaceInfo");
                            GaebToolBoxV330.GX_DeliveryPlaceInfo child2 = child as GaebToolBoxV330.GX_DeliveryPlaceInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Description)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Description");
                            GaebToolBoxV330.GX_Description child2 = child as GaebToolBoxV330.GX_Description;
                            if (child2 != null)
                            {
                                // The description subtree is read first, so any text set there is
                                // already in the position record when the check below runs.
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                                // When the current position record is marked "H", it is written
                                // here with the current title and position number. Then only
                                // InitUPos runs, not Init, and the number is advanced.
                                if (stcL_Lpo.SetArt == "H")
                                {
                                    clLog.Write("Fkt_LeseAward", "H-Pos erkannt");
                                    stcL_Lpo.TitNummer = stcL_Tit.TitNummer;
                                    stcL_Lpo.LpoNummer = nG_LpoNummer;
                                    if (COptionen.stcG_Optionen.bImport)
                                    {
                                        clLog.Write("Fkt_LeseAward", string.Format("----- INSERT I LPO: TitelNr {0} Ordnung {1} Bezeichnung {2} UPos {3}", stcL_Lpo.TitNummer, stcL_Lpo.Ordnung, stcL_Lpo.KText1, stcL_Lpo.UPos));
                                        if (frmWait != null)
                                            frmWait.SetStatus = string.Format("Position {0}", stcL_Lpo.Ordnung.Trim());
                                        if (!clGaeb.InsertLpo(stcL_Lpo, stcL_Lvs.Kennung))
                                        {
                                            clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                                            bG_Errorflag = true;
                                        }
                                    }
                                    clLog.Write("Fkt_LeseAward", "stcL_Lpo.InitUPos()");
                                    stcL_Lpo.InitUPos();
                                    ++nG_LpoNummer;
                                }
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Dimension)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Dimension");
                            GaebToolBoxV330.GX_Dimension child2 = child as GaebToolBoxV330.GX_Dimension;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_div)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_div");
                            GaebToolBoxV330.GX_div child2 = child as GaebToolBoxV330.GX_div;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_FText)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_FText");
                            GaebToolBoxV330.GX_FText child2 = child as GaebToolBoxV330.GX_FText;
                            if (child2 != null)
                            {
                                clLog.Write("Fkt_LeseAward", string.Format("G_Object.ClassID_FText Text {0}", child2.gText));
                                // Only FText under a path containing "Item" becomes the position
                                // long text. It replaces any earlier value, as RTF or as plain
                                // text depending on the document option.
                                if (sP_Path.Contains("Item"))
                                {
                                    clLog.Write("Fkt_LeseAward", "stcL_Lpo.Langtext");
                                    stcL_Lpo.Langtext = (COptionen.IsRtfDocument ? child2.gRtf : child2.gText);
                                }
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_GAEBInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_GAEBInfo");
                            GaebToolBoxV330.GX_GAEBInfo child2 = child as GaebToolBoxV330.GX_GAEBInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Image)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Image");
                            GaebToolBoxV330.GX_Image child2 = child as GaebToolBoxV330.GX_Image;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_InsAs)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_InsAs");
                            GaebToolBoxV330.GX_InsAs child2 = child as GaebToolBoxV330.GX_InsAs;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_InvoiceInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_InvoiceInfo");
                            GaebToolBoxV330.GX_InvoiceInfo child2 = child as GaebToolBoxV330.GX_InvoiceInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_ISOCur)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_ISOCur");
                            GaebToolBoxV330.GX_ISOCur child2 = child as GaebToolBoxV330.GX_ISOCur;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Item)
                        {
                            // Splits belong to one item, so the list is cleared before this item's
                            // splits are collected.
                            tgQtySplit.Clear();
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Item");
                            GaebToolBoxV330.GX_Item child2 = child as GaebToolBoxV330.GX_Item;
                            if (child2 != null)
                            {
                                string sL_Ordnung = child2.gGetFormattedRNo();
                                // For files other than GAEBDAXML, an "OZ" child replaces the
                                // formatted number, rebuilt with dots by GetGaeb90Item.
                                sL_Ordnung = GetGaeb90Item("OZ", child2, sL_Ordnung);
                                // When the ordering mask contains "I" and the item has no
                                // RNoIndex, ". " is appended to the number.
                                if (stcL_Lvs.Ordnung.Contains("I") && child2.att_RNoIndex == "")
                                    sL_Ordnung += ". ";
                                clLog.Write("Fkt_LeseAward", "stcL_Lpo.Ordnung: »" + sL_Ordnung + "«");
                                clLog.Write("Fkt_LeseAward", "stcL_Lpo.Menge");
                                clLog.Write("Fkt_LeseAward", "stcL_Lpo.Einheit");
                                clLog.Write("Fkt_LeseAward", "stcL_Lpo.Preis");
                                clLog.Write("Fkt_LeseAward", "stcL_Lpo.GPreis");
                                clLog.Write("Fkt_LeseAward", "stcL_Lpo.Art");
                                stcL_Lpo.Ordnung = sL_Ordnung;
                                // The quantity is converted directly; the prices below default to
                                // 0 when absent.
                                stcL_Lpo.Menge = Convert.ToDouble(child2.Qty);
                                stcL_Lpo.Einheit = child2.QU;
                                stcL_Lpo.Preis = (child2.UP_isEmpty() ? 0 : Convert.ToDouble(child2.UP));
                                stcL_Lpo.MinPreis = (child2.UPFrom_isEmpty() ? 0 : Convert.ToDouble(child2.UPFrom));
                                stcL_Lpo.MitPreis = (child2.UPAvg_isEmpty() ? 0 : Convert.ToDouble(child2.UPAvg));
                                stcL_Lpo.MaxPreis = (child2.UPTo_isEmpty() ? 0 : Convert.ToDouble(child2.UPTo));
                                stcL_Lpo.GPreis = (child2.IT_isEmpty() ? 0 : Convert.ToDouble(child2.IT));
                                // The time value is rounded to two decimals by formatting and
                                // parsing in the current culture; for example, 1.236 becomes 1.24.
                                stcL_Lpo.VStd = (child2.TimeQu_isEmpty() ? 0 : Convert.ToDouble(string.Format("{0:0.00}", child2.TimeQu)));
                                // A nonempty sum description marks the position as "H". The Provis
                                // and ALN checks further down may overwrite this kind.
                                stcL_Lpo.SetArt = (child2.SumDescr == "" ? "" : "H");

                                // A reference to a performance description other than "0" adds a
                                // line "Ausführung gemäß Ausführungsbeschreibung <number>
                                // (<label>)" to the long text, if that description was collected
                                // from this category's item list.
                                GaebToolBoxV330.GX_RefItem child32 = child2.RefPerfNo();
                                if (child32 != null)
                                {
                                    string sId = child32.att_IDRef;
                                    if (!sId.Equals("0"))
                                    {
                                        // Empty when no collected description has this ID, and
                                        // then nothing is added.
                                        string sPerfText = FindPerfText(sId);
                                        if (sPerfText.Length > 0)
                                            stcL_Lpo.Langtext = RtfLangtextAddString(string.IsNullOrEmpty(stcL_Lpo.Langtext),
                                                string.Format("{0}{1}{2}",
                                                string.IsNullOrEmpty(stcL_Lpo.Langtext)
                                                ? "" : System.Environment.NewLine,
                                                sPerfText, System.Environment.NewLine));
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {

                                }

                                // An item without a reference marker ends any reference chain.
                                if (child2.RefDescr_isEmpty())
                                    // new position, clear history
                                    stcRefDescr.Clear();
                                else
                                {
                                    String sL_RefDescr = child2.RefDescr;
                                    // A "Ref" item remembers its ID and number and gets the
                                    // heading "Bezugsbeschreibung".
                                    if (sL_RefDescr.Equals("Ref"))
                                    {
                                        stcRefDescr.Clear();
                                        stcRefDescr.RefID = child2.att_ID;
                                        stcRefDescr.Ordnung = stcL_Lpo.Ordnung;
                                        stcL_Lpo.Langtext = RtfLangtextAddString(string.IsNullOrEmpty(stcL_Lpo.Langtext),
                                            string.Format("{0}Bezugsbeschreibung{1}",
                                            string.IsNullOrEmpty(stcL_Lpo.Langtext)
                                            ? "" : System.Environment.NewLine,
                                            System.Environment.NewLine));
                                    }
                                    else if (sL_RefDescr.Equals("Rep"))
                                    {
                                        // A "Rep" item names the last "Ref" item, for example
                                        // "Wiederholungsbeschreibung zu 01.0010, jedoch". The
                                        // stored reference is kept, so several repetitions can
                                        // follow one reference.
                                        stcL_Lpo.Langtext = RtfLangtextAddString(string.IsNullOrEmpty(stcL_Lpo.Langtext),
                                            string.Format("{0}Wiederholungsbeschreibung zu {1}, jedoch{2}",
                                            string.IsNullOrEmpty(stcL_Lpo.Langtext)
                                            ? "" : System.Environment.NewLine,
                                            stcRefDescr.Ordnung,
                                            System.Environment.NewLine));
                                    }
                                    else
                                        stcRefDescr.Clear();
                                }


                                // The component count comes from the global list filled in the
                                // BoQInfo branch. Its labels are walked in order, with nL_Count as
                                // the 1-based component position.
                                stcL_Lpo.KstAnz = COptionen.stcG_Optionen.listKstArt.Count;
                                if (stcL_Lpo.KstAnz > 0)
                                {
                                    Int32 nL_Count = 1;
                                    foreach(String sValue in COptionen.stcG_Optionen.listKstArt)
                                    {
                                        double dL_Value = 0;

                                        // With the cost type option, each label is looked up. A
                                        // known label puts the matching UPComp value into the cost
                                        // field of that label's type.
                                        if (COptionen.bIsKstArtOption)
                                        {
                                            MeldadorKst kst = CGlobal.FindKst(sValue);
                                            if (kst != null)
                                            {
                                                switch (nL_Count)
                                                {
                                                    case 1:
                                                        dL_Value = (child2.UPComp1_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp1));
                                                        break;
                                                    case 2:
                                                        dL_Value = (child2.UPComp2_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp2));
                                                        break;
                                                    case 3:
                                                        dL_Value = (child2.UPComp3_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp3));
                                                        break;
                                                    case 4:
                                                        dL_Value = (child2.UPComp4_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp4));
                                                        break;
                                                    case 5:
                                                        dL_Value = (child2.UPComp5_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp5));
                                                        break;
                                                    case 6:
                                                        dL_Value = (child2.UPComp6_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp6));
                                                        break;
                                                }

                                                switch(kst.art)
                                                {
                                                    case CMeldadorEnum.KstArt.Lohnkst:
                                                        stcL_Lpo.LohnKst = dL_Value;
                                                        break;
                                                    case CMeldadorEnum.KstArt.Matkst:
                                                        stcL_Lpo.MatKst = dL_Value;
                                                        break;
                                                    case CMeldadorEnum.KstArt.Maschkst:
                                                        stcL_Lpo.GerKst = dL_Value;
                                                        break;
                                                    case CMeldadorEnum.KstArt.Fremdkst1:
                                                        stcL_Lpo.Fre1Kst = dL_Value;
                                                        break;
                                                    case CMeldadorEnum.KstArt.Fremdkst2:
                                                        stcL_Lpo.Fre2Kst = dL_Value;
                                                        break;
                                                    case CMeldadorEnum.KstArt.Fremdkst3:
                                                        stcL_Lpo.Fre3Kst = dL_Value;
                                                        break;
                                                    case CMeldadorEnum.KstArt.Sonstkst:
                                                        stcL_Lpo.SonstKst = dL_Value;
                                                        break;
                                                    case CMeldadorEnum.KstArt.FremdkstSum:
                                                        stcL_Lpo.FreKst = dL_Value;
                                                        break;
                                                }
                                            }
                                        }

                                        // Component positions map to fixed fields: 1 to LohnKst, 2
                                        // to MatKst, 3 to GerKst, and 4 to 6 to Fre1Kst through
                                        // Fre3Kst. A position beyond six matches no case.
                                        switch (nL_Count)
                                        {
                                            case 1:
                                                dL_Value = (child2.UPComp1_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp1));
                                                stcL_Lpo.LohnKst = dL_Value;
                                                break;
                                            case 2:
                                                dL_Value = (child2.UPComp2_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp2));
                                                stcL_Lpo.MatKst = dL_Value;
                                                break;
                                            case 3:
                                                dL_Value = (child2.UPComp3_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp3));
                                                stcL_Lpo.GerKst = dL_Value;
                                                break;
                                            case 4:
                                                dL_Value = (child2.UPComp4_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp4));
                                                stcL_Lpo.Fre1Kst = dL_Value;
                                                break;
                                            case 5:
                                                dL_Value = (child2.UPComp5_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp5));
                                                stcL_Lpo.Fre2Kst = dL_Value;
                                                break;
                                            case 6:
                                                dL_Value = (child2.UPComp6_isEmpty() ? 0 : Convert.ToDouble(child2.UPComp6));
                                                stcL_Lpo.Fre3Kst = dL_Value;
                                                break;
                                        }
                                        ++nL_Count;
                                    }
                                }
                                // A provisional item becomes "B" when Provis is "WithTotal", and
                                // "E" for any other value.
                                if (!child2.Provis_isEmpty())
                                {
                                    stcL_Lpo.SetArt = (child2.Provis == "WithTotal" ? "B" : "E");
                                }

                                // Taken from the sum description alone, so later changes to SetArt
                                // by Provis or ALN do not affect the insert check below.
                                String sL_SetArt = (child2.SumDescr == "" ? "" : "H");

                                if (!child2.ALNGroupNo_isEmpty())
                                {
                                    // A group number above Int32.MaxValue is set to 0 before it is
                                    // stored.
                                    if (child2.ALNGroupNo > Int32.MaxValue)
                                        child2.ALNGroupNo = 0;
                                    stcL_Lpo.AltGrpNr = child2.ALNGroupNo;

                                    // With a serial number the item becomes an alternative: serial
                                    // number 0 gives "G", any other number gives "A".
                                    if (!child2.ALNSerNo_isEmpty())
                                    {
                                        stcL_Lpo.SetArt = (child2.ALNSerNo == 0 ? "G" : "A");
                                        stcL_Lpo.AltLfd = child2.ALNSerNo;
                                    }
                                }





                                // The long text comes from the DetailTxt RTF of the complete text
                                // and the short text from its outline. Without a complete text,
                                // the short text is read from the description itself.
                                GaebToolBoxV330.GX_Description child3 = child2.Description();
                                if (child3 != null)
                                {
                                    GaebToolBoxV330.GX_CompleteText clC = child3.CompleteText();
                                    if (clC != null)
                                    {
                                        GX_BoQText clDetailTxt = clC.DetailTxt();
                                        if (clDetailTxt != null)
                                        {
                                            // Text complements below the description are stored
                                            // with the current title and position numbers. Their
                                            // bookmarks in the DetailTxt RTF are replaced by merge
                                            // fields. A reference text added above stays in front.
                                            stcL_Lpo.Langtext = Fkt_CollectTextergänzungUnterNode(child3, 
                                                (string.IsNullOrEmpty(stcL_Lpo.Langtext) ? clDetailTxt.gRtf : RtfLangtext(stcL_Lpo.Langtext, clDetailTxt.gRtf)), stcL_Tit.TitNummer, nG_LpoNummer);
                                        }

                                        // The short text is taken from the last MLText under the
                                        // outline.
                                        Fkt_GetKurztext(clC);
                                    }
                                    else
                                    {
                                        Fkt_GetKurztext(child3);
                                    }
                                }

                                if (sL_SetArt == "" || sL_SetArt == "H")
                                {
                                    // Title and position numbers are taken right before the
                                    // insert.
                                    stcL_Lpo.TitNummer = stcL_Tit.TitNummer;
                                    stcL_Lpo.LpoNummer = nG_LpoNummer;
                                    clLog.Write("Fkt_LeseAward", string.Format("----- INSERT II LPO: TitNummer {0} Ordnung {1} Bezeichnung {2} UPos {3}", stcL_Lpo.TitNummer, stcL_Lpo.Ordnung, stcL_Lpo.KText1, stcL_Lpo.UPos));
                                    if (COptionen.stcG_Optionen.bImport)
                                    {
                                        if (frmWait != null)
                                            frmWait.SetStatus = string.Format("Position {0}", stcL_Lpo.Ordnung.Trim());
                                        // A failed insert sets the error flag and skips the splits
                                        // and sub-descriptions of this item.
                                        if (!clGaeb.InsertLpo(stcL_Lpo, stcL_Lvs.Kennung))
                                        {
                                            clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                                            bG_Errorflag = true;
                                        }
                                        else
                                        {
                                            // The splits are gathered from the item's own children
                                            // here. SchreibeApp then writes them with the current
                                            // position number, so this must run before the
                                            // sub-descriptions increment nG_LpoNummer.
                                            CollectSplitObjects(child2);
                                            SchreibeApp();
                                            System.Collections.Generic.List<G_Object> nodesL2 = child2.Nodes;
                                            if (nodesL2 != null)
                                            {
                                                foreach (G_Object child22 in nodesL2)
                                                {
                                                    // Each sub-description child is written as a
                                                    // position of its own, right after the item.
                                                    if (child22 is GX_SubDescr)
                                                    {
                                                        GX_SubDescr child222 = (GX_SubDescr)child22;
                                                        if (child222 != null)
                                                        {
                                                            FktWriteSubDescr(child222);
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                            }
                                        }
                                    }
                                }

                                clLog.Write("Fkt_LeseAward", "stcL_Lpo.Init()");
                                // The record is reset and the number advanced even when import is
                                // off or the insert failed, so the numbers stay in step with the
                                // items read.
                                stcL_Lpo.Init();
                                stcLpoSubDescr.Clear();
                                ++nG_LpoNummer;
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Itemlist)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Itemlist");
                            GaebToolBoxV330.GX_Itemlist child2 = child as GaebToolBoxV330.GX_Itemlist;
                            if (child2 != null)
                            {
                                // An item list is entered only under a category or body path;
                                // anywhere else it is skipped.
                                if (sP_Path.Contains("BoQCtgy"))
                                {
                                    Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                                }
                                else
                                {
                                    if (sP_Path.Contains("BoQBody"))
                                        Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                                }
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Kind)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Kind");
                            GaebToolBoxV330.GX_Kind child2 = child as GaebToolBoxV330.GX_Kind;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_li)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_li");
                            GaebToolBoxV330.GX_li child2 = child as GaebToolBoxV330.GX_li;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_LotGrp)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_LotGrp");
                            GaebToolBoxV330.GX_LotGrp child2 = child as GaebToolBoxV330.GX_LotGrp;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_MaintInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_MaintInfo");
                            GaebToolBoxV330.GX_MaintInfo child2 = child as GaebToolBoxV330.GX_MaintInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_MarkupItem)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_MarkupItem");
                            GaebToolBoxV330.GX_MarkupItem child2 = child as GaebToolBoxV330.GX_MarkupItem;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_MarkupSubQty)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_MarkupSubQty");
                            GaebToolBoxV330.GX_MarkupSubQty child2 = child as GaebToolBoxV330.GX_MarkupSubQty;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_MastAgrInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_MastAgrInfo");
                            GaebToolBoxV330.GX_MastAgrInfo child2 = child as GaebToolBoxV330.GX_MastAgrInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_MLText)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_MLText");
                            GaebToolBoxV330.GX_MLText child2 = child as GaebToolBoxV330.GX_MLText;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_NotifSite)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_NotifSite");
                            GaebToolBoxV330.GX_NotifSite child2 = child as GaebToolBoxV330.GX_NotifSite;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_ol)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_ol");
                            GaebToolBoxV330.GX_ol child2 = child as GaebToolBoxV330.GX_ol;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Order)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Order");
                            GaebToolBoxV330.GX_Order child2 = child as GaebToolBoxV330.GX_Order;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_OrderInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_OrderInfo");
                            GaebToolBoxV330.GX_OrderInfo child2 = child as GaebToolBoxV330.GX_OrderInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_OrderItem)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_OrderItem");
                            GaebToolBoxV330.GX_OrderItem child2 = child as GaebToolBoxV330.GX_OrderItem;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_OrderItemKindOfDate)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_OrderItemKindOfDate");
                            GaebToolBoxV330.GX_OrderItemKindOfDate child2 = child as GaebToolBoxV330.GX_OrderItemKindOfDate;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_OrderRefItem)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_OrderRefItem");
                            GaebToolBoxV330.GX_OrderRefItem child2 = child as GaebToolBoxV330.GX_OrderRefItem;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_OutlineText)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_OutlineText");
                            GaebToolBoxV330.GX_OutlineText child2 = child as GaebToolBoxV330.GX_OutlineText;
                            if (child2 != null)
                            {
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_OutlTxt)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_OutlTxt");
                            GaebToolBoxV330.GX_OutlTxt child2 = child as GaebToolBoxV330.GX_OutlTxt;
                            if (child2 != null)
                            {
                                clLog.Write("Fkt_LeseAward", "stcL_Lpo.KText");

                                GX_MLText text = child2.TextOutlTxt();
                                // The short text is taken only when the position already has an
                                // ordering number; otherwise it is cleared.
                                if (text != null && stcL_Lpo.GetOrdnung != "")
                                {
                                    stcL_Lpo.KText = text.gValueInTree();
                                }
                                else
                                    stcL_Lpo.KText = "";
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_OWN)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_OWN");
                            GaebToolBoxV330.GX_OWN child2 = child as GaebToolBoxV330.GX_OWN;
                            if (child2 != null)
                            {
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_p)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_p");
                            GaebToolBoxV330.GX_p child2 = child as GaebToolBoxV330.GX_p;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_page)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_page");
                            GaebToolBoxV330.GX_page child2 = child as GaebToolBoxV330.GX_page;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_PerfDescr)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_PerfDescr");
                            GaebToolBoxV330.GX_PerfDescr child2 = child as GaebToolBoxV330.GX_PerfDescr;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_PlannerInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_PlannerInfo");
                            GaebToolBoxV330.GX_PlannerInfo child2 = child as GaebToolBoxV330.GX_PlannerInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_pMLText)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_pMLText");
                            GaebToolBoxV330.GX_pMLText child2 = child as GaebToolBoxV330.GX_pMLText;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_PriceModification)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_PriceModification");
                            GaebToolBoxV330.GX_PriceModification child2 = child as GaebToolBoxV330.GX_PriceModification;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_PriceModificationType)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_PriceModificationType");
                            GaebToolBoxV330.GX_PriceModificationType child2 = child as GaebToolBoxV330.GX_PriceModificationType;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_PrjInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_PrjInfo");
                            GaebToolBoxV330.GX_PrjInfo child2 = child as GaebToolBoxV330.GX_PrjInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Product)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Product");
                            GaebToolBoxV330.GX_Product child2 = child as GaebToolBoxV330.GX_Product;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_QtySplit)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_QtySplit");
                            GaebToolBoxV330.GX_QtySplit child2 = child as GaebToolBoxV330.GX_QtySplit;
                            if (child2 != null)
                            {
                                // A missing percentage or quantity counts as 0. The split is added
                                // before descending, so its CtlgAssign children attach to it.
                                tgQtySplit.Add(new QtySplit((child2.QtyPcnt_isEmpty() ? 0 : (decimal)child2.QtyPcnt), (child2.Qty_isEmpty() ? 0 : (decimal)child2.Qty)));
                                Fkt_LeseAward(child2, sP_Path + "/" + child2.gName());
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Quotation)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Quotation");
                            GaebToolBoxV330.GX_Quotation child2 = child as GaebToolBoxV330.GX_Quotation;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_RefBoQ)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_RefBoQ");
                            GaebToolBoxV330.GX_RefBoQ child2 = child as GaebToolBoxV330.GX_RefBoQ;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_RefBoQCtgy)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_RefBoQCtgy");
                            GaebToolBoxV330.GX_RefBoQCtgy child2 = child as GaebToolBoxV330.GX_RefBoQCtgy;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_RefItem)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_RefItem");
                            GaebToolBoxV330.GX_RefItem child2 = child as GaebToolBoxV330.GX_RefItem;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_RefLotGrp)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_RefLotGrp");
                            GaebToolBoxV330.GX_RefLotGrp child2 = child as GaebToolBoxV330.GX_RefLotGrp;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_RefQuotation)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_RefQuotation");
                            GaebToolBoxV330.GX_RefQuotation child2 = child as GaebToolBoxV330.GX_RefQuotation;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Remark)
                        {
                            GaebToolBoxV330.GX_Remark child2 = child as GaebToolBoxV330.GX_Remark;
                            if (child2 != null)
                            {
                                // Only remarks directly under a BoQBody are collected; all others
                                // are ignored.
                                G_Object pO = child2.gParentObject();
                                if (pO.gGetClassID() == G_Object.ClassID_BoQBody)
                                {
                                    clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Remark");
                                    GaebToolBoxV330.GX_Description child21 = child2.Description();
                                    if (child21 != null)
                                    {
                                        clLog.Write("Fkt_LeseAward", string.Format("G_Object.ClassID_Remark(Inhalt von sG_Remark vorher {0}) sG_Remark = {1}", child2.att_ID, sG_Remark));
                                        // Remarks read before a nested category has been seen add
                                        // nothing.
                                        if (bG_ErsteCtgyGefunden)
                                        {
                                            if (COptionen.IsRtfDocument)
                                                sG_Remark = RtfLangtext(
                                        sG_Remark, child21.gRtfCompleteText());
                                            else
                                                sG_Remark += child21.gTextCompleteText();
                                        }
                                        clLog.Write("Fkt_LeseAward", string.Format("G_Object.ClassID_Remark(Inhalt von sG_Remark nachher {0}) sG_Remark = {1}", child2.att_ID, sG_Remark));
                                    }
                                }
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Requester)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Requester");
                            GaebToolBoxV330.GX_Requester child2 = child as GaebToolBoxV330.GX_Requester;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_span)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_span");
                            GaebToolBoxV330.GX_span child2 = child as GaebToolBoxV330.GX_span;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_STLBBau)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_STLBBau");
                            GaebToolBoxV330.GX_STLBBau child2 = child as GaebToolBoxV330.GX_STLBBau;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_STLBBauCtlg)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_STLBBauCtlg");
                            GaebToolBoxV330.GX_STLBBauCtlg child2 = child as GaebToolBoxV330.GX_STLBBauCtlg;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_STLBBauID)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_STLBBauID");
                            GaebToolBoxV330.GX_STLBBauID child2 = child as GaebToolBoxV330.GX_STLBBauID;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_SubDescr)
                        {
                            // Sub-descriptions met during the walk are written with the same
                            // numbering rules as those under items.
                            FktWriteSubDescr(child as GaebToolBoxV330.GX_SubDescr);
                        }
                        else if (child is GaebToolBoxV330.GX_SupplierInfo)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_SupplierInfo");
                            GaebToolBoxV330.GX_SupplierInfo child2 = child as GaebToolBoxV330.GX_SupplierInfo;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_table)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_table");
                            GaebToolBoxV330.GX_table child2 = child as GaebToolBoxV330.GX_table;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_td)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_td");
                            GaebToolBoxV330.GX_td child2 = child as GaebToolBoxV330.GX_td;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_TextComplement)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_TextComplement");
                            GaebToolBoxV330.GX_TextComplement child2 = child as GaebToolBoxV330.GX_TextComplement;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_th)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_th");
                            GaebToolBoxV330.GX_th child2 = child as GaebToolBoxV330.GX_th;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_Totals)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_Totals");
                            GaebToolBoxV330.GX_Totals child2 = child as GaebToolBoxV330.GX_Totals;
                            if (child2 != null)
                            {
                                // Totals are read here only under BoQInfo; totals of categories
                                // are taken by the category branch itself.
                                if (sP_Path.Contains("BoQInfo"))
                                {
                                    stcL_Lvs.Mwst = (child2.VAT_isEmpty() ? 0 : child2.VAT);
                                    stcL_Lvs.SonstP = (child2.DiscountPcnt_isEmpty() ? 0 : child2.DiscountPcnt);
                                    // A totals record is written only when a lump sum is present;
                                    // VAT and discount go to the header either way.
                                    if (!child2.TotalLSUM_isEmpty())
                                    {
                                        stcL_Prjan.Pauschal = (child2.TotalLSUM_isEmpty() ? 0 : child2.TotalLSUM);
                                        stcL_Prjan.Nachlass = (child2.DiscountAmt_isEmpty() ? 0 : child2.DiscountAmt);

                                        stcL_Prjan.Netto = (child2.TotalNet_isEmpty() ? 0 : child2.TotalNet);
                                        stcL_Prjan.NettoAngeb = (child2.Total_isEmpty() ? 0 : child2.Total);
                                        stcL_Prjan.MwstSum = (child2.VATAmount_isEmpty() ? 0 : child2.VATAmount);
                                        stcL_Prjan.Brutto = (child2.TotalGross_isEmpty() ? 0 : child2.TotalGross);

                                        if (COptionen.stcG_Optionen.bImport)
                                        {
                                            clLog.Write("Fkt_LeseAward", string.Format("----- INSERT PRJAN:"));
                                            if (frmWait != null)
                                                frmWait.SetStatus = string.Format("PRJAN {0} {1}", stcL_Lvs.Ordnung.Trim(),
                                                    stcL_Lvs.Bezeichnung.Trim());
                                            if (!clGaeb.InsertPrjan(stcL_Prjan))
                                            {
                                                clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                                                bG_Errorflag = true;
                                            }
                                        }
                                    }
                                    clLog.Write("G_Object.ClassID_Totals", string.Format("VAT = {0} Mwst = {1} SonstP = {2}", stcL_Lvs.Mwst, child2.VAT, child2.DiscountPcnt));
                                }
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_tr)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_tr");
                            GaebToolBoxV330.GX_tr child2 = child as GaebToolBoxV330.GX_tr;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_ul)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_ul");
                            GaebToolBoxV330.GX_ul child2 = child as GaebToolBoxV330.GX_ul;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_UserValue)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_UserValue");
                            GaebToolBoxV330.GX_UserValue child2 = child as GaebToolBoxV330.GX_UserValue;
                            if (child2 != null)
                            {
                            }
                        }
                        else if (child is GaebToolBoxV330.GX_WgChange)
                        {
                            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_WgChange");
                            GaebToolBoxV330.GX_WgChange child2 = child as GaebToolBoxV330.GX_WgChange;
                            if (child2 != null)
                            {
                            }
                        }
                        else
                        {
                            clLog.Write("Fkt_LeseAward", string.Format("unbehandelte ID {0}", child.gGetClassName()));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and rethrown with the method name put in front, without
                // a separator. Every recursion level adds the prefix again, so an exception raised
                // inside the first nested call reaches Fkt_LeseLV as "Fkt_LeseAwardFkt_LeseAward"
                // followed by the original message.
                clLog.WriteException("Fkt_LeseAward", e, e.Message);
                throw new Exception("Fkt_LeseAward" + e.Message);
            }
        }

        /// <summary>
        /// Sub Description
        /// </summary>
        /// <param name="clChild"></param>
        private void FktWriteSubDescr(GX_SubDescr clChild)
        {
            clLog.Write("Fkt_LeseAward", "G_Object.ClassID_SubDescr");
            if (clChild != null)
            {
                // Only InitUPos runs here, not Init, before the sub-description's own values are
                // set.
                stcL_Lpo.InitUPos();
                // Every sub-description uses its own position number, the one after the item's.
                ++nG_LpoNummer;
                // A sub-description number makes the record a "U" position with that number;
                // without one, Art and UPos keep what InitUPos left.
                if (!clChild.SubDNo_isEmpty())
                {
                    stcL_Lpo.UPos = clChild.SubDNo;
                    stcL_Lpo.Art = "U";
                    clLog.Write("Fkt_LeseAward", "stcL_Lpo.UPos");
                }
                clLog.Write("Fkt_LeseAward", "stcL_Lpo.Menge");
                clLog.Write("Fkt_LeseAward", "stcL_Lpo.Einheit");
                // Quantity and unit are always overwritten; the unit price only when present.
                stcL_Lpo.Menge = Convert.ToDouble(clChild.Qty);
                stcL_Lpo.Einheit = clChild.QU;
                if (!clChild.UP_isEmpty())
                    stcL_Lpo.Preis = Convert.ToDouble(clChild.UP);

                // The long and short text of the sub-description replace those in the shared
                // position record.
                Fkt_GetLpoDescription(clChild);
                // When Ordnung is empty, for example after the item's record was reset, the parent
                // item's formatted number is used. A parent of another type leaves it empty.
                if (string.IsNullOrEmpty(stcL_Lpo.Ordnung))
                {
                    // Ordnung ermitteln
                    G_Object pO = clChild.gParentObject();
                    GX_Item clL_Item = pO as GX_Item;
                    if (clL_Item != null)
                    {
                        stcL_Lpo.Ordnung = clL_Item.gGetFormattedRNo();
                    }
                }
                stcL_Lpo.TitNummer = stcL_Tit.TitNummer;
                stcL_Lpo.LpoNummer = nG_LpoNummer;

                // Inserted only with import enabled; the number was advanced anyway, so it is used
                // up either way.
                if (COptionen.stcG_Optionen.bImport)
                {
                    clLog.Write("Fkt_LeseAward", string.Format("----- INSERT III LPO: TitNummer {0} Ordnung {1} Bezeichnung {2} UPos {3}", stcL_Lpo.TitNummer, stcL_Lpo.Ordnung, stcL_Lpo.KText1, stcL_Lpo.UPos));
                    if (frmWait != null)
                        frmWait.SetStatus = string.Format("Position {0}", stcL_Lpo.Ordnung.Trim());
                    if (!clGaeb.InsertLpo(stcL_Lpo, stcL_Lvs.Kennung))
                    {
                        clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                        bG_Errorflag = true;
                    }
                }
                clLog.Write("Fkt_LeseAward", "stcL_Lpo.InitUPos()");
                // Reset again, so the next sub-description or position does not inherit these
                // values.
                stcL_Lpo.InitUPos();
            }
        }

        /// <summary>
        /// erlaubt in Subleistungen eine extra Langtext-Section. This Methode getGetLangtext und getGetKurztext.
        /// 
        /// Wird oft als generelle Beschreibung im GAEB-Datensatz benutzt.
        /// 
        /// </summary>
        /// <param name="clChild"></param>
        /// <returns></returns>
        private GX_Description Fkt_GetLpoDescription(GX_SubDescr clChild)
        {
            // Returns the description, or null; all texts are written into stcL_Lpo instead of
            // being returned.
            GX_Description descr = clChild.Description();
            if (descr != null)
            {
                GX_CompleteText clCompleteText = descr.CompleteText();
                if (clCompleteText != null)
                {
                    GX_BoQText clDetailTxt = clCompleteText.DetailTxt();
                    GX_FText clL_FText;
                    if (clDetailTxt != null)
                    {
                        // The RTF of the detail text is the starting point. The FText nodes are
                        // merged in the shared buffer, emptied first since it holds texts of
                        // earlier positions (in RTF their merge replaces the starting point), or
                        // appended as plain text.
                        stcL_Lpo.Langtext = clDetailTxt.gRtf;
                        CRtfMerge.getInstance().Clear();
                        System.Collections.Generic.List<G_Object> nodesL3 = clDetailTxt.Nodes;
                        if ( nodesL3 != null)
                        {
                            foreach (G_Object child3 in nodesL3)
                            {
                                if (child3 is GX_FText)
                                {
                                    clL_FText = child3 as GX_FText;
                                    if (clL_FText != null)
                                    {
                                        if (COptionen.IsRtfDocument)
                                            stcL_Lpo.Langtext = RtfLangtext(
                                                stcL_Lpo.Langtext, clL_FText.gRtf);
                                        else
                                            stcL_Lpo.Langtext += clL_FText.gText;
                                    }
                                    else
                                    {
                                    }
                                }
                                else if (child3 is GX_FTextTC)
                                {
                                    // The TC variant of FText is merged or appended the same way
                                    // as plain FText.
                                    GX_FTextTC clL_FTextTC = child3 as GX_FTextTC;
                                    if (clL_FTextTC != null)
                                    {
                                        if (COptionen.IsRtfDocument)
                                            stcL_Lpo.Langtext = RtfLangtext(
                                                stcL_Lpo.Langtext, clL_FTextTC.gRtf);
                                        else
                                            stcL_Lpo.Langtext += clL_FTextTC.gText;
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                    // Any other child is tried as a text complement. It is stored
                                    // in the database, and its bookmark in the long text is
                                    // replaced by a merge field.
                                    System.Collections.Generic.List<CBookmark> listBookmark = new System.Collections.Generic.List<CBookmark>();
                                    Fkt_Textergaenzung(child3, stcL_Tit.TitNummer,
                                        nG_LpoNummer, listBookmark);
                                    foreach (CBookmark item in listBookmark)
                                    {
                                        stcL_Lpo.Langtext = Fkt_ReplaceToMergefield(stcL_Lpo.Langtext, item);
                                    }
                                }
                            }
                        }
                        else
                        {
                        }

                    }
                    // Short text: when the outline holds several MLText children, the last one
                    // wins.
                    GX_OutlineText clOutlineText = clCompleteText.OutlineText();
                    if (clOutlineText != null)
                    {
                        GX_OutlTxt clL_OutlTxt = clOutlineText.OutlTxt();
                        if (clL_OutlTxt != null)
                        {
                            System.Collections.Generic.List<G_Object> nodesL = clL_OutlTxt.Nodes;
                            if (nodesL != null)
                            {
                                foreach (G_Object child2 in nodesL)
                                {
                                    GX_MLText child3 = child2 as GX_MLText;
                                    if (child3 != null)
                                    {
                                        stcL_Lpo.KText = child3.gValueInTree();
                                    }
                                    else
                                    {
                                    }
                                }
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                }
                else
                {
                }
            }
            else
            {
            }
            return descr;
        }

        /// <summary>
        /// erlaubt in Subleistungen eine extra Langtext-Section. This Methode getGetLangtext und getGetKurztext.
        /// 
        /// Wird oft als generelle Beschreibung im GAEB-Datensatz benutzt.
        /// 
        /// </summary>
        /// <param name="clChild"></param>
        /// <returns></returns>
        private string Fkt_GetTitDescription(GX_Remark clChild)
        {
            // Builds the title long text from the remark's DetailTxt the same way
            // Fkt_GetLpoDescription does for positions, and returns stcL_Tit.Langtext.
            GX_Description descr = clChild.Description();
            if (descr != null)
            {
                GX_CompleteText clCompleteText = descr.CompleteText();
                if (clCompleteText != null)
                {
                    GX_BoQText clDetailTxt = clCompleteText.DetailTxt();
                    GX_FText clL_FText;
                    if (clDetailTxt != null)
                    {
                        stcL_Tit.Langtext = clDetailTxt.gRtf;
                        // The merge buffer is emptied first, so the FText parts are merged into an
                        // empty buffer.
                        CRtfMerge.getInstance().Clear();
                        System.Collections.Generic.List<G_Object> nodesL3 = clDetailTxt.Nodes;
                        if (nodesL3 != null)
                        {
                            foreach (G_Object child3 in nodesL3)
                            {
                                if (child3 is GX_FText)
                                {
                                    clL_FText = child3 as GX_FText;
                                    if (clL_FText != null)
                                    {
                                        if (COptionen.IsRtfDocument)
                                            stcL_Tit.Langtext = RtfLangtext(
                                            stcL_Tit.Langtext, clL_FText.gRtf);
                                        else
                                            stcL_Tit.Langtext += clL_FText.gText;
                                    }
                                    else
                                    {
                                    }
                                }
                                else if (child3 is GX_FTextTC)
                                {
                                    GX_FTextTC clL_FTextTC = child3 as GX_FTextTC;
                                    if (clL_FTextTC != null)
                                    {
                                        if (COptionen.IsRtfDocument)
                                            stcL_Tit.Langtext = RtfLangtext(
                                            stcL_Tit.Langtext, clL_FTextTC.gRtf);
                                        else
                                            stcL_Tit.Langtext += clL_FTextTC.gText;
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                    System.Collections.Generic.List<CBookmark> listBookmark = new System.Collections.Generic.List<CBookmark>();
                                    // Complements of a title are stored with position number 0.
                                    Fkt_Textergaenzung(child3, stcL_Tit.TitNummer, 0, listBookmark);
                                    foreach (CBookmark item in listBookmark)
                                    {
                                        stcL_Tit.Langtext = Fkt_ReplaceToMergefield(stcL_Tit.Langtext, item);
                                    }
                                }
                            }
                        }
                        else
                        {
                        }

                    }
                }
                else
                {
                }
            }
            else
            {
            }
            return stcL_Tit.Langtext;
        }


        /// <summary>
        /// Textergänzungen aufsammeln.
        /// <TextComplement>
        ///  <TextField Type="String"/>
        ///  <TextField Type="Double"/>
        ///  <TextField Type="Integer"/>
        ///  <TextField Type="DateTime"/>
        ///  <TextField Type="Bool"/>
        ///</TextComplement>
        /// </summary>
        /// <param name="clDetailObject"></param>
        /// <param name="nP_TitNummer"></param>
        /// <param name="nP_LpoNummer"></param>
        /// <param name="clBookmark"></param>
        /// <returns></returns>
        private string Fkt_Textergaenzung(G_Object clDetailObject, int nP_TitNummer,
            int nP_LpoNummer, System.Collections.Generic.List<CBookmark> clBookmark)
        {
            // Never changed, so the method returns the empty string. Its results are the inserted
            // record and the bookmark added to the caller's list.
            string sL_RtfText = "";
            clLog.Write("Fkt_Textergaenzung", "Start");
            // A node that is not a text complement is ignored, and so is a complement without a
            // body.
            GX_TextComplement clTextComplement = 
                clDetailObject as GX_TextComplement;
            if (clTextComplement != null)
            {

                GX_MLText clComplCaption = clTextComplement.ComplCaption();
                GX_MLText clComplBody = clTextComplement.ComplBody();
                GX_MLText clComplTail = clTextComplement.ComplTail();

                if (clComplBody != null)
                {
                    stcL_Texterg.Init();
                    stcL_Texterg.TitNummer = nP_TitNummer;
                    stcL_Texterg.LpoNummer = nP_LpoNummer;

                    // The ID is "T", then "B" for kind "Bidder" or "A" for any other kind, then
                    // the mark label: kind "Bidder" with label "3" gives "TB3". Without a kind,
                    // the ID stays as Init left it.
                    if (!string.IsNullOrEmpty(clTextComplement.att_Kind))
                        stcL_Texterg.Id = string.Format("T{0}{1}", 
                            (clTextComplement.att_Kind == "Bidder" ? "B" : "A"),
                            clTextComplement.att_MarkLbl);

                    // Caption and tail are optional and become empty strings when absent.
                    stcL_Texterg.Caption = (clComplCaption != null ? clComplCaption.gText : "");
                    stcL_Texterg.Body = (clComplBody == null ? "" : clComplBody.gText);
                    stcL_Texterg.Tail = (clComplTail != null ? clComplTail.gText : "");
                    // The bookmark carries the same ID, which Fkt_ReplaceToMergefield looks for in
                    // the RTF.
                    clBookmark.Add(new CBookmark(stcL_Texterg.Id, stcL_Texterg.Caption,
                        stcL_Texterg.Tail, stcL_Texterg.Body));

                    // Each complement is inserted with the title and position numbers the caller
                    // passed in.
                    if (!clGaeb.InsertTextErg(stcL_Texterg))
                    {
                        clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen: " + clGaeb.Error);
                        bG_Errorflag = true;
                    }
                }
            }
            return sL_RtfText;
        }

        /// <summary>
        /// Liest den Bemerkungsblock eines Titels
        /// </summary>
        /// <param name="clChildBoQBody"></param>
        private void Fkt_GetTitRemarkBlock(GX_BoQBody clChildBoQBody)
        {
            // Processes the first run of consecutive remarks: nodes before it are skipped, and the
            // first non-remark after it ends the loop.
            System.Collections.Generic.List<G_Object> nodesL = clChildBoQBody.Nodes;
            bool bRemarkFound = false;
            if (nodesL != null)
            {
                foreach (G_Object child in nodesL)
                {
                    if (!(child is GX_Remark) && bRemarkFound)
                        break;

                    if (child is GX_Remark)
                    {
                        GX_Remark child2 = child as GX_Remark;
                        if (child2 != null)
                        {
                            Fkt_GetTitDescription(child2);
                            bRemarkFound = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Liest das Vorwort des Leistungsverzeichnisses
        /// </summary>
        /// <param name="clAward"></param>
        private void Fkt_GetLvsVorwort(GX_Award clAward)
        {
            // AddText children of the award are appended first, with their complete text only.
            System.Collections.Generic.List<G_Object> nodesL = clAward.Nodes;
            foreach (G_Object child in nodesL)
            {
                if (child is GX_AddText)
                {
                    stcL_Lvs.Langtext = GetAddText(child, stcL_Lvs.Langtext, false);
                }
            }
            // Next, the leading remark block of the bill body is appended. Its complements are
            // stored with title and position number 0 and merged into the text.
            GX_BoQ child2 = clAward.BoQ();
            if (child2 != null)
            {
                GX_BoQBody clL_BoQBody = child2.BoQBody();
                stcL_Lvs.Langtext = Fkt_GetRemarkBlock(clL_BoQBody,
                    stcL_Lvs.Langtext);
                if (stcL_Lvs.Langtext.Length > 0)
                    stcL_Lvs.Langtext = Fkt_CollectTextergänzungUnterNode(clL_BoQBody, stcL_Lvs.Langtext, 0, 0);
            }
        }

        /// <summary>
        /// Liest den Bemerkungsblock des Leistungsverzeichnisses
        /// </summary>
        /// <param name="clChildBoQBody"></param>
        private void Fkt_GetLvsRemarkBlock(GX_BoQBody clChildBoQBody)
        {
            // Appends the FText and FTextTC parts of every remark directly under the body to the
            // header long text, as RTF or as plain text. Unlike Fkt_GetRemarkBlock, it does not
            // stop after the first run of remarks.
            System.Collections.Generic.List<G_Object> nodesL = clChildBoQBody.Nodes;
            if (nodesL != null)
            {
                foreach (G_Object child in nodesL)
                {
                    if (child is GX_Remark)
                    {
                        GX_Remark child2 = child as GX_Remark;
                        if (child2 != null)
                        {
                            GX_Description descr = child2.Description();
                            if (descr != null)
                            {
                                GX_CompleteText clCompleteText = descr.CompleteText();
                                if (clCompleteText != null)
                                {
                                    GX_BoQText clDetailTxt = clCompleteText.DetailTxt();
                                    GX_FText clL_FText;
                                    if (clDetailTxt != null)
                                    {
                                        System.Collections.Generic.List<G_Object> nodesL3 =
                                            clDetailTxt.Nodes;
                                        if (nodesL3 != null)
                                        {
                                            foreach (G_Object child3 in nodesL3)
                                            {
                                                if (child3 is GX_FText)
                                                {
                                                    clL_FText = child3 as GX_FText;
                                                    if (clL_FText != null)
                                                    {
                                                        if (COptionen.IsRtfDocument)
                                                            stcL_Lvs.Langtext = RtfLangtext(stcL_Lvs.Langtext,
                                                            clL_FText.gRtf);
                                                        else
                                                            stcL_Lvs.Langtext += clL_FText.gText;
                                                    }
                                                }
                                                else if (child3 is GX_FTextTC)
                                                {
                                                    GX_FTextTC clL_FTextTC = child3 as GX_FTextTC;
                                                    if (clL_FTextTC != null)
                                                    {
                                                        if (COptionen.IsRtfDocument)
                                                            stcL_Lvs.Langtext = RtfLangtext(stcL_Lvs.Langtext,
                                                            clL_FTextTC.gRtf);
                                                        else
                                                            stcL_Lvs.Langtext += clL_FTextTC.gText;
                                                    }
                                                }
                                                else
                                                {
                                                }
                                            }
                                        }
                                        else
                                        {
                                        }

                                    }
                                }
                                else
                                {
                                }
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Hängt den ersten zusammenhängenden Bemerkungsblock an den Text an
        /// </summary>
        /// <param name="clObject"></param>
        /// <param name="sP_RtfText"></param>
        private string Fkt_GetRemarkBlock(G_Object clObject, string sP_RtfText)
        {
            // The result starts as the given text, so the caller keeps what it already had.
            string sL_RtfText = sP_RtfText;
            string descr_result = "";

            // Example: children [Item, Remark A, Remark B, Item, Remark C] give the input followed
            // by A and B. The leading item is skipped, and the second item ends the block before
            // C.
            bool bBeforeRemark = true;

            System.Collections.Generic.List<G_Object> nodesL = clObject.Nodes;
            if (nodesL != null)
            {
                foreach (G_Object child in nodesL)
                {
                    if (child is GX_Remark)
                    {
                        GX_Remark child2 = child as GX_Remark;
                        if (child2 != null)
                        {
                            GX_Description descr = child2.Description();
                            if (descr != null)
                            {
                                // The RTF of the complete text is used; when it is empty, the
                                // outline RTF is used instead.
                                descr_result = descr.gRtfCompleteText();
                                if (string.IsNullOrEmpty(descr_result))
                                {
                                    sL_RtfText += descr.gRtfOutlineText();
                                }
                                else
                                {
                                    // RTF strings are joined here by plain concatenation, not
                                    // through the merge buffer.
                                    sL_RtfText += descr_result;
                                }
                            }
                        }
                        // Set for every remark, even one without a description, so that remark
                        // still counts as part of the block.
                        bBeforeRemark = false;
                    }
                    else
                    {
                        if (bBeforeRemark == false)
                            break;
                        else
                        {
                        }
                    }
                }
            }
            else
            {
            }

            return sL_RtfText;
        }
        /// <summary>
        /// Stores all text complements below the first description of a node and replaces their
        /// bookmarks in the given text with merge fields; the given title and position numbers are
        /// stored with each complement. A node without children returns the text unchanged.
        /// </summary>
        private string Fkt_CollectTextergänzungUnterNode(G_Object clObject, string sP_Text, int nP_TitNummer,
            int nP_LpoNummer)
        {
            string sL_Rtf = sP_Text;
            if (clObject.Nodes.Count > 0)
            {
                GX_Description clDescr = null;

                if (clObject is GX_Description)
                    clDescr = clObject as GX_Description;
                else
                {
                    // For any other node, the first description found depth-first is used.
                    clDescr = Fkt_FindNextDescription(clObject) as GX_Description;
                }
                if (clDescr != null)
                {
                    System.Collections.Generic.List<GX_TextComplement> listNodes = new System.Collections.Generic.List<GX_TextComplement>();
                    // All complements at any depth below the description are collected, in
                    // document order.
                    Fkt_FindNodes(clDescr, listNodes);
                    if (listNodes.Count > 0)
                    {
                        foreach (GX_TextComplement textComplement in listNodes)
                        {
                            // A new list for each complement, since Fkt_Textergaenzung adds at
                            // most one bookmark to it.
                            System.Collections.Generic.List<CBookmark> listBookmark = new System.Collections.Generic.List<CBookmark>();
                            Fkt_Textergaenzung(textComplement, nP_TitNummer,
                                nP_LpoNummer, listBookmark);
                            foreach (CBookmark item in listBookmark)
                            {
                                sL_Rtf = Fkt_ReplaceToMergefield(sL_Rtf, item);
                            }
                        }
                    }
                }
            }
            return sL_Rtf;
        }
        /// <summary>
        /// Searches depth-first, in document order, for the first GX_Description below the node. It
        /// descends into a child only when no description came before it, and returns null when
        /// there is none.
        /// </summary>
        private G_Object Fkt_FindNextDescription(G_Object clObject)
        {
            G_Object clDescr = null;
            if (clObject.Nodes.Count > 0)
            {
                System.Collections.Generic.List<G_Object> nodesL = clObject.Nodes;
                if (nodesL != null)
                {
                    foreach (G_Object child in nodesL)
                    {
                        if (child is GX_Description)
                        {
                            clDescr = child as GX_Description;
                            break;
                        }
                        else
                        {
                            if (child.Nodes.Count > 0)
                            {
                                clDescr = Fkt_FindNextDescription(child);
                                if (clDescr != null)
                                    break;
                            }
                        }
                    }
                }
            }
            return clDescr;
        }
        /// <summary>
        /// Sets the position short text from the outline of a description or a complete text. Other
        /// node types, or a missing outline, leave the short text unchanged. With several MLText
        /// children, the last one wins.
        /// </summary>
        private void Fkt_GetKurztext(G_Object clObject)
        {
            GX_OutlineText clOutlineText = null;
            if (clObject is GX_Description)
            {
                clOutlineText = ((GX_Description)clObject).OutlineText();
            }
            else if (clObject is GX_CompleteText)
                clOutlineText = ((GX_CompleteText)clObject).OutlineText();

            if (clOutlineText != null)
            {
                GX_OutlTxt clL_OutlTxt = clOutlineText.OutlTxt();
                if (clL_OutlTxt != null)
                {
                    System.Collections.Generic.List<G_Object> nodesL = clL_OutlTxt.Nodes;
                    if (nodesL != null)
                    {
                        foreach (G_Object child in nodesL)
                        {
                            GX_MLText child2 = child as GX_MLText;
                            if (child2 != null)
                            {
                                stcL_Lpo.KText = child2.gValueInTree();
                            }
                            else
                            {
                            }
                        }
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
        }
        /// <summary>
        /// Adds one entry to tgQtySplit for each QtySplit child of the item, with a missing
        /// percentage or quantity as 0, and attaches that split's catalog assignments right after
        /// adding it.
        /// </summary>
        private void CollectSplitObjects(GX_Item clChild)
        {
            System.Collections.Generic.List<G_Object> nodesL = clChild.Nodes;
            if (nodesL != null)
            {
                foreach (G_Object child2 in nodesL)
                {
                    GX_QtySplit child3 = child2 as GX_QtySplit;
                    if (child3 != null)
                    {
                        tgQtySplit.Add(new QtySplit((child3.QtyPcnt_isEmpty() ? 0 : (decimal)child3.QtyPcnt),
                            (child3.Qty_isEmpty() ? 0 : (decimal)child3.Qty)));
                        CollectCtlgAssign(child3);
                    }
                    else
                    {
                    }
                }
            }
            else
            {
            }
        }
        /// <summary>
        /// Attaches each catalog assignment of a split to the last entry of tgQtySplit, which is
        /// the split CollectSplitObjects has just added.
        /// </summary>
        private void CollectCtlgAssign(GX_QtySplit clQtySplit)
        {
            System.Collections.Generic.List<G_Object> nodesL = clQtySplit.Nodes;
            if (nodesL != null)
            {
                foreach (G_Object child in nodesL)
                {
                    GX_CtlgAssign child2 = child as GX_CtlgAssign;
                    if (child2 != null)
                    {
                        System.Collections.Generic.List<GaebToolBoxV330.G_Object> nodesL2 = child2.Nodes;
                        if (nodesL2 != null)
                        {
                            // For each assignment, the last GAEB90 child named "LOKALIT" gives the
                            // location; without one it stays empty.
                            string sL_Lokalit = "";
                            foreach (GaebToolBoxV330.G_Object child3 in nodesL2)
                            {
                                if (child3.gSchema() == "GAEB90")
                                {
                                    if (child3.gName() == "LOKALIT")
                                    {
                                        clLog.Write("Fkt_LeseAward", string.Format("LOKALIT={0}", child3.gValue));
                                        sL_Lokalit = child3.gValue;
                                    }
                                }
                                else
                                {
                                    clLog.Write("Fkt_LeseAward", string.Format("SCHEMANAME={0} / {1} ", child3.gSchema(), child3.gName()));
                                }
                            }
                            // Assignments without an ID are dropped.
                            if (!child2.CtlgID_isEmpty()
                                && tgQtySplit.Count > 0
                                )
                                ((QtySplit)tgQtySplit[tgQtySplit.Count - 1]).setCtlgAssign(new CtlgAssign(child2.CtlgID, child2.CtlgCode, sL_Lokalit));
                        }
                    }
                    else
                    {
                    }
                }
            }
            else
            {
            }
        }
        /// <summary>
        /// Removes every RTF hex escape \'0a from the text before it is merged.
        /// </summary>
        private string RTFLangtextaufbereitung(string sP_RtfText)
        {
            return sP_RtfText.Replace(@"\'0a", "");
        }
        /// <summary>
        /// Appends a text to the shared merge buffer and returns the whole RTF of the buffer. The
        /// buffer is cleared only when sP_Langtext is empty; otherwise the new text is added to
        /// whatever the buffer holds, so the caller must pass the text it last got from the buffer.
        /// On failure, sP_Langtext is returned with CGlobal.ERR_RTFLOAD appended.
        /// </summary>
        private string RtfLangtext(string sP_Langtext, string sP_AddRtfText)
        {
            string sL_Text = "";
            // The merge object takes additions as files, so the text is written to a temporary
            // file first.
            string sL_TempFile = System.IO.Path.GetTempFileName();
            try
            {
                try
                {
                    sP_AddRtfText = RTFLangtextaufbereitung(sP_AddRtfText);

                    if (string.IsNullOrEmpty(sP_Langtext))
                        CRtfMerge.getInstance().Clear();
                    SplitStringToFile(sP_AddRtfText, sL_TempFile);
                    WriteAllText(sL_TempFile, sP_AddRtfText);
                    // Text that starts with "{\rtf1" is added as RTF; anything else is added as
                    // plain text.
                    if (sP_AddRtfText.StartsWith(@"{\rtf1"))
                    {
                        CRtfMerge.getInstance().AddRtfFile(sL_TempFile);
                    }
                    else
                        CRtfMerge.getInstance().AddTextFile(sL_TempFile);

                    sL_Text = CRtfMerge.getInstance().ReadRtf();

                    System.IO.File.Delete(sL_TempFile);
                }
                catch (Exception e)
                {
                    clLog.WriteException("RtfLangtext", e, string.Format("Exception {0}", e.Message));
                    clLog.WriteException("RtfLangtext", e, string.Format("Fehler beim Hinzufügen des folgenden RtfText in den Editor {0}", sP_AddRtfText));
                    sL_Text = sP_Langtext + CGlobal.ERR_RTFLOAD;

                }
            }
            finally
            {
                // Deleted in finally as well, so the file is also removed when adding fails;
                // deleting a file that is already gone does not throw.
                System.IO.File.Delete(sL_TempFile);
            }
            return sL_Text;
        }
        /// <summary>
        /// Writes the text into the file in lines of at most 1024 characters, each followed by a
        /// line break, replacing any earlier content. A null or empty text leaves the file
        /// untouched. Example: 2500 characters give lines of 1024, 1024 and 452 characters.
        /// </summary>
        private void SplitStringToFile(String sP_AddRtfText, String sP_Tempfilename)
        {
            if (!string.IsNullOrEmpty(sP_AddRtfText))
            {
                Int32 nL_Skip = 1024;
                Int32 nL_Orginal_Len = sP_AddRtfText.Length;

                using (System.IO.StreamWriter clRtfFile = new System.IO.StreamWriter(sP_Tempfilename, false))
                {
                    for (int i = 0; i < nL_Orginal_Len; i += nL_Skip)
                    {
                        // The last chunk is shortened so that Substring stays inside the string.
                        if (i + nL_Skip > nL_Orginal_Len)
                            nL_Skip = nL_Orginal_Len - i;

                        clRtfFile.WriteLine(sP_AddRtfText.Substring(i, nL_Skip));
                    }
                    clRtfFile.Flush();
                    clRtfFile.Close();
                }
            }
        }

        /// <summary>
        /// Adds plain text to the merge buffer, clearing the buffer first when asked, and returns
        /// the whole RTF of the buffer. Callers pass true when their text is still empty, so the
        /// first addition starts a new document.
        /// </summary>
        private string RtfLangtextAddString(bool bP_ClearContent, string sP_Text)
        {
            if (bP_ClearContent)
                CRtfMerge.getInstance().Clear();
            CRtfMerge.getInstance().AddText(sP_Text);
            return CRtfMerge.getInstance().ReadRtf();
        }
        /// <summary>
        /// Works like RtfLangtextAddString, but adds RTF through a temporary file.
        /// </summary>
        private string RtfLangtextAddRtfText(bool bP_ClearContent, string sP_Text)
        {
            if (bP_ClearContent)
                CRtfMerge.getInstance().Clear();

            // GetTempFileName already returns a full path, so Path.Combine gives that same path.
            string filename = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            this.WriteAllText(filename, sP_Text);
            CRtfMerge.getInstance().AddRtfFile(filename);
            return CRtfMerge.getInstance().ReadRtf();
        }
        /// <summary>
        /// Works like RtfLangtextAddString, with sP_Format passed to the merge object together with
        /// the text.
        /// </summary>
        private string RtfLangtextAddFormattedString(bool bP_ClearContent, string sP_Text, String sP_Format)
        {
            if (bP_ClearContent)
                CRtfMerge.getInstance().Clear();
            CRtfMerge.getInstance().AddFormattedText(sP_Text, sP_Format);
            return CRtfMerge.getInstance().ReadRtf();
        }

        /// <summary>
        /// Writes one application record for each catalog assignment, in each split of the current
        /// item, whose catalog ID was collected from a Ctlg node; the current title and position
        /// numbers are stored with it. Nothing is written when no catalog was collected. Exceptions
        /// are only logged and do not set the error flag.
        /// </summary>
        private void SchreibeApp()
        {
            try
            {
                if (tgCtlgGroup.Count > 0)
                {
                    foreach (QtySplit clQtySplit in tgQtySplit)
                    {
                        stcApp stcL_App;
                        // The record is created once per split and shared by that split's
                        // assignments.
                        stcL_App = new stcApp();
                        stcL_App.Init();
                        stcL_App.LpoNummer = nG_LpoNummer;
                        stcL_App.TitNummer = stcL_Tit.TitNummer;
                        stcL_App.Qty = Convert.ToDouble(clQtySplit.Qty);
                        stcL_App.QtyPcnt = Convert.ToDouble(clQtySplit.QtyPcnt);

                        foreach (CtlgAssign clCtlgAssign in clQtySplit.CtlgAssign)
                        {
                            bool bFound = false;
                            // The location is set before the catalog lookup. The lookup matches by
                            // CtlgID and copies the catalog's name and type, and the first match
                            // wins.
                            stcL_App.Lokalit = clCtlgAssign.GAEB90;
                            foreach (CtgCtlg clCtgCtlg in tgCtlgGroup)
                            {
                                if (clCtgCtlg.CtlgID == clCtlgAssign.CtlgID)
                                {
                                    stcL_App.Lokalnr = clCtgCtlg.CtlgName;
                                    stcL_App.CtlgTyp = clCtgCtlg.CtlgType;
                                    bFound = true;
                                    break;
                                }
                            }
                            // An assignment whose catalog ID was not collected is skipped.
                            if (bFound)
                            {
                                if (frmWait != null)
                                    frmWait.SetStatus = string.Format("APK-Position {0}", stcL_Lpo.Ordnung.Trim());
                                if (!clGaeb.InsertApp(stcL_App))
                                {
                                    clLog.Write("Fkt_LeseAward", "Fehler beim Einfügen in die App: " + clGaeb.Error);
                                    bG_Errorflag = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                clLog.WriteException("SchreibeApp", e, e.Message);
            }
        }

        /// <summary>
        /// Returns the reference line for the performance description with the given ID, ending
        /// with a line break, or the empty string. Example: number 2 with label "Putz" gives
        /// "Ausführung gemäß Ausführungsbeschreibung 2 (Putz)". If several descriptions share the
        /// ID, the last one wins.
        /// </summary>
        private String FindPerfText(String sP_RefID)
        {
            String sL_Result = "";

            if (stcPerfDescr.Count > 0)
            {
                foreach (PerfDescr item in stcPerfDescr)
                {
                    if (item.RefID.Equals(sP_RefID))
                    {
                        sL_Result = string.Format("Ausführung gemäß Ausführungsbeschreibung {0} ({1}){2}",
                            item.PerfNo, item.PerfLbl, System.Environment.NewLine);
                    }
                }
            }

            return sL_Result;
        }

        /// <summary>
        /// Appends the complete text of an AddText node to sP_Text, preceded by its outline text
        /// when requested, either as RTF through the merge buffer or as plain text. Any other node
        /// type returns sP_Text unchanged.
        /// </summary>
        private string GetAddText(G_Object clList, String sP_Text, bool bP_IncludeOutlineText)
        {
            clLog.Write("GetAddText", "G_Object.ClassID_AddText");
            string sL_Text = sP_Text;
            GX_AddText child2 = clList as GX_AddText;
            if (child2 != null)
            {
                if (COptionen.IsRtfDocument)
                {
                    // The outline has to go first, since each RtfLangtext call adds to the end of
                    // the buffer.
                    if (bP_IncludeOutlineText)
                        sL_Text = RtfLangtext(sL_Text, child2.gRtfOutlineText());
                    sL_Text = RtfLangtext(sL_Text, child2.gRtfCompleteText());
                }
                else
                {
                    if (bP_IncludeOutlineText)
                        sL_Text += child2.gTextOutlineText();
                    sL_Text += child2.gTextCompleteText();
                }
            }
            return sL_Text;
        }

        /// <summary>
        /// For files other than GAEBDAXML, replaces a position number with the raw value of the
        /// child named sName, putting a dot wherever the header's ordering mask changes character.
        /// Example: mask "11PPPP" and raw value "011234" give "01.1234", because the third mask
        /// character differs from the second. Characters beyond the shorter of mask and value are
        /// dropped.
        /// </summary>
        private String GetGaeb90Item(string sName, G_Object clObject, String sP_Value)
        {
            String sL_Value = sP_Value;
            if (this.stcL_Info.FileType != "GAEBDAXML")
            {
                System.Collections.Generic.List<G_Object> nodesL = clObject.Nodes;
                if (nodesL != null)
                {
                    foreach (G_Object child in nodesL)
                    {
                        // Only children named sName are used. If several exist, the last one
                        // decides the result.
                        if (child.gName() == sName) 
                        {
                            string sGaeb90OZ = child.gValue;
                            // Only a nonempty value is used, and only when the header's CountP is
                            // greater than 0; otherwise the incoming value is kept.
                            if(!String.IsNullOrEmpty(sGaeb90OZ) && stcL_Lvs.CountP > 0)
                            {
                                // Starting from the mask's first character means no dot is put
                                // before the first digit.
                                char cDivChar = stcL_Lvs.Ordnung[0];
                                sL_Value = "";
                                for (int i=0; i < stcL_Lvs.Ordnung.Length && i < sGaeb90OZ.Length; ++i)
                                {
                                    char cRunDigit = sGaeb90OZ[i];
                                    if (cDivChar != stcL_Lvs.Ordnung[i])
                                    {
                                        sL_Value += ".";
                                    }
                                    sL_Value += cRunDigit;
                                    cDivChar = stcL_Lvs.Ordnung[i];
                                }
                            }
                        }
                    }
                }
            }
            return sL_Value;

        }

        /// <summary>
        /// True when the text contains the literal sequence of the verbatim string. No formatting
        /// is applied, so the doubled brace is matched as written.
        /// </summary>
        private bool Fkt_RtfHasTextergänzung(String sP_Rtf)
        {
            return sP_Rtf.Contains(@"{{\*\bkmkstart {");
        }

        /// <summary>
        /// Replaces the bookmarked range of an RTF text with the bookmark's ReadTag. It finds the
        /// start and end bookmarks of the complement ID and splits the content between them at the
        /// inner "Feld" bookmarks into caption, body and tail, which it stores in the bookmark. It
        /// then joins prefix, tag and suffix. Missing bookmarks or a bookmark at position 0 return
        /// the text unchanged; an exception is logged and also returns it unchanged.
        /// </summary>
        private String Fkt_ReplaceToMergefield(String sP_RtfText, CBookmark clBookmark)
        {
            String sL_Rtf = sP_RtfText;
            try
            {
                Int32 nL_BookmarkStartPos = 0;
                Int32 nL_BookmarkEndPos = 0;

                // string.Format turns the doubled braces into single ones, so for ID "TB3" these
                // are "{\*\bkmkstart TB3}" and "{\*\bkmkend TB3}".
                string sL_BookmarkStart = string.Format(@"{{\*\bkmkstart {0}}}", clBookmark.Id);
                string sL_BookmarkEnd = string.Format(@"{{\*\bkmkend {0}}}", clBookmark.Id);

                nL_BookmarkStartPos = sP_RtfText.IndexOf(sL_BookmarkStart, 0);
                nL_BookmarkEndPos = sP_RtfText.IndexOf(sL_BookmarkEnd, 0);

                // Position 0 also counts as not found here.
                if (nL_BookmarkStartPos > 0 && nL_BookmarkEndPos > 0)
                {
                    // Prefix
                    String sL_Prefix = sP_RtfText.Substring(0, nL_BookmarkStartPos - 1);
                    // Suffix
                    String sL_Suffix = sP_RtfText.Substring(nL_BookmarkEndPos + sL_BookmarkEnd.Length + 1);

                    // Content
                    String sL_HeadBodyTail = sP_RtfText.Substring(nL_BookmarkStartPos + sL_BookmarkStart.Length, nL_BookmarkEndPos - (nL_BookmarkStartPos + sL_BookmarkStart.Length));

                    // begin Field text
                    string sL_BookmarkBeginOfField = @"{{\*\bkmkstart Feld";
                    // Neither inner marker goes through string.Format, so the begin marker is
                    // searched with two opening braces and the end marker with one.
                    string sL_BookmarkEndOfField = @"{\*\bkmkend Feld";

                    // The caption is the content before the inner begin marker, and the body lies
                    // between the closing brace after that marker and the inner end marker. The
                    // tail starts two characters after the closing brace of the end marker.
                    int nL_BeginOfBookmarkPos = sL_HeadBodyTail.IndexOf(sL_BookmarkBeginOfField, 0);
                    int nL_TempEndOfBookmarkPos = sL_HeadBodyTail.IndexOf("}", nL_BeginOfBookmarkPos);

                    sL_BookmarkBeginOfField = sL_HeadBodyTail.Substring(nL_BeginOfBookmarkPos + 1, nL_TempEndOfBookmarkPos - nL_BeginOfBookmarkPos);

                    // end Field text
                    int nL_BeginOfEndBookmarkPos = sL_HeadBodyTail.IndexOf(sL_BookmarkEndOfField, 0);
                    int nL_EndOfEndBookmarkPos = sL_HeadBodyTail.IndexOf("}", nL_BeginOfEndBookmarkPos);

                    sL_BookmarkEndOfField = sL_HeadBodyTail.Substring(nL_BeginOfEndBookmarkPos + 1, nL_EndOfEndBookmarkPos - nL_BeginOfEndBookmarkPos);

                    clBookmark.Caption = sL_HeadBodyTail.Substring(0, nL_BeginOfBookmarkPos);
                    clBookmark.Body = sL_HeadBodyTail.Substring(nL_TempEndOfBookmarkPos + 1, nL_BeginOfEndBookmarkPos - nL_TempEndOfBookmarkPos - 1);
                    clBookmark.Tail = sL_HeadBodyTail.Substring(nL_EndOfEndBookmarkPos + 2);

                    // The whole range from just before the start bookmark to just after the end
                    // bookmark is replaced by clBookmark.ReadTag.
                    sL_Rtf = sL_Prefix + clBookmark.ReadTag + sL_Suffix;
                }
                else
                {
                }
            }
            catch (Exception e)
            {
                clLog.WriteException("Fkt_ReplaceToMergefield", e, string.Format("Bookmark {0} Exception {1}", clBookmark.Id, e.Message));
            }

            return sL_Rtf;
        }

        /// <summary>
        /// Collects the text complements below a node depth-first, in document order, without
        /// descending into a complement it has found. It returns the total count of the list,
        /// including entries the caller added before.
        /// </summary>
        private int Fkt_FindNodes(G_Object clObject, System.Collections.Generic.List<GX_TextComplement> clListComplements)
        {
            if (clObject.Nodes.Count > 0)
            {
                System.Collections.Generic.List<G_Object> nodesL = clObject.Nodes;
                if (nodesL != null)
                {
                    foreach (G_Object child in nodesL)
                    {
                        if (child is GX_TextComplement)
                        {
                            clListComplements.Add(child as GX_TextComplement);
                        }
                        else
                        {
                            if (child.Nodes.Count > 0)
                            {
                                Fkt_FindNodes(child, clListComplements);
                            }
                        }
                    }
                }
            }
            return clListComplements.Count;
        }

        /// <summary>
        /// Writes the content in the encoding CConvert picks for it, replacing any earlier file
        /// content, and reports whether the file exists afterwards.
        /// </summary>
        private bool WriteAllText(string sP_Filename, string sP_Content)
        {
            System.IO.File.WriteAllText(sP_Filename, sP_Content, clConvert.GetStringEncoding(sP_Content));
            return System.IO.File.Exists(sP_Filename);
        }
    }
}

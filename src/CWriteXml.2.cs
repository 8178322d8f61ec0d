/*
 * Builds a GAEB DA XML document from the tables that CGaeb loads, writes it to the file named in
 * the constructor, reads the file back and checks it. Start calls Init, which fills the header and
 * then takes one of two paths: for phase 31, InsertX31 writes a quantity determination tree from
 * the X31 rows; otherwise InsertLvs writes the award, addresses, totals, catalogs and BoQ
 * breakdown, and the recursive InsertTit writes titles down to items from InsertLpo or InsertPsp.
 * The methods share fields: the element ID counter, the normalised ordering mask with its
 * per-level patterns, the root BoQ body and the catalog list. Failures are logged and stored in
 * Error, and a false from Init makes Start return 1.
 */
using GaebToolBoxV330;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using JalnoNix.P_210;
using System.IO;


namespace JalnoNix
{
    class CWriteXml
    {
        /// <summary>
        /// Run of dots that FktCreateBoQbkdn cuts to the width of each mask level. In the title
        /// regex each dot matches any single character, so a level of width n matches any n
        /// characters. A level wider than this constant makes Substring throw, and the exception
        /// ends up in the catch of InsertLvs or InsertX31.
        /// </summary>
        private const string STR_PLATZHALTER_EINZEICHEN = "..........................";
        /// <summary>
        /// The document being built. Init flushes it, the Insert methods add nodes to it, and Start
        /// writes it to disk, reloads it from the file and checks it.
        /// </summary>
        private GaebToolBoxV330.GX_GAEB clG_GaebToolBox;
        private CLog clLog = null;
        private string sG_Filename;
        /// <summary>
        /// Counter behind the att_ID values "ID1", "ID2" and so on. Each created element takes the
        /// current value and then increments it, so IDs are unique within one document. InsertX31
        /// resets the counter to 1. The award path starts from the initial value of 1.
        /// </summary>
        private int nG_Index = 1;
        private string sG_Error = "";
        /// <summary>
        /// Ordering mask of the LV after CGlobal.Fkt_CheckLvsOrdnung, with its levels separated by
        /// dots. FktCreateBoQbkdn builds the breakdown and the title patterns from it. InsertLpo
        /// and InsertPsp test it for "I" and compare its length to detect an index.
        /// </summary>
        private string sG_LvsOrdnung = "";
        private string sG_Bereich = "";
        /// <summary>
        /// Set through ref parameters by CGlobal.FktGetRegExLvsOrdnung in InsertX31. They record
        /// whether the mask carries an index and how many trailing characters of a full-length
        /// ordnung form that index. Fkt_X31InsertTitel uses both to cut the index off.
        /// </summary>
        private bool bG_Index;
        private int nG_IndexLength;
        /// <summary>
        /// One regex fragment per mask level, filled by FktCreateBoQbkdn and read by InsertTit
        /// using the level number as index. A mask with more than 20 levels would run past the end
        /// of the array.
        /// </summary>
        string[] sG_BereichMuster = new string[20];
        /// <summary>
        /// Level counter that FktCreateBoQbkdn resets and advances while it fills sG_BereichMuster.
        /// Afterwards it holds the number of levels in the mask.
        /// </summary>
        int nG_Ebene = 0;
        /// <summary>
        /// Error collection that Start resets after the read-back and hands to
        /// CGaebError.Fkt_LeseFehler.
        /// </summary>
        private stcError stcL_Error = new stcError();
        CConvert clConvert = new CConvert();
        /// <summary>
        /// Root BoQ body created by InsertLvs. Init passes it to InsertTit, so InsertLvs must have
        /// run first.
        /// </summary>
        GX_BoQBody clG_FirstBoQBody = null;
        /// <summary>
        /// BoQInfo node stored by InsertLvs, so that Fkt_ExistsCtlg can scan its child nodes for
        /// catalogs.
        /// </summary>
        GX_BoQInfo clG_BoQInfo = null;
        /// <summary>
        /// Source of every data table read here; the constructor loads the tables with FillDataset.
        /// </summary>
        CGaeb clGaeb = null;
        CAlternative clAlternative = new CAlternative();
        /// <summary>
        /// dG_Total adds up the IT values of items written by InsertLpo and InsertPsp. Each time
        /// InsertTit writes a title's totals, it adds dG_Total into dG_SumTotal and sets dG_Total
        /// back to zero. dG_SumTotal is read only by a log line in InsertLvs.
        /// </summary>
        double dG_Total = 0.0;
        double dG_SumTotal = 0.0;
        bool bG_TableCreated = false;

        /// <summary>
        /// CtgCtlg entries written by InsertLvs, one for each distinct c_app_lokalnr. When
        /// InsertLpo writes quantity splits, it looks up the catalog ID here by name.
        /// </summary>
        private System.Collections.ArrayList tgCtlgGroup = new System.Collections.ArrayList();

        /// <summary>
        /// Shared wait dialog; every status update checks it for null first.
        /// </summary>
        FrmWait frmWait = FrmWait.getInstance();

        //--------------------------------------------------------------------------------
        public bool TableCreated
        {
            get { return bG_TableCreated; }
        }
        //--------------------------------------------------------------------------------
        public CWriteXml(string sP_Filename)
        {
            // All data is loaded at construction, so Start only has to build and write. An
            // exception here is logged and stored in Error rather than thrown, so the caller has
            // to check Error after constructing.
            try
            {
                tgCtlgGroup.Clear();
                clLog = CGlobal.clLog;                

                clGaeb = new CGaeb();

                clGaeb.Fkt_Init(CGaeb.InitLevel.Delete_Error);
                // The flag tells whether FillDataset read the data.
                bG_TableCreated = clGaeb.FillDataset();

                clG_GaebToolBox = new GX_GAEB();
                // The toolbox instance receives its serial number before any other call. The same
                // number is set on the separate instance in Fkt_StlbBearbeitung. The converter
                // option is set only when COptionen enables the converter.
                clG_GaebToolBox.gSetSerialNumber("GAEBTOOLBOX-SERIAL-PLACEHOLDER");
                if (COptionen.IsKonverterEnabled)
                    clG_GaebToolBox.gSetOptions("konverterKey:KONVERTER-KEY-PLACEHOLDER");
                sG_Filename = sP_Filename;
            }
            catch (System.Exception exc)
            {
                // Logging depends on clLog, which is assigned as the first step inside the try.
                clLog.WriteException("CWriteXml", exc, string.Format("Exception {0} {1}",exc.Message,exc.StackTrace));
                Error = "CWriteXml: " + exc.Message;
            }
        }

        //--------------------------------------------------------------------------------
        // Erzeugt die XML-Datei
        //--------------------------------------------------------------------------------
        public int Start(ref bool bP_ErrorTyp)
        {
            // Return value: 0 when the file was written and the check found no errors, or when no
            // check ran. It is the code from CGaebError.Fkt_LeseFehler when the check reported
            // errors. It is 1 when Init failed or an exception occurred, and bP_ErrorTyp is then
            // true. In the other cases bP_ErrorTyp is whatever Fkt_LeseFehler sets.
            int nL_RetVal = 0;
            bP_ErrorTyp = false;

            try
            {
                if (Init())
                {                    
                    // With an empty file name the document is built in memory, but nothing is
                    // written and 0 is returned.
                    if (sG_Filename != "")
                    {
                        // Any existing file of that name is deleted first, so gWrite creates the
                        // file anew.
                        if (System.IO.File.Exists(sG_Filename))
                            System.IO.File.Delete(sG_Filename);

                        clG_GaebToolBox.gWrite(sG_Filename);
                        clG_GaebToolBox.gFlush();
                        clG_GaebToolBox.gFlushError();
                        
                        // The document is reloaded from the file just written, so the check below
                        // runs on what is actually on disk.
                        clG_GaebToolBox.gRead(sG_Filename);
                        
                        stcL_Error.Init();

                        // Only a file whose type string from the toolbox equals this literal is
                        // checked. For any other type Start returns 0 without checking.
                        if (clG_GaebToolBox.gGetFileType(sG_Filename).Equals("GAEBDAXML "))
                        {
                            clLog.WriteAlways("Start", "Analysiere Datei : " + sG_Filename);
                            clG_GaebToolBox.gCheck(1);
                            
                            // Errors from gCheck(1) are handed to Fkt_LeseFehler, and its return
                            // value becomes the result of Start.
                            if (clG_GaebToolBox.Errors.Count > 0)
                            {
                                nL_RetVal = CGaebError.Fkt_LeseFehler(clG_GaebToolBox, ref bP_ErrorTyp, stcL_Error, clGaeb);
                            }
                        }
                    }
                }
                else
                {
                    nL_RetVal = 1;
                    bP_ErrorTyp = true;
                }
            }
            catch (Exception exc)
            {
                // A failed write, read-back or check returns 1 with bP_ErrorTyp set, as a failed
                // Init does.
                clLog.WriteException("Start", exc, string.Format("Exception {0} {1}", exc.Message, exc.StackTrace));                
                nL_RetVal = 1;
                bP_ErrorTyp = true;
            }
            return nL_RetVal;            
        }
        //--------------------------------------------------------------------------------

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

        //--------------------------------------------------------------------------------
        // Xml-Datei initialisieren
        //--------------------------------------------------------------------------------
        private bool Init()
        {
            // Builds the whole document in memory. False means a step failed, and Error then holds
            // the reason.
            bool bL_RetVal = true;

            try
            {
                if(frmWait!=null) frmWait.SetStatus = string.Format("lese Gaeb Info");

                clG_GaebToolBox.gFlush();
                clG_GaebToolBox.gFlushError();

                CGlobal.Fkt_InitGaebFormat(clG_GaebToolBox, false);

                GX_GAEBInfo clGaebInfo = clG_GaebToolBox.create_GAEBInfo();
                // If the toolbox returns no GAEBInfo node, nothing is inserted and Init still
                // returns true.
                if (clGaebInfo != null)
                {
                    // Text fields are cut with Fkt_CutString to fixed lengths, 60 for the program
                    // name. The date and time fields come from the current clock.
                    clGaebInfo.ProgName = CGlobal.Fkt_CutString(COptionen.stcG_Optionen.sProgName, 60);
                    clGaebInfo.VersDate = CGlobal.Fkt_FmtString(DateTime.Now, "yyyy-MM");
                    clGaebInfo.Date = CGlobal.Fkt_FmtString(DateTime.Now, "yyyy-MM-dd");
                    clGaebInfo.Time = CGlobal.Fkt_FmtString(DateTime.Now, "HH:mm:ss");

                    // Phase "31" takes the quantity determination path. Every other phase value
                    // produces an award with a BoQ.
                    if (COptionen.stcG_Optionen.sPhase == "31")
                    {
                        bL_RetVal = InsertX31();
                    }
                    else
                    {
                        bL_RetVal = InsertLvs();

                        if (bL_RetVal)
                        {
                            // InsertTit starts at level 0 with the root body that InsertLvs
                            // created. It runs only when InsertLvs succeeded.
                            nG_Ebene = 0;
                            bL_RetVal = InsertTit("", clG_FirstBoQBody, 0);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                clLog.WriteException("Init", exc, string.Format("Exception {0} {1}", exc.Message, exc.StackTrace)); 
                bL_RetVal = false;
                Error = "Init" + exc.Message;                
            }
            return bL_RetVal;
        }

        //--------------------------------------------------------------------------------
        // Phase 31 einfügen
        //--------------------------------------------------------------------------------
        private bool InsertX31()
        {
            bool bL_RetVal = true;

            try
            {
                // The counter restarts at 1 for the X31 document. It is set to 1 again just before
                // the BoQ takes its ID.
                nG_Index = 1;

                // Both tables must have rows. Only the first LV row is used. The X31 rows selected
                // here serve only that check; Fkt_X31InsertTitel selects them again itself.
                DataRow[] hL_LvsRows = clGaeb.LvsX31Table.Select("", "");
                DataRow[] hL_X31Rows = clGaeb.X31Table.Select("", "c_lpo_ordnung");

                if (hL_LvsRows.Length != 0 && hL_X31Rows.Length != 0)
                {     
                    DataRow hL_LvsRow = hL_LvsRows[0];

                    GX_QtyDetermination clQtyDetermination = clG_GaebToolBox.create_QtyDeterm();
                    if (clQtyDetermination != null)
                    {
                        clQtyDetermination.DP = COptionen.stcG_Optionen.sPhase;

                        GX_QtyDetermInfo clQtyDetermInfo = clQtyDetermination.create_QtyDetermInfo();
                        if (clQtyDetermInfo != null)
                        {
                            // Only the two REB method versions compared here are accepted, and the
                            // accepted value is written as MethodDescription. Any other value
                            // fails with an error, and no BoQ is written.
                            if (hL_LvsRow["C_REB_VERSION"].ToString().Equals("REB23003-2009") || hL_LvsRow["C_REB_VERSION"].ToString().Equals("REB23003-1979"))
                            {
                                clQtyDetermInfo.MethodDescription = hL_LvsRow["C_REB_VERSION"].ToString();
                                clQtyDetermInfo.ProjDescr = hL_LvsRow["c_projektbez"].ToString();
                                clQtyDetermInfo.OrdDescr = hL_LvsRow["c_lvs_bezeich"].ToString();

                                // The ERSTELLER address is written first. PRUEFER is tried only
                                // when that succeeded.
                                bL_RetVal = Fkt_GaebX31Adress(clQtyDetermInfo, "ERSTELLER");
                                if (bL_RetVal)
                                    bL_RetVal = Fkt_GaebX31Adress(clQtyDetermInfo, "PRUEFER");
                            }
                            else
                            {
                                bL_RetVal = false;
                                Error = "InsertX31: Falsche MethodDescription";
                            }                            
                        }

                        // If no QtyDetermInfo node could be created, bL_RetVal is still true, and
                        // the BoQ is written without header data.
                        if (bL_RetVal)
                        {
                            GX_BoQQD clBoQ = clQtyDetermination.create_BoQ();
                            if (clBoQ != null)
                            {
                                nG_Index = 1;
                                clBoQ.att_ID = "ID" + nG_Index++;

                                // The mask is normalised before FktCreateBoQbkdn reads it from
                                // sG_LvsOrdnung. Arguments are evaluated before the call, so
                                // FktGetRegExLvsOrdnung sets bG_Index and nG_IndexLength before
                                // Fkt_X31InsertTitel needs them.
                                sG_LvsOrdnung = CGlobal.Fkt_CheckLvsOrdnung(hL_LvsRow["C_LVS_ORDNUNG"].ToString());
                                
                                bL_RetVal = FktCreateBoQbkdn(clBoQ, G_Object.ClassID_BoQQD, hL_LvsRow);

                                GX_BoQBodyQD clBody = clBoQ.create_BoQBody();
                                // The title tree is built only when the body exists and the
                                // breakdown was written without error.
                                if (clBody != null && bL_RetVal)
                                {
                                    bL_RetVal = Fkt_X31InsertTitel("", clBody, 0, CGlobal.FktGetRegExLvsOrdnung(sG_LvsOrdnung, ref bG_Index, ref nG_IndexLength));
                                }
                            }
                        }   
                    }
                    
                }
                else
                {
                    bL_RetVal = false;
                    if (hL_LvsRows.Length == 0)
                        Error = "InsertX31: Es wurde kein LV Datensatz gefunden";
                    else
                        Error = "InsertX31: Es wurde kein X31 Datensatz gefunden";
                }
            }
            catch (Exception exc)
            {
                clLog.WriteException("InsertX31", exc, string.Format("Exception {0} {1}", exc.Message, exc.StackTrace));
                bL_RetVal = false;
                Error = "InsertX31" + exc.Message;            }
            return bL_RetVal;                
        }

        /// <summary>
        /// Builds category nodes and quantity items for the X31 rows in ordnung order. For each
        /// row, the regex match is the category part and the rest is the item number; a trailing
        /// index is split off when the ordnung fills the whole mask. A new category chain is built
        /// from the root body whenever the category part changes. One item is written for each
        /// distinct ordnung.
        /// </summary>
        private bool Fkt_X31InsertTitel(string sP_Titel, GX_BoQBodyQD clP_Body, int nP_Ebene, string sP_RegExMuster)
        {                
            bool bL_RetVal = true;            

            try
            {
                string sL_OldLevel1 = "";
                string sL_OldIndex = "";
                string sL_Text = "";
                string sL_Level1 = "";
                string sL_OldOrdnung = "";
                string sL_Filter = "";

                GX_BoQBodyQD clBody = clP_Body;
                GX_ItemlistQD clItemlist = null;

                // The pattern comes from FktGetRegExLvsOrdnung. Only its first match within the
                // ordnung is used.
                System.Text.RegularExpressions.Regex r = new Regex(sP_RegExMuster);
                
                if (clGaeb.X31Table.Rows.Count > 0)
                {
                    // The sort puts equal ordnungen next to each other, which the
                    // one-item-per-ordnung rule below relies on.
                    DataRow[] hL_Rows = clGaeb.X31Table.Select(sL_Filter, "c_lpo_ordnung");
                    foreach (DataRow hL_Row in hL_Rows)
                    {
                        string sL_Ordnung = hL_Row["C_LPO_ORDNUNG"].ToString();
                        string sL_Index_ = "";
                        // An index is cut off only when the ordnung, ignoring dots, is as long as
                        // the mask. Example: mask "11.22.PPPPI" has 9 characters without dots, and
                        // so does ordnung "01.02.0010A"; with nG_IndexLength 1 the index is "A".
                        if (sL_Ordnung.Replace(".", "").Length == sG_LvsOrdnung.Replace(".", "").Length)
                        {
                            if (bG_Index)
                            {
                                clLog.Write("Fkt_X31InsertTitel", "Indexzeichen herausfiltern!");
                                sL_Index_ = sL_Ordnung.Substring(sL_Ordnung.Length - nG_IndexLength, nG_IndexLength);
                            }
                        }

                        // Trace: if the match is "01.02" in "01.02.0010A", skipping the match and
                        // its dot leaves "0010A". Removing index "A" gives "0010". A dot left in
                        // front of the index would be removed as well.
                        System.Text.RegularExpressions.Match match = r.Match(sL_Ordnung);
                        sL_Level1 = match.Value;
                        sL_Text = sL_Ordnung.Substring(sL_Level1.Length+1);  /* 2010-08-11 +1 wegen substring! */
                        if (!string.IsNullOrEmpty(sL_Index_))
                        {
                            sL_Text = sL_Text.Substring(0, sL_Text.Length - sL_Index_.Length);
                            if (sL_Text.Substring(sL_Text.Length - 1, 1) == ".")
                                sL_Text = sL_Text.Substring(0, sL_Text.Length - 1);
                        }

                        // The item list is replaced when either the category part or the index
                        // changes. The category chain itself is rebuilt only when the category
                        // part changes, so rows that differ only in their index keep the previous
                        // item list.
                        if (!sL_Level1.Equals(sL_OldLevel1) || !sL_Index_.Equals(sL_OldIndex))
                        {
                            if (!sL_Level1.Equals(sL_OldLevel1))
                            {
                                // The chain always starts again at the root body. A category
                                // shared with earlier rows is therefore created a second time
                                // rather than reused. Example: "01.02" gives a category "01"
                                // containing "02", and the item list is created in the body of
                                // "02".
                                clBody = clP_Body;
                                string[] tokens = sL_Level1.Split('.');
                                for (int i = 0; i <= tokens.Length - 1; i++)
                                {
                                    string level = tokens[i];
                                    // Empty tokens, which come from a leading, trailing or doubled
                                    // dot, add no level.
                                    if (!string.IsNullOrEmpty(level))
                                    {
                                        if (clBody != null)
                                        {
                                            GX_BoQCtgyQD clBoQCtgy = clBody.create_BoQCtgy();
                                            if (clBoQCtgy != null)
                                            {
                                                clBoQCtgy.att_ID = "ID" + nG_Index++;
                                                clBoQCtgy.att_RNoPart = level;

                                                clBody = clBoQCtgy.create_BoQBody();
                                                if (clBody == null)
                                                {
                                                    bL_RetVal = false;
                                                    // A missing body stops the token loop with false.
                                                    // The check after the loop then skips the item list.
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (!bL_RetVal)
                                        break;
                                }
                                // The item list is created in the deepest body reached. If it
                                // cannot be created, the whole row loop ends with false.
                                if (clBody != null)
                                {
                                    clItemlist = clBody.create_Itemlist();
                                    if (clItemlist == null)
                                    {
                                        bL_RetVal = false;
                                        break;
                                    }
                                }
                            }
                            sL_OldLevel1 = sL_Level1;
                            sL_OldIndex = sL_Index_;
                        }

                        // Rows with the same ordnung produce only one item; the select below
                        // gathers all of them into it.
                        if (!sL_Ordnung.Equals(sL_OldOrdnung))
                        {
                            // Here sL_OldIndex already equals the current row's index, because it
                            // was updated above whenever it differed. With an index, the select
                            // keeps rows that start with the ordnung and end with the index.
                            // Without one, every row starting with the ordnung is taken.
                            if (!string.IsNullOrEmpty(sL_OldIndex))
                                bL_RetVal = Fkt_X31CreateItem(clItemlist, clGaeb.X31Table.Select(string.Format("c_lpo_ordnung like '{0}%' AND c_lpo_ordnung like '%{1}'", sL_Ordnung, sL_OldIndex), "c_lpo_ordnung"), sL_Text, sL_OldIndex);
                            else
                            {
                                bL_RetVal = Fkt_X31CreateItem(clItemlist, clGaeb.X31Table.Select(string.Format("c_lpo_ordnung like '{0}%'", sL_Ordnung), "c_lpo_ordnung"), sL_Text, sL_OldIndex);
                            }
                            sL_OldOrdnung = sL_Ordnung;

                        }
                    }
                }
            }
            catch (Exception e)
            {
                clLog.WriteException("Fkt_X31InsertTitel", e, string.Format("Exception {0} {1}", e.Message, e.StackTrace));
                bL_RetVal = false;
                Error = "Fkt_X31InsertTitel"+e.Message;                
            }
            clLog.Write("Fkt_X31InsertTitel", "Ende mit " + bL_RetVal.ToString());
            return bL_RetVal;                            
        }

        /// <summary>
        /// Writes one quantity item. RNoPart is the item text, and RNoIndex is set only for a
        /// non-empty index. Each given X31 row becomes one determination entry whose takeoff row is
        /// that row's C_X31_ZEILE. A null item list throws, and the catch turns that into false.
        /// </summary>
        private bool Fkt_X31CreateItem(GX_ItemlistQD clItemlistQD, DataRow[] hL_X31Rows, string sP_Ordnung, string sP_Index)
        { 
            bool bL_RetVal = true;            

            try
            {
                GX_ItemQD clItemQD = clItemlistQD.create_Item();
                if (clItemQD != null)
                {
                    clItemQD.att_ID = "ID" + nG_Index++;
                    clItemQD.att_RNoPart = sP_Ordnung;
                    if (!string.IsNullOrEmpty(sP_Index))
                    {
                       clItemQD.att_RNoIndex = sP_Index;
                    }

                    GX_QtyDetermination clQtyDeterm = clItemQD.create_QtyDeterm();
                    if (clQtyDeterm != null)
                    {
                        foreach (DataRow hL_Row in hL_X31Rows)
                        {
                            string[] tokens = hL_Row["C_LPO_ORDNUNG"].ToString().Split('.');
                            
                            // Entries follow the order of the rows passed in, which
                            // Fkt_X31InsertTitel has sorted by ordnung.
                            GX_QDetermItem clQDetermItem = clQtyDeterm.create_QDetermItem();
                            if (clQDetermItem != null)
                            {
                                GX_QTakeoff clQTakeoff = clQDetermItem.create_QTakeoff();
                                if (clQTakeoff != null)
                                {
                                    clQTakeoff.att_Row = hL_Row["C_X31_ZEILE"].ToString();

                                }
                            }
                        }
                    }                    
                }                

            }
            catch (Exception e)
            {
                clLog.WriteException("Fkt_X31CreateItemlist", e, string.Format("Exception {0} {1}", e.Message, e.StackTrace));
                bL_RetVal = false;
                Error = "Fkt_X31CreateItemlist" + e.Message;
            }
            return bL_RetVal;
        }

        /// <summary>
        /// X31 - Auftragnehmer 
        /// </summary>
        private bool Fkt_GaebX31Adress(GX_QtyDetermInfo clQtyDetermInfo, string sP_AdrTyp)
        {               
            // Fills the creator or profiler address of the quantity info from the first AdrTable
            // row of the given type. "ERSTELLER" selects create_Creator; every other value selects
            // create_Profiler. Only non-null columns are copied, each cut to its maximum length.
            // With no matching row or a null info, no address node is created and the result is
            // still true.
            bool bL_RetVal = true;
                       
            try
            {
                if(clQtyDetermInfo!=null)
                {
                    // The type is joined into the filter as a quoted literal; both callers pass
                    // fixed words.
                    DataRow[] hL_Rows = clGaeb.AdrTable.Select("c_adr_typ_adresse = '" + sP_AdrTyp + "'", "");
                    if (hL_Rows.Length != 0)
                    {
                        DataRow hL_Row = hL_Rows[0];

                        GX_Address clAdress = sP_AdrTyp.Equals("ERSTELLER") ? clQtyDetermInfo.create_Creator() : clQtyDetermInfo.create_Profiler();
                        if (clAdress != null)
                        {
                            if (hL_Row["c_adr_name1"] != DBNull.Value)
                                clAdress.Name1 = CGlobal.Fkt_CutString(hL_Row["c_adr_name1"].ToString(), 40);
                            if (hL_Row["c_adr_name2"] != DBNull.Value)
                                clAdress.Name2 = CGlobal.Fkt_CutString(hL_Row["c_adr_name2"].ToString(), 40);
                            if (hL_Row["c_adr_plz"] != DBNull.Value)
                                clAdress.PCode = CGlobal.Fkt_CutString(hL_Row["c_adr_plz"].ToString(), 20);
                            if (hL_Row["c_adr_ort"] != DBNull.Value)
                                clAdress.City = CGlobal.Fkt_CutString(hL_Row["c_adr_ort"].ToString(), 40);
                            if (hL_Row["c_adr_strasse"] != DBNull.Value)
                                clAdress.Street = CGlobal.Fkt_CutString(hL_Row["c_adr_strasse"].ToString(), 40);
                            if (hL_Row["c_adr_tel1"] != DBNull.Value)
                                clAdress.Phone = CGlobal.Fkt_CutString(hL_Row["c_adr_tel1"].ToString(), 20);
                            if (hL_Row["c_adr_btx"] != DBNull.Value)
                                clAdress.Email = CGlobal.Fkt_CutString(hL_Row["c_adr_btx"].ToString(), 256);
                            if (hL_Row["c_adr_steuerid"] != DBNull.Value)
                                clAdress.VATID = CGlobal.Fkt_CutString(hL_Row["c_adr_steuerid"].ToString(), 80);
                        }
                    }
                }                
            }
            catch (System.Exception exc)
            {
                clLog.WriteException("Fkt_GaebX31Adress", exc, string.Format("Exception {0} {1}", exc.Message, exc.StackTrace));
                bL_RetVal = false;
                Error = "Fkt_GaebX31Adress" + exc.Message;              
            }
            return bL_RetVal;
        }

        //--------------------------------------------------------------------------------
        // Lvs-Information einfügen
        //--------------------------------------------------------------------------------
        private bool InsertLvs()
        {
            // Writes the project info, the award with its info, the owner and bidder addresses,
            // and the preface and closing texts. It then writes the BoQ with its info, cost-kind
            // labels, totals, breakdown, catalogs and root body. Only the first LV row is used. A
            // failed step sets false and Error, but later steps still run; only the BoQ part is
            // skipped once bL_RetVal is false. An exception stops everything.
            bool bL_RetVal = true;

            try
            {
                DataRow[] hL_LvsRows = clGaeb.LvsTable.Select("", "");
                DataRow[] hL_PrjanRows = clGaeb.PrjanTable.Select("", "");

                if (hL_LvsRows.Length != 0)
                {
                    DataRow hL_LvsRow = hL_LvsRows[0];

                    //***** Projekt ************************
                    GX_PrjInfo clPrjInfo = clG_GaebToolBox.create_PrjInfo();
                    if (clPrjInfo != null)
                    {
                        // The label is cut to 60 characters and the project short name to 8.
                        clPrjInfo.LblPrj = CGlobal.Fkt_CutString(hL_LvsRow["c_projektbez"].ToString(), 60);
                        clPrjInfo.NamePrj = CGlobal.Fkt_CutString(hL_LvsRow["c_projektkuerzel"].ToString(), 8);
                    }

                    //***** Angebotsdatei ************************
                    GX_Award clAward = clG_GaebToolBox.create_Award();
                    if (clAward != null)
                    {
                        // The award's DP is the configured phase, the same value that chose this
                        // path in Init.
                        clAward.DP = COptionen.stcG_Optionen.sPhase;

                        GX_AwardInfo clAwardInfo = clAward.create_AwardInfo();
                        if (clAwardInfo != null)
                        {
                            clAwardInfo.Cur = CGlobal.Fkt_CutString(hL_LvsRow["c_waehrung"].ToString(), 4);
                            clAwardInfo.CurLbl = CGlobal.Fkt_CutString(hL_LvsRow["c_waehrungbez"].ToString(), 50);

                            // Dates are written only when the column has a value. CTime converts
                            // them to year-month-day form.
                            if (hL_LvsRow["c_lvs_angebdat"] != DBNull.Value)
                                clAwardInfo.BidDate = CTime.Fkt_ToDateFormat(hL_LvsRow["c_lvs_angebdat"].ToString(), "yyyy-MM-dd");

                            if (hL_LvsRow["c_lvs_zuschldat"] != DBNull.Value)
                                clAwardInfo.EvalEnd = CTime.Fkt_ToDateFormat(hL_LvsRow["c_lvs_zuschldat"].ToString(), "yyyy-MM-dd");
                        }
                        else
                        {
                            // A missing AwardInfo marks the method as failed, but the addresses
                            // and texts below are still written; only the BoQ is skipped.
                            bL_RetVal = false;
                            Error = "InsertLvs: clAwardInfo konnte nicht erzeugt werden";
                        }

                        //***** Eigentümer ************************

                        // es werden 2 Adressen (Besteller/Bieter gebraucht)
                        if (Fkt_AdrCount() > 0)
                        {
                            // The owner address comes from the first AdrTable row via Fkt_Adr. The
                            // OWN node is created only when that table has rows.
                            GX_OWN clOwn = clAward.create_OWN();
                            if (clOwn != null)
                            {
                                GX_Address clAdress = clOwn.create_Address();
                                if (clAdress != null)
                                {
                                    Fkt_Adr(clAdress);
                                }
                                else
                                {
                                    bL_RetVal = false;
                                    Error = "InsertLvs: clAdress konnte nicht erzeugt werden";
                                }
                            }
                            else
                            {
                                bL_RetVal = false;
                                Error = "InsertLvs: clOwn konnte nicht erzeugt werden";
                            }
                        }
                        

                        //***** Bieter ************************
                        
                        if (Fkt_BietCount() > 0)
                        {
                            // The bidder address comes from the first BietTable row via Fkt_Biet.
                            // The CTR node is created only when that table has rows.
                            GX_CTR clCTR = clAward.create_CTR();
                            if (clCTR != null)
                            {
                                GX_Address clAdress = clCTR.create_Address();
                                if (clAdress != null)
                                {
                                    Fkt_Biet(clAdress);
                                }
                                else
                                {
                                    bL_RetVal = false;
                                    Error = "InsertLvs: clAdress konnte nicht erzeugt werden";
                                }
                            }
                            else
                            {
                                bL_RetVal = false;
                                Error = "InsertLvs: clOwn konnte nicht erzeugt werden";
                            }
                            
                        }


                        //***** AddText ************************
                        int nL_Len = 0;
                        // i_lvs_textlen gates the preface. A missing or unparsable value counts as
                        // 0, so no preface is written.
                        int.TryParse(hL_LvsRow["i_lvs_textlen"].ToString(), out nL_Len);
                        if (nL_Len > 0)
                        {
                            // The preface goes into the award's AddText unless the document is RTF
                            // and merge-field rows exist for title 0 / item 0. In that case it is
                            // written further down as a remark in the first BoQ body, where its
                            // merge fields become bookmarks.
                            if (!Fkt_TextenthältMergefield("0", "0") || !COptionen.IsRtfDocument)
                            {
                                GX_AddText clAddText = clAward.create_AddText();
                                if (clAddText != null)
                                {
                                    // Column values can arrive as byte or char arrays;
                                    // ConvertObjectToString turns either into a string.
                                    string sL_Langtext = ConvertObjectToString(hL_LvsRow["l_lvs_vorwort"]);

                                    GX_FText clText = clAddText.create_DetailAddText();
                                    // RTF documents keep the RTF markup. Otherwise GetPlainText
                                    // reduces the text to plain text.
                                    if (COptionen.IsRtfDocument)
                                        clText.gRtf = sL_Langtext;
                                    else
                                        clText.gText = GetPlainText(sL_Langtext);
                                }
                                else
                                {
                                    bL_RetVal = false;
                                    Error = "InsertLvs: clText konnte nicht erzeugt werden";
                                }
                            }
                        }

                        //***** Nachsatz ************************
                        string sL_Nachsatz = ConvertObjectToString(hL_LvsRow["l_lvs_nachsatz"]);
                        // The closing text is added at the toolbox root, not inside the award, and
                        // only when it is non-empty.
                        if (!string.IsNullOrEmpty(sL_Nachsatz))
                        {

                            GX_AddText clAddText = clG_GaebToolBox.create_AddText();
                            GX_FText clText = clAddText.create_DetailAddText();
                            if (COptionen.IsRtfDocument)
                                clText.gRtf = sL_Nachsatz;
                            else
                                clText.gText = GetPlainText(sL_Nachsatz);
                        
                        }
                        
                        //***** BoQ ************************

                        if (bL_RetVal)
                        {
                            // The BoQ is written only when every step above succeeded.
                            GX_BoQ clBoQ = clAward.create_BoQ();
                            if (clBoQ != null)
                            {                                
                                if (frmWait != null) frmWait.SetStatus = String.Format("LV {0} {1}", hL_LvsRow["C_LVS_ORDNUNG"].ToString(), hL_LvsRow["C_LVS_BEZEICH"].ToString());
                                clBoQ.att_ID = "ID" + nG_Index++;                                

                                //***** BoqInfo ************************
                                var clBoqInfo = clBoQ.create_BoQInfo();
                                if (clBoqInfo != null)
                                {
                                    clG_BoQInfo = clBoqInfo;                                    
                                    
                                    // The same LV name gives an 8-character Name and a
                                    // 60-character label.
                                    clBoqInfo.Name = CGlobal.Fkt_CutString(hL_LvsRow["C_LVS_BEZEICH"].ToString(), 8);
                                    
                                    clBoqInfo.LblBoQ = CGlobal.Fkt_CutString(hL_LvsRow["C_LVS_BEZEICH"].ToString(), 60);

                                    clBoqInfo.Date = CGlobal.Fkt_FmtString(DateTime.Now, "yyyy-MM-dd");
                                    clBoqInfo.LblTime = CGlobal.Fkt_CutString(DateTime.Now.ToString("HH:mm:ss"), 20);

                                    // sKLText "L", in either case, selects complete texts; any
                                    // other value gives outline texts only. InsertLpo and
                                    // InsertPsp apply the same test when they decide whether to
                                    // pass long texts.
                                    clBoqInfo.OutlCompl = COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? "AllTxt" : "OutTxt"; // OutTxt ist default
                                    
                                    // LblTime ends up with this value; the clock time assigned
                                    // above is replaced.
                                    clBoqInfo.LblTime = "Stunden";

                                    //***** K A L K U L A T I O N S A R T**************
                                    int nL_Kst = COptionen.stcG_Optionen.listKstArt.Count;
                                    // Each known cost kind takes the next free label slot from 1
                                    // to 6. The slot is typed by the kind and labelled from
                                    // C_LVS_KSTBEZ1, C_LVS_KSTBEZ2 and so on, in slot order.
                                    // Example: two known kinds give slot 1 with C_LVS_KSTBEZ1 and
                                    // slot 2 with C_LVS_KSTBEZ2. Kinds beyond the sixth get no
                                    // slot and do not advance the column number.
                                    if (nL_Kst > 0)
                                    {
                                        clBoqInfo.NoUPComps = (COptionen.stcG_Optionen.listKstArt.Count).ToString();
                                        int i = 1;
                                        foreach (string sT_Id in COptionen.stcG_Optionen.listKstArt)
                                        {
                                            MeldadorKst clKst = CGlobal.FindKst(sT_Id);
                                            if (clKst != null)
                                            {
                                                GX_LblUpComp clUpComp = null;
                                                if (clBoqInfo.LblUPComp1() == null)
                                                    clUpComp = clBoqInfo.create_LblUPComp1(); 
                                                else if (clBoqInfo.LblUPComp2() == null)
                                                    clUpComp = clBoqInfo.create_LblUPComp2();
                                                else if (clBoqInfo.LblUPComp3() == null)
                                                    clUpComp = clBoqInfo.create_LblUPComp3();
                                                else if (clBoqInfo.LblUPComp4() == null)
                                                    clUpComp = clBoqInfo.create_LblUPComp4();
                                                else if (clBoqInfo.LblUPComp5() == null)
                                                    clUpComp = clBoqInfo.create_LblUPComp5();
                                                else if (clBoqInfo.LblUPComp6() == null)
                                                    clUpComp = clBoqInfo.create_LblUPComp6();


                                                if (clUpComp != null)
                                                {
                                                    clUpComp.att_Type = clKst.type.ToString();
                                                    clUpComp.gValue = hL_LvsRow[string.Format("C_LVS_KSTBEZ{0}", i++)].ToString();
                                                }
                                            }
                                            else
                                            {
                                                // An unknown cost kind aborts InsertLvs through its
                                                // catch, so no BoQ content follows.
                                                throw new Exception(string.Format("Kostenart {0} ist unbekannt", sT_Id));
                                            }
                                        }
                                    }

                                    //***** Totals ************************
                                    GX_Totals clTotals = clBoqInfo.create_Totals();
                                    if (clTotals != null)
                                    {
                                        // All amounts start at "0", so the totals node is complete
                                        // even without source data. The values below replace them
                                        // wherever the column is not null.
                                        clTotals.Total = CGlobal.Fkt_FmtString("0", 2);
                                        clTotals.TotalLSUM = CGlobal.Fkt_FmtString("0", 2);
                                        clTotals.DiscountAmt = CGlobal.Fkt_FmtString("0", 2);
                                        clTotals.VATAmount = CGlobal.Fkt_FmtString("0", 2);
                                        clTotals.TotalNet = CGlobal.Fkt_FmtString("0", 2);
                                        clTotals.TotalGross = CGlobal.Fkt_FmtString("0", 2);

                                        // With a bidder row, the rates and amounts come from the
                                        // first bidder row. Without one, the VAT rate and discount
                                        // percent come from the LV row, and the amounts come from
                                        // the first PRJAN row, if there is one.
                                        if (Fkt_BietCount() > 0)
                                        {
                                            var drBiet = Fkt_GetBietRow();
                                            if (drBiet != null)
                                            {
                                                if (drBiet["r_biet_nettoangeb"] != DBNull.Value)
                                                    clTotals.Total = CGlobal.Fkt_FmtString(drBiet["r_biet_nettoangeb"].ToString(), 2);
                                                if (drBiet["r_biet_mwst"] != DBNull.Value)
                                                    clTotals.VAT = CGlobal.Fkt_FmtString(drBiet["r_biet_mwst"].ToString(), 2);
                                                if (drBiet["r_biet_brutto"] != DBNull.Value)
                                                    clTotals.TotalGross = CGlobal.Fkt_FmtString(drBiet["r_biet_brutto"].ToString(), 2);
                                                if (drBiet["r_biet_nachlass"] != DBNull.Value)
                                                    clTotals.DiscountPcnt = CGlobal.Fkt_FmtString(drBiet["r_biet_nachlass"].ToString(), 2);
                                                if (drBiet["r_biet_nachlasssum"] != DBNull.Value)
                                                    clTotals.DiscountAmt = CGlobal.Fkt_FmtString(drBiet["r_biet_nachlasssum"].ToString(), 2);
                                                if (drBiet["r_biet_netto"] != DBNull.Value)
                                                    clTotals.TotalNet = CGlobal.Fkt_FmtString(drBiet["r_biet_netto"].ToString(), 2);
                                                if (drBiet["r_biet_mwstsum"] != DBNull.Value)
                                                    clTotals.VATAmount = CGlobal.Fkt_FmtString(drBiet["r_biet_mwstsum"].ToString(), 2);
                                            }
                                        }
                                        else
                                        {
                                            // These two are written without a DBNull check; a null
                                            // column reaches Fkt_FmtString as an empty string.
                                            clTotals.VAT = CGlobal.Fkt_FmtString(hL_LvsRow["r_lvs_mwst"].ToString(), 2);
                                            clTotals.DiscountPcnt = CGlobal.Fkt_FmtString(hL_LvsRow["r_lvs_sonstp"].ToString(), 2);

                                            if (hL_PrjanRows.Length != 0)
                                            {
                                                DataRow hL_PrjanRow = hL_PrjanRows[0];
                                                if (hL_PrjanRow["r_prjan_nettoangeb"] != DBNull.Value)
                                                    clTotals.Total = CGlobal.Fkt_FmtString(hL_PrjanRow["r_prjan_nettoangeb"].ToString(), 2);
                                                if (hL_PrjanRow["r_prjan_pauschal"] != DBNull.Value)
                                                    clTotals.TotalLSUM = CGlobal.Fkt_FmtString(hL_PrjanRow["r_prjan_pauschal"].ToString(), 2);
                                                if (hL_PrjanRow["r_prjan_nachlass"] != DBNull.Value)
                                                    clTotals.DiscountAmt = CGlobal.Fkt_FmtString(hL_PrjanRow["r_prjan_nachlass"].ToString(), 2);
                                                if (hL_PrjanRow["r_prjan_mwstsum"] != DBNull.Value)
                                                    clTotals.VATAmount = CGlobal.Fkt_FmtString(hL_PrjanRow["r_prjan_mwstsum"].ToString(), 2);
                                                if (hL_PrjanRow["r_prjan_netto"] != DBNull.Value)
                                                    clTotals.TotalNet = CGlobal.Fkt_FmtString(hL_PrjanRow["r_prjan_netto"].ToString(), 2);
                                                if (hL_PrjanRow["r_prjan_brutto"] != DBNull.Value)
                                                    clTotals.TotalGross = CGlobal.Fkt_FmtString(hL_PrjanRow["r_prjan_brutto"].ToString(), 2);
                                            }                                            

                                        }

                                        // InsertTit, which adds to dG_SumTotal, runs only after
                                        // InsertLvs, so this logs the value from before the titles
                                        // are written.
                                        clLog.Write("InsertLvs", string.Format("Summe Total = {0}", dG_SumTotal));
                                    }

                                    // The mask is normalised by Fkt_CheckLvsOrdnung before the
                                    // breakdown and title patterns are built from it.
                                    sG_LvsOrdnung = hL_LvsRow["C_LVS_ORDNUNG"].ToString();

                                    sG_LvsOrdnung = CGlobal.Fkt_CheckLvsOrdnung(sG_LvsOrdnung);
                                    
                                    // The breakdown levels go into the BoQInfo here; the X31 path
                                    // passes its BoQ instead.
                                    bL_RetVal = FktCreateBoQbkdn(clBoqInfo, G_Object.ClassID_BoQInfo, hL_LvsRow);
                                }
                                else
                                {
                                    bL_RetVal = false;
                                    Error = "InsertLvs: clBoQInfo konnte nicht erzeugt werden";
                                }

                                // Collects the distinct c_app_lokalnr values in the order first
                                // seen; for example "A", "B", "A" gives A, B.
                                ArrayList clList = new ArrayList();
                                foreach (DataRow drApp in clGaeb.AppTable.Select("", ""))
                                {
                                    if (clList.Count == 0 || !clList.Contains(drApp["c_app_lokalnr"].ToString()))
                                    {
                                        clList.Add(drApp["c_app_lokalnr"].ToString());
                                    }
                                }

                                // Each value gets a catalog IK1, IK2 and so on, of the fixed
                                // cost-group type, named after the value; with A, B this gives A →
                                // IK1 and B → IK2. The same triple is kept in tgCtlgGroup for
                                // InsertLpo.
                                int nL_Ctlg = 1;
                                foreach (string Id in clList)
                                {
                                    GX_Ctlg clCtlg = clBoqInfo.create_Ctlg();
                                    if (clCtlg != null)
                                    {
                                        clCtlg.CtlgID = string.Format("IK{0}", nL_Ctlg++);
                                        clCtlg.CtlgType = "cost group DIN 276-81";
                                        clCtlg.CtlgName = Id;

                                        tgCtlgGroup.Add(new CtgCtlg(clCtlg.CtlgID, clCtlg.CtlgType, clCtlg.CtlgName));
                                    }
                                }

                                // From here on InsertLpo and InsertPsp add each item total to
                                // dG_Total.
                                dG_Total = 0;

                                // Root body of the BoQ; Init passes it to InsertTit.
                                clG_FirstBoQBody = clBoQ.create_BoQBody();
                                if (clG_FirstBoQBody != null)
                                {
                                    if (nL_Len > 0)
                                    {
                                        // This is the other branch of the preface rule above. With
                                        // merge-field rows, the preface becomes a remark whose
                                        // merge fields are turned into bookmarks.
                                        if (Fkt_TextenthältMergefield("0", "0"))
                                        {
                                            GX_Remark clRemark = clG_FirstBoQBody.create_Remark();
                                            if (clRemark != null)
                                            {
                                                // The remark takes its ID from the shared counter,
                                                // before any title or item.
                                                clRemark.att_ID = "ID" + nG_Index++;

                                                GX_Description clDescription = clRemark.create_Description();
                                                if (clDescription != null)
                                                {
                                                    string sL_Langtext = ConvertObjectToString(hL_LvsRow["l_lvs_vorwort"]);

                                                    // The second argument, the outline text, is empty,
                                                    // so the remark carries only the complete RTF.
                                                    clDescription.gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark("0", "0", sL_Langtext), "");
                                                }
                                            }
                                            else
                                            {
                                                bL_RetVal = false;
                                                Error = "InsertLvs: clText konnte nicht erzeugt werden";
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                bL_RetVal = false;
                                Error = "InsertLvs: clBoQ konnte nicht erzeugt werden";
                            }
                        }
                    }
                    else
                    {
                        Error = "InsertLvs: clAward konnte nicht erzeugt werden";
                        bL_RetVal = false;
                    }
                }
                else
                {
                    bL_RetVal = false;
                    Error = "InsertLvs: Es wurde kein LV Datensatz gefunden";
                }
            }
            catch (Exception e)
            {
                clLog.WriteException("InsertLvs", e, string.Format("Exception {0} {1}",e.Message,e.StackTrace));
                bL_RetVal = false;
                Error = "InsertLvs" + e.Message;
            }
            return bL_RetVal;
        }

        /// <summary>
        /// Writes one breakdown entry per level of sG_LvsOrdnung into a BoQInfo or, on the X31
        /// path, a BoQQD, chosen by nP_ObjectID. Along the way it fills sG_BereichMuster for
        /// InsertTit. Level labels come from C_EBENEBEZ1 to C_EBENEBEZ5 of the given row; later
        /// levels have none. Tokens starting with "P" are item levels, tokens starting with "L" are
        /// lots, and all others are BoQ levels.
        /// </summary>
        private bool FktCreateBoQbkdn(G_Object clObject, int nP_ObjectID, DataRow hL_Row)
        {
            bool bL_RetVal = true;
            nG_Ebene = 0;
            int nL_LossCount = 0;
            string sLevelBez = "";
            string sAlignment = "left";

            GX_BoQInfo clBoQInfo = null;
            GX_BoQQD clBoQQD = null;

            if (nP_ObjectID == G_Object.ClassID_BoQInfo)
                clBoQInfo = (GX_BoQInfo)clObject;
            else
                clBoQQD = (GX_BoQQD)clObject;

             foreach (string s_Level in sG_LvsOrdnung.Split('.'))
             { 
                // Level 0 gets n dots; later levels get an escaped dot plus n dots, where n is the
                // token length. Example: mask "11.22.PPPPI" gives "..", "\..." and "\......".
                // Under title "01", InsertTit's level-1 pattern is then "^01\...$", which matches
                // "01.02".
                sG_BereichMuster[nG_Ebene] = ((nG_Ebene == 0) ? "" : "\\.") + STR_PLATZHALTER_EINZEICHEN.Substring(0,s_Level.Length);
                sG_Bereich = sG_BereichMuster[nG_Ebene];
                nG_Ebene++;

                
                // nG_Ebene has already been incremented, so the first level reads C_EBENEBEZ1.
                // Only five label columns are read.
                if (nG_Ebene <= 5)
                    sLevelBez = hL_Row["C_EBENEBEZ" + nG_Ebene.ToString()].ToString();
                else
                    sLevelBez = "";

                GX_BoQBkdn clBoQBkdn = clBoQInfo != null ? clBoQInfo.create_BoQBkdn() : clBoQQD.create_BoQBkdn();
                if (clBoQBkdn != null)
                {
                    // For an item level the length excludes the "I" characters. A token ending in
                    // "I" also adds an Index entry of length 1 after the item entry; for example,
                    // "PPPPI" gives Item with length 4 plus Index with length 1. Without a stored
                    // label the item level is labelled "Position".
                    if (s_Level.StartsWith("P"))
                    {
                        string s = s_Level.Replace("I", "");
                        clBoQBkdn.Type = "Item";
                        clBoQBkdn.LblBoQBkdn = sLevelBez == "" ? "Position" : CGlobal.Fkt_CutString(sLevelBez, 40);
                        clBoQBkdn.Length = (uint)(s.Length);
                        clBoQBkdn.Num = "No";
                        clBoQBkdn.Alignment = sAlignment;

                        if (s_Level.EndsWith("I"))
                        {
                            GX_BoQBkdn clBoQBkdn_ = clBoQInfo != null ? clBoQInfo.create_BoQBkdn() : clBoQQD.create_BoQBkdn();
                            if (clBoQBkdn != null)
                            { 
                                clBoQBkdn_.Type = "Index";
                                clBoQBkdn_.LblBoQBkdn = "Index";
                                clBoQBkdn_.Length = (uint)1;
                                clBoQBkdn_.Num = "No";
                                clBoQBkdn_.Alignment = sAlignment;
                            }
                        }

                    }
                    else if (s_Level.StartsWith("L"))
                    {
                        clBoQBkdn.Type = "Lot";
                        clBoQBkdn.LblBoQBkdn = CGlobal.Fkt_CutString(sLevelBez, 40);
                        clBoQBkdn.Length = (uint)(s_Level.Length);
                        clBoQBkdn.Num = "No";
                        clBoQBkdn.Alignment = sAlignment;

                        // Lot levels are counted for the check after the loop.
                        nL_LossCount++;
                    }
                    else
                    {
                        clBoQBkdn.Type = "BoQLevel";
                        clBoQBkdn.LblBoQBkdn = CGlobal.Fkt_CutString(sLevelBez, 40);
                        clBoQBkdn.Length = (uint)(s_Level.Length);
                        clBoQBkdn.Num = "No";
                        clBoQBkdn.Alignment = sAlignment;
                    } 
                }
                else
                {
                    // A missing breakdown node stops the loop; later levels get neither an entry
                    // nor a pattern.
                    bL_RetVal = false;
                    Error = "InsertLvs: clBoQBkdn konnte nicht erzeugt werden";
                    break;
                }
             }


            // More than one lot level fails, but only after all levels have been written.
            if (nL_LossCount > 1)
            {
                bL_RetVal = false;
                Error = "InsertLvs: Es darf maxminal nur eine Los-Ebene geben";
            }
            
            return bL_RetVal;
        }
        //--------------------------------------------------------------------------------

        private int Fkt_AdrCount()
        { 
            // Number of AdrTable rows; InsertLvs writes the owner only when this is above zero.
            DataRow[] hL_Rows = clGaeb.AdrTable.Select("", "");
            return hL_Rows.Length;
        }

        /// <summary>
        /// Fkt_Adr (X81/X83 - Eigentümer
        /// </summary>
        /// <param name="clAdress"></param>
        private void Fkt_Adr(GX_Address clAdress)
        { 
            // Copies the first AdrTable row into the owner address, cutting every field to its
            // length. Unlike the X31 variant, it copies null columns too, which arrive as empty
            // strings, and it also sets Contact and Fax. Failures are logged and stored in Error;
            // the caller gets no result.
            try
            {
                DataRow[] hL_Rows = clGaeb.AdrTable.Select("","");
                if (hL_Rows.Length != 0)
                {
                    DataRow hL_Row = hL_Rows[0];

                    if (frmWait != null) frmWait.SetStatus = String.Format("Adresse {0}", hL_Row["c_adr_name1"].ToString());

                    clAdress.Name1 = CGlobal.Fkt_CutString(hL_Row["c_adr_name1"].ToString(), 40);
                    clAdress.Name2 = CGlobal.Fkt_CutString(hL_Row["c_adr_name2"].ToString(), 40);
                    clAdress.Street = CGlobal.Fkt_CutString(hL_Row["c_adr_strasse"].ToString(), 40);
                    clAdress.PCode = CGlobal.Fkt_CutString(hL_Row["c_adr_plz"].ToString(), 20);
                    clAdress.City = CGlobal.Fkt_CutString(hL_Row["c_adr_ort"].ToString(), 40);
                    clAdress.Contact = CGlobal.Fkt_CutString(hL_Row["ansprechpartner"].ToString(), 40);

                    clAdress.Phone = CGlobal.Fkt_CutString(hL_Row["c_adr_tel1"].ToString(), 20);
                    clAdress.Fax = CGlobal.Fkt_CutString(hL_Row["c_adr_fax"].ToString(), 20);
                    clAdress.Email = CGlobal.Fkt_CutString(hL_Row["c_adr_btx"].ToString(), 256);

                    clAdress.VATID = CGlobal.Fkt_CutString(hL_Row["c_adr_steuerid"].ToString(), 80);
                }                
            }
            catch (Exception e)
            {
                clLog.WriteException("Fkt_Adr", e, string.Format("Exception {0} {1}", e.Message, e.StackTrace));
                Error = "Fkt_Adr" + e.Message;
            }
        }

        private int Fkt_BietCount()
        {
            // Row count of BietTable. InsertLvs uses it to decide on the CTR node and to choose
            // between bidder totals and project totals.
            DataRow[] hL_Rows = clGaeb.BietTable.Select("", "");
            return hL_Rows.Length;
        }

        private DataRow Fkt_GetBietRow()
        {
            // First BietTable row, or null when the table is empty.
            DataRow hL_Row = null;
            DataRow[] hL_Rows = clGaeb.BietTable.Select("", "");
            if (hL_Rows.Length != 0)
                hL_Row = hL_Rows[0];
            return hL_Row;
        }

        /// <summary>
        /// Fkt_Biet (Bieter der Leistung - Auftragnehmer!)
        /// </summary>
        /// <param name="clAdress"></param>
        private bool Fkt_Biet(GX_Address clAdress)
        {
            // Copies the first bidder row into the contractor address, using the same columns and
            // lengths as Fkt_Adr. Returns false when there is no row or when copying throws.
            bool bL_RetVal = false;
            
            try
            {
                DataRow hL_Row = Fkt_GetBietRow();
                if (hL_Row != null)
                {
                    clAdress.Name1 = CGlobal.Fkt_CutString(hL_Row["c_adr_name1"].ToString(), 40);
                    clAdress.Name2 = CGlobal.Fkt_CutString(hL_Row["c_adr_name2"].ToString(), 40);
                    clAdress.Street = CGlobal.Fkt_CutString(hL_Row["c_adr_strasse"].ToString(), 40);
                    clAdress.PCode = CGlobal.Fkt_CutString(hL_Row["c_adr_plz"].ToString(), 20);
                    clAdress.City = CGlobal.Fkt_CutString(hL_Row["c_adr_ort"].ToString(), 40);
                    clAdress.Contact = CGlobal.Fkt_CutString(hL_Row["ansprechpartner"].ToString(), 40);

                    clAdress.Phone = CGlobal.Fkt_CutString(hL_Row["c_adr_tel1"].ToString(), 20);
                    clAdress.Fax = CGlobal.Fkt_CutString(hL_Row["c_adr_fax"].ToString(), 20);
                    clAdress.Email = CGlobal.Fkt_CutString(hL_Row["c_adr_btx"].ToString(), 256);

                    clAdress.VATID = CGlobal.Fkt_CutString(hL_Row["c_adr_steuerid"].ToString(), 80);
                    bL_RetVal = true;
                }                
            }
            catch (System.Exception e)
            {
                clLog.WriteException("Fkt_Biet", e, string.Format("Exception {0} {1}", e.Message, e.StackTrace));
                bL_RetVal = false;
                Error = "Fkt_Biet" + e.Message;
            }
            return bL_RetVal;
        }

        /// <summary>
        /// InsertTit ist eine rekursive Funktion
        /// </summary>
        private bool InsertTit(string sP_Titel, GX_BoQBody clP_Body, int nP_Ebene)
        {
            // Recursive title writer. At each level it scans every title row and takes those whose
            // ordnung is the parent ordnung plus one mask level of the matching width. For each it
            // writes a category with label, totals and preface. It then recurses into the titles
            // below or, for a title without children, writes the item list with InsertPsp or
            // InsertLpo. A failing subtree or item list makes this call return false.
            bool bL_RetVal = true;

            try
            {
                Regex r;
                string sL_Filter = "";
                // The pattern is anchored at both ends and built from the parent ordnung plus this
                // level's fragment. Example: at level 0 the fragment ".." matches "01" but not
                // "01.02".
                if (nP_Ebene == 0)
                    r = new System.Text.RegularExpressions.Regex("^" + sG_BereichMuster[nP_Ebene] + "$");
                else
                    r = new System.Text.RegularExpressions.Regex("^" + sP_Titel + sG_BereichMuster[nP_Ebene] + "$");


                clLog.Write("InsertTit", "Match = " + r.ToString());
                // Without title rows, all items go into one item list directly in the given body.
                // The empty prefix selects every LPO row.
                if (clGaeb.TitTable.Rows.Count > 0)
                {
                    // The empty filter selects all title rows and the regex does the filtering, so
                    // each call scans the whole table.
                    DataRow[] hL_Rows = clGaeb.TitTable.Select(sL_Filter, "c_tit_ordnung");
                    foreach (DataRow hL_Row in hL_Rows)
                    {
                        string ordnung = hL_Row["C_TIT_ORDNUNG"].ToString();
                        // The status shows every scanned title, including rows that do not match
                        // at this level.
                        if (frmWait != null) frmWait.SetStatus = string.Format("Titel {0}", ordnung);

                        if (r.IsMatch(ordnung))
                        {
                            clLog.Write("InsertTit", ordnung);

                            GX_BoQCtgy clBoQCtgy = clP_Body.create_BoQCtgy();
                            if (clBoQCtgy != null)
                            {
                                clBoQCtgy.att_ID = "ID" + nG_Index++;
                                // RNoPart drops the parent ordnung and its dot; for example,
                                // "01.02" under parent "01" becomes "02".
                                clBoQCtgy.att_RNoPart = sP_Titel != "" ? ordnung.Substring(sP_Titel.Length + 1) : ordnung;

                                GX_MLText hL_Text = clBoQCtgy.create_LblTx();
                                if (hL_Text != null)
                                {
                                    hL_Text.gText = hL_Row["C_TIT_BEZEICH"].ToString();
                                }

                                GX_BoQBody clBody = clBoQCtgy.create_BoQBody();
                                if (clBody != null)
                                {
                                    // Title totals come from r_tit_sonst and r_tit_sonstp. The
                                    // running item total is moved into dG_SumTotal here, before
                                    // this title's own items are written, so it holds the items
                                    // written since the previous title total.
                                    GX_Totals clTotals = clBoQCtgy.create_Totals();
                                    if (clTotals != null)
                                    {
                                        clTotals.Total = CGlobal.Fkt_FmtString(hL_Row["r_tit_sonst"].ToString(), 2);
                                        dG_SumTotal += dG_Total;
                                        dG_Total = 0;

                                        clTotals.DiscountPcnt = CGlobal.Fkt_FmtString(hL_Row["r_tit_sonstp"].ToString(), 2);
                                    }

                                    // The preface remark, if any, is created before the child
                                    // titles or the item list, so it comes first in the body.
                                    TitelVorwort(hL_Row, clBody);

                                    // Child titles are found by the ordnung plus a dot. A title
                                    // with no children is a leaf and receives the items.
                                    DataRow[] hL_Rows2 = clGaeb.TitTable.Select(string.Format("c_tit_ordnung like '{0}.%'", hL_Row["c_tit_ordnung"].ToString()), "c_tit_ordnung");

                                    if (hL_Rows2.Length == 0)
                                    {
                                        GX_Itemlist clItemlist = clBody.create_Itemlist();
                                        // CGlobal.PspLpo "pe_psp" selects PSP rows as items; any
                                        // other value uses LPO rows.
                                        if(CGlobal.PspLpo=="pe_psp")
                                        {
                                            if (!InsertPsp(hL_Row["C_TIT_ORDNUNG"].ToString(), clItemlist))
                                                bL_RetVal = false;
                                        }
                                        else if (!InsertLpo(hL_Row["C_TIT_ORDNUNG"].ToString(), clItemlist))
                                            bL_RetVal = false;
                                    }
                                    else
                                    {
                                        // A failure in a subtree makes this level fail too; the
                                        // remaining titles are still written.
                                        if (!InsertTit(hL_Row["c_tit_ordnung"].ToString(), clBody, nP_Ebene + 1))
                                            bL_RetVal = false;
                                    }
                                }


                            }
                        }
                    }
                }
                else
                {
                    // Without titles only InsertLpo is used, whatever PspLpo holds.
                    GX_Itemlist clItemlist = clP_Body.create_Itemlist();
                    bL_RetVal = InsertLpo("", clItemlist);
                }
            }
            catch (Exception e)
            {
                clLog.WriteException("InsertTit", e, string.Format("Exception {0} {1}", e.Message, e.StackTrace));
                bL_RetVal = false;    
                Error = "InsertTit" + e.Message;
            }
            clLog.Write("InsertTit", "Ende mit " + bL_RetVal.ToString());
            return bL_RetVal;
        }
        //--------------------------------------------------------------------------------
        // Insert Titel-Vorwort
        //--------------------------------------------------------------------------------
        private void TitelVorwort(DataRow hL_Row, GX_BoQBody clBoQBody)
        {
            // Adds a title's preface as a remark in its body. This happens only when sKLText is
            // exactly "L", i_tit_vorlen is positive and, if bRtfk is set, the RTF has visible
            // text. If the toolbox yields an empty complete text, the source and the resulting RTF
            // are written to a file in the protocol directory and the remark is removed again.
            // Errors are only logged.
            try
            {
                int nL_Len = 0;
                if (COptionen.stcG_Optionen.sKLText == "L")
                {
                    int.TryParse(hL_Row["i_tit_vorlen"].ToString(), out nL_Len);
                    if (nL_Len > 0 && (!COptionen.stcG_Optionen.bRtfk || CheckRtfTextLength(hL_Row["l_tit_tvor"].ToString()) > 0))
                    {
                        GX_Remark clRemark = clBoQBody.create_Remark();
                        if (clRemark != null)
                        {
                            // The ID is taken from the shared counter even if the remark is
                            // removed below, so the ID sequence then has a gap.
                            clRemark.att_ID = "ID" + nG_Index++;

                            GX_Description clDescription = clRemark.create_Description();
                            if (clDescription != null)
                            {
                                if (COptionen.IsRtfDocument)
                                {
                                    // Merge fields are looked up for this title with item number
                                    // 0.
                                    clDescription.gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark(hL_Row["tit_nummer"].ToString(), "0", ConvertObjectToString(hL_Row["l_tit_tvor"])), "");
                                }
                                else
                                    clDescription.gTextCompleteAndOutlineText(GetPlainText(ConvertObjectToString(hL_Row["l_tit_tvor"])), "");
                            }

                            if (string.IsNullOrEmpty(clDescription.gTextCompleteText()))
                            {
                                // The file name carries the remark ID, for example
                                // RTF-Problem_ID17.txt, so each removed remark gets its own file.
                                string Filename = string.Format("{0}\\RTF-Problem_{1}.txt", COptionen.stcG_Optionen.sProtdir, clRemark.att_ID);
                                WriteAllText(Filename,
                                    string.Format("### RTF Test in teamBAU ###{0}{1}{0}{0}### Toolbox macht daraus einen Leeren RTF Text###{0}{2}", Environment.NewLine, ConvertObjectToString(hL_Row["l_tit_tvor"]), clDescription.gRtfCompleteText()));

                                // Both the description and the remark are removed, so the body
                                // looks as if no preface existed.
                                clDescription.gRemove();
                                clRemark.gRemove();

                                clLog.WriteAlways("TitelVorwort", "Delete Description");
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                clLog.WriteException("TitelVorwort", e, string.Format("Exception {0} {1}", e.Message, e.StackTrace));
            }
        }

        private int CheckRtfTextLength(string sP_Text)
        {
            // Visible length of a text. For RTF it is the text length reported by CRtfMerge;
            // otherwise it is the string length. Exceptions are logged and give 0, which
            // TitelVorwort treats as no text.
            int sL_RetVal = 0;
            try
            {
                if (sP_Text.StartsWith(@"{\rtf1"))
                {
                    // The merge singleton is cleared before and after use, so content from other
                    // calls is neither counted nor left behind.
                    CRtfMerge.getInstance().Clear();
                    sL_RetVal = CRtfMerge.getInstance().GetTextLen(sP_Text);
                    CRtfMerge.getInstance().Clear(); 
                }
                else
                {
                    sL_RetVal = sP_Text.Length;
                }
            }
            catch (Exception e)
            {
                clLog.WriteException("CheckRtfTextLength", e, string.Format("Exception {0} {1}\n{2}", e.Message, e.StackTrace,sP_Text));
            }           
            return sL_RetVal;
        }

        //--------------------------------------------------------------------------------
        // Insert Lpo
        //--------------------------------------------------------------------------------
        private bool InsertLpo(string sP_TitOrdnung, GX_Itemlist clP_Itemlist)
        {
            // Writes the LPO rows under a title ordnung into the item list, sorted by ordnung and
            // then sub-position. Rows whose style c_lpo_art contains "U" become sub-descriptions
            // of the last item written before them. All other rows become items with cost
            // components, number, prices, flags, texts, quantity and quantity splits. An exception
            // ends the whole list with false.
            bool sL_RetVal = true;
            GX_Item clItem = null;              

            try
            {
                if (clGaeb.LpoTable.Rows.Count > 0)
                {
                    // A prefix select with an empty ordnung takes every LPO row; that is the case
                    // when there are no titles.
                    DataRow[] hL_Rows = clGaeb.LpoTable.Select(string.Format("c_lpo_ordnung like '{0}%'", sP_TitOrdnung), "c_lpo_ordnung, i_lpo_uposlfd");
                    foreach (DataRow hL_Row in hL_Rows)
                    {                        
                        if (frmWait != null) frmWait.SetStatus = String.Format("Lpo {0} {1}", hL_Row["C_LPO_ORDNUNG"].ToString(), hL_Row["C_LPO_KTEXT01"].ToString());

                        GX_Item clItem_ = null;
                        GX_SubDescr clSubDescr = null;

                        string sL_Style = hL_Row["c_lpo_art"].ToString();

                        // clItem is the last item created, so a "U" row attaches to the item that
                        // precedes it in sort order.
                        if (sL_Style.Contains("U"))
                            clSubDescr = clItem.create_SubDescr();
                        else
                            clItem_= clP_Itemlist.create_Item();
                        
                        if (clItem_ != null || clSubDescr != null)
                        {                            
                            clLog.Write("InsertLpo", hL_Row["C_LPO_ORDNUNG"].ToString());

                            //***** Leistungszeit **************************************
                            if (clItem_ != null)
                            {
                                // TimeQu comes from r_lpo_vstd.
                                clItem_.TimeQu = CGlobal.Fkt_FmtString(hL_Row["r_lpo_vstd"].ToString(), 2);

                                int nL_Kst = COptionen.stcG_Optionen.listKstArt.Count;
                                if (nL_Kst > 0)
                                {
                                    int i = 1;
                                    foreach (string sT_Id in COptionen.stcG_Optionen.listKstArt)
                                    {
                                        MeldadorKst clKst = CGlobal.FindKst(sT_Id);
                                        if (clKst != null)
                                        {
                                            // The n-th known cost kind fills UPComp n from its own
                                            // LPO column, and kinds beyond the sixth are skipped.
                                            // This matches the slot order in which InsertLvs wrote
                                            // the labels.
                                            switch (i)
                                            {
                                                case 1: clItem_.UPComp1 = CGlobal.Fkt_FmtString(hL_Row[clKst.lpoColumn].ToString(), 2); break;
                                                case 2: clItem_.UPComp2 = CGlobal.Fkt_FmtString(hL_Row[clKst.lpoColumn].ToString(), 2); break;
                                                case 3: clItem_.UPComp3 = CGlobal.Fkt_FmtString(hL_Row[clKst.lpoColumn].ToString(), 2); break;
                                                case 4: clItem_.UPComp4 = CGlobal.Fkt_FmtString(hL_Row[clKst.lpoColumn].ToString(), 2); break;
                                                case 5: clItem_.UPComp5 = CGlobal.Fkt_FmtString(hL_Row[clKst.lpoColumn].ToString(), 2); break;
                                                case 6: clItem_.UPComp6 = CGlobal.Fkt_FmtString(hL_Row[clKst.lpoColumn].ToString(), 2); break;
                                            }
                                            i++;
                                        }
                                        else
                                        {
                                            // An unknown cost kind ends InsertLpo through its
                                            // catch, and the remaining rows are not written.
                                            throw new Exception(string.Format("Kostenart {0} ist unbekannt", sT_Id));
                                        }
                                    }
                                }
                            }


                            //***** RNo + RNoIndex + ID ****************************
                            string sL_Item = hL_Row["c_lpo_ordnung"].ToString();

                            if (clItem_ != null)
                            {
                                // Example with mask "11.22.PPPPI" (11 characters): "01.02.0010.A"
                                // is longer, so RNoPart is "0010" and RNoIndex is "A".
                                // "01.02.0010" is not longer, so RNoPart is "0010". Without "I" in
                                // the mask, the last token is always the number.
                                string[] sL_ItemArray = sL_Item.Split('.');
                                if (sL_ItemArray.Length != 0)
                                {
                                    if (sG_LvsOrdnung.Contains("I"))    // index handling, i.e. GAEB spec requires "Lose der Kopfebene(n): Festlegung der Indexposition I"
                                    {
                                        if (sL_Item.Length > sG_LvsOrdnung.Length) // with index in level id
                                        {
                                            if (sL_ItemArray.Length >= 2)
                                            {
                                                clLog.Write("InsertLpo", string.Format("Token {0} sL_NoIndexPart {1}", sL_ItemArray[sL_ItemArray.Length - 2], sL_ItemArray[sL_ItemArray.Length - 1]));
                                                clItem_.att_RNoPart = sL_ItemArray[sL_ItemArray.Length - 2];
                                                clItem_.att_RNoIndex = sL_ItemArray[sL_ItemArray.Length - 1];
                                            }
                                            else
                                                clLog.WriteAlways("InsertLpo", string.Format("ERROR: sL_LpoOrdnung {0} sG_LvsOrdnung {1} sL_LpoOrdnung.Length {2} sG_LvsOrdnung.Length {3}", sL_Item, sG_LvsOrdnung, sL_Item.Length, sG_LvsOrdnung.Length));
                                        }
                                        else  // without index in level id
                                        {
                                            clLog.Write("InsertLpo", string.Format("Token {0}", sL_ItemArray[sL_ItemArray.Length - 1]));
                                            clItem_.att_RNoPart = sL_ItemArray[sL_ItemArray.Length - 1];
                                        }
                                    }
                                    else
                                        clItem_.att_RNoPart = sL_ItemArray[sL_ItemArray.Length - 1];
                                }

                                // The ID is taken after the number. Sub-descriptions get no ID.
                                clItem_.att_ID = "ID" + nG_Index++;
                            }
                            
                            // Prices are written only when CGlobal.MitPreise allows it, the unit
                            // price with precision 3 and the total with 2. Each item total is
                            // added to dG_Total, which InsertTit later moves into dG_SumTotal.
                            if (CGlobal.MitPreise())
                            {
                                if (clItem_ != null)
                                {
                                    clItem_.UP = CGlobal.Fkt_FmtString(hL_Row["r_lpo_preis"].ToString(), 3);
                                    clItem_.IT = CGlobal.Fkt_FmtString(hL_Row["r_lpo_gpreis"].ToString(), 2);
                                    dG_Total += clItem_.IT;

                                    clItem_.UPFrom = CGlobal.Fkt_FmtString(hL_Row["r_lpo_minpreis"].ToString(), 2);
                                    clItem_.UPAvg = CGlobal.Fkt_FmtString(hL_Row["r_lpo_mitpreis"].ToString(), 2);
                                    clItem_.UPTo = CGlobal.Fkt_FmtString(hL_Row["r_lpo_maxpreis"].ToString(), 2);
                                }
                                else
                                {
                                    // The row is an LPO row in PSP mode too, so its price is
                                    // r_lpo_preis, as for the item above.
                                    clSubDescr.UP = CGlobal.Fkt_FmtString(hL_Row["r_lpo_preis"].ToString(), 3);
                                }
                            }

                            if (clItem_ != null)
                            {
                                // Style letters are tested independently: "H" sets SumDescr, "E"
                                // (or otherwise "B") sets Provis, and "A" and "G" set the
                                // alternative numbers.
                                if (sL_Style.Contains("H"))
                                   clItem_.SumDescr = "Yes";
                            
                            }
                            else
                            {
                                uint unL_Value = 0;
                                // An unparsable sub-position number gives SubDNo 0.
                                uint.TryParse(hL_Row["i_lpo_uposlfd"].ToString(), out unL_Value);
                                clSubDescr.SubDNo = unL_Value;
                            }

                            if (clItem_ != null)
                            {

                                if (sL_Style.Contains(("E")))
                                {
                                    clItem_.Provis = "WithoutTotal";
                                }
                                else if (sL_Style.Contains("B"))
                                {
                                    clItem_.Provis = "WithTotal";
                                }

                                uint unL_Value = 0;
                                uint.TryParse(hL_Row["i_lpo_altnr"].ToString(), out unL_Value);

                                // "A" takes the serial from i_lpo_altlfd and the group from
                                // i_lpo_altnr. "G" sets serial 0 with the same group. With both
                                // letters the "G" values remain, because they are set last.
                                // Unparsable numbers give 0.
                                if (sL_Style.Contains("A"))
                                {
                                    uint unL_Alt = 0;
                                    uint.TryParse(hL_Row["i_lpo_altlfd"].ToString(), out unL_Alt);
                                    clItem_.ALNSerNo = unL_Alt;
                                    clItem_.ALNGroupNo = unL_Value;
                                }

                                if (sL_Style.Contains("G"))
                                {
                                    clItem_.ALNSerNo = 0;
                                    clItem_.ALNGroupNo = unL_Value;
                                }
                            }

                            //****************************************************
                            if (!sL_Style.Contains("U"))
                                clItem = clItem_;

                            //***** Langtext ************************************
                            string sL_Outline = hL_Row["C_LPO_KTEXT01"].ToString();
                            sL_Outline += hL_Row["C_LPO_KTEXT02"].ToString() != "" ? "\n" + hL_Row["C_LPO_KTEXT02"].ToString() : "";
                            sL_Outline += hL_Row["C_LPO_KTEXT03"].ToString() != "" ? "\n" + hL_Row["C_LPO_KTEXT03"].ToString() : ""; 
                            sL_Outline += hL_Row["C_LPO_KTEXT04"].ToString() != "" ? "\n" + hL_Row["C_LPO_KTEXT04"].ToString() : "";
                            sL_Outline += hL_Row["C_LPO_KTEXT05"].ToString() != "" ? "\n" + hL_Row["C_LPO_KTEXT05"].ToString() : "";
                            sL_Outline += hL_Row["C_LPO_KTEXT06"].ToString() != "" ? "\n" + hL_Row["C_LPO_KTEXT06"].ToString() : "";
                            sL_Outline += hL_Row["C_LPO_KTEXT07"].ToString() != "" ? "\n" + hL_Row["C_LPO_KTEXT07"].ToString() : "";
                            sL_Outline += hL_Row["C_LPO_KTEXT08"].ToString() != "" ? "\n" + hL_Row["C_LPO_KTEXT08"].ToString() : "";
                            sL_Outline += hL_Row["C_LPO_KTEXT09"].ToString() != "" ? "\n" + hL_Row["C_LPO_KTEXT09"].ToString() : "";
                            sL_Outline += hL_Row["C_LPO_KTEXT10"].ToString() != "" ? "\n" + hL_Row["C_LPO_KTEXT10"].ToString() : "";

                            int nL_Len = 0;
                            // A long text is passed only when i_lpo_textlen is positive and
                            // sKLText is "L" in either case. Otherwise null is passed and only the
                            // outline is set.
                            int.TryParse(hL_Row["i_lpo_textlen"].ToString(), out nL_Len);
                            if (clItem_ != null)
                            {
                                var Descr = clItem_.create_Description();

                                // Marker "S" in C_LPO_LNGTXTKNZ takes the description from the XML
                                // in L_LPO_STLB instead of from the long text.
                                if (hL_Row["C_LPO_LNGTXTKNZ"].ToString() == "S")
                                {
                                    // stlb
                                    Fkt_StlbBearbeitung(clItem_, Descr, ConvertObjectToString(hL_Row["L_LPO_STLB"]));
                                }
                                else if (COptionen.IsRtfDocument)
                                {
                                     // Merge fields are resolved with this row's TIT_NUMMER and
                                     // LPO_NUMMER.
                                     Descr.gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark(hL_Row["TIT_NUMMER"].ToString(), hL_Row["LPO_NUMMER"].ToString(), nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? ConvertObjectToString(hL_Row["L_LPO_LANGTEXT"]) : null), sL_Outline);                                 
                                }
                                else
                                {
                                    clItem_.Description().gTextCompleteAndOutlineText(nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? GetPlainText(ConvertObjectToString(hL_Row["L_LPO_LANGTEXT"])) : null, sL_Outline);
                                }

                                clItem_.QU = hL_Row["C_LPO_EINHEIT"].ToString();
                                clItem_.Qty = CGlobal.Fkt_FmtString(hL_Row["R_LPO_BLANKMENGE"].ToString(), 3);
                            }
                            else
                            {
                                var Desc = clSubDescr.create_Description();
                                if (COptionen.IsRtfDocument)
                                {
                                    Desc.gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark(hL_Row["TIT_NUMMER"].ToString(), hL_Row["LPO_NUMMER"].ToString(), nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? ConvertObjectToString(hL_Row["L_LPO_LANGTEXT"]) : null), sL_Outline);
                                }
                                else
                                    Desc.gTextCompleteAndOutlineText(nL_Len>0 ? GetPlainText(ConvertObjectToString(hL_Row["L_LPO_LANGTEXT"])) : "", sL_Outline);

                                clSubDescr.Qty = CGlobal.Fkt_FmtString(hL_Row["R_LPO_BLANKMENGE"].ToString(), 3);
                                // The sub-description's unit is cut to 4 characters; the item's
                                // unit above is not cut.
                                clSubDescr.QU = CGlobal.Fkt_CutString(hL_Row["C_LPO_EINHEIT"].ToString(), 4);
                            }

                            //****************************************************
                            if (clItem_ != null)
                            {
                                // Quantity splits are written only when InsertLvs created
                                // catalogs. Each AppTable row with this lpo_nummer becomes one
                                // split. The split holds r_app_qty (0 if unparsable), code "0", a
                                // LOKALIT object with c_app_lokalit as XML, and the ID of the
                                // catalog named by its c_app_lokalnr. Every lokalnr got a catalog
                                // in InsertLvs.
                                if (tgCtlgGroup.Count > 0)
                                {
                                    DataRow[] drGroupRows = clGaeb.AppTable.Select("lpo_nummer = " + hL_Row["lpo_nummer"], "");
                                    foreach (DataRow drGroupRow in drGroupRows)
                                    {
                                        GX_QtySplit clQtySplit = clItem_.create_QtySplit();
                                        if (clQtySplit != null)
                                        {
                                            double d = 0;
                                            double.TryParse(drGroupRow["r_app_qty"].ToString(), out d);
                                            clQtySplit.Qty = d;
                                            GX_CtlgAssign clCtlgAssign = clQtySplit.create_CtlgAssign();

                                            clCtlgAssign.CtlgCode = "0";
                                            G_Object clObject = clCtlgAssign.create_Object("GAEB90", "LOKALIT");
                                            clObject.gXml(drGroupRow["c_app_lokalit"].ToString());

                                            foreach (CtgCtlg obj in tgCtlgGroup)
                                            {
                                                if (obj.CtlgName == drGroupRow["c_app_lokalnr"].ToString())
                                                {
                                                    clCtlgAssign.CtlgID = obj.CtlgID;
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
                            // A row without a created node is reported, but the remaining rows are
                            // still processed.
                            Error = "InsertLpo: Es wurde kein LPO Datensatz gefunden";
                            sL_RetVal = false;
                        }
                    }
                }
            }            
            catch (Exception e)
            {
                clLog.WriteException("InsertLpo", e, string.Format("Exception {0} {1}", e.Message, e.StackTrace));
                sL_RetVal = false;
                Error = "InsertLpo" + e.Message;
            }
            return sL_RetVal;
        }

        /// <summary>
        /// Copies the first item description from a separate GAEB XML string into the given
        /// description. The string is read into a second toolbox instance and walked through Award,
        /// BoQ, BoQBody, Itemlist, first Item and Description. If any step is missing, the target
        /// is left unchanged. Errors are logged. The return value is always an empty string.
        /// </summary>
        private string Fkt_StlbBearbeitung(GX_Item clItem, GX_Description clDescription, string sP_StlbXml)
        {
            string returnString = "";

            string sL_XmlHeader = @"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""no"" ?>";
            // Text that starts with "<?" is taken to carry its own XML declaration; all other text
            // gets the UTF-8 declaration prepended.
            if (sP_StlbXml.StartsWith("<?")) 
                sL_XmlHeader = "";

            string sL_StlbXml = sL_XmlHeader + sP_StlbXml;

            try
            {
                GX_GAEB clStlbGaeb = new GX_GAEB();
                if (clStlbGaeb != null)
                {
                    clStlbGaeb.gSetSerialNumber("GAEBTOOLBOX-SERIAL-PLACEHOLDER");
                    clStlbGaeb.gReadFromString(sL_StlbXml);
                    if (!clStlbGaeb.gIsEmpty())
                    {
                        GX_Award clAward = clStlbGaeb.Award();
                        if (clAward != null)
                        {
                            GX_BoQ clStlbBoQ = clAward.BoQ();
                            if (clStlbBoQ != null)
                            {
                                GX_BoQBody clStlbBody = clStlbBoQ.BoQBody();
                                if (clStlbBody != null)
                                {
                                    GX_Itemlist clStlbItemlist = clStlbBody.Itemlist();
                                    if (clStlbItemlist != null)
                                    {
                                        GX_Item clStlbItem = clStlbItemlist.Item();
                                        if (clStlbItem != null)
                                        {
                                            GX_Description clStlbDescription = clStlbItem.Description();
                                            if (clStlbDescription != null)
                                            {
                                                // The XML of the source description is copied as a
                                                // whole.
                                                clDescription.gXml(clStlbDescription.gXml());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exc)
            {
                clLog.WriteException("Fkt_StlbBearbeitung", exc, exc.StackTrace);
            }
            return returnString;
        }


        private bool Fkt_ExistsCtlg(string sP_Id)
        {
            // Tells whether clG_BoQInfo already holds a catalog with the given CtlgID by scanning
            // its child nodes. If clG_BoQInfo has not been set by InsertLvs, the access throws,
            // which is logged and gives false.
            bool bRetVal = false;
            try
            {
                List<G_Object> nodesList = clG_BoQInfo.Nodes;
                if (nodesList != null)
                {
                    foreach (G_Object t in nodesList)
                    {
                        if (t is GX_Ctlg)
                        {
                            GX_Ctlg ctlg = t as GX_Ctlg;
                            if (ctlg != null)
                                if (ctlg.CtlgID == sP_Id)
                                {
                                    bRetVal = true;
                                    break;
                                }
                        }                            
                    }
                }
            }
            catch (Exception exc)
            {
                clLog.WriteException("Fkt_ExistsCtlg", exc, exc.StackTrace);
            }
            return bRetVal;
        }


        private string Fkt_MergefieldToBookmark(string sP_TitNummer, string sP_LpoNummer, string sP_Langtext)
        {
            // Returns the long text with its merge fields handled for one title/item pair. Null or
            // empty text is returned as it is. When TextergTable has rows, each row for the pair
            // replaces its merge field with a bookmark, in table order. When the table is empty,
            // all fields are removed. On an error the text is returned as far as it was converted.
            string sL_RetVal = sP_Langtext;
            bool Bildergalerie = false;
            bool Tabellengalerie = false;

            try
            {
                if (!string.IsNullOrEmpty(sP_Langtext))
                {
                
                if (clGaeb.TextergTable.Rows.Count > 0)
                {
                    // The numbers are inserted unquoted, so they must be numeric. InsertLvs passes
                    // "0" for both, and TitelVorwort passes "0" for the item. If no row matches,
                    // the text stays unchanged.
                    DataRow[] TextergTableRows = clGaeb.TextergTable.Select(string.Format("tit_nummer = {0} and lpo_nummer = {1}", sP_TitNummer, sP_LpoNummer));
                    foreach (DataRow drTextergtableRow in TextergTableRows)
                    {
                        Bildergalerie |= drTextergtableRow["c_texterg_id"] != DBNull.Value && drTextergtableRow["c_texterg_id"].ToString().StartsWith("TB", StringComparison.OrdinalIgnoreCase);
                        Tabellengalerie |= drTextergtableRow["c_texterg_id"] != DBNull.Value && drTextergtableRow["c_texterg_id"].ToString().StartsWith("TA", StringComparison.OrdinalIgnoreCase);

                        sL_RetVal = Fkt_ReplaceToBookmark(sL_RetVal, new CBookmark(
                            drTextergtableRow["c_texterg_id"].ToString(),
                            drTextergtableRow["c_texterg_caption"].ToString(),
                            drTextergtableRow["c_texterg_tail"].ToString(),
                            ConvertObjectToString(drTextergtableRow["l_texterg_body"])));
                    }
                }
                else
                    sL_RetVal = Fkt_GetRtfTextWithoutBookmarks(sP_Langtext);
                }
            }
            catch (Exception exc)
            {
                clLog.WriteException("Fkt_MergefieldToBookmark", exc, string.Format("LPONummer {0} TITNummer {1} Exception {2}", sP_LpoNummer, sP_TitNummer, exc.Message));
            }
        
            return sL_RetVal;
        }

        private bool Fkt_TextenthältMergefield(string sP_TitNummer, string sP_LpoNummer)
        {
            // True when TextergTable has a row for the given pair. An empty table, no matching row
            // or an error gives false.
            bool bL_RetVal = false;

            try
            {
                if (clGaeb.TextergTable.Rows.Count > 0)
                {
                    DataRow[] hL_TextergtableRows = clGaeb.TextergTable.Select(string.Format("tit_nummer = {0} and lpo_nummer = {1}", sP_TitNummer, sP_LpoNummer));
                    if (hL_TextergtableRows.Length != 0)
                        bL_RetVal = true;
                }

            }
            catch (Exception exc)
            {
                clLog.WriteException("Fkt_TextenthältMergefield", exc, string.Format("LPONummer {0} TITNummer {1} Exception {2}", sP_LpoNummer, sP_TitNummer, exc.Message));
            }

            return bL_RetVal;
        }

        private string Fkt_ReplaceToBookmark(string sP_RtfText, CBookmark clBookmark)
        {
            // Replaces the first RTF field group whose instruction starts with MERGEFIELD and the
            // bookmark's ID by the bookmark's tag. Only the first occurrence is replaced. On any
            // error the text comes back unchanged.
            string sL_RetVal = sP_RtfText;

            try
            {
                int nL_Pos = 0;
                string sL_Search = "{\\field{\\*\\fldinst{ MERGEFIELD ";
                sL_Search += clBookmark.Id;

                nL_Pos = sP_RtfText.IndexOf(sL_Search,0);
                if (nL_Pos > 0)
                {
                    int nL_IndCount = 3; // two with famous 'MERGEFIELD' PartOfField, one for the field's inner closing '}'
                    int endPos = nL_Pos + sL_Search.Length;

                    // Trace for "X{\field{\*\fldinst{ MERGEFIELD TB1 }}{\fldrslt R}}Y": after
                    // "TB1" the count is 3. The first "}" gives 2, the next "}" gives 1, the "{"
                    // of fldrslt gives 2, its "}" gives 1, and the last "}" gives 0. The scan
                    // stops on the field's closing brace, so the result is "X", then the tag, then
                    // "Y".
                    for(;endPos<sP_RtfText.Length;endPos++)
                    {
                        if (sP_RtfText[endPos] == '{')
                            nL_IndCount++;
                        else if (sP_RtfText[endPos] == '}')
                            nL_IndCount--;

                        if (nL_IndCount == 0)
                            break;
                    }
                    
                    // If the braces never balance, endPos reaches the text length, Substring gets
                    // an out-of-range start, and the catch returns the text unchanged.
                    sL_RetVal = sP_RtfText.Substring(0, nL_Pos) + clBookmark.WriteTag + sP_RtfText.Substring(endPos + 1, sP_RtfText.Length - endPos - 1);

                }

            }
            catch (Exception exc)
            {
                clLog.WriteException("Fkt_ReplaceToBookmark", exc, string.Format("Bookmark {0} Exception {1}", clBookmark.Id, exc.Message));
            }

            return sL_RetVal;
        }


        private string Fkt_GetRtfTextWithoutBookmarks(string sP_Text)
        {
            // Removes all fields from an RTF text by loading it into CRtfMerge through a temporary
            // file and reading it back as RTF. Plain text is added as a text file instead, without
            // removing fields. Errors return the input unchanged. The temporary file, which
            // GetTempFileName already creates, is deleted in every case.
            string retVal = "";
            string sL_Tmp = System.IO.Path.GetTempFileName();
            try
            {                
                CRtfMerge.getInstance().Clear();
                WriteAllText(sL_Tmp, sP_Text);

                if (sP_Text.StartsWith(@"{\rtf1"))
                {
                    CRtfMerge.getInstance().AddRtfFile(sL_Tmp);
                    CRtfMerge.getInstance().DeleteFields();                       
                }
                else
                    CRtfMerge.getInstance().AddTextFile(sL_Tmp);

                retVal = CRtfMerge.getInstance().ReadRtf();
            }
            catch (Exception exc)
            {
                clLog.WriteException("Fkt_GetRtfTextWithoutBookmarks", exc, string.Format("Exception {0}", exc.Message));
                retVal = sP_Text;               
            }
            finally
            {
                System.IO.File.Delete(sL_Tmp);
            }
            return retVal;
        }


        private string ConvertObjectToByteString(object objP_String)
        {
            // Decodes a byte array with Encoding.Default. For any other object the cast gives
            // null, GetString throws, the error is logged, and the object's ToString result is
            // returned. A null argument throws before the try is reached.
            string sL_RetVal = objP_String.ToString();
            try
            {
                byte[] bString = objP_String as byte[];
                
                var encoder = new System.Text.UTF8Encoding();
                sL_RetVal = Encoding.Default.GetString(bString);
            }
            catch (Exception exc)
            {
                clLog.WriteException("ConvertObjectToString", exc, string.Format("Exception {0} {1}", exc.Message, exc.StackTrace));
            }
            return sL_RetVal;
        }

        private string ConvertObjectToString(object objP_String)
        {
            // Turns a column value into a string. Byte arrays are decoded with Encoding.Default,
            // char arrays are joined, and everything else uses ToString, so DBNull gives an empty
            // string. A null argument throws before the try is reached.
            string sL_RetVal = objP_String.ToString();
            try
            {
                if (objP_String.GetType() == typeof(System.Byte[])) // ByteString
                {
                    byte[] bString = objP_String as byte[];
                    var encoder = new System.Text.UTF8Encoding();
                    sL_RetVal = Encoding.Default.GetString(bString);                    
                }
                else if (objP_String.GetType() == typeof(char[])) // TextString
                {
                    sL_RetVal = new string(objP_String as char[]);
                }
            }
            catch (Exception exc)
            {
                clLog.WriteException("ConvertObjectToString", exc, string.Format("Exception {0} {1}", exc.Message, exc.StackTrace));
            }
            return sL_RetVal;
        }

        private bool InsertPsp(string sP_TitOrdnung, GX_Itemlist clP_Itemlist)
        {
            // Writes PSP rows under a title ordnung as items or sub-descriptions, using the same
            // numbering rules as InsertLpo. Prices come from r_psp_epreis and r_psp_gespreis.
            // There is no TimeQu, no cost components, no price range, no "B" flag, no
            // sub-description text and no quantity split. Texts, unit and quantity come from the
            // LPO row with the same lpo_nummer. An empty PSP table fails with an error.
            bool sL_RetVal = true;
            GX_Item clItem = null;              

            try
            {
                if (clGaeb.PspTable.Rows.Count > 0)
                {
                    DataRow[] hL_Rows = clGaeb.PspTable.Select(string.Format("c_lpo_ordnung like '{0}%'", sP_TitOrdnung), "c_lpo_ordnung, i_lpo_uposlfd");
                    foreach (DataRow hL_Row in hL_Rows)
                    {
                        if (frmWait != null) frmWait.SetStatus = String.Format("Psp {0}", hL_Row["C_LPO_ORDNUNG"].ToString());

                        GX_Item clItem_ = null;
                        GX_SubDescr clSubDescr = null;

                        string sL_Style = hL_Row["c_lpo_art"].ToString();

                        // As in InsertLpo, a "U" row attaches to the last item written before it.
                        if (sL_Style.Contains("U"))
                            clSubDescr = clItem.create_SubDescr();
                        else
                            clItem_ = clP_Itemlist.create_Item();
                        
                        if (clItem_ != null || clSubDescr != null)
                        {                            
                            clLog.Write("InsertPsp", hL_Row["C_LPO_ORDNUNG"].ToString());

                            string sL_Item = hL_Row["c_lpo_ordnung"].ToString();

                            if (clItem_ != null)
                            {
                                // Number and index are split exactly as in InsertLpo.
                                string[] sL_ItemArray = sL_Item.Split('.');
                                if (sL_ItemArray.Length != 0)
                                {
                                    if (sG_LvsOrdnung.Contains("I"))    // index handling, i.e. GAEB spec requires "Lose der Kopfebene(n): Festlegung der Indexposition I"
                                    {
                                        if (sL_Item.Length > sG_LvsOrdnung.Length) // with index in level id
                                        {
                                            if (sL_ItemArray.Length >= 2)
                                            {
                                                clLog.Write("InsertLpo", string.Format("Token {0} sL_NoIndexPart {1}", sL_ItemArray[sL_ItemArray.Length - 2], sL_ItemArray[sL_ItemArray.Length - 1]));
                                                clItem_.att_RNoPart = sL_ItemArray[sL_ItemArray.Length - 2];
                                                clItem_.att_RNoIndex = sL_ItemArray[sL_ItemArray.Length - 1];
                                            }
                                            else
                                                clLog.WriteAlways("InsertLpo", string.Format("ERROR: sL_LpoOrdnung {0} sG_LvsOrdnung {1} sL_LpoOrdnung.Length {2} sG_LvsOrdnung.Length {3}", sL_Item, sG_LvsOrdnung, sL_Item.Length, sG_LvsOrdnung.Length));

                                        }
                                        else  // without index in level id
                                        {
                                            clItem_.att_RNoPart = sL_ItemArray[sL_ItemArray.Length - 1];
                                        }
                                    }
                                    else
                                        clItem_.att_RNoPart = sL_ItemArray[sL_ItemArray.Length - 1];
                                }

                                clItem_.att_ID = "ID" + nG_Index++;
                            }
                            
                            if (CGlobal.MitPreise())
                            {
                                if (clItem_ != null)
                                {
                                    clItem_.UP = CGlobal.Fkt_FmtString(hL_Row["r_psp_epreis"].ToString(), 3);
                                    clItem_.IT = CGlobal.Fkt_FmtString(hL_Row["r_psp_gespreis"].ToString(), 2);
                                    // With prices, item totals are added to dG_Total here as well.
                                    dG_Total += clItem_.IT;
                                }
                                else
                                {
                                    clSubDescr.UP = CGlobal.Fkt_FmtString(hL_Row["r_psp_epreis"].ToString(), 3);
                                }
                            }

                            if (clItem_ != null)
                            {
                                if (sL_Style.Contains("H"))
                                   clItem_.SumDescr = "Yes";
                            
                            }
                            else
                            {
                                uint unL_Value = 0;
                                uint.TryParse(hL_Row["i_lpo_uposlfd"].ToString(), out unL_Value);
                                clSubDescr.SubDNo = unL_Value;
                            }

                            if (clItem_ != null)
                            {

                                if (sL_Style.Contains(("E")))
                                {
                                    clItem_.Provis = "WithoutTotal";
                                }
                                // "A" gives serial 1 and takes the group from i_lpo_altnr. "G"
                                // only sets the serial to 0 and keeps any group already set.
                                if (sL_Style.Contains("A"))
                                {
                                    uint unL_Value = 0;
                                    uint.TryParse(hL_Row["i_lpo_altnr"].ToString(), out unL_Value);
                                    clItem_.ALNSerNo = 1;
                                    clItem_.ALNGroupNo = unL_Value;
                                }

                                if (sL_Style.Contains("G"))
                                {
                                    clItem_.ALNSerNo = 0;
                                }
                            }

                            //****************************************************
                            if (!sL_Style.Contains("U"))
                                clItem = clItem_;

                            //***** Langtext ************************************
                            DataRow[] lpoTableInfoRow = clGaeb.LpoTable.Select(string.Format("lpo_nummer = {0}", hL_Row["lpo_nummer"] != DBNull.Value ? hL_Row["lpo_nummer"] : 0));
                            // A null lpo_nummer searches for lpo_nummer 0. Without a matching LPO
                            // row, the item keeps no description, unit or quantity.
                            if (lpoTableInfoRow!=null && lpoTableInfoRow.Length > 0)
                            {
                                string sL_Outline = lpoTableInfoRow[0]["C_LPO_KTEXT01"].ToString();
                                sL_Outline += lpoTableInfoRow[0]["C_LPO_KTEXT02"].ToString() != "" ? "\n" + lpoTableInfoRow[0]["C_LPO_KTEXT02"].ToString() : "";
                                sL_Outline += lpoTableInfoRow[0]["C_LPO_KTEXT03"].ToString() != "" ? "\n" + lpoTableInfoRow[0]["C_LPO_KTEXT03"].ToString() : "";
                                sL_Outline += lpoTableInfoRow[0]["C_LPO_KTEXT04"].ToString() != "" ? "\n" + lpoTableInfoRow[0]["C_LPO_KTEXT04"].ToString() : "";
                                sL_Outline += lpoTableInfoRow[0]["C_LPO_KTEXT05"].ToString() != "" ? "\n" + lpoTableInfoRow[0]["C_LPO_KTEXT05"].ToString() : "";
                                sL_Outline += lpoTableInfoRow[0]["C_LPO_KTEXT06"].ToString() != "" ? "\n" + lpoTableInfoRow[0]["C_LPO_KTEXT06"].ToString() : "";
                                sL_Outline += lpoTableInfoRow[0]["C_LPO_KTEXT07"].ToString() != "" ? "\n" + lpoTableInfoRow[0]["C_LPO_KTEXT07"].ToString() : "";
                                sL_Outline += lpoTableInfoRow[0]["C_LPO_KTEXT08"].ToString() != "" ? "\n" + lpoTableInfoRow[0]["C_LPO_KTEXT08"].ToString() : "";
                                sL_Outline += lpoTableInfoRow[0]["C_LPO_KTEXT09"].ToString() != "" ? "\n" + lpoTableInfoRow[0]["C_LPO_KTEXT09"].ToString() : "";
                                sL_Outline += lpoTableInfoRow[0]["C_LPO_KTEXT10"].ToString() != "" ? "\n" + lpoTableInfoRow[0]["C_LPO_KTEXT10"].ToString() : "";

                                int nL_Len = 0;
                                int.TryParse(lpoTableInfoRow[0]["i_lpo_textlen"].ToString(), out nL_Len);
                                if (clItem_ != null)
                                {
                                    var Descr = clItem_.create_Description();
                                    if (COptionen.IsRtfDocument)
                                    {
                                        Descr.gRtfCompleteAndOutlineText(Fkt_MergefieldToBookmark(lpoTableInfoRow[0]["TIT_NUMMER"].ToString(), lpoTableInfoRow[0]["LPO_NUMMER"].ToString(), nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? ConvertObjectToString(lpoTableInfoRow[0]["L_LPO_LANGTEXT"]) : null), sL_Outline);
                                    }
                                    else
                                    {
                                        clItem_.Description().gTextCompleteAndOutlineText(nL_Len > 0 && COptionen.stcG_Optionen.sKLText.ToUpper() == "L" ? GetPlainText(ConvertObjectToString(lpoTableInfoRow[0]["L_LPO_LANGTEXT"])) : null, sL_Outline);
                                    }
                                    clItem_.QU = lpoTableInfoRow[0]["C_LPO_EINHEIT"].ToString();
                                    clItem_.Qty = CGlobal.Fkt_FmtString(lpoTableInfoRow[0]["R_LPO_BLANKMENGE"].ToString(), 3);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Error = "InsertPsp: Es wurde kein LPO Datensatz gefunden";
                    sL_RetVal = false;
                }
            }            
            catch (Exception e)
            {
                sL_RetVal = false;
                clLog.WriteException("InsertPsp", e, string.Format("Exception {0} {1}", e.Message, e.StackTrace));
                Error = "InsertLpo" + e.Message;
            }
            return sL_RetVal;
        }

        private string GetPlainText(string sP_Langtext)
        {
            // Converts RTF or plain text to plain text through CRtfMerge and a temporary file.
            // Without the RtfMerge assembly the text is returned unchanged. Exceptions are not
            // caught here and reach the caller's catch.
            if(CRtfMerge.getInstance().AssemblyAvailable)
            {

                CRtfMerge.getInstance().Clear();

                string tmpFile = System.IO.Path.GetTempFileName();

                try
                {
                    WriteAllText(tmpFile, sP_Langtext);

                    if (sP_Langtext.StartsWith(@"{\rtf1"))
                    {
                        CRtfMerge.getInstance().AddRtfFile(tmpFile);
                    }
                    else
                        CRtfMerge.getInstance().AddTextFile(tmpFile);

                    return CRtfMerge.getInstance().ReadPlainText();
                }
                finally
                {
                    // The temporary file is deleted in any case.
                    System.IO.File.Delete(tmpFile);
                }
            }
            else
                return sP_Langtext;
        }

        private bool WriteAllText(string sP_Filename, string sP_Content)
        {
            // Writes the content with the encoding that clConvert picks for it, and reports
            // whether the file exists afterwards.
            System.IO.File.WriteAllText(sP_Filename, sP_Content, clConvert.GetStringEncoding(sP_Content));
            return System.IO.File.Exists(sP_Filename);
        }



    }
}

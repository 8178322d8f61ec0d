/*
 * Stages parsed records of many kinds as rows in one ODBC table, te_gaeb followed by the option
 * value sPid, and later reads them back through per-kind views. Fkt_Init must run first: it checks
 * the data source, fixes the table name and can create the tables or clear old rows. Each Insert
 * method then writes one row, marks its kind in c_gaeb_table and spreads the record's fields over
 * generic c_, r_, i_ and l_gaeb columns. FillDataset then loads every sv_gaeb view into its own
 * DataSet, and the count and table properties read those results. Insert, delete and fill methods
 * catch their own exceptions, put the message in Error, log it and return false.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace JalnoNix
{
    /// <summary>
    /// Each instance owns one CDB wrapper, used for every statement and query, and one DataSet per
    /// record kind. The insert gates below are read from COptionen when the instance is built.
    /// </summary>
    class CGaeb
    {
        // MemberData
        private DataSet stcG_Lvs = new DataSet();
        private DataSet stcG_LvsX31 = new DataSet();
        private DataSet stcG_Tit = new DataSet();
        private DataSet stcG_Lpo = new DataSet();
        private DataSet stcG_Psp = new DataSet();
        private DataSet stcG_Adr = new DataSet();
        private DataSet stcG_Biet = new DataSet();
        private DataSet stcG_Error = new DataSet();
        private DataSet stcG_Info = new DataSet();
        private DataSet stcG_App = new DataSet();
        private DataSet stcG_Prjan = new DataSet();
        private DataSet stcG_Texterg = new DataSet();
        private DataSet stcG_X31 = new DataSet();

        /// <summary>
        /// Insert gates are fixed when the object is constructed, so option changes made afterwards
        /// do not reach an existing instance. With bImport true, every gate is open. Otherwise
        /// bInfo chooses a side: bInfo false opens the LV, title, position, App, Prjan and X31
        /// gates and closes Info, and bInfo true does the reverse. Example: bImport false and bInfo
        /// true give bG_InsertLvs false and bG_InsertInfo true.
        /// </summary>
        private bool bG_InsertLvs = ((COptionen.stcG_Optionen.bImport == true) || (COptionen.stcG_Optionen.bInfo == false));
        private bool bG_InsertTit = ((COptionen.stcG_Optionen.bImport == true) || (COptionen.stcG_Optionen.bInfo == false));
        private bool bG_InsertLpo = ((COptionen.stcG_Optionen.bImport == true) || (COptionen.stcG_Optionen.bInfo == false));
        private bool bG_InsertApp = ((COptionen.stcG_Optionen.bImport == true) || (COptionen.stcG_Optionen.bInfo == false));
        private bool bG_InsertPrjan = ((COptionen.stcG_Optionen.bImport == true) || (COptionen.stcG_Optionen.bInfo == false));
        private bool bG_InsertX31 = ((COptionen.stcG_Optionen.bImport == true) || (COptionen.stcG_Optionen.bInfo == false));
        /// <summary>
        /// Addresses, text additions, bidder data and error rows are written in every option
        /// combination.
        /// </summary>
        private bool bG_InsertAdr = true;
        private bool bG_InsertTexterg = true;
        private bool bG_InsertBiet = true;
        private bool bG_InsertError = true;
        /// <summary>
        /// The Info gate is the mirror of the data gates above, and bImport overrides both.
        /// </summary>
        private bool bG_InsertInfo = ((COptionen.stcG_Optionen.bImport == true) || (COptionen.stcG_Optionen.bInfo == true));

        /// <summary>
        /// Backing store for Error. It keeps the last failure text and is never reset when a later
        /// call succeeds.
        /// </summary>
        private string sG_Error = "";
        /// <summary>
        /// Stays empty until Fkt_Init passes the data source check. Every DELETE and INSERT here
        /// concatenates this name into its SQL.
        /// </summary>
        private string sG_Table = "";
        private CDB clDb = new CDB();

        public CGaeb()
        {
        }

        /// <summary>
        /// Call this before any Delete or Insert method, because only this method sets sG_Table.
        /// Any failure, whether its own or one thrown by a callee, is rethrown as a new Exception
        /// prefixed with "Fkt_Init: ". Error then holds that same text.
        /// </summary>
        public void Fkt_Init(InitLevel nP_Init)
        {
            try
            {
                // The code from CheckDsn decides the path. A result of 0 continues, 2 is reported
                // as the bare text IM002, and any other nonzero value is reported with the general
                // ODBC message.
                int nResult = clDb.CheckDsn();

                if (nResult == 0)   // Alles i. O.
                {
                    // Example: an sPid of 1234 gives the table te_gaeb1234, which every later
                    // statement of this instance uses.
                    sG_Table = "te_gaeb" + COptionen.stcG_Optionen.sPid;

                    // The view object is built for every level, but only the Create_Table branch
                    // uses it.
                    CTableView clView = new CTableView(COptionen.stcG_Optionen.sPid);
                    if (nP_Init == InitLevel.Create_Table)    // Tabellen neu anlegen
                    {
                        // Rows are cleared only after CreateAll succeeds, so a fresh run starts
                        // without leftovers. The bool returned by DeleteTemp is ignored: a failed
                        // delete logs and sets Error, but Fkt_Init still returns normally.
                        if (clView.CreateAll())
                        {
                            DeleteTemp();
                        }
                        else
                        {
                            Error = "Fehler beim Einrichten der Tabellen";
                            CGlobal.clLog.WriteAlways(GetType().Name, Error);
                            throw new Exception(Error);
                        }
                    }
                    else if (nP_Init == InitLevel.Delete_Error)
                    {
                        // Delete_Error removes only the error rows and keeps all other staged
                        // data. Its false result is ignored as well. InitLevel.None does nothing
                        // beyond setting the table name.
                        DeleteError();
                    }
                }
                else     // ODBC Fehler
                {
                    Error = "Fehler beim Zugriff auf den ODBC Treiber";
                    CGlobal.clLog.WriteAlways(GetType().Name, Error);
                    // The bare code lets callers tell this case apart from other failures. After
                    // passing through the catch below, it arrives as "Fkt_Init: IM002".
                    if (nResult == 2) throw new Exception("IM002");
                    else throw new Exception(Error);
                }
            }
            catch (Exception e)
            {
                // Replaces the message set above with the prefixed text, so Error and the thrown
                // message match.
                Error = "Fkt_Init: " + e.Message;
                throw new Exception(Error);
            }
        }

        /// <summary>
        /// Publicly settable. Methods here overwrite it on each failure and never clear it, so
        /// check a method's bool result before reading it.
        /// </summary>
        public string Error
        {
            get { return sG_Error; }
            set { sG_Error = value; }
        }

        /// <summary>
        /// Removes every row of the staging table, of every kind. A failure is reported through the
        /// return value and Error instead of an exception.
        /// </summary>
        public bool DeleteTemp()
        {
            bool bResult = true;

            try
            {
                clDb.Execute("DELETE FROM " + sG_Table);
            }
            catch (Exception e)
            {
                    Error = "DeleteTemp: " + e.Message;
                    CGlobal.clLog.WriteException("DeleteTemp", e, Error);
                    bResult = false;
            }

            return bResult;
        }

        public bool DeleteError()
        {
            bool bResult = true;

            try
            {
                // LIKE without a wildcard matches only rows tagged error, so staged rows of every
                // other kind stay.
                clDb.Execute("DELETE FROM " + sG_Table + " WHERE c_gaeb_table LIKE 'error'");
            }
            catch (Exception e)
            {
                Error = "DeleteError: " + e.Message;
                CGlobal.clLog.WriteException("DeleteError", e, Error);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Returns true without writing anything when the gate is closed, so true means "no
        /// failure", not "row written". When Execute returns any text other than the empty string,
        /// the result is false, but Error is not set in that case.
        /// </summary>
        public bool InsertLvs(stcLvs stcP_Lvs)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertLvs == true)
                {
                    // Each Add gives a target column, its ODBC type, the value and, for some, a
                    // size argument. The list supplies both the column names and the matching
                    // placeholders, which keeps names and values in the same order.
                    CDbColumn clList = new CDbColumn();
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Table);
                    // Bezeichnung is cleaned by Trimall before storing, so control characters are
                    // gone and whitespace runs are collapsed.
                    clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, Trimall(stcP_Lvs.Bezeichnung), 50);
                    clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Ordnung, 20);
                    clList.Add("c_gaeb_3", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Waehrung);
                    clList.Add("c_gaeb_4", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Kennung);
                    clList.Add("c_gaeb_5", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.WaehrungBez);
                    clList.Add("c_gaeb_6", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Projektbezeichnung, 50);
                    clList.Add("c_gaeb_7", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Projektkuerzel, 12);
                    clList.Add("c_gaeb_8", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.EbeneBez1, 40);
                    clList.Add("c_gaeb_9", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.EbeneBez2, 40);
                    clList.Add("c_gaeb_10", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.EbeneBez3, 40);
                    clList.Add("c_gaeb_11", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.EbeneBez4, 40);
                    clList.Add("c_gaeb_12", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.EbeneBez5, 40);
                    clList.Add("r_gaeb_1", System.Data.Odbc.OdbcType.Double, stcP_Lvs.Mwst);
                    clList.Add("r_gaeb_2", System.Data.Odbc.OdbcType.Double, stcP_Lvs.SonstP);
                    clList.Add("l_gaeb_1", System.Data.Odbc.OdbcType.Text, stcP_Lvs.Langtext);
                    clList.Add("i_gaeb_1", System.Data.Odbc.OdbcType.Int, stcP_Lvs.LangtextLen);
                    clList.Add("l_gaeb_2", System.Data.Odbc.OdbcType.Text, stcP_Lvs.Nachsatz);
                    clList.Add("i_gaeb_2", System.Data.Odbc.OdbcType.Int, stcP_Lvs.KstAnz);
                    clList.Add("c_gaeb_13", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Kst1, 40);
                    clList.Add("c_gaeb_14", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Kst2, 40);
                    clList.Add("c_gaeb_15", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Kst3, 40);
                    clList.Add("c_gaeb_16", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Kst4, 40);
                    clList.Add("c_gaeb_17", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Kst5, 40);
                    clList.Add("c_gaeb_18", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.Kst6, 40);
                    clList.Add("c_gaeb_19", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.AngebDat, 10);
                    clList.Add("c_gaeb_20", System.Data.Odbc.OdbcType.NVarChar, stcP_Lvs.ZuschlDat, 10);

                    // Logs the Mwst value on every LV insert, including successful ones.
                    CGlobal.clLog.Write("InsertLvs", string.Format("Mwst = {0}", stcP_Lvs.Mwst));

                    // Values travel as ODBC parameters. Only the table name and the column list
                    // from CDbColumn are concatenated into the SQL text.
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                            "VALUES (" + clList.InsertPlaceholder + ")") == "");
                }
            }
            catch (Exception e)
            {
                Error = "InsertLVS: " + e.Message;
                CGlobal.clLog.WriteException("InsertLVS", e, Error);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Writes one row of six amounts into r_gaeb_1 to r_gaeb_6, gated by the same options as
        /// the LV data.
        /// </summary>
        public bool InsertPrjan(stcPrjan stcP_Prjan)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertPrjan == true)
                {
                    CDbColumn clList = new CDbColumn();
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_Prjan.Table);
                    clList.Add("r_gaeb_1", System.Data.Odbc.OdbcType.Double, stcP_Prjan.Pauschal);
                    clList.Add("r_gaeb_2", System.Data.Odbc.OdbcType.Double, stcP_Prjan.Nachlass);
                    clList.Add("r_gaeb_3", System.Data.Odbc.OdbcType.Double, stcP_Prjan.Netto);
                    clList.Add("r_gaeb_4", System.Data.Odbc.OdbcType.Double, stcP_Prjan.MwstSum);
                    clList.Add("r_gaeb_5", System.Data.Odbc.OdbcType.Double, stcP_Prjan.Brutto);
                    clList.Add("r_gaeb_6", System.Data.Odbc.OdbcType.Double, stcP_Prjan.NettoAngeb);
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                            "VALUES (" + clList.InsertPlaceholder + ")") == "");
                }
            }
            catch (Exception e)
            {
                Error = "InsertPRJAN: " + e.Message;
                CGlobal.clLog.WriteException("InsertPRJAN", e, Error);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// The gate is always open. TitNummer and LpoNummer go into i_gaeb_1 and i_gaeb_2 and tie
        /// the text to a title and a position.
        /// </summary>
        public bool InsertTextErg(stcTexterg stcP_TextErg)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertTexterg == true)
                {
                    CDbColumn clList = new CDbColumn();
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_TextErg.Table);
                    clList.Add("i_gaeb_1", System.Data.Odbc.OdbcType.Int, stcP_TextErg.TitNummer);
                    clList.Add("i_gaeb_2", System.Data.Odbc.OdbcType.Int, stcP_TextErg.LpoNummer);
                    clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, stcP_TextErg.Id);
                    clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, stcP_TextErg.Caption);
                    clList.Add("l_gaeb_1", System.Data.Odbc.OdbcType.Text, stcP_TextErg.Body);
                    clList.Add("c_gaeb_4", System.Data.Odbc.OdbcType.NVarChar, stcP_TextErg.Tail);
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                            "VALUES (" + clList.InsertPlaceholder + ")") == "");
                }
            }
            catch (Exception e)
            {
                Error = "InsertTextErg: " + e.Message;
                CGlobal.clLog.WriteException("InsertTextErg", e, Error);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Same pattern as InsertLvs. The extra spaces in the SQL string do not change the
        /// statement.
        /// </summary>
        public bool InsertTit(stcTit stcP_Tit)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertTit == true)
                {
                    CDbColumn clList = new CDbColumn();
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_Tit.Table);
                    // Ordnung is stored as given, while Bezeichnung is passed through Trimall.
                    clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, stcP_Tit.Ordnung, 20);
                    clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, Trimall(stcP_Tit.Bezeichnung), 50);
                    clList.Add("l_gaeb_1", System.Data.Odbc.OdbcType.Text, stcP_Tit.Langtext);
                    clList.Add("i_gaeb_1", System.Data.Odbc.OdbcType.Int, stcP_Tit.TitNummer);
                    clList.Add("i_gaeb_2", System.Data.Odbc.OdbcType.Int, stcP_Tit.LangtextLen);
                    clList.Add("r_gaeb_1", System.Data.Odbc.OdbcType.Double, stcP_Tit.SonstP);
                    clList.Add("r_gaeb_2", System.Data.Odbc.OdbcType.Double, stcP_Tit.Sonst);
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " ( " + clList.InsertColumnList + " ) " +
                                                            "VALUES ( " + clList.InsertPlaceholder + " )  ") == "");
                }
			}
            catch (Exception e)
            {
                Error = "InsertTit: " + e.Message;
                CGlobal.clLog.WriteException("InsertTit", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Drops every control character, keeps only the first whitespace character of each run,
        /// then trims both ends. Null or empty input gives "". Example: "  Wand  und\r\nDecke "
        /// becomes " Wand undDecke " after the loop and "Wand undDecke" after Trim. Tabs and line
        /// breaks count as control characters and are removed rather than turned into spaces, so
        /// the words on either side of them join.
        /// </summary>
        private string Trimall(string sP_Value)
        {
            string sResult = "";

            if(!string.IsNullOrEmpty(sP_Value))
            {
                // Starts false so that a leading space is kept once. The final Trim removes it.
                bool nLastWhite = false;
                foreach(char nChar in sP_Value)
                {
                    // Skipped control characters do not update nLastWhite. In "a \r\n b", the
                    // second space is still treated as part of the first run, and the result is "a
                    // b".
                    if(!char.IsControl(nChar))
                    {
                    if(nLastWhite == false || !char.IsWhiteSpace(nChar))
                        sResult += nChar.ToString();

                    nLastWhite = char.IsWhiteSpace(nChar);
                    }
                }
                // The collapsing loop can leave at most one whitespace character at each end, and
                // Trim removes it.
                sResult = sResult.Trim();
            }
            return sResult;
        }

        /// <summary>
        /// The tag comes from CGlobal.PspLpo, not from the record, and one row is written for each
        /// comma-separated entry. Every row carries the same position values and differs only in
        /// c_gaeb_table.
        /// </summary>
        public bool InsertLpo(stcLpo stcP_Lpo, string sP_Kennung)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertLpo == true)
                {
                    // Example: "lpo, psp" splits into "lpo" and " psp", and the Trim below makes
                    // the tags "lpo" and "psp". An empty string splits into one empty entry, which
                    // gives one row with an empty tag.
                    string[] arrTable = CGlobal.PspLpo.Split(',');

                    foreach (string sTable in arrTable)
                    {
                        CDbColumn clList = new CDbColumn();
                        clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, sTable.Trim());
                        clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.Ordnung);
                        clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText1);
                        clList.Add("c_gaeb_3", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText2);
                        clList.Add("c_gaeb_4", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText3);
                        clList.Add("c_gaeb_5", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText4);
                        clList.Add("c_gaeb_6", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText5);
                        clList.Add("c_gaeb_7", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText6);
                        clList.Add("c_gaeb_8", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText7);
                        clList.Add("c_gaeb_9", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText8);
                        clList.Add("c_gaeb_10", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText9);
                        clList.Add("c_gaeb_11", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.KText10);
                        clList.Add("c_gaeb_12", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.Einheit);
                        clList.Add("c_gaeb_13", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.Art);
                        clList.Add("c_gaeb_14", System.Data.Odbc.OdbcType.NVarChar, stcP_Lpo.Lngtxtknz);
                        clList.Add("l_gaeb_1", System.Data.Odbc.OdbcType.Text, stcP_Lpo.Langtext);
                        clList.Add("l_gaeb_2", System.Data.Odbc.OdbcType.Text, stcP_Lpo.Stlb);
                        clList.Add("i_gaeb_1", System.Data.Odbc.OdbcType.Int, stcP_Lpo.TitNummer);
                        clList.Add("i_gaeb_2", System.Data.Odbc.OdbcType.Int, stcP_Lpo.LangtextLen);
                        clList.Add("i_gaeb_3", System.Data.Odbc.OdbcType.Int, stcP_Lpo.UPos);
                        clList.Add("i_gaeb_4", System.Data.Odbc.OdbcType.Int, stcP_Lpo.AltGrpNr);
                        clList.Add("i_gaeb_5", System.Data.Odbc.OdbcType.Int, stcP_Lpo.AltLfd);
                        clList.Add("i_gaeb_6", System.Data.Odbc.OdbcType.Int, stcP_Lpo.LpoNummer);
                        clList.Add("r_gaeb_1", System.Data.Odbc.OdbcType.Double, stcP_Lpo.Menge);
                        clList.Add("r_gaeb_2", System.Data.Odbc.OdbcType.Double, stcP_Lpo.Preis);
                        clList.Add("r_gaeb_3", System.Data.Odbc.OdbcType.Double, stcP_Lpo.GPreis);
                        clList.Add("r_gaeb_4", System.Data.Odbc.OdbcType.Double, stcP_Lpo.VStd);
                        clList.Add("i_gaeb_7", System.Data.Odbc.OdbcType.Double, stcP_Lpo.KstAnz);
                        clList.Add("r_gaeb_5", System.Data.Odbc.OdbcType.Double, stcP_Lpo.MatKst);
                        clList.Add("r_gaeb_6", System.Data.Odbc.OdbcType.Double, stcP_Lpo.GerKst);
                        clList.Add("r_gaeb_7", System.Data.Odbc.OdbcType.Double, stcP_Lpo.Fre1Kst);
                        clList.Add("r_gaeb_8", System.Data.Odbc.OdbcType.Double, stcP_Lpo.Fre2Kst);
                        clList.Add("r_gaeb_9", System.Data.Odbc.OdbcType.Double, stcP_Lpo.Fre3Kst);
                        clList.Add("r_gaeb_10", System.Data.Odbc.OdbcType.Double, stcP_Lpo.SonstKst);
                        clList.Add("r_gaeb_11", System.Data.Odbc.OdbcType.Double, stcP_Lpo.LohnKst);
                        clList.Add("r_gaeb_12", System.Data.Odbc.OdbcType.Double, stcP_Lpo.FreKst);
                        clList.Add("r_gaeb_13", System.Data.Odbc.OdbcType.Double, stcP_Lpo.MinPreis);
                        clList.Add("r_gaeb_14", System.Data.Odbc.OdbcType.Double, stcP_Lpo.MitPreis);
                        clList.Add("r_gaeb_15", System.Data.Odbc.OdbcType.Double, stcP_Lpo.MaxPreis);

                        // The &= lets the loop continue after a failed insert, so later tags still
                        // get their row. The result stays true only if every Execute returned "".
                        // An exception ends the loop, and the catch returns false.
                        bResult &= (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                                                "VALUES (" + clList.InsertPlaceholder + ")") == "");
                    }
                }
            }
            catch (Exception e)
            {
                Error = "InsertLpo: " + e.Message;
                CGlobal.clLog.WriteException("InsertLpo", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// The gate is always open, so error rows are recorded in every mode. Rows whose Table
        /// value is error are the ones DeleteError removes.
        /// </summary>
        public bool InsertError(stcError stcP_Error)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertError == true)
                {
                    CDbColumn clList = new CDbColumn();
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_Error.Table);
                    clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, stcP_Error.Text);
                    clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, stcP_Error.Typ);
                    clList.Add("c_gaeb_3", System.Data.Odbc.OdbcType.NVarChar, stcP_Error.Code);
                    clList.Add("c_gaeb_4", System.Data.Odbc.OdbcType.NVarChar, stcP_Error.MessageCode);
                    clList.Add("l_gaeb_1", System.Data.Odbc.OdbcType.Text, stcP_Error.Langtext);
                    // Column and Row go into i_gaeb_1 and i_gaeb_2. FillErrorDataset reads the
                    // error view sorted by row, then column.
                    clList.Add("i_gaeb_1", System.Data.Odbc.OdbcType.Int, stcP_Error.Column);
                    clList.Add("i_gaeb_2", System.Data.Odbc.OdbcType.Int, stcP_Error.Row);
                    clList.Add("i_gaeb_3", System.Data.Odbc.OdbcType.Int, stcP_Error.TypNum);
                    clList.Add("i_gaeb_4", System.Data.Odbc.OdbcType.Int, stcP_Error.CodeNum);
                    clList.Add("i_gaeb_5", System.Data.Odbc.OdbcType.Int, stcP_Error.MessageCodeNum);
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                                            "VALUES (" + clList.InsertPlaceholder + ")") == "");
				}
            }
            catch (Exception e)
            {
                Error = "InsertError: " + e.Message;
                CGlobal.clLog.WriteException("InsertError", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Written only when bImport is true or bInfo is true, which is the opposite of the LV and
        /// position gates when bImport is false.
        /// </summary>
        public bool InsertInfo(stcInfo stcP_Info)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertInfo == true)
                {
                    CDbColumn clList = new CDbColumn();
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.Table);
                    clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.Ordnung);
                    // Unlike in InsertLvs and InsertTit, Bezeichnung is stored here without
                    // Trimall.
                    clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.Bezeichnung, 50);
                    clList.Add("c_gaeb_3", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.Waehrung);
                    clList.Add("c_gaeb_4", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.Kennung);
                    clList.Add("c_gaeb_5", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.Projektname);
                    clList.Add("c_gaeb_6", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.KurzLang);
                    clList.Add("c_gaeb_7", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.MitPreise);
                    clList.Add("c_gaeb_8", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.Version);
                    clList.Add("c_gaeb_9", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.LVDatum);
                    clList.Add("c_gaeb_10", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.AngDatum);
                    clList.Add("c_gaeb_11", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.ZuDatum);
                    clList.Add("c_gaeb_12", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.WaehrungKuerzel);
                    clList.Add("c_gaeb_13", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.ToolboxVersion);
                    clList.Add("c_gaeb_14", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.KennungBez);
                    clList.Add("c_gaeb_15", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.ProgName);
                    clList.Add("c_gaeb_16", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.FileType);
                    clList.Add("c_gaeb_17", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.LblTime);
                    clList.Add("c_gaeb_18", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.Date);
                    clList.Add("c_gaeb_19", System.Data.Odbc.OdbcType.NVarChar, stcP_Info.Time);
                    // The file length is stored as a Double in r_gaeb_1. It is the only numeric
                    // column of the info row.
                    clList.Add("r_gaeb_1", System.Data.Odbc.OdbcType.Double, stcP_Info.Dateilaenge);
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                                                "VALUES (" + clList.InsertPlaceholder + ")") == "");
				}
            }
            catch (Exception e)
            {
                Error = "InsertInfo: " + e.Message;
                CGlobal.clLog.WriteException("InsertInfo", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// The gate is always open. Address fields fill c_gaeb_1 to c_gaeb_10 in the same layout as
        /// InsertBiet, and TypAdresse adds c_gaeb_11.
        /// </summary>
        public bool InsertAdr(stcAdr stcP_Adr)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertAdr == true)
                {
                    CDbColumn clList = new CDbColumn();
                    
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Table);
                    clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Ort);
                    clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Ansprechpartner);
                    clList.Add("c_gaeb_3", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Email);
                    clList.Add("c_gaeb_4", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Fax);
                    clList.Add("c_gaeb_5", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Name1);
                    clList.Add("c_gaeb_6", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Name2);
                    clList.Add("c_gaeb_7", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Plz);
                    clList.Add("c_gaeb_8", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Tel);
                    clList.Add("c_gaeb_9", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.Strasse);
                    clList.Add("c_gaeb_10", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.SteuerId);
                    clList.Add("c_gaeb_11", System.Data.Odbc.OdbcType.NVarChar, stcP_Adr.TypAdresse);
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                            "VALUES (" + clList.InsertPlaceholder + ")") == "");
				}
            }
            catch (Exception e)
            {
                Error = "InsertAdr: " + e.Message;
                CGlobal.clLog.WriteException("InsertAdr", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// The gate is always open. It shares c_gaeb_1 to c_gaeb_10 with InsertAdr and adds seven
        /// amounts in r_gaeb_1 to r_gaeb_7.
        /// </summary>
        public bool InsertBiet(stcBiet stcP_Biet)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertBiet == true)
                {
                    CDbColumn clList = new CDbColumn();
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Table);
                    clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Ort);
                    clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Ansprechpartner);
                    clList.Add("c_gaeb_3", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Email);
                    clList.Add("c_gaeb_4", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Fax);
                    clList.Add("c_gaeb_5", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Name1);
                    clList.Add("c_gaeb_6", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Name2);
                    clList.Add("c_gaeb_7", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Plz);
                    clList.Add("c_gaeb_8", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Tel);
                    clList.Add("c_gaeb_9", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.Strasse);
                    clList.Add("c_gaeb_10", System.Data.Odbc.OdbcType.NVarChar, stcP_Biet.SteuerId);
                    clList.Add("r_gaeb_1", System.Data.Odbc.OdbcType.Double, stcP_Biet.Netto);
                    clList.Add("r_gaeb_2", System.Data.Odbc.OdbcType.Double, stcP_Biet.Mwst);
                    clList.Add("r_gaeb_3", System.Data.Odbc.OdbcType.Double, stcP_Biet.Brutto);
                    clList.Add("r_gaeb_4", System.Data.Odbc.OdbcType.Double, stcP_Biet.Nachlass);
                    clList.Add("r_gaeb_5", System.Data.Odbc.OdbcType.Double, stcP_Biet.NachlassSum);
                    clList.Add("r_gaeb_6", System.Data.Odbc.OdbcType.Double, stcP_Biet.MwstSum);
                    clList.Add("r_gaeb_7", System.Data.Odbc.OdbcType.Double, stcP_Biet.NettoAngeb);
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                                                "VALUES (" + clList.InsertPlaceholder + ")") == "");
                }
            }
            catch (Exception e)
            {
                Error = "InsertBiet: " + e.Message;
                CGlobal.clLog.WriteException("InsertBiet", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Gated like the LV data. TitNummer and LpoNummer in i_gaeb_1 and i_gaeb_2 link the row to
        /// a title and a position.
        /// </summary>
        public bool InsertApp(stcApp stcP_App)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertApp == true)
                {
                    CDbColumn clList = new CDbColumn();
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_App.Table);
                    clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, stcP_App.CtlgTyp);
                    clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, stcP_App.Lokalit);
                    clList.Add("c_gaeb_3", System.Data.Odbc.OdbcType.NVarChar, stcP_App.Lokalnr);
                    clList.Add("i_gaeb_1", System.Data.Odbc.OdbcType.Int, stcP_App.TitNummer);
                    clList.Add("i_gaeb_2", System.Data.Odbc.OdbcType.Int, stcP_App.LpoNummer);
                    clList.Add("r_gaeb_1", System.Data.Odbc.OdbcType.Double, stcP_App.Qty);
                    clList.Add("r_gaeb_2", System.Data.Odbc.OdbcType.Double, stcP_App.QtyPcnt);
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                            "VALUES (" + clList.InsertPlaceholder + ")") == "");
                }
            }
            catch (Exception e)
            {
                // This method uses the prefix InsertLpo for both Error and the log. A message
                // starting with InsertLpo can therefore come from InsertLpo, InsertApp or
                // InsertX31.
                Error = "InsertLpo: " + e.Message;
                CGlobal.clLog.WriteException("InsertLpo", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Writes only the tag, an Ordnung and one Zeile text, gated like the LV data.
        /// </summary>
        public bool InsertX31(stcX31 stcP_X31)
        {
            bool bResult = true;

            try
            {
                if (bG_InsertX31 == true)
                {
                    CDbColumn clList = new CDbColumn();
                    clList.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, stcP_X31.Table);
                    clList.Add("c_gaeb_1", System.Data.Odbc.OdbcType.NVarChar, stcP_X31.Ordnung);
                    clList.Add("c_gaeb_2", System.Data.Odbc.OdbcType.NVarChar, stcP_X31.Zeile);
                    bResult = (clDb.Execute(clList, "INSERT INTO " + sG_Table + " (" + clList.InsertColumnList + ") " +
                                                     "VALUES (" + clList.InsertPlaceholder + ")") == "");
                }
            }
            catch (Exception e)
            {
                // Uses the same InsertLpo prefix as InsertApp, so the log text alone does not show
                // which method failed.
                Error = "InsertLpo: " + e.Message;
                CGlobal.clLog.WriteException("InsertLpo", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Runs one SELECT per view, each named sv_gaeb_ plus sPid plus the kind, and stores it in
        /// its DataSet under a name without sPid. If one query throws, every later fill is skipped,
        /// the result is false, and those DataSets keep whatever they held before. Error receives
        /// the raw message with no method prefix.
        /// </summary>
        public bool FillDataset()
        {
            bool bResult = true;

            try
            {
                // The ORDER BY fixes the row order that LvsTable returns to callers.
                clDb.FillDataSet(stcG_Lvs, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_lvs ORDER BY c_lvs_ordnung", "sv_gaeb_lvs");

                clDb.FillDataSet(stcG_Prjan, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_prjan", "sv_gaeb_prjan");

                clDb.FillDataSet(stcG_Tit, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_tit ORDER BY c_tit_ordnung", "sv_gaeb_tit");

                // Positions are sorted by title number, then by c_lpo_ordnung, then by
                // i_lpo_uposlfd. PspTable uses the same order without the title.
                clDb.FillDataSet(stcG_Lpo, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_lpo ORDER BY tit_nummer, c_lpo_ordnung, i_lpo_uposlfd", "sv_gaeb_lpo");

                clDb.FillDataSet(stcG_Psp, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_psp ORDER BY c_lpo_ordnung, i_lpo_uposlfd", "sv_gaeb_psp");

                clDb.FillDataSet(stcG_Info, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_info", "sv_gaeb_info");

                clDb.FillDataSet(stcG_Adr, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_adr", "sv_gaeb_adr");

                clDb.FillDataSet(stcG_Biet, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_biet", "sv_gaeb_biet");

                clDb.FillDataSet(stcG_App, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_app", "sv_gaeb_app");

                clDb.FillDataSet(stcG_Texterg, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_texterg", "sv_gaeb_texterg");

                clDb.FillDataSet(stcG_LvsX31, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_lvs_x31 ORDER BY c_lvs_ordnung", "sv_gaeb_lvs_x31");

                clDb.FillDataSet(stcG_X31, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_x31", "sv_gaeb_x31");

                // Runs only if every fill above succeeded. Its bool is ignored, so a failed error
                // fill still leaves FillDataset returning true, with only Error and the log
                // showing the problem.
                FillErrorDataset();
            }
            catch (Exception e)
            {
                Error = e.Message;
                CGlobal.clLog.WriteException("FillDataset", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Can be called on its own to reload only the error rows, for example after more errors
        /// were inserted.
        /// </summary>
        public bool FillErrorDataset()
        {
            bool bResult = true;
            try
            {
                clDb.FillDataSet(stcG_Error, "SELECT * from sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_error ORDER BY row, column", "sv_gaeb_error");
            }
            catch (Exception e)
            {
                Error = e.Message;
                CGlobal.clLog.WriteException("FillErrorDataset", e, Error);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Returns 0 before FillDataset has run, or when the fill stopped before this table.
        /// Otherwise it returns the row count of the loaded view.
        /// </summary>
        public int StcLvsAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Lvs.Tables.Contains("sv_gaeb_lvs"))
                {
                    nResult = stcG_Lvs.Tables["sv_gaeb_lvs"].Rows.Count;
                }

                return nResult;
            }
        }
        /// <summary>
        /// Same pattern as StcLvsAnzahl, for the X31 view of the LV data.
        /// </summary>
        public int StcLvsX31Anzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_LvsX31.Tables.Contains("sv_gaeb_lvs_x31"))
                {
                    nResult = stcG_LvsX31.Tables["sv_gaeb_lvs_x31"].Rows.Count;
                }

                return nResult;
            }
        }
        public int StcTitAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Tit.Tables.Contains("sv_gaeb_tit"))
                {
                    nResult = stcG_Tit.Tables["sv_gaeb_tit"].Rows.Count;
                }

                return nResult;
            }
        }
        public int StcLpoAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Lpo.Tables.Contains("sv_gaeb_lpo"))
                {
                    nResult = stcG_Lpo.Tables["sv_gaeb_lpo"].Rows.Count;
                }

                return nResult;
            }
        }
        public int StcPspAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Psp.Tables.Contains("sv_gaeb_psp"))
                {
                    nResult = stcG_Psp.Tables["sv_gaeb_psp"].Rows.Count;
                }

                return nResult;
            }
        }
        /// <summary>
        /// Reflects the last FillDataset or FillErrorDataset call, not rows inserted since then.
        /// </summary>
        public int StcErrorAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Error.Tables.Contains("sv_gaeb_error"))
                {
                    nResult = stcG_Error.Tables["sv_gaeb_error"].Rows.Count;
                }

                return nResult;
            }
        }
        public int StcInfoAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Info.Tables.Contains("sv_gaeb_info"))
                {
                    nResult = stcG_Info.Tables["sv_gaeb_info"].Rows.Count;
                }

                return nResult;
            }
        }
        public int StcAdrAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Adr.Tables.Contains("sv_gaeb_adr"))
                {
                    nResult = stcG_Adr.Tables["sv_gaeb_adr"].Rows.Count;
                }

                return nResult;
            }
        }
        public int StcBietAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Biet.Tables.Contains("sv_gaeb_biet"))
                {
                    nResult = stcG_Biet.Tables["sv_gaeb_biet"].Rows.Count;
                }

                return nResult;
            }
        }
        public int StcAppAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_App.Tables.Contains("sv_gaeb_app"))
                {
                    nResult = stcG_App.Tables["sv_gaeb_app"].Rows.Count;
                }

                return nResult;
            }
        }
        public int StcPrjanAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Prjan.Tables.Contains("sv_gaeb_prjan"))
                {
                    nResult = stcG_Prjan.Tables["sv_gaeb_prjan"].Rows.Count;
                }

                return nResult;
            }
        }

        /// <summary>
        /// Counts the text additions. It is 0 until FillDataset has loaded that view.
        /// </summary>
        public int StcTextergAnzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_Texterg.Tables.Contains("sv_gaeb_Texterg"))
                {
                    nResult = stcG_Texterg.Tables["sv_gaeb_Texterg"].Rows.Count;
                }

                return nResult;
            }
        }
        /// <summary>
        /// Counts the X31 rows. It is 0 until FillDataset has loaded that view.
        /// </summary>
        public int StcX31Anzahl
        {
            get
            {
                int nResult = 0;

                if (stcG_X31.Tables.Contains("sv_gaeb_X31"))
                {
                    nResult = stcG_X31.Tables["sv_gaeb_X31"].Rows.Count;
                }

                return nResult;
            }
        }
        /// <summary>
        /// Returns the DataSet's own table object, so changes a caller makes are seen by every
        /// later caller. Before the fill, each call returns a new empty DataTable, and changes to
        /// it are lost.
        /// </summary>
        public DataTable LvsTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Lvs.Tables.Contains("sv_gaeb_lvs"))
                {
                    clResult = stcG_Lvs.Tables["sv_gaeb_lvs"];
                }

                return clResult;
            }
        }
        public DataTable LvsX31Table
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_LvsX31.Tables.Contains("sv_gaeb_lvs_x31"))
                {
                    clResult = stcG_LvsX31.Tables["sv_gaeb_lvs_x31"];
                }

                return clResult;
            }
        }
        public DataTable TitTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Tit.Tables.Contains("sv_gaeb_tit"))
                {
                    clResult = stcG_Tit.Tables["sv_gaeb_tit"];
                }

                return clResult;
            }
        }
        public DataTable LpoTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Lpo.Tables.Contains("sv_gaeb_lpo"))
                {
                    clResult = stcG_Lpo.Tables["sv_gaeb_lpo"];
                }

                return clResult;
            }
        }
        public DataTable PspTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Psp.Tables.Contains("sv_gaeb_psp"))
                {
                    clResult = stcG_Psp.Tables["sv_gaeb_psp"];
                }

                return clResult;
            }
        }
        /// <summary>
        /// Same pattern as LvsTable. After FillErrorDataset it holds the error rows sorted by row,
        /// then column.
        /// </summary>
        public DataTable ErrorTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Error.Tables.Contains("sv_gaeb_error"))
                {
                    clResult = stcG_Error.Tables["sv_gaeb_error"];
                }

                return clResult;
            }
        }
        public DataTable InfoTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Info.Tables.Contains("sv_gaeb_info"))
                {
                    clResult = stcG_Info.Tables["sv_gaeb_info"];
                }

                return clResult;
            }
        }
        public DataTable AdrTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Adr.Tables.Contains("sv_gaeb_adr"))
                {
                    clResult = stcG_Adr.Tables["sv_gaeb_adr"];
                }

                return clResult;
            }
        }
        public DataTable BietTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Biet.Tables.Contains("sv_gaeb_biet"))
                {
                    clResult = stcG_Biet.Tables["sv_gaeb_biet"];
                }

                return clResult;
            }
        }
        public DataTable AppTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_App.Tables.Contains("sv_gaeb_app"))
                {
                    clResult = stcG_App.Tables["sv_gaeb_app"];
                }

                return clResult;
            }
        }
        public DataTable PrjanTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Prjan.Tables.Contains("sv_gaeb_prjan"))
                {
                    clResult = stcG_Prjan.Tables["sv_gaeb_prjan"];
                }

                return clResult;
            }
        }
        /// <summary>
        /// Returns the loaded text additions or a new empty table, like the other table properties.
        /// </summary>
        public DataTable TextergTable
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_Texterg.Tables.Contains("sv_gaeb_texterg"))
                {
                    clResult = stcG_Texterg.Tables["sv_gaeb_texterg"];
                }

                return clResult;
            }
        }
        /// <summary>
        /// Returns the loaded X31 rows or a new empty table, like the other table properties.
        /// </summary>
        public DataTable X31Table
        {
            get
            {
                DataTable clResult = new DataTable();

                if (stcG_X31.Tables.Contains("sv_gaeb_x31"))
                {
                    clResult = stcG_X31.Tables["sv_gaeb_x31"];
                }

                return clResult;
            }
        }
        /// <summary>
        /// None is 0, Create_Table is 1 and Delete_Error is 2. Fkt_Init acts only on the last two
        /// and otherwise just sets the table name.
        /// </summary>
        public enum InitLevel
        {
            None = 0,
            Create_Table,
            Delete_Error,
        }
    }
}

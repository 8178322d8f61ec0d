/*
 * Builds a per-id staging area in the database: one wide generic table and a set of views. Each
 * view picks out rows by their c_gaeb_table tag and gives the generic columns meaningful names.
 * Every statement names the base objects te_gaeb and sv_gaeb. Get_Command suffixes those names
 * with the id passed to the constructor, so different ids get separate objects. CreateAll runs the
 * drop, the table and then each view through Create in a fixed order and stops at the first
 * failure. Create turns each outcome into an integer code and records a message in Error.
 */
using System;
using System.Data.Odbc;            // Data
using System.IO.Compression;

namespace JalnoNix
{
    class CTableView
    {
        /// <summary>
        /// Removes this id's existing table so CreateAll can rebuild it. Besides success, CreateAll
        /// also accepts code 601 from this statement.
        /// </summary>
        private const string STR_DROPTABLE  = "DROP TABLE te_gaeb";
        /// <summary>
        /// Generic row layout shared by all views: a 20-character tag, twenty CHAR(250) columns,
        /// fifteen doubles, seven integers and two long text columns. Each view gives some of these
        /// slots a meaning, so changing a column here changes what it means in every view that
        /// selects it.
        /// </summary>
        private const string STR_CREATETABLE = "CREATE TABLE "

            + "te_gaeb "
            + "(c_gaeb_table CHAR (20),"
            + "c_gaeb_1 CHAR(250),"
            + "c_gaeb_2 CHAR(250),"
            + "c_gaeb_3 CHAR(250),"
            + "c_gaeb_4 CHAR(250),"
            + "c_gaeb_5 CHAR(250),"
            + "c_gaeb_6 CHAR(250),"
            + "c_gaeb_7 CHAR(250),"
            + "c_gaeb_8 CHAR(250),"
            + "c_gaeb_9 CHAR(250),"
            + "c_gaeb_10 CHAR(250),"
            + "c_gaeb_11 CHAR(250),"
            + "c_gaeb_12 CHAR(250),"
            + "c_gaeb_13 CHAR(250),"
            + "c_gaeb_14 CHAR(250),"
            + "c_gaeb_15 CHAR(250),"
            + "c_gaeb_16 CHAR(250),"
            + "c_gaeb_17 CHAR(250),"
            + "c_gaeb_18 CHAR(250),"
            + "c_gaeb_19 CHAR(250),"
            + "c_gaeb_20 CHAR(250),"
            + "r_gaeb_1 DOUBLE PRECISION,"
            + "r_gaeb_2 DOUBLE PRECISION,"
            + "r_gaeb_3 DOUBLE PRECISION,"
            + "r_gaeb_4 DOUBLE PRECISION,"
            + "r_gaeb_5 DOUBLE PRECISION,"
            + "r_gaeb_6 DOUBLE PRECISION,"
            + "r_gaeb_7 DOUBLE PRECISION,"
            + "r_gaeb_8 DOUBLE PRECISION,"
            + "r_gaeb_9 DOUBLE PRECISION,"
            + "r_gaeb_10 DOUBLE PRECISION,"
            + "r_gaeb_11 DOUBLE PRECISION,"
            + "r_gaeb_12 DOUBLE PRECISION,"
            + "r_gaeb_13 DOUBLE PRECISION,"
            + "r_gaeb_14 DOUBLE PRECISION,"
            + "r_gaeb_15 DOUBLE PRECISION,"
            + "i_gaeb_1 INTEGER,"
            + "i_gaeb_2 INTEGER,"
            + "i_gaeb_3 INTEGER,"
            + "i_gaeb_4 INTEGER,"
            + "i_gaeb_5 INTEGER,"
            + "i_gaeb_6 INTEGER,"
            + "i_gaeb_7 INTEGER,"
            + "l_gaeb_1 LONG VARCHAR,"
            + "l_gaeb_2 LONG VARCHAR)"
            + " PCTFREE 10";

        /* Leistungsverzeichnis */
        private const string STR_CREATEVIEW_LVS = "CREATE VIEW"
            + " sv_gaeb_lvs"
            + " (c_gaeb_table, c_lvs_bezeich, c_lvs_ordnung,"
            + " c_waehrung, c_lvs_gaeboz, l_lvs_vorwort,"
            + " i_lvs_textlen, i_lvs_kstnr, c_waehrungbez,"
            + " c_projektbez, c_projektkuerzel, c_ebenebez1, c_ebenebez2, c_ebenebez3,"
            + " c_ebenebez4, c_ebenebez5, r_lvs_mwst,"
            + " r_lvs_sonstp, c_lvs_kstbez1, c_lvs_kstbez2,"
            + " c_lvs_kstbez3, c_lvs_kstbez4, c_lvs_kstbez5,"
            + " c_lvs_kstbez6, c_lvs_angebdat, c_lvs_zuschldat,"
            + " l_lvs_nachsatz)"
            + " AS"
            + " SELECT   c_gaeb_table, c_gaeb_1, c_gaeb_2,"
            + "          c_gaeb_3, c_gaeb_4, l_gaeb_1,"
            + "          i_gaeb_1, i_gaeb_2, c_gaeb_5,"
            + "          c_gaeb_6, c_gaeb_7, c_gaeb_8,"
            + "          c_gaeb_9, c_gaeb_10, c_gaeb_11,"
            + "          c_gaeb_12, r_gaeb_1, r_gaeb_2,"
            + "          c_gaeb_13, c_gaeb_14, c_gaeb_15,"
            + "     c_gaeb_16, c_gaeb_17, c_gaeb_18,"
            + "     c_gaeb_19, c_gaeb_20, l_gaeb_2"
            + " FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'pe_lvs'";
        /*Titel*/
        private const string STR_CREATEVIEW_TIT = "CREATE VIEW"
            + " sv_gaeb_tit"
            + " (c_gaeb_table, tit_nummer,"
            + " c_tit_ordnung, c_tit_bezeich,"
            + " l_tit_tvor, i_tit_vorlen,"
            + " r_tit_sonstp, r_tit_sonst)"
            + " AS"
            + " SELECT   c_gaeb_table, i_gaeb_1,"
            + "          c_gaeb_1, c_gaeb_2,"
            + "          l_gaeb_1, i_gaeb_2,"
            + "          r_gaeb_1, r_gaeb_2"
            + " FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'pe_tit'";

        /*Position*/
        private const string STR_CREATEVIEW_LPO = "CREATE VIEW"
            + " sv_gaeb_lpo "
            + "(c_gaeb_table, tit_nummer,"
            + " c_lpo_ordnung, c_lpo_ktext01,"
            + " c_lpo_ktext02, c_lpo_ktext03,"
            + " c_lpo_ktext04, c_lpo_ktext05,"
            + " c_lpo_ktext06, c_lpo_ktext07,"
            + " c_lpo_ktext08, c_lpo_ktext09,"
            + " c_lpo_ktext10, c_lpo_einheit,"
            + " c_lpo_lngtxtknz, r_lpo_blankmenge,"
            + " r_lpo_preis, r_lpo_gpreis,"
            + " l_lpo_langtext, i_lpo_textlen,"
            + " i_lpo_uposlfd, c_lpo_art, i_lpo_altnr,"
            + " i_lpo_altlfd, lpo_nummer,"
            + " r_lpo_vstd, i_lpo_kstnr,"
            + " r_lpo_matkst, r_lpo_gerkst,"
            + " r_lpo_fre1kst, r_lpo_fre2kst,"
            + " r_lpo_fre3kst, r_lpo_sonstkst,"
            + " r_lpo_lohnkst, r_lpo_frekst,"
            + " r_lpo_minpreis, r_lpo_mitpreis,"
            + " r_lpo_maxpreis, l_lpo_stlb)"
            + " AS"
            + " SELECT   c_gaeb_table, i_gaeb_1,"
            + "          c_gaeb_1, c_gaeb_2,"
            + "          c_gaeb_3, c_gaeb_4,"
            + "          c_gaeb_5, c_gaeb_6,"
            + "          c_gaeb_7, c_gaeb_8,"
            + "          c_gaeb_9, c_gaeb_10,"
            + "          c_gaeb_11, c_gaeb_12,"
            + "          c_gaeb_14, r_gaeb_1,"
            + "          r_gaeb_2, r_gaeb_3,"
            + "          l_gaeb_1, i_gaeb_2,"
            + "          i_gaeb_3, c_gaeb_13,"
            + "          i_gaeb_4, i_gaeb_5, i_gaeb_6,"
            + "          r_gaeb_4, i_gaeb_7, r_gaeb_5,"
            + "          r_gaeb_6, r_gaeb_7, r_gaeb_8,"
            + "          r_gaeb_9, r_gaeb_10, r_gaeb_11,"
            + "          r_gaeb_12,  r_gaeb_13, r_gaeb_14,"
            + "          r_gaeb_15, l_gaeb_2"
            + " FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'pe_lpo'";


        /// <summary>
        /// Uses the same slots as sv_gaeb_lpo for tit_nummer, c_lpo_ordnung, i_lpo_uposlfd,
        /// c_lpo_art, i_lpo_altnr, i_lpo_altlfd and lpo_nummer (i_gaeb_1, c_gaeb_1, i_gaeb_3,
        /// c_gaeb_13, i_gaeb_4 to i_gaeb_6). r_gaeb_2 and r_gaeb_3, read here as r_psp_epreis and
        /// r_psp_gespreis, appear in the position view as r_lpo_preis and r_lpo_gpreis.
        /// </summary>
        private const string STR_CREATEVIEW_PSP = "CREATE VIEW"
            + " sv_gaeb_psp (c_gaeb_table, tit_nummer,"
            + " c_lpo_ordnung, r_psp_epreis, r_psp_gespreis,"
            + " i_lpo_uposlfd, c_lpo_art, i_lpo_altnr,"
            + " i_lpo_altlfd, lpo_nummer )"
            + " AS SELECT c_gaeb_table, i_gaeb_1,"
            + "   c_gaeb_1, r_gaeb_2, r_gaeb_3,"
            + "   i_gaeb_3, c_gaeb_13, i_gaeb_4,"
            + "   i_gaeb_5, i_gaeb_6 "
            + " FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'pe_psp'";
                        
        /// <summary>
        /// Unlike the other views, this one exposes no c_gaeb_table column. As in every view here,
        /// the LIKE pattern has no %, so a row must carry a tag of exactly that form. For example,
        /// 'error' does not match 'errors'.
        /// </summary>
        private const string STR_CREATEVIEW_ERR = "CREATE VIEW"
            + " sv_gaeb_error"
            + " ( text, typ, code, messagecode, column, row, typnum , codenum, messagecodenum, langtext )"
            + " AS SELECT c_gaeb_1, c_gaeb_2,"
            + "   c_gaeb_3, c_gaeb_4, i_gaeb_1,"
            + "   i_gaeb_2, i_gaeb_3, i_gaeb_4,"
            + "   i_gaeb_5, l_gaeb_1 "
            + " FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'error'";


        /// <summary>
        /// Mostly a straight run of c_gaeb_1 to c_gaeb_19. The exception is Dateilaenge, which
        /// comes from the double r_gaeb_1 and sits between c_gaeb_13 and c_gaeb_14.
        /// </summary>
        private const string STR_CREATEVIEW_INFO = "CREATE VIEW"
            + " sv_gaeb_info"
            + " ( c_gaeb_table, Ordnung, Bezeichnung, Waehrung, Kennung, Projektname, KurzLang, MitPreise, Version, LVDatum, AngDatum, ZuDatum, WaehrungsKuerzel, ToolboxVersion,"
            + " Dateilaenge, KennungBez, ProgName, FileType, LblTime, Date, Time )"
            + " AS SELECT c_gaeb_table, c_gaeb_1,"
            + "   c_gaeb_2, c_gaeb_3, c_gaeb_4,"
            + "   c_gaeb_5, c_gaeb_6, c_gaeb_7,"
            + "   c_gaeb_8, c_gaeb_9, c_gaeb_10,"
            + "   c_gaeb_11, c_gaeb_12, c_gaeb_13,"
            + "   r_gaeb_1, c_gaeb_14, c_gaeb_15,"
            + "   c_gaeb_16, c_gaeb_17, c_gaeb_18,"
            + "   c_gaeb_19 "
            + " FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'info'";


        /// <summary>
        /// Uses c_gaeb_1 to c_gaeb_10 for the same fields as sv_gaeb_biet, plus c_gaeb_11 for
        /// c_adr_typ_adresse.
        /// </summary>
        private const string STR_CREATEVIEW_ADR = "CREATE VIEW"
            + " sv_gaeb_adr"
            + " (c_gaeb_table, c_adr_ort, Ansprechpartner, c_adr_btx, "
            + " c_adr_fax, c_adr_name1, c_adr_name2, c_adr_plz, c_adr_tel1, c_adr_strasse, c_adr_steuerid, c_adr_typ_adresse )"
            + " AS SELECT c_gaeb_table,c_gaeb_1,"
            + "   c_gaeb_2, c_gaeb_3, c_gaeb_4,"
            + "   c_gaeb_5, c_gaeb_6, c_gaeb_7,"
            + "   c_gaeb_8, c_gaeb_9, c_gaeb_10,"
            + "   c_gaeb_11 "
            + " FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'se_adr'";


        /// <summary>
        /// Shares the ten address slots of sv_gaeb_adr and adds seven amounts from r_gaeb_1 to
        /// r_gaeb_7.
        /// </summary>
        private const string STR_CREATEVIEW_BIET = "CREATE VIEW"
            + " sv_gaeb_biet"
            + " (c_gaeb_table, c_adr_ort, Ansprechpartner, c_adr_btx, "
            + " c_adr_fax, c_adr_name1, c_adr_name2, c_adr_plz, c_adr_tel1, c_adr_strasse, c_adr_steuerid,"
            + " r_biet_netto, r_biet_mwst, r_biet_brutto, r_biet_nachlass, r_biet_nachlasssum, r_biet_mwstsum, r_biet_nettoangeb )"
            + " AS SELECT c_gaeb_table,c_gaeb_1,"
            + "   c_gaeb_2, c_gaeb_3, c_gaeb_4,"
            + "   c_gaeb_5, c_gaeb_6, c_gaeb_7,"
            + "   c_gaeb_8, c_gaeb_9, c_gaeb_10,"
            + "   r_gaeb_1, r_gaeb_2, r_gaeb_3,"
            + "   r_gaeb_4, r_gaeb_5, r_gaeb_6, r_gaeb_7 "
            + " FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'se_biet'";


        /* Appendic */
        private const string STR_CREATEVIEW_APP = "CREATE VIEW"
            + " sv_gaeb_app"
            + " (c_gaeb_table, tit_nummer, lpo_nummer,"
            + " r_app_qty, r_app_qtypcnt, c_app_ctlgtyp,"
            + " c_app_lokalit, c_app_lokalnr )"
            + " AS SELECT c_gaeb_table, i_gaeb_1,"
            + "   i_gaeb_2, r_gaeb_1, r_gaeb_2,"
            + "   c_gaeb_1, c_gaeb_2, c_gaeb_3"
            + "  FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'pe_app'";


        /// <summary>
        /// Reads only the first six double slots; these rows expose no character or integer slots.
        /// </summary>
        private const string STR_CREATEVIEW_PRJAN = "CREATE VIEW"
            + " sv_gaeb_prjan"
            + " (c_gaeb_table, r_prjan_pauschal, r_prjan_nachlass, r_prjan_netto, r_prjan_mwstsum, r_prjan_brutto, r_prjan_nettoangeb )"
            + " AS SELECT c_gaeb_table, r_gaeb_1,"
            + "   r_gaeb_2, r_gaeb_3, r_gaeb_4,"
            + "   r_gaeb_5, r_gaeb_6"
            + "  FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'pe_prjan'";


        /// <summary>
        /// Skips c_gaeb_3; the tail comes from c_gaeb_4. Here tit_nummer and lpo_nummer are
        /// i_gaeb_1 and i_gaeb_2, whereas the position view takes lpo_nummer from i_gaeb_6.
        /// </summary>
        private const string STR_CREATEVIEW_TEXTERG = "CREATE VIEW"
            + " sv_gaeb_texterg"
            + " (c_gaeb_table, tit_nummer, lpo_nummer, c_texterg_id, c_texterg_caption,"
            + " l_texterg_body, c_texterg_tail )"
            + " AS SELECT c_gaeb_table, i_gaeb_1,"
            + "   i_gaeb_2, c_gaeb_1, c_gaeb_2,"
            + "   l_gaeb_1, c_gaeb_4"
            + "  FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'pe_texterg'";


        /// <summary>
        /// Reuses the sv_gaeb_lvs slots for the project and level names (c_gaeb_6 to c_gaeb_12) and
        /// keeps c_gaeb_1 and c_gaeb_2 as c_lvs_bezeich and c_lvs_ordnung. However, c_gaeb_3, the
        /// currency column in sv_gaeb_lvs, becomes c_reb_version here. The sv_gaeb_lvs pattern
        /// 'pe_lvs' has no %, so it does not pick up these longer 'pe_lvs_x31' tags.
        /// </summary>
        private const string STR_CREATEVIEW_LVS_X31 = "CREATE VIEW"
            + " sv_gaeb_lvs_x31"
            + " (c_gaeb_table, c_lvs_ordnung, c_reb_version,"
            + " c_projektbez, c_projektkuerzel, c_ebenebez1, c_ebenebez2, c_ebenebez3,"
            + " c_ebenebez4, c_ebenebez5, c_lvs_bezeich)"
            + " AS SELECT c_gaeb_table, c_gaeb_2,"
            + "   c_gaeb_3, c_gaeb_6, c_gaeb_7,"
            + "   c_gaeb_8, c_gaeb_9, c_gaeb_10,"
            + "   c_gaeb_11, c_gaeb_12, c_gaeb_1"
            + "  FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'pe_lvs_x31'";


        /// <summary>
        /// Exposes only the tag, c_gaeb_1 as c_lpo_ordnung and c_gaeb_2 as c_x31_zeile.
        /// </summary>
        private const string STR_CREATEVIEW_X31 = "CREATE VIEW"
            + " sv_gaeb_x31"
            + " (c_gaeb_table, c_lpo_ordnung, c_x31_zeile)"
            + " AS SELECT c_gaeb_table, c_gaeb_1,"
            + "   c_gaeb_2"
            + "  FROM te_gaeb"
            + " WHERE c_gaeb_table LIKE 'pe_x31'";
        		
		
		
		
        /// <summary>
        /// Suffix from the constructor, appended to every table and view name.
        /// </summary>
        private string sG_Pid = "";
        /// <summary>
        /// Message of the most recent failure. CreateAll clears it after an accepted drop.
        /// </summary>
        private string sG_Error = "";

        private string sG_Tablename = "";
        private string sG_Viewname = "";

        /// <summary>
        /// Example: id 42 gives table te_gaeb42 and view prefix sv_gaeb_42, so sv_gaeb_lvs becomes
        /// sv_gaeb_42_lvs.
        /// </summary>
        public CTableView(string sP_Pid)
        {
            sG_Pid = sP_Pid;
            sG_Tablename = "te_gaeb" + sG_Pid;
            sG_Viewname = "sv_gaeb_" + sG_Pid;
        }
        public string Error
        {
            get { return sG_Error; }
            set { sG_Error = value; }
        }

        /// <summary>
        /// Plain text replacement: te_gaeb first, then sv_gaeb. Column names such as c_gaeb_1 or
        /// c_gaeb_table contain neither string, so only object names change. An empty id leaves
        /// te_gaeb as it is but turns sv_gaeb_lvs into sv_gaeb__lvs.
        /// </summary>
        public string Get_Command(string sP_Statement)
        {
            string s = sP_Statement.Replace("te_gaeb", sG_Tablename);
            s = s.Replace("sv_gaeb", sG_Viewname);
            return s;
        }

        /// <summary>
        /// Returns true only if the drop is accepted and the table and all thirteen views are
        /// created. The table must come before the views because each view selects from it.
        /// </summary>
        public bool CreateAll()
        {
            bool bReturn = false;
            try
            {
                int i = 0;
                i = Create(STR_DROPTABLE);
                // Besides 0, code 601 from the drop is accepted. Any other code ends CreateAll
                // with false before the table is created.
                if (i == 0 || i == 601)
                {
                    // Clears the message left by an accepted drop failure, so Error reports only
                    // later steps.
                    Error = "";
                    if (Create(STR_CREATETABLE) == 0)
                    {
                        if (Create(STR_CREATEVIEW_LPO) == 0)
                        {
                            if (Create(STR_CREATEVIEW_LVS) == 0)
                            {
                                if (Create(STR_CREATEVIEW_PSP) == 0)
                                {
                                    if (Create(STR_CREATEVIEW_TIT) == 0)
                                    {
                                        if (Create(STR_CREATEVIEW_ERR) == 0)
                                        {
                                            if (Create(STR_CREATEVIEW_INFO) == 0)
                                            {
                                                if (Create(STR_CREATEVIEW_ADR) == 0)
                                                {
                                                    if (Create(STR_CREATEVIEW_BIET) == 0)
                                                    {
                                                        if (Create(STR_CREATEVIEW_APP) == 0)
                                                        {
                                                            if (Create(STR_CREATEVIEW_PRJAN) == 0)
                                                            {
                                                                if (Create(STR_CREATEVIEW_TEXTERG) == 0)
                                                                {
                                                                    if (Create(STR_CREATEVIEW_X31) == 0)
                                                                    {
                                                                        if (Create(STR_CREATEVIEW_LVS_X31) == 0)
                                                                        {
                                                                            bReturn = true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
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
                Error = "CreateAll " + ex.Message;
                bReturn = false;
            }
            finally
            {
                // Logs whenever the result is false, whether a step failed or an exception was
                // caught; the details stay in Error.
                if (!bReturn) CGlobal.clLog.WriteAlways("CreateAll", "Mit Fehler beendet");
            }

            return bReturn;
        }

        /// <summary>
        /// Runs one statement after Get_Command renames it. Returns 0 on success, otherwise a
        /// negative value or a database error code. Execution failures do not propagate: each
        /// becomes a code, an Error message and a log entry.
        /// </summary>
        public int Create(string sP_Statement )
        {
            int iReturn = 0;
            try
            {
                CDB clDB = new CDB();
                // A non-empty string from Execute counts as a failure even without an exception,
                // and gives -2.
                if (clDB.Execute(Get_Command(sP_Statement))!="")
                {
                    // The message shows the statement before renaming, so it names te_gaeb and
                    // sv_gaeb without the id.
                    Error = "CTableView.Create\r\n" + sP_Statement + "\r\nFehler bei der Ausführung";
                    CGlobal.clLog.Write("CTableView.Create", Error);
                    iReturn =  -2; 
                }
                
            }
            catch (OdbcException exODBC)
            {
                // If the ODBC error text does not parse as a number, or parses as 0, the result
                // becomes -2, so a caught ODBC error never reads as success.
                Int32.TryParse(CException.GetODBCError(exODBC), out iReturn);
                iReturn =  iReturn == 0 ? -2 : iReturn;
                // Drop statements are logged with CLog.LogMode.NoDbInsert; all other statements
                // use the logger's default mode.
                Error = "ODBC Statement:" + sP_Statement + " Return:" + iReturn.ToString();
                // ok wenn die Tabelle nicht da ist, die wollen wir erstellen
                if (sP_Statement.ToUpper().Contains("DROP TABLE")) CGlobal.clLog.WriteException("CTableView.Create", exODBC, Error, CLog.LogMode.NoDbInsert);
                else CGlobal.clLog.WriteException("CTableView.Create", exODBC, Error);
            }
            catch (Exception exc)
            {

                // Only an inner exception of exactly this type supplies its ErrorCode. A subclass,
                // or any other exception, gives -1.
                if (exc.InnerException!=null && exc.InnerException.GetType() == typeof(Gupta.SQLBase.Data.SQLBaseException))
                {
                    Gupta.SQLBase.Data.SQLBaseException clDB_e = exc.InnerException as Gupta.SQLBase.Data.SQLBaseException;
                    iReturn = clDB_e.ErrorCode;
                }
                else
                {
                    iReturn = -1;

                }
                Error = "Statement:" + sP_Statement + " Return:" + iReturn.ToString() + " Exception " + exc.Message;
                // ok wenn die Tabelle nicht da ist, die wollen wir erstellen
                if (sP_Statement.ToUpper().Contains("DROP TABLE")) CGlobal.clLog.WriteException("CTableView.Create", exc, Error, CLog.LogMode.NoDbInsert);
                else CGlobal.clLog.WriteException("CTableView.Create", exc, Error);
            }

            return iReturn;
        }

    }
}

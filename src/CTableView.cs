/*
 * Builds a staging table and a set of views over it, with names derived from the id passed to the
 * constructor. Each view shows one kind of record under readable column names. Every view filters
 * te_gaeb on the text in c_gaeb_table and renames some of its generic columns: c_gaeb_n for text,
 * r_gaeb_n for doubles, i_gaeb_n for integers and l_gaeb_n for long text. CreateAll drops the old
 * table, creates the new one, then creates the views one after another through Create, stopping at
 * the first failure. Create rewrites each statement for the id with Get_Command before running it,
 * and reports failures through Error and a numeric code.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.Odbc;
using Gupta.SQLBase.Data;
using GaebToolBoxV330;
namespace JalnoNix
{
    /// <summary>
    /// Holds only the id-based table and view names and the last error text, so one instance can
    /// run several Create calls for the same id.
    /// </summary>
    class CTableView
    {
        /// <summary>
        /// Written against the base name; Get_Command turns it into the id-specific table before it
        /// runs. CreateAll accepts either 0 or 601 from this step.
        /// </summary>
        const string STR_DROPTABLE = "DROP TABLE te_gaeb";
        /// <summary>
        /// One row layout serves every record kind. c_gaeb_table holds the kind as text of up to 20
        /// characters. It is followed by 23 CHAR(250) slots, 15 DOUBLE PRECISION slots, 7 INTEGER
        /// slots and 2 LONG VARCHAR slots. A view can only name slots that exist here, so a new
        /// view column needs a matching column here first.
        /// </summary>
        const string STR_CREATETABLE = "CREATE TABLE te_gaeb (c_gaeb_table CHAR (20),c_gaeb_1 CHAR(250),c_gaeb_2 CHAR(250),c_gaeb_3 CHAR(250),c_gaeb_4 CHAR(250),c_gaeb_5 CHAR(250),c_gaeb_6 CHAR(250),c_gaeb_7 CHAR(250),c_gaeb_8 CHAR(250),c_gaeb_9 CHAR(250),c_gaeb_10 CHAR(250),c_gaeb_11 CHAR(250),c_gaeb_12 CHAR(250),c_gaeb_13 CHAR(250),c_gaeb_14 CHAR(250),c_gaeb_15 CHAR(250),c_gaeb_16 CHAR(250),c_gaeb_17 CHAR(250),c_gaeb_18 CHAR(250),c_gaeb_19 CHAR(250),c_gaeb_20 CHAR(250),c_gaeb_21 CHAR(250),c_gaeb_22 CHAR(250),c_gaeb_23 CHAR(250),r_gaeb_1 DOUBLE PRECISION,r_gaeb_2 DOUBLE PRECISION,r_gaeb_3 DOUBLE PRECISION,r_gaeb_4 DOUBLE PRECISION,r_gaeb_5 DOUBLE PRECISION,r_gaeb_6 DOUBLE PRECISION,r_gaeb_7 DOUBLE PRECISION,r_gaeb_8 DOUBLE PRECISION,r_gaeb_9 DOUBLE PRECISION,r_gaeb_10 DOUBLE PRECISION,r_gaeb_11 DOUBLE PRECISION,r_gaeb_12 DOUBLE PRECISION,r_gaeb_13 DOUBLE PRECISION,r_gaeb_14 DOUBLE PRECISION,r_gaeb_15 DOUBLE PRECISION,i_gaeb_1 INTEGER,i_gaeb_2 INTEGER,i_gaeb_3 INTEGER,i_gaeb_4 INTEGER,i_gaeb_5 INTEGER,i_gaeb_6 INTEGER,i_gaeb_7 INTEGER,l_gaeb_1 LONG VARCHAR,l_gaeb_2 LONG VARCHAR) PCTFREE 10";
        /// <summary>
        /// Each view's column list is paired by position with its SELECT list, so both lists must
        /// have the same length. Here c_lvs_bezeich reads c_gaeb_1, l_lvs_vorwort reads l_gaeb_1
        /// and r_lvs_mwst reads r_gaeb_1. Rows of kind 'pe_lvs' must carry their values in exactly
        /// these slots for the view to read them correctly.
        /// </summary>
        const string STR_CREATEVIEW_LVS = "CREATE VIEW sv_gaeb_lvs  (c_gaeb_table, c_lvs_bezeich, c_lvs_ordnung, c_waehrung, c_lvs_gaeboz, l_lvs_vorwort, i_lvs_textlen, i_lvs_kstnr, c_waehrungbez, c_projektbez, c_projektkuerzel, c_ebenebez1, c_ebenebez2, c_ebenebez3, c_ebenebez4, c_ebenebez5, r_lvs_mwst, r_lvs_sonstp, c_lvs_kstbez1, c_lvs_kstbez2, c_lvs_kstbez3, c_lvs_kstbez4, c_lvs_kstbez5, c_lvs_kstbez6, c_lvs_angebdat, c_lvs_zuschldat, l_lvs_nachsatz, c_lvs_bestellnr, c_lvs_besttitel, d_lvs_vertrag, r_totalnet, r_totafterdisc, r_total, r_vat, r_discountpcnt, r_discountamt, r_Totalsum, r_vatamount, r_totalgross ) AS " +
                          "SELECT c_gaeb_table, c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, l_gaeb_1, i_gaeb_1, i_gaeb_2, c_gaeb_5, c_gaeb_6, c_gaeb_7, c_gaeb_8, c_gaeb_9, c_gaeb_10, c_gaeb_11, c_gaeb_12, r_gaeb_1, r_gaeb_2, c_gaeb_13, c_gaeb_14, c_gaeb_15, c_gaeb_16, c_gaeb_17, c_gaeb_18, c_gaeb_19, c_gaeb_20, l_gaeb_2, c_gaeb_21, c_gaeb_22, c_gaeb_23, r_gaeb_3, r_gaeb_4, r_gaeb_5, r_gaeb_6, r_gaeb_7, r_gaeb_8, r_gaeb_9, r_gaeb_10, r_gaeb_11 " +
                           "FROM te_gaeb WHERE c_gaeb_table LIKE 'pe_lvs'";

        /// <summary>
        /// The title number comes from i_gaeb_1. The amounts from r_tit_sonstp to r_totalgross map
        /// in order onto r_gaeb_1 to r_gaeb_11.
        /// </summary>
        const string STR_CREATEVIEW_TIT = "CREATE VIEW sv_gaeb_tit (c_gaeb_table, tit_nummer, c_tit_ordnung, c_tit_bezeich, l_tit_tvor, i_tit_vorlen, r_tit_sonstp, r_tit_sonst, r_total, r_totalnet, r_totafterdisc, r_vat, r_discountpcnt, r_discountamt, r_Totalsum, r_vatamount, r_totalgross) AS " +
                           "SELECT c_gaeb_table, i_gaeb_1, c_gaeb_1, c_gaeb_2, l_gaeb_1, i_gaeb_2, r_gaeb_1, r_gaeb_2, r_gaeb_3, r_gaeb_4, r_gaeb_5, r_gaeb_6, r_gaeb_7, r_gaeb_8, r_gaeb_9, r_gaeb_10, r_gaeb_11 " +
                           "FROM te_gaeb WHERE c_gaeb_table LIKE 'pe_tit'";

        /// <summary>
        /// The slots here are not in strict sequence: c_lpo_lngtxtknz reads c_gaeb_14 while
        /// c_lpo_art reads c_gaeb_13, and r_lpo_vstd sits between integer slots. The view only
        /// renames slots and cannot detect a mismatch, so these pairings must stay in step with how
        /// 'pe_lpo' rows are filled.
        /// </summary>
        const string STR_CREATEVIEW_LPO = "CREATE VIEW sv_gaeb_lpo (c_gaeb_table, tit_nummer, c_lpo_ordnung, c_lpo_ktext01, c_lpo_ktext02, c_lpo_ktext03, c_lpo_ktext04, c_lpo_ktext05, c_lpo_ktext06, c_lpo_ktext07, c_lpo_ktext08, c_lpo_ktext09, c_lpo_ktext10, c_lpo_einheit, c_lpo_lngtxtknz, r_lpo_blankmenge, r_lpo_preis, r_lpo_gpreis, l_lpo_langtext, i_lpo_textlen, i_lpo_uposlfd, c_lpo_art, i_lpo_altnr, i_lpo_altlfd, lpo_nummer, r_lpo_vstd, i_lpo_kstnr, r_lpo_matkst, r_lpo_gerkst, r_lpo_fre1kst, r_lpo_fre2kst, r_lpo_fre3kst, r_lpo_sonstkst, r_lpo_lohnkst, r_lpo_frekst, r_lpo_minpreis, r_lpo_mitpreis, r_lpo_maxpreis, l_lpo_stlb) AS " +
                            "SELECT c_gaeb_table, i_gaeb_1, c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, c_gaeb_5, c_gaeb_6, c_gaeb_7, c_gaeb_8, c_gaeb_9, c_gaeb_10, c_gaeb_11, c_gaeb_12, c_gaeb_14, r_gaeb_1, r_gaeb_2, r_gaeb_3, l_gaeb_1, i_gaeb_2, i_gaeb_3, c_gaeb_13, i_gaeb_4, i_gaeb_5, i_gaeb_6, r_gaeb_4, i_gaeb_7, r_gaeb_5, r_gaeb_6, r_gaeb_7, r_gaeb_8, r_gaeb_9, r_gaeb_10, r_gaeb_11, r_gaeb_12,  r_gaeb_13, r_gaeb_14, r_gaeb_15, l_gaeb_2 " +
                            "FROM te_gaeb WHERE c_gaeb_table LIKE 'pe_lpo'";

        /// <summary>
        /// Uses the same slots as the 'pe_lpo' layout for the columns both share: c_gaeb_1,
        /// i_gaeb_1, i_gaeb_3 to i_gaeb_6 and c_gaeb_13. Its r_psp_epreis and r_psp_gespreis read
        /// r_gaeb_2 and r_gaeb_3, the slots the LPO view calls r_lpo_preis and r_lpo_gpreis.
        /// </summary>
        const string STR_CREATEVIEW_PSP = "CREATE VIEW sv_gaeb_psp (c_gaeb_table, tit_nummer, c_lpo_ordnung, r_psp_epreis, r_psp_gespreis, i_lpo_uposlfd, c_lpo_art, i_lpo_altnr, i_lpo_altlfd, lpo_nummer ) AS " +
                           "SELECT c_gaeb_table, i_gaeb_1, c_gaeb_1, r_gaeb_2, r_gaeb_3, i_gaeb_3, c_gaeb_13, i_gaeb_4, i_gaeb_5, i_gaeb_6 " +
                           "FROM te_gaeb WHERE c_gaeb_table LIKE 'pe_psp'";

        /// <summary>
        /// Unlike the other views, this one does not expose c_gaeb_table. Its rows are still chosen
        /// by the 'error' kind.
        /// </summary>
        const string STR_CREATEVIEW_ERR = "CREATE VIEW sv_gaeb_error ( text, typ, code, messagecode, column, row, typnum , codenum, messagecodenum, langtext ) AS " +
                            "SELECT c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, i_gaeb_1, i_gaeb_2, i_gaeb_3, i_gaeb_4, i_gaeb_5, l_gaeb_1 " +
                            "FROM te_gaeb WHERE c_gaeb_table LIKE 'error'";

        /// <summary>
        /// Apart from the text slots c_gaeb_1 to c_gaeb_19, Dateilaenge is the only numeric column
        /// here, read from r_gaeb_1.
        /// </summary>
        const string STR_CREATEVIEW_INFO = "CREATE VIEW sv_gaeb_info ( c_gaeb_table, Ordnung, Bezeichnung, Waehrung, Kennung, Projektname, KurzLang, MitPreise, Version, " +
                            "LVDatum, AngDatum, ZuDatum, WaehrungsKuerzel, ToolboxVersion, Dateilaenge, KennungBez, ProgName, FileType, LblTime, Date, Time ) AS " +
                            "SELECT c_gaeb_table, c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, c_gaeb_5, c_gaeb_6, c_gaeb_7, c_gaeb_8, c_gaeb_9, c_gaeb_10, c_gaeb_11, c_gaeb_12, c_gaeb_13, r_gaeb_1, c_gaeb_14, c_gaeb_15, c_gaeb_16, c_gaeb_17, c_gaeb_18, c_gaeb_19 " +
                            "FROM te_gaeb WHERE c_gaeb_table LIKE 'info'";

        /// <summary>
        /// Address rows use the first eleven text slots in order, ending with c_adr_typ_adresse in
        /// c_gaeb_11.
        /// </summary>
        const string STR_CREATEVIEW_ADR = "CREATE VIEW sv_gaeb_adr (c_gaeb_table, c_adr_ort, Ansprechpartner, c_adr_btx, c_adr_fax, c_adr_name1, c_adr_name2, c_adr_plz, c_adr_tel1, c_adr_strasse, c_adr_steuerid, c_adr_typ_adresse ) AS " +
                            "SELECT c_gaeb_table,c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, c_gaeb_5, c_gaeb_6, c_gaeb_7, c_gaeb_8, c_gaeb_9, c_gaeb_10, c_gaeb_11 " +
                            "FROM te_gaeb WHERE c_gaeb_table LIKE 'se_adr'";

        /// <summary>
        /// Shares the first ten address slots with the 'se_adr' layout. In place of the address
        /// type it adds seven amounts, r_gaeb_1 to r_gaeb_7.
        /// </summary>
        const string STR_CREATEVIEW_BIET = "CREATE VIEW sv_gaeb_biet (c_gaeb_table, c_adr_ort, Ansprechpartner, c_adr_btx, c_adr_fax, c_adr_name1, c_adr_name2, c_adr_plz, c_adr_tel1, c_adr_strasse, c_adr_steuerid, r_biet_netto, r_biet_mwst, r_biet_brutto, r_biet_nachlass, r_biet_nachlasssum, r_biet_mwstsum, r_biet_nettoangeb ) AS " +
                            "SELECT c_gaeb_table,c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, c_gaeb_5, c_gaeb_6, c_gaeb_7, c_gaeb_8, c_gaeb_9, c_gaeb_10, r_gaeb_1, r_gaeb_2, r_gaeb_3, r_gaeb_4, r_gaeb_5, r_gaeb_6, r_gaeb_7 " +
                            "FROM te_gaeb WHERE c_gaeb_table LIKE 'se_biet'";

        /// <summary>
        /// Ties each quantity row to a title and a position through i_gaeb_1 and i_gaeb_2.
        /// </summary>
        const string STR_CREATEVIEW_APP = "CREATE VIEW sv_gaeb_app (c_gaeb_table, tit_nummer, lpo_nummer, r_app_qty, r_app_qtypcnt, c_app_ctlgtyp, c_app_lokalit, c_app_lokalnr ) AS " +
                            "SELECT c_gaeb_table, i_gaeb_1, i_gaeb_2, r_gaeb_1, r_gaeb_2, c_gaeb_1, c_gaeb_2, c_gaeb_3 " +
                            "FROM te_gaeb WHERE c_gaeb_table LIKE 'pe_app'";

        /// <summary>
        /// Reads only the six amounts r_gaeb_1 to r_gaeb_6; no text slots are used.
        /// </summary>
        const string STR_CREATEVIEW_PRJAN = "CREATE VIEW sv_gaeb_prjan (c_gaeb_table, r_prjan_pauschal, r_prjan_nachlass, r_prjan_netto, r_prjan_mwstsum, r_prjan_brutto, r_prjan_nettoangeb ) AS " +
                            "SELECT c_gaeb_table, r_gaeb_1, r_gaeb_2, r_gaeb_3, r_gaeb_4, r_gaeb_5, r_gaeb_6 " +
                            "FROM te_gaeb WHERE c_gaeb_table LIKE 'pe_prjan'";

        /// <summary>
        /// c_gaeb_3 is skipped: c_texterg_tail reads c_gaeb_4.
        /// </summary>
        const string STR_CREATEVIEW_TEXTERG = "CREATE VIEW sv_gaeb_texterg (c_gaeb_table, tit_nummer, lpo_nummer, c_texterg_id, c_texterg_caption, l_texterg_body, c_texterg_tail ) AS " +
                            "SELECT c_gaeb_table, i_gaeb_1, i_gaeb_2, c_gaeb_1, c_gaeb_2, l_gaeb_1, c_gaeb_4 " +
                            "FROM te_gaeb WHERE c_gaeb_table LIKE 'pe_texterg'";

        /// <summary>
        /// Uses the same slots as the 'pe_lvs' layout under its own kind: c_gaeb_1 for the name,
        /// c_gaeb_2 for the ordering, and c_gaeb_6 to c_gaeb_12 for project and level names. In
        /// addition, c_gaeb_3 is read as c_reb_version.
        /// </summary>
        const string STR_CREATEVIEW_LVS_X31 = "CREATE VIEW sv_gaeb_lvs_x31 (c_gaeb_table, c_lvs_ordnung, c_reb_version, c_projektbez, c_projektkuerzel, c_ebenebez1, c_ebenebez2, c_ebenebez3, c_ebenebez4, c_ebenebez5, c_lvs_bezeich) AS " +
          "SELECT c_gaeb_table, c_gaeb_2, c_gaeb_3, c_gaeb_6, c_gaeb_7, c_gaeb_8, c_gaeb_9, c_gaeb_10, c_gaeb_11, c_gaeb_12, c_gaeb_1 FROM te_gaeb WHERE c_gaeb_table LIKE 'pe_lvs_x31'";

        /// <summary>
        /// Holds one text line per row in c_gaeb_2, keyed by the ordering text in c_gaeb_1.
        /// </summary>
        const string STR_CREATEVIEW_X31 = "CREATE VIEW sv_gaeb_x31 (c_gaeb_table, c_lpo_ordnung, c_x31_zeile) AS " +
          "SELECT c_gaeb_table, c_gaeb_1, c_gaeb_2 FROM te_gaeb WHERE c_gaeb_table LIKE 'pe_x31'";

        /// <summary>
        /// The date-named columns are read from text slots, so they come out as CHAR(250) values,
        /// not as date types.
        /// </summary>
        const string SQL_CREATEVIEW_INV_HEADER = "CREATE VIEW sv_gaeb_inv_header  (c_gaeb_table, c_ral_nr, d_ral_datum, c_rech_type, d_ral_blei, d_ral_elei, r_brutto) AS "
         + "SELECT c_gaeb_table, c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, c_gaeb_5, r_gaeb_1 "
         + "FROM te_gaeb WHERE c_gaeb_table LIKE 'inv_header'";

        /// <summary>
        /// The last two columns are out of slot order: c_adr_ustidnr reads c_gaeb_12 and
        /// c_adr_typ_adresse reads c_gaeb_11. This keeps the type in the same slot as in the
        /// 'se_adr' view.
        /// </summary>
        const string SQL_CREATEVIEW_INV_CREATOR = "CREATE VIEW sv_gaeb_inv_creator (c_gaeb_table, c_adr_ort, Ansprechpartner, c_adr_btx, c_adr_fax, c_adr_name1, c_adr_name2, c_adr_plz, c_adr_tel1, c_adr_strasse, c_adr_steuerid, c_adr_ustidnr, c_adr_typ_adresse ) AS "
             + "SELECT c_gaeb_table,c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, c_gaeb_5, c_gaeb_6, c_gaeb_7, c_gaeb_8, c_gaeb_9, c_gaeb_10, c_gaeb_12, c_gaeb_11 "
             + "FROM te_gaeb WHERE c_gaeb_table LIKE 'inv_creator'";

        /// <summary>
        /// Uses the same slot mapping as the creator view, under the 'inv_recipient' kind.
        /// </summary>
        const string SQL_CREATEVIEW_INV_RECIPIENT = "CREATE VIEW sv_gaeb_inv_recipient (c_gaeb_table, c_adr_ort, Ansprechpartner, c_adr_btx, c_adr_fax, c_adr_name1, c_adr_name2, c_adr_plz, c_adr_tel1, c_adr_strasse, c_adr_steuerid, c_adr_ustidnr, c_adr_typ_adresse ) AS "
                                          + "SELECT c_gaeb_table,c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, c_gaeb_5, c_gaeb_6, c_gaeb_7, c_gaeb_8, c_gaeb_9, c_gaeb_10, c_gaeb_12, c_gaeb_11 "
                                          + "FROM te_gaeb WHERE c_gaeb_table LIKE 'inv_recipient'";

        /// <summary>
        /// c_counterclaim reads c_gaeb_3, listed after the two amounts.
        /// </summary>
        const string SQL_CREATEVIEW_INV_SHARE = "CREATE VIEW sv_gaeb_inv_share (c_gaeb_table, c_type, c_text, r_Total, r_percent, c_counterclaim) AS "
                                              + "SELECT c_gaeb_table,c_gaeb_1, c_gaeb_2, r_gaeb_1, r_gaeb_2, c_gaeb_3 "
                                              + "FROM te_gaeb WHERE c_gaeb_table LIKE 'inv_share'";

        /// <summary>
        /// The view created is named sv_gaeb_inv_term, and its rows are of kind 'inv_term'.
        /// </summary>
        const string SQL_CREATEVIEW_INV_TERMS = "CREATE VIEW sv_gaeb_inv_term (c_gaeb_table, c_zahlungsfrist, d_zahlungsziel, r_percent) AS "
                                           + "SELECT c_gaeb_table,c_gaeb_1, c_gaeb_2, r_gaeb_1 "
                                           + "FROM te_gaeb WHERE c_gaeb_table LIKE 'inv_term'";

        /// <summary>
        /// The amounts come first, in r_gaeb_1 to r_gaeb_4. d_zahlungsdatum is read from a text
        /// slot, c_gaeb_1.
        /// </summary>
        const string SQL_CREATEVIEW_INV_PAYMENT = "CREATE VIEW sv_gaeb_inv_payment (c_gaeb_table, r_sum_mwst, r_sum_skonto, r_sum_mwst_skonto, r_netto, d_zahlungsdatum, c_zahlungstyp, c_rechnr, c_zahlnr, c_bemerkung) AS "
                                               + "SELECT c_gaeb_table, r_gaeb_1, r_gaeb_2, r_gaeb_3, r_gaeb_4, c_gaeb_1, c_gaeb_2, c_gaeb_3, c_gaeb_4, c_gaeb_5 "
                                               + "FROM te_gaeb WHERE c_gaeb_table LIKE 'inv_payment'";

        /// <summary>
        /// The id given to the constructor; it is appended to both base names.
        /// </summary>
        string sG_Pid="";
        /// <summary>
        /// Last error text. Create overwrites it on each failure, and CreateAll clears it after the
        /// drop step.
        /// </summary>
        string sG_Error="";
        /// <summary>
        /// "te_gaeb" followed directly by the id, with no separator.
        /// </summary>
        string sG_Tablename = "";
        /// <summary>
        /// "sv_gaeb_" followed by the id. The trailing underscore makes view names come out as
        /// sv_gaeb_&lt;id&gt;_lvs and similar.
        /// </summary>
        string sG_Viewname = "";

        //-----------------------------------------------------------------------------
        public CTableView(string sP_Pid)
        {
            sG_Pid = sP_Pid;
            // With id "12" this gives te_gaeb12, and the next line gives sv_gaeb_12.
            sG_Tablename = "te_gaeb"+sG_Pid;
	        sG_Viewname  = "sv_gaeb_"+sG_Pid;
        }
        //-----------------------------------------------------------------------------
        public string Error
        {
            // Read by callers after a false or non-zero result. The public setter also lets a
            // caller clear it.
            get { return sG_Error; }
            set { sG_Error = value; }
        }
        //-----------------------------------------------------------------------------
        public string Get_Command(string sP_Statement)
        {
          // Plain text replacement over the whole statement, including column lists and literals.
          // No column name or kind literal may therefore contain "te_gaeb" or "sv_gaeb". With id
          // "12", "FROM te_gaeb" becomes "FROM te_gaeb12" and "CREATE VIEW sv_gaeb_tit" becomes
          // "CREATE VIEW sv_gaeb_12_tit". A null statement throws at the first Replace.
          return sP_Statement.Replace("te_gaeb", sG_Tablename).Replace("sv_gaeb", sG_Viewname);
        }
        //-----------------------------------------------------------------------------
        public bool CreateAll()
        {
          // Stays false unless the last view is created, so any early stop or caught exception
          // returns false.
          bool bT_Ok = false;
            try
            {
                int iT_Ok = 0;

                // Drop Tabelle
                iT_Ok = Create(STR_DROPTABLE);
                // Only 0 or 601 from the drop lets the chain continue. Any other code, including
                // -1 and -2 from Create, ends the run before anything is created.
                if (iT_Ok == 0 || iT_Ok == 601)
                {
                    // Clears the text Create stored when the drop returned 601, so a later full
                    // success leaves Error empty.
                    Error = "";

                    // Table anlegen
                    if (Create(STR_CREATETABLE) == 0)
                    {
                        // View 1 Create
                        if (Create(STR_CREATEVIEW_LPO) == 0)
                        {
                            // View 2 Create
                            if (Create(STR_CREATEVIEW_LVS) == 0)
                            {
                                // View 3 Create
                                if (Create(STR_CREATEVIEW_PSP) == 0)
                                {
                                    // View 4 Create
                                    if (Create(STR_CREATEVIEW_TIT) == 0)
                                    {
                                        // View 5 Create
                                        if (Create(STR_CREATEVIEW_ERR) == 0)
                                        {
                                            // View 6 Create
                                            if (Create(STR_CREATEVIEW_INFO) == 0)
                                            {
                                                // View 7 Create
                                                if (Create(STR_CREATEVIEW_ADR) == 0)
                                                {
                                                    // View 8 Create
                                                    if (Create(STR_CREATEVIEW_BIET) == 0)
                                                    {
                                                        // View 9 Create
                                                        if (Create(STR_CREATEVIEW_APP) == 0)
                                                        {
                                                            // View 10 Create
                                                            if (Create(STR_CREATEVIEW_PRJAN) == 0)
                                                            {
                                                                // View 11 Create
                                                                if (Create(STR_CREATEVIEW_TEXTERG) == 0)
                                                                {
                                                                    // View 12 Create
                                                                    if (Create(STR_CREATEVIEW_X31) == 0)
                                                                    {
                                                                        // View 13 Create
                                                                        if (Create(STR_CREATEVIEW_LVS_X31) == 0)
                                                                        {
                                                                            // View 14 Create
                                                                            if (Create(SQL_CREATEVIEW_INV_HEADER) == 0)
                                                                            {
                                                                                // View 15 Create
                                                                                if (Create(SQL_CREATEVIEW_INV_CREATOR) == 0)
                                                                                {
                                                                                    // View 16 Create
                                                                                    if (Create(SQL_CREATEVIEW_INV_RECIPIENT) == 0)
                                                                                    {
                                                                                        // View 17 Create
                                                                                        if (Create(SQL_CREATEVIEW_INV_SHARE) == 0)
                                                                                        {
                                                                                            // View 18 Create
                                                                                            if (Create(SQL_CREATEVIEW_INV_TERMS) == 0)
                                                                                            {
                                                                                                // View 19 Create
                                                                                                if (Create(SQL_CREATEVIEW_INV_PAYMENT) == 0)
                                                                                                {
                                                                                                    // Reached only after the table and all nineteen
                                                                                                    // views returned 0, in the fixed order above. A
                                                                                                    // failure at view n ends the chain, and the method
                                                                                                    // does not remove the table or views 1 to n-1.
                                                                                                    bT_Ok = true;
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
                                }
                            }
                        }
                    } // End Text Create   
                } // End DROP Table
            }
            catch (Exception ex)
            {
                // Create catches exceptions from its own statements. Anything that still escapes
                // is recorded here, with the method name in front.
                Error = "CreateAll " + ex.Message;
                bT_Ok = false;
            }
            finally
            {
                  // Runs on both the normal and the exception path, so every unsuccessful run adds
                  // one WriteAlways entry wherever it stopped.
                  if (!bT_Ok)
                      CGlobal.clLog.WriteAlways("CreateAll", "Mit Fehler beendet");
            }
            return bT_Ok;
        }

        //-----------------------------------------------------------------------------
        public int Create(string sP_Statement)
        {
            // 0 means success. Failures return -2, -1 or a database error code set by the handlers
            // below.
            int iT_Ret = 0;
            try
            {
                // A new CDB is created for every statement.
                CDB clDB = new CDB();
                // Runs the id-specific text from Get_Command. sP_Statement stays in its base form,
                // and that base form is what the error texts show.
                string sT_Ret = clDB.Execute(Get_Command(sP_Statement));
                // A non-empty result from Execute counts as failure even without an exception, and
                // this path returns -2.
                if (sT_Ret != "")
                {
                    Error = "CTableView.Create\r\n" + sP_Statement + "\r\nFehler bei der Ausführung";
                    CGlobal.clLog.Write("CTableView.Create", Error);
                    iT_Ret = -2;
                }
            }
            catch (OdbcException ex)
            {
                // int.TryParse leaves iT_Ret at 0 when the text is not a number. For example, ""
                // gives 0 and "601" gives 601.
                int.TryParse(CException.GetODBCError(ex), out iT_Ret);
                // Maps 0 to -2 so that an ODBC exception is never reported as success. A parsed
                // non-zero code passes through unchanged.
                iT_Ret = iT_Ret == 0 ? -2 : iT_Ret;      // Aktuelle SQL-Nummer oder Powerbuilder
                Error = "ODBC Statement:"+sP_Statement+" Return:"+iT_Ret.ToString();
                // DROP statements are logged with LogMode.NoDbInsert, and all others with the
                // default overload. The check ignores case and looks at the base statement text.
                if (sP_Statement.ToUpper().Contains("DROP TABLE"))
                    CGlobal.clLog.WriteException("CTableView.Create", ex, Error, CLog.LogMode.NoDbInsert);
                else 
                    CGlobal.clLog.WriteException("CTableView.Create", ex, Error);
            }
            catch (Exception ex)
            {
              // Compares the exact runtime type, so a subclass of SQLBaseException does not match
              // and falls through to -1.
              if (ex.InnerException != null && ex.InnerException.GetType()==typeof(SQLBaseException))
              {
                SQLBaseException exT_SQL = ex.InnerException as SQLBaseException;
                // Returns the SQLBase error number itself, which is how CreateAll can see 601 from
                // a drop on this path.
                iT_Ret = exT_SQL.ErrorCode;
              }
              else
              {
                // -1 marks an exception that carries no database code, distinct from the -2 of the
                // ODBC and result-string paths.
                iT_Ret = -1;
              }
              // Unlike the ODBC branch, this text also includes the exception message.
              Error = "Statement:" + sP_Statement + " Return:" + iT_Ret.ToString() + " Exception " + ex.Message;
              if (sP_Statement.ToUpper().Contains("DROP TABLE"))
                      CGlobal.clLog.WriteException("CTableView.Create", ex, Error, CLog.LogMode.NoDbInsert);
              else
                CGlobal.clLog.WriteException("CTableView.Create", ex, Error);
            }
            // CreateAll treats only 0 as success, except at the drop step, where 601 is also
            // accepted.
            return iT_Ret;
        }
      //-----------------------------------------------------------------------------
    } // End der Klasse
}

/*
 * Stages the contents of GAEB files in one per-process database table and reads them back through
 * views for the import. Fkt_Init must run first: it checks the ODBC data source, sets the table
 * name te_gaeb plus the process id from COptionen, and can create the tables and views or drop the
 * error rows. Each Insert method binds one record's fields to generic typed columns through
 * CDbColumn and writes one row tagged by c_gaeb_table with its record kind; InsertLpo can write
 * several. FillDataset then loads each view into its own DataSet, which the count and table
 * properties read.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace JalnoNix
{
    /// <summary>
    /// Klasse zum Einfügen / Abfragen von GAEB-Daten
    /// </summary>
    internal class CGaeb
    {
        /// <summary>
        /// Dataset für den Import von GAEB-Dateien
        /// </summary>
        private DataSet stcG_Lvs = new DataSet();
        /// <summary>
        /// Each of these DataSets receives exactly one table, named after its view, when
        /// FillDataset or FillErrorDataset runs; until then it holds no table and the matching
        /// count property returns 0.
        /// </summary>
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
        private DataSet stcG_Inv_Header = new DataSet();
        private DataSet stcG_Inv_Creator = new DataSet();
        private DataSet stcG_Inv_Recipient = new DataSet();
        private DataSet stcG_Inv_Term = new DataSet();
        private DataSet stcG_Inv_Share = new DataSet();
        private DataSet stcG_Inv_Payment = new DataSet();
        /// <summary>
        /// These flags are field initializers, so they read COptionen.stcG_Optionen once, when the
        /// instance is built; later option changes do not affect an existing CGaeb. Each is true
        /// unless bInfo is set without bImport. Example: bImport false and bInfo true give false,
        /// so InsertLvs, InsertTit, InsertLpo, InsertApp, InsertPrjan and InsertX31 write nothing
        /// but still return true.
        /// </summary>
        private bool bG_InsertLvs = (COptionen.stcG_Optionen.bImport || !COptionen.stcG_Optionen.bInfo);
        private bool bG_InsertTit = (COptionen.stcG_Optionen.bImport || !COptionen.stcG_Optionen.bInfo);
        private bool bG_InsertLpo = (COptionen.stcG_Optionen.bImport || !COptionen.stcG_Optionen.bInfo);
        private bool bG_InsertApp = (COptionen.stcG_Optionen.bImport || !COptionen.stcG_Optionen.bInfo);
        private bool bG_InsertPrjan = (COptionen.stcG_Optionen.bImport || !COptionen.stcG_Optionen.bInfo);
        private bool bG_InsertX31 = (COptionen.stcG_Optionen.bImport || !COptionen.stcG_Optionen.bInfo);
        /// <summary>
        /// Address, text supplement, bidder, error and invoice rows are written whatever the
        /// options say.
        /// </summary>
        private bool bG_InsertAdr = true;
        private bool bG_InsertTexterg = true;
        private bool bG_InsertBiet = true;
        private bool bG_InsertError = true;
        private bool bG_InsertInvoice = true;
        /// <summary>
        /// Info rows are written if either bImport or bInfo is set. With both false, info rows are
        /// skipped while the content rows of the flags above are written, the reverse of the
        /// info-only case.
        /// </summary>
        private bool bG_InsertInfo = (COptionen.stcG_Optionen.bImport || COptionen.stcG_Optionen.bInfo);
        /// <summary>
        /// Last error message. Every failing method overwrites it and no successful call clears it,
        /// so it can still hold an older failure after later calls returned true.
        /// </summary>
        private String sG_Error = "";
        /// <summary>
        /// Staging table name, set only by Fkt_Init after a successful DSN check. Every INSERT and
        /// DELETE in this class concatenates it into its SQL, so Fkt_Init has to be called before
        /// any of them.
        /// </summary>
        private String sG_Table = "";
        /// <summary>
        /// One CDB instance serves all statements and dataset fills of this object.
        /// </summary>
        private CDB clDb = new CDB();
        /// <summary>
        /// Init-Level der Klasse
        /// </summary>
        public enum InitLevel
        {
            /// <summary>
            /// Only checks the data source and sets the table name.
            /// </summary>
            None = 0,
            /// <summary>
            /// Creates tables and views through CTableView and then removes all rows from the
            /// staging table.
            /// </summary>
            Create_Table = 1,
            /// <summary>
            /// Removes only the rows whose c_gaeb_table is the literal error, keeping the other
            /// staged rows.
            /// </summary>
            Delete_Error = 2

        }
        /// <summary>
        /// Init der Klasse ( Anlegen der notwendigen Tabellen und Views, löschen der Error-Tabelle )
        /// </summary>
        /// <param name="nP_Init">Init-Level</param>
        public void Fkt_Init(InitLevel nP_Init)
        {
            // Every exception raised in this block, including the ones thrown on purpose below,
            // ends in the catch, which prefixes the message with Fkt_Init: and throws a new
            // Exception carrying only that text, without the original as inner exception.
            try
            {
                // A result of 0 means the data source is usable; any other value leads to the
                // error branch, where 2 gets its own message.
                Int32 nP_CheckDsn = clDb.CheckDsn();
                if (nP_CheckDsn == 0)
                {
                    // Example: an sPid of 42 yields the table name te_gaeb42; the view names in
                    // FillDataset use the same sPid, as sv_gaeb_42_lvs and so on.
                    sG_Table = "te_gaeb" + COptionen.stcG_Optionen.sPid;
                    // CTableView is built in every case but only used for Create_Table.
                    CTableView clTableview = new CTableView(COptionen.stcG_Optionen.sPid);
                    if (nP_Init == InitLevel.Create_Table)
                    {
                        // Only when CreateAll reports success is the table emptied; a failure
                        // leaves any old rows in place and ends Fkt_Init with an exception.
                        if (clTableview.CreateAll() == true)
                        {
                            // The bool result is not checked here: if the delete fails, DeleteTemp
                            // records it in Error and the log, and Fkt_Init still finishes without
                            // throwing.
                            DeleteTemp();
                        }
                        else
                        {
                            // The message is logged here unconditionally, then replaced in the
                            // catch below by the prefixed version that the caller receives.
                            Error = "Fehler beim Einrichten der Tabellen";
                            CGlobal.clLog.WriteAlways("CGaeb", Error);
                            throw new Exception(Error);
                        }
                    }
                    else if (nP_Init == InitLevel.Delete_Error)
                    {
                        // As with DeleteTemp, a failed delete is only recorded in Error and the
                        // log and does not stop Fkt_Init.
                        DeleteError();
                    }

                }
                else
                {
                    // Any non-zero result from CheckDsn lands here and is logged before an
                    // exception is thrown.
                    Error = "Fehler beim Zugriff auf den ODBC Treiber";
                    CGlobal.clLog.WriteAlways("CGaeb", Error);
                    // For the value 2 both the thrown message and Error end up as Fkt_Init: IM002;
                    // any other non-zero value gives Fkt_Init: followed by the German driver
                    // message.
                    if (nP_CheckDsn == 2)
                        throw new Exception("IM002");
                    throw new Exception(Error);
                }
            }
            catch (System.Exception ex)
            {
                // Because Error is reassigned here, its final value always matches the message of
                // the exception thrown to the caller.
                Error = "Fkt_Init: " + ex.Message;
                throw new Exception(Error);
            }
        }
        /// <summary>
        /// Property für Fehlermeldungen
        /// </summary>
        public string Error
        {
            get
            {
                // Returns the stored text unchanged; it is set inside every catch of this class
                // and can also be written from outside, which replaces the last message.
                return sG_Error;
            }
            set
            {
                sG_Error = value;
            }
        }
        /// <summary>
        /// Funktion zum ITELL_GAEB-Tabelle einer SessionId zu löschen
        /// </summary>
        /// <returns></returns>
        public bool DeleteTemp()
        {
            bool bl_Ret = true;
            try
            {
                // Removes every row of the staging table, whatever its c_gaeb_table value.
                // Exceptions are caught, so the caller only sees false and the message in Error.
                clDb.Execute("DELETE FROM " + sG_Table);
            }
            catch (System.Exception ex)
            {
                Error = "DeleteTemp: " + ex.Message;
                CGlobal.clLog.WriteException("DeleteTemp", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum löschen aller Errorrows der Ite_Gaeb - Table
        /// </summary>
        /// <returns></returns>
        public bool DeleteError()
        {
            bool bl_Ret = true;
            try
            {
                // LIKE with a pattern that has no wildcard matches only the literal value error,
                // so only rows inserted with that kind are removed; whether case matters depends
                // on the database collation.
                clDb.Execute("DELETE FROM " + sG_Table + " WHERE c_gaeb_table LIKE 'error'");
            }
            catch (System.Exception ex)
            {
                Error = "DeleteError: " + ex.Message;
                CGlobal.clLog.WriteException("DeleteError", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Kopfdatensätze (LVS)
        /// </summary>
        /// <param name="stcP_Lvs">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertLvs(stcLvs stcP_Lvs)
        {
            bool bl_Ret = true;
            try
            {
                // When the flag is false, nothing is written and the method still returns true, so
                // callers cannot tell a skipped row from a written one by the result.
                if (bG_InsertLvs == true)
                {
                    // CDbColumn collects name, ODBC type and value of each column in the order
                    // added; its InsertColumnList and InsertPlaceholder later yield the matching
                    // column list and placeholder list for the INSERT.
                    CDbColumn clDbColumn = new CDbColumn();
                    // c_gaeb_table tags the row with the record kind the caller put in Table; all
                    // kinds share the one staging table and are told apart only by this column.
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_Lvs.Table);
                    // Trimall strips control characters and collapses blank runs in the
                    // designation before it is stored; the fourth argument gives CDbColumn a
                    // length of 50. The generic c_gaeb_n columns change meaning per kind: here
                    // c_gaeb_1 is the designation, in InsertTit it is the order number.
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, Trimall(stcP_Lvs.Bezeichnung), 50);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, stcP_Lvs.Ordnung, 20);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, stcP_Lvs.Waehrung);
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, stcP_Lvs.Kennung);
                    clDbColumn.Add("c_gaeb_5", OdbcType.NVarChar, stcP_Lvs.WaehrungBez);
                    clDbColumn.Add("c_gaeb_6", OdbcType.NVarChar, stcP_Lvs.Projektbezeichnung, 50);
                    clDbColumn.Add("c_gaeb_7", OdbcType.NVarChar, stcP_Lvs.Projektkuerzel, 12);
                    clDbColumn.Add("c_gaeb_8", OdbcType.NVarChar, stcP_Lvs.EbeneBez1, 40);
                    clDbColumn.Add("c_gaeb_9", OdbcType.NVarChar, stcP_Lvs.EbeneBez2, 40);
                    clDbColumn.Add("c_gaeb_10", OdbcType.NVarChar, stcP_Lvs.EbeneBez3, 40);
                    clDbColumn.Add("c_gaeb_11", OdbcType.NVarChar, stcP_Lvs.EbeneBez4, 40);
                    clDbColumn.Add("c_gaeb_12", OdbcType.NVarChar, stcP_Lvs.EbeneBez5, 40);
                    // The r_gaeb columns take the numeric amounts as Double, from the VAT rate in
                    // r_gaeb_1 to the gross total in r_gaeb_11.
                    clDbColumn.Add("r_gaeb_1", OdbcType.Double, stcP_Lvs.Mwst);
                    clDbColumn.Add("r_gaeb_2", OdbcType.Double, stcP_Lvs.SonstP);
                    clDbColumn.Add("r_gaeb_3", OdbcType.Double, stcP_Lvs.TotalNet);
                    clDbColumn.Add("r_gaeb_4", OdbcType.Double, stcP_Lvs.Totafterdisc);
                    clDbColumn.Add("r_gaeb_5", OdbcType.Double, stcP_Lvs.Total);
                    clDbColumn.Add("r_gaeb_6", OdbcType.Double, stcP_Lvs.Vat);
                    clDbColumn.Add("r_gaeb_7", OdbcType.Double, stcP_Lvs.Discountpcnt);
                    clDbColumn.Add("r_gaeb_8", OdbcType.Double, stcP_Lvs.Discountamt);
                    clDbColumn.Add("r_gaeb_9", OdbcType.Double, stcP_Lvs.Totalsum);
                    clDbColumn.Add("r_gaeb_10", OdbcType.Double, stcP_Lvs.Vatamount);
                    clDbColumn.Add("r_gaeb_11", OdbcType.Double, stcP_Lvs.TotalGross);
                    // The l_gaeb columns take long text as Text, and the i_gaeb columns next to
                    // them take integers such as the long text length.
                    clDbColumn.Add("l_gaeb_1", OdbcType.Text, stcP_Lvs.Langtext);
                    clDbColumn.Add("i_gaeb_1", OdbcType.Int, stcP_Lvs.LangtextLen);
                    clDbColumn.Add("l_gaeb_2", OdbcType.Text, stcP_Lvs.Nachsatz);
                    clDbColumn.Add("i_gaeb_2", OdbcType.Int, stcP_Lvs.KstAnz);
                    clDbColumn.Add("c_gaeb_13", OdbcType.NVarChar, stcP_Lvs.Kst1, 40);
                    clDbColumn.Add("c_gaeb_14", OdbcType.NVarChar, stcP_Lvs.Kst2, 40);
                    clDbColumn.Add("c_gaeb_15", OdbcType.NVarChar, stcP_Lvs.Kst3, 40);
                    clDbColumn.Add("c_gaeb_16", OdbcType.NVarChar, stcP_Lvs.Kst4, 40);
                    clDbColumn.Add("c_gaeb_17", OdbcType.NVarChar, stcP_Lvs.Kst5, 40);
                    clDbColumn.Add("c_gaeb_18", OdbcType.NVarChar, stcP_Lvs.Kst6, 40);
                    // The dates travel as strings with length 10, not as date values, so their
                    // format is whatever the struct holds; c_gaeb_23 gets no length.
                    clDbColumn.Add("c_gaeb_19", OdbcType.NVarChar, stcP_Lvs.AngebDat, 10);
                    clDbColumn.Add("c_gaeb_20", OdbcType.NVarChar, stcP_Lvs.ZuschlDat, 10);
                    clDbColumn.Add("c_gaeb_21", OdbcType.NVarChar, stcP_Lvs.BestellNr, 40);
                    clDbColumn.Add("c_gaeb_22", OdbcType.NVarChar, stcP_Lvs.BestellTitel, 40);
                    clDbColumn.Add("c_gaeb_23", OdbcType.NVarChar, stcP_Lvs.VertragDat);


                    // Writes the VAT rate to the log before the insert, so it is logged even if
                    // the insert then fails.
                    CGlobal.clLog.Write("InsertLvs", String.Format("Mwst = {0}", stcP_Lvs.Mwst));

                    // The statement text holds only the table name, the column list and the
                    // placeholders; the values travel in clDbColumn.
                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    // Execute returns an empty string on success; any other returned text makes
                    // the method return false without setting Error, which is only set in the
                    // catch.
                    bl_Ret = clDb.Execute(clDbColumn, s_InsertStmt) == "";


                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from binding or executing end here: the message is stored with the
                // method prefix, logged, and turned into a false result instead of propagating.
                Error = "InsertLVS: " + ex.Message;
                CGlobal.clLog.WriteException("InsertLVS", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Kopfdatensätze (PRJAN)
        /// </summary>
        /// <param name="stcP_Prjan">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertPrjan(stcPrjan stcP_Prjan)
        {
            bool bl_Ret = true;
            try
            {
                // Skipped, with result true, in info-only mode like the LVS rows.
                if (bG_InsertPrjan == true)
                {

                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_Prjan.Table);
                    // Prjan rows carry only numbers, six amounts in r_gaeb_1 to r_gaeb_6, and no
                    // text column besides the kind.
                    clDbColumn.Add("r_gaeb_1", OdbcType.Double, stcP_Prjan.Pauschal);
                    clDbColumn.Add("r_gaeb_2", OdbcType.Double, stcP_Prjan.Nachlass);
                    clDbColumn.Add("r_gaeb_3", OdbcType.Double, stcP_Prjan.Netto);
                    clDbColumn.Add("r_gaeb_4", OdbcType.Double, stcP_Prjan.MwstSum);
                    clDbColumn.Add("r_gaeb_5", OdbcType.Double, stcP_Prjan.Brutto);
                    clDbColumn.Add("r_gaeb_6", OdbcType.Double, stcP_Prjan.NettoAngeb);

                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = clDb.Execute(clDbColumn, s_InsertStmt) == "";

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertPRJAN: " + ex.Message;
                CGlobal.clLog.WriteException("InsertPRJAN", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Kopfdatensätze (TEXTERG)
        /// </summary>
        /// <param name="stcP_TextErg">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertTextErg(stcTexterg stcP_TextErg)
        {
            bool bl_Ret = true;
            try
            {
                // bG_InsertTexterg is always true, so this branch always runs.
                if (bG_InsertTexterg == true)
                {

                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_TextErg.Table);
                    // TitNummer and LpoNummer in i_gaeb_1 and i_gaeb_2 tie the text supplement to
                    // a title and a position; InsertApp stores the same pair in the same columns.
                    clDbColumn.Add("i_gaeb_1", OdbcType.Int, stcP_TextErg.TitNummer);
                    clDbColumn.Add("i_gaeb_2", OdbcType.Int, stcP_TextErg.LpoNummer);
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, stcP_TextErg.Id);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, stcP_TextErg.Caption);
                    clDbColumn.Add("l_gaeb_1", OdbcType.Text, stcP_TextErg.Body);
                    // c_gaeb_3 is not set for this kind, so the tail text goes to c_gaeb_4 and
                    // c_gaeb_3 gets whatever the table supplies for omitted columns.
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, stcP_TextErg.Tail);

                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = clDb.Execute(clDbColumn, s_InsertStmt) == "";

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertTextErg: " + ex.Message;
                CGlobal.clLog.WriteException("InsertTextErg", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Kopfdatensätze (TIT)
        /// </summary>
        /// <param name="stcP_Tit">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertTit(stcTit stcP_Tit)
        {
            bool bl_Ret = true;
            try
            {
                if (bG_InsertTit == true)
                {

                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_Tit.Table);
                    // For titles the order number comes first in c_gaeb_1 and the cleaned
                    // designation second, the reverse of the LVS mapping, so readers must go by
                    // kind when interpreting these columns.
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, stcP_Tit.Ordnung, 20);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, Trimall(stcP_Tit.Bezeichnung), 50);
                    clDbColumn.Add("l_gaeb_1", OdbcType.Text, stcP_Tit.Langtext);
                    // TitNummer in i_gaeb_1 is the value that position rows also store in
                    // i_gaeb_1, and that App and Texterg rows store there too.
                    clDbColumn.Add("i_gaeb_1", OdbcType.Int, stcP_Tit.TitNummer);
                    clDbColumn.Add("i_gaeb_2", OdbcType.Int, stcP_Tit.LangtextLen);
                    clDbColumn.Add("r_gaeb_1", OdbcType.Double, stcP_Tit.SonstP);
                    clDbColumn.Add("r_gaeb_2", OdbcType.Double, stcP_Tit.Sonst);
                    clDbColumn.Add("r_gaeb_3", OdbcType.Double, stcP_Tit.TotalNet);
                    clDbColumn.Add("r_gaeb_4", OdbcType.Double, stcP_Tit.Totafterdisc);
                    clDbColumn.Add("r_gaeb_5", OdbcType.Double, stcP_Tit.Total);
                    clDbColumn.Add("r_gaeb_6", OdbcType.Double, stcP_Tit.Vat);
                    clDbColumn.Add("r_gaeb_7", OdbcType.Double, stcP_Tit.Discountpcnt);
                    clDbColumn.Add("r_gaeb_8", OdbcType.Double, stcP_Tit.Discountamt);
                    clDbColumn.Add("r_gaeb_9", OdbcType.Double, stcP_Tit.Totalsum);
                    clDbColumn.Add("r_gaeb_10", OdbcType.Double, stcP_Tit.Vatamount);
                    clDbColumn.Add("r_gaeb_11", OdbcType.Double, stcP_Tit.TotalGross);

                    // The extra blanks around the lists change nothing in the SQL; the statement
                    // is built the same way as in the other Insert methods.
                    String s_InsertStmt = "INSERT INTO " + sG_Table + " ( " + clDbColumn.InsertColumnList + " ) VALUES ( " + clDbColumn.InsertPlaceholder + " )  ";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertTit: " + ex.Message;
                CGlobal.clLog.WriteException("InsertTit", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion um überflüssige Blanks aus einem Kurztext zu entfernen
        /// </summary>
        /// <param name="sP_Value">zu prüfender String</param>
        /// <returns>aufbereiteter String</returns>
        private string Trimall(string sP_Value)
        {
            // Null and empty input both skip the loop and return this initial value.
            string sz_StrBack = "";


            if (!string.IsNullOrEmpty(sP_Value))
            {
                // True while the last kept character was white space; control characters are
                // dropped without touching it, so a blank before and after a line break still
                // counts as one run.
                bool bSpaceDetected = false;
                foreach (char c in sP_Value)
                {
                    // Control characters are removed entirely, including tab, carriage return and
                    // line feed, which are also white space; a tab between two words therefore
                    // joins them, so A, tab, B gives AB.
                    if (!char.IsControl(c))
                    {
                        // A character is kept unless it is white space right after kept white
                        // space, so each run keeps only its first blank character.
                        if (!bSpaceDetected || !char.IsWhiteSpace(c))
                            sz_StrBack += c.ToString();

                        // Example: A, two blanks, a line feed, two blanks, B. A is kept, the first
                        // blank is kept, the second is dropped, the line feed is removed, the next
                        // two blanks are dropped, B is kept, giving A B.
                        bSpaceDetected = char.IsWhiteSpace(c);
                    }
                }
                // Trim removes the single blank that may remain at either end after collapsing.
                sz_StrBack = sz_StrBack.Trim();
            }

            return sz_StrBack;
        }
        /// <summary>
        /// Funktion zum Eintragen der Positionsdaten
        /// </summary>
        /// <param name="stcP_Lpo">Struktur mit den Daten die einzufügen sind</param>
        /// <param name="sP_Kennung">GAEB-Datei-Kennung</param>
        /// <returns></returns>
        public bool InsertLpo(stcLpo stcP_Lpo, String sP_Kennung)
        {
            bool bl_Ret = true;
            try
            {
                // bG_InsertLpo is checked once; when false, no rows are written for any entry of
                // PspLpo.
                if (bG_InsertLpo == true)
                {
                    // CGlobal.PspLpo is a comma-separated list of record kinds, and the same
                    // position is written once per entry, so one call can produce several rows.
                    // Example: a list with two entries gives two rows that differ only in
                    // c_gaeb_table.
                    String[] sz_GaebTable = CGlobal.PspLpo.Split(new char[] { ',' });
                    foreach (String sz_Table in sz_GaebTable)
                    {

                        CDbColumn clDbColumn = new CDbColumn();
                        // Trim removes blanks around each entry, so a list written with spaces
                        // after the commas still yields kind names without blanks.
                        clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, sz_Table.Trim());
                        // Unlike the title and LVS designations, position short texts are stored
                        // unchanged, without Trimall and without a length argument.
                        clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, stcP_Lpo.Ordnung);
                        clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, stcP_Lpo.KText1);
                        clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, stcP_Lpo.KText2);
                        clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, stcP_Lpo.KText3);
                        clDbColumn.Add("c_gaeb_5", OdbcType.NVarChar, stcP_Lpo.KText4);
                        clDbColumn.Add("c_gaeb_6", OdbcType.NVarChar, stcP_Lpo.KText5);
                        clDbColumn.Add("c_gaeb_7", OdbcType.NVarChar, stcP_Lpo.KText6);
                        clDbColumn.Add("c_gaeb_8", OdbcType.NVarChar, stcP_Lpo.KText7);
                        clDbColumn.Add("c_gaeb_9", OdbcType.NVarChar, stcP_Lpo.KText8);
                        clDbColumn.Add("c_gaeb_10", OdbcType.NVarChar, stcP_Lpo.KText9);
                        clDbColumn.Add("c_gaeb_11", OdbcType.NVarChar, stcP_Lpo.KText10);
                        clDbColumn.Add("c_gaeb_12", OdbcType.NVarChar, stcP_Lpo.Einheit);
                        clDbColumn.Add("c_gaeb_13", OdbcType.NVarChar, stcP_Lpo.Art);
                        clDbColumn.Add("c_gaeb_14", OdbcType.NVarChar, stcP_Lpo.Lngtxtknz);
                        // Long text and the Stlb text go into the two Text columns l_gaeb_1 and
                        // l_gaeb_2.
                        clDbColumn.Add("l_gaeb_1", OdbcType.Text, stcP_Lpo.Langtext);

                        clDbColumn.Add("l_gaeb_2", OdbcType.Text, stcP_Lpo.Stlb);

                        // i_gaeb_1 holds the title number, the link value the Tit rows store in
                        // i_gaeb_1; the position number goes to i_gaeb_6, while App and Texterg
                        // rows keep theirs in i_gaeb_2.
                        clDbColumn.Add("i_gaeb_1", OdbcType.Int, stcP_Lpo.TitNummer);
                        clDbColumn.Add("i_gaeb_2", OdbcType.Int, stcP_Lpo.LangtextLen);
                        clDbColumn.Add("i_gaeb_3", OdbcType.Int, stcP_Lpo.UPos);
                        clDbColumn.Add("i_gaeb_4", OdbcType.Int, stcP_Lpo.AltGrpNr);
                        clDbColumn.Add("i_gaeb_5", OdbcType.Int, stcP_Lpo.AltLfd);
                        clDbColumn.Add("i_gaeb_6", OdbcType.Int, stcP_Lpo.LpoNummer);
                        // Quantity, unit price and total price take r_gaeb_1 to r_gaeb_3; the cost
                        // components follow in r_gaeb_5 to r_gaeb_12, and MinPreis, MitPreis and
                        // MaxPreis in r_gaeb_13 to r_gaeb_15.
                        clDbColumn.Add("r_gaeb_1", OdbcType.Double, stcP_Lpo.Menge);
                        clDbColumn.Add("r_gaeb_2", OdbcType.Double, stcP_Lpo.Preis);
                        clDbColumn.Add("r_gaeb_3", OdbcType.Double, stcP_Lpo.GPreis);
                        clDbColumn.Add("r_gaeb_4", OdbcType.Double, stcP_Lpo.VStd);
                        clDbColumn.Add("i_gaeb_7", OdbcType.Double, stcP_Lpo.KstAnz);
                        clDbColumn.Add("r_gaeb_5", OdbcType.Double, stcP_Lpo.MatKst);
                        clDbColumn.Add("r_gaeb_6", OdbcType.Double, stcP_Lpo.GerKst);
                        clDbColumn.Add("r_gaeb_7", OdbcType.Double, stcP_Lpo.Fre1Kst);
                        clDbColumn.Add("r_gaeb_8", OdbcType.Double, stcP_Lpo.Fre2Kst);
                        clDbColumn.Add("r_gaeb_9", OdbcType.Double, stcP_Lpo.Fre3Kst);
                        clDbColumn.Add("r_gaeb_10", OdbcType.Double, stcP_Lpo.SonstKst);
                        clDbColumn.Add("r_gaeb_11", OdbcType.Double, stcP_Lpo.LohnKst);
                        clDbColumn.Add("r_gaeb_12", OdbcType.Double, stcP_Lpo.FreKst);
                        clDbColumn.Add("r_gaeb_13", OdbcType.Double, stcP_Lpo.MinPreis);
                        clDbColumn.Add("r_gaeb_14", OdbcType.Double, stcP_Lpo.MitPreis);
                        clDbColumn.Add("r_gaeb_15", OdbcType.Double, stcP_Lpo.MaxPreis);

                        // An exception stops the loop. Rows already written for earlier entries
                        // stay in the table. A failed entry keeps the result false.
                        String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                        bl_Ret &= clDb.Execute(clDbColumn, s_InsertStmt) == "";
                    }

                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from inside the loop end here too; Error then carries the message of
                // the entry that failed, prefixed with InsertLpo.
                Error = "InsertLpo: " + ex.Message;
                CGlobal.clLog.WriteException("InsertLpo", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        
        /// <summary>
        /// Funktion zum Eintragen der Fehler
        /// </summary>
        /// <param name="stcP_Error">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertError(stcError stcP_Error)
        {
            bool bl_Ret = true;
            try
            {
                // Error rows are always written, whatever the options, since the flag is constant
                // true.
                if (bG_InsertError == true)
                {

                    CDbColumn clDbColumn = new CDbColumn();
                    // Type, code and message code are stored both as strings in c_gaeb_2 to
                    // c_gaeb_4 and as numbers in i_gaeb_3 to i_gaeb_5.
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_Error.Table);
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, stcP_Error.Text);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, stcP_Error.Typ);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, stcP_Error.Code);
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, stcP_Error.MessageCode);
                    clDbColumn.Add("l_gaeb_1", OdbcType.Text, stcP_Error.Langtext);
                    // Column and Row go to i_gaeb_1 and i_gaeb_2; FillErrorDataset reads the error
                    // view sorted by row, then column.
                    clDbColumn.Add("i_gaeb_1", OdbcType.Int, stcP_Error.Column);
                    clDbColumn.Add("i_gaeb_2", OdbcType.Int, stcP_Error.Row);
                    clDbColumn.Add("i_gaeb_3", OdbcType.Int, stcP_Error.TypNum);
                    clDbColumn.Add("i_gaeb_4", OdbcType.Int, stcP_Error.CodeNum);
                    clDbColumn.Add("i_gaeb_5", OdbcType.Int, stcP_Error.MessageCodeNum);

                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";

                    // As elsewhere, a non-empty result from Execute gives false without setting
                    // Error.
                    bl_Ret = clDb.Execute(clDbColumn, s_InsertStmt) == "";

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertError: " + ex.Message;
                CGlobal.clLog.WriteException("InsertError", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Informationen zum Datenaustausch
        /// </summary>
        /// <param name="stcP_Info">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertInfo(stcInfo stcP_Info)
        {
            bool bl_Ret = true;
            try
            {
                // This flag is true when bImport or bInfo is set, so info rows are written in
                // info-only mode, where the LV content kinds are skipped.
                if (bG_InsertInfo == true)
                {
                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_Info.Table);
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, stcP_Info.Ordnung);
                    // Unlike InsertLvs, the designation here is not passed through Trimall, only
                    // given a length of 50.
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, stcP_Info.Bezeichnung, 50);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, stcP_Info.Waehrung);
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, stcP_Info.Kennung);
                    clDbColumn.Add("c_gaeb_5", OdbcType.NVarChar, stcP_Info.Projektname);
                    clDbColumn.Add("c_gaeb_6", OdbcType.NVarChar, stcP_Info.KurzLang);
                    clDbColumn.Add("c_gaeb_7", OdbcType.NVarChar, stcP_Info.MitPreise);

                    clDbColumn.Add("c_gaeb_8", OdbcType.NVarChar, stcP_Info.Version);
                    clDbColumn.Add("c_gaeb_9", OdbcType.NVarChar, stcP_Info.LVDatum);
                    clDbColumn.Add("c_gaeb_10", OdbcType.NVarChar, stcP_Info.AngDatum);
                    clDbColumn.Add("c_gaeb_11", OdbcType.NVarChar, stcP_Info.ZuDatum);

                    clDbColumn.Add("c_gaeb_12", OdbcType.NVarChar, stcP_Info.WaehrungKuerzel);
                    clDbColumn.Add("c_gaeb_13", OdbcType.NVarChar, stcP_Info.ToolboxVersion);
                    clDbColumn.Add("c_gaeb_14", OdbcType.NVarChar, stcP_Info.KennungBez);
                    clDbColumn.Add("c_gaeb_15", OdbcType.NVarChar, stcP_Info.ProgName);
                    clDbColumn.Add("c_gaeb_16", OdbcType.NVarChar, stcP_Info.FileType);
                    // LblTime, Date and Time are stored as strings, not as date or time values.
                    clDbColumn.Add("c_gaeb_17", OdbcType.NVarChar, stcP_Info.LblTime);
                    clDbColumn.Add("c_gaeb_18", OdbcType.NVarChar, stcP_Info.Date);
                    clDbColumn.Add("c_gaeb_19", OdbcType.NVarChar, stcP_Info.Time);
                    // The file length is the only number of the info row and is stored as Double
                    // in r_gaeb_1.
                    clDbColumn.Add("r_gaeb_1", OdbcType.Double, stcP_Info.Dateilaenge);

                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertInfo: " + ex.Message;
                CGlobal.clLog.WriteException("InsertInfo", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Adressinformationen
        /// </summary>
        /// <param name="stcP_Adr">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertAdr(stcAdr stcP_Adr)
        {
            bool bl_Ret = true;
            try
            {
                // Always true, so address rows are written in every mode.
                if (bG_InsertAdr == true)
                {
                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_Adr.Table);
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, stcP_Adr.Ort);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, stcP_Adr.Ansprechpartner);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, stcP_Adr.Email);
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, stcP_Adr.Fax);
                    clDbColumn.Add("c_gaeb_5", OdbcType.NVarChar, stcP_Adr.Name1);
                    clDbColumn.Add("c_gaeb_6", OdbcType.NVarChar, stcP_Adr.Name2);
                    clDbColumn.Add("c_gaeb_7", OdbcType.NVarChar, stcP_Adr.Plz);
                    clDbColumn.Add("c_gaeb_8", OdbcType.NVarChar, stcP_Adr.Tel);
                    clDbColumn.Add("c_gaeb_9", OdbcType.NVarChar, stcP_Adr.Strasse);
                    clDbColumn.Add("c_gaeb_10", OdbcType.NVarChar, stcP_Adr.SteuerId);
                    // TypAdresse in c_gaeb_11 is the only field bidder rows lack; c_gaeb_1 to
                    // c_gaeb_10 are laid out exactly as in InsertBiet.
                    clDbColumn.Add("c_gaeb_11", OdbcType.NVarChar, stcP_Adr.TypAdresse);
                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertAdr: " + ex.Message;
                CGlobal.clLog.WriteException("InsertAdr", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Bietereintragungen
        /// </summary>
        /// <param name="stcP_Biet">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertBiet(stcBiet stcP_Biet)
        {
            bool bl_Ret = true;
            try
            {
                if (bG_InsertBiet == true)
                {
                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_Biet.Table);
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, stcP_Biet.Ort);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, stcP_Biet.Ansprechpartner);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, stcP_Biet.Email);
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, stcP_Biet.Fax);
                    clDbColumn.Add("c_gaeb_5", OdbcType.NVarChar, stcP_Biet.Name1);
                    clDbColumn.Add("c_gaeb_6", OdbcType.NVarChar, stcP_Biet.Name2);
                    clDbColumn.Add("c_gaeb_7", OdbcType.NVarChar, stcP_Biet.Plz);
                    clDbColumn.Add("c_gaeb_8", OdbcType.NVarChar, stcP_Biet.Tel);
                    clDbColumn.Add("c_gaeb_9", OdbcType.NVarChar, stcP_Biet.Strasse);
                    clDbColumn.Add("c_gaeb_10", OdbcType.NVarChar, stcP_Biet.SteuerId);
                    // The bidder's amounts, from net in r_gaeb_1 to the net offer sum in r_gaeb_7,
                    // follow the text columns as Double values.
                    clDbColumn.Add("r_gaeb_1", OdbcType.Double, stcP_Biet.Netto);
                    clDbColumn.Add("r_gaeb_2", OdbcType.Double, stcP_Biet.Mwst);
                    clDbColumn.Add("r_gaeb_3", OdbcType.Double, stcP_Biet.Brutto);
                    clDbColumn.Add("r_gaeb_4", OdbcType.Double, stcP_Biet.Nachlass);
                    clDbColumn.Add("r_gaeb_5", OdbcType.Double, stcP_Biet.NachlassSum);
                    clDbColumn.Add("r_gaeb_6", OdbcType.Double, stcP_Biet.MwstSum);
                    clDbColumn.Add("r_gaeb_7", OdbcType.Double, stcP_Biet.NettoAngeb);

                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertBiet: " + ex.Message;
                CGlobal.clLog.WriteException("InsertBiet", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Positionsdaten
        /// </summary>
        /// <param name="stcP_App">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertApp(stcApp stcP_App)
        {
            bool bl_Ret = true;
            try
            {
                // Skipped, with result true, in info-only mode.
                if (bG_InsertApp == true)
                {

                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_App.Table);
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, stcP_App.CtlgTyp);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, stcP_App.Lokalit);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, stcP_App.Lokalnr);
                    // TitNummer and LpoNummer in i_gaeb_1 and i_gaeb_2 link this row to its title
                    // and position, the same pair the Texterg rows use.
                    clDbColumn.Add("i_gaeb_1", OdbcType.Int, stcP_App.TitNummer);
                    clDbColumn.Add("i_gaeb_2", OdbcType.Int, stcP_App.LpoNummer);
                    // Quantity and its percentage are stored as Double.
                    clDbColumn.Add("r_gaeb_1", OdbcType.Double, stcP_App.Qty);
                    clDbColumn.Add("r_gaeb_2", OdbcType.Double, stcP_App.QtyPcnt);

                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = clDb.Execute(clDbColumn, s_InsertStmt) == "";

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertLpo: " + ex.Message;
                CGlobal.clLog.WriteException("InsertLpo", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Positionsdaten
        /// </summary>
        /// <param name="stcP_X31">Struktur mit den Daten die einzufügen sind</param>
        /// <returns></returns>
        public bool InsertX31(stcX31 stcP_X31)
        {
            bool bl_Ret = true;
            try
            {
                // Skipped, with result true, in info-only mode, like the other LV content kinds.
                if (bG_InsertX31 == true)
                {

                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, stcP_X31.Table);
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, stcP_X31.Ordnung);
                    // Each X31 row holds only an order number and one line of text; the line is
                    // stored in the NVarChar column c_gaeb_2, not in a Text column.
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, stcP_X31.Zeile);

                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = clDb.Execute(clDbColumn, s_InsertStmt) == "";

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertLpo: " + ex.Message;
                CGlobal.clLog.WriteException("InsertLpo", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }

        /// <summary>
        /// Funktion zum Eintragen der Invoice-Informationen des Rechnungsausstellers
        /// </summary>
        /// <param name="clInvoiceCreator">Struktur mit den Daten die einzufügen sind</param>
        /// <returns>True = OK, False = NOK</returns>
        public bool InsertInvCreator(CInvoiceCreator clInvoiceCreator)
        {
            bool bl_Ret = true;
            try
            {
                // bG_InsertInvoice is always true, so all invoice methods always write.
                if (bG_InsertInvoice == true)
                {
                    CDbColumn clDbColumn = new CDbColumn();
                    // Invoice kinds are fixed in code rather than taken from the data, here
                    // inv_creator; FillDataset reads them through views whose names end in the
                    // same suffix.
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, "inv_creator");
                    // Each string is replaced by an empty string when null, so a null string is
                    // never handed to CDbColumn. The Address object itself is not checked: if it
                    // is null, the access throws, the catch stores the message and the method
                    // returns false.
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, (clInvoiceCreator.Address.City==null) ? "" : clInvoiceCreator.Address.City);
                    // c_gaeb_2 is skipped, so the email lands in c_gaeb_3 as in the address rows,
                    // which use c_gaeb_2 for the contact person.
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, (clInvoiceCreator.Address.Email == null) ? "" : clInvoiceCreator.Address.Email);
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, (clInvoiceCreator.Address.Fax == null) ? "" : clInvoiceCreator.Address.Fax);
                    clDbColumn.Add("c_gaeb_5", OdbcType.NVarChar, (clInvoiceCreator.Address.Name1 == null) ? "" : clInvoiceCreator.Address.Name1);
                    clDbColumn.Add("c_gaeb_6", OdbcType.NVarChar, (clInvoiceCreator.Address.Name2 == null) ? "" : clInvoiceCreator.Address.Name2);
                    clDbColumn.Add("c_gaeb_7", OdbcType.NVarChar, (clInvoiceCreator.Address.PCode == null) ? "" : clInvoiceCreator.Address.PCode);
                    clDbColumn.Add("c_gaeb_8", OdbcType.NVarChar, (clInvoiceCreator.Address.Phone == null) ? "" : clInvoiceCreator.Address.Phone);
                    clDbColumn.Add("c_gaeb_9", OdbcType.NVarChar, (clInvoiceCreator.Address.Street == null) ? "" : clInvoiceCreator.Address.Street);
                    // The tax number takes c_gaeb_10, the column the address and bidder rows use
                    // for SteuerId.
                    clDbColumn.Add("c_gaeb_10", OdbcType.NVarChar, (clInvoiceCreator.TaxNo == null) ? "" : clInvoiceCreator.TaxNo);
                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertInvCreator: " + ex.Message;
                CGlobal.clLog.WriteException("InsertInvCreator", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }

        /// <summary>
        /// Funktion zum Eintragen der Invoice-Informationen des Rechnungsempfängers
        /// </summary>
        /// <param name="clInvoiceRecipient">Struktur mit den Daten die einzufügen sind</param>
        /// <returns>True = OK, False = NOK</returns>
        public bool InsertInvRecipient(CInvoiceRecipient clInvoiceRecipient)
        {
            bool bl_Ret = true;
            try
            {
                if (bG_InsertInvoice == true)
                {
                    CDbColumn clDbColumn = new CDbColumn();
                    // Same column layout as InsertInvCreator, only with the kind inv_recipient.
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, "inv_recipient");
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, (clInvoiceRecipient.Address.City == null) ? "" : clInvoiceRecipient.Address.City);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, (clInvoiceRecipient.Address.Email == null) ? "" : clInvoiceRecipient.Address.Email);
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, (clInvoiceRecipient.Address.Fax == null) ? "" : clInvoiceRecipient.Address.Fax);
                    clDbColumn.Add("c_gaeb_5", OdbcType.NVarChar, (clInvoiceRecipient.Address.Name1 == null) ? "" : clInvoiceRecipient.Address.Name1);
                    clDbColumn.Add("c_gaeb_6", OdbcType.NVarChar, (clInvoiceRecipient.Address.Name2 == null) ? "" : clInvoiceRecipient.Address.Name2);
                    clDbColumn.Add("c_gaeb_7", OdbcType.NVarChar, (clInvoiceRecipient.Address.PCode == null) ? "" : clInvoiceRecipient.Address.PCode);
                    clDbColumn.Add("c_gaeb_8", OdbcType.NVarChar, (clInvoiceRecipient.Address.Phone == null) ? "" : clInvoiceRecipient.Address.Phone);
                    clDbColumn.Add("c_gaeb_9", OdbcType.NVarChar, (clInvoiceRecipient.Address.Street == null) ? "" : clInvoiceRecipient.Address.Street);
                    clDbColumn.Add("c_gaeb_10", OdbcType.NVarChar, (clInvoiceRecipient.TaxNo == null) ? "" : clInvoiceRecipient.TaxNo);
                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");
                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertInvRecipient: " + ex.Message;
                CGlobal.clLog.WriteException("InsertInvRecipient", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Invoice-Header-Informationen
        /// </summary>
        /// <param name="clInvoiceHeader">Struktur mit den Daten die einzufügen sind</param>
        /// <returns>True = OK, False = NOK</returns>
        public bool InsertInvHeader(CInvoiceHeader clInvoiceHeader)
        {
            bool bl_Ret = true;
            try
            {
                if (bG_InsertInvoice == true)
                {
                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, "inv_header");
                    // Invoice number, date, type and both service period bounds are stored as
                    // strings in c_gaeb_1 to c_gaeb_5, each replaced by an empty string when null.
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, (clInvoiceHeader.InvoiceNo == null) ? "" : clInvoiceHeader.InvoiceNo);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, (clInvoiceHeader.InvoiceDate == null) ? "" : clInvoiceHeader.InvoiceDate);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, (clInvoiceHeader.InvoiceType == null) ? "" : clInvoiceHeader.InvoiceType);
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, (clInvoiceHeader.ServiceProvisionStartDate == null) ? "" : clInvoiceHeader.ServiceProvisionStartDate);
                    clDbColumn.Add("c_gaeb_5", OdbcType.NVarChar, (clInvoiceHeader.ServiceProvisionEndDate == null) ? "" : clInvoiceHeader.ServiceProvisionEndDate);
                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertInvHeader: " + ex.Message;
                CGlobal.clLog.WriteException("InsertInvHeader", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Invoice-Informationen bzgl. Abschlägen
        /// </summary>
        /// <param name="clInvoiceShare">Struktur mit den Daten die einzufügen sind</param>
        /// <returns>True = OK, False = NOK</returns>
        public bool InsertInvShare(CInvoiceShare clInvoiceShare)
        {
            bool bl_Ret = true;
            try
            {
                if (bG_InsertInvoice == true)
                {
                    CDbColumn clDbColumn = new CDbColumn();
                    // Kind inv_share: three text fields in c_gaeb_1 to c_gaeb_3, then two numbers.
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, "inv_share");
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, (clInvoiceShare.InvoiceShareType == null) ? "" : clInvoiceShare.InvoiceShareType);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, (clInvoiceShare.Description == null) ? "" : clInvoiceShare.Description);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, (clInvoiceShare.CounterClaim == null) ? "" : clInvoiceShare.CounterClaim);
                    // Total and Percent are passed without a null check, unlike the strings above.
                    clDbColumn.Add("r_gaeb_1", OdbcType.Double, clInvoiceShare.Total);
                    clDbColumn.Add("r_gaeb_2", OdbcType.Double, clInvoiceShare.Percent);
                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");

                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertInvShare: " + ex.Message;
                CGlobal.clLog.WriteException("InsertInvShare", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Funktion zum Eintragen der Invoice-Informationenen bzgl. CashDiscount
        /// </summary>
        /// <param name="clCashDiscount">Struktur mit den Daten die einzufügen sind</param>
        /// <returns>True = OK, False = NOK</returns>
        public bool InsertInvTerm(CCashDiscount clCashDiscount)
        {
            bool bl_Ret = true;
            try
            {
                if (bG_InsertInvoice == true)
                {
                    CDbColumn clDbColumn = new CDbColumn();
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, "inv_term");
                    // Only c_gaeb_2 and r_gaeb_1 are set; c_gaeb_1 is left out, so the discount
                    // date sits in the second text column.
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, (clCashDiscount.CashDiscDate == null) ? "" : clCashDiscount.CashDiscDate);
                    clDbColumn.Add("r_gaeb_1", OdbcType.Double, clCashDiscount.DiscountPcnt);
                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");
                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertInvTerm: " + ex.Message;
                CGlobal.clLog.WriteException("InsertInvTerm", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
         /// <summary>
        /// Funktion zum Eintragen der Invoice-Informationenen bzgl. Bezahltem Betrag
        /// </summary>
        /// <param name="clPaymentMade">Struktur mit den Daten die einzufügen sind</param>
        /// <returns>True = OK, False = NOK</returns>
        public bool InsertInvPayment(CPaymentMade clPaymentMade)
        {
            bool bl_Ret = true;
            try
            {
                if (bG_InsertInvoice == true)
                {
                    CDbColumn clDbColumn = new CDbColumn();
                    // Kind inv_payment: five text fields, each defaulting to an empty string when
                    // null, then four amounts.
                    clDbColumn.Add("c_gaeb_table", OdbcType.NVarChar, "inv_payment");
                    clDbColumn.Add("c_gaeb_1", OdbcType.NVarChar, (clPaymentMade.PaymentDate == null) ? "" : clPaymentMade.PaymentDate);
                    clDbColumn.Add("c_gaeb_2", OdbcType.NVarChar, (clPaymentMade.InvoiceType == null) ? "" : clPaymentMade.InvoiceType);
                    clDbColumn.Add("c_gaeb_3", OdbcType.NVarChar, (clPaymentMade.InvoiceNo == null) ? "" : clPaymentMade.InvoiceNo);
                    clDbColumn.Add("c_gaeb_4", OdbcType.NVarChar, (clPaymentMade.PaymentNo == null) ? "" : clPaymentMade.PaymentNo);
                    clDbColumn.Add("c_gaeb_5", OdbcType.NVarChar, (clPaymentMade.PaymentNote == null) ? "" : clPaymentMade.PaymentNote);
                    // The four amounts go to r_gaeb_1 to r_gaeb_4 without a null check.
                    clDbColumn.Add("r_gaeb_1", OdbcType.Double, clPaymentMade.TotalVAT);
                    clDbColumn.Add("r_gaeb_2", OdbcType.Double, clPaymentMade.DiscountAmt);
                    clDbColumn.Add("r_gaeb_3", OdbcType.Double, clPaymentMade.DiscountVATAmt);
                    clDbColumn.Add("r_gaeb_4", OdbcType.Double, clPaymentMade.Total);
                    
                    String s_InsertStmt = "INSERT INTO " + sG_Table + " (" + clDbColumn.InsertColumnList + ") VALUES (" + clDbColumn.InsertPlaceholder + ")";
                    bl_Ret = (clDb.Execute(clDbColumn, s_InsertStmt) == "");
                }
            }
            catch (System.Exception ex)
            {
                Error = "InsertInvPayment: " + ex.Message;
                CGlobal.clLog.WriteException("InsertInvPayment", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        
        /// <summary>
        /// Datasets für den Import der GAEB-Dateien füllen
        /// </summary>
        /// <returns></returns>
        public bool FillDataset()
        {
            // Loads every view of this process into its DataSet; a true result means none of these
            // fills threw.
            bool bl_Ret = true;
            try
            {
                // Each call runs the SELECT on the view sv_gaeb_ plus sPid plus the kind suffix
                // and stores the rows under the given table name, which the count and table
                // properties look up. The sort orders fixed here, such as LVS by c_lvs_ordnung,
                // decide the row order callers see.
                clDb.FillDataSet(stcG_Lvs, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_lvs ORDER BY c_lvs_ordnung", "sv_gaeb_lvs");
                clDb.FillDataSet(stcG_Prjan, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_prjan", "sv_gaeb_prjan");
                clDb.FillDataSet(stcG_Tit, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_tit ORDER BY c_tit_ordnung", "sv_gaeb_tit");
                // Positions are sorted by title number, then c_lpo_ordnung, then i_lpo_uposlfd, so
                // the rows of one title stay together.
                clDb.FillDataSet(stcG_Lpo, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_lpo ORDER BY tit_nummer, c_lpo_ordnung, i_lpo_uposlfd", "sv_gaeb_lpo");
                // The psp view is sorted like the positions but without the title number.
                clDb.FillDataSet(stcG_Psp, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_psp ORDER BY c_lpo_ordnung, i_lpo_uposlfd", "sv_gaeb_psp");
                clDb.FillDataSet(stcG_Info, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_info", "sv_gaeb_info");
                clDb.FillDataSet(stcG_Adr, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_adr", "sv_gaeb_adr");
                clDb.FillDataSet(stcG_Biet, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_biet", "sv_gaeb_biet");
                clDb.FillDataSet(stcG_App, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_app", "sv_gaeb_app");
                clDb.FillDataSet(stcG_Texterg, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_texterg", "sv_gaeb_texterg");
                clDb.FillDataSet(stcG_LvsX31, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_lvs_x31 ORDER BY c_lvs_ordnung", "sv_gaeb_lvs_x31");
                // If any of these fills throws, the remaining ones, including the error fill, are
                // skipped, and the DataSets filled so far keep their tables.
                clDb.FillDataSet(stcG_X31, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_x31", "sv_gaeb_x31");
                //Invoice
                clDb.FillDataSet(stcG_Inv_Header, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_inv_header", "sv_gaeb_inv_header");
                clDb.FillDataSet(stcG_Inv_Creator, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_inv_creator", "sv_gaeb_inv_creator");
                clDb.FillDataSet(stcG_Inv_Recipient, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_inv_recipient", "sv_gaeb_inv_recipient");
                clDb.FillDataSet(stcG_Inv_Term, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_inv_term", "sv_gaeb_inv_term");
                clDb.FillDataSet(stcG_Inv_Share, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_inv_share", "sv_gaeb_inv_share");
                clDb.FillDataSet(stcG_Inv_Payment, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_inv_payment", "sv_gaeb_inv_payment");

                // FillErrorDataset catches its own exceptions and its result is not checked here,
                // so a failed error fill leaves FillDataset returning true while Error holds the
                // message.
                FillErrorDataset();
            }
            catch (System.Exception ex)
            {
                // Unlike the Insert methods, the message is stored without a method prefix.
                Error = ex.Message;
                CGlobal.clLog.WriteException("FillDataset", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Error-Dataset für den Import der GAEB-Dateien füllen
        /// </summary>
        /// <returns></returns>
        public bool FillErrorDataset()
        {
            bool bl_Ret = true;
            try
            {
                // Error rows are sorted by row, then column. This method can also be called alone
                // to reload only the errors, without refilling the other DataSets.
                clDb.FillDataSet(stcG_Error, "SELECT * from " + "sv_gaeb_" + COptionen.stcG_Optionen.sPid + "_error ORDER BY row, column", "sv_gaeb_error");
            }

            catch (System.Exception ex)
            {
                Error = ex.Message;
                CGlobal.clLog.WriteException("FillErrorDataset", ex, Error);
                bl_Ret = false;
            }
            return bl_Ret;
        }
        /// <summary>
        /// Property mit Anzahl der zu importierenden Lvs
        /// </summary>
        public int StcLvsAnzahl
        {
            get
            {
                // Returns 0 when the table is absent, which is the case before FillDataset has run
                // or when the fills stopped before this one.
                int nP_Anzahl = 0;
                if (stcG_Lvs.Tables.Contains("sv_gaeb_lvs"))
                    nP_Anzahl = stcG_Lvs.Tables["sv_gaeb_lvs"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der zu importierenden Lvs (X31)
        /// </summary>
        public int StcLvsX31Anzahl
        {
            get
            {
                // Same pattern for the LVS rows of the lvs_x31 view.
                int nP_Anzahl = 0;
                if (stcG_LvsX31.Tables.Contains("sv_gaeb_lvs_x31"))
                    nP_Anzahl = stcG_LvsX31.Tables["sv_gaeb_lvs_x31"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der zu importierenden Titel
        /// </summary>
        public int StcTitAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Tit.Tables.Contains("sv_gaeb_tit"))
                    nP_Anzahl = stcG_Tit.Tables["sv_gaeb_tit"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der zu importierenden Lpo
        /// </summary>
        public int StcLpoAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Lpo.Tables.Contains("sv_gaeb_lpo"))
                    nP_Anzahl = stcG_Lpo.Tables["sv_gaeb_lpo"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der zu importierenden Psp
        /// </summary>
        public int StcPspAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Psp.Tables.Contains("sv_gaeb_psp"))
                    nP_Anzahl = stcG_Psp.Tables["sv_gaeb_psp"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der Fehlermeldungen
        /// </summary>
        public int StcErrorAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                // Counts the rows loaded by the latest error fill, so it only reflects error rows
                // inserted before that fill.
                if (stcG_Error.Tables.Contains("sv_gaeb_error"))
                    nP_Anzahl = stcG_Error.Tables["sv_gaeb_error"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der Infodatensätze
        /// </summary>
        public int StcInfoAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Info.Tables.Contains("sv_gaeb_info"))
                    nP_Anzahl = stcG_Info.Tables["sv_gaeb_info"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der Adressdatensätze
        /// </summary>
        public int StcAdrAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Adr.Tables.Contains("sv_gaeb_adr"))
                    nP_Anzahl = stcG_Adr.Tables["sv_gaeb_adr"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der Bieterdatensätze
        /// </summary>
        public int StcBietAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Biet.Tables.Contains("sv_gaeb_biet"))
                    nP_Anzahl = stcG_Biet.Tables["sv_gaeb_biet"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der zusätzlichen Positionen
        /// </summary>
        public int StcAppAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_App.Tables.Contains("sv_gaeb_app"))
                    nP_Anzahl = stcG_App.Tables["sv_gaeb_app"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der Prjan-Datensätze
        /// </summary>
        public int StcPrjanAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Prjan.Tables.Contains("sv_gaeb_prjan"))
                    nP_Anzahl = stcG_Prjan.Tables["sv_gaeb_prjan"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der Texterg-Datensätze
        /// </summary>
        public int StcTextergAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Texterg.Tables.Contains("sv_gaeb_Texterg"))
                    nP_Anzahl = stcG_Texterg.Tables["sv_gaeb_Texterg"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl der X31-Datensätze
        /// </summary>
        public int StcX31Anzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_X31.Tables.Contains("sv_gaeb_X31"))
                    nP_Anzahl = stcG_X31.Tables["sv_gaeb_X31"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl Invoice Header
        /// </summary>
        public int StcInvHeaderAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Inv_Header.Tables.Contains("sv_gaeb_inv_header"))
                    nP_Anzahl = stcG_Inv_Header.Tables["sv_gaeb_inv_header"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl Invoice Creator
        /// </summary>
        public int StcInvCreatorAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Inv_Creator.Tables.Contains("sv_gaeb_inv_creator"))
                    nP_Anzahl = stcG_Inv_Creator.Tables["sv_gaeb_inv_creator"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl Invoice Recipient
        /// </summary>
        public int StcInvRecipientAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Inv_Recipient.Tables.Contains("sv_gaeb_inv_recipient"))
                    nP_Anzahl = stcG_Inv_Recipient.Tables["sv_gaeb_inv_recipient"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl Invoice Term
        /// </summary>
        public int StcInvTermAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Inv_Term.Tables.Contains("sv_gaeb_inv_term"))
                    nP_Anzahl = stcG_Inv_Term.Tables["sv_gaeb_inv_term"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl Invoice Share
        /// </summary>
        public int StcInvShareAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Inv_Share.Tables.Contains("sv_gaeb_inv_share"))
                    nP_Anzahl = stcG_Inv_Share.Tables["sv_gaeb_inv_share"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Anzahl Invoice Payment
        /// </summary>
        public int StcInvPaymentAnzahl
        {
            get
            {
                int nP_Anzahl = 0;
                if (stcG_Inv_Payment.Tables.Contains("sv_gaeb_inv_payment"))
                    nP_Anzahl = stcG_Inv_Payment.Tables["sv_gaeb_inv_payment"].Rows.Count;
                return nP_Anzahl;
            }
        }
        /// <summary>
        /// Property mit Lvs-Datatable
        /// </summary>
        public DataTable LvsTable
        {
            get
            {
                // When the table is missing, a new empty DataTable without columns is returned
                // instead of null, so callers can loop over its rows without a null check.
                // Otherwise the returned object is the very table held in the DataSet, and row
                // changes made by the caller show up in later reads and in the count properties.
                DataTable cldt_Lvs = new DataTable();
                if (stcG_Lvs.Tables.Contains("sv_gaeb_lvs"))
                    cldt_Lvs = stcG_Lvs.Tables["sv_gaeb_lvs"];
                return cldt_Lvs;
            }
        }
        /// <summary>
        /// Property mit LvsX31-Datatable
        /// </summary>
        public DataTable LvsX31Table
        {
            get
            {
                DataTable cldt_Lvs = new DataTable();
                if (stcG_LvsX31.Tables.Contains("sv_gaeb_lvs_x31"))
                    cldt_Lvs = stcG_LvsX31.Tables["sv_gaeb_lvs_x31"];
                return cldt_Lvs;
            }
        }
        /// <summary>
        /// Property mit Tit-Datatable
        /// </summary>
        public DataTable TitTable
        {
            get
            {
                DataTable cldt_Tit = new DataTable();
                if (stcG_Tit.Tables.Contains("sv_gaeb_tit"))
                    cldt_Tit = stcG_Tit.Tables["sv_gaeb_tit"];
                return cldt_Tit;
            }
        }
        /// <summary>
        /// Property mit Lpo-Datatable
        /// </summary>
        public DataTable LpoTable
        {
            get
            {
                DataTable cldt_Lpo = new DataTable();
                if (stcG_Lpo.Tables.Contains("sv_gaeb_lpo"))
                    cldt_Lpo = stcG_Lpo.Tables["sv_gaeb_lpo"];
                return cldt_Lpo;
            }
        }
        /// <summary>
        /// Property mit Psp-Datatable
        /// </summary>
        public DataTable PspTable
        {
            get
            {
                DataTable cldt_Psp = new DataTable();
                if (stcG_Psp.Tables.Contains("sv_gaeb_psp"))
                    cldt_Psp = stcG_Psp.Tables["sv_gaeb_psp"];
                return cldt_Psp;
            }
        }
        /// <summary>
        /// Property mit Error-Datatable
        /// </summary>
        public DataTable ErrorTable
        {
            get
            {
                DataTable cldt_Error = new DataTable();
                // Same pattern for the error table: a fresh empty table until FillErrorDataset has
                // loaded the view.
                if (stcG_Error.Tables.Contains("sv_gaeb_error"))
                    cldt_Error = stcG_Error.Tables["sv_gaeb_error"];
                return cldt_Error;
            }
        }
        /// <summary>
        /// Property mit Info-Datatable
        /// </summary>
        public DataTable InfoTable
        {
            get
            {
                DataTable cldt_Info = new DataTable();
                if (stcG_Info.Tables.Contains("sv_gaeb_info"))
                    cldt_Info = stcG_Info.Tables["sv_gaeb_info"];
                return cldt_Info;
            }
        }
        /// <summary>
        /// Property mit Adr-Datatable
        /// </summary>
        public DataTable AdrTable
        {
            get
            {
                DataTable cldt_Adr = new DataTable();
                if (stcG_Adr.Tables.Contains("sv_gaeb_adr"))
                    cldt_Adr = stcG_Adr.Tables["sv_gaeb_adr"];
                return cldt_Adr;
            }
        }
        /// <summary>
        /// Property mit Biet-Datatable
        /// </summary>
        public DataTable BietTable
        {
            get
            {
                DataTable cldt_Biet = new DataTable();
                if (stcG_Biet.Tables.Contains("sv_gaeb_biet"))
                    cldt_Biet = stcG_Biet.Tables["sv_gaeb_biet"];
                return cldt_Biet;
            }
        }
        /// <summary>
        /// Property mit App-Datatable
        /// </summary>
        public DataTable AppTable
        {
            get
            {
                DataTable cldt_App = new DataTable();
                if (stcG_App.Tables.Contains("sv_gaeb_app"))
                    cldt_App = stcG_App.Tables["sv_gaeb_app"];
                return cldt_App;
            }
        }
        /// <summary>
        /// Property mit Prjan-Datatable
        /// </summary>
        public DataTable PrjanTable
        {
            get
            {
                DataTable cldt_Prjan = new DataTable();
                if (stcG_Prjan.Tables.Contains("sv_gaeb_prjan"))
                    cldt_Prjan = stcG_Prjan.Tables["sv_gaeb_prjan"];
                return cldt_Prjan;
            }
        }
        /// <summary>
        /// Property mit Texterg-Datatable
        /// </summary>
        public DataTable TextergTable
        {
            get
            {
                DataTable cldt_Texterg = new DataTable();
                if (stcG_Texterg.Tables.Contains("sv_gaeb_texterg"))
                    cldt_Texterg = stcG_Texterg.Tables["sv_gaeb_texterg"];
                return cldt_Texterg;
            }
        }
        /// <summary>
        /// Property mit X31-Datatable
        /// </summary>
        public DataTable X31Table
        {
            get
            {
                DataTable cldt_X31 = new DataTable();
                if (stcG_X31.Tables.Contains("sv_gaeb_x31"))
                    cldt_X31 = stcG_X31.Tables["sv_gaeb_x31"];
                return cldt_X31;
            }
        }
        /// <summary>
        /// Property mit InvHeader-Datatable
        /// </summary>
        public DataTable InvHeaderTable
        {
            get
            {
                DataTable cldt_InvHeader = new DataTable();
                // The invoice tables follow the same pattern, each returning its loaded table or a
                // fresh empty one.
                if (stcG_Inv_Header.Tables.Contains("sv_gaeb_inv_header"))
                    cldt_InvHeader = stcG_Inv_Header.Tables["sv_gaeb_inv_header"];
                return cldt_InvHeader;
            }
        }
        /// <summary>
        /// Property mit InvCreator-Datatable
        /// </summary>
        public DataTable InvCreatorTable
        {
            get
            {
                DataTable cldt_InvCreator = new DataTable();
                if (stcG_Inv_Creator.Tables.Contains("sv_gaeb_inv_creator"))
                    cldt_InvCreator = stcG_Inv_Creator.Tables["sv_gaeb_inv_creator"];
                return cldt_InvCreator;
            }
        }
        /// <summary>
        /// Property mit InvRecipient-Datatable
        /// </summary>
        public DataTable InvRecipientTable
        {
            get
            {
                DataTable cldt_InvRecipient = new DataTable();
                if (stcG_Inv_Recipient.Tables.Contains("sv_gaeb_inv_recipient"))
                    cldt_InvRecipient = stcG_Inv_Recipient.Tables["sv_gaeb_inv_recipient"];
                return cldt_InvRecipient;
            }
        }
        /// <summary>
        /// Property mit InvTerm-Datatable
        /// </summary>
        public DataTable InvTermTable
        {
            get
            {
                DataTable cldt_InvTerm = new DataTable();
                if (stcG_Inv_Term.Tables.Contains("sv_gaeb_inv_term"))
                    cldt_InvTerm = stcG_Inv_Term.Tables["sv_gaeb_inv_term"];
                return cldt_InvTerm;
            }
        }
        /// <summary>
        /// Property mit InvShare-Datatable
        /// </summary>
        public DataTable InvShareTable
        {
            get
            {
                DataTable cldt_InvShare = new DataTable();
                if (stcG_Inv_Share.Tables.Contains("sv_gaeb_inv_share"))
                    cldt_InvShare = stcG_Inv_Share.Tables["sv_gaeb_inv_share"];
                return cldt_InvShare;
            }
        }
        /// <summary>
        /// Property mit InvPayment-Datatable
        /// </summary>
        public DataTable InvPaymentTable
        {
            get
            {
                DataTable cldt_InvPayment = new DataTable();
                if (stcG_Inv_Payment.Tables.Contains("sv_gaeb_inv_payment"))
                    cldt_InvPayment = stcG_Inv_Payment.Tables["sv_gaeb_inv_payment"];
                return cldt_InvPayment;
            }
        }
    }
}

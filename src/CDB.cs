/*
 * Runs SQL against one database, reached through ODBC when the options hold a DSN and through the
 * native SQLBase provider otherwise. CDB builds the connection string once in its constructor from
 * COptionen.stcG_Optionen. Each query or statement opens its own connection and closes it
 * afterwards. FillDataSet loads rows into a DataSet, and Execute runs a plain statement or one
 * with parameters gathered in a CDbColumn. CDbColumn stores each column as a parameter struct and
 * as text for an INSERT column list and placeholders. Errors go to CGlobal.clLog and are mostly
 * rethrown as plain Exceptions.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text.RegularExpressions;
using Gupta.SQLBase.Data;
using System.Collections.Generic;

namespace JalnoNix
{
    /// <summary>
    /// IsOdbcConnect reads the options on every call, while the connection string is fixed in the
    /// constructor. The DSN option therefore must not change between creating a CDB and using it,
    /// or the branch chosen and the connection string would disagree.
    /// </summary>
    public class CDB
    {
      
        private string sG_SqlBaseConnect = ""; 
        /// <summary>
        /// Every ODBC transaction first asks for this level. If BeginTransaction throws, the code
        /// retries with IsolationLevel.Unspecified.
        /// </summary>
        private IsolationLevel clG_IsolationLevel = IsolationLevel.ReadUncommitted;      
    
        public CDB()
        {
            // Connectstring anwenden
            if (this.IsOdbcConnect)
            {
                // ODBC keyword form, used whenever sDsn is non-empty.
                sG_SqlBaseConnect = string.Format("DSN={0}; uid={1}; pwd={2}; db={3}", COptionen.stcG_Optionen.sDsn, COptionen.stcG_Optionen.sUser,
                    COptionen.stcG_Optionen.sPwd, COptionen.stcG_Optionen.sDb);
            }
            else
            {
                // Keyword form for the native provider, used when sDsn is null or empty.
                sG_SqlBaseConnect = string.Format("Data Source={0}; InitialCatalog = {1}; User = {2}; Password = {3}; ServerName = {4}", COptionen.stcG_Optionen.sHost, 
                    COptionen.stcG_Optionen.sDb, COptionen.stcG_Optionen.sUser, COptionen.stcG_Optionen.sPwd, COptionen.stcG_Optionen.sDbmsServer);
            }
            
            Protokoll(ConnectStringForLog);
        }
        //***************************************************************************
        /// <summary>
        /// Protokolldatei mit Text beschreiben
        /// </summary>
        //***************************************************************************
        void Protokoll(string sP_Text)
        {
            CGlobal.clLog.Write("CDB", sP_Text);
        }

        //***************************************************************************
        /// <summary>
        /// Connectstring ohne Kennwort für die Protokollierung
        /// </summary>
        //***************************************************************************
        private string ConnectStringForLog
        {
            get
            {
                // The match is case-insensitive and ends at the next ';', and $1 keeps the key as
                // written. "DSN=d; uid=u; pwd=abc; db=x" logs as "DSN=d; uid=u; pwd=***; db=x",
                // and "Password = abc;" becomes "Password=***;".
                return Regex.Replace(this.ConnectString, @"(pwd|Password)\s*=\s*[^;]*", "$1=***", RegexOptions.IgnoreCase);
            }
        }

        //***************************************************************************
        /// <summary>
        /// Connecttest
        ///  Return Fehlerzeile und Nummer
        /// </summary>
        //***************************************************************************
        public int CheckDsn()
        {
            // 0 means connected. 2 means the ODBC error check returned "IM002". 1 means any other
            // failure to connect, on ODBC or on the native provider.
            int nErrno = 0;
            try
            {
                if (this.IsOdbcConnect)
                {
                    Protokoll(string.Format("{0}: vor Open ODBC", "CheckDsn"));
                    // An exception from Open here leaves the ODBC block at once. An OdbcException
                    // goes to the handler that maps the codes, and any other exception goes to the
                    // general handler.
                    OdbcConnection cPfDBConnection = new OdbcConnection();
                    cPfDBConnection.ConnectionString = this.ConnectString;
                    cPfDBConnection.Open();
                    cPfDBConnection.Close();
                    Protokoll(string.Format("{0}: Open sucess ODBC", "CheckDsn"));
                }
                else
                {
                    // On the native path, exceptions from opening are caught inside this block and
                    // give 1; the ODBC code 2 applies only to the ODBC branch.
                    using (SQLBaseConnection cPfDBConnection = new SQLBaseConnection())
                    {
                        try
                        {
                            // The masked connection string is written with WriteAlways before
                            // every native connection attempt.
                            CGlobal.clLog.WriteAlways("CheckDsn", ConnectStringForLog);
                            
                            cPfDBConnection.ConnectionString = this.ConnectString;

                            Protokoll(string.Format("{0}: vor Open", "CheckDsn"));
                            cPfDBConnection.Open();
                            Protokoll(string.Format("{0}: Open sucess", "CheckDsn"));
                        }
                        catch (Exception)
                        {
                            nErrno = 1;
                        }
                        finally
                        {                            
                            // Runs whether or not Open succeeded, so a failed attempt also gets
                            // Close and Dispose before the return code is set.
                            cPfDBConnection.Close();
                            cPfDBConnection.Dispose();
                        }
                    }
                }
            }
            catch (OdbcException exodbc)
            {                
                CGlobal.clLog.WriteException("CheckDsn", exodbc, CLog.LogMode.NoDbInsert);

                // IM002 is the ODBC SQLSTATE for a data source name that is not found. Comparing
                // against it lets callers tell a missing DSN (2) from other ODBC failures (1).
                if(CException.GetODBCError(exodbc) == "IM002")
                    nErrno = 2;
                else
                    nErrno = 1;
            }

            catch (Exception ex)
            {
                // The original exception is logged with its stack trace. It is then rethrown as a
                // new Exception that keeps only the message, so its type and stack are lost to the
                // caller.
                CGlobal.clLog.WriteException("CheckDsn", ex, string.Format("Exception: {0}\nStacktrace {1}",ex.Message, ex.StackTrace));
                throw new Exception(ex.Message);
            }
            finally
            {
                // After a rethrow, nErrno is still 0, so this summary line is written only when a
                // code 1 or 2 is returned.
                if (nErrno != 0)
                    CGlobal.clLog.WriteAlways("CheckDsn", "Fehler beim Connect "+ ConnectStringForLog + "Return " + nErrno.ToString());
            }

            return nErrno;
        }

        //***************************************************************************
        /// <summary> 
        /// Get IsOdbcConnect
        /// </summary>
        //***************************************************************************
        public bool IsOdbcConnect
        {
            get
            {
                // This test chooses the branch in every public method. CDbColumn.Add applies the
                // same test to choose its list.
                return !(string.IsNullOrEmpty(COptionen.stcG_Optionen.sDsn));
            }
        }
        //***************************************************************************
        /// <summary>
        /// Get Connectstring
        /// </summary>
        //***************************************************************************
        public String ConnectString 
        { 
            get {
                // The guard turns a null string into "", but the constructor always assigns a
                // formatted string.
                if (this.sG_SqlBaseConnect == null)
                    return "";

                return this.sG_SqlBaseConnect;
            }               
        } // Connectstring     

        // ***************************************************************************
        /// <summary>
        /// DataSet mit SqlBase füllen
        /// mit SqlString
        /// Return Anzahl der gelesenen Zeilen
        /// </summary>
        //****************************************************************************
        private int _FillDataSet(DataSet stcP_Daten, string sP_Sql)
        {
            // Private shortcut that fills without a table name and clears the DataSet first.
            return FillDataSet(stcP_Daten, sP_Sql, "", false);
        }
      
        //***************************************************************************
        /// <summary>
        /// DataSet mit SqlBase füllen
        /// mit Table
        /// mit SqlString
        /// Return Anzahl der gelesenen Zeilen
        /// </summary>
        //***************************************************************************
        public int FillDataSet(DataSet stcP_Daten, string sP_Sql, string sP_Table)
        {
            // Without the append flag, the DataSet is cleared before filling.
            return FillDataSet(stcP_Daten, sP_Sql, sP_Table, false);
        }
        //***************************************************************************
        /// <summary>
        /// DataSet mit SqlBase füllen
        /// mit Table, SqlString
        /// Am Ende Connection schließen
        /// Return Anzahl der gelesenen Zeilen
        /// </summary>
        ///**************************************************************************
        public int FillDataSet(DataSet stcP_Daten, string sP_Sql, string sP_Table, bool bP_Append)
        {
            int nRecords = 0;

            if (this.IsOdbcConnect)
            {
                OdbcTransaction cdTransaction = null;
                using (OdbcConnection cdConnection = new OdbcConnection(this.ConnectString))
                {
                    try
                    {
                        cdConnection.Open();
                        if (cdConnection.State == ConnectionState.Open)
                        {
                            try
                            {
                                // The read runs inside a transaction that is committed once the
                                // fill is done.
                                cdTransaction = cdConnection.BeginTransaction(clG_IsolationLevel);
                            }
                            catch
                            {
                                cdTransaction = cdConnection.BeginTransaction(IsolationLevel.Unspecified);
                            }

                            OdbcCommand myCommand = new OdbcCommand(sP_Sql, cdConnection);
                            myCommand.Transaction = cdTransaction;
                            OdbcDataAdapter myDA = new OdbcDataAdapter(myCommand);

                            if (!bP_Append)
                            {
                                // DataSet.Clear removes the rows of every table in the DataSet,
                                // not only the target. With bP_Append true, rows are added to what
                                // is there. The count is the table's total, not the rows just
                                // read: 10 existing rows plus 5 read returns 15.
                                stcP_Daten.Clear();
                            }

                            // With no table name, Fill uses its default table, and the count is
                            // taken from Tables[0], the first table of the DataSet. In an empty
                            // DataSet, that first table is the one just filled.
                            if (sP_Table != "")
                            {
                                myDA.Fill(stcP_Daten, sP_Table);
                                nRecords = stcP_Daten.Tables[sP_Table].Rows.Count;
                            }
                            else
                            {
                                myDA.Fill(stcP_Daten);
                                nRecords = stcP_Daten.Tables[0].Rows.Count;
                            }

                            // Commit comes only after Fill has succeeded. The transaction and
                            // command are disposed only on this path.
                            cdTransaction.Commit();
                            cdTransaction.Dispose();
                            myCommand.Dispose();
                        }
                        else
                        {
                            // Reached only when Open returns without an exception but the state is
                            // not Open.
                            throw new Exception("_FillDataSet, Kein Connect möglich");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every failure is logged together with the SQL and rethrown as an
                        // Exception whose message starts with "_FillDataSet: ". The original
                        // exception type does not reach the caller.
                        string sError = "_FillDataSet: " + ex.Message;
                        CGlobal.clLog.WriteException("_FillDataSet", ex, ex.Message + " - " + sP_Sql);
                        throw new Exception(sError);
                    }
                    finally
                    {
                        // The connection is closed only while it is still open. The using block
                        // disposes it in every case.
                        if (cdConnection.State == ConnectionState.Open)
                        {
                            cdConnection.Close();
                            cdConnection.Dispose();
                        }
                    }
                }
            }
            else
            {
                // The native path uses no explicit transaction. The adapter runs sP_Sql on the
                // open connection as it is.
                SQLBaseConnection cPfDBConnection = new SQLBaseConnection();
                try
                {
                    cPfDBConnection.ConnectionString = this.ConnectString;

                    Protokoll(string.Format("{0}: Vor Open ", "FillDataSet"));
                    cPfDBConnection.Open();                                        
                    Protokoll(string.Format("{0}: Open sucess", "FillDataSet"));

                    if (cPfDBConnection.State == ConnectionState.Open)
                    {
                        SQLBaseDataAdapter myDA = new SQLBaseDataAdapter(sP_Sql, cPfDBConnection);

                        if (!bP_Append)
                        {
                            stcP_Daten.Clear();
                        }

                        if (sP_Table != "")
                        {
                            myDA.Fill(stcP_Daten, sP_Table);
                            nRecords = stcP_Daten.Tables[sP_Table].Rows.Count;
                        }
                        else
                        {
                            myDA.Fill(stcP_Daten);
                            nRecords = stcP_Daten.Tables[0].Rows.Count;
                        }

                        myDA.Dispose();
                    }
                    else
                    {
                        throw new Exception("_FillDataSet, Kein Connect möglich");
                    }
                }
                catch (SQLBaseException ex)
                {
                    // Both handlers wrap the message the same way with the "_FillDataSet: "
                    // prefix. Unlike the ODBC branch, this branch writes no log entry.
                    string sError = "_FillDataSet: " + ex.Message;
                    throw new Exception(sError);
                }
                catch (System.Exception ex)
                {
                    string sError = "_FillDataSet: " + ex.Message;
                    throw new Exception(sError);
                }
                finally
                {
                    if (cPfDBConnection.State == ConnectionState.Open)
                    {
                        cPfDBConnection.Close();
                        cPfDBConnection.Dispose();
                    }
                }
            }
            return nRecords;
        }

        //***************************************************************************
        /// <summary>
        /// SqlBase Statement ausführen
        /// Rückgabe: empty bei Fehlerfreier Ausführung, Fehlertext bei einem Fehler
        /// </summary>
        //***************************************************************************
        public string Execute(string sP_Sql)
        {
            // The full SQL text is logged before any connection is opened.
            Protokoll("Execute " + string.Format("sP_Sql {0}", sP_Sql));
            string sError = "";

            if (this.IsOdbcConnect)
            {
                Protokoll("Execute ConnectString=" + this.ConnectStringForLog);
                OdbcTransaction cdTransaction = null;
                using (OdbcConnection cdConnection = new OdbcConnection(this.ConnectString))
                {
                    try
                    {
                        cdConnection.Open();
                        if (cdConnection.State == ConnectionState.Open)
                        {
                            try
                            {
                                cdTransaction = cdConnection.BeginTransaction(clG_IsolationLevel);
                            }
                            catch
                            {
                                cdTransaction = cdConnection.BeginTransaction(IsolationLevel.Unspecified);
                            }

                            Protokoll("Execute command");
                            OdbcCommand myCommand = new OdbcCommand(sP_Sql, cdConnection);
                            Protokoll("Execute transaction");
                            myCommand.Transaction = cdTransaction;
                            Protokoll("Execute clear");
                            myCommand.Parameters.Clear();
                            Protokoll("Execute execute");
                            // The statement runs inside the transaction begun above and is
                            // committed right after it completes.
                            myCommand.ExecuteNonQuery();

                            Protokoll("Execute commit");
                            cdTransaction.Commit();
                            cdTransaction.Dispose();
                            myCommand.Dispose();
                        }
                    }
                    catch (OdbcException exodbc)
                    {
                        // A statement containing DROP TABLE, in any case, is logged with
                        // LogMode.NoDbInsert, and any other statement with the default mode. The
                        // native error code from GetODBCError is then logged, and the
                        // OdbcException is rethrown, so sError is never returned on this path.
                        sError = "Execute-ODBC: " + exodbc.Message;
                        if (sP_Sql.ToUpper().Contains("DROP TABLE"))
                            CGlobal.clLog.WriteException("Execute-ODBC", exodbc, string.Format("DROP TABLE {0} - {1} {2}",exodbc.Message, sP_Sql,exodbc.StackTrace), CLog.LogMode.NoDbInsert);
                        else
                            CGlobal.clLog.WriteException("Execute-ODBC", exodbc,string.Format("{0} - {1} {2}\nErrorCode{3}",exodbc.Message, sP_Sql, exodbc.StackTrace, exodbc.ErrorCode));
                        
                        CGlobal.clLog.WriteException("Execute-ODBC", exodbc,"GetODBCError: "+ GetODBCError(exodbc));
                        throw exodbc;
                    }
                    catch (Exception ex)
                    {
                        // Exceptions whose message contains SUCCESS_WITH_INFO count as success.
                        // They are logged and not rethrown, and the method returns "". An open
                        // transaction is committed here, so the statement's work is kept.
                        if (!ex.Message.Contains("SUCCESS_WITH_INFO"))
                        {
                            sError = "Execute: " + ex.Message;
                            if (sP_Sql.ToUpper().Contains("DROP TABLE"))
                                CGlobal.clLog.WriteException("Execute", ex, ex.Message + " - " + sP_Sql, CLog.LogMode.NoDbInsert);
                            else
                                CGlobal.clLog.WriteException("Execute", ex, ex.Message + " - " + sP_Sql);
                            throw new Exception(ex.Message);
                        }
                        else
                        {
                            CGlobal.clLog.WriteException("Execute", ex, "SUCCESS_WITH_INFO");
                            // A transaction's Connection becomes null once it has been committed
                            // or rolled back. This guard therefore skips a second commit when the
                            // exception arose after the main Commit.
                            if (cdTransaction != null && cdTransaction.Connection != null)
                                cdTransaction.Commit();
                        }
                    }
                    finally
                    {
                        if (cdConnection.State == ConnectionState.Open)
                        {
                            cdConnection.Close();
                            cdConnection.Dispose();
                        }
                    }
                }
            }
            else
            {
                
                // As in FillDataSet, the native path runs the statement without an explicit
                // transaction.
                SQLBaseConnection cPfDBConnection = new SQLBaseConnection();
                
                try
                {
                    cPfDBConnection.ConnectionString = this.ConnectString;
                    Protokoll(string.Format("{0}: Vor Open Statement {1}", "Execute", sP_Sql));
                    
                    cPfDBConnection.Open();                    
                    Protokoll(string.Format("{0}: Open sucess Statement {1}", "Execute", sP_Sql));

                    if (cPfDBConnection.State == ConnectionState.Open)
                    {
                        SQLBaseCommand myCommand = new SQLBaseCommand(sP_Sql, cPfDBConnection);
                        myCommand.CommandType = CommandType.Text;
                        myCommand.ExecuteNonQuery();
                        myCommand.Dispose();
                    }
                }
                catch (SQLBaseException exbase)
                {
                    // A SQLBaseException closes the connection and is logged with the SQL. It is
                    // then rethrown as the inner exception of a new Exception, so the error code
                    // stored in sError is not returned. Other exception types are not caught here
                    // and propagate unchanged once the finally block has run.
                    if (cPfDBConnection.State == ConnectionState.Open)
                        cPfDBConnection.Close();
                    sError = exbase.ErrorCode.ToString();
                    CGlobal.clLog.WriteException("Execute", exbase, exbase.Message + " - " + sP_Sql);
                    throw new Exception(exbase.Message, exbase);                  
                }
                finally
                {
                    if (cPfDBConnection.State == ConnectionState.Open)
                    {
                        cPfDBConnection.Close();
                        cPfDBConnection.Dispose();
                    }
                }
            }            
            // On success this is "", and it is also "" after a SUCCESS_WITH_INFO exception on the
            // ODBC branch.
            return sError;
        }

        //***************************************************************************
        /// <summary>
        /// SqlBase Statement ausführen
        /// anhand DbColumn
        /// Rückgabe: empty bei Fehlerfreier Ausführung, Fehlertext bei einem Fehler
        /// </summary>
        //***************************************************************************
        public string Execute(CDbColumn clColumn, string sP_Sql)
        {
            // CDbColumn.Add fills only the list chosen by the same DSN test, so the array taken
            // here is the filled one only if the option has not changed since the columns were
            // added.
            if (this.IsOdbcConnect)
                return Execute(clColumn.OdbcColumnArray, sP_Sql);
            else
                return Execute(clColumn.DotNetColumnArray, sP_Sql);  
        }
        //***************************************************************************
        /// <summary>
        /// SqlBase Statement ausführen mit Parameter
        /// anhand OdbcColumn
        /// Rückgabe: empty bei Fehlerfreier Ausführung, Fehlertext bei einem Fehler
        /// </summary>
        //***************************************************************************
        private string Execute(stcOdbcColumn[] stcP_Column, string sP_Sql)
        {
            string sError = "";
            OdbcTransaction cdTransaction = null;
            using (OdbcConnection cdConnection = new OdbcConnection(this.ConnectString))
            {
                try
                {
                    cdConnection.Open();
                    if (cdConnection.State == ConnectionState.Open)
                    {
                        try
                        {
                            cdTransaction = cdConnection.BeginTransaction(clG_IsolationLevel);
                        }
                        catch
                        {
                            cdTransaction = cdConnection.BeginTransaction(IsolationLevel.Unspecified);
                        }

                        // n is the position of the parameter just added. ODBC binds parameters by
                        // position to the "?" markers, so the order of the CDbColumn.Add calls
                        // must match the order of the markers. InsertColumnList and
                        // InsertPlaceholder keep that order.
                        int n = 0;
                        OdbcCommand myCommand = new OdbcCommand(sP_Sql, cdConnection);
                        myCommand.Parameters.Clear();
                        myCommand.Transaction = cdTransaction;
                        foreach (stcOdbcColumn cdColumn in stcP_Column)
                        {
                            myCommand.Parameters.Add(cdColumn.Name, cdColumn.Typ);
                            // Only NChar, Char, NVarChar and VarChar with a non-zero Length are cut.
                            // With Length 250, a 300-character value keeps its first 250
                            // characters; null is sent as "". Other types pass unchanged.
                            if (cdColumn.Length != 0 &&
                                (cdColumn.Typ == OdbcType.NChar || cdColumn.Typ == OdbcType.Char ||
                                 cdColumn.Typ == OdbcType.NVarChar || cdColumn.Typ == OdbcType.VarChar))
                            {
                                string sValue = Convert.ToString(cdColumn.Value);
                                myCommand.Parameters[n++].Value = (sValue.Length > cdColumn.Length
                                    ? sValue.Substring(0, cdColumn.Length)
                                    : sValue);
                            }
                            else
                                myCommand.Parameters[n++].Value = cdColumn.Value;
                        }

                        // The statement runs first and the commit follows. An exception before the
                        // commit leaves the transaction uncommitted when the using block disposes
                        // the connection.
                        myCommand.ExecuteNonQuery();
                        myCommand.Dispose();
                        cdTransaction.Commit();
                        cdTransaction.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    // Every failure, including the commit, is logged with the SQL and rethrown
                    // with its message only, so this overload returns "" whenever it returns at
                    // all.
                    sError = "Execute: " + ex.Message;
                    CGlobal.clLog.WriteException("Execute", ex, ex.Message + " - " + sP_Sql);
                    throw new Exception(ex.Message);
                }
            }
            return sError;
        }

        //***************************************************************************
        /// <summary>
        /// SqlBase Statement ausführen mit Parameter
        /// anhand DotNetColumn
        /// Rückgabe: empty bei Fehlerfreier Ausführung, Fehlertext bei einem Fehler
        /// </summary>
        //***************************************************************************
        private string Execute(stcDotNetColumn[] stcP_Column, string sP_Sql)
        {
            string sError = "";

            SQLBaseConnection cPfDBConnection = new SQLBaseConnection();

            try
            {
                cPfDBConnection.ConnectionString = this.ConnectString;
                Protokoll(string.Format("{0}: Vor Open Statement {1}", "Execute", sP_Sql));

                cPfDBConnection.Open();                
                Protokoll(string.Format("{0}: Open sucess Statement {1}", "Execute", sP_Sql));
                if (cPfDBConnection.State == ConnectionState.Open)
                {
                    SQLBaseCommand myCommand = new SQLBaseCommand(sP_Sql, cPfDBConnection);
                    Protokoll(string.Format("{0}: SQLBaseCommand", "Execute"));
                    myCommand.CommandType = CommandType.Text;

                    foreach (stcDotNetColumn cdColumn in stcP_Column)
                    {
                        // Parameters are bound by name. CDbColumn writes the matching ":name"
                        // placeholder for each column on the native path.
                        SQLBaseParameter myParameter = new SQLBaseParameter(cdColumn.Name, cdColumn.Typ);
                        myCommand.Parameters.Add(myParameter);
                        if (cdColumn.Length != 0 && (cdColumn.Typ == DbType.String || cdColumn.Typ == DbType.AnsiString))
                        {
                            string sValue = Convert.ToString(cdColumn.Value);
                            myCommand.Parameters[cdColumn.Name].Value = (sValue.Length > cdColumn.Length ? sValue.Substring(0, cdColumn.Length) : sValue);
                        }
                        else if (cdColumn.Length > 0 && cdColumn.Typ == DbType.Binary)
                        {
                            myCommand.Parameters[cdColumn.Name].Size = cdColumn.Length;
                            myCommand.Parameters[cdColumn.Name].Value = cdColumn.Value;
                        }
                        else
                            myCommand.Parameters[cdColumn.Name].Value = cdColumn.Value;
                    }


                    Protokoll(string.Format("{0}: ExecuteNonQuery", "Execute"));
                    myCommand.ExecuteNonQuery();
                    Protokoll(string.Format("{0}: Dispose", "Execute"));
                    myCommand.Dispose();
                }
            }
            catch (SQLBaseException exbase)
            {
                // Database errors are not rethrown here. The returned text holds the error code,
                // position and message on separate lines, so on this overload a non-empty result
                // means the statement failed.
                sError = string.Format("Execute: ErrorCode {1}{0}ErrorPosition {2}{0}ErrorMessage {3}{0}", Environment.NewLine, exbase.ErrorCode, exbase.ErrorPosition, exbase.ErrorMessage);
                CGlobal.clLog.WriteException("Execute _ exbase", exbase, sError);
                CGlobal.clLog.WriteException("Execute", exbase, exbase.Message + " - " + exbase.StackTrace + " - " + sP_Sql);
            }
            catch (Exception ex)
            {
                // Any other exception is logged and rethrown with its message only.
                sError = "Execute: " + ex.Message;
                CGlobal.clLog.WriteException("Execute _ ex", ex, ex.Message + " - " + sP_Sql);
                throw new Exception(ex.Message);                
            }
            finally
            {
                if (cPfDBConnection.State == ConnectionState.Open)
                {
                    cPfDBConnection.Close();
                    cPfDBConnection.Dispose();
                }
            }
            return sError;
        }

        //***************************************************************************
        /// <summary> 
        /// Get SqlBase Error via Odbc
        /// </summary>
        //***************************************************************************
        public string GetODBCError(OdbcException exodbc)
        {      
            string sNativeError = "";
            // Returns the first non-zero NativeError among the collected errors as text. Errors
            // with 0 and then 5 give "5", and only zeros give "".
            for (int i=0; i<exodbc.Errors.Count; i++)
            {
                if (exodbc.Errors[i].NativeError.ToString() != "" && exodbc.Errors[i].NativeError.ToString() != "0")
                {
                    sNativeError = exodbc.Errors[i].NativeError.ToString(); 
                    break;
                }
            }
            
            return (sNativeError);
        }
    }

    #region COdbcColumn
    //***************************************************************************
    /// <summary>
    /// Array für die Verwaltung für Anlegen der Datenbankspalten bei SqlBase - Odbc
    /// Vor dem Einfügen wird der Overstuff in eine String umgewandelt und abgeschnitten
    /// </summary>
    //***************************************************************************
    public struct stcOdbcColumn
    {
        string sG_Name;
        OdbcType cl_Typ;
        object cl_Value;
        int nG_Length;

        /// <summary>
        /// A Length of 0 means Execute never cuts the value. Add reassigns every field of this
        /// instance, so calling it on a struct copy, such as a foreach variable or a List indexer
        /// result, changes only that copy.
        /// </summary>
        public stcOdbcColumn(string Name, OdbcType Type, object Value, int Length)
        {
            sG_Name = Name;
            cl_Typ = Type;
            cl_Value = Value;
            nG_Length = Length;
        }

        public string Name
        {
            get { return sG_Name; }
            set { sG_Name = value; }
        } // ColumnName

        public OdbcType Typ
        {
            get { return cl_Typ; }
            set { cl_Typ = value; }
        } // Data Type

        public object Value
        {
            get { return cl_Value; }
            set { cl_Value = value; }
        }  // Value

        public int Length
        {
            get { return nG_Length; }
            set { nG_Length = value; }
        } // Length

        /// <summary>
        /// This form always resets Length to 0.
        /// </summary>
        public void Add(String sP_Name, OdbcType clP_Typ, object clP_Value)
        {
            this.Name = sP_Name;
            this.Typ = clP_Typ;
            this.Value = clP_Value;
            this.Length = 0;
        }

        public void Add(String sP_Name, OdbcType clP_Typ, object clP_Value, int nP_Length)
        {
            this.Name = sP_Name;
            this.Typ = clP_Typ;
            this.Value = clP_Value;
            this.Length = nP_Length;
        }
    }
    //***************************************************************************
    /// <summary>
    /// Array für die Verwaltung für Anlegen der Datenbankspalten bei SqlBase - nativer Provider
    /// Vor dem Einfügen wird der Overstuff in eine String umgewandelt und abgeschnitten
    /// </summary>
    //***************************************************************************
    public struct stcDotNetColumn
    {
        string sG_Name;
        DbType cl_Typ;
        object cl_Value;
        int nG_Length;
        /// <summary>
        /// Same layout as stcOdbcColumn, but with a DbType for the native provider, so the Length
        /// rule applies to String, AnsiString and Binary.
        /// </summary>
        public stcDotNetColumn(string Name, DbType Type, object Value, int Length)
        {
            sG_Name = Name;
            cl_Typ = Type;
            cl_Value = Value;
            nG_Length = Length;
        }

        public string Name
        {
            get { return sG_Name; }
            set { sG_Name = value; }
        } // ColumnName

        public DbType Typ
        {
            get { return cl_Typ; }
            set { cl_Typ = value; }
        } // Data Type

        public object Value
        {
            get { return cl_Value; }
            set { cl_Value = value; }
        }  // Value

        public int Length
        {
            get { return nG_Length; }
            set { nG_Length = value; }
        } // Length

        /// <summary>
        /// Unlike the ODBC version, this form keeps the previous Length instead of resetting it to
        /// 0.
        /// </summary>
        public void Add(String sP_Name, DbType clP_Typ, object clP_Value)
        {
            this.Name = sP_Name;
            this.Typ = clP_Typ;
            this.Value = clP_Value;
        }

        public void Add(String sP_Name, DbType clP_Typ, object clP_Value, int nP_Length)
        {
            this.Name = sP_Name;
            this.Typ = clP_Typ;
            this.Value = clP_Value;
            this.Length = nP_Length;
        }
    }
    #endregion //COdbcColumn


    //***************************************************************************
    /// <summary>
    ///  DbColumn
    ///  Verwaltet die jeweiligen Spalten für das SQL-Statement in einem stcOdbcColumn/ stcDotNetColumn - Array bzw. Liste
    ///
    /// </summary>    
    //***************************************************************************
    public class CDbColumn
    {
        /// <summary>
        /// These two strings grow in step with the parameter list, and no member clears them, so
        /// each statement needs a new CDbColumn.
        /// </summary>
        string sG_InsertColumnList = "";
        string sG_InsertPlaceholder = "";

        List<stcOdbcColumn> clOdbcColumnList = new List<stcOdbcColumn>();
        List<stcDotNetColumn> clNativeColumnList = new List<stcDotNetColumn>();

        public void Add(string sP_ColumnName, OdbcType clType, object  clP_Value)
        {
            // The "c_" prefix is matched case-insensitively. Only string values are measured, and
            // any other value counts as length 0. A longer string is logged here, and Execute cuts
            // it to NUM_CHARLEN characters when the column type is a character type.
            if (sP_ColumnName.ToLower().StartsWith("c_"))
            {
                int nLength = ((clP_Value as string) ?? "").Length;
                if (nLength > CKonstante.NUM_CHARLEN)
                {
                    CGlobal.clLog.WriteAlways("Add", string.Format("Value auf {0} Zeichen abgeschnitten {1}", CKonstante.NUM_CHARLEN, clP_Value));
                }
            }
            // Columns named with "c_" get the length limit NUM_CHARLEN. All other columns get 0,
            // which means no cut.
            Add(sP_ColumnName, clType, clP_Value, sP_ColumnName.ToLower().StartsWith("c_") ? CKonstante.NUM_CHARLEN : 0);
        }
        public void Add(string sP_ColumnName, OdbcType clType, object  clP_Value, int nP_Length)
        {
            // This uses the same sDsn test as CDB.IsOdbcConnect, so each column goes into exactly
            // one of the two lists.
            if (!string.IsNullOrEmpty(COptionen.stcG_Optionen.sDsn))
                clOdbcColumnList.Add(new stcOdbcColumn(sP_ColumnName, clType, clP_Value, nP_Length));
            else
                clNativeColumnList.Add(new stcDotNetColumn(sP_ColumnName,OdbcType2DbType(clType), clP_Value, nP_Length));

            // Adding "a" and then "b" gives the column list "a, b", with placeholders "?, ?" over
            // ODBC or ":a, :b" for the native provider. The two strings fit an INSERT column list
            // and its VALUES list.
            sG_InsertColumnList += (sG_InsertColumnList.Length == 0 ? "" : ", ") + sP_ColumnName;
            if (!string.IsNullOrEmpty(COptionen.stcG_Optionen.sDsn))
                sG_InsertPlaceholder += (sG_InsertPlaceholder.Length == 0 ? "" : ", ") + "?";
            else
                sG_InsertPlaceholder += (sG_InsertPlaceholder.Length == 0 ? "" : ", ") + ":" + sP_ColumnName;
        }
        //***************************************************************************
        /// <summary>
        ///  InsertColumnList 
        ///  Abfrage aller gesetzten Spalten des Insert-Statements - Trennung über Kommata
        ///
        /// </summary>    
        //***************************************************************************
        public string InsertColumnList
        {
            get {
                return sG_InsertColumnList;
            }
        }
        //***************************************************************************
        /// <summary>
        ///  InsertPlaceholder 
        ///  Erzeugen des Insert-Statements - Trennung über Kommata mit Fragezeichen bzw. Spaltennamen
        ///
        /// </summary>    
        //***************************************************************************
        public string InsertPlaceholder
        {
            get
            {
                return sG_InsertPlaceholder;
            }
        }
        //***************************************************************************
        /// <summary>
        ///  OdbcType2DbType 
        ///  Umsetzen des OdbcType in DbType
        ///
        /// </summary>    
        //***************************************************************************
        private DbType OdbcType2DbType(OdbcType odbcType)
        {
            // Types not listed map to AnsiString. Numeric maps to Decimal, Timestamp to DateTime and
            // Bit to Byte, so the native provider receives those DbTypes.
            DbType dbType = DbType.AnsiString;
            switch (odbcType)
            {
                case OdbcType.BigInt:
                    dbType = DbType.Int64;
                    break; 
                case OdbcType.Binary:
                    dbType = DbType.Binary;
                    break; 
                case OdbcType.Bit:
                    dbType = DbType.Byte;
                    break; 
                // Char and Text map to DbType.String, while NChar, NVarChar, NText and VarChar map
                // to AnsiString. Native Execute treats both kinds as strings when cutting values.
                case OdbcType.Char:
                    dbType = DbType.String;
                    break; 
                case OdbcType.Date:
                    dbType = DbType.Date;
                    break; 
                case OdbcType.DateTime:
                    dbType = DbType.DateTime;
                    break; 
                case OdbcType.Decimal:
                    dbType = DbType.Decimal;
                    break; 
                case OdbcType.Double:
                    dbType = DbType.Double;
                    break; 
                case OdbcType.Image:
                    dbType = DbType.Binary;
                    break; 
                case OdbcType.Int:
                    dbType = DbType.Int32;
                    break; 
                case OdbcType.NChar:
                    dbType = DbType.AnsiString;
                    break; 
                case OdbcType.NText:
                    dbType = DbType.AnsiString;
                    break; 
                case OdbcType.NVarChar:
                    dbType = DbType.AnsiString;
                    break; 
                case OdbcType.VarChar:
                    dbType = DbType.AnsiString;
                    break; 
                case OdbcType.Numeric:
                    dbType = DbType.Decimal;
                    break; 
                case OdbcType.Real:
                    dbType = DbType.Double;
                    break;  
                case OdbcType.SmallInt:
                    dbType = DbType.Int16;
                    break; 
                case OdbcType.Text:
                    dbType = DbType.String;
                    break; 
                case OdbcType.Time:
                    dbType = DbType.Time;
                    break; 
                case OdbcType.Timestamp:
                    dbType = DbType.DateTime;
                    break; 
                case OdbcType.TinyInt:
                    dbType = DbType.Int16;
                    break; 
                case OdbcType.VarBinary:
                    dbType = DbType.Binary;
                    break; 
            }

            return dbType;
        }
        //***************************************************************************
        /// <summary>
        ///  OdbcColumnArray
        ///  Bereitstellung des Katalogs für die Datenbankbelegung
        ///
        /// </summary>    
        //***************************************************************************
        public stcOdbcColumn[] OdbcColumnArray
        {
            get
            {
                // ToArray returns a new array holding copies of the structs at call time. Columns
                // added later do not appear in it.
                return clOdbcColumnList.ToArray();
            }
        }
        //***************************************************************************
        /// <summary>
        ///  DotNetColumnArray
        ///  Bereitstellung des Katalogs für die Datenbankbelegung
        ///
        /// </summary>    
        //***************************************************************************
        public stcDotNetColumn[] DotNetColumnArray
        {
            get
            {
                // Like the ODBC array, this is a snapshot copy. It is empty when the columns were
                // added while a DSN was set.
                return clNativeColumnList.ToArray();
            }
        }
                    
    }

}

/*
 * Reduces an ODBC exception to a single error code string, logging every error entry it carries
 * without inserting into the database.
 */
using System;
using System.Data.Odbc;

namespace JalnoNix
{
    public static class CException
    {
        public static String GetODBCError(OdbcException exodbc)
        {
            String sError = "";
            //	Native Error Number prüfen
            try
            {
                for (int i = 0; i < exodbc.Errors.Count; i++)
                {
                    if (exodbc.Errors[i].NativeError.ToString() != "" &&
                        exodbc.Errors[i].NativeError.ToString() != "0")
                    {
                        // The first code found wins: if entry one yields SQLState S and entry two
                        // native 1045, the result is S, and 1045 is only logged.
                        if (sError == "")
                            sError = exodbc.Errors[i].NativeError.ToString();

                        CGlobal.clLog.WriteException("GetODBCError", exodbc, "Native Error:" + exodbc.Errors[i].NativeError.ToString(), CLog.LogMode.NoDbInsert);
                    }
                    else if (exodbc.Errors[i].SQLState != "")
                    {
                        if (sError == "")                   // Fehler des vorherigen Durchlaufs nicht überschreiben
                            sError = exodbc.Errors[i].SQLState;

                        CGlobal.clLog.WriteException("GetODBCError", exodbc, "SqlState:" + exodbc.Errors[i].SQLState, CLog.LogMode.NoDbInsert);
                    }
                }
            } 
            catch (Exception excp)
            {
                // A failure while scanning is logged, and the code found so far is returned.
                CGlobal.clLog.WriteException("GetODBCError", excp, CLog.LogMode.NoDbInsert);
            }
            // An empty string means no entry had a nonzero native error or a nonempty SQLState.
            return sError;
        }
    }
}

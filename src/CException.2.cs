/*
 * Reduces an ODBC exception to one error code string: the first nonzero native error number, or
 * else the first non-empty SQL state. Each entry that has either code is logged without a database
 * insert.
 */
using System;

namespace JalnoNix
{
    public static class CException
    {
        public static string GetODBCError(System.Data.Odbc.OdbcException exodbc)
        {
            string sRet = "";
            try
            {
                for (int i = 0; i < exodbc.Errors.Count; i++)
                {
                    // A nonzero native number takes priority over that entry's SQL state; native
                    // 1205 with state 40001 yields "1205".
                    if (exodbc.Errors[i].NativeError.ToString() != "" && exodbc.Errors[i].NativeError.ToString() != "0")
                    {
                        // Only the first code found is kept, but later entries are still logged.
                        if (sRet == "") sRet = exodbc.Errors[i].NativeError.ToString();
                        CGlobal.clLog.WriteException("GetODBCError", exodbc, "Native Error:" + exodbc.Errors[i].NativeError.ToString(), CLog.LogMode.NoDbInsert);
                    }
                    else if (exodbc.Errors[i].SQLState != "")
                    {
                        if (sRet == "") sRet = exodbc.Errors[i].SQLState;
                        CGlobal.clLog.WriteException("GetODBCError", exodbc, "SqlState:" + exodbc.Errors[i].SQLState, CLog.LogMode.NoDbInsert);
                    }
                }
            }
            catch (Exception ex)
            {
                // If reading the errors fails, whatever was found so far is returned, which may be
                // empty.
                CGlobal.clLog.WriteException("GetODBCError", ex, CLog.LogMode.NoDbInsert);
            }
            return sRet;
        }
    }
}

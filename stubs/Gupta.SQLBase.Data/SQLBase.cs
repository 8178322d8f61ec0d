// Stand-in for the Gupta SQLBase .NET provider (Gupta.SQLBase.Data), handing on to SQLite; the README names it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Gupta.SQLBase.Data
{
    /// <summary>
    /// One database (InitialCatalog) is one SQLite file of that name, upper case, in the working
    /// directory. Data Source, ServerName, User and Password are read over: nothing is dialled.
    /// </summary>
    public class SQLBaseConnection : IDisposable
    {
        internal SqliteConnection clG_Sqlite;

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return clG_Sqlite == null ? ConnectionState.Closed : clG_Sqlite.State; }
        }

        public void Open()
        {
            string sL_Db = "";
            foreach (string sL_Part in (ConnectionString ?? "").Split(';'))
            {
                string[] sL_KeyValue = sL_Part.Split(new char[] { '=' }, 2);
                if (sL_KeyValue.Length == 2 && sL_KeyValue[0].Trim().Equals("InitialCatalog", StringComparison.OrdinalIgnoreCase))
                    sL_Db = sL_KeyValue[1].Trim();
            }
            // SQLBase database names are not case sensitive (/db= arrives in lower case).
            string sL_File = Path.Combine(Environment.CurrentDirectory, sL_Db.ToUpperInvariant());
            try
            {
                clG_Sqlite = new SqliteConnection("Data Source=" + sL_File);
                clG_Sqlite.Open();
            }
            catch (SqliteException ex)
            {
                throw SQLBaseException.FromSqlite(ex);
            }
        }

        public void Close()
        {
            if (clG_Sqlite != null)
                clG_Sqlite.Close();
        }

        public void Dispose()
        {
            if (clG_Sqlite != null)
                clG_Sqlite.Dispose();
            clG_Sqlite = null;
        }
    }

    public class SQLBaseParameter
    {
        public SQLBaseParameter(string sP_Name, DbType clP_Type)
        {
            ParameterName = sP_Name;
            DbType = clP_Type;
        }

        public string ParameterName { get; private set; }
        public DbType DbType { get; private set; }
        public object Value { get; set; }
        public int Size { get; set; }
    }

    public class SQLBaseParameterCollection
    {
        internal List<SQLBaseParameter> clG_List = new List<SQLBaseParameter>();

        public SQLBaseParameter Add(SQLBaseParameter clP_Parameter)
        {
            clG_List.Add(clP_Parameter);
            return clP_Parameter;
        }

        public SQLBaseParameter this[string sP_Name]
        {
            get { return clG_List.Find(p => string.Equals(p.ParameterName, sP_Name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class SQLBaseCommand : IDisposable
    {
        string sG_Sql;
        SQLBaseConnection clG_Connection;

        public SQLBaseCommand(string sP_Sql, SQLBaseConnection clP_Connection)
        {
            sG_Sql = sP_Sql;
            clG_Connection = clP_Connection;
            Parameters = new SQLBaseParameterCollection();
        }

        public CommandType CommandType { get; set; }
        public SQLBaseParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Runs the program's SQL unchanged but for a trailing "PCTFREE n" (SQLite has no table
        /// options). Parameters bind to the ":name" placeholders. DROP TABLE first drops the views
        /// whose text names that table, as SQLBase drops a table's views with it.
        /// </summary>
        public int ExecuteNonQuery()
        {
            string sL_Sql = Regex.Replace(sG_Sql, @"\s+PCTFREE\s+\d+\s*$", "", RegexOptions.IgnoreCase);
            try
            {
                Match clL_Drop = Regex.Match(sL_Sql, @"^\s*DROP\s+TABLE\s+(\w+)\s*$", RegexOptions.IgnoreCase);
                if (clL_Drop.Success)
                    DropViewsOn(clL_Drop.Groups[1].Value);

                using (SqliteCommand clL_Cmd = new SqliteCommand(sL_Sql, clG_Connection.clG_Sqlite))
                {
                    foreach (SQLBaseParameter p in Parameters.clG_List)
                    {
                        SqliteParameter clL_Par = new SqliteParameter(":" + p.ParameterName, p.DbType);
                        clL_Par.Value = p.Value ?? DBNull.Value;
                        if (p.Size > 0)
                            clL_Par.Size = p.Size;
                        clL_Cmd.Parameters.Add(clL_Par);
                    }
                    return clL_Cmd.ExecuteNonQuery();
                }
            }
            catch (SqliteException ex)
            {
                throw SQLBaseException.FromSqlite(ex);
            }
        }

        void DropViewsOn(string sP_Table)
        {
            List<string> clL_Views = new List<string>();
            Regex clL_Name = new Regex(@"\b" + Regex.Escape(sP_Table) + @"\b", RegexOptions.IgnoreCase);
            using (SqliteCommand clL_Cmd = new SqliteCommand("SELECT name, sql FROM sqlite_master WHERE type = 'view'", clG_Connection.clG_Sqlite))
            using (SqliteDataReader clL_Reader = clL_Cmd.ExecuteReader())
            {
                while (clL_Reader.Read())
                    if (clL_Name.IsMatch(clL_Reader.GetString(1)))
                        clL_Views.Add(clL_Reader.GetString(0));
            }
            foreach (string sL_View in clL_Views)
                using (SqliteCommand clL_Cmd = new SqliteCommand("DROP VIEW \"" + sL_View.Replace("\"", "\"\"") + "\"", clG_Connection.clG_Sqlite))
                    clL_Cmd.ExecuteNonQuery();
        }

        public void Dispose()
        {
        }
    }

    public class SQLBaseDataAdapter : IDisposable
    {
        string sG_Sql;
        SQLBaseConnection clG_Connection;

        public SQLBaseDataAdapter(string sP_Sql, SQLBaseConnection clP_Connection)
        {
            sG_Sql = sP_Sql;
            clG_Connection = clP_Connection;
        }

        public int Fill(DataSet clP_DataSet)
        {
            return Fill(clP_DataSet, "Table");
        }

        public int Fill(DataSet clP_DataSet, string sP_Table)
        {
            try
            {
                // The command is disposed here: an unfinalized statement would keep the SQLite file open after Close.
                using (SqliteCommand clL_Cmd = new SqliteCommand(sG_Sql, clG_Connection.clG_Sqlite))
                using (SqliteDataAdapter clL_Adapter = new SqliteDataAdapter(clL_Cmd))
                    return clL_Adapter.Fill(clP_DataSet, sP_Table);
            }
            catch (SqliteException ex)
            {
                throw SQLBaseException.FromSqlite(ex);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// SQLite's "no such table" comes back as SQLBase's 601 (table does not exist); any other
    /// failure carries SQLite's result code and message. SQLite reports no error position (0).
    /// </summary>
    public class SQLBaseException : Exception
    {
        public SQLBaseException(int nP_Code, string sP_Message) : base(sP_Message)
        {
            ErrorCode = nP_Code;
            ErrorMessage = sP_Message;
        }

        public int ErrorCode { get; private set; }
        public int ErrorPosition { get; private set; }
        public string ErrorMessage { get; private set; }

        internal static SQLBaseException FromSqlite(SqliteException ex)
        {
            int nL_Code = ex.Message.Contains("no such table") ? 601 : (int)ex.ErrorCode;
            return new SQLBaseException(nL_Code, ex.Message);
        }
    }
}

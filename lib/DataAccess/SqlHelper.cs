using System;
using System.Data;
using System.Data.SqlClient;
using MySqlConnector;

namespace DataAccess
{
    /// <summary>Runs the site's stored procedures on MariaDB: SqlParameters are copied by name, value and direction, and output values copied back.</summary>
    public static class SqlHelper
    {
        public static SqlParameter MakeInParam(string name, SqlDbType type, int size, object value)
        {
            SqlParameter p = new SqlParameter(name, type, size);
            p.Value = value ?? DBNull.Value;
            return p;
        }

        public static SqlParameter MakeOutParam(string name, SqlDbType type, int size)
        {
            SqlParameter p = new SqlParameter(name, type, size);
            p.Direction = ParameterDirection.Output;
            return p;
        }

        public static DataTable ExecuteDataTable(string conn, CommandType type, string text)
        {
            return ExecuteDataTable(conn, type, text, null);
        }

        public static DataTable ExecuteDataTable(string conn, CommandType type, string text, SqlParameter[] parms)
        {
            DataSet ds = ExecuteDataSet(conn, type, text, parms);
            if (ds.Tables.Count == 0) return new DataTable();
            DataTable dt = ds.Tables[0];
            ds.Tables.Remove(dt);   // a table of its own, which a caller may add to a DataSet
            return dt;
        }

        public static DataSet ExecuteDataSet(string conn, CommandType type, string text, SqlParameter[] parms)
        {
            DataSet ds = new DataSet();
            Run(conn, type, text, parms, cmd => new MySqlDataAdapter(cmd).Fill(ds));
            return ds;
        }

        public static int ExecuteNonQuery(string conn, CommandType type, string text, SqlParameter[] parms)
        {
            int n = 0;
            Run(conn, type, text, parms, cmd => n = cmd.ExecuteNonQuery());
            return n;
        }

        public static object ExecuteScalar(string conn, CommandType type, string text, SqlParameter[] parms)
        {
            object o = null;
            Run(conn, type, text, parms, cmd => o = cmd.ExecuteScalar());
            return o;
        }

        private static void Run(string conn, CommandType type, string text, SqlParameter[] parms, Action<MySqlCommand> act)
        {
            using (MySqlConnection con = new MySqlConnection(conn))
            using (MySqlCommand cmd = new MySqlCommand(type == CommandType.StoredProcedure ? ProcName(text) : text, con))
            {
                cmd.CommandType = type;
                con.Open();
                if (parms != null)
                    foreach (SqlParameter p in parms)
                    {
                        if (p == null) continue;
                        MySqlParameter mp = new MySqlParameter(p.ParameterName.TrimStart('@'), p.Value ?? DBNull.Value);
                        mp.Direction = p.Direction;
                        if (p.Direction != ParameterDirection.Input && p.Value == null) mp.DbType = p.DbType;
                        cmd.Parameters.Add(mp);
                    }
                act(cmd);
                if (parms != null)
                    foreach (SqlParameter p in parms)
                        if (p != null && p.Direction != ParameterDirection.Input)
                            p.Value = cmd.Parameters[p.ParameterName.TrimStart('@')].Value;
            }
        }

        /// <summary>"[dbo].[Name]" and "Name" are the same procedure.</summary>
        private static string ProcName(string text)
        {
            string name = text.Replace("[", "").Replace("]", "").Trim();
            return name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? name.Substring(4) : name;
        }
    }
}

/*
 * Opens SQL Server connections and runs raw SQL text or stored procedures for the rest of the app.
 * Methods taking cloud build a connection string for that server, using either a fixed catalog or
 * one passed in. read4, insert1, dataread and DL_datasetfilling use the fixed string in the str
 * field instead. Methods returning a SqlDataReader execute with CommandBehavior.CloseConnection,
 * so the caller must close the reader to release the connection. The other methods fill a
 * DataTable or DataSet, or take a scalar, before returning.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace EVSAVEL
{
    class dll
    {
        string str = "Data Source=sqlserver.example,3300;Initial Catalog=DCSONLINE;User ID=sa;Password=<password>";
        /// <summary>
        /// Runs the SQL text s against the RALNEZOStartup catalog on server cloud. Closing the
        /// returned reader also closes its connection.
        /// </summary>
        public SqlDataReader read(string s,string cloud)
        {
            string str = "Data Source="+cloud+";Initial Catalog=RALNEZOStartup;User ID=sa;Password=<password>";
            SqlConnection dcscon = new SqlConnection(str);
            

            SqlCommand cmd = new SqlCommand(s);
            cmd.Connection = dcscon;
            dcscon.Open();
            SqlDataReader r = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return r;
        }

        /// <summary>
        /// SqlDataAdapter.Fill loads every row into memory, so the connection can be closed before
        /// the table is returned.
        /// </summary>
        public DataTable read1(string s, string cloud)
        {
            string str = "Data Source=" + cloud + ";Initial Catalog=RALNEZOStartup;User ID=sa;Password=<password>";
            SqlConnection dcscon = new SqlConnection(str);
            SqlCommand cmd = new SqlCommand(s);
            cmd.Connection = dcscon;
            dcscon.Open();
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            da.Fill(dt);

            cmd.Connection.Close();
            dcscon.Close();
            return dt;
        }

        /// <summary>
        /// Values travel as SqlParameter objects rather than inside the SQL text. A SqlParameter
        /// can belong to only one command's collection, so the same objects cannot be passed to a
        /// second call while still attached here.
        /// </summary>
        public SqlDataReader read3(string s, string cloud,string database, params SqlParameter[] parameters)
        {
            string str = "Data Source=" + cloud + ";Initial Catalog="+database+";User ID=sa;Password=<password>";
            SqlConnection dcscon = new SqlConnection(str);


            SqlCommand cmd = new SqlCommand(s);
            cmd.Parameters.AddRange(parameters);
            cmd.Connection = dcscon;
            dcscon.Open();
            SqlDataReader r = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return r;
        }
        /// <summary>
        /// Returns the first column of the first row. A query returning no rows yields null, which
        /// Convert.ToInt32 turns into 0.
        /// </summary>
        public int insert3(string s, string cloud, string database)
        {
            string str = "Data Source=" + cloud + ";Initial Catalog=" + database + ";User ID=sa;Password=<password>";
            SqlConnection dcscon = new SqlConnection(str);
            SqlCommand cmd=new SqlCommand(s);
            cmd.Connection=dcscon;
            dcscon.Open();
            int val = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Connection.Close();
            dcscon.Close();
            return val;
        }
        /// <summary>
        /// Same as read, but on the fixed connection string in the str field.
        /// </summary>
        public SqlDataReader read4(string s)
        {
            
            SqlConnection dcscon = new SqlConnection(str);


            SqlCommand cmd = new SqlCommand(s);
            cmd.Connection = dcscon;
            dcscon.Open();
            SqlDataReader r = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return r;
        }
        /// <summary>
        /// param and values are paired by index, and every value is sent as a string. Any
        /// exception, including a values array shorter than param, yields -1. The using declaration
        /// disposes the connection when the try block ends.
        /// </summary>
        public int insert(string spname, string[] param, string[] values,string cloud,string database,SqlCommand cmd1)
        {
            int res=-1;
            try
            {
                using SqlConnection dcscon=new SqlConnection("Data Source=" + cloud + ";Initial Catalog=" + database + ";User ID=sa;Password=<password>");
                SqlCommand cmd = new SqlCommand(spname);
                cmd.Connection = dcscon;
                dcscon.Open();
                cmd.CommandType = CommandType.StoredProcedure;
                for (int i = 0; i < param.Length; i++)
                {
                    cmd.Parameters.AddWithValue(param[i], values[i]);
                }
                res = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch(Exception)
            {
                res = -1;
            }
            
            return res;
        }
        /// <summary>
        /// Same pairing as insert, but on the str connection and with no catch, so failures
        /// propagate to the caller.
        /// </summary>
        public int insert1(string spname, string[] param, string[] values)
        {
            SqlConnection cloudcon = new SqlConnection(str);
            SqlCommand cmd = new SqlCommand(spname);
            cmd.Connection = cloudcon;
            cloudcon.Open();
            cmd.CommandType = CommandType.StoredProcedure;
            for (int i = 0; i < param.Length; i++)
            {
                cmd.Parameters.AddWithValue(param[i], values[i]);
            }
            int res = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Connection.Close();
            cloudcon.Close();
            return res;
        }
        public SqlDataReader dataread(string s)
        {
            SqlConnection cloudcon = new SqlConnection(str);
            SqlCommand cmd = new SqlCommand(s);
            cmd.Connection = cloudcon;
            cloudcon.Open();
            SqlDataReader res = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return res;
        }
        /// <summary>
        /// Each result set produced by s becomes one table in the DataSet, in the order the server
        /// returns them.
        /// </summary>
        public DataSet DL_datasetfilling(string s,string cloud,string clientid)
        {
                SqlConnection cloudcon = new SqlConnection(str);

                SqlCommand cmd = new SqlCommand(s);
                cmd.Connection = cloudcon;
                cloudcon.Open();
                SqlDataAdapter adapt = new SqlDataAdapter(cmd);

                DataSet ds = new DataSet();
                adapt.Fill(ds);
                cmd.Connection.Close();
                cloudcon.Close();
                return ds;
            
        }
    }
}

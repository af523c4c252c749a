/*
 * Runs SQL text against SQL Server through one shared instance. Every call opens its own
 * connection from Helper.GetCon() and closes it before returning. The exception is ExeDataReader,
 * whose connection stays open until the returned reader is closed. CreateCommand builds the
 * parameterised commands for the other calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;

//数据库访问（SQL Server），连接串取 Helper.GetCon()
public class DBHelper
{
    /// <summary>
    /// The constructor is protected, so outside code reaches the object only through Instance.
    /// </summary>
    private static readonly DBHelper instance = new DBHelper();

    protected DBHelper()
    {
    }

    public static DBHelper Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// A SqlParameter whose Value is null counts as not supplied, so nulls are replaced by
    /// DBNull.Value to send SQL NULL. This changes the caller's parameter objects.
    /// </summary>
    private static SqlCommand CreateCommand(SqlConnection con, string sql, SqlParameter[] parms, CommandType type)
    {
        SqlCommand cmd = new SqlCommand(sql, con);
        cmd.CommandType = type;
        if (parms != null)
        {
            foreach (SqlParameter p in parms)
            {
                if (p.Value == null)
                {
                    p.Value = DBNull.Value;
                }
                cmd.Parameters.Add(p);
            }
        }
        return cmd;
    }

    public DataSet ExeDataSet(string sql)
    {
        return ExeDataSet(sql, null);
    }

    public DataSet ExeDataSet(string sql, SqlParameter[] parms)
    {
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        using (SqlCommand cmd = CreateCommand(con, sql, parms, CommandType.Text))
        {
            DataSet ds = new DataSet();
            // The adapter opens and closes the connection itself, so no Open call is needed here.
            new SqlDataAdapter(cmd).Fill(ds);
            // Clearing detaches the parameters, so the caller can pass the same SqlParameter
            // objects to another command. A parameter can belong to only one collection at a time.
            cmd.Parameters.Clear();
            return ds;
        }
    }

    public object ExeScalar(string sql)
    {
        return ExeScalar(sql, null);
    }

    public object ExeScalar(string sql, SqlParameter[] parms)
    {
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        using (SqlCommand cmd = CreateCommand(con, sql, parms, CommandType.Text))
        {
            con.Open();
            // Returns the first column of the first row, or null when the query yields no rows.
            object o = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            return o;
        }
    }

    public int ExeNonquery(string sql)
    {
        return ExeNonquery(sql, null, CommandType.Text);
    }

    public int ExeNonquery(string sql, SqlParameter[] parms)
    {
        return ExeNonquery(sql, parms, CommandType.Text);
    }

    public int ExeNonquery(string sql, SqlParameter[] parms, CommandType type)
    {
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        using (SqlCommand cmd = CreateCommand(con, sql, parms, type))
        {
            con.Open();
            int n = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return n;
        }
    }

    //读取器关闭时连接随之关闭
    public SqlDataReader ExeDataReader(string sql)
    {
        // This call takes no parameters. The caller must close or dispose the reader to release
        // the connection.
        SqlConnection con = new SqlConnection(Helper.GetCon());
        SqlCommand cmd = new SqlCommand(sql, con);
        try
        {
            con.Open();
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch
        {
            // If opening or executing fails, no reader exists to close the connection, so it is
            // closed here and the exception is rethrown.
            con.Close();
            throw;
        }
    }
}

//bid 页面以 DNHelper.DbProvider.DBHelper 调用，同一个类
namespace DNHelper.DbProvider
{
    public class DBHelper : global::DBHelper
    {
        protected DBHelper()
        {
        }
    }
}

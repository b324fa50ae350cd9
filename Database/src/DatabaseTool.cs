/*
 * Wraps one SQL Server or Access database in a connect, run, close pattern. Each public method
 * first calls Connection, which opens the stored connection for the chosen kind if it is not
 * already open. The method then runs a command or fills a DataSet, and closes that connection in a
 * finally block. SQL Server settings are read from sys.cfg in the application base directory on
 * every Connection call, and the Access database is data.mdb in that directory. The parameterised
 * overloads and the file upload and download methods use only the SQL Server connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using IniFiles;
namespace Database
{
public class DatabaseTool   
{
/// <summary>
/// These values match the integers given to the constructor, and the switch statements compare
/// against them by casting.
/// </summary>
public enum DatabaseKind { Access=1, SqlServer=2 };

/// <summary>
/// Stored as a plain int, so any value other than 1 or 2 falls to the default branch, where
/// Connection returns true without opening anything.
/// </summary>
private int _databasekind;

/// <summary>
/// File names are appended to this path directly, with no separator added between them.
/// </summary>
public string MdbPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

/// <summary>
/// Created once and reused by every call; because each method closes it afterwards, the next
/// Connection call reopens it with the settings read again.
/// </summary>
private SqlConnection SqlConn = new SqlConnection();
private string ip = "";
private string uid = "";
private string pwd = "";
private string database = "";

// Created when the Access kind first connects: Mono has no OleDb, and its OleDbConnection
// constructor throws, which would otherwise stop every DatabaseTool from being created.
private  OleDbConnection oleDbConnection;

/// <summary>
/// 创建一个DatabaseTool类的示例
/// </summary>
/// <param name="databasekind"></param>
public DatabaseTool(int databasekind)
{
    _databasekind = databasekind;
}       


/// <summary>
/// 该方法用于判断是否已经连接上数据库
/// </summary>
/// <returns></returns>
public bool Connection() 
{
    
    string strCon;
    switch (_databasekind)
    {
        case (int)DatabaseKind.SqlServer: 
        {
                    IniFiles.IniFiles ini = new IniFiles.IniFiles();
                    ini.IniFileName = MdbPath +"sys.cfg";//全文件名，如：c:\APPTEST\INISCTREST\test.INI
                    
                    ip = ini.ReadStrValue("Database","IP","");
                    database = ini.ReadStrValue("Database","DataBaseName","");
                    uid =ini.ReadStrValue("Database","UserName","");
                    pwd = ini.ReadStrValue("Database","Password","");
                    strCon = "server="+ip+";uid="+uid+";pwd="+pwd+";database="+database+";";
                    try 
                    {
                        // An already open connection keeps its old connection string, since
                        // ConnectionString can only be changed while the connection is closed.
                        if(SqlConn.State==ConnectionState.Open) {}
                        else
                        {
                            SqlConn.ConnectionString=strCon;
                            SqlConn.Open();
                        }
                        return true;
                    } 
                    catch  
                    {
                        // Any failure, such as a bad setting or an unreachable server, is reported
                        // only as false, and the exception is discarded.
                        return false;
                    }
        }
        case (int) DatabaseKind.Access:
        {
            strCon = "Provider=Microsoft.Jet.OLEDB.4.0;"
            + "Data Source=" 
            + MdbPath
            + "data.mdb"
            + ";"
            + "Jet OLEDB:Database Password=<ACCESS_DB_PASSWORD>";
            try
            {
                            
                if(oleDbConnection==null) oleDbConnection=new OleDbConnection();
                if(oleDbConnection.State==ConnectionState.Open){}
                else
                {
                    oleDbConnection.ConnectionString=strCon;
                    oleDbConnection.Open();
                }
                return true;
            }
            catch 
            {
                return false;
            }
        }
        // An unknown kind reports success even though no connection exists.
        default: return true;
    }
}

/// <summary>
/// 执行SQL语句
/// </summary>
/// <param name="sqlString"></param>
public void ExecuteSql(string sqlString)
{
    if(!Connection()) throw new InvalidOperationException("The database connection could not be opened.");
    switch (_databasekind) 
    {
        case (int)DatabaseKind.SqlServer:
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = SqlConn;
            cmd.CommandText = sqlString;
            try
            {
                // The finally block closes the shared connection even when the command throws, so
                // the exception propagates and the next call can reopen the connection.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                SqlConn.Close();
            }
            break;
        case (int) DatabaseKind.Access:
            OleDbCommand oleDbCmd = new OleDbCommand();
            if(!Connection()) return;
            oleDbCmd.Connection=oleDbConnection;
            oleDbCmd.CommandText=sqlString;
            try
            {
                oleDbCmd.ExecuteNonQuery();
            }
            finally
            {

                oleDbConnection.Close();
            }
            break;
    }

}
                
public DataTable GetTable(string sqlString)
{
    DataSet ds = new DataSet();

    // Returns null rather than throwing when no connection can be opened.
    if(!Connection()) return null;
    switch (_databasekind) 
    {
        case (int)DatabaseKind.SqlServer:
            SqlDataAdapter SqlDa=new SqlDataAdapter(sqlString,SqlConn);
            try
            {
                SqlDa.Fill(ds);
                // A statement with no result set leaves ds.Tables empty, so Tables[0] throws here,
                // whereas the Access branch below checks the count and returns null.
                return ds.Tables[0];
            }
            finally
            {
                SqlDa.Dispose();
                SqlConn.Close();
           }

        case (int) DatabaseKind.Access:
            OleDbDataAdapter oleDbDA=new OleDbDataAdapter(sqlString,oleDbConnection);
            try
            {
                oleDbDA.Fill(ds);
                if(ds.Tables.Count==0) return null;
                return ds.Tables[0];
            }
            finally
            {
                oleDbDA.Dispose();
                oleDbConnection.Close();
            }
    }
    // Reached only for an unknown kind, because both cases return from inside their try blocks.
    return null;
}

/// <summary>
/// 执行带参数的SQL语句(SqlServer), 返回影响的行数
/// </summary>
public int ExecuteSql(string sqlString, params SqlParameter[] parameters)
{
    // Returns -1 for a failed connection, which callers can tell apart from a command that
    // affected zero rows.
    if(!Connection()) return -1;
    SqlCommand cmd = new SqlCommand(sqlString, SqlConn);
    cmd.Parameters.AddRange(parameters);
    try
    {
        return cmd.ExecuteNonQuery();
    }
    finally
    {
        SqlConn.Close();
    }
}

/// <summary>
/// 执行带参数的查询(SqlServer)
/// </summary>
public DataTable GetTable(string sqlString, params SqlParameter[] parameters)
{
    DataSet ds = new DataSet();
    if(!Connection()) return null;
    SqlDataAdapter SqlDa=new SqlDataAdapter(sqlString,SqlConn);
    // The adapter builds its SelectCommand from sqlString and SqlConn, so the parameters are
    // attached to that command before Fill runs.
    SqlDa.SelectCommand.Parameters.AddRange(parameters);
    try
    {
        SqlDa.Fill(ds);
        return ds.Tables[0];
    }
    finally
    {
        SqlDa.Dispose();
        SqlConn.Close();
    }
}

/// <summary>
/// 将文件上传到数据库的表中
/// </summary>
/// <param name="sqlcmd">sqlcommand(SqlCommand类的实例)</param>
/// <returns></returns>
public  bool FileUpLoadToDatabase( SqlCommand sqlcmd)
{
    if(!Connection()) return false;
    //cmdtext的格式为:update looadsheeitdetbal set ori_file= @ori_file from looadsheeitdetbal where row_no=@row_no and col_no=@col_no and flightid=@flightid
    sqlcmd.Connection=SqlConn; 

    try
    {
        sqlcmd.ExecuteNonQuery();
        return true;
    }
    catch
    {
        // Failure returns false, and the finally block still closes the connection.
        return false;
    }
    finally
    {
        SqlConn.Close();
    }
}  

/// <summary>
/// 从数据库的表中读取文件
/// </summary>
/// <param name="sqlcmd">sqlcommand(SqlCommand类的实例)</param>
/// <returns></returns>
public  Byte[] FileDownLoadFromDatabase( SqlCommand sqlcmd)
{
    SqlDataReader rs;
    if(!Connection()) return null;
            
    sqlcmd.Connection=SqlConn; 
    try
    {         
        rs = null;
        rs= sqlcmd.ExecuteReader();
        if (rs == null) return null;

        if(rs.Read())
        {
                        
            // Reads only the first column of the first row as a byte array; a DBNull or non-binary
            // value makes the cast throw, which the catch turns into null, just as a missing row
            // does.
            Byte[] FileData =(Byte[])rs[0];
            return FileData;
        }
        else return null;
    }
    catch
    {
        return null;
    }
    finally
    {
        SqlConn.Close();
    }
}
}
}

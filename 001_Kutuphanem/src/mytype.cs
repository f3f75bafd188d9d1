/*
 * Builds and holds database connections for SQL Server, SQL Server Compact, Jet or ACE OLE DB
 * files, and Oracle through OLE DB. Instance members keep one SQL Server connection, built from
 * the four properties when baglan is called. Static setup methods replace shared static connection
 * fields, and matching connection strings, that later code reads. Each SQL Server string is made
 * by concatenating server, user, password and catalog with fixed options such as
 * MultipleActiveResultSets and a fixed workstation id. Most setup methods only create the object
 * and clear pools, leaving opening to callers; baglan, AcikBaglantibaglan and the Oracle method
 * open the connection themselves.
 */
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data.OleDb;
namespace Kutuphanem
{
    /// <summary>
    /// Per-instance connection state sits beside process-wide static fields; each static setter
    /// overwrites the shared field, so the most recent call decides what every reader sees.
    /// </summary>
    public class mytype
    {
        public SqlConnection SqlBaglanti;
        public SqlCeConnection SqlCeBaglanti;
        public string Sirketno;
        public string Donemno;
        string sqladi, sqlkuladi, sqlkulsifre, veritaban;
        /// <summary>
        /// All four properties must be set before baglan, which reads the backing fields directly
        /// when it builds the string.
        /// </summary>
        public string Sqladi
        {
            get { return sqladi; }
            set { sqladi = value; }
        }

        public string Sqlkuladi
        {
            get { return sqlkuladi; }
            set { sqlkuladi = value; }
        }

        public string Sqlkulsifre
        {
            get { return sqlkulsifre; }
            set { sqlkulsifre = value; }
        }
        public string SqlVeritaban
        {
            get { return veritaban; }
            set { veritaban = value; }
        }


        /// <summary>
        /// Any exception from ClearPool or Open, such as a failed login or an unreachable server,
        /// is swallowed. Callers must check SqlBaglanti.State to learn whether the connection
        /// opened. ClearPool first discards pooled connections for this exact string, so Open
        /// starts a fresh physical connection.
        /// </summary>
        public void baglan()
        {
            SqlBaglanti = new System.Data.SqlClient.SqlConnection("workstation id=Evrorel;packet size=4096;user id=" + sqlkuladi +
            ";password =" + sqlkulsifre + ";data source=" + sqladi + ";persist security info=False;Trusted_Connection=False;initial catalog=" + veritaban + ";MultipleActiveResultSets=True;Connection Timeout=30");
            try
            {
                SqlConnection.ClearPool(SqlBaglanti);
                SqlBaglanti.Open();
            }
            catch { }
        }
        /// <summary>
        /// Static variant that returns the connection instead of storing it, so the caller owns it
        /// and must close it. On failure it still returns the unopened connection rather than null.
        /// </summary>
        public static System.Data.SqlClient.SqlConnection AcikBaglantibaglan(string SqlAdi, string Sqlkuladi, string SqlSifre, string SqlDatabase)
        {
            SqlConnection SqlBaglanti = new System.Data.SqlClient.SqlConnection("workstation id=Quantum;packet size=4096;user id=" + Sqlkuladi +
          ";password =" + SqlSifre + ";data source=" + SqlAdi + ";persist security info=False;Trusted_Connection=False;initial catalog=" + SqlDatabase + ";MultipleActiveResultSets=True;Connection Timeout=30");
            try
            {
                SqlConnection.ClearPool(SqlBaglanti);
                SqlBaglanti.Open();
            }
            catch { }
            return SqlBaglanti;
        }
        /// <summary>
        /// SqlBaglanti_S and sqlconnect_string are set together by the credential and Windows-user
        /// setters. The connection-string and _Test setters change only SqlBaglanti_S, leaving
        /// sqlconnect_string as an earlier call left it.
        /// </summary>
        public static SqlConnection SqlBaglanti_S;
        public static string sqlconnect_string;
        /// <summary>
        /// Second-server pair, written only by sqlbaglantiayarlaServer2.
        /// </summary>
        public static SqlConnection SqlBaglanti_S2;
        public static string sqlconnect_stringsql2;
        /// <summary>
        /// The same string is built twice, once for the object and once as text, so code that
        /// creates its own SqlConnection from sqlconnect_string gets identical settings.
        /// ClearAllPools discards pooled connections for every connection string in the process,
        /// not only this one.
        /// </summary>
        public static void sqlbaglantiayarla(string sqladi, string sqlkuladi, string sqlkulsifre, string veritaban)
        {
            SqlBaglanti_S = new System.Data.SqlClient.SqlConnection("workstation id=Evrorel;packet size=4096;user id=" + sqlkuladi +
           ";password =" + sqlkulsifre + ";data source=" + sqladi + ";persist security info=False;Trusted_Connection=False;initial catalog=" + veritaban + ";MultipleActiveResultSets=True;Connection Timeout=30");
            sqlconnect_string = "workstation id=Evrorel;packet size=4096;user id=" + sqlkuladi +
            ";password =" + sqlkulsifre + ";data source=" + sqladi + ";persist security info=False;Trusted_Connection=False;initial catalog=" + veritaban + ";MultipleActiveResultSets=True;Connection Timeout=30";
            try
            {
                SqlConnection.ClearAllPools();
                SqlConnection.ClearPool(SqlBaglanti_S);
            }
            catch { }
        }
        /// <summary>
        /// Same as the four-argument overload, but with a caller-chosen timeout in seconds inserted
        /// as text; for example "60" gives Connect Timeout=60. A non-numeric value makes the
        /// SqlConnection constructor throw, and that call sits outside the try.
        /// </summary>
        public static void sqlbaglantiayarla(string sqladi, string sqlkuladi, string sqlkulsifre, string veritaban, string timeout)
        {
            SqlBaglanti_S = new System.Data.SqlClient.SqlConnection("workstation id=Evrorel;packet size=4096;user id=" + sqlkuladi +
           ";password =" + sqlkulsifre + ";data source=" + sqladi + ";persist security info=False;Trusted_Connection=False;initial catalog=" + veritaban + ";MultipleActiveResultSets=True;Connect Timeout=" + timeout);
            sqlconnect_string = "workstation id=Evrorel;packet size=4096;user id=" + sqlkuladi +
            ";password =" + sqlkulsifre + ";data source=" + sqladi + ";persist security info=False;Trusted_Connection=False;initial catalog=" + veritaban + ";MultipleActiveResultSets=True;Connect Timeout=" + timeout;
            try
            {
                SqlConnection.ClearAllPools();
                SqlConnection.ClearPool(SqlBaglanti_S);
            }
            catch { }
        }
        /// <summary>
        /// Uses integrated Windows authentication, so no user id or password enters the string and
        /// the login is the account the process runs under.
        /// </summary>
        public static void sqlbaglantiayarlaWindowsUser(string sqladi, string veritaban, string timeout)
        {
            SqlBaglanti_S = new System.Data.SqlClient.SqlConnection("workstation id=Evrorel;packet size=4096;data source=" + sqladi +
            ";Trusted_Connection=True;initial catalog=" + veritaban + ";MultipleActiveResultSets=True;Connect Timeout=" + timeout);
            sqlconnect_string = "workstation id=Evrorel;packet size=4096;data source=" + sqladi +
           ";Trusted_Connection=True;initial catalog=" + veritaban + ";MultipleActiveResultSets=True;Connect Timeout=" + timeout;
            try
            {
                SqlConnection.ClearAllPools();
                SqlConnection.ClearPool(SqlBaglanti_S);
            }
            catch { }
        }
        /// <summary>
        /// Takes a ready-made string. Because sqlconnect_string is not updated here, it can
        /// disagree with SqlBaglanti_S.
        /// </summary>
        public static void sqlbaglantiayarla(string connectionstring)
        {
            SqlBaglanti_S = new System.Data.SqlClient.SqlConnection(connectionstring);
            try
            {
                SqlConnection.ClearAllPools();
                SqlConnection.ClearPool(SqlBaglanti_S);
            }
            catch { }
        }

        /// <summary>
        /// Uses a fixed 15-second timeout and clears only this string's pool, so connections to the
        /// first server stay pooled.
        /// </summary>
        public static void sqlbaglantiayarlaServer2(string sqladi, string sqlkuladi, string sqlkulsifre, string veritaban)
        {
            SqlBaglanti_S2 = new System.Data.SqlClient.SqlConnection("workstation id=Evrorel;packet size=4096;user id=" + sqlkuladi +
           ";password =" + sqlkulsifre + ";data source=" + sqladi + ";persist security info=False;initial catalog=" + veritaban + ";MultipleActiveResultSets=True;Connect Timeout=15");
            sqlconnect_stringsql2 = "workstation id=Evrorel;packet size=4096;user id=" + sqlkuladi +
              ";password =" + sqlkulsifre + ";data source=" + sqladi + ";persist security info=False;initial catalog=" + veritaban + ";MultipleActiveResultSets=True;Connect Timeout=15";
            try
            {
                SqlConnection.ClearPool(SqlBaglanti_S2);
            }
            catch { }
        }
        /// <summary>
        /// Like the connection-string overload, but it clears only this string's pool rather than
        /// all pools.
        /// </summary>
        public static void sqlbaglantiayarla_Test(string connstring)
        {
            SqlBaglanti_S = new System.Data.SqlClient.SqlConnection(connstring);
            try
            {
                SqlConnection.ClearPool(SqlBaglanti_S);
            }
            catch { }
        }
        /// <summary>
        /// Only creates the SQL Server Compact connection for the file at yol; the caller opens it.
        /// </summary>
        public void sqlcebaglantiayarla(string yol)
        {
            SqlCeBaglanti = new System.Data.SqlServerCe.SqlCeConnection("Data Source =" + yol);
        }
        public static OleDbConnection olebaglanti;
        /// <summary>
        /// An empty sifre omits the Jet OLEDB:Database Password part. A null sifre fails the
        /// comparison and adds the key with an empty value, because concatenating null yields an
        /// empty string.
        /// </summary>
        public static void oledbbaglantiayarla(string veritabanıyol,string sifre)
        {
            if (sifre == "")
            {
                olebaglanti = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + veritabanıyol + ";Persist Security Info=True");
            }
            else
            {
                olebaglanti = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + veritabanıyol + ";Persist Security Info=True;Jet OLEDB:Database Password=" + sifre);
            }
        }
        /// <summary>
        /// Makes the same choice as the Jet method but with the ACE 12.0 provider, which also reads
        /// .accdb files. Both methods write the same olebaglanti field, so the last call wins.
        /// </summary>
        public static void oledbbaglantiayarlaAce12(string veritabanıyol, string sifre)
        {
            if (sifre == "")
            {
                olebaglanti = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + veritabanıyol + ";Persist Security Info=True");
            }
            else
            {
                olebaglanti = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + veritabanıyol + ";Persist Security Info=True;Jet OLEDB:Database Password=" + sifre);
            }
        }
        public static OleDbConnection OrachleOlebaglanti;
        /// <summary>
        /// Orachle  baglantısı
        /// </summary>
        /// <param name="Datasource">ip/DataBasename</param>
        public static bool OrachleOlebaglantiayarla(string Datasource, string kulladi, string sifre, string database)
        {
            // The connection is built only once per process, or again after a failed setup. Later
            // calls ignore every argument and only reopen the existing object, so a new user,
            // password or schema needs the field set to null first.
            if (OrachleOlebaglanti == null || OrachleOlebaglanti.ConnectionString == "")
            {
                string str = "Provider=OraOLEDB.Oracle;User ID=" + kulladi + ";password=" + sifre + ";Data Source=" + Datasource + ";Persist Security Info=False";
                OrachleOlebaglanti = new OleDbConnection(str);
                // The connection opens before any schema command runs because ExecuteNonQuery
                // needs an open connection. Any failure in Open or the ALTER SESSION escapes to
                // the caller; the connection is closed and its connection string cleared, so the
                // state check answers false and the next call builds the connection again.
                try
                {
                    OrachleOlebaglanti.Open();
                    // An empty database keeps the login user's default schema. Otherwise,
                    // unqualified object names in later statements on this session resolve in the
                    // given schema.
                    if (database != "")
                    {
                        OleDbCommand cmd = new OleDbCommand();
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = "ALTER SESSION SET CURRENT_SCHEMA=" + database;
                        cmd.Connection = OrachleOlebaglanti;
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                        cmd = null;
                    }
                }
                catch
                {
                    OrachleOlebaglanti.Close();
                    OrachleOlebaglanti.ConnectionString = "";
                    throw;
                }
                return true;
            }
            else
            {
                // Reopens a connection that was closed, reusing the arguments from the first call,
                // and the ALTER SESSION is not run again on this path. If Open throws here, the
                // connection string is kept, so the next call retries Open instead of rebuilding.
                if (OrachleOlebaglanti.State != System.Data.ConnectionState.Open)
                {
                    OrachleOlebaglanti.Open();
                    return true;
                }
                else
                {
                    return true;
                }
            }          
        }
        /// <summary>
        /// Needs OrachleOlebaglantiayarla to have created the connection first; until then the
        /// field is null and reading State throws NullReferenceException. Any state other than
        /// Open, including Connecting or Broken, returns false.
        /// </summary>
        public static bool OrachleOleBaglantiState()
        {
            if (OrachleOlebaglanti.State == System.Data.ConnectionState.Open)
                return true;
            else
                return false;
        }
    }
}

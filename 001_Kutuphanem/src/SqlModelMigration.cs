/*
 * Copies a SQL Server database's table and column layout into a Jet OLE DB file, then rebuilds
 * that layout in another SQL Server database. ModelBuild reads sys.tables and syscolumns and
 * stores them in two Jet tables, DataBaseTableNames and DataBaseTableColumns. DatabaseBuild reads
 * them back and creates each missing table, adds each missing column, and logs mismatched columns.
 * The Jet file at ModelDbPath is the only link between the two passes, so ModelBuild must run
 * against the model database before DatabaseBuild runs against the target. The connection
 * properties can be changed between the two calls. Executed DDL is collected in
 * CalistirilanSorgular, and failures and differences in HataliSorgularVeMEsajlari.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace Kutuphanem
{

    public class SqlModelMigration
    {
        string modeldbpath;
        string sqlName;
        string sqlUserName;
        string sqlUserPass;
        string sqlDatabase;
        bool guvenlibaglanti;


        public SqlModelMigration()
        {
            HataliSorgularVeMEsajlari = new List<string>();
            CalistirilanSorgular = new List<string>();
        }


        /// <summary>
        /// Path of the Jet file. ModelBuild rewrites it and DatabaseBuild reads it, so both calls
        /// must point at the same file.
        /// </summary>
        public string ModelDbPath
        {
            get { return modeldbpath; }
            set { modeldbpath = value; }
        }

        public string SqlUserName
        {
            get { return sqlUserName; }
            set { sqlUserName = value; }
        }

        /// <summary>
        /// Goes into the data source part of both connection strings, and SqlDatabase goes into
        /// initial catalog.
        /// </summary>
        public string SqlName
        {
            get { return sqlName; }
            set { sqlName = value; }
        }

        public string SqlUserPass
        {
            get { return sqlUserPass; }
            set { sqlUserPass = value; }
        }

        public string SqlDatabase
        {
            get { return sqlDatabase; }
            set { sqlDatabase = value; }
        }

        /// <summary>
        /// When true, both builds use Windows integrated security and SqlUserName and SqlUserPass
        /// are not put into the connection string.
        /// </summary>
        public bool Guvenlibaglanti
        {
            get { return guvenlibaglanti; }
            set { guvenlibaglanti = value; }
        }

       
        /// <summary>
        /// Only DatabaseBuild adds to these lists. The constructor creates them and nothing here
        /// clears them, so entries from repeated DatabaseBuild calls pile up.
        /// </summary>
        public List<string> HataliSorgularVeMEsajlari { get; set; }
        public List<string> CalistirilanSorgular { get; set; }



        public void ModelBuild()
        {


            // If WMI reports several processors, the last AddressWidth read wins; any WMI failure
            // leaves the value at 0.
            int islemciBitSayisi = 0;
            try
            {
                string sorgu = "SELECT * FROM Win32_Processor";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(sorgu);
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    islemciBitSayisi = Convert.ToInt32(queryObj.Properties["AddressWidth"].Value.ToString());
                    // Bilgisayarın 32 Bit Bir işlemcide mi 64 bit Bir işlemcide mi çalıştığı alınıyor.                  
                }
            }
            catch { }


            // Access AddTable ************************************************

            OleDbConnection DataBaseConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ModelDbPath + ";Persist Security Info=True");
            DataBaseConnection.Open();

            OleDbCommand komut = new OleDbCommand();
            komut.Connection = DataBaseConnection;


            // Drop errors are ignored, so a first run against a file without these tables still
            // works. Dropping and recreating means each run replaces the previous snapshot
            // entirely.
            komut.CommandText = "Drop Table DataBaseTableNames ";
            try { komut.ExecuteNonQuery(); }
            catch { }
            komut.CommandText = "create Table  DataBaseTableNames(Adi varchar) ";  // Tablolar Oluşturuluyor.
            try { komut.ExecuteNonQuery(); }
            catch { }

            komut.CommandText = "Drop Table DataBaseTableColumns ";
            try { komut.ExecuteNonQuery(); }
            catch { }
            // The numeric columns are int in Jet, while the inserts below pass every value as a
            // VarChar parameter and rely on Jet converting the text.
            komut.CommandText = "create Table  DataBaseTableColumns(table_name varchar,column_name varchar,data_type varchar ,prec int,scale int,colstat int,isnullable int,colorder int,primarykeydir int) ";  // Tablolar Oluşturuluyor.
            try { komut.ExecuteNonQuery(); }
            catch { }


            string sqlconnnecstring;
            // SQL Server authentication string, built from the properties by plain concatenation;
            // it is replaced just below when Guvenlibaglanti is set.
            sqlconnnecstring = "workstation id=Evrorel;packet size=4096;user id=" + SqlUserName + ";password =" + SqlUserPass + ";data source=" + SqlName + ";persist security info=False;Trusted_Connection=False;initial catalog=" + SqlDatabase + ";MultipleActiveResultSets=True;Connect Timeout=15";
            if (Guvenlibaglanti)
            {
                sqlconnnecstring = "workstation id=Evrorel;packet size=4096;data source=" + SqlName + ";initial catalog=" + SqlDatabase + ";Trusted_Connection=True;MultipleActiveResultSets=True;Connect Timeout=15";
            }

            SqlConnection SqlCon = new SqlConnection(sqlconnnecstring);
            SqlCon.Open();

            DataTable DatabaseTableNames = new DataTable();
            // Only table names are read, without schema, and the same bare name is later used for
            // object_id lookups and CREATE TABLE in DatabaseBuild.
            SqlDataAdapter SqlTableNamesAdap = new SqlDataAdapter("SELECT name FROM sys.tables order by name ", SqlCon);
            SqlTableNamesAdap.Fill(DatabaseTableNames);
            foreach (DataRow DbTableName in DatabaseTableNames.Rows)
            {
                // komut is reused for every insert, so old parameters must be cleared. The Jet OLE
                // DB provider binds parameters by position, so the Add order must match the @P
                // placeholders.
                komut.Parameters.Clear();
                komut.CommandText = "insert into DataBaseTableNames(Adi) values(@P1) ";
                komut.Parameters.Add("@P1", OleDbType.VarChar).Value = DbTableName["name"].ToString();
                komut.ExecuteNonQuery();
                DataTable DatabaseColumnNames = new DataTable();
                // The 'sysname' filter is needed because systypes holds sysname with nvarchar's
                // xtype, so the join would otherwise return each nvarchar column twice.
                // primarykeydir is the index_id of the primary key index containing the column, or
                // NULL when the column is not part of the key. c.length is selected but not
                // stored.
                SqlDataAdapter SqlCOLUMNNamesAdap = new SqlDataAdapter("SELECT object_name(c.id)    AS table_name, c.name AS column_name, t.name AS data_type,c.prec ,c.scale ,c.length,c.colstat ,c.isnullable,c.colorder,[primarykeydir]=(select ic.index_id from sys.index_columns ic inner join sys.indexes i on i.object_id =ic.object_id and i.index_id =ic.index_id where ic.object_id =c.id and ic.column_id =c.colid and i.is_primary_key =1 ) FROM syscolumns AS c INNER JOIN systypes   AS t  ON c.xtype = t.xtype WHERE c.id = object_id( @TableName ) and t.name <>'sysname'", SqlCon);
                SqlCOLUMNNamesAdap.SelectCommand.Parameters.AddWithValue("@TableName", DbTableName["name"].ToString());
                // A failed column query is swallowed, leaving the table recorded in
                // DataBaseTableNames with no column rows.
                try
                {

                    SqlCOLUMNNamesAdap.Fill(DatabaseColumnNames);
                }
                catch (Exception) { }
                foreach (DataRow DtTableColumn in DatabaseColumnNames.Rows)
                {
                    komut.Parameters.Clear();
                    komut.CommandText = "insert into DataBaseTableColumns(table_name,column_name,data_type,prec,scale,colstat,isnullable,colorder,primarykeydir) values(@P1,@P2,@P3,@P4,@P5,@P6,@P7,@P8,@P9) ";
                    // Values go in exactly as read from SQL Server; a NULL primarykeydir becomes a
                    // Jet NULL, which DatabaseBuild later reads back as an empty string.
                    komut.Parameters.Add("@P1", OleDbType.VarChar).Value = DtTableColumn["table_name"];
                    komut.Parameters.Add("@P2", OleDbType.VarChar).Value = DtTableColumn["column_name"];
                    komut.Parameters.Add("@P3", OleDbType.VarChar).Value = DtTableColumn["data_type"];
                    komut.Parameters.Add("@P4", OleDbType.VarChar).Value = DtTableColumn["prec"];
                    komut.Parameters.Add("@P5", OleDbType.VarChar).Value = DtTableColumn["scale"];
                    komut.Parameters.Add("@P6", OleDbType.VarChar).Value = DtTableColumn["colstat"];
                    komut.Parameters.Add("@P7", OleDbType.VarChar).Value = DtTableColumn["isnullable"];
                    komut.Parameters.Add("@P8", OleDbType.VarChar).Value = DtTableColumn["colorder"];
                    komut.Parameters.Add("@P9", OleDbType.VarChar).Value = DtTableColumn["primarykeydir"];
                    komut.ExecuteNonQuery();

                }


            }


            DataBaseConnection.Close();
        }

        /// <summary>
        /// Reads the snapshot saved by ModelBuild and applies it to the database named by the
        /// current connection properties. Tables and columns that exist only in the target are left
        /// alone, and nothing is dropped or altered in type.
        /// </summary>
        public void DatabaseBuild()
        {
            int islemciBitSayisi = 0;
            try
            {
                string sorgu = "SELECT * FROM Win32_Processor";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(sorgu);
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    islemciBitSayisi = Convert.ToInt32(queryObj.Properties["AddressWidth"].Value.ToString());
                    // Bilgisayarın 32 Bit Bir işlemcide mi 64 bit Bir işlemcide mi çalıştığı alınıyor.                  
                }
            }
            catch { }
            OleDbConnection DataBaseConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ModelDbPath + ";Persist Security Info=True");
            DataBaseConnection.Open();

            // No ORDER BY, so tables are created in whatever order Jet returns the rows.
            OleDbDataAdapter DatabaseTableNames = new OleDbDataAdapter("select  Adi from DataBaseTableNames ", DataBaseConnection);
            DataTable TableName = new DataTable();
            DatabaseTableNames.Fill(TableName);

            string sqlconnnecstring;
            sqlconnnecstring = "workstation id=Evrorel;packet size=4096;user id=" + SqlUserName + ";password =" + SqlUserPass + ";data source=" + SqlName + ";persist security info=False;Trusted_Connection=False;initial catalog=" + SqlDatabase + ";MultipleActiveResultSets=True;Connect Timeout=15";
            if (Guvenlibaglanti)
            {
                sqlconnnecstring = "workstation id=Evrorel;packet size=4096;data source=" + SqlName + ";initial catalog=" + SqlDatabase + ";Trusted_Connection=True;MultipleActiveResultSets=True;Connect Timeout=15";
            }

            SqlConnection SqlCon = new SqlConnection(sqlconnnecstring);
            SqlCon.Open();
            foreach (DataRow DbTableName in TableName.Rows)
            {
                string tableName = DbTableName["Adi"].ToString();

                DataTable SqlDataTableNames = new DataTable();
                // A table counts as present only when sys.tables has a row with exactly this name.
                SqlDataAdapter SqlTableNamesAdap = new SqlDataAdapter("SELECT name FROM sys.tables where name=@TableName ", SqlCon);
                SqlTableNamesAdap.SelectCommand.Parameters.AddWithValue("@TableName", tableName);
                SqlTableNamesAdap.Fill(SqlDataTableNames);
                if (SqlDataTableNames.Rows.Count == 0)
                {



                    System.Text.StringBuilder SqlOlustur = new System.Text.StringBuilder();
                    SqlOlustur.Append("CREATE TABLE ");
                    SqlOlustur.Append(tableName);
                    SqlOlustur.Append(" ( ");
                    // Sorting by colorder keeps the model's column order in the CREATE TABLE.
                    // primarykeydir is fetched here only, so key definitions are applied only to
                    // tables created new.
                    OleDbDataAdapter DatabaseTableColNames = new OleDbDataAdapter("select  column_name,data_type,prec,scale,colstat,isnullable,primarykeydir from DataBaseTableColumns  where table_name=@P1 order by colorder ", DataBaseConnection);
                    DatabaseTableColNames.SelectCommand.Parameters.Add("@P1", OleDbType.VarChar).Value = tableName;
                    DataTable TableColName = new DataTable();
                    string tablepk = "";
                    DatabaseTableColNames.Fill(TableColName);
                    foreach (DataRow DbTableColName in TableColName.Rows)
                    {
                        string column_name = DbTableColName["column_name"].ToString();
                        string data_type = DbTableColName["data_type"].ToString();
                        string prec = DbTableColName["prec"].ToString();
                        string scale = DbTableColName["scale"].ToString();
                        string colstat = DbTableColName["colstat"].ToString();
                        string isnullable = DbTableColName["isnullable"].ToString();
                        string primarykeydir="";
                        try
                        {
                             primarykeydir = DbTableColName["primarykeydir"].ToString();
                        }
                        catch { }
                        // A NULL primarykeydir reads back as "", so any non-empty value marks the
                        // column as part of the primary key.
                        if (primarykeydir!="")
                        {
                            // Every key column, in column order.
                            tablepk += (tablepk == "" ? "" : "] ASC, [") + column_name;
                        }
                        SqlOlustur.Append(column_name);
                        SqlOlustur.Append(" ");
                        SqlOlustur.Append(data_type);
                        // Length suffixes are added only for these four types, and prec -1 means a
                        // MAX type. For example, column Ad of type nvarchar with prec 50 and
                        // isnullable 1 gives "Ad nvarchar(50) NULL, ". decimal with prec 18 and
                        // scale 2 gives "decimal(18 ,2 )".
                        if (data_type == "decimal") { SqlOlustur.Append("(" + prec + " ," + scale + " )"); }
                        if (data_type == "varchar") { if (prec == "-1") { SqlOlustur.Append("(MAX)"); } else { SqlOlustur.Append("(" + prec + ")"); } }
                        if (data_type == "nvarchar") { if (prec == "-1") { SqlOlustur.Append("(MAX)"); } else { SqlOlustur.Append("(" + prec + ")"); } }
                        if (data_type == "varbinary") { if (prec == "-1") { SqlOlustur.Append("(MAX)"); } else { SqlOlustur.Append("(" + prec + ")"); } }
                        if (data_type == "int")
                        {
                            // colstat 1 marks an identity column in syscolumns. Identity is only
                            // reproduced on int columns, always with seed 1 and increment 1.
                            if (colstat == "1")
                            {
                                SqlOlustur.Append(" IDENTITY(1,1) ");
                            }
                        }

                        // isnullable "0" means NOT NULL, and any other value, including an empty
                        // one, gives NULL.
                        if (isnullable == "0") { SqlOlustur.Append(" NOT NULL"); } else { SqlOlustur.Append(" NULL"); }
                        SqlOlustur.Append(", ");
                    }
                    // Removes the trailing ", " left by the last column. This needs at least one
                    // column row; with none it cuts into " ( " and the server rejects the
                    // statement, which is then logged as a failure.
                    SqlOlustur.Length -= 2;
                    if (tablepk!="")
                    {
                        // With key columns Id and Kod, tablepk is "Id] ASC, [Kod", so the brackets
                        // here complete it to "[Id] ASC, [Kod] ASC".
                        SqlOlustur.Append(" ,CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED (\t[" + tablepk + "] ASC )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ");
                    }
                    SqlOlustur.Append(")");
                    SqlCommand SqlKomut = new SqlCommand();
                    SqlKomut.Connection = SqlCon;
                    SqlKomut.CommandText = SqlOlustur.ToString();
                    // Each statement runs on its own. Success records the DDL text, and failure
                    // records the text together with the full exception, after which the loop goes
                    // on with the next table.
                    try
                    {
                        SqlKomut.ExecuteNonQuery();
                        CalistirilanSorgular.Add(SqlOlustur.ToString());    
                    }
                    catch (Exception x)
                    {
                      
                        HataliSorgularVeMEsajlari.Add("Sorgu : " + SqlOlustur.ToString() + "\nHata Mesajı :" + x.ToString());
                    }
                }
                else
                {
                    // Existing table: each stored column is checked one by one in the order Jet
                    // returns them, and key information is not compared.
                    OleDbDataAdapter DatabaseTableColNames = new OleDbDataAdapter("select  column_name,data_type,prec,scale,colstat,isnullable from DataBaseTableColumns  where table_name=@P1", DataBaseConnection);
                    DatabaseTableColNames.SelectCommand.Parameters.Add("@P1", OleDbType.VarChar).Value = tableName;
                    DataTable TableColName = new DataTable();
                    DatabaseTableColNames.Fill(TableColName);
                    foreach (DataRow DbTableColName in TableColName.Rows)
                    {
                        string column_name = DbTableColName["column_name"].ToString();
                        string data_type = DbTableColName["data_type"].ToString();
                        string prec = DbTableColName["prec"].ToString();
                        string scale = DbTableColName["scale"].ToString();
                        string colstat = DbTableColName["colstat"].ToString();
                        string isnullable = DbTableColName["isnullable"].ToString();
                        DataTable SqlDatabaseTableColName = new DataTable();
                        // Looks up the same column in the target; an empty result means the column
                        // is missing there.
                        SqlDataAdapter SqlCOLumnNamesAdap = new SqlDataAdapter("SELECT object_name(c.id)    AS table_name, c.name AS column_name, t.name AS data_type,c.prec ,c.scale ,c.length,c.colstat ,c.isnullable FROM syscolumns AS c INNER JOIN systypes   AS t  ON c.xtype = t.xtype WHERE c.id = object_id( @TableName ) AND c.name=@ColumnName ", SqlCon);
                        SqlCOLumnNamesAdap.SelectCommand.Parameters.AddWithValue("@TableName", tableName);
                        SqlCOLumnNamesAdap.SelectCommand.Parameters.AddWithValue("@ColumnName", column_name);
                        SqlCOLumnNamesAdap.Fill(SqlDatabaseTableColName);
                        if (SqlDatabaseTableColName.Rows.Count > 0)
                        {
                            // The server has already matched the name. Under a case-insensitive
                            // collation the names can differ in letter case, and then this check
                            // fails and no comparison or message follows.
                            if (column_name == SqlDatabaseTableColName.Rows[0][1].ToString())
                            {
                                // Type, then precision, then identity flag are compared in that
                                // order. Only the first difference is logged, and scale and
                                // nullability are not compared. Nothing is changed on the server
                                // for a mismatch.
                                if (data_type == SqlDatabaseTableColName.Rows[0][2].ToString())
                                {
                                    if (prec == SqlDatabaseTableColName.Rows[0][3].ToString())
                                    {
                                        if (colstat == SqlDatabaseTableColName.Rows[0][6].ToString())
                                        {

                                        }
                                        else { HataliSorgularVeMEsajlari.Add("  Tablo Ve Kolonda Identy  Değişikliği .Kontrol Ediniz. Tablo : " + tableName + " Kolon Adı :" + column_name + " Eski Identy :" + SqlDatabaseTableColName.Rows[0][6].ToString() + " Olması Gereken :" + colstat); }

                                    }
                                    else { HataliSorgularVeMEsajlari.Add("  Tablo Ve Kolonda Veri Boyutu Değişikliği .Kontrol Ediniz. Tablo : " + tableName + " Kolon Adı :" + column_name + " Eski Veri Tipi Boyutu :" + SqlDatabaseTableColName.Rows[0][3].ToString() + " Olması Gereken :" + prec); }





                                }
                                else { HataliSorgularVeMEsajlari.Add(" Hata Tablo Kolon Veri Türü Değişmiş .Kontrol Ediniz. Tablo : " + tableName + " Kolon Adı :" + column_name + " Eski Veri Tipi :" + SqlDatabaseTableColName.Rows[0][2].ToString() + " Olması Gereken :" + data_type); }

                            }
                        }
                        else
                        {


                            // The missing column is added using the same type-suffix rules as
                            // CREATE TABLE. IDENTITY is placed before the varbinary check, which
                            // makes no difference since a column is only one type.
                            System.Text.StringBuilder SqlColOlustur = new System.Text.StringBuilder();
                            SqlColOlustur.Append("ALTER TABLE ");
                            SqlColOlustur.Append(tableName);
                            SqlColOlustur.Append(" ADD ");
                            SqlColOlustur.Append(column_name);
                            SqlColOlustur.Append(" ");
                            SqlColOlustur.Append(data_type);
                            if (data_type == "decimal") { SqlColOlustur.Append("(" + prec + " ," + scale + " )"); }
                            if (data_type == "varchar") { if (prec == "-1") { SqlColOlustur.Append("(MAX)"); } else { SqlColOlustur.Append("(" + prec + ")"); } }
                            if (data_type == "nvarchar") { if (prec == "-1") { SqlColOlustur.Append("(MAX)"); } else { SqlColOlustur.Append("(" + prec + ")"); } }
                            if (data_type == "int")
                            {
                                if (colstat == "1")
                                {
                                    SqlColOlustur.Append(" IDENTITY(1,1) ");
                                }
                            }
                            if (data_type == "varbinary") { if (prec == "-1") { SqlColOlustur.Append("(MAX)"); } else { SqlColOlustur.Append("(" + prec + ")"); } }
                            // On a table that already has rows, SQL Server rejects adding a NOT
                            // NULL column without a default, and the error is logged below.
                            if (isnullable == "0") { SqlColOlustur.Append(" NOT NULL"); } else { SqlColOlustur.Append(" NULL"); }
                            SqlCommand SqlKomut = new SqlCommand();
                            SqlKomut.Connection = SqlCon;
                            SqlKomut.CommandText = SqlColOlustur.ToString();
                            try
                            {
                                SqlKomut.ExecuteNonQuery();
                                CalistirilanSorgular.Add(SqlColOlustur.ToString());
                            }
                            catch (Exception x)
                            {
                                HataliSorgularVeMEsajlari.Add("Sorgu : " + SqlColOlustur.ToString() + "\nHata Mesajı :" + x.ToString());
                                
                            }

                        }
                    }



                }
            }
            SqlCon.Close();
        }
    }
}

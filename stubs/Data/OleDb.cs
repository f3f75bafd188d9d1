// Stand-in for System.Data.OleDb and the OLE DB providers behind it (Jet 4.0, ACE 12.0, Jet with
// Extended Properties=Excel, OraOLEDB.Oracle), which are Windows hosts; Mono's own OleDb classes
// throw NotImplementedException. Joined to the projects by OleDbGlobalUsings.cs.
// - Jet/ACE database, OraOLEDB.Oracle: the SQLite file at Data Source (Mono.Data.Sqlite); a database
//   password is accepted and not checked; ALTER SESSION SET CURRENT_SCHEMA is accepted.
// - Jet with Extended Properties=Excel...: the workbook at Data Source, read through NPOI into an
//   in-memory SQLite database, each sheet a table "<sheet>$" whose first row names the columns;
//   date-formatted cells are read as DateTime.
// Parameters bind by position, as OLE DB does, whether the SQL says @P1 or ?. While a reader is open
// its connection serves it alone: another command on it throws, as the provider's does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;
using NPOI.SS.UserModel;

namespace OleDbStandIn
{
    public enum OleDbType { Date = 7, VarChar = 200 }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection : DbConnection
    {
        string connectionString;
        SqliteConnection sqlite;
        ConnectionState state = ConnectionState.Closed;

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { this.connectionString = connectionString; }

        public override string ConnectionString { get { return connectionString; } set { connectionString = value; } }
        public override string Database { get { return ""; } }
        public override string DataSource { get { return Ayar("Data Source"); } }
        /// <summary>
        /// A fixed string in this stub; OleDbConnection reports the provider's version and throws
        /// while the connection is closed.
        /// </summary>
        public override string ServerVersion { get { return "04.00.0000"; } }
        public override ConnectionState State { get { return state; } }
        internal SqliteConnection Sqlite { get { return sqlite; } }
        // The reader last opened here: while it is open the connection serves it alone, as OLE DB's does.
        internal OleDbDataReader Okuyucu;

        string Ayar(string anahtar)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object deger;
            return builder.TryGetValue(anahtar, out deger) ? Convert.ToString(deger) : "";
        }

        public override void Open()
        {
            if (state == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            string yol = Ayar("Data Source").Replace('\\', '/');
            // A missing file raises FileNotFoundException here, where the Jet and ACE providers
            // raise an OleDbException.
            if (!File.Exists(yol)) throw new FileNotFoundException("Could not find file '" + yol + "'.", yol);
            if (Ayar("Extended Properties").StartsWith("Excel", StringComparison.OrdinalIgnoreCase))
            {
                // Writes through an Excel connection go to this in-memory copy and are lost on
                // Close; the Jet Excel driver writes INSERT and UPDATE into the workbook.
                sqlite = new SqliteConnection("Data Source=:memory:");
                sqlite.Open();
                KitabiYukle(yol);
            }
            else
            {
                sqlite = new SqliteConnection("Data Source=" + yol + ";FailIfMissing=True");
                sqlite.Open();
            }
            state = ConnectionState.Open;
        }

        // Each sheet becomes a table "<sheet>$"; a column is DOUBLE when all its cells are numbers,
        // DATETIME when all are dates.
        void KitabiYukle(string yol)
        {
            IWorkbook kitap;
            using (var akis = File.OpenRead(yol)) kitap = WorkbookFactory.Create(akis);
            for (int s = 0; s < kitap.NumberOfSheets; s++)
            {
                ISheet sayfa = kitap.GetSheetAt(s);
                IRow baslik = sayfa.GetRow(sayfa.FirstRowNum);
                if (baslik == null) continue;
                var sutunlar = new List<int>();
                var tanimlar = new List<string>();
                foreach (ICell hucre in baslik)
                {
                    // A column with an empty header cell is left out here; the Jet Excel driver
                    // keeps it under a generated name such as F3.
                    if (Deger(hucre) == null) continue;
                    sutunlar.Add(hucre.ColumnIndex);
                    bool sayi = true, tarih = true;
                    // Every data row decides the type here, so mixed numbers and text give TEXT;
                    // the Jet Excel driver guesses from the first eight rows by default and
                    // returns NULL for cells of another type.
                    for (int r = sayfa.FirstRowNum + 1; r <= sayfa.LastRowNum; r++)
                    {
                        object d = Deger(sayfa.GetRow(r) == null ? null : sayfa.GetRow(r).GetCell(hucre.ColumnIndex));
                        if (d != null && !(d is double)) sayi = false;
                        if (d != null && !(d is DateTime)) tarih = false;
                    }
                    tanimlar.Add("[" + Deger(hucre).ToString().Replace("]", "") + "] " + (sayi ? "DOUBLE" : tarih ? "DATETIME" : "TEXT"));
                }
                string tablo = "[" + sayfa.SheetName.Replace("]", "") + "$]";
                Calistir("CREATE TABLE " + tablo + " (" + string.Join(", ", tanimlar) + ")");
                for (int r = sayfa.FirstRowNum + 1; r <= sayfa.LastRowNum; r++)
                {
                    IRow satir = sayfa.GetRow(r);
                    if (satir == null) continue;
                    using (var komut = sqlite.CreateCommand())
                    {
                        var yerler = new List<string>();
                        for (int c = 0; c < sutunlar.Count; c++)
                        {
                            yerler.Add("@p" + c);
                            komut.Parameters.Add(new SqliteParameter("@p" + c, Deger(satir.GetCell(sutunlar[c])) ?? DBNull.Value));
                        }
                        komut.CommandText = "INSERT INTO " + tablo + " VALUES (" + string.Join(", ", yerler) + ")";
                        komut.ExecuteNonQuery();
                    }
                }
            }
        }

        static object Deger(ICell hucre)
        {
            if (hucre == null) return null;
            CellType tur = hucre.CellType == CellType.Formula ? hucre.CachedFormulaResultType : hucre.CellType;
            if (tur == CellType.Numeric) return DateUtil.IsCellDateFormatted(hucre) ? (object)hucre.DateCellValue : hucre.NumericCellValue;
            if (tur == CellType.Boolean) return hucre.BooleanCellValue;
            if (tur == CellType.String && hucre.StringCellValue != "") return hucre.StringCellValue;
            return null;
        }

        void Calistir(string sql)
        {
            using (var komut = sqlite.CreateCommand())
            {
                komut.CommandText = sql;
                komut.ExecuteNonQuery();
            }
        }

        public override void Close()
        {
            if (sqlite != null) sqlite.Dispose();
            sqlite = null;
            Okuyucu = null;
            state = ConnectionState.Closed;
        }

        /// <summary>
        /// Restrictions are ignored and only TABLE_NAME and TABLE_TYPE are filled, each table as
        /// TABLE; the provider applies restrictions and also returns TABLE_CATALOG, TABLE_SCHEMA
        /// and more columns.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Tables) throw new NotSupportedException("Only OleDbSchemaGuid.Tables is kept.");
            var tablo = new DataTable("Tables");
            tablo.Columns.Add("TABLE_NAME");
            tablo.Columns.Add("TABLE_TYPE");
            using (var komut = sqlite.CreateCommand())
            {
                komut.CommandText = "SELECT name FROM sqlite_master WHERE type='table' ORDER BY name";
                using (var okuyucu = komut.ExecuteReader())
                    while (okuyucu.Read()) tablo.Rows.Add(okuyucu.GetString(0), "TABLE");
            }
            return tablo;
        }

        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        /// <summary>
        /// The isolation level is ignored, and a SqliteTransaction comes back rather than an
        /// OleDbTransaction.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return sqlite.BeginTransaction(); }
        protected override DbCommand CreateDbCommand() { return new OleDbCommand("", this); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        readonly List<DbParameter> liste = new List<DbParameter>();

        public DbParameter Add(string name, OleDbType type)
        {
            var parametre = new SqliteParameter(name, type == OleDbType.Date ? DbType.DateTime : DbType.String);
            liste.Add(parametre);
            return parametre;
        }

        public override int Add(object value) { liste.Add((DbParameter)value); return liste.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { liste.Clear(); }
        public override bool Contains(object value) { return liste.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)liste).CopyTo(array, index); }
        public override int Count { get { return liste.Count; } }
        public override IEnumerator GetEnumerator() { return liste.GetEnumerator(); }
        public override int IndexOf(object value) { return liste.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return liste.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { liste.Insert(index, (DbParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override void Remove(object value) { liste.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { liste.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { liste.RemoveAt(IndexOf(parameterName)); }
        public override object SyncRoot { get { return liste; } }
        protected override DbParameter GetParameter(int index) { return liste[index]; }
        protected override DbParameter GetParameter(string parameterName) { return liste[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { liste[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { liste[IndexOf(parameterName)] = value; }
    }

    public sealed class OleDbCommand : DbCommand
    {
        readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { CommandText = ""; }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public override string CommandText { get; set; }
        /// <summary>
        /// Starts at 0 and is never applied; OleDbCommand starts at 30 seconds.
        /// </summary>
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// Starts at 0, which is no CommandType member, and is never read, so text always runs as
        /// SQL; OleDbCommand starts at Text.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        public new OleDbParameterCollection Parameters { get { return parameters; } }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OleDbConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// Cancel and Prepare do nothing in this stub; OleDbCommand passes both to the provider.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqliteParameter(); }

        // The SQLite command for this text: each ? or @name outside quotes takes the next parameter.
        SqliteCommand Hazirla()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            if (Connection.Okuyucu != null && !Connection.Okuyucu.IsClosed)
                throw new InvalidOperationException("There is already an open DataReader associated with this Command which must be closed first.");
            var komut = Connection.Sqlite.CreateCommand();
            var metin = new StringBuilder();
            int sira = 0;
            char tirnak = '\0';
            for (int i = 0; i < CommandText.Length; i++)
            {
                char c = CommandText[i];
                if (tirnak != '\0') { if (c == tirnak) tirnak = '\0'; }
                else if (c == '\'' || c == '"' || c == '[') tirnak = c == '[' ? ']' : c;
                else if (c == '?' || c == '@' && i + 1 < CommandText.Length && (char.IsLetterOrDigit(CommandText[i + 1]) || CommandText[i + 1] == '_'))
                {
                    if (c == '@') while (i + 1 < CommandText.Length && (char.IsLetterOrDigit(CommandText[i + 1]) || CommandText[i + 1] == '_')) i++;
                    // This throws InvalidOperationException here; the provider reports the same
                    // message as an OleDbException.
                    if (sira >= parameters.Count) throw new InvalidOperationException("No value given for one or more required parameters.");
                    DbParameter p = parameters[sira];
                    komut.Parameters.Add(new SqliteParameter("@p" + sira, p.DbType) { Value = p.Value ?? DBNull.Value });
                    metin.Append("@p" + sira++);
                    continue;
                }
                metin.Append(c);
            }
            komut.CommandText = metin.ToString();
            // This stub adds no check against a command without Transaction while its connection
            // has one open; OleDbCommand throws InvalidOperationException then.
            if (DbTransaction != null) komut.Transaction = (SqliteTransaction)DbTransaction;
            return komut;
        }

        static bool OturumAyari(string sql)
        {
            return sql.TrimStart().StartsWith("ALTER SESSION SET CURRENT_SCHEMA", StringComparison.OrdinalIgnoreCase);
        }

        public override int ExecuteNonQuery()
        {
            if (OturumAyari(CommandText)) return 0;
            using (var komut = Hazirla()) return komut.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (var komut = Hazirla()) return komut.ExecuteScalar();
        }

        public new OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }

        // CloseConnection closes this command's OleDbConnection when the reader is closed.
        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            var okuyucu = Hazirla().ExecuteReader(behavior & ~CommandBehavior.CloseConnection);
            return Connection.Okuyucu = new OleDbDataReader(okuyucu, (behavior & CommandBehavior.CloseConnection) != 0 ? Connection : null);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }
    }

    public sealed class OleDbDataReader : DbDataReader
    {
        readonly SqliteDataReader ic;
        readonly OleDbConnection kapanacak;
        bool satirda;
        internal OleDbDataReader(SqliteDataReader ic, OleDbConnection kapanacak) { this.ic = ic; this.kapanacak = kapanacak; }

        // Values are read only on a current row: before the first Read, or after one that found no row, the
        // provider throws.
        SqliteDataReader Satir
        {
            get
            {
                if (!satirda) throw new InvalidOperationException("No data exists for the row/column.");
                return ic;
            }
        }

        public override object this[int ordinal] { get { return Satir[ordinal]; } }
        public override object this[string name] { get { return Satir[name]; } }
        public override int Depth { get { return ic.Depth; } }
        public override int FieldCount { get { return ic.FieldCount; } }
        public override bool HasRows { get { return ic.HasRows; } }
        public override bool IsClosed { get { return ic.IsClosed; } }
        public override int RecordsAffected { get { return ic.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return Satir.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return Satir.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return Satir.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return Satir.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return Satir.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        /// <summary>
        /// Gives SQLite's type names here, where OleDbDataReader gives OLE DB names such as
        /// DBTYPE_WVARCHAR.
        /// </summary>
        public override string GetDataTypeName(int ordinal) { return ic.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return Satir.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return Satir.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return Satir.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int ordinal) { return ic.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return Satir.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return Satir.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return Satir.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return Satir.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return Satir.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return ic.GetName(ordinal); }
        public override int GetOrdinal(string name) { return ic.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return ic.GetSchemaTable(); }
        public override string GetString(int ordinal) { return Satir.GetString(ordinal); }
        public override object GetValue(int ordinal) { return Satir.GetValue(ordinal); }
        public override int GetValues(object[] values) { return Satir.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return Satir.IsDBNull(ordinal); }
        public override bool NextResult() { satirda = false; return ic.NextResult(); }
        public override bool Read() { return satirda = ic.Read(); }
        public override void Close()
        {
            ic.Close();
            if (kapanacak != null) kapanacak.Close();
        }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) { SelectCommand = new OleDbCommand(selectCommandText, selectConnection); }
        public new OleDbCommand SelectCommand { get { return (OleDbCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
    }
}

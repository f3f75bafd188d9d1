// Stand-in for SQL Server (part of stubs/SqlServer): SQL Server's own commands and catalog that SQLite
// lacks, answered from the SQLite data as far as the library's callers need them: session SETs, the
// bulk-copy metadata queries, "insert bulk" and its BULK_LOAD rows, BACKUP DATABASE with its history in
// msdb (msdb.db in the data folder, table backupset), the catalog (sys.tables, syscolumns, systypes,
// sys.index_columns, sys.indexes, sys.sysdatabases, object_id, object_name), CONVERT(VARCHAR(n), x, 103) and the
// CREATE/ALTER TABLE forms SQLite does not take ((MAX), CLUSTERED, WITH (...), IDENTITY columns).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    sealed partial class Oturum
    {
        const RegexOptions Ri = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        static readonly Regex TranCount = new Regex(@"^select\s+@@trancount$", Ri);
        static readonly Regex FmtOnly = new Regex(@"^SET\s+FMTONLY\s+ON\s+select\s+\*\s+from\s+(.+?)\s+SET\s+FMTONLY\s+OFF\s+exec\s+\S*sp_tablecollations_\d+\s+N'.*'$", Ri);
        static readonly Regex InsertBulk = new Regex(@"^insert\s+bulk\s+(.+?)\s*\(", Ri);
        static readonly Regex Backup = new Regex(@"^BACKUP\s+DATABASE\s+(\S+)\s+TO\s+DISK\s*=\s*(N?'[^']*'|@\w+)", Ri);
        static readonly Regex Katalog = new Regex(@"\bsys\.|\bsyscolumns\b|\bsystypes\b|\bobject_(id|name)\s*\(|\bmsdb\.", Ri);
        static readonly Regex KimlikSutunu = new Regex(@"(\[[^\]]+\]|\w+)\s+(?:big|small|tiny)?int\s+IDENTITY\s*(?:\(\s*\d+\s*,\s*\d+\s*\))?", Ri);
        static readonly Regex Tarih103 = new Regex(@"CONVERT\s*\(\s*N?VARCHAR\s*\(\s*\d+\s*\)\s*,\s*(.+?)\s*,\s*103\s*\)", Ri);
        const string BackupSet = "CREATE TABLE IF NOT EXISTS {0}backupset (database_name NVARCHAR(128), backup_finish_date DATETIME)";
        string topluTablo;
        SqliteConnection msdbBagli;

        bool OzelDeyim(ref string sql, Dictionary<string, object> parametreler, Tds yanit, int token, ushort devam)
        {
            Match m;
            if (TranCount.IsMatch(sql))
            {
                var sutun = new Sutun { Ad = "", Tip = Tip.Int4 };
                // @@TRANCOUNT here is 0 or 1, depending on whether this session holds an open
                // SQLite transaction; SQL Server counts nested BEGIN TRANSACTIONs.
                SonucYaz(yanit, new List<Sutun> { sutun }, new List<object[]> { new object[] { islem == null ? 0 : 1 } }, token, devam);
                return true;
            }
            if ((m = FmtOnly.Match(sql)).Success)
            {
                // SqlBulkCopy's look at its target: the columns (no rows), then one collation row each.
                var sutunlar = new List<Sutun>();
                using (var komut = vt.CreateCommand())
                {
                    komut.CommandText = "SELECT * FROM " + m.Groups[1].Value + " LIMIT 0";
                    using (var okuyucu = komut.ExecuteReader())
                        for (int i = 0; i < okuyucu.FieldCount; i++)
                            sutunlar.Add(TipBul(okuyucu.GetName(i), okuyucu.GetDataTypeName(i), new List<object[]>(), i));
                }
                SonucYaz(yanit, sutunlar, new List<object[]>(), token, (ushort)(devam | Tds.DoneMore));
                var harman = new List<Sutun> { new Sutun { Ad = "colid", Tip = Tip.Int4 }, new Sutun { Ad = "name", Tip = Tip.NVarChar },
                    new Sutun { Ad = "tds_collation_100", Tip = Tip.VarBinary }, new Sutun { Ad = "collation_name", Tip = Tip.NVarChar } };
                // Every column's collation comes back null, character columns included; SQL Server
                // gives each character column its collation.
                SonucYaz(yanit, harman, sutunlar.Select((s, i) => new object[] { i + 1, s.Ad, null, null }).ToList(), token, devam);
                return true;
            }
            if ((m = InsertBulk.Match(sql)).Success)
            {
                // Only the table name is kept: the column list and any WITH options of insert bulk
                // (such as CHECK_CONSTRAINTS or FIRE_TRIGGERS) are not applied, unlike SQL Server,
                // which honours them.
                topluTablo = m.Groups[1].Value;
                yanit.Done(token, devam, 0, 0);
                return true;
            }
            if ((m = Backup.Match(sql)).Success)
            {
                Yedekle(Ad(m.Groups[1].Value, parametreler), Ad(m.Groups[2].Value, parametreler));
                yanit.Done(token, devam, 0, 0);
                return true;
            }
            // Every SET statement gets a bare DONE and changes nothing, whereas SQL Server applies
            // the option to the session (SET NOCOUNT ON, for one, leaves row counts out of later
            // DONE tokens).
            if (sql.StartsWith("SET ", StringComparison.OrdinalIgnoreCase))
            {
                yanit.Done(token, devam, 0, 0);
                return true;
            }
            if (Regex.IsMatch(sql, @"^(CREATE|ALTER)\s+TABLE\b", Ri))
            {
                sql = Regex.Replace(sql, @"\(\s*MAX\s*\)", "(-1)", Ri);
                sql = Regex.Replace(sql, @"\bCLUSTERED\b", "", Ri);
                sql = Regex.Replace(sql, @"\)\s*WITH\s*\([^)]*\)", ")", Ri);
                // The IDENTITY seed and increment are dropped: values follow SQLite's rowid,
                // whatever seed and step SQL Server would use.
                Match kimlik = KimlikSutunu.Match(sql);
                if (kimlik.Success && sql.StartsWith("CREATE", StringComparison.OrdinalIgnoreCase))
                    // An IDENTITY column is SQLite's rowid key: INTEGER and the primary key (a PRIMARY KEY
                    // constraint naming it keeps it so).
                    sql = KimlikSutunu.Replace(sql, "$1 INTEGER" + (Regex.IsMatch(sql, @"\bPRIMARY\s+KEY\b", Ri) ? "" : " PRIMARY KEY"), 1);
                else if (kimlik.Success)
                {
                    // ALTER TABLE … ADD: SQLite adds no key column, so the column takes the rowid of each row,
                    // those there and those inserted without it.
                    string tablo = Regex.Match(sql, @"^ALTER\s+TABLE\s+(\S+)", Ri).Groups[1].Value, sutun = kimlik.Groups[1].Value;
                    sql = Regex.Replace(sql, @"\bNOT\s+NULL\b", "", Ri) + "; UPDATE " + tablo + " SET " + sutun + " = rowid; CREATE TRIGGER [" +
                        (tablo + "_" + sutun).Replace("[", "").Replace("]", "") + "_IDENTITY] AFTER INSERT ON " + tablo + " WHEN NEW." + sutun +
                        " IS NULL BEGIN UPDATE " + tablo + " SET " + sutun + " = NEW.rowid WHERE rowid = NEW.rowid; END";
                }
            }
            else if (Katalog.IsMatch(sql))
            {
                KatalogYenile();
                sql = Regex.Replace(sql, @"\[(\w+)\]\s*=\s*\((select[^()]*)\)", "($2) AS [$1]", Ri);
                sql = Regex.Replace(sql, @"object_id\s*\(\s*([^()]+?)\s*\)", "(SELECT id FROM sysobjects WHERE name = $1)", Ri);
                sql = Regex.Replace(sql, @"object_name\s*\(\s*([^()]+?)\s*\)", "(SELECT name FROM sysobjects WHERE id = $1)", Ri);
                sql = Regex.Replace(sql, @"\bsys\.(tables|index_columns|indexes|sysdatabases)\b", "sys_$1", Ri);
                if (Regex.IsMatch(sql, @"\bmsdb\.", Ri) && msdbBagli != vt)
                {
                    // msdb, where the backup history is kept, joined to this session's database.
                    using (var komut = vt.CreateCommand())
                    {
                        komut.CommandText = "ATTACH DATABASE @yol AS msdb; " + string.Format(BackupSet, "msdb.");
                        komut.Parameters.Add(new SqliteParameter("@yol", Msdb));
                        komut.ExecuteNonQuery();
                    }
                    msdbBagli = vt;
                }
                sql = Regex.Replace(sql, @"\bmsdb\.dbo\.", "msdb.", Ri);
            }
            // The (n) length is not applied, so the dd/mm/yyyy text is never cut short, whereas
            // SQL Server truncates to n characters.
            sql = Tarih103.Replace(sql, "strftime('%d/%m/%Y', $1)");
            return false;
        }

        // A name or path given as @parameter, N'literal' or [name].
        static string Ad(string s, Dictionary<string, object> parametreler)
        {
            if (s.StartsWith("@")) return Convert.ToString(parametreler[s]);
            return s.TrimStart('N').Trim('\'', '[', ']');
        }

        string Msdb { get { return Path.Combine(sunucu.VeriKlasoru, "msdb.db"); } }

        // BACKUP DATABASE: a copy of the database file at the given path, and a row of msdb's backupset.
        void Yedekle(string veritabaniAdi, string hedef)
        {
            string kaynak = Path.Combine(sunucu.VeriKlasoru, veritabaniAdi + ".db");
            if (!File.Exists(kaynak)) throw new InvalidOperationException("Database '" + veritabaniAdi + "' does not exist. BACKUP DATABASE is terminating abnormally.");
            hedef = hedef.Replace('\\', '/');
            try { File.Copy(kaynak, hedef, true); }
            catch (Exception ex) { throw new InvalidOperationException("Cannot open backup device '" + hedef + "'. " + ex.Message + " BACKUP DATABASE is terminating abnormally."); }
            using (var msdb = new SqliteConnection("Data Source=" + Msdb + ";Default Timeout=30"))
            {
                msdb.Open();
                using (var komut = msdb.CreateCommand())
                {
                    komut.CommandText = string.Format(BackupSet, "") + "; INSERT INTO backupset VALUES (@ad, @bitis)";
                    komut.Parameters.Add(new SqliteParameter("@ad", veritabaniAdi));
                    // backupset here keeps only the database name and the finish time from the
                    // local clock, out of SQL Server's many columns.
                    komut.Parameters.Add(new SqliteParameter("@bitis", DateTime.Now));
                    komut.ExecuteNonQuery();
                }
            }
        }

        // BULK_LOAD: the client's column metadata, then its rows, inserted into the "insert bulk" table.
        Tds TopluYukle(Mesaj m)
        {
            var adlar = new List<string>();
            var tipler = new List<TipBilgisi>();
            int satir = 0;
            string ekle = null;
            try
            {
                while (!m.Bitti)
                {
                    byte token = m.Byte();
                    if (token == 0x81)
                    {
                        int n = m.UShort();
                        for (int i = 0; i < n; i++)
                        {
                            m.Int(); m.UShort();
                            TipBilgisi t = m.Tip();
                            if (t.Tur == 0x22 || t.Tur == 0x23 || t.Tur == 0x63) for (int k = m.Byte(); k > 0; k--) m.Ucs2(m.UShort());
                            tipler.Add(t);
                            adlar.Add(m.BVarChar());
                        }
                        ekle = "INSERT INTO " + topluTablo + " (" + string.Join(", ", adlar.Select(a => "[" + a + "]")) + ") VALUES (" +
                            string.Join(", ", adlar.Select((a, i) => "@p" + i)) + ")";
                    }
                    else if (token == 0xD1)
                    {
                        using (var komut = vt.CreateCommand())
                        {
                            if (islem != null) komut.Transaction = islem;
                            komut.CommandText = ekle;
                            for (int i = 0; i < tipler.Count; i++) komut.Parameters.Add(new SqliteParameter("@p" + i, m.Deger(tipler[i])));
                            komut.ExecuteNonQuery();
                        }
                        satir++;
                    }
                    else break;
                }
            }
            catch (Exception ex)
            {
                return new Tds().Hata(4861, ex.Message).Done(0xFD, Tds.DoneError, 0, 0);
            }
            return new Tds().Done(0xFD, Tds.DoneCount, 0, satir);
        }

        static readonly Dictionary<string, int> Xtype = new Dictionary<string, int>
        {
            { "int", 56 }, { "bigint", 127 }, { "smallint", 52 }, { "tinyint", 48 }, { "bit", 104 }, { "decimal", 106 },
            { "numeric", 108 }, { "money", 60 }, { "float", 62 }, { "real", 59 }, { "datetime", 61 }, { "date", 40 },
            { "char", 175 }, { "varchar", 167 }, { "nchar", 239 }, { "nvarchar", 231 }, { "text", 35 }, { "ntext", 99 },
            { "binary", 173 }, { "varbinary", 165 }, { "image", 34 }, { "uniqueidentifier", 36 }
        };

        // The catalog views as temporary tables, made anew from the SQLite schema.
        void KatalogYenile()
        {
            var sql = new StringBuilder(
                "CREATE TEMP TABLE IF NOT EXISTS sysobjects (id INT, name NVARCHAR(128));" +
                "CREATE TEMP TABLE IF NOT EXISTS sys_tables (name NVARCHAR(128), object_id INT);" +
                "CREATE TEMP TABLE IF NOT EXISTS syscolumns (id INT, name NVARCHAR(128), xtype INT, prec INT, scale INT, length INT, colstat INT, isnullable INT, colorder INT, colid INT);" +
                "CREATE TEMP TABLE IF NOT EXISTS systypes (name NVARCHAR(128), xtype INT);" +
                "CREATE TEMP TABLE IF NOT EXISTS sys_index_columns (object_id INT, column_id INT, index_id INT);" +
                "CREATE TEMP TABLE IF NOT EXISTS sys_indexes (object_id INT, index_id INT, is_primary_key INT);" +
                "CREATE TEMP TABLE IF NOT EXISTS sys_sysdatabases (name NVARCHAR(128));" +
                "DELETE FROM sysobjects; DELETE FROM sys_tables; DELETE FROM syscolumns; DELETE FROM systypes; DELETE FROM sys_index_columns; DELETE FROM sys_indexes;" +
                "DELETE FROM sys_sysdatabases;");
            foreach (var x in Xtype) sql.AppendFormat("INSERT INTO systypes VALUES ('{0}', {1});", x.Key, x.Value);
            var tablolar = new List<string>();
            using (var komut = vt.CreateCommand())
            {
                komut.CommandText = "SELECT name FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%' ORDER BY name";
                using (var okuyucu = komut.ExecuteReader()) while (okuyucu.Read()) tablolar.Add(okuyucu.GetString(0));
            }
            for (int t = 0; t < tablolar.Count; t++)
            {
                // Object ids are 1000 plus the table's place in name order, so they shift when
                // tables are added or dropped, and sysobjects holds tables only; SQL Server keeps
                // an id fixed for an object's life and lists views, procedures and constraints
                // too.
                int id = 1000 + t;
                string ad = tablolar[t].Replace("'", "''");
                sql.AppendFormat("INSERT INTO sysobjects VALUES ({0}, '{1}'); INSERT INTO sys_tables VALUES ('{1}', {0});", id, ad);
                using (var komut = vt.CreateCommand())
                {
                    komut.CommandText = "PRAGMA main.table_info([" + tablolar[t] + "])";
                    using (var okuyucu = komut.ExecuteReader())
                        while (okuyucu.Read())
                        {
                            int sira = Convert.ToInt32(okuyucu["cid"]) + 1, pk = Convert.ToInt32(okuyucu["pk"]);
                            string tip = Convert.ToString(okuyucu["type"]);
                            string tur = Regex.Match(tip, @"^\s*(\w*)").Groups[1].Value.ToLowerInvariant();
                            if (tur == "integer") tur = "int";
                            if (!Xtype.ContainsKey(tur)) tur = "nvarchar";
                            Match o = Regex.Match(tip, @"\(\s*(-?\d+)\s*(?:,\s*(\d+)\s*)?\)");
                            int a = o.Success ? int.Parse(o.Groups[1].Value) : -2, b = o.Success && o.Groups[2].Success ? int.Parse(o.Groups[2].Value) : 0;
                            int prec, scale = 0, uzunluk;
                            Olcu(tur, a, b, out prec, ref scale, out uzunluk);
                            bool kimlik = tip.IndexOf("IDENTITY", StringComparison.OrdinalIgnoreCase) >= 0 || (tip.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) && pk == 1);
                            sql.AppendFormat("INSERT INTO syscolumns VALUES ({0}, '{1}', {2}, {3}, {4}, {5}, {6}, {7}, {8}, {8});",
                                id, Convert.ToString(okuyucu["name"]).Replace("'", "''"), Xtype[tur], prec, scale, uzunluk, kimlik ? 1 : 0,
                                Convert.ToInt32(okuyucu["notnull"]) == 1 || pk > 0 || kimlik ? 0 : 1, sira);
                            // The primary key is index 1 and other indexes take 2 upward, whether
                            // or not any index is clustered; in SQL Server index_id 1 is only the
                            // clustered index and a heap has index 0.
                            if (pk > 0) sql.AppendFormat("INSERT INTO sys_index_columns VALUES ({0}, {1}, 1);", id, sira);
                            if (pk == 1) sql.AppendFormat("INSERT INTO sys_indexes VALUES ({0}, 1, 1);", id);
                        }
                }
                // The other indexes, numbered from 2, each with its columns.
                var indeksler = new List<string>();
                using (var komut = vt.CreateCommand())
                {
                    komut.CommandText = "PRAGMA main.index_list([" + tablolar[t] + "])";
                    using (var okuyucu = komut.ExecuteReader())
                        while (okuyucu.Read()) if (Convert.ToString(okuyucu["origin"]) != "pk") indeksler.Add(Convert.ToString(okuyucu["name"]));
                }
                for (int i = 0; i < indeksler.Count; i++)
                {
                    sql.AppendFormat("INSERT INTO sys_indexes VALUES ({0}, {1}, 0);", id, i + 2);
                    using (var komut = vt.CreateCommand())
                    {
                        komut.CommandText = "PRAGMA main.index_info([" + indeksler[i] + "])";
                        using (var okuyucu = komut.ExecuteReader())
                            while (okuyucu.Read()) sql.AppendFormat("INSERT INTO sys_index_columns VALUES ({0}, {1}, {2});", id, Convert.ToInt32(okuyucu["cid"]) + 1, i + 2);
                    }
                }
            }
            using (var komut = vt.CreateCommand())
            {
                komut.CommandText = sql.ToString();
                komut.ExecuteNonQuery();
            }
            // One database a file of the data folder.
            foreach (string dosya in Directory.GetFiles(sunucu.VeriKlasoru, "*.db"))
                using (var komut = vt.CreateCommand())
                {
                    // The list is just the .db files in the data folder, msdb among them once a
                    // backup has been made; SQL Server always lists master, tempdb, model and
                    // msdb.
                    komut.CommandText = "INSERT INTO sys_sysdatabases VALUES (@ad)";
                    komut.Parameters.Add(new SqliteParameter("@ad", Path.GetFileNameWithoutExtension(dosya)));
                    komut.ExecuteNonQuery();
                }
        }

        // Precision, scale and byte length as syscolumns gives them; a is the (n) of the type, -1 for MAX, -2 for none.
        static void Olcu(string tur, int a, int b, out int prec, ref int scale, out int uzunluk)
        {
            switch (tur)
            {
                case "int": prec = 10; uzunluk = 4; break;
                case "bigint": prec = 19; uzunluk = 8; break;
                case "smallint": prec = 5; uzunluk = 2; break;
                case "tinyint": prec = 3; uzunluk = 1; break;
                case "bit": prec = 1; uzunluk = 1; break;
                case "decimal": case "numeric":
                    prec = a > 0 ? a : 18; scale = b;
                    uzunluk = prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17; break;
                case "money": prec = 19; scale = 4; uzunluk = 8; break;
                case "float": prec = 53; uzunluk = 8; break;
                case "real": prec = 24; uzunluk = 4; break;
                case "datetime": prec = 23; scale = 3; uzunluk = 8; break;
                case "date": prec = 10; uzunluk = 3; break;
                case "text": case "ntext": case "image": prec = 0; uzunluk = 16; break;
                case "uniqueidentifier": prec = 0; uzunluk = 16; break;
                case "nchar": case "nvarchar":
                    prec = a == -2 ? 1 : a; uzunluk = a == -1 ? -1 : prec * 2; break;
                default: prec = a == -2 ? 1 : a; uzunluk = prec; break;
            }
        }
    }
}

using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Test helpers: a fresh folder, and a modal window closed by a timer on the test's thread.
    static class Yardim
    {
        public static string Klasor()
        {
            string yol = Path.Combine(Path.GetTempPath(), "kutuphanem-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(yol);
            return yol;
        }

        // A SQLite file (what the OleDb stand-in opens for an .mdb) made from the given SQL.
        public static string Veritabani(string yol, string sql)
        {
            using (var baglanti = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + yol))
            {
                baglanti.Open();
                using (var komut = baglanti.CreateCommand())
                {
                    komut.CommandText = sql;
                    komut.ExecuteNonQuery();
                }
            }
            return yol;
        }

        // One value read from a SQLite file.
        public static string OleOku(string yol, string sql)
        {
            using (var baglanti = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + yol))
            {
                baglanti.Open();
                return Convert.ToString(new Mono.Data.Sqlite.SqliteCommand(sql, baglanti).ExecuteScalar());
            }
        }

        static SqlServerStandIn.Sunucu sqlSunucu;

        // "127.0.0.1,<port>" of the SQL Server stand-in, started once on a free port.
        public static string SqlSunucu
        {
            get
            {
                if (sqlSunucu == null) sqlSunucu = new SqlServerStandIn.Sunucu(Klasor(), 0);
                return "127.0.0.1," + sqlSunucu.Port;
            }
        }

        // A new database on the stand-in with the given SQL run in it; mytype's shared connection points at it.
        public static string SqlVeritabani(string sql)
        {
            string ad = "vt" + Guid.NewGuid().ToString("N");
            Kutuphanem.mytype.sqlbaglantiayarla(SqlSunucu, "sa", "x", ad);
            using (var baglanti = new System.Data.SqlClient.SqlConnection(Kutuphanem.mytype.sqlconnect_string))
            {
                baglanti.Open();
                new System.Data.SqlClient.SqlCommand(sql, baglanti).ExecuteNonQuery();
            }
            return ad;
        }

        // Runs cagri; the window it opens (the newest open form) is handed to incele (if given) and closed.
        // Returns how many windows were closed.
        public static int PencereKapat(Action cagri, Action<Form> incele = null)
        {
            int kapanan = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms.Count == 0) return;
                Form form = Application.OpenForms[Application.OpenForms.Count - 1];
                if (incele != null) incele(form);
                kapanan++;
                form.Close();
            };
            timer.Start();
            try { cagri(); }
            finally { timer.Stop(); timer.Dispose(); }
            return kapanan;
        }
    }
}

using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Kutuphanem;
using Xunit;

namespace Tests
{
    public class OleDbTests
    {
        const string Sema = "CREATE TABLE STOK (ID INTEGER PRIMARY KEY, AD TEXT, ADET INTEGER, AKTIF TEXT);" +
            "INSERT INTO STOK VALUES (1, 'kalem', 10, '1'); INSERT INTO STOK VALUES (2, 'silgi', 5, '0');";

        static string YeniMdb()
        {
            string yol = Yardim.Veritabani(Path.Combine(Yardim.Klasor(), "veri.mdb"), Sema);
            mytype.oledbbaglantiayarla(yol.Replace('/', '\\'), "");
            return yol;
        }

        [Fact]
        public void Job45_AccessConnectionBothProvidersWithAndWithoutPassword()
        {
            string yol = YeniMdb();
            Assert.Contains("Microsoft.Jet.OLEDB.4.0", mytype.olebaglanti.ConnectionString);
            mytype.olebaglanti.Open();
            Assert.Equal(ConnectionState.Open, mytype.olebaglanti.State);
            mytype.olebaglanti.Close();
            mytype.oledbbaglantiayarla(yol, "gizli");
            Assert.Equal("kalem", oledbsorgularım.oleoku("AD", "STOK", "ID=1", false));
            mytype.oledbbaglantiayarlaAce12(yol, "");
            Assert.Contains("Microsoft.ACE.OLEDB.12.0", mytype.olebaglanti.ConnectionString);
            Assert.Equal("silgi", oledbsorgularım.oleoku("AD", "STOK", "ID=2", false));
            mytype.oledbbaglantiayarlaAce12(yol, "gizli");
            Assert.Contains("Database Password=gizli", mytype.olebaglanti.ConnectionString);
            Assert.Equal("2", oledbsorgularım.oleoku("COUNT(*)", "STOK", "", false));

            mytype.oledbbaglantiayarla(Path.Combine(Yardim.Klasor(), "yok.mdb"), "");
            Assert.Throws<FileNotFoundException>(() => mytype.olebaglanti.Open());
        }

        [Fact]
        public void Job46_OleDbQueries()
        {
            YeniMdb();
            Assert.True(oledbsorgularım.kayıtkont("AD", "STOK", "ADET > 7"));
            Assert.False(oledbsorgularım.kayıtkont("AD", "STOK", "ADET > 70"));
            Assert.False(oledbsorgularım.kayıtkont("AD", "YOKTABLO", ""));
            var komut = new OleDbStandIn.OleDbCommand { CommandText = "SELECT AD FROM STOK WHERE AD = ?" };
            komut.Parameters.Add("@P1", OleDbStandIn.OleDbType.VarChar).Value = "silgi";
            Assert.True(oledbsorgularım.kayıtkont_komutnesne(komut));

            oledbsorgularım.oleinsert("STOK", "ID, AD, ADET", "3, 'defter', 7");
            Assert.Equal(new[] { "defter", "7" }, oledbsorgularım.ole_arry_getir_parelel("AD, ADET", "STOK", "ID=3", 2, false));
            Assert.Equal(new[] { "kalem", "silgi", "defter" }, oledbsorgularım.ole_arry_getir_seri("AD", "STOK", ""));
            Assert.Equal(new string[2], oledbsorgularım.ole_arry_getir_parelel("AD, ADET", "STOK", "ID=99", 2, false));
            Assert.Equal(7L, oledbsorgularım.oleokuNesne("ADET", "STOK", "ID=3"));
            // No row: the provider's "No data exists" throw takes the error paths.
            Assert.Null(oledbsorgularım.oleokuNesne("ADET", "STOK", "ID=99"));
            string bulunan = null;
            Assert.Equal(1, Yardim.PencereKapat(() => bulunan = oledbsorgularım.oleoku("AD", "STOK", "ID=99", true)));
            Assert.Equal("", bulunan);
            Assert.Equal("", oledbsorgularım.oleoku_hata_dondermeyen("AD", "STOK", "ID=99"));

            oledbsorgularım.olekomutcalistir("UPDATE STOK SET ADET = ADET + 1");
            oledbsorgularım.olekomutcalistir("UPDATE STOK SET ADET = ADET + 1", false);
            var guncelle = new OleDbStandIn.OleDbCommand { CommandText = "UPDATE STOK SET AD = @P1 WHERE ID = @P2" };
            guncelle.Parameters.Add("@P1", OleDbStandIn.OleDbType.VarChar).Value = "kurşun";
            guncelle.Parameters.Add("@P2", OleDbStandIn.OleDbType.VarChar).Value = "1";
            oledbsorgularım.olekomutcalistir_komutnesne(guncelle);
            var oku = new OleDbStandIn.OleDbCommand { CommandText = "SELECT AD || ':' || ADET FROM STOK WHERE ID = 1" };
            Assert.Equal("kurşun:12", oledbsorgularım.oleoku_komut_nesne(oku));

            var hatali = new OleDbStandIn.OleDbCommand { CommandText = "UPDATE YOKTABLO SET A = 1" };
            Assert.False(oledbsorgularım.olekomutcalistir_komutnesne_durum(hatali, false));
            Assert.Equal(1, Yardim.PencereKapat(() => oledbsorgularım.olekomutcalistir_komutnesne_durum(hatali, true)));
            var silinecek = new OleDbStandIn.OleDbCommand { CommandText = "DELETE FROM STOK WHERE ID = 2" };
            Assert.True(oledbsorgularım.olekomutcalistir_komutnesne_durum(silinecek, false));
            oledbsorgularım.oledelete("STOK", "ID = 3");
            Assert.Equal("1", oledbsorgularım.oleoku("COUNT(*)", "STOK", "", false));
        }

        [Fact]
        public void Job47_TablesAndDatasetsClearOrAppend()
        {
            YeniMdb();
            var tablo = new DataTable();
            Datatable_islem.data_table_doldur_ole_d_source_met(tablo, "SELECT AD FROM STOK");
            Datatable_islem.data_table_doldur_ole_d_source_met(tablo, "SELECT AD FROM STOK");
            Assert.Equal(2, tablo.Rows.Count);
            Datatable_islem.data_table_doldur_ole_d_Manual_met_command(tablo, "SELECT AD FROM STOK");
            Assert.Equal(4, tablo.Rows.Count);
            var komut = new OleDbStandIn.OleDbCommand { CommandText = "SELECT AD FROM STOK WHERE ADET > ?" };
            komut.Parameters.Add("@P1", OleDbStandIn.OleDbType.VarChar).Value = "6";
            Datatable_islem.data_table_doldur_ole_d_source_met_command(tablo, komut);
            Assert.Equal(1, tablo.Rows.Count);
            Datatable_islem.data_table_doldur_ole_d_Manual_met_command(tablo, komut);
            Assert.Equal(2, tablo.Rows.Count);

            var set = new DataSet();
            datasetislem.datasetdoldur_ole_d_source_met(set, "SELECT * FROM STOK");
            datasetislem.datasetdoldur_ole_d_source_met(set, "SELECT * FROM STOK");
            Assert.Equal(2, set.Tables[0].Rows.Count);
            Assert.Equal("silgi", set.Tables[0].Rows[1]["AD"]);
        }

        [Fact]
        public void Job48_ControlsFromOleDb()
        {
            YeniMdb();
            var grid = new DataGridView();
            datagridislem.datagriddoldur_ole_d_source_met(grid, "SELECT AD, ADET FROM STOK", false);
            Assert.Equal(2, ((DataTable)grid.DataSource).Rows.Count);
            Assert.Equal(1, Yardim.PencereKapat(() => datagridislem.datagriddoldur_ole_d_source_met(new DataGridView(), "SELECT * FROM YOK", true)));

            var elle = new DataGridView { AllowUserToAddRows = false };
            elle.Columns.Add("a", "a");
            elle.Columns.Add("b", "b");
            datagridislem.datagriddoldur2_ole_manual_liste_met(elle, "SELECT AD, ADET FROM STOK", 2, false);
            Assert.Equal("silgi", elle.Rows[1].Cells[0].Value);
            var komut = new OleDbStandIn.OleDbCommand { CommandText = "SELECT AD, ADET FROM STOK WHERE ID = ?" };
            komut.Parameters.Add("@P1", OleDbStandIn.OleDbType.VarChar).Value = "1";
            datagridislem.datagriddoldur2_ole_manual_liste_met(elle, komut, 2, false);
            Assert.Equal(1, elle.Rows.Count);
            Assert.Equal(10L, elle.Rows[0].Cells[1].Value);

            var kolon = new DataGridViewComboBoxColumn();
            datagridislem.datagrid_combokolon_oledb_doldur_(kolon, "SELECT AD FROM STOK");
            Assert.Equal(new object[] { "kalem", "silgi" }, kolon.Items.Cast<object>());
            var liste = new ListView();
            listviewislem.listview_doldur_oledb_d_source_met(liste, "SELECT AD, ADET FROM STOK");
            Assert.Equal("silgi", liste.Items[1].Text);
            Assert.Equal("5", liste.Items[1].SubItems[1].Text);
            var combo = new ComboBox();
            comboboxislem.combobox_ole_doldur(combo, "SELECT AD FROM STOK");
            Assert.Equal(new object[] { "kalem", "silgi" }, combo.Items.Cast<object>());

            var isimler = new CheckedListBox();
            checkboxlistislem.checklistbox_oledoldur_isim(isimler, "SELECT AD FROM STOK");
            Assert.Equal(2, isimler.Items.Count);
            var durumlu = new CheckedListBox();
            checkboxlistislem.checklistbox_oledoldur_birtablo_isim_durum(durumlu, "AD", "AKTIF", "STOK", "");
            Assert.Equal(new object[] { "kalem" }, durumlu.CheckedItems.Cast<object>());
            var sorgulu = new CheckedListBox();
            checkboxlistislem.checklistbox_oledoldur_sorgu_isim_durum(sorgulu, "SELECT AD, AKTIF FROM STOK WHERE ID = 2");
            Assert.Single(sorgulu.Items);
            Assert.Empty(sorgulu.CheckedItems);

            // A NULL name: the combo box takes it as empty, the column's error closes its reader.
            oledbsorgularım.oleinsert("STOK", "ID, AD", "3, NULL");
            var bos = new ComboBox();
            Assert.Equal(0, Yardim.PencereKapat(() => comboboxislem.combobox_ole_doldur(bos, "SELECT AD FROM STOK")));
            Assert.Equal(new object[] { "kalem", "silgi", "" }, bos.Items.Cast<object>());
            Assert.Equal(1, Yardim.PencereKapat(() => datagridislem.datagrid_combokolon_oledb_doldur_(kolon, "SELECT AD FROM STOK")));
            Assert.Equal(0, Yardim.PencereKapat(() => checkboxlistislem.checklistbox_oledoldur_isim(isimler, "SELECT AD FROM STOK")));
            Assert.Equal("3", oledbsorgularım.oleoku("COUNT(*)", "STOK", "", false));
        }

        [Fact]
        public void Job49_ExcelThroughOleDb()
        {
            string klasor = Yardim.Klasor(), kitap = Path.Combine(klasor, "kitap.xls");
            var grid = new DataGridView { AllowUserToAddRows = false };
            grid.Columns.Add("Ad", "Ad");
            grid.Columns.Add("Fiyat", "Fiyat");
            grid.Rows.Add("elma", 2.5);
            grid.Rows.Add("armut", 4);
            excel_islem.Datagrid_Oku_Excele_Yaz_calisma(grid, kitap);

            var okuyucu = new ExcelReader(kitap);
            Assert.True(okuyucu.TestFile);
            Assert.Equal(new[] { "Sheet1$" }, okuyucu.LoadSchemaFromFile());
            DataTable sayfa = okuyucu.belirli_sheet_yukle("Sheet1$");
            Assert.Equal(new[] { "Ad", "Fiyat" }, new[] { sayfa.Columns[0].ColumnName, sayfa.Columns[1].ColumnName });
            Assert.Equal("armut", sayfa.Rows[1]["Ad"]);
            Assert.Equal(4.0, sayfa.Rows[1]["Fiyat"]);
            Assert.False(new ExcelReader(Path.Combine(klasor, "yok.xls")).TestFile);

            // A date-formatted column comes back as DateTime, as Jet's Excel driver gives it.
            var npoi = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var tarihSayfasi = npoi.CreateSheet("Satis_2024");
            var tarihStili = npoi.CreateCellStyle();
            tarihStili.DataFormat = npoi.CreateDataFormat().GetFormat("dd.mm.yyyy");
            tarihSayfasi.CreateRow(0).CreateCell(0).SetCellValue("Tarih");
            var hucre = tarihSayfasi.CreateRow(1).CreateCell(0);
            hucre.SetCellValue(new DateTime(2024, 1, 15));
            hucre.CellStyle = tarihStili;
            string tarihli = Path.Combine(klasor, "tarih.xls");
            using (var akis = File.Create(tarihli)) npoi.Write(akis);
            Assert.Equal(new[] { "Satis_2024$" }, new ExcelReader(tarihli).LoadSchemaFromFile());
            Assert.Equal(new DateTime(2024, 1, 15), new ExcelReader(tarihli).belirli_sheet_yukle("Satis_2024$").Rows[0]["Tarih"]);
        }

        [Fact]
        public void Job50_OracleThroughOleDb()
        {
            string yol = Yardim.Veritabani(Path.Combine(Yardim.Klasor(), "ora.db"), Sema);
            mytype.OrachleOlebaglanti = null;
            // A first setup that fails is built again, with the new arguments, on the next call.
            Assert.Throws<FileNotFoundException>(() => mytype.OrachleOlebaglantiayarla(yol + ".yok", "scott", "tiger", "MUHASEBE"));
            Assert.False(mytype.OrachleOleBaglantiState());
            Assert.Null(OrachleOle.OrachleDatasetFill("SELECT * FROM STOK"));
            Assert.True(mytype.OrachleOlebaglantiayarla(yol, "scott", "tiger", "MUHASEBE"));
            Assert.True(mytype.OrachleOleBaglantiState());
            mytype.OrachleOlebaglanti.Close();
            Assert.False(mytype.OrachleOleBaglantiState());
            Assert.True(mytype.OrachleOlebaglantiayarla("baska", "x", "y", ""));
            Assert.True(mytype.OrachleOleBaglantiState());

            Assert.Equal(2, OrachleOle.OrachleDatasetFill("SELECT * FROM STOK").Tables[0].Rows.Count);
            Assert.Equal(2, OrachleOle.OrachleDataTableFill("SELECT * FROM STOK").Rows.Count);
            var komut = new OleDbStandIn.OleDbCommand { CommandText = "SELECT AD FROM STOK WHERE ID = ?" };
            komut.Parameters.Add("@P1", OleDbStandIn.OleDbType.VarChar).Value = "2";
            Assert.Equal("silgi", OrachleOle.OrachleDataTableFill(komut).Rows[0][0]);
            Assert.Equal("silgi", OrachleOle.OrachleDatasetFill(komut).Tables[0].Rows[0][0]);
            var hatali = new OleDbStandIn.OleDbCommand { CommandText = "SELECT * FROM YOK" };
            Assert.Equal(0, OrachleOle.OrachleDataTableFill(hatali, false).Rows.Count);
            mytype.OrachleOlebaglanti.Close();

            mytype.OrachleOlebaglanti = null;
            Assert.True(mytype.OrachleOlebaglantiayarla(yol, "scott", "tiger", ""));
            mytype.OrachleOlebaglanti.Close();
            mytype.OrachleOlebaglanti = null;
        }
    }
}

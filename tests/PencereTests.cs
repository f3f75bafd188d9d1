using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Kutuphanem;
using Xunit;

namespace Tests
{
    // Windows Forms jobs under Xvfb; windows are checked through their controls.
    public class PencereTests : IDisposable
    {
        readonly Form form = new Form();

        public PencereTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            form.Show();
        }

        public void Dispose() { form.Close(); }

        // A grid on a shown form: columns Ad, Tutar, Adet, Toplam; rows ali 10 2, veli -5 3, ayse 7,5 1; plus the new row.
        DataGridView Izgara()
        {
            var grid = new DataGridView();
            form.Controls.Add(grid);
            grid.Columns.Add("Ad", "Ad");
            grid.Columns.Add("Tutar", "Tutar");
            grid.Columns.Add("Adet", "Adet");
            grid.Columns.Add("Toplam", "Toplam");
            grid.Rows.Add("ali", 10.0, 2, null);
            grid.Rows.Add("veli", -5.0, 3, null);
            grid.Rows.Add("ayse", "7,5", 1, null);
            return grid;
        }

        static T Bul<T>(Control kok) where T : Control
        {
            if (kok is T) return (T)kok;
            foreach (Control c in kok.Controls) { T t = Bul<T>(c); if (t != null) return t; }
            return null;
        }

        [Fact]
        public void Job20_MessageBoxesAndDetailWindows()
        {
            string baslik = null;
            Assert.Equal(1, Yardim.PencereKapat(() => messageboxlarım.hata_mesaj("olmadı", "Hata Başlığı"), f => baslik = f.Text));
            Assert.Equal("Hata Başlığı", baslik);
            Assert.Equal(1, Yardim.PencereKapat(() => messageboxlarım.bilgi_mesaj("bilgi", "Bilgi"), f => baslik = f.Text));
            Assert.Equal("Bilgi", baslik);
            Assert.Equal(1, Yardim.PencereKapat(() => messageboxlarım.islem_tamam_mesaj("tamam", "Tamam"), f => baslik = f.Text));
            Assert.Equal("Tamam", baslik);

            var tablo = new DataTable();
            tablo.Columns.Add("A");
            tablo.Rows.Add("x");
            string yazi = null;
            int satir = -1;
            Yardim.PencereKapat(() => messageboxlarım.EkranaDokumVeDataVer("döküm", tablo, "Başlık"),
                f => { baslik = f.Text; yazi = Bul<TextBox>(f).Text; satir = Bul<DataGridView>(f).Rows.Count; });
            Assert.Equal("Başlık", baslik);
            Assert.Equal("döküm", yazi);
            Assert.Equal(2, satir);

            // The key/value rows of ex.Data, as the detail window shows them.
            string veri = null;
            Action<Form> incele = f =>
            {
                yazi = Bul<RichTextBox>(f).Text;
                veri = string.Join(";", Bul<DataGridView>(f).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value));
            };
            var hata = new InvalidOperationException("bozuk");
            hata.Data["Tablo"] = "STOK";
            hata.Data["Satır"] = 3;
            object anahtar = null;
            Yardim.PencereKapat(() => messageboxlarım.EkranaHataDetaylalarınıVer(hata, "Kayıt"),
                f => { baslik = f.Text; incele(f); anahtar = Bul<DataGridView>(f).Columns[1].HeaderText; });
            Assert.Equal("Hata Raporlama :Kayıt", baslik);
            Assert.StartsWith("Hata :bozuk", yazi);
            Assert.Equal("Hata Değeri", anahtar);
            Assert.Equal("Tablo=STOK;Satır=3", veri);
            var bicim = new FormatException("biçim");
            var tasma = new OverflowException("taşma");
            var bos = new ArgumentNullException("p", "boş");
            foreach (var (e, cagri) in new (Exception, Action)[] {
                (bicim, () => messageboxlarım.EkranaHataDetaylalarınıVer(bicim, "B")),
                (tasma, () => messageboxlarım.EkranaHataDetaylalarınıVer(tasma, "T")),
                (bos, () => messageboxlarım.EkranaHataDetaylalarınıVer(bos, "N")) })
            {
                e.Data["Kod"] = e.GetType().Name;
                Yardim.PencereKapat(cagri, incele);
                Assert.Contains(e.Message, yazi);
                Assert.Equal("Kod=" + e.GetType().Name, veri);
            }
        }

        [Fact]
        public void Job21_DateColumnInAGrid()
        {
            var grid = new DataGridView { AllowUserToAddRows = false };
            form.Controls.Add(grid);
            grid.Columns.Add(new CalendarColumn { Name = "Tarih" });
            grid.Rows.Add(new DateTime(2024, 3, 15));
            Assert.Equal("15.03.2024", grid.Rows[0].Cells[0].FormattedValue);
            Assert.Equal(typeof(DateTime), grid.Rows[0].Cells[0].ValueType);
            Assert.Equal(DateTime.Today, ((DateTime)new CalendarCell().DefaultNewRowValue).Date);
            Assert.Throws<InvalidCastException>(() => new CalendarColumn().CellTemplate = new DataGridViewCheckBoxCell());

            // The editing control the cell asks for. (Mono's DataGridViewTextBoxCell.InitializeEditingControl
            // puts its own text box in the grid's place, so BeginEdit on this cell fails under Mono.)
            var secici = (DateTimePicker)Activator.CreateInstance(new CalendarCell().EditType);
            var duzenleyici = (IDataGridViewEditingControl)secici;
            duzenleyici.EditingControlDataGridView = grid;
            duzenleyici.EditingControlFormattedValue = "01.04.2024";
            Assert.Equal(new DateTime(2024, 4, 1), secici.Value.Date);
            Assert.True(duzenleyici.EditingControlValueChanged);
            Assert.Equal(new DateTime(2024, 4, 1).ToShortDateString(), duzenleyici.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting));
            Assert.True(duzenleyici.EditingControlWantsInputKey(Keys.Left, false));
            Assert.False(duzenleyici.EditingControlWantsInputKey(Keys.A, true));
        }

        [Fact]
        public void Job22_GridToTable()
        {
            DataGridView grid = Izgara();
            DataTable t = datagridislem.DatagridView_To_DataTable(grid, new[] { 1 });
            Assert.Equal(typeof(double), t.Columns[1].DataType);
            Assert.Equal(4, t.Rows.Count);
            Assert.Equal(7.5, t.Rows[2][1]);
            Assert.Equal(DBNull.Value, t.Rows[3][0]);
            DataTable h = datagridislem.DatagridView_To_DataTable(grid);
            Assert.Equal("veli", h.Rows[1]["Ad"]);
            DataTable b = datagridislem.DatagridView_To_DataTable_BelliSutunlari(grid, new[] { 0, 2 });
            Assert.Equal(new[] { "Ad", "Adet" }, b.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "ali", "2" }, b.Rows[0].ItemArray);
            Assert.True(datagridislem.isnumeric("7,5"));
            Assert.False(datagridislem.isnumeric("yedi"));
        }

        static KeyEventArgs Tus(Keys k) { return new KeyEventArgs(k); }

        [Fact]
        public void Job23_TypeAheadSearchAndNavigation()
        {
            DataGridView grid = Izgara();
            grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            datagridislem.yazı1 = "";
            Assert.Equal("V", datagridislem.datagrid_yazılanın_ustune_git(grid, Tus(Keys.V)));
            Assert.Equal("VE", datagridislem.datagrid_yazılanın_ustune_git(grid, Tus(Keys.E)));
            Assert.Equal("V", datagridislem.datagrid_yazılanın_ustune_git(grid, Tus(Keys.Back)));
            Assert.Equal("", datagridislem.datagrid_yazılanın_ustune_git(grid, Tus(Keys.Up)));
            Assert.Equal("Ş", datagridislem.datagrid_yazılanın_ustune_git(grid, new KeyEventArgs((Keys)186)));

            grid.Rows.Add("VELİ", 1, 1, null);
            datagridislem.yazı = "";
            datagridislem.datagrid_yazılanın_ustune_git_key(grid, 0, Tus(Keys.V));
            Assert.Equal("VE", datagridislem.datagrid_yazılanın_ustune_git_key(grid, 0, Tus(Keys.E)));
            Assert.Equal(3, grid.CurrentCell.RowIndex);
            Assert.Equal("VE1", datagridislem.datagrid_yazılanın_ustune_git_key(grid, 0, Tus(Keys.D1)));
            datagridislem.datagrid_yazılanın_ustune_git_sutunsec(grid, "ali", 0);
            Assert.Equal(0, grid.CurrentCell.RowIndex);
            datagridislem.datagrid_enson_satira_git_sutunsec(grid, 2);
            Assert.Equal(new[] { grid.Rows.Count - 1, 2 }, new[] { grid.CurrentCell.RowIndex, grid.CurrentCell.ColumnIndex });

            var d = new datagridislem_d();
            Assert.Equal("V", d.datagrid_yazılanın_ustune_git_key(grid, 0, Tus(Keys.V)));
            Assert.Equal(3, grid.CurrentCell.RowIndex);
            d.datagrid_yazılanın_ustune_git_sutunsec(grid, "ayse", 0);
            Assert.Equal(1, grid.CurrentCell.RowIndex);
            d.datagrid_yazılanın_ustune_git(grid, Tus(Keys.V));
            Assert.Equal("VE", d.datagrid_yazılanın_ustune_git(grid, Tus(Keys.E)));
            Assert.Equal(3, grid.CurrentCell.RowIndex);

            // Empty cells in the searched column are passed over.
            datagridislem.yazı = "";
            Assert.Equal("V", datagridislem.datagrid_yazılanın_ustune_git_key(grid, 3, Tus(Keys.V)));
            grid.Sort(grid.Columns[3], System.ComponentModel.ListSortDirection.Ascending);
            datagridislem.yazı1 = "";
            Assert.Equal("V", datagridislem.datagrid_yazılanın_ustune_git(grid, Tus(Keys.V)));
        }

        [Fact]
        public void Job24_GridFormattingAndImages()
        {
            DataGridView grid = Izgara();
            datagridislem.datagrid_kolon_genisligi_oto(grid);
            Assert.True(grid.Columns.Cast<DataGridViewColumn>().All(c => c.AutoSizeMode == DataGridViewAutoSizeColumnMode.AllCells));
            datagridislem.datagrid_satir_background_renklendir_negatifdouble(grid, 1, Color.Red);
            datagridislem.datagrid_satir_forecolor_renklendir_pozitifdouble(grid, 1, Color.Green);
            Assert.Equal(Color.Red, grid.Rows[1].DefaultCellStyle.BackColor);
            Assert.Equal(Color.Green, grid.Rows[2].DefaultCellStyle.ForeColor);
            Assert.Equal(Color.Empty, grid.Rows[0].DefaultCellStyle.BackColor);
            datagridislem.datagrid_satir_forecolor_renklendir_negatifdouble(grid, 1, Color.Blue);
            datagridislem.datagrid_satir_background_renklendir_pozitifdouble(grid, 1, Color.Yellow);
            Assert.Equal(Color.Blue, grid.Rows[1].DefaultCellStyle.ForeColor);
            Assert.Equal(Color.Yellow, grid.Rows[0].DefaultCellStyle.BackColor);

            var d = new datagridislem_d();
            DataGridView grid2 = Izgara();
            d.datagrid_kolon_genisligi_oto(grid2);
            Assert.True(grid2.Columns.Cast<DataGridViewColumn>().All(c => c.AutoSizeMode == DataGridViewAutoSizeColumnMode.AllCells));
            d.datagrid_satir_background_renklendir_negatifdouble(grid2, 1, Color.Red);
            d.datagrid_satir_forecolor_renklendir_negatifdouble(grid2, 1, Color.Blue);
            d.datagrid_satir_forecolor_renklendir_pozitifdouble(grid2, 1, Color.Green);
            d.datagrid_satir_background_renklendir_pozitifdouble(grid2, 1, Color.Yellow);
            Assert.Equal(new[] { Color.Yellow, Color.Red }, new[] { grid2.Rows[0].DefaultCellStyle.BackColor, grid2.Rows[1].DefaultCellStyle.BackColor });
            Assert.Equal(new[] { Color.Green, Color.Blue }, new[] { grid2.Rows[0].DefaultCellStyle.ForeColor, grid2.Rows[1].DefaultCellStyle.ForeColor });

            grid.Columns.Add(new DataGridViewImageColumn());
            var resim = new Bitmap(2, 2);
            datagridislem.datagrid_resimkolonuna_resimekle(grid, 4, 0, resim);
            d.datagrid_resimkolonuna_resimekle(grid, 4, 1, resim);
            Assert.Same(resim, grid.Rows[0].Cells[4].Value);
            Assert.Same(resim, grid.Rows[1].Cells[4].Value);
        }

        [Fact]
        public void Job25_GridTotals()
        {
            // The totals go to the grid's last row, here a row of its own.
            DataGridView grid = Izgara();
            grid.AllowUserToAddRows = false;
            grid.Rows.Add();
            Assert.Equal(12.5, datagridislem.datagrid_sutun_alttoplam_degeri_getir_(grid, 1));
            datagridislem.datagrid_satir_topla(grid, 1, 2, Color.Black, Color.White, true);
            Assert.Equal(new object[] { 12.0, -2.0, 8.5 }, Enumerable.Range(0, 3).Select(i => grid.Rows[i].Cells[3].Value));
            Assert.True(grid.Columns[3].DefaultCellStyle.Font.Bold);
            datagridislem.datagrid_satir_araligi_topla_bellisutuna(grid, 2, 2, 3, Color.Black, Color.White, false);
            Assert.Equal(3.0, grid.Rows[1].Cells[3].Value);
            datagridislem.datagrid_satirlari_topla_bellisutuna_yaz(grid, new[] { 1, 2 }, 3, Color.Black, Color.White, false);
            Assert.Equal(-2.0, grid.Rows[1].Cells[3].Value);
            datagridislem.datagrid_sutun_alttopla(grid, 2, Color.Red, Color.White, true);
            DataGridViewRow son = grid.Rows[grid.Rows.Count - 1];
            Assert.Equal(6.0, son.Cells[2].Value);
            Assert.Equal(Color.Red, son.Cells[2].Style.ForeColor);

            var d = new datagridislem_d();
            DataGridView grid2 = Izgara();
            grid2.AllowUserToAddRows = false;
            grid2.Rows.Add();
            Assert.Equal(12.5, d.datagrid_sutun_alttoplam_degeri_getir_(grid2, 1));
            d.datagrid_satir_topla(grid2, 1, 2, Color.Black, Color.White);
            Assert.Equal(12.0, grid2.Rows[0].Cells[3].Value);
            d.datagrid_satir_araligi_topla_bellisutuna(grid2, 2, 2, 3, Color.Black, Color.White);
            Assert.Equal(2.0, grid2.Rows[0].Cells[3].Value);
            d.datagrid_satirlari_topla_bellisutuna_yaz(grid2, new[] { 1, 2 }, 3, Color.Black, Color.White);
            Assert.Equal(8.5, grid2.Rows[2].Cells[3].Value);
            d.datagrid_sutun_alttopla(grid2, 1, Color.Red, Color.White);
            Assert.Equal(12.5, grid2.Rows[grid2.Rows.Count - 1].Cells[1].Value);
        }

        [Fact]
        public void Job26_ListViewHelpers()
        {
            var t = new DataTable();
            t.Columns.Add("Ad");
            t.Columns.Add("Tutar");
            t.Rows.Add("ali", "1234,5");
            t.Rows.Add("veli", "yok");
            var liste = new ListView();
            listviewislem.listview_doldur_datatable_met(liste, t);
            listviewislem.listview_doldur_datatable_met(liste, t);
            Assert.Equal(2, liste.Items.Count);
            listviewislem.listview_sutun_double_ol_bicimlen(liste, 1);
            Assert.Equal("1.234,50", liste.Items[0].SubItems[1].Text);
            Assert.Equal("0,00", liste.Items[1].SubItems[1].Text);
        }

        [Fact]
        public void Job28_CheckedListBoxJoinsAndCheckAll()
        {
            var liste = new CheckedListBox();
            form.Controls.Add(liste);
            liste.Items.AddRange(new object[] { "01-Ali", "02-Veli", "03-Ayşe" });
            checkboxlistislem.check_tumunu_sec_temizle(liste, true);
            Assert.Equal(3, liste.CheckedItems.Count);
            liste.SetItemChecked(1, false);
            Assert.Equal("01-Ali, 03-Ayşe", checkboxlistislem.checklistbox_icindekileri_stringe_donustur(liste, ", "));
            Assert.Equal("01,03", checkboxlistislem.checklistbox_icindekileri_stringe_donustur_bellikarakterekadar(liste, ",", "-"));
            Assert.Equal("'01','03'", checkboxlistislem.checklistbox_icindekileri_stringe_donustur_bellikarakterekadar_kapsamsorguayracli(liste, ",", "-", "'"));
            checkboxlistislem.check_tumunu_sec_temizle(liste, false);
            Assert.Empty(liste.CheckedItems);
            Assert.Null(checkboxlistislem.checklistbox_icindekileri_stringe_donustur_bellikarakterekadar(liste, ",", "-"));
            Assert.Equal("", checkboxlistislem.checklistbox_icindekileri_stringe_donustur(liste, ", "));
        }
    }
}

/*
 * Exercises the Excel helpers end to end. A small DataGridView is exported three ways. One
 * workbook is then opened, read and written through calls that take only a sheet number. After
 * that all three files are read back, and NPOI checks the header and cell colours in the saved
 * files. The calls between excel_dosya_ac and excel_kapat work on the workbook opened first, so
 * they must stay in that order and come before the save. A second test opens a SQL CE connection
 * and runs a command on it.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Kutuphanem;
using Xunit;

namespace Tests
{
    public class ExcelTests
    {
        /// <summary>
        /// AllowUserToAddRows is off so no blank new row is exported. The third row has a null
        /// name, so readers that stop at an empty cell have a row to stop on.
        /// </summary>
        static DataGridView Grid()
        {
            var grid = new DataGridView { AllowUserToAddRows = false };
            grid.Columns.Add("Ad", "Ad");
            grid.Columns.Add("Tutar", "Tutar");
            // The N2 format does not reach the files: the amount reads back as "12.5", so the
            // exports write the cell value, not its formatted text.
            grid.Columns[1].DefaultCellStyle.Format = "N2";
            grid.Rows.Add("elma", 12.5);
            grid.Rows.Add("armut", 3);
            grid.Rows.Add(null, 7);
            return grid;
        }

        [Fact]
        public void Job32_GridExportsReadBack()
        {
            string klasor = Yardim.Klasor();
            string xls = Path.Combine(klasor, "a.xls"), xlsx = Path.Combine(klasor, "b.xlsx"), veri = Path.Combine(klasor, "c.xls");
            excel_islem.Datagrid_Oku_Excele_Yaz_calisma(Grid(), xls);
            excel_islem.Datagrid_Oku_Excele_Yaz_RenkliCalisma(Grid(), xlsx);
            excel_islem.datagrid_oku_exceleyaz_veri(Grid(), veri);

            excel_islem.excel_dosya_ac(xls);
            // Reads sheet 1, two columns, four rows. The header is written as the first sheet row,
            // so row 0 holds the headers and row 3 holds the null name, read back as DBNull.
            DataTable tablo = excel_islem.Excel_Oku(xls, 1, 2, 4);
            Assert.Equal(new object[] { "Ad", "Tutar" }, tablo.Rows[0].ItemArray);
            Assert.Equal("elma", tablo.Rows[1][0]);
            Assert.Equal("12.5", tablo.Rows[1][1]);
            Assert.Equal(DBNull.Value, tablo.Rows[3][0]);
            // Column index 1 is the amount column. Its three rows read back as the header, "12.5"
            // and "3", so Rows[2] is the armut amount.
            DataTable sutun = excel_islem.Excel_Oku_belli_sutun(xls, 1, new[] { 1 }, 3);
            Assert.Equal("Satir1", sutun.Columns[0].ColumnName);
            Assert.Equal("3", sutun.Rows[2][0]);
            Assert.Equal("armut", excel_islem.Excel_Oku_tek_hucre(xls, 1, "A3"));
            // Returns the sheet row of the match: 3 for armut, below the header and elma. It
            // returns 0 when the word is not found.
            Assert.Equal(3, excel_islem.Excel_Ara_belli_sutun_da_kelimeyi_satirnover(1, 1, 0, 10, "armut"));
            Assert.Equal(0, excel_islem.Excel_Ara_belli_sutun_da_kelimeyi_satirnover(1, 1, 0, 10, "kiraz"));
            // marker column A: stops at the empty name on row 4
            Assert.Equal(2, excel_islem.Excel_Oku_belli_sutun_otosatirson(xls, 1, new[] { 0, 1 }, 0, 1, 10).Rows.Count);
            // skipping one row before checking still stops at row 4; 1e1 takes the first blank row too
            Assert.Equal(2, excel_islem.Excel_Oku_belli_sutun_otosatirson_solsarel_ozel(1, new[] { 0 }, 0, 1, 1, 10).Rows.Count);
            Assert.Equal(3, excel_islem.Excel_Oku_belli_sutun_otosatirson_1e1_ozel(1, new[] { 1 }, 0, 1, 0, 10).Rows.Count);
            // Row 5 is the first row after the header and the three data rows. The write lands in
            // A5 only because excel_kapat below saves the open workbook.
            excel_islem.Excel_Yaz_tek_hucre(1, 5, 1, "kiraz");
            excel_islem.excel_kapat(true, xls);

            // This is a fresh read after the save, so finding "kiraz" in A5 shows that
            // excel_kapat(true, ...) wrote the change to disk.
            Assert.Equal("kiraz", excel_islem.Excel_Oku_tek_hucre_APlication(xls, 1, "A5"));
            Assert.Equal("12.5", excel_islem.Excel_Oku_tek_hucre_APlication(xlsx, 1, "B2"));
            Assert.Equal("3", excel_islem.Excel_Oku_tek_hucre_APlication(veri, 1, "B3"));

            DataTable okunan = null;
            // ReleaseComObject refuses a managed object: its catch shows an error box after the read
            int kutu = Yardim.PencereKapat(() => okunan = excel_islem.Excel_Oku_belli_sutun_otosatirson_application(xlsx, 1, new[] { 0 }, 0, 1, 10));
            Assert.Equal(1, kutu);
            // Only the two rows above the empty name come back, and the header is not among them.
            Assert.Equal(new object[] { "elma", "armut" }, new[] { okunan.Rows[0][0], okunan.Rows[1][0] });

            // Colours reach the files: the plain export's header in red and the coloured export's header and
            // cell colours.
            NPOI.SS.UserModel.IWorkbook Ac(string yol) { using (var akis = File.OpenRead(yol)) return NPOI.SS.UserModel.WorkbookFactory.Create(akis); }
            var eski = (NPOI.HSSF.UserModel.HSSFWorkbook)Ac(xls);
            var baslikYazisi = (NPOI.HSSF.UserModel.HSSFFont)eski.GetSheetAt(0).GetRow(0).GetCell(0).CellStyle.GetFont(eski);
            Assert.Equal(new byte[] { 255, 0, 0 }, baslikYazisi.GetHSSFColor(eski).RGB);

            // A bound grid with an empty (DBNull) cell is written too, the cell left empty.
            var kaynak = new DataTable();
            kaynak.Columns.Add("Ad");
            kaynak.Columns.Add("Tutar", typeof(double));
            kaynak.Rows.Add("elma", DBNull.Value);
            // BindingContext lets the unshown grid create rows from its DataSource. Turning
            // EnableHeadersVisualStyles off makes the header BackColor take effect.
            var bagli = new DataGridView { AllowUserToAddRows = false, BindingContext = new BindingContext(), DataSource = kaynak, EnableHeadersVisualStyles = false };
            bagli.ColumnHeadersDefaultCellStyle.BackColor = Color.Navy;
            bagli.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            bagli.Rows[0].Cells[0].Style.BackColor = Color.Yellow;
            bagli.Rows[0].DefaultCellStyle.ForeColor = Color.Green;
            string renkli = Path.Combine(klasor, "renkli.xlsx");
            excel_islem.Datagrid_Oku_Excele_Yaz_RenkliCalisma(bagli, renkli);
            var yeni = Ac(renkli);
            var baslik = yeni.GetSheetAt(0).GetRow(0).GetCell(0);
            var govde = yeni.GetSheetAt(0).GetRow(1);
            // Navy is 0,0,128 and Green is 0,128,0. The header fill and font come from the column
            // header style, the yellow fill from the cell style, and the green font from the row's
            // default style.
            Assert.Equal(new byte[] { 0, 0, 128 }, baslik.CellStyle.FillForegroundColorColor.RGB);
            Assert.Equal(new byte[] { 255, 255, 255 }, ((NPOI.XSSF.UserModel.XSSFFont)baslik.CellStyle.GetFont(yeni)).GetXSSFColor().RGB);
            Assert.Equal(new byte[] { 255, 255, 0 }, govde.GetCell(0).CellStyle.FillForegroundColorColor.RGB);
            Assert.Equal(new byte[] { 0, 128, 0 }, ((NPOI.XSSF.UserModel.XSSFFont)govde.GetCell(0).CellStyle.GetFont(yeni)).GetXSSFColor().RGB);
            // The DBNull amount is written as a blank cell rather than as text.
            Assert.Equal(NPOI.SS.UserModel.CellType.Blank, govde.GetCell(1).CellType);
        }

        [Fact]
        public void Job33_SqlCeConnectionOpensAndRuns()
        {
            var tip = new mytype();
            tip.sqlcebaglantiayarla(Path.Combine(Yardim.Klasor(), "ce.sdf"));
            tip.SqlCeBaglanti.Open();
            var komut = tip.SqlCeBaglanti.CreateCommand();
            // ExecuteScalar returns the first column of the first row, which is the name just
            // inserted.
            komut.CommandText = "CREATE TABLE T (AD nvarchar(20)); INSERT INTO T VALUES ('ali'); SELECT AD FROM T";
            Assert.Equal("ali", komut.ExecuteScalar());
            tip.SqlCeBaglanti.Close();
        }
    }
}

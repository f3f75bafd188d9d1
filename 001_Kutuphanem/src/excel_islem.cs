/*
 * Moves data between Excel workbooks, driven through Office COM interop, and the program's
 * DataGridView tables. One group of methods works on a single workbook held in the static excelApp
 * and wbook. excel_dosya_ac must run first to open it. The reading, searching and single-cell
 * writing methods then use it, and excel_kapat closes it and quits Excel. The three grid export
 * methods and the two methods ending in _application or _APlication instead start their own hidden
 * Excel instance, do their work and quit it before returning. Read results come back as DataTables
 * whose columns are named "Satir" plus a column offset.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Kutuphanem
{
    /// <summary>
    /// Static helpers only. Because excelApp and wbook are shared static state, only one workbook
    /// can be open through excel_dosya_ac at a time, and a second call replaces both references
    /// without closing the first.
    /// </summary>
    public class excel_islem
    {

        /// <summary>
        /// Excel instance started by excel_dosya_ac and quit by excel_kapat; null until the first
        /// open.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Application excelApp;
        /// <summary>
        /// Workbook opened by excel_dosya_ac. Every method that reads or writes without creating
        /// its own Application goes through this reference, so it must be open before they run.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Workbook wbook;
        /// <summary>
        /// Starts a new Excel instance, opens dosyayol in it and stores both in the static fields.
        /// If _Open throws, the new instance is quit and the exception is rethrown, but excelApp
        /// still points at the quit instance and wbook keeps whatever it held before.
        /// </summary>
        public static void excel_dosya_ac(string dosyayol)
        {
            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            excelApp = new Microsoft.Office.Interop.Excel.Application();
            try
            {
                wbook = excelApp.Workbooks._Open(@dosyayol, misValue, misValue, misValue, misValue,
                                                misValue, misValue, misValue,
                                                misValue, misValue, misValue, misValue, misValue);
            }
            catch
            {
                // A workbook that cannot be opened leaves no hidden Excel behind.
                excelApp.Quit();
                throw;
            }
            excelApp.Visible = false;
        }

        /// <summary>
        /// Closes the shared workbook and quits its Excel instance. With kaydet true the workbook
        /// is saved under dosyayol while closing; with false, changes are discarded. The last Close
        /// argument turns off routing. It needs a prior excel_dosya_ac, because wbook is null until
        /// then.
        /// </summary>
        public static void excel_kapat(bool kaydet, string dosyayol)
        {
            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            if (kaydet == true)
            {
                wbook.Close(true, dosyayol, false);
                excelApp.Application.Quit();
                excelApp.Quit();
            }
            else
            {
                wbook.Close(false, dosyayol, false);
                excelApp.Application.Quit();
                excelApp.Quit();
            }

        }

        /// <summary>
        /// Exports every header and cell of datagrid to a new hidden workbook and saves it at
        /// dosyayol in the binary .xls format (xlWorkbookNormal). Row 1 holds the headers in bold
        /// red. Grid row i goes to Excel row i + 2 and grid column j to Excel column j + 1, because
        /// Excel cells are 1-based and row 1 is taken by the headers.
        /// </summary>
        public static void Datagrid_Oku_Excele_Yaz_calisma(DataGridView datagrid, string dosyayol)
        {
            object missingType = System.Reflection.Missing.Value;
            object falseObject = false;
            object trueObject = true;

            Excel.Application _Excel = new Excel.Application();

            _Excel.Visible = false;
            Excel.Workbook _Workbook = _Excel.Workbooks.Add(missingType);
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)_Workbook.Sheets[1];
            for (int i = 0; i < datagrid.Columns.Count; i++)
            {
                Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[1, i + 1];
                // HeaderCell.Value must be non-null for every column, as ToString is called on it
                // directly.
                myrange.Value2 = datagrid.Columns[i].HeaderCell.Value.ToString();
                myrange.Font.Bold = trueObject;
                myrange.Font.Color = ColorTranslator.ToOle(Color.Red);
                // Pixel width is turned into Excel width by integer division by 5, e.g. a 100 px
                // column becomes width 20 and a 4 px column becomes 0.
                myrange.ColumnWidth = (datagrid.Columns[i].Width) / 5;
            }

            int satir1 = 2;
            int sutun1 = 1;
            // Rows.Count includes the new-row placeholder when the grid allows adding rows, and
            // its null cells are written as empty strings like any other null.
            for (int i = 0; i < datagrid.Rows.Count; i++)
            {
                for (int j = 0; j < datagrid.Columns.Count; j++)
                {
                    Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir1 + i, sutun1 + j];
                    if (datagrid[j, i].Value == null)
                        myrange.Value2 = "";
                    else
                        myrange.Value2 = datagrid[j, i].Value;
                }
            }
            // Saves with shared access mode and xlUserResolution for save conflicts.
            _Workbook.SaveAs(dosyayol, Excel.XlFileFormat.xlWorkbookNormal, missingType, missingType, missingType, missingType, Excel.XlSaveAsAccessMode.xlShared, missingType, missingType, missingType, Excel.XlSaveConflictResolution.xlUserResolution, missingType);

            // Closing with SaveChanges true after SaveAs keeps the file at dosyayol, and the
            // instance is then quit.
            _Workbook.Close(true, dosyayol, false);
            _Excel.Quit();
        }
        /// <summary>
        /// Same layout as Datagrid_Oku_Excele_Yaz_calisma, but it carries the grid's look over and
        /// saves as .xlsx (xlOpenXMLWorkbook). Header fill and font colour come from
        /// ColumnHeadersDefaultCellStyle, cell fill comes from each cell's own style, and column
        /// number formats are mapped to Excel formats.
        /// </summary>
        public static void Datagrid_Oku_Excele_Yaz_RenkliCalisma(DataGridView datagrid, string dosyayol)
        {
            object missingType = System.Reflection.Missing.Value;
            object falseObject = false;
            object trueObject = true;

            Excel.Application _Excel = new Excel.Application();

            _Excel.Visible = false;
            Excel.Workbook _Workbook = _Excel.Workbooks.Add(missingType);
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)_Workbook.Sheets[1];
            for (int i = 0; i < datagrid.Columns.Count; i++)
            {
                Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[1, i + 1];
                myrange.Value2 = datagrid.Columns[i].HeaderCell.Value.ToString();
                myrange.Interior.Color = ColorTranslator.ToOle(datagrid.ColumnHeadersDefaultCellStyle.BackColor);
                myrange.Font.Bold = trueObject;
                myrange.Font.Color = ColorTranslator.ToOle(datagrid.ColumnHeadersDefaultCellStyle.ForeColor);
                // The divisor here is 7 instead of 5, so a 140 px column becomes width 20.
                myrange.ColumnWidth = (datagrid.Columns[i].Width) / 7;
            }

            int satir1 = 2;
            int sutun1 = 1;
            string degerler = "";
            for (int i = 0; i < datagrid.Rows.Count; i++)
            {
                for (int j = 0; j < datagrid.Columns.Count; j++)
                {
                    Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir1 + i, sutun1 + j];
                    if (datagrid[j, i].Value == null)
                        myrange.Value2 = "";
                    else
                        myrange.Value2 = datagrid[j, i].Value;


                    // burada renk değiştirme işlemlerini yapıcaz                      

                    if (datagrid.Rows[i].Cells[j].Style.BackColor != Color.Empty)
                    {
                        // Only a colour set on the cell's own Style is copied, so colours that
                        // come only from row or column styles are not exported. Any failure while
                        // setting it is swallowed and the cell stays unfilled.
                        try
                        {
                            myrange.Interior.Color = ColorTranslator.ToOle(datagrid.Rows[i].Cells[j].Style.BackColor);
                        }
                        catch
                        {
                        }
                    }


                    // Font colour comes from the row's DefaultCellStyle, not from the cell, so
                    // per-cell fore colours are not exported.
                    myrange.Font.Color = ColorTranslator.ToOle(datagrid.Rows[i].DefaultCellStyle.ForeColor);

                    // Only these exact .NET format strings are mapped. C0 to C2 become grouped
                    // numbers with that many decimals and a TL suffix, and N0 to N3 become grouped
                    // numbers, e.g. "C2" shows 1234.5 as 1,234.50 TL. Any other format, including
                    // an empty one, leaves Excel's General format.
                    if (datagrid.Columns[j].DefaultCellStyle.Format == "C2")
                    {
                        myrange.NumberFormat = "#,##0.00 TL";
                    }
                    else if (datagrid.Columns[j].DefaultCellStyle.Format == "C1")
                    {
                        myrange.NumberFormat = "#,##0.0 TL";
                    }
                    else if (datagrid.Columns[j].DefaultCellStyle.Format == "C0")
                    {
                        myrange.NumberFormat = "#,##0 TL";
                    }
                    else if (datagrid.Columns[j].DefaultCellStyle.Format == "N0")
                    {
                        myrange.NumberFormat = "#,##0";
                    }
                    else if (datagrid.Columns[j].DefaultCellStyle.Format == "N1")
                    {
                        myrange.NumberFormat = "#,##0.0";
                    }
                    else if (datagrid.Columns[j].DefaultCellStyle.Format == "N2")
                    {
                        myrange.NumberFormat = "#,##0.00";
                    }
                    else if (datagrid.Columns[j].DefaultCellStyle.Format == "N3")
                    {
                        myrange.NumberFormat = "#,##0.000";
                    }
                }


            }

            // Open XML format here, unlike the .xls of the other two exports, again with shared
            // access mode.
            _Workbook.SaveAs(dosyayol, Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook, missingType, missingType, missingType, missingType, Excel.XlSaveAsAccessMode.xlShared, missingType, missingType, missingType, missingType, missingType);

            _Workbook.Close(true, dosyayol, false);
            _Excel.Quit();
        }



        /// <summary>
        /// Writes yazılacak_deger as text into one cell of the shared workbook and saves it in
        /// place. sheet_no, satir_ind and sutun_ind go straight to Excel, so all three are 1-based.
        /// Any COM error is shown through messageboxlarım.hata_mesaj instead of being thrown, so
        /// callers cannot tell a failed write from a successful one.
        /// </summary>
        public static void Excel_Yaz_tek_hucre(int sheet_no, int satir_ind, int sutun_ind, string yazılacak_deger)
        {

            Excel.Worksheet _WorkSheet = (Excel.Worksheet)wbook.Sheets[sheet_no];

            Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir_ind, sutun_ind];
            try
            {
                myrange.set_Value(Type.Missing, yazılacak_deger);
                myrange.Value2 = yazılacak_deger;
                // Save writes to the file the workbook was opened from, so each call costs a full
                // save.
                wbook.Save();
            }
            catch (Exception ex)
            {
                messageboxlarım.hata_mesaj(ex.Message, "Hata Excel_Yaz_Tek_Hucre");
            }

        }
        /// <summary>
        /// Reads a block from the top-left of the workbook opened by excel_dosya_ac: Excel rows 1
        /// to son_satir_index and columns 1 to son_sutun_index. Table row i and column j hold Excel
        /// cell (i + 1, j + 1), and columns are named Satir0, Satir1 and so on. sheet_no goes to
        /// get_Item, so it may be a 1-based index or a sheet name.
        /// </summary>
        public static DataTable Excel_Oku(string dosyayol, Object sheet_no, int son_sutun_index, int son_satir_index)
        {
            DataTable okunan_tablo = new DataTable();

            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)wbook.Sheets.get_Item(sheet_no);
            
            int sutun_ind1 = 1;
            int satir_ind1 = 1;
            for (int i = 0; i < son_satir_index; i++)
            {
                // Columns are created only while i is 0, after row 0 already exists; DataTable
                // extends existing rows when a column is added. With son_satir_index 0 the table
                // comes back with no rows and no columns.
                okunan_tablo.Rows.Add();
                for (int j = 0; j < son_sutun_index; j++)
                {
                    if (i == 0)
                    {
                        // Columns.Add with only a name makes a string column.
                        okunan_tablo.Columns.Add("Satir" + j.ToString());
                    }
                    Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + j];

                    // Value2 gives the cell's raw value, without currency or date formatting.
                    okunan_tablo.Rows[i][j] = myrange.Value2;
                }
            }
            
            return okunan_tablo;
        }
        /// <summary>
        /// Like Excel_Oku, but reads only the columns listed in sutunlar. Each entry is a 0-based
        /// offset, so 0 is column A and 2 is column C, and the table column is named from that
        /// offset: sutunlar {0, 2} gives columns Satir0 and Satir2. Table column j follows the
        /// order of sutunlar, and a repeated entry makes Columns.Add throw DuplicateNameException.
        /// </summary>
        public static DataTable Excel_Oku_belli_sutun(string dosyayol,int sheet_no, int[] sutunlar, int son_satir_index)
        {
            DataTable okunan_tablo = new DataTable();

            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)wbook.Sheets[sheet_no];
            
            int sutun_ind1 = 1;
            int satir_ind1 = 1;
            for (int i = 0; i < son_satir_index; i++)
            {
                okunan_tablo.Rows.Add();
                for (int j = 0; j < sutunlar.Length; j++)
                {
                    int yazilacak_sutun = sutunlar[j];
                    if (i == 0)
                    {
                        okunan_tablo.Columns.Add("Satir" + yazilacak_sutun.ToString());
                    }
                    Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + yazilacak_sutun];

                    okunan_tablo.Rows[i][j] = myrange.Value2;
                }
            }

            return okunan_tablo;
        }

        /// <summary>
        /// Reads the sutunlar columns from the shared workbook, starting at 0-based row offset
        /// satir_kontrol_icin_baslangic_satir. It stops at the first row whose check column is
        /// blank and reads no further than offset muh_en_fazla_satirsay minus 1. The check column
        /// is a 0-based offset like the entries of sutunlar. For example, a start of 2 first reads
        /// Excel row 3 into table row 0; if Excel row 3 is already blank in the check column, the
        /// table comes back with no rows and no columns.
        /// </summary>
        public static DataTable Excel_Oku_belli_sutun_otosatirson(string dosyayol, int sheet_no, int[] sutunlar, int son_satir_kontrol_edilecek_sutun, int satir_kontrol_icin_baslangic_satir, int muh_en_fazla_satirsay)
        {
            DataTable okunan_tablo = new DataTable();

            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)wbook.Sheets[sheet_no];
            
            int sutun_ind1 = 1;
            int satir_ind1 = 1;

            for (int i = 0; i < muh_en_fazla_satirsay; i++)
            {
                // Offsets below the start are skipped. The limit counts from offset 0, not from
                // the start, so a start of 10 with a limit of 50 reads at most 40 rows.
                if (i > satir_kontrol_icin_baslangic_satir - 1)
                {
                    Excel.Range myrange1 = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + son_satir_kontrol_edilecek_sutun];
                    // Convert.ToString turns an empty cell's null into an empty string, so a blank
                    // cell and one holding a single space both end the scan, while two spaces do
                    // not.
                    string metin1 = Convert.ToString(myrange1.get_Value(misValue));
                    if (metin1 == "" | metin1 == " ")
                        break;
                    okunan_tablo.Rows.Add();
                    for (int j = 0; j < sutunlar.Length; j++)
                    {
                        int yazilacak_sutun = sutunlar[j];
                        // Columns are created on the first row read, whose table row has already
                        // been added just above.
                        if (i == satir_kontrol_icin_baslangic_satir)
                        {
                            okunan_tablo.Columns.Add("Satir" + yazilacak_sutun.ToString());
                        }
                        Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + yazilacak_sutun];

                        // Subtracting the start maps offset i to table row i minus start, which is
                        // the row just added.
                        okunan_tablo.Rows[i - satir_kontrol_icin_baslangic_satir][j] = myrange.Value2;
                    }
                }
            }
            
            return okunan_tablo;
        }

        /// <summary>
        /// Same scan as Excel_Oku_belli_sutun_otosatirson, but it opens dosyayol in its own hidden
        /// Excel instance, so it does not need excel_dosya_ac and leaves the shared workbook
        /// untouched. Afterwards the workbook is closed without saving, Excel is quit and the COM
        /// references are released.
        /// </summary>
        public static DataTable Excel_Oku_belli_sutun_otosatirson_application(string dosyayol, int sheet_no, int[] sutunlar, int son_satir_kontrol_edilecek_sutun, int satir_kontrol_icin_baslangic_satir, int muh_en_fazla_satirsay)
        {
            DataTable okunan_tablo = new DataTable();

            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            Excel.Application _Excel = new Excel.Application();

            _Excel.Visible = false;
            Excel.Workbook bookOrg = _Excel.Workbooks._Open(@dosyayol, misValue, misValue, misValue,
            misValue, misValue, misValue, misValue,
            misValue, misValue, misValue, misValue, misValue);
            Excel.Sheets sheetsOrg = bookOrg.Sheets;
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)sheetsOrg[sheet_no];
            
            
            int sutun_ind1 = 1;
            int satir_ind1 = 1;

            for (int i = 0; i < muh_en_fazla_satirsay; i++)
            {
                if (i > satir_kontrol_icin_baslangic_satir - 1)
                {
                    Excel.Range myrange1 = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + son_satir_kontrol_edilecek_sutun];
                    string metin1 = Convert.ToString(myrange1.get_Value(misValue));
                    if (metin1 == "" | metin1 == " ")
                        break;
                    okunan_tablo.Rows.Add();
                    for (int j = 0; j < sutunlar.Length; j++)
                    {
                        int yazilacak_sutun = sutunlar[j];
                        if (i == satir_kontrol_icin_baslangic_satir)
                        {
                            okunan_tablo.Columns.Add("Satir" + yazilacak_sutun.ToString());
                        }
                        Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + yazilacak_sutun];

                        okunan_tablo.Rows[i - satir_kontrol_icin_baslangic_satir][j] = myrange.Value2;
                    }
                }
            }
            bookOrg.Close(false, dosyayol, false);
            
            if (_Excel != null)
                _Excel.Quit();// excel uygulamasını kapatıyoruz

            // Releasing the worksheet, workbook and application, then collecting, waiting for
            // finalizers and collecting again, drops the runtime wrappers so the Excel process can
            // end. Any error here is shown through messageboxlarım.hata_mesaj and the table is
            // still returned.
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_WorkSheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(bookOrg);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_Excel);
                _WorkSheet = null;
                bookOrg = null;
                _Excel = null; // excel i garbage collactor a yolluyoruz bu nesnenin işi arkada bir excel gibi bir kod olduğu için. nesne yı yok etmiyoruz

                GC.GetTotalMemory(false);
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.GetTotalMemory(true);
            }
            catch (Exception ex)
            {
                messageboxlarım.hata_mesaj(ex.Message, "Hata"); ;
            }

            // After a successful release _Excel is null here, so Quit runs again only if the
            // release block threw before clearing it.
            if (_Excel != null)
                _Excel.Quit();


            return okunan_tablo;
        }
        /// <summary>
        /// Finds the first row of column sutun whose trimmed text equals aranan_kelime, checking
        /// the shared workbook from 0-based row offset baslangic_satir up to offset
        /// muh_en_fazla_satirsay minus 1. Unlike the reading methods, sutun goes to Excel
        /// unchanged, so it is 1-based. It returns the 1-based Excel row, e.g. a match at offset 6
        /// gives 7, or 0 when nothing matches, which no real row can be.
        /// </summary>
        public static int Excel_Ara_belli_sutun_da_kelimeyi_satirnover(int sheet_no, int sutun, int baslangic_satir, int muh_en_fazla_satirsay, string aranan_kelime)
        {


            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)wbook.Sheets[sheet_no];

            int satir_ind1 = 1;
            int aranan_satır = 0;
            for (int i = 0; i < muh_en_fazla_satirsay; i++)
            {
                if (i > baslangic_satir - 1)
                {
                    Excel.Range myrange1 = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun];
                    string metin1 = Convert.ToString(myrange1.get_Value(misValue));
                    // Empty cells come back from Convert.ToString as an empty string, so Trim has
                    // no null to meet. Only the cell text is trimmed, and the comparison is exact
                    // and case-sensitive.
                    metin1 = metin1.Trim();
                    if (metin1 == aranan_kelime)
                    {
                        aranan_satır = i + 1;
                        return aranan_satır;
                    }
                }
            }

            return aranan_satır;
        }

        /// <summary>
        /// Variant of Excel_Oku_belli_sutun_otosatirson that reads the first
        /// satir_kontrol_icin_atlanacak_satir rows after the start without checking for blanks, so
        /// header or spacer rows with an empty check column do not end the scan. With a start of 5
        /// and 2 rows to skip, offsets 5 and 6 are always read, and offset 7 is the first whose
        /// blank check cell stops reading.
        /// </summary>
        public static DataTable Excel_Oku_belli_sutun_otosatirson_solsarel_ozel(int sheet_no, int[] sutunlar, int son_satir_kontrol_edilecek_sutun, int satir_kontrol_icin_baslangic_satir, int satir_kontrol_icin_atlanacak_satir, int muh_en_fazla_satirsay)
        {
            DataTable okunan_tablo = new DataTable();

            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)wbook.Sheets[sheet_no];
            
            int sutun_ind1 = 1;
            int satir_ind1 = 1;

            for (int i = 0; i < muh_en_fazla_satirsay; i++)
            {
                if (i > satir_kontrol_icin_baslangic_satir - 1)
                {
                    if (i > satir_kontrol_icin_baslangic_satir + satir_kontrol_icin_atlanacak_satir - 1)
                    {
                        Excel.Range myrange1 = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + son_satir_kontrol_edilecek_sutun];
                        string metin1 = Convert.ToString(myrange1.get_Value(misValue));
                        if (metin1 == "" | metin1 == " ")
                            break;
                    }
                    okunan_tablo.Rows.Add();
                    for (int j = 0; j < sutunlar.Length; j++)
                    {
                        int yazilacak_sutun = sutunlar[j];
                        if (i == satir_kontrol_icin_baslangic_satir)
                        {
                            okunan_tablo.Columns.Add("Satir" + yazilacak_sutun.ToString());
                        }
                        Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + yazilacak_sutun];

                        okunan_tablo.Rows[i - satir_kontrol_icin_baslangic_satir][j] = myrange.Value2;
                    }
                }
            }
           

            return okunan_tablo;
        }
        /// <summary>
        /// Another variant: after the unchecked rows it stops only at the second blank check cell
        /// in a row. The first blank row is still added to the table and the scan goes on, while
        /// any non-blank row resets the flag. E.g. if offsets 8 and 9 are both blank after data,
        /// offset 8 becomes a table row and offset 9 ends the read without being added.
        /// </summary>
        public static DataTable Excel_Oku_belli_sutun_otosatirson_1e1_ozel(int sheet_no, int[] sutunlar, int son_satir_kontrol_edilecek_sutun, int satir_kontrol_icin_baslangic_satir, int satir_kontrol_icin_atlanacak_satir, int muh_en_fazla_satirsay)
        {
            DataTable okunan_tablo = new DataTable();

            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)wbook.Sheets[sheet_no];
            
            int sutun_ind1 = 1;
            int satir_ind1 = 1;
            // True when the previous checked row had a blank check cell.
            bool onceki_satir_bos = false;

            for (int i = 0; i < muh_en_fazla_satirsay; i++)
            {
                if (i > satir_kontrol_icin_baslangic_satir - 1)
                {
                    if (i > satir_kontrol_icin_baslangic_satir + satir_kontrol_icin_atlanacak_satir - 1)
                    {
                        Excel.Range myrange1 = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + son_satir_kontrol_edilecek_sutun];
                        string metin1 = Convert.ToString(myrange1.get_Value(misValue));
                        if (metin1 == "" | metin1 == " ")
                        {
                            if (onceki_satir_bos == true)
                                break;
                            onceki_satir_bos = true;
                        }
                        else
                        {
                            onceki_satir_bos = false;
                        }
                    }
                    okunan_tablo.Rows.Add();
                    for (int j = 0; j < sutunlar.Length; j++)
                    {
                        int yazilacak_sutun = sutunlar[j];
                        if (i == satir_kontrol_icin_baslangic_satir)
                        {
                            okunan_tablo.Columns.Add("Satir" + yazilacak_sutun.ToString());
                        }
                        Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir_ind1 + i, sutun_ind1 + yazilacak_sutun];

                        okunan_tablo.Rows[i - satir_kontrol_icin_baslangic_satir][j] = myrange.Value2;
                    }
                }
            }
            
            return okunan_tablo;
        }
        /// <summary>
        /// Returns the text of one cell of the shared workbook, addressed in A1 style such as "B3",
        /// with sheet_no 1-based. An empty cell and any read error both give an empty string.
        /// </summary>
        public static string Excel_Oku_tek_hucre(string dosyayol, int sheet_no, string alan)
        {
            string metin = "";
            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;

            Excel.Worksheet _WorkSheet = (Excel.Worksheet)wbook.Sheets[sheet_no];
            Excel.Range myrange = _WorkSheet.get_Range(alan, alan);
            try
            {
                metin = Convert.ToString(myrange.get_Value(misValue));
            }
            catch (Exception ex)
            {

            }

            return metin;

        }
        /// <summary>
        /// Same read as Excel_Oku_tek_hucre, but it opens dosyayol in its own hidden Excel
        /// instance, which is closed without saving and quit before returning, so it works without
        /// excel_dosya_ac.
        /// </summary>
        public static string Excel_Oku_tek_hucre_APlication(string dosyayol, int sheet_no, string alan)
        {
            string metin = "";
            object misValue = System.Reflection.Missing.Value;
            object fa = false;
            object tr = true;
            Excel.Application _Excel = new Excel.Application();

            _Excel.Visible = false;
            Excel.Workbook wb = _Excel.Workbooks._Open(@dosyayol, misValue, misValue, misValue,
                misValue, misValue, misValue, misValue,
                misValue, misValue, misValue, misValue, misValue);
            Excel.Sheets sheets = wb.Sheets;
            Excel.Worksheet _WorkSheet = (Excel.Worksheet)sheets[sheet_no];
            Excel.Range myrange = _WorkSheet.get_Range(alan, alan);
            try
            {
                metin = Convert.ToString(myrange.get_Value(misValue));
            }
            catch (Exception ex)
            {

            }


            // The first false discards any changes and the last turns off routing.
            wb.Close(fa, misValue, fa);
            _Excel.Quit();

            return metin;

        }

        /// <summary>
        /// Export like Datagrid_Oku_Excele_Yaz_calisma, with the same header styling and width
        /// rule. Each value is written as its ToString text, so Excel receives strings rather than
        /// numbers, and null cells are skipped and stay blank. The file is saved as .xls with
        /// exclusive access mode.
        /// </summary>
        public static void datagrid_oku_exceleyaz_veri(DataGridView datagrid, string dosyayol)
        {
            object missingType = System.Reflection.Missing.Value;
            object falseObject = false;
            object trueObject = true;

            Excel.Application _Excel = new Excel.Application();

            _Excel.Visible = false;

            Excel.Workbook _Workbook = _Excel.Workbooks.Add(missingType);

            Excel.Worksheet _WorkSheet = (Excel.Worksheet)_Workbook.Sheets[1];
            for (int i = 0; i < datagrid.Columns.Count; i++)
            {
                Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[1, i + 1];
                myrange.Value2 = datagrid.Columns[i].HeaderCell.Value.ToString();
                myrange.Font.Bold = trueObject;
                myrange.Font.Color = ColorTranslator.ToOle(Color.Red);
                myrange.ColumnWidth = (datagrid.Columns[i].Width) / 5;
            }

            int satir1 = 2;
            int sutun1 = 1;
            for (int i = 0; i < datagrid.Rows.Count; i++)
            {
                for (int j = 0; j < datagrid.Columns.Count; j++)
                {
                    Excel.Range myrange = (Excel.Range)_WorkSheet.Cells[satir1 + i, sutun1 + j];
                    if (datagrid[j, i].Value != null)
                        myrange.Value2 = datagrid[j, i].Value.ToString();

                }
            }
            _Workbook.SaveAs(dosyayol, Excel.XlFileFormat.xlWorkbookNormal, missingType, missingType, missingType, missingType, Excel.XlSaveAsAccessMode.xlExclusive, missingType, missingType, missingType, Excel.XlSaveConflictResolution.xlUserResolution, missingType);

            _Workbook.Close(true, dosyayol, false);
            _Excel.Quit();
        }


    }
}

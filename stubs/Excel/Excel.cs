// Stand-in for Microsoft.Office.Interop.Excel (Excel, a Windows host program, is not on this machine).
// Only the members Kutuphanem's excel_islem calls. Cells are kept in an NPOI workbook and files are
// read and written through NPOI: .xls for xlWorkbookNormal, .xlsx for xlOpenXMLWorkbook.
// Column widths, bold, number formats, font colours and solid fills are written; a colour is taken as
// Excel takes it, an OLE colour number (0x00BBGGRR), and .xls keeps the nearest colour of its palette.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlOpenXMLWorkbook = 51, xlWorkbookNormal = -4143 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlSaveConflictResolution { xlUserResolution = 1, xlLocalSessionChanges = 2, xlOtherSessionChanges = 3 }

    // As in the real assembly, "new Application()" makes an ApplicationClass.
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        Workbooks Workbooks { get; }
        bool Visible { get; set; }
        Application Application { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        readonly Workbooks workbooks = new Workbooks();
        public Workbooks Workbooks { get { return workbooks; } }
        public bool Visible { get; set; }
        public Application Application { get { return this; } }
        /// <summary>
        /// Does nothing here; Excel's Quit ends the Excel process.
        /// </summary>
        public void Quit() { }
    }

    public class Workbooks
    {
        /// <summary>
        /// Template is ignored here, unlike Excel, and the book starts as .xls with one sheet until
        /// SaveAs picks a format.
        /// </summary>
        public Workbook Add(object Template)
        {
            var book = new Workbook(new HSSFWorkbook(), null);
            book.npoi.CreateSheet("Sheet1");
            return book;
        }

        /// <summary>
        /// Only Filename is used: ReadOnly, Password and the other arguments are ignored here,
        /// though Excel honours them.
        /// </summary>
        public Workbook _Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
            object Editable, object Notify, object Converter, object AddToMru)
        {
            using (var stream = File.OpenRead(Filename))
                return new Workbook(WorkbookFactory.Create(stream), Filename);
        }
    }

    public class Workbook
    {
        internal IWorkbook npoi;
        string path;
        internal readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();

        internal Workbook(IWorkbook npoi, string path)
        {
            this.npoi = npoi;
            this.path = path;
            Sheets = new Sheets(this);
        }

        public Sheets Sheets { get; private set; }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, object AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // Every FileFormat but xlOpenXMLWorkbook, Type.Missing included, saves .xls; Password,
            // AccessMode and ConflictResolution are ignored here, though Excel applies them.
            bool xlsx = FileFormat is XlFileFormat && (XlFileFormat)FileFormat == XlFileFormat.xlOpenXMLWorkbook;
            if (xlsx != npoi is XSSFWorkbook)
                npoi = Convert(npoi, xlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook());
            path = (string)Filename;
            Save();
        }

        public void Save()
        {
            using (var stream = File.Create(path))
                npoi.Write(stream);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // When SaveChanges is not true, changes are dropped without asking; Excel asks the
            // user when it is omitted.
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Filename is string) path = (string)Filename;
                Save();
            }
        }

        // Copies values, widths and cell formats (bold, number format, colours) into a workbook of the other
        // file format.
        static IWorkbook Convert(IWorkbook from, IWorkbook to)
        {
            var styles = new Dictionary<short, ICellStyle>();
            for (int s = 0; s < from.NumberOfSheets; s++)
            {
                ISheet source = from.GetSheetAt(s), target = to.CreateSheet(source.SheetName);
                for (int r = 0; r <= source.LastRowNum; r++)
                {
                    IRow row = source.GetRow(r);
                    if (row == null) continue;
                    IRow newRow = target.CreateRow(r);
                    foreach (ICell cell in row)
                    {
                        ICell newCell = newRow.CreateCell(cell.ColumnIndex);
                        Range.Write(newCell, Range.Read(cell));
                        ICellStyle style;
                        if (!styles.TryGetValue(cell.CellStyle.Index, out style))
                        {
                            style = Range.YeniStil(to, cell.CellStyle.GetFont(from).IsBold, cell.CellStyle.GetDataFormatString(),
                                Range.YaziRengi(from, cell.CellStyle), Range.DolguRengi(cell.CellStyle));
                            styles[cell.CellStyle.Index] = style;
                        }
                        newCell.CellStyle = style;
                    }
                }
                for (int c = 0; c < 256; c++)
                    if (source.GetColumnWidth(c) != source.DefaultColumnWidth * 256) target.SetColumnWidth(c, source.GetColumnWidth(c));
            }
            return to;
        }
    }

    public class Sheets
    {
        readonly Workbook book;
        internal Sheets(Workbook book) { this.book = book; }

        // Excel's sheet indexes start at 1; a string index names the sheet.
        [IndexerName("Sheet")]
        public object this[object Index] { get { return get_Item(Index); } }

        public object get_Item(object Index)
        {
            ISheet sheet = Index is string ? book.npoi.GetSheet((string)Index) : book.npoi.GetSheetAt(Convert.ToInt32(Index) - 1);
            if (sheet == null) throw new ArgumentException("No sheet " + Index);
            return new Worksheet(book, sheet);
        }
    }

    public class Worksheet
    {
        readonly Workbook book;
        readonly ISheet sheet;
        internal Worksheet(Workbook book, ISheet sheet) { this.book = book; this.sheet = sheet; }

        public Range Cells { get { return new Range(book, sheet, 0, 0); } }

        public Range get_Range(object Cell1, object Cell2)
        {
            // Cell2 is ignored and Cell1 must name one cell, so the Range is that cell alone; in
            // Excel, Cell1 to Cell2 spans a block and a write fills all of it.
            var reference = new CellReference((string)Cell1);
            return new Range(book, sheet, reference.Row, reference.Col);
        }
    }

    public class Font
    {
        readonly Range range;
        object color;
        internal Font(Range range) { this.range = range; }

        public object Bold
        {
            get { return range.Style(null).GetFont(range.book.npoi).IsBold; }
            set { range.Restyle(System.Convert.ToBoolean(value), null); }
        }

        public object Color
        {
            // A read gives back only what was set through this same Range, else null; Excel
            // reports the cell's colour.
            get { return color; }
            set { color = value; range.Restyle(null, null, Range.OleRengi(value), null); }
        }
    }

    public class Interior
    {
        readonly Range range;
        object color;
        internal Interior(Range range) { this.range = range; }

        // A solid fill of this colour.
        public object Color
        {
            // As with Font.Color, a read gives only what this Range set, else null.
            get { return color; }
            set { color = value; range.Restyle(null, null, null, Range.OleRengi(value)); }
        }
    }

    public class Range
    {
        internal readonly Workbook book;
        readonly ISheet sheet;
        readonly int row, column;

        internal Range(Workbook book, ISheet sheet, int row, int column)
        {
            this.book = book;
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            Font = new Font(this);
            Interior = new Interior(this);
        }

        // Cells[RowIndex, ColumnIndex], both counted from 1.
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(book, sheet, row + Convert.ToInt32(RowIndex) - 1, column + Convert.ToInt32(ColumnIndex) - 1); }
        }

        public Font Font { get; private set; }
        public Interior Interior { get; private set; }

        public object Value2
        {
            get
            {
                ICell cell = Cell(false);
                return cell == null ? null : Read(cell);
            }
            set { Write(Cell(true), value); }
        }

        /// <summary>
        /// Excel's Value gives DateTime for date-formatted cells and decimal for currency; here it
        /// equals Value2, a double for those.
        /// </summary>
        public object get_Value(object RangeValueDataType) { return Value2; }
        public void set_Value(object RangeValueDataType, object value) { Value2 = value; }

        public object ColumnWidth
        {
            get { return sheet.GetColumnWidth(column) / 256.0; }
            set { sheet.SetColumnWidth(column, (int)(Convert.ToDouble(value) * 256)); }
        }

        public object NumberFormat
        {
            get { return Style(null).GetDataFormatString(); }
            set { Restyle(null, (string)value); }
        }

        internal ICellStyle Style(ICell cell) { return (cell ?? Cell(true)).CellStyle; }

        // Cell styles are shared per bold/format/font colour/fill: a file format holds only so many.
        // What is not given stays as the cell has it.
        internal void Restyle(bool? bold, string format, int? fontColor = null, int? fill = null)
        {
            ICell cell = Cell(true);
            IWorkbook npoi = book.npoi;
            bool isBold = bold ?? cell.CellStyle.GetFont(npoi).IsBold;
            string numberFormat = format ?? cell.CellStyle.GetDataFormatString();
            int font = fontColor ?? YaziRengi(npoi, cell.CellStyle);
            int back = fill ?? DolguRengi(cell.CellStyle);
            string key = isBold + "|" + numberFormat + "|" + font + "|" + back;
            ICellStyle style;
            if (!book.styles.TryGetValue(key, out style))
            {
                style = YeniStil(npoi, isBold, numberFormat, font, back);
                book.styles[key] = style;
            }
            cell.CellStyle = style;
        }

        // Colours as 0xRRGGBB, -1 for none (Excel's automatic font colour, no fill).
        internal static ICellStyle YeniStil(IWorkbook npoi, bool bold, string format, int fontColor, int fill)
        {
            ICellStyle style = npoi.CreateCellStyle();
            style.DataFormat = npoi.CreateDataFormat().GetFormat(format);
            IFont font = npoi.CreateFont();
            font.IsBold = bold;
            if (fontColor >= 0)
            {
                if (font is XSSFFont) ((XSSFFont)font).SetColor(XssfRengi(fontColor));
                else font.Color = PaletRengi(npoi, fontColor);
            }
            style.SetFont(font);
            if (fill >= 0)
            {
                style.FillPattern = FillPattern.SolidForeground;
                if (style is XSSFCellStyle) ((XSSFCellStyle)style).FillForegroundXSSFColor = XssfRengi(fill);
                else style.FillForegroundColor = PaletRengi(npoi, fill);
            }
            return style;
        }

        // Excel reads a colour as an OLE colour number; COM hands it a KnownColor enum as its number.
        internal static int OleRengi(object value)
        {
            var color = System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(value));
            return color.R << 16 | color.G << 8 | color.B;
        }

        internal static int YaziRengi(IWorkbook npoi, ICellStyle style)
        {
            IFont font = style.GetFont(npoi);
            if (font is XSSFFont) return Rgb(((XSSFFont)font).GetXSSFColor());
            return font.Color == HSSFColor.COLOR_NORMAL ? -1 : Rgb(((HSSFWorkbook)npoi).GetCustomPalette().GetColor(font.Color));
        }

        internal static int DolguRengi(ICellStyle style)
        {
            return style.FillPattern == FillPattern.SolidForeground ? Rgb(style.FillForegroundColorColor) : -1;
        }

        static int Rgb(IColor color)
        {
            byte[] rgb = color == null ? null : color.RGB;
            return rgb == null ? -1 : rgb[0] << 16 | rgb[1] << 8 | rgb[2];
        }

        static XSSFColor XssfRengi(int rgb)
        {
            return new XSSFColor(new[] { (byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb });
        }

        // An .xls file holds colours in a palette: the nearest one.
        static short PaletRengi(IWorkbook npoi, int rgb)
        {
            return ((HSSFWorkbook)npoi).GetCustomPalette().FindSimilarColor((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb).Indexed;
        }

        ICell Cell(bool create)
        {
            IRow sheetRow = sheet.GetRow(row) ?? (create ? sheet.CreateRow(row) : null);
            if (sheetRow == null) return null;
            return sheetRow.GetCell(column) ?? (create ? sheetRow.CreateCell(column) : null);
        }

        internal static object Read(ICell cell)
        {
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric: return cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue == "" ? null : cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                default: return null;
            }
        }

        internal static void Write(ICell cell, object value)
        {
            if (value == null || value is DBNull || value is string && (string)value == "") cell.SetCellType(CellType.Blank);
            else if (value is string) cell.SetCellValue((string)value);
            else if (value is bool) cell.SetCellValue((bool)value);
            else if (value is DateTime) cell.SetCellValue(((DateTime)value).ToOADate());
            else if (value is IConvertible && !(value is char)) cell.SetCellValue(Convert.ToDouble(value));
            else cell.SetCellValue(value.ToString());
        }
    }
}

/*
 * Reads a workbook through the Jet OLE DB provider. ReturnConnection builds a new connection from
 * the file name given to the constructor, and each member opens, uses and closes its own
 * connection. LoadSchemaFromFile lists sheet-level table names, belirli_sheet_yukle loads one
 * named table into a DataTable, and TestFile reports whether a connection opens at all. Failures
 * do not reach the caller: the schema call returns null unless the failure came after its result
 * array was created, the sheet load shows an error box and returns null or a partly filled table,
 * and TestFile returns false.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Data;

namespace Kutuphanem
{
    public class ExcelReader
    {
        /// <summary>
        /// The path is pasted into the Data Source of every connection string and is not checked
        /// until a connection is opened.
        /// </summary>
        string fileNamem;
        public ExcelReader(string fileName)
        {
            fileNamem = fileName;
        }
        public string[] LoadSchemaFromFile()
        {
            string[] values = null;
            string[] valuesAll = null;

            using (OleDbConnection cnExcel = ReturnConnection)
            {
                try
                {
                    cnExcel.Open();
                    // A single null restriction leaves the table name unfiltered, so every table
                    // the provider reports comes back as a row.
                    DataTable tb =
                    cnExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                    new object[] { null });
                    if (tb.Rows.Count > 0)
                    {
                        valuesAll = new string[tb.Rows.Count]; // create new array
                        // we instantiated our array to the right size early so we don't have to resize it later.
                        int i = 0;// our index variable
                        // k counts the names that pass the filter, so values can be sized exactly;
                        // j is the write position in the second pass.
                        int j = 0;
                        int k = 0;
                        char[] charArras = "_".ToCharArray();
                        // loop through our items and add them to the array
                        foreach (DataRow dR in tb.Rows)
                        {

                            valuesAll[i] = dR["TABLE_NAME"].ToString();
                            // only count names that are not partial names such as Sheet5_Header; a
                            // sheet's own name ends with $ even when it holds an underscore

                            if (valuesAll[i].Split(charArras).Length == 1 || valuesAll[i].TrimEnd('\'').EndsWith("$"))
                            {
                                // Example: Sheet1$ has no underscore and passes; My_Data$ splits
                                // into two parts but ends with $ and passes; Sheet5_Header fails
                                // both tests and is dropped. TrimEnd strips a trailing single
                                // quote, so a quoted name such as 'My_Data$' still counts.
                                k += 1;
                            }

                            i += 1; //increment our array index

                        }
                        // Both passes apply the same test, so values has exactly k slots and no
                        // trailing nulls.
                        values = new string[k];
                        i = 0;
                        for (i = 0; i < valuesAll.Length; i++)
                        {

                            if (valuesAll[i].Split(charArras).Length == 1 || valuesAll[i].TrimEnd('\'').EndsWith("$"))
                            {
                                values[j] = valuesAll[i];
                                j += 1; //increment our array index
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return values;
                }
                finally
                {
                    // A connection that never opened is not closed here and is left to the using
                    // block's dispose.
                    if (cnExcel != null && cnExcel.State == ConnectionState.Open)
                    {
                        cnExcel.Close();
                        cnExcel.Dispose();
                    }
                }
                return values;
            }
        }
        public DataTable belirli_sheet_yukle(string sheet_adi)
        {
            DataTable values = null;
            using (OleDbConnection cnExcel = ReturnConnection)
            {
                try
                {
                    cnExcel.Open();
                    // Any ] is removed so the name stays inside the single bracket pair; a name
                    // from LoadSchemaFromFile such as Sheet1$ passes through unchanged.
                    OleDbDataAdapter da=new OleDbDataAdapter("select * from ["+sheet_adi.Replace("]", "")+"]",cnExcel);
                    values=new DataTable();
                    da.Fill(values);
                }
                catch (Exception exp) { messageboxlarım.hata_mesaj(exp.Message, "Hata"); }
                finally
                {
                    if (cnExcel != null && cnExcel.State == ConnectionState.Open)
                    {
                        cnExcel.Close();
                        cnExcel.Dispose();
                    }
                }
            }
            return values;
        }
        public OleDbConnection ReturnConnection
        {
            get
            {
                // The Excel 8.0 extended property targets the .xls workbook format. Each read
                // returns a new connection object, which the caller then owns.
                return new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;"
                + "Data Source=" + fileNamem + ";Jet OLEDB:Engine Type=5; Extended Properties=Excel 8.0");
            }
        }
        public bool TestFile
        {
            get
            {
                OleDbConnection objConn = null;
                try
                {
                    objConn = ReturnConnection;
                    // Opens and closes a throwaway connection; any exception, such as a missing
                    // file or provider, makes the result false.
                    objConn.Open();
                    objConn.Close();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}

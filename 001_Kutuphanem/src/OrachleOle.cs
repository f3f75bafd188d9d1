/*
 * Runs a query on the shared OLE DB connection mytype.OrachleOlebaglanti and returns the rows as a
 * DataSet or DataTable. The query is given either as text or as a prepared OleDbCommand. Every
 * method first asks mytype.OrachleOleBaglantiState whether the connection is usable and returns
 * null when it is not, so callers must test for null. Each method sets CommandTimeout to 0, which
 * in ADO.NET means the fill waits with no time limit. Only the overload with the message flag
 * catches errors; the others let exceptions from Fill reach the caller.
 */
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Kutuphanem
{
    public class OrachleOle
    {
        public static DataSet OrachleDatasetFill(string sorgu)
        {
            DataSet calisma = new DataSet();
            if (mytype.OrachleOleBaglantiState())
            {
                OleDbDataAdapter adap = new OleDbDataAdapter(sorgu, mytype.OrachleOlebaglanti);
                adap.SelectCommand.CommandTimeout = 0;
                adap.Fill(calisma);
                return calisma;
            }
            else
            {
                return null;
            }
        }
        public static DataSet OrachleDatasetFill(OleDbCommand komut)
        {

            DataSet calisma = new DataSet();
            if (mytype.OrachleOleBaglantiState())
            {
                // The caller's command object is changed in place: its Connection and timeout are
                // overwritten, so any connection set on it beforehand is replaced.
                komut.Connection = mytype.OrachleOlebaglanti;
                komut.CommandTimeout = 0;
                OleDbDataAdapter adap = new OleDbDataAdapter(komut);
                adap.Fill(calisma);
                return calisma;
            }
            else
            {
                return null;
            }
        }
        public static DataTable OrachleDataTableFill(string sorgu)
        {
            DataTable calisma = new DataTable();
            if (mytype.OrachleOleBaglantiState())
            {
                OleDbCommand komut = new OleDbCommand();
                komut.Connection = mytype.OrachleOlebaglanti;
                komut.CommandTimeout = 0; 
                komut.CommandText = sorgu;
                OleDbDataAdapter adap = new OleDbDataAdapter(komut);
                adap.Fill(calisma);
                return calisma;
            }
            else
            {
                return null;
            }
        }
        public static DataTable OrachleDataTableFill(OleDbCommand komut)
        {
            DataTable calisma = new DataTable();
            if (mytype.OrachleOleBaglantiState())
            {
                komut.Connection = mytype.OrachleOlebaglanti;
                komut.CommandTimeout = 0; 
                OleDbDataAdapter adap = new OleDbDataAdapter(komut);
                adap.Fill(calisma);
                return calisma;
            }
            else
            {
                return null;
            }
        }
        public static DataTable OrachleDataTableFill(OleDbCommand komut,bool mesajgoster)
        {
            DataTable calisma = new DataTable();
            if (mytype.OrachleOleBaglantiState())
            {
                try
                {
                    komut.Connection = mytype.OrachleOlebaglanti;
                    komut.CommandTimeout = 0;
                    OleDbDataAdapter adap = new OleDbDataAdapter(komut);
                    adap.Fill(calisma);
                    return calisma;
                }
                catch (System.Exception be)
                {
                    if (mesajgoster)
                    {
                        // With mesajgoster false the exception is dropped without any message.
                        Kutuphanem.messageboxlarım.hata_mesaj(be.ToString(), be.Source);


                    }
                    // After an error the table is returned as far as Fill got, often empty, so
                    // null still means only that the connection was unavailable.
                    return calisma;
                }
               
            }
            else
            {
                return null;
            }
        }
    }
}

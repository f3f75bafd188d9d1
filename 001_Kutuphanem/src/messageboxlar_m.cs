/*
 * Provides static helpers that show messages and data in modal windows. Three one-liners wrap
 * MessageBox.Show with an error icon, an information icon or no icon. EkranaDokumVeDataVer builds
 * a form with text above a grid bound to a DataTable. The EkranaHataDetaylalarınıVer overloads
 * build the same layout for an exception: its message, source, stack trace, inner exception,
 * target site and help link go in the text, and the entries of its Data dictionary go in the grid.
 * Any failure while building or showing these forms is reported through hata_mesaj instead of
 * reaching the caller.
 */
using System;
using System.Windows.Forms;

using System.Data;
namespace Kutuphanem
{
    public class messageboxlarım
    {
        /// <summary>
        /// Blocks until the user presses OK; the form builders below fall back to this when their
        /// own form fails.
        /// </summary>
        public static void hata_mesaj(string Mesaj, string Baslik)
        {

            MessageBox.Show(Mesaj, Baslik, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public static void bilgi_mesaj(string Mesaj, string Baslik)
        {
            MessageBox.Show(Mesaj, Baslik, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static void islem_tamam_mesaj(string Mesaj, string Baslik)
        {
            // MessageBoxIcon.None shows the message with no icon.
            MessageBox.Show(Mesaj, Baslik, MessageBoxButtons.OK, MessageBoxIcon.None);
        }
        public static void EkranaDokumVeDataVer(string Yazi, DataTable DataTablo, string Başlık)
        {
            Form Frm = new Form();
            Frm.Text = Başlık;

            try
            {
                SplitContainer splitContainer = new SplitContainer();
                splitContainer.Dock = DockStyle.Fill;
                // Horizontal orientation places Panel1, which gets the text, above Panel2, which
                // gets the grid.
                splitContainer.Orientation = Orientation.Horizontal;
                splitContainer.SplitterDistance = 190;
                Frm.Controls.Add(splitContainer);

                TextBox txt = new TextBox();
                txt.Multiline = true;
                txt.Dock = DockStyle.Fill;
                txt.Text = Yazi;
                splitContainer.Panel1.Controls.Add(txt);

                DataGridView dgw = new DataGridView();
                dgw.Dock = DockStyle.Fill;
                // The grid is bound to the caller's own DataTable, so committed edits in the grid
                // are written into that table.
                dgw.DataSource = DataTablo;
                splitContainer.Panel2.Controls.Add(dgw);
                Frm.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so Dispose is
                // called after ShowDialog returns.
                Frm.Dispose();
            }
            catch (Exception ex)
            {

                // Only errors from building or showing this form land here.
                hata_mesaj(ex.Message, "Forma Çıktı Verme Hatası");
            }

        }
        public static void EkranaHataDetaylalarınıVer(Exception ex, string Başlık)
        {
            Form Frm = new Form();
            Frm.Text = "Hata Raporlama :" + Başlık;
            try
            {
                SplitContainer splitContainer = new SplitContainer();
                splitContainer.Dock = DockStyle.Fill;
                splitContainer.Orientation = Orientation.Horizontal;
                splitContainer.SplitterDistance = 190;
                Frm.Controls.Add(splitContainer);

                RichTextBox txt = new RichTextBox();
                txt.Multiline = true;
                txt.Dock = DockStyle.Fill;
                // InnerException and TargetSite are concatenated through their ToString, so an
                // inner exception adds its full text, including its own stack trace, and a null
                // member adds nothing.
                txt.Text = "Hata :" + ex.Message + " \n";
                txt.Text += " Hata Kaynağı :" + ex.Source + " \n";
                txt.Text += " Hata Yığın İzleme :" + ex.StackTrace + " \n";
                txt.Text += " Hata İç İstisna :" + ex.InnerException + " \n";
                txt.Text += " Hata Hedef Sitesi :" + ex.TargetSite + " \n";
                txt.Text += " Hata Yardım Linki :" + ex.HelpLink;
                splitContainer.Panel1.Controls.Add(txt);

                DataGridView dgw = new DataGridView();
                dgw.Dock = DockStyle.Fill;

                // These columns are unbound, so rows are added one by one from ex.Data; an
                // exception with no Data entries shows an empty grid.
                dgw.Columns.Add("Key", "Hata Key");
                dgw.Columns.Add("Value", "Hata Değeri");
                dgw.Columns[0].Width = 100;
                dgw.Columns[1].Width = 400;
                // ex.Data is a non-generic IDictionary, which enumerates as DictionaryEntry pairs.
                foreach (System.Collections.DictionaryEntry hataverisi in ex.Data)
                {
                    // Rows.Add() returns the index of the new row, which is then used to fill its
                    // two cells.
                    int satir = dgw.Rows.Add();
                    dgw.Rows[satir].Cells[0].Value = hataverisi.Key;
                    dgw.Rows[satir].Cells[1].Value = hataverisi.Value;
                }
                splitContainer.Panel2.Controls.Add(dgw);
                Frm.ShowDialog();
                Frm.Dispose();
            }
            catch (Exception ex2)
            {

                // This reports failures of the report form itself, not the exception being
                // reported.
                hata_mesaj(ex2.Message, "Forma Çıktı Verme Hatası");
            }
        }
        /// <summary>
        /// C# picks this overload when the argument's static type is FormatException; the form it
        /// builds matches the Exception overload line for line.
        /// </summary>
        public static void EkranaHataDetaylalarınıVer(FormatException ex, string Başlık)
        {
            Form Frm = new Form();
            Frm.Text = "Hata Raporlama :" + Başlık;
            try
            {
                SplitContainer splitContainer = new SplitContainer();
                splitContainer.Dock = DockStyle.Fill;
                splitContainer.Orientation = Orientation.Horizontal;
                splitContainer.SplitterDistance = 190;
                Frm.Controls.Add(splitContainer);

                RichTextBox txt = new RichTextBox();
                txt.Multiline = true;
                txt.Dock = DockStyle.Fill;
                txt.Text = "Hata :" + ex.Message + " \n";
                txt.Text += " Hata Kaynağı :" + ex.Source + " \n";
                txt.Text += " Hata Yığın İzleme :" + ex.StackTrace + " \n";
                txt.Text += " Hata İç İstisna :" + ex.InnerException + " \n";
                txt.Text += " Hata Hedef Sitesi :" + ex.TargetSite + " \n";
                txt.Text += " Hata Yardım Linki :" + ex.HelpLink;
                splitContainer.Panel1.Controls.Add(txt);

                DataGridView dgw = new DataGridView();
                dgw.Dock = DockStyle.Fill;

                dgw.Columns.Add("Key", "Hata Key");
                dgw.Columns.Add("Value", "Hata Değeri");
                dgw.Columns[0].Width = 100;
                dgw.Columns[1].Width = 400;
                foreach (System.Collections.DictionaryEntry hataverisi in ex.Data)
                {
                    int satir = dgw.Rows.Add();
                    dgw.Rows[satir].Cells[0].Value = hataverisi.Key;
                    dgw.Rows[satir].Cells[1].Value = hataverisi.Value;
                }
                splitContainer.Panel2.Controls.Add(dgw);
                Frm.ShowDialog();
                Frm.Dispose();
            }
            catch (Exception ex2)
            {

                hata_mesaj(ex2.Message, "Forma Çıktı Verme Hatası");
            }
        }
        /// <summary>
        /// Chosen for arguments statically typed as OverflowException; the body and layout are the
        /// same as the other overloads, so a change to the report has to be repeated in each one.
        /// </summary>
        public static void EkranaHataDetaylalarınıVer(OverflowException ex, string Başlık)
        {
            Form Frm = new Form();
            Frm.Text = "Hata Raporlama :" + Başlık;
            try
            {
                SplitContainer splitContainer = new SplitContainer();
                splitContainer.Dock = DockStyle.Fill;
                splitContainer.Orientation = Orientation.Horizontal;
                splitContainer.SplitterDistance = 190;
                Frm.Controls.Add(splitContainer);

                RichTextBox txt = new RichTextBox();
                txt.Multiline = true;
                txt.Dock = DockStyle.Fill;
                txt.Text = "Hata :" + ex.Message + " \n";
                txt.Text += " Hata Kaynağı :" + ex.Source + " \n";
                txt.Text += " Hata Yığın İzleme :" + ex.StackTrace + " \n";
                txt.Text += " Hata İç İstisna :" + ex.InnerException + " \n";
                txt.Text += " Hata Hedef Sitesi :" + ex.TargetSite + " \n";
                txt.Text += " Hata Yardım Linki :" + ex.HelpLink;
                splitContainer.Panel1.Controls.Add(txt);

                DataGridView dgw = new DataGridView();
                dgw.Dock = DockStyle.Fill;

                dgw.Columns.Add("Key", "Hata Key");
                dgw.Columns.Add("Value", "Hata Değeri");
                dgw.Columns[0].Width = 100;
                dgw.Columns[1].Width = 400;
                foreach (System.Collections.DictionaryEntry hataverisi in ex.Data)
                {
                    int satir = dgw.Rows.Add();
                    dgw.Rows[satir].Cells[0].Value = hataverisi.Key;
                    dgw.Rows[satir].Cells[1].Value = hataverisi.Value;
                }
                splitContainer.Panel2.Controls.Add(dgw);
                Frm.ShowDialog();
                Frm.Dispose();
            }
            catch (Exception ex2)
            {

                hata_mesaj(ex2.Message, "Forma Çıktı Verme Hatası");
            }
        }
        /// <summary>
        /// Chosen for arguments statically typed as ArgumentNullException, whose Message also
        /// carries the parameter name, so that name appears in the report text.
        /// </summary>
        public static void EkranaHataDetaylalarınıVer(ArgumentNullException ex, string Başlık)
        {
            Form Frm = new Form();
            Frm.Text = "Hata Raporlama :" + Başlık;
            try
            {
                SplitContainer splitContainer = new SplitContainer();
                splitContainer.Dock = DockStyle.Fill;
                splitContainer.Orientation = Orientation.Horizontal;
                splitContainer.SplitterDistance = 190;
                Frm.Controls.Add(splitContainer);

                RichTextBox txt = new RichTextBox();
                txt.Multiline = true;
                txt.Dock = DockStyle.Fill;
                txt.Text = "Hata :" + ex.Message + " \n";
                txt.Text += " Hata Kaynağı :" + ex.Source + " \n";
                txt.Text += " Hata Yığın İzleme :" + ex.StackTrace + " \n";
                txt.Text += " Hata İç İstisna :" + ex.InnerException + " \n";
                txt.Text += " Hata Hedef Sitesi :" + ex.TargetSite + " \n";
                txt.Text += " Hata Yardım Linki :" + ex.HelpLink;
                splitContainer.Panel1.Controls.Add(txt);

                DataGridView dgw = new DataGridView();
                dgw.Dock = DockStyle.Fill;

                dgw.Columns.Add("Key", "Hata Key");
                dgw.Columns.Add("Value", "Hata Değeri");
                dgw.Columns[0].Width = 100;
                dgw.Columns[1].Width = 400;
                foreach (System.Collections.DictionaryEntry hataverisi in ex.Data)
                {
                    int satir = dgw.Rows.Add();
                    dgw.Rows[satir].Cells[0].Value = hataverisi.Key;
                    dgw.Rows[satir].Cells[1].Value = hataverisi.Value;
                }
                splitContainer.Panel2.Controls.Add(dgw);
                Frm.ShowDialog();
                Frm.Dispose();
            }
            catch (Exception ex2)
            {

                hata_mesaj(ex2.Message, "Forma Çıktı Verme Hatası");
            }
        }
    }
}

/*
 * Covers text-file writing and the registry helpers: appending lines, exporting a DataTable as
 * text, reading and deleting values under both CurrentUser and LocalMachine, saving and restoring
 * form position and size, and saving and restoring the open state of tree nodes. Every registry
 * test works under a key made unique per test instance. That key is deleted in finally, whatever
 * the assertions do. The form and tree helpers take an application name without the "Software\\"
 * prefix and store values under that key plus the form or tree name.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Kutuphanem;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    // Text files and the registry (Mono keeps it in files); registry tests use keys of their own and delete them.
    public class KayitTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own GUID-suffixed key and
        /// runs cannot see each other's values.
        /// </summary>
        readonly string anahtar = "Software\\KutuphanemTest" + Guid.NewGuid().ToString("N");

        [Fact]
        public void Job11_TextFiles()
        {
            string klasor = Yardim.Klasor(), dosya = Path.Combine(klasor, "log.txt");
            txt_file.text_yaz(dosya, "bir");
            txt_file.text_yaz(dosya, "iki");
            // Each text_yaz call appends its text as a new line. The carriage returns are stripped
            // so the check holds with either line ending.
            Assert.Equal("bir\niki\n", txt_file.text_oku(dosya).Replace("\r", ""));
            string adsiz = Path.Combine(klasor, ".txt");
            txt_file.text_yaz(adsiz, "eski");
            txt_file.text_yaz(adsiz, "yeni");
            // A file named just ".txt" is overwritten rather than appended to, so only the second
            // text remains.
            Assert.Equal("yeni", txt_file.text_oku(adsiz).Trim());
            var t = new DataTable();
            t.Columns.Add("Ad");
            t.Columns.Add("Adet");
            t.Rows.Add("kalem", "3");
            string tablo = Path.Combine(klasor, "tablo.txt");
            txt_file.WriteDataTableToTXtFile(t, tablo);
            // The layout is the column names comma-joined, a blank line, each row comma-joined,
            // then two blank lines and a final newline, giving six pieces after the split.
            Assert.Equal(new[] { "Ad,Adet", "", "kalem,3", "", "", "" }, txt_file.text_oku(tablo).Replace("\r", "").Split('\n'));
        }

        [Fact]
        public void Job13_RegistryValues()
        {
            try
            {
                regeditislem.reg_yaz(anahtar + "\\Ayar", "Dil", "tr");
                Assert.Equal("tr", regeditislem.reg_oku(anahtar + "\\Ayar", "Dil"));
                Assert.Throws<NullReferenceException>(() => regeditislem.reg_oku(anahtar + "\\Ayar", "Yok"));
                // regsil takes the parent key and the child name, and removes the child.
                regeditislem.regsil(anahtar, "Ayar");
                Assert.Null(Registry.CurrentUser.OpenSubKey(anahtar + "\\Ayar"));

                regeditislem.reg_yaz_local(anahtar + "\\Ayar", "Sunucu", "127.0.0.1");
                Assert.Equal("127.0.0.1", regeditislem.reg_oku_local(anahtar + "\\Ayar", "Sunucu"));
                regeditislem.regsil_lacal(anahtar, "Ayar");
                Assert.Null(Registry.LocalMachine.OpenSubKey(anahtar + "\\Ayar"));
            }
            finally
            {
                // Passing false for throwOnMissingSubKey lets cleanup pass when the key was never
                // created or was already deleted.
                Registry.CurrentUser.DeleteSubKeyTree(anahtar, false);
                Registry.LocalMachine.DeleteSubKeyTree(anahtar, false);
            }
        }

        [Fact]
        public void Job14_FormPositionMemory()
        {
            // The helpers prepend the Software path themselves, as the Sol key created directly
            // under anahtar below shows.
            string uygulama = anahtar.Substring("Software\\".Length);
            try
            {
                using (var form = new Form { Name = "AnaForm", StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(120, 80), Size = new System.Drawing.Size(300, 200) })
                    Assert.True(Utilty.FormAyarlariniRegeditteSakla(uygulama, form, true));
                using (var form = new Form { Name = "AnaForm", StartPosition = FormStartPosition.Manual })
                {
                    Assert.True(Utilty.FormAyarlariniRegedittenGetir(uygulama, form, true));
                    Assert.Equal(new System.Drawing.Point(120, 80), form.Location);
                    Assert.Equal(new System.Drawing.Size(300, 200), form.Size);
                }
                using (var form = new Form { Name = "Baska" })
                    Assert.False(Utilty.FormAyarlariniRegedittenGetir(uygulama, form, true));
                // Only Left is set, and it is negative; loading then puts the form at (10,10)
                // rather than at -50.
                Registry.CurrentUser.CreateSubKey(anahtar + "\\Sol").SetValue("Left", -50);
                using (var form = new Form { Name = "Sol", StartPosition = FormStartPosition.Manual })
                {
                    Utilty.FormAyarlariniRegedittenGetir(uygulama, form, false);
                    Assert.Equal(new System.Drawing.Point(10, 10), form.Location);
                }
            }
            finally { Registry.CurrentUser.DeleteSubKeyTree(anahtar, false); }
        }

        [Fact]
        public void Job27_TreeViewNodesAndExpandState()
        {
            string uygulama = anahtar.Substring("Software\\".Length);
            var agac = new TreeView { Name = "Agac" };
            // The last argument is the depth. The text arguments before it name the ancestors from
            // the root down, and each node's Text also serves as its key.
            treeviewislem.treeview_doldur1(agac, "Kök", "", "", "", "", "", 0);
            treeviewislem.treeview_doldur1(agac, "Dal", "Kök", "", "", "", "", 1);
            treeviewislem.treeview_doldur1(agac, "Yaprak", "Kök", "Dal", "", "", "", 2);
            treeviewislem.treeview_doldur1(agac, "Dal2", "Kök", "", "", "", "", 1);
            Assert.Equal("Yaprak", agac.Nodes["Kök"].Nodes["Dal"].Nodes["Yaprak"].Text);
            Assert.Equal(new[] { "Dal", "Dal2" }, new[] { agac.Nodes[0].Nodes[0].Text, agac.Nodes[0].Nodes[1].Text });
            try
            {
                // Nothing saved yet: the tree is left as it is, with no error boxes.
                Assert.Equal(0, Yardim.PencereKapat(() => treeviewislem.TreeviewExpandStateRegeditLoad(uygulama, agac, true)));
                // Kök open, Dal closed: each node gets back its own state.
                agac.Nodes[0].Expand();
                treeviewislem.TreeviewExpandStateSaveRegedit(uygulama, agac, false);
                // States are stored as strings under a subkey named after the tree, one value per
                // node name.
                Assert.Equal("True", Registry.CurrentUser.OpenSubKey(anahtar + "\\Agac").GetValue("Kök"));
                // Everything is expanded first, so the load must close Dal again for the check to
                // pass.
                agac.ExpandAll();
                treeviewislem.TreeviewExpandStateRegeditLoad(uygulama, agac, false);
                Assert.True(agac.Nodes[0].IsExpanded);
                Assert.False(agac.Nodes[0].Nodes[0].IsExpanded);
            }
            finally { Registry.CurrentUser.DeleteSubKeyTree(anahtar, false); }
        }
    }
}

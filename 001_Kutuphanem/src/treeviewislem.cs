/*
 * Saves and restores whether a TreeView's nodes are expanded, using the current user's registry,
 * and fills TreeViews from SQL queries or by nested key lookup. The expand state is stored under
 * Software\<application name>\<tree name>, one value per node Name. Only the top two levels are
 * written or read. The SQL fill methods read column 0 of each row through the shared static
 * connection mytype.SqlBaglanti_S, which the reader closes when it finishes. The other fill method
 * adds a single node at a depth given by a chain of node keys.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Kutuphanem
{
    public class treeviewislem
    {
        /// <summary>
        /// Writes IsExpanded for each top-level node that has children, and for each of that node's
        /// direct children. Deeper levels are not stored.
        /// </summary>
        public static void TreeviewExpandStateSaveRegedit(string uygulamaRegeditAdi, TreeView tree, bool mesajgoster)
        {
            string regeditTreeviewPath = "Software\\" + uygulamaRegeditAdi + "\\" + tree.Name;
            // CreateSubKey opens the key, or creates it when missing, with write access.
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(regeditTreeviewPath);
            for (int i = 0; i < tree.Nodes.Count; i++)
            {
                if (tree.Nodes[i].Nodes.Count > 0)
                {
                    try
                    {
                        // The value name is the node's Name, so nodes sharing a Name overwrite
                        // each other's entry. The bool is stored as its text, "True" or "False".
                        rk.SetValue(tree.Nodes[i].Name, tree.Nodes[i].IsExpanded);
                    }
                    catch (Exception f)
                    {
                        if (mesajgoster)
                            messageboxlarım.hata_mesaj(f.Message, "TreeviewExpandStateSaveRegedit");
                    }
                    for (int j = 0; j < tree.Nodes[i].Nodes.Count; j++)
                    {
                        // This tests the parent again, not child j, so every child of a saved
                        // parent gets an entry, leaf nodes included.
                        if (tree.Nodes[i].Nodes.Count > 0)
                        {
                            try
                            {
                                rk.SetValue(tree.Nodes[i].Nodes[j].Name, tree.Nodes[i].Nodes[j].IsExpanded);
                            }
                            catch (Exception f)
                            {
                                if (mesajgoster)
                                    messageboxlarım.hata_mesaj(f.Message, "TreeviewExpandStateSaveRegedit");
                            }
                        }
                    }
                }
            }
            rk.Close();
        }

        /// <summary>
        /// Restores the expand state saved by TreeviewExpandStateSaveRegedit for top-level nodes
        /// and their direct children. It should run after the tree is filled, since it only looks
        /// up nodes that already exist.
        /// </summary>
        public static void TreeviewExpandStateRegeditLoad(string uygulamaRegeditAdi, TreeView tree, bool mesajgoster)
        {
            string regeditTreeviewPath = "Software\\" + uygulamaRegeditAdi + "\\" + tree.Name;
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(regeditTreeviewPath);
            // Nothing was saved for this tree yet.
            if (rk == null) return;
            for (int i = 0; i < tree.Nodes.Count; i++)
            {
                try
                {
                    // A node with no stored value gives null, which Convert.ToBoolean turns into
                    // false, so that node is collapsed.
                    if (Convert.ToBoolean(rk.GetValue(tree.Nodes[i].Name)))
                        tree.Nodes[i].Expand();
                    else
                        tree.Nodes[i].Collapse();
                }
                catch (Exception f)
                {
                    if (mesajgoster)
                        messageboxlarım.hata_mesaj(f.Message, "TreeviewExpandStateSaveRegedit");
                }
                for (int j = 0; j < tree.Nodes[i].Nodes.Count; j++)
                {
                    try
                    {
                        if (Convert.ToBoolean(rk.GetValue(tree.Nodes[i].Nodes[j].Name)))
                            tree.Nodes[i].Nodes[j].Expand();
                        else
                            tree.Nodes[i].Nodes[j].Collapse();
                    }
                    catch (Exception f)
                    {
                        if (mesajgoster)
                            messageboxlarım.hata_mesaj(f.Message, "TreeviewExpandStateSaveRegedit");
                    }
                }

            }
            rk.Close();
        }



        /// <summary>
        /// Adds one top-level node per query row, with the text from column 0 and no key. The
        /// existing nodes are kept.
        /// </summary>
        public static void treeview_sql_doldur(TreeView treeviewim, string sqlcumle)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }

            SqlDataReader dataReader = null;
            SqlCommand SQLCommand = new SqlCommand(sqlcumle, mytype.SqlBaglanti_S);
            try
            {

                dataReader = SQLCommand.ExecuteReader(CommandBehavior.CloseConnection);
                while (dataReader.Read())
                {

                    treeviewim.Nodes.Add(dataReader.GetString(0));
                }
                dataReader.Close();
            }
            catch (Exception f)
            {
                if (dataReader != null) dataReader.Close();
                MessageBox.Show(f.Message);
            }
        }

        /// <summary>
        /// Adds one child per query row under the top-level node at position indexno. A bad
        /// position throws into the catch, which shows the message.
        /// </summary>
        public static void treeview_sql_doldur_katman1_index(TreeView treeviewim, string sqlcumle, int indexno)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }

            SqlDataReader dataReader = null;
            SqlCommand SQLCommand = new SqlCommand(sqlcumle, mytype.SqlBaglanti_S);
            try
            {

                dataReader = SQLCommand.ExecuteReader(CommandBehavior.CloseConnection);
                while (dataReader.Read())
                {
                    treeviewim.Nodes[indexno].Nodes.Add(dataReader.GetString(0));
                }
                dataReader.Close();
            }
            catch (Exception f)
            {
                if (dataReader != null) dataReader.Close();
                MessageBox.Show(f.Message);
            }
        }

        /// <summary>
        /// Adds a node named and labelled adi at depth katmanno, from 0 to 5. Each indexno string
        /// is a node key used to go down one level. Example: katmanno 2 with indexno "A" and
        /// indexno1 "B" adds under Nodes["A"].Nodes["B"]. Any other katmanno adds nothing.
        /// </summary>
        public static void treeview_doldur1(TreeView treeviewim, string adi, string indexno, string indexno1, string indexno2, string indexno3, string indexno4, int katmanno)
        {
            switch (katmanno)
            {
                // The name is also used as the key, so later calls can find this node by its text
                // through the string indexers below.
                case 0: { treeviewim.Nodes.Add(adi, adi); break; }
                case 1: { treeviewim.Nodes[indexno].Nodes.Add(adi, adi); break; }
                case 2: { treeviewim.Nodes[indexno].Nodes[indexno1].Nodes.Add(adi, adi); break; }
                case 3: { treeviewim.Nodes[indexno].Nodes[indexno1].Nodes[indexno2].Nodes.Add(adi, adi); break; }
                case 4: { treeviewim.Nodes[indexno].Nodes[indexno1].Nodes[indexno2].Nodes[indexno3].Nodes.Add(adi, adi); break; }
                case 5: { treeviewim.Nodes[indexno].Nodes[indexno1].Nodes[indexno2].Nodes[indexno3].Nodes[indexno4].Nodes.Add(adi, adi); break; }

            }
        }

    }
}

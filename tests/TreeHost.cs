using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cwUDTDEF;
using cwUDTTree;
using cwUDTTreeExample;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace cwUDTTree.Tests
{
    /// <summary>
    /// Drives the control as the example host does: a shown MDI window whose document docks the
    /// tree on the sample board. Every event the tree raises is a line of Log. A dialog that
    /// opens is handed to OnDialog, or closed and recorded in UnexpectedDialogs.
    /// </summary>
    public sealed class TreeHost : IDisposable
    {
        public readonly StringWriter Log = new StringWriter();
        public readonly clsECADRevisions Revisions;
        public readonly HostWindow Window;
        public readonly List<string> UnexpectedDialogs = new List<string>();
        public Action<Form> OnDialog;
        private readonly Timer dialogWatch = new Timer { Interval = 100 };

        public TreeHost(byte displayMode = 1, bool showRevisions = false, clsECADRevisions revisions = null)
        {
            Revisions = revisions ?? SampleBoard.Create();
            Window = new HostWindow(Revisions, SampleBoard.HolesList(), displayMode, showRevisions, Log);
            dialogWatch.Tick += (s, e) => WatchDialogs();
            dialogWatch.Start();
            Window.Show();
            Pump();
        }

        public ctlUDTTree Tree => Window.Tree;
        public TreeView View => Tree.GetECADTreeView();
        public string[] Events => Log.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
                Application.DoEvents();
        }

        private void WatchDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible)
                    continue;
                if (OnDialog != null)
                    OnDialog(form);
                else
                {
                    UnexpectedDialogs.Add(string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
                    form.Close();
                }
            }
        }

        /// <summary>
        /// The node found by the start of its text at each level below the root.
        /// </summary>
        public TreeNode Node(params string[] path)
        {
            TreeNode node = View.Nodes[0];
            foreach (string text in path)
                node = node.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(text));
            return node;
        }

        public T Field<T>(string name)
        {
            return (T)typeof(ctlUDTTree).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tree);
        }

        public ToolStripMenuItem Menu(string name) => Field<ToolStripMenuItem>(name);

        public void Select(TreeNode node, Keys modifiers = Keys.None)
        {
            HoldKeys(modifiers);
            try
            {
                node.TreeView.SelectedNode = node;
                Pump();
            }
            finally
            {
                HoldKeys(Keys.None);
            }
        }

        /// <summary>
        /// Opens the tree's menu as a right-click does; false when the control refuses it.
        /// </summary>
        public bool OpenMenu()
        {
            ContextMenuStrip menu = Field<ContextMenuStrip>("contextMenuStrip1");
            menu.Show(View, 5, 5);
            Pump();
            return menu.Visible;
        }

        public void Click(string menuName)
        {
            Menu(menuName).PerformClick();
            Pump();
        }

        /// <summary>
        /// Holds down Ctrl and Shift in Mono's record of the keyboard, read by Control.ModifierKeys.
        /// </summary>
        public static void HoldKeys(Keys modifiers)
        {
            Assembly forms = typeof(Control).Assembly;
            object driver = forms.GetType("System.Windows.Forms.XplatUI").GetField("driver", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object keyboard = driver.GetType().GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(driver);
            byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            keys[(int)Keys.ShiftKey] = (byte)((modifiers & Keys.Shift) != 0 ? 0x80 : 0);
            keys[(int)Keys.ControlKey] = (byte)((modifiers & Keys.Control) != 0 ? 0x80 : 0);
        }

        public void Dispose()
        {
            dialogWatch.Stop();
            Window.Close();
            Window.Dispose();
            Pump();
        }
    }
}

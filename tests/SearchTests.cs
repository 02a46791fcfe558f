/*
 * Covers the search box, its own edit menu, and the Find dialog with F3 stepping. Typing into
 * txtSearch swaps in a separate filtered TreeView that GetECADTreeView returns, and hides the full
 * one. Clearing the box restores the full view and selects the node that was picked in the
 * filtered view, matched by tag. TreeHost.Pump is called after each UI action and before
 * assertions.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace cwUDTTree.Tests
{
    public class SearchTests
    {
        private static void Press(Control control, string handler, Keys key)
        {
            // OnKeyDown and OnKeyUp are protected members of Control, so reflection with NonPublic
            // | Instance raises them with a built KeyEventArgs.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
            TreeHost.Pump();
        }

        [Fact]
        public void SearchBoxShowsOnlyMatchingBranchesAndClearingSelectsTheChosenNode()
        {
            using (TreeHost host = new TreeHost())
            {
                TreeView full = host.View;
                host.Select(host.Node("Pads"));
                // Setting Text alone starts the search. Lowercase "via" matches "Vias" and "Via
                // Keep-Outs", and the filtered tree keeps only the root and the matching branches.
                host.Field<TextBox>("txtSearch").Text = "via";
                TreeView filtered = host.Tree.GetECADTreeView();
                Assert.NotSame(full, filtered);
                Assert.False(full.Visible);
                TreeNode root = filtered.Nodes[0];
                Assert.Equal("Demo Board", root.Text);
                Assert.Equal(new[] { "Vias (2)", "Via Keep-Outs (1)" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Via 1", "Via 2" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Selecting in the filtered view records a selection just as the full view does.
                host.Select(root.Nodes[0].Nodes[1]);
                Assert.Equal("VA", host.Revisions.selectedItems[0].nodeType);
                Assert.Equal(2, host.Revisions.selectedItems[0].cptID);
                host.Field<Button>("btnClearSearchBox").PerformClick();
                TreeHost.Pump();
                Assert.Same(full, host.Tree.GetECADTreeView());
                Assert.Equal("", host.Field<TextBox>("txtSearch").Text);
                // After clearing, the full view's selected node carries a tag that matches the
                // first four selection fields, "1,VA,2".
                Assert.Equal("1,VA,2,0", full.SelectedNode.Tag);
                Assert.Empty(host.UnexpectedDialogs);
            }
        }

        [Fact]
        public void EscapeEmptiesTheSearchBox()
        {
            using (TreeHost host = new TreeHost())
            {
                TextBox box = host.Field<TextBox>("txtSearch");
                box.Text = "pad";
                // Escape empties the box and brings back tvECAD as the active view.
                Press(box, "OnKeyDown", Keys.Escape);
                Assert.Equal("", box.Text);
                Assert.Same(host.Field<TreeView>("tvECAD"), host.Tree.GetECADTreeView());
            }
        }

        [Fact]
        public void SearchBoxMenuEditsItsText()
        {
            using (TreeHost host = new TreeHost())
            {
                TextBox box = host.Field<TextBox>("txtSearch");
                ContextMenuStrip menu = host.Field<ContextMenuStrip>("contextMenuStrip2");
                box.Text = "GND";
                menu.Show(box, 1, 1);
                TreeHost.Pump();
                // Copy stays off while no text is selected. Select All then selects all 3
                // characters of "GND".
                Assert.False(menu.Items["mnuCopy"].Enabled);
                Assert.True(menu.Items["mnuSelectAll"].Enabled);
                menu.Items["mnuSelectAll"].PerformClick();
                Assert.Equal(3, box.SelectionLength);

                menu.Show(box, 1, 1);
                TreeHost.Pump();
                Assert.True(menu.Items["mnuCut"].Enabled);
                // Cut and Paste go through the system clipboard, so the paste restores "GND".
                menu.Items["mnuCut"].PerformClick();
                Assert.Equal("", box.Text);
                menu.Show(box, 1, 1);
                TreeHost.Pump();
                Assert.True(menu.Items["mnuPaste"].Enabled);
                menu.Items["mnuPaste"].PerformClick();
                Assert.Equal("GND", box.Text);

                menu.Show(box, 1, 1);
                TreeHost.Pump();
                Assert.True(menu.Items["mnuUndo"].Enabled);
                // Undo here reverts the paste and leaves the box empty.
                menu.Items["mnuUndo"].PerformClick();
                Assert.Equal("", box.Text);

                box.Text = "GND";
                // Delete removes only the selected first character.
                box.Select(0, 1);
                menu.Show(box, 1, 1);
                TreeHost.Pump();
                menu.Items["mnuDelete"].PerformClick();
                Assert.Equal("ND", box.Text);
                menu.Close();
            }
        }

        [Fact]
        public void GoToFindsNodesAndF3StepsThroughThem()
        {
            using (TreeHost host = new TreeHost())
            {
                host.Select(host.View.Nodes[0]);
                host.OpenMenu();
                host.Click("mnuFind");
                Form find = Application.OpenForms.Cast<Form>().Single(f => f is frmFind);
                try
                {
                    // "hole" first lands on the Non-Plated Holes category. F3 then steps into its
                    // children, and Shift+F3 steps back.
                    find.Controls["txtFind"].Text = "hole";
                    ((Button)find.Controls["btnFind"]).PerformClick();
                    Assert.Equal("Non-Plated Holes (2)", host.View.SelectedNode.Text);

                    Press(host.View, "OnKeyUp", Keys.F3);
                    Assert.Equal("Hole 1", host.View.SelectedNode.Text);
                    Press(host.View, "OnKeyUp", Keys.F3);
                    Assert.Equal("Non-Circular Hole 2", host.View.SelectedNode.Text);
                    Press(host.View, "OnKeyUp", Keys.F3 | Keys.Shift);
                    // The selected node is checked through its parent's first child and through
                    // its tag.
                    Assert.Equal("Hole 1", host.View.SelectedNode.Parent.Nodes[0].Text);
                    Assert.Equal("1,NH,1,0", host.View.SelectedNode.Tag);

                    ((Button)find.Controls["btnNext"]).PerformClick();
                    Assert.Equal("1,NH,2,0", host.View.SelectedNode.Tag);
                }
                finally
                {
                    find.Close();
                }
            }
        }
    }
}

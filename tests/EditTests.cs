/*
 * Tests label editing and the reference designator dialog. EditLabel starts an edit, types into
 * the TreeView's single TextBox child, then commits. If the tree refuses the edit, IsEditing stays
 * false and nothing is typed. host.OnDialog answers whatever dialog the tree opens, and Answer
 * clicks a button chosen by its text.
 */
using System.Linq;
using System.Windows.Forms;
using cwUDTDEF;
using Xunit;

namespace cwUDTTree.Tests
{
    public class EditTests
    {
        private static void EditLabel(TreeNode node, string text)
        {
            node.BeginEdit();
            // Pumping messages after each step lets the control carry out the edit before the test
            // goes on.
            TreeHost.Pump();
            if (node.IsEditing)
            {
                node.TreeView.Controls.OfType<TextBox>().Single().Text = text;
                // EndEdit(false) commits the typed text; passing true would cancel it.
                node.EndEdit(false);
                TreeHost.Pump();
            }
        }

        private static void Answer(Form box, string button)
        {
            // Removing "&" lets "&Yes" match "Yes". First throws if no button has that text.
            box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        [Fact]
        public void RenamingAnInstanceStoresItsDesignatorUpperCased()
        {
            using (TreeHost host = new TreeHost())
            {
                // "r12" is expected to be stored as "R12". The event carries Components[0] and
                // Instances[1] as 1 and 2, so its indices are one above the array's.
                EditLabel(host.Node("Components", "RES_0603", "R2"), "r12");
                Assert.Equal("R12", host.Revisions.latest.objECAD.Boards[0].Components[0].Instances[1].RefDes);
                Assert.Equal("NodeChanged 1 CO 1 2", host.Events.Last());
                Assert.Empty(host.UnexpectedDialogs);
            }
        }

        [Fact]
        public void AnUnusualDesignatorIsKeptOnlyAfterYes()
        {
            using (TreeHost host = new TreeHost())
            {
                clsInstance c1 = host.Revisions.latest.objECAD.Boards[0].Components[1].Instances[0];
                // A designator beginning with a digit brings up a question. Answering No leaves
                // both the data and the node text as C1; answering Yes keeps the new text,
                // upper-cased.
                host.OnDialog = box => Answer(box, "No");
                EditLabel(host.Node("Components", "CAP_0402", "C1"), "12c");
                Assert.Equal("C1", c1.RefDes);
                Assert.Equal("C1", host.Node("Components", "CAP_0402").Nodes[0].Text);

                host.OnDialog = box => Answer(box, "Yes");
                EditLabel(host.Node("Components", "CAP_0402", "C1"), "12c");
                Assert.Equal("12C", c1.RefDes);
                Assert.Equal("NodeChanged 1 CO 2 1", host.Events.Last());
            }
        }

        [Fact]
        public void HoleLabelsKeepACustomNameAndEmptyLabelsAreRefused()
        {
            using (TreeHost host = new TreeHost())
            {
                clsHole hole = host.Revisions.latest.objECAD.Boards[0].NonPlatedHoles[1];
                // The hole's node text is compared after ToUpper, so only the stored customName
                // has its case checked.
                EditLabel(host.Node("Non-Plated", "Non-Circular"), "slot a");
                Assert.Equal("SLOT A", hole.customName);
                Assert.Equal("SLOT A", host.Node("Non-Plated").Nodes[1].Text.ToUpper());

                // The node is reached by position because its label has changed. An empty label is
                // expected to bring up one message and to leave the name as it was.
                EditLabel(host.Node("Non-Plated").Nodes[1], "");
                Assert.Single(host.UnexpectedDialogs);
                Assert.Equal("SLOT A", hole.customName);
            }
        }

        [Fact]
        public void OtherLabelsCannotBeEdited()
        {
            using (TreeHost host = new TreeHost())
            {
                // Trace, component group and Plated group labels must all refuse editing.
                foreach (TreeNode node in new[] { host.Node("Traces", "GND"), host.Node("Components", "RES_0603"), host.Node("Plated") })
                {
                    node.BeginEdit();
                    TreeHost.Pump();
                    Assert.False(node.IsEditing);
                }
            }
        }

        [Fact]
        public void EditReferenceDesignatorsDialogChangesOnlyOnOK()
        {
            using (TreeHost host = new TreeHost())
            {
                clsComponent[] components = host.Revisions.latest.objECAD.Boards[0].Components;
                DataGridView grid = null;
                object[][] rows = null;
                string button = "btnCancel";
                // The handler captures `button` by reference, so setting it to "btnOK" later
                // changes what the next dialog does. It records the first two cells of each row
                // and types R20 into the third cell of row 1.
                host.OnDialog = dialog =>
                {
                    grid = (DataGridView)dialog.Controls["dgvRefDes"];
                    rows = grid.Rows.Cast<DataGridViewRow>().Select(r => new[] { r.Cells[0].Value, r.Cells[1].Value }).ToArray();
                    grid.Rows[1].Cells[2].Value = "R20";
                    ((Button)dialog.Controls[button]).PerformClick();
                };
                host.Select(host.Node("Components"));
                host.OpenMenu();
                Assert.True(host.Menu("mnuEditRefDesignator").Enabled);
                host.Click("mnuEditRefDesignator");
                // One row per instance: two resistors, then the capacitor and the connector.
                Assert.Equal(new[] { "RES_0603", "RES_0603", "CAP_0402", "USB_CONN" }, rows.Select(r => r[0]));
                Assert.Equal("R2", rows[1][1]);
                // Cancel must leave the designator alone and raise no UpdateRefDes event.
                Assert.Equal("R2", components[0].Instances[1].RefDes);
                Assert.DoesNotContain(host.Events, e => e.StartsWith("UpdateRefDes"));

                button = "btnOK";
                host.OpenMenu();
                host.Click("mnuEditRefDesignator");
                Assert.Equal("R20", components[0].Instances[1].RefDes);
                Assert.Equal("R1", components[0].Instances[0].RefDes);
                // After OK, RefDesPairList maps the old designator to the new one, the event lists
                // the pair, and the node shows the new text.
                Assert.Equal("R20", host.Tree.RefDesPairList["R2"]);
                Assert.Equal("UpdateRefDes [R2, R20]", host.Events.Last());
                Assert.Equal("R20", host.Node("Components", "RES_0603").Nodes[1].Text);

                // Swapping two designators renames each instance once, and may be done again.
                foreach (string[] swap in new[] { new[] { "R20", "R1" }, new[] { "R1", "R20" } })
                {
                    // The first pass swaps R20 and R1, and the second swaps them back. Each
                    // instance must end with the value typed for its own row, not be renamed
                    // twice.
                    host.OnDialog = dialog =>
                    {
                        grid = (DataGridView)dialog.Controls["dgvRefDes"];
                        grid.Rows[0].Cells[2].Value = swap[0];
                        grid.Rows[1].Cells[2].Value = swap[1];
                        ((Button)dialog.Controls["btnOK"]).PerformClick();
                    };
                    host.OpenMenu();
                    host.Click("mnuEditRefDesignator");
                    // Compares the designators of the first component's instances, in order, with
                    // the typed pair.
                    Assert.Equal(swap, components[0].Instances.Select(i => i.RefDes));
                }
                Assert.Equal("R20", host.Tree.RefDesPairList["R1"]);
            }
        }
    }
}

/*
 * Checks how clicks, modifier keys, tag lookups and selections pushed through clsSelectionManager
 * reach host.Revisions.selectedItems, node back colors and host.Events. Selected flattens each
 * item to "revisionID,nodeType,cptID,instID,extrudeID", so a whole selection compares in order as
 * one string array.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using cwUDTDEF;
using Xunit;

namespace cwUDTTree.Tests
{
    public class SelectionTests
    {
        /// <summary>
        /// The fields are joined in the same order as node tags, with extrudeID added last.
        /// </summary>
        private static string[] Selected(TreeHost host) =>
            host.Revisions.selectedItems.Select(i => $"{i.revisionID},{i.nodeType},{i.cptID},{i.instID},{i.extrudeID}").ToArray();

        [Fact]
        public void ClickSelectsHighlightsAndRecordsTheNode()
        {
            using (TreeHost host = new TreeHost())
            {
                TreeNode r1 = host.Node("Components", "RES_0603", "R1");
                host.Select(r1);
                Assert.Equal(new[] { "1,CO,1,1,0" }, Selected(host));
                Assert.Equal(SystemColors.Highlight, r1.BackColor);
                Assert.Equal("NodeSelected True", host.Events.Last());

                host.Select(host.Node("Board Shape", "Cut-Out"));
                Assert.Equal(new[] { "1,BO,1,1,2" }, Selected(host));
                Assert.NotEqual(SystemColors.Highlight, r1.BackColor);
                Assert.Contains("NodeSelectionChanged", host.Events);
            }
        }

        [Fact]
        public void CtrlAndShiftClickSelectSeveralNodes()
        {
            using (TreeHost host = new TreeHost())
            {
                host.Tree.ShownInCW(true);
                host.Select(host.Node("Traces"));
                host.Select(host.Node("Vias"), Keys.Shift);
                // Shift+click from Traces to Vias takes the whole range in tree order, Pads
                // included.
                Assert.Equal(new[] { "1,TR,0,0,0", "1,PD,0,0,0", "1,VA,0,0,0" }, Selected(host));

                host.Select(host.Node("Notes", "Assembly"), Keys.Control);
                Assert.Equal(4, host.Revisions.nSelectedItems);

                // Control+click on an already selected node removes it and keeps the rest in
                // order.
                host.Select(host.Node("Pads"), Keys.Control);
                Assert.Equal(new[] { "1,TR,0,0,0", "1,VA,0,0,0", "1,NN,2,0,0" }, Selected(host));

                // Shift+click on the parent of the anchor takes both nodes.
                host.Select(host.Node("Pads", "Pad 2"));
                host.Select(host.Node("Pads"), Keys.Shift);
                // The anchor comes first, and its parent is added after it.
                Assert.Equal(new[] { "1,PD,2,0,0", "1,PD,0,0,0" }, Selected(host));
            }
        }

        [Fact]
        public void ModifierKeysCountOnlyWhenShownInTheHostViewer()
        {
            using (TreeHost host = new TreeHost())
            {
                host.Select(host.Node("Traces"));
                host.Select(host.Node("Vias"), Keys.Control);
                // Without ShownInCW(true), Control is ignored and Vias replaces Traces.
                Assert.Equal(new[] { "1,VA,0,0,0" }, Selected(host));
            }
        }

        [Fact]
        public void FindNodeByTagMakesItTheOnlySelection()
        {
            using (TreeHost host = new TreeHost())
            {
                // The lookup uses a four-part tag. A cptID that is not there returns false and
                // leaves the selection as it was.
                Assert.True(host.Tree.FindNodeByTag("1,PD,2,0"));
                Assert.Equal(new[] { "1,PD,2,0,0" }, Selected(host));
                Assert.Equal(SystemColors.Highlight, host.Node("Pads", "Pad 2").BackColor);
                Assert.False(host.Tree.FindNodeByTag("1,PD,9,0"));
            }
        }

        [Fact]
        public void SelectionPushedByAnotherViewSelectsAndDeselectsNodes()
        {
            using (TreeHost host = new TreeHost())
            {
                clsInstance c1 = host.Revisions.latest.objECAD.Boards[0].Components[1].Instances[0];
                c1.Selected = true;
                // The instance's Tag holds its tree node. A pushed selection logs "NodeSelected
                // False", unlike the True that a click logs.
                clsSelectionManager.OnInstanceSelected(new[] { c1 });
                TreeHost.Pump();
                Assert.Same(c1.Tag, host.View.SelectedNode);
                Assert.Equal(new[] { "1,CO,2,1,0" }, Selected(host));
                Assert.Equal("NodeSelected False", host.Events.Last());

                c1.Selected = false;
                // Pushing the instance with Selected false clears both the recorded selection and
                // SelectedNode.
                clsSelectionManager.OnInstanceSelected(new[] { c1 });
                TreeHost.Pump();
                Assert.Empty(Selected(host));
                Assert.Null(host.View.SelectedNode);
            }
        }
    }
}

/*
 * Tests that building a TreeHost fills the tree with the sample board's labels, and that the
 * appearance calls change colours and the wait picture. Tests find nodes with host.Node, which
 * matches labels by their start, and reach private controls by reflection through host.Field.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using cwOPTDEF;
using Xunit;

namespace cwUDTTree.Tests
{
    public class ShowDataTests
    {
        [Fact]
        public void ShowsTheBoardWithEveryGroupInOrder()
        {
            using (TreeHost host = new TreeHost())
            {
                TreeNode root = host.View.Nodes[0];
                Assert.Equal("Demo Board", root.Text);
                // Group labels carry their item count in brackets, and the whole sequence is
                // compared, so an added, missing or moved group fails.
                Assert.Equal(new[]
                {
                    "Board Shape", "Board Layers (3)", "Non-Plated Holes (2)", "Plated Holes (2)", "Traces (2)", "Pads (2)",
                    "Vias (2)", "Filled Areas (2)", "Components (4)", "Component Keep-Ins (1)", "Component Keep-Outs (2)",
                    "Route Keep-Outs (1)", "Via Keep-Outs (1)", "Component Groups (1)", "Other Outlines (1)", "Notes (2)"
                }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Extruded", "Cut-Out" }, host.Node("Board Shape").Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "R1", "R2" }, host.Node("Components", "RES_0603").Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Hole 1", "Non-Circular Hole 2" }, host.Node("Non-Plated").Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Hole number 2 is excluded by the host's list, and hole 3 has the user's name.
                Assert.Equal(new[] { "Hole 1", "Mounting Hole" }, host.Node("Plated").Nodes.Cast<TreeNode>().Select(n => n.Text));
                // TreeHost's timer closes and records any visible modal dialog, so an empty list
                // means building the tree opened none.
                Assert.Empty(host.UnexpectedDialogs);
            }
        }

        [Fact]
        public void ComponentLabelsFollowTheTreeDisplayOptions()
        {
            // The options are a shared singleton read while the host builds the tree, so they must
            // be set before construction.
            clsLocalOptions options = clsLocalOptions.Instance;
            options.TreeDisplayPrimary = 1;
            options.TreeDisplaySecondary = 1;
            options.TreeDisplayDelimiter = 3;
            try
            {
                using (TreeHost host = new TreeHost())
                    Assert.Equal("R-1001 [RES_0603]", host.Node("Components").Nodes[0].Text);
            }
            finally
            {
                // Reset even when the assertion fails, so hosts built by later tests do not pick
                // up these values.
                options.TreeDisplayPrimary = options.TreeDisplaySecondary = options.TreeDisplayDelimiter = 0;
            }
        }

        [Fact]
        public void AppearanceCallsSwitchColoursAndTheWaitPicture()
        {
            using (TreeHost host = new TreeHost())
            {
                host.Tree.ShownInCW(true);
                Assert.Equal(Color.White, host.View.BackColor);
                host.Tree.ShownInCW(false);
                // With false the background is this fixed grey, and the control's own BackColor
                // follows the view's.
                Assert.Equal(Color.FromArgb(226, 228, 236), host.View.BackColor);
                Assert.Equal(host.Tree.BackColor, host.View.BackColor);

                host.Tree.showHidePicWaitOnTreeView(true);
                Assert.True(host.Field<PictureBox>("picWait").Visible);
                host.Tree.showHidePicWaitOnTreeView(false);
                Assert.False(host.Field<PictureBox>("picWait").Visible);
                // With no search text, GetECADTreeView returns the private tvECAD instance itself.
                Assert.Same(host.Field<TreeView>("tvECAD"), host.Tree.GetECADTreeView());
            }
        }
    }
}

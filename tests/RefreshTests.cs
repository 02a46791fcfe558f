/*
 * Checks that RefreshTree and UpdateHoleNames carry model edits into the labels and images of
 * nodes that already exist, and that builder mode tags empty keepout groups so their menu opens
 * without dialogs.
 */
using cwUDTDEF;
using Xunit;

namespace cwUDTTree.Tests
{
    public class RefreshTests
    {
        [Fact]
        public void RefreshRelabelsOnlyTheNamedKind()
        {
            using (TreeHost host = new TreeHost())
            {
                clsBoard board = host.Revisions.latest.objECAD.Boards[0];
                board.Components[0].Instances[0].RefDes = "R10";
                board.Components[0].Instances[0].FilteredOut = true;
                board.Traces[0].Name = "GND2";

                // A "CO" refresh relabels the instance to R10 and changes its image after
                // FilteredOut is set. The trace keeps "GND" until the "TR" refresh below.
                host.Tree.RefreshTree("CO", true, true);

                Assert.Equal("R10", host.Node("Components", "RES_0603", "R1").Text);
                Assert.Equal(4, host.Node("Components", "RES_0603", "R10").ImageIndex);
                Assert.Equal("GND", host.Node("Traces", "GND").Text);

                host.Tree.RefreshTree("TR", false, true);
                Assert.Equal("GND2", host.Node("Traces", "GND").Text);
            }
        }

        [Fact]
        public void UpdateHoleNamesShowsCustomNames()
        {
            using (TreeHost host = new TreeHost())
            {
                host.Revisions.latest.objECAD.Boards[0].NonPlatedHoles[1].customName = "SLOT A";
                // Only the hole with a customName changes its label; the other hole keeps its
                // default text.
                host.Tree.UpdateHoleNames();
                Assert.Equal("SLOT A", host.Node("Non-Plated").Nodes[1].Text);
                Assert.Equal("Hole 1", host.Node("Non-Plated").Nodes[0].Text);
            }
        }

        [Fact]
        public void EmptyKeepoutGroupsInBuilderModeAreTaggedAndRefresh()
        {
            using (TreeHost host = new TreeHost((byte)clsSelectionManager.DisplayMode.cwBuilder))
            {
                // An empty group still gets a four-part tag, and refreshing and opening its menu
                // raise no unexpected dialog.
                Assert.Equal("1,TK,0,0", host.Node("Trace Keep-Outs (0)").Tag);
                host.Tree.RefreshTree("", false, false);
                host.Select(host.Node("Hole Keep-Outs (0)"));
                host.OpenMenu();
                Assert.Empty(host.UnexpectedDialogs);
            }
        }
    }
}

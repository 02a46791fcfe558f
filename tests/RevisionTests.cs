/*
 * Drives revision review through a tree built by TreeHost(1, true): labels and tooltips,
 * accepting, rejecting and undoing from the menu, and when a revision may be decided. host.Click
 * runs a menu item against the current selection, and host.Events records the notifications
 * raised. UnexpectedDialogs must stay empty, so each flow finishes without opening a dialog.
 * Revision 1 is decided first, while an MCAD proposal in Revision 2 holds back undo.
 */
using System.Linq;
using System.Windows.Forms;
using cwUDTDEF;
using Xunit;

namespace cwUDTTree.Tests
{
    public class RevisionTests
    {
        [Fact]
        public void ShowsEachRevisionWithItsStatusTooltipAndChanges()
        {
            using (TreeHost host = new TreeHost(1, true))
            {
                TreeNode root = host.View.Nodes[0];
                // The root counts 2 revisions even though the baseline is listed as a third child.
                Assert.Equal("Demo Board Revisions (2)", root.Text);
                Assert.Equal(new[] { "Baseline", "Revision 1 (New)", "Revision 2 (New)" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Contains("Change By:ECAD designer", host.Node("Revision 1").ToolTipText);
                Assert.Contains("Change File: demo_rev1.idx", host.Node("Revision 1").ToolTipText);
                // Changed entries carry their own image indexes, which differ from the unchanged
                // R1.
                Assert.Equal(39, host.Node("Revision 1", "Components", "RES_0603", "R3").ImageIndex);
                Assert.Equal(38, host.Node("Revision 1", "Components", "CAP_0402", "C1").ImageIndex);
                Assert.Equal(52, host.Node("Revision 1", "Plated", "Hole 1").ImageIndex);
                Assert.Equal(1, host.Node("Revision 1", "Components", "RES_0603", "R1").ImageIndex);
                Assert.Empty(host.UnexpectedDialogs);
            }
        }

        [Fact]
        public void AcceptRejectAndUndoFromTheMenu()
        {
            using (TreeHost host = new TreeHost(1, true))
            {
                clsBoard board = host.Revisions.Revisions[1].objECAD.Boards[0];

                host.Select(host.Node("Revision 1", "Components", "RES_0603", "R3"));
                Assert.True(host.OpenMenu());
                Assert.True(host.Menu("mnuAcceptChange").Available && host.Menu("mnuAcceptChange").Enabled);
                // During review the build item is hidden, not just disabled.
                Assert.False(host.Menu("mnuBuildinCAD").Available);
                // A right-click on empty space clears the selection: the menu then decides nothing.
                host.View.SelectedNode = null;
                // Both clicks run with no selection and must leave the instance undecided.
                host.Click("mnuAcceptChange");
                host.Click("mnuRejectChange");
                Assert.Equal(clsInstance.RevisionStatus.UNKNOWN, board.Components[0].Instances[2].Status);
                host.Select(host.Node("Revision 1", "Components", "RES_0603", "R3"));
                host.OpenMenu();
                host.Click("mnuAcceptChange");
                Assert.Equal(clsInstance.RevisionStatus.ACCEPTED, board.Components[0].Instances[2].Status);
                Assert.Equal(55, host.Node("Revision 1", "Components", "RES_0603", "R3").ImageIndex);
                // Only the last two events are compared, because earlier steps add their own.
                Assert.Equal(new[] { "DataMajorChange", "ChangeAccepted 3" }, host.Events.Skip(host.Events.Length - 2));

                host.Select(host.Node("Revision 1", "Components", "CAP_0402"));
                host.OpenMenu();
                host.Click("mnuRejectChange");
                Assert.Equal(clsInstance.RevisionStatus.REJECTED, board.Components[1].Instances[0].Status);
                Assert.Equal(56, host.Node("Revision 1", "Components", "CAP_0402").ImageIndex);
                Assert.Equal("ChangeRejected 3", host.Events.Last());

                host.Select(host.Node("Revision 1"));
                host.OpenMenu();
                // Undo stays off here even though two changes are already decided.
                Assert.False(host.Menu("mnuUndoChange").Enabled);
                // Accepting at revision level decides only what is still open. The earlier
                // rejection of CAP_0402 survives, and the label becomes "(Response)".
                host.Click("mnuAcceptChange");
                Assert.Equal(clsInstance.RevisionStatus.ACCEPTED, board.PlatedHoles[0].Instances[0].Status);
                Assert.Equal(clsInstance.RevisionStatus.ACCEPTED, board.CompKeepOuts[1].Instances[0].Status);
                Assert.Equal(clsInstance.RevisionStatus.REJECTED, board.Components[1].Instances[0].Status);
                Assert.Equal("Revision 1 (Response)", host.Node("Revision 1").Text);

                // Undo waits until no MCAD proposal is open: here the host records the answer to it.
                host.OpenMenu();
                Assert.False(host.Menu("mnuUndoChange").Enabled);
                host.Revisions.Revisions[2].objECAD.Boards[0].Components[2].Instances[0].Status = clsInstance.RevisionStatus.ACCEPTED;
                host.OpenMenu();
                Assert.True(host.Menu("mnuUndoChange").Enabled);
                // Undo with no selection changes nothing.
                host.View.SelectedNode = null;
                host.Click("mnuUndoChange");
                Assert.Equal(clsInstance.RevisionStatus.ACCEPTED, board.Components[0].Instances[2].Status);
                host.Select(host.Node("Revision 1"));
                host.OpenMenu();
                // Undo on the revision node reverts every decision in it, including the ones made
                // per node, and the label returns to "(New)".
                host.Click("mnuUndoChange");
                Assert.Equal(clsInstance.RevisionStatus.UNKNOWN, board.Components[0].Instances[2].Status);
                Assert.Equal(clsInstance.RevisionStatus.UNKNOWN, board.PlatedHoles[0].Instances[0].Status);
                Assert.Equal("Revision 1 (New)", host.Node("Revision 1").Text);
                Assert.Equal(new[] { "DataMajorChange", "ChangeUndone 3" }, host.Events.Skip(host.Events.Length - 2));

                // A category node rejects only the changes of its kind.
                host.Select(host.Node("Revision 1", "Plated"));
                host.OpenMenu();
                host.Click("mnuRejectChange");
                Assert.Equal(clsInstance.RevisionStatus.REJECTED, board.PlatedHoles[0].Instances[0].Status);
                // The keepout is a different kind from Plated, so it stays UNKNOWN.
                Assert.Equal(clsInstance.RevisionStatus.UNKNOWN, board.CompKeepOuts[1].Instances[0].Status);
                Assert.Empty(host.UnexpectedDialogs);
            }
        }

        [Fact]
        public void LaterAndMCADRevisionsCannotBeDecidedBeforeTheirTurn()
        {
            using (TreeHost host = new TreeHost(1, true))
            {
                // A change in Revision 2 cannot be accepted while Revision 1 is still open.
                host.Select(host.Node("Revision 2", "Components", "USB_CONN", "J1"));
                host.OpenMenu();
                Assert.False(host.Menu("mnuAcceptChange").Enabled);

                // Revision 1 is decided directly in the model. Even after that, this Revision 2
                // node keeps both accept and reject off.
                host.Revisions.AcceptRejectRevision(1, true, true, false, true, false);
                host.OpenMenu();
                Assert.False(host.Menu("mnuAcceptChange").Enabled);
                Assert.False(host.Menu("mnuRejectChange").Enabled);
            }
        }
    }
}

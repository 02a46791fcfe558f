/*
 * Checks that commands reach the host as events. host.Events is a string list with the newest
 * entry last, and Skip(Length - n) compares only the last n entries. Commands come either from the
 * tree's own context menu or, through the static clsSelectionManager, from another view.
 */
using System.Linq;
using System.Windows.Forms;
using cwUDTDEF;
using Xunit;

namespace cwUDTTree.Tests
{
    public class CommandTests
    {
        [Fact]
        public void MenuCommandsRaiseTheHostsEvents()
        {
            using (TreeHost host = new TreeHost())
            {
                host.Tree.ShownInCW(true);
                host.Select(host.Node("Components", "CAP_0402"));
                // The menu is opened again before each click, and each command is expected to add
                // one event, in click order.
                foreach (string item in new[] { "mnuProperties", "mnuZoomSelection", "mnuZoomFit", "mnuBuildinCAD", "mnuAssociate", "mnuDisassociate" })
                {
                    host.OpenMenu();
                    host.Click(item);
                }
                Assert.Equal(new[] { "Properties", "ZoomSelected", "ZoomExtents", "BuildinCAD", "Associate 2", "Disassociate 2" }, host.Events.Skip(host.Events.Length - 6));
            }
        }

        [Fact]
        public void RevisionCommandsRaiseTheirEvents()
        {
            using (TreeHost host = new TreeHost(1, true))
            {
                host.Select(host.Node("Revision 1"));
                host.OpenMenu();
                host.Click("mnuShowReport");
                host.OpenMenu();
                host.Click("mnuAnimate");
                // The report command is expected first, then the animate command with the selected
                // revision's tag fields.
                Assert.Equal(new[] { "ShowReport 3", "Animate 1 RV 0 0" }, host.Events.Skip(host.Events.Length - 2));
            }
        }

        [Fact]
        public void CommandsClickedInAnotherViewOfTheSameDocumentRun()
        {
            using (TreeHost host = new TreeHost())
            using (TreeHost otherDocument = new TreeHost())
            {
                // preview stands for another view inside host's document. It is the sender of the
                // static events, so both trees hear them, and the last assert expects only host to
                // act.
                UserControl preview = new UserControl();
                host.Window.Document.Controls.Add(preview);
                host.Select(host.Node("Vias", "Via 1"));

                clsSelectionManager.OnSelectionContextClicked(preview, clsSelectionManager.EventType.VIEWPROPERTIES);
                clsSelectionManager.OnSelectionContextClicked(preview, clsSelectionManager.EventType.REMOVEFROMSELECTION);
                Assert.Equal(new[] { "Properties", "DataChange VA" }, host.Events.Skip(host.Events.Length - 2));
                // REMOVEFROMSELECTION filters the selected via out, and PARENTTOSELECTION filters
                // it back in.
                Assert.True(host.Revisions.latest.objECAD.Boards[0].Vias[0].IsFilteredOut());
                clsSelectionManager.OnSelectionContextClicked(preview, clsSelectionManager.EventType.PARENTTOSELECTION);
                Assert.False(host.Revisions.latest.objECAD.Boards[0].Vias[0].IsFilteredOut());
                Assert.DoesNotContain("Properties", otherDocument.Events);
            }
        }
    }
}

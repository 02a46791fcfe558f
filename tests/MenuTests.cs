/*
 * Checks that the tree's context menu enables, hides and relabels its items to fit the selection,
 * the display mode passed to TreeHost, the application type in clsOptions.Instance, and how many
 * nodes of a multi-selection are filtered. Each test builds a TreeHost in a using block, selects
 * through host.Select, then calls host.OpenMenu before reading items through host.Menu. Menu state
 * is read only after OpenMenu, so every change to the model or the selection is followed by
 * another OpenMenu.
 */
using System.Windows.Forms;
using cwOPTDEF;
using cwUDTDEF;
using Xunit;

namespace cwUDTTree.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MenuFitsTheNodeKind()
        {
            using (TreeHost host = new TreeHost())
            {
                host.View.SelectedNode = null;
                // With no node selected, OpenMenu returns false.
                Assert.False(host.OpenMenu());

                // A node two levels under Components turns on build, associate, disassociate and
                // reference-designator edits but not zoom. Accept and report are not Available at
                // all, which is stricter than being disabled.
                host.Select(host.Node("Components", "RES_0603"));
                Assert.True(host.OpenMenu());
                Assert.True(host.Menu("mnuBuildinCAD").Enabled);
                Assert.True(host.Menu("mnuAssociate").Enabled);
                Assert.True(host.Menu("mnuDisassociate").Enabled);
                Assert.True(host.Menu("mnuEditRefDesignator").Enabled);
                Assert.False(host.Menu("mnuZoomSelection").Enabled);
                Assert.False(host.Menu("mnuAcceptChange").Available);
                Assert.False(host.Menu("mnuShowReport").Available);

                // The Traces category node turns the component-only items off, and the filter item
                // keeps its "Filter Out" label.
                host.Select(host.Node("Traces"));
                host.OpenMenu();
                Assert.False(host.Menu("mnuBuildinCAD").Enabled);
                Assert.False(host.Menu("mnuAssociate").Enabled);
                Assert.False(host.Menu("mnuEditRefDesignator").Enabled);
                Assert.Equal("Filter Out", host.Menu("mnuFilterOut").Text);

                // The root node, the first of View.Nodes, offers Properties but neither filtering
                // nor zoom.
                host.Select(host.View.Nodes[0]);
                host.OpenMenu();
                Assert.False(host.Menu("mnuFilterOut").Enabled);
                Assert.False(host.Menu("mnuZoomSelection").Enabled);
                Assert.True(host.Menu("mnuProperties").Enabled);
            }
        }

        [Fact]
        public void ViewerModeHidesFilteringAndRelabelsBuild()
        {
            // The display mode goes in as a byte cast of the DisplayMode value.
            using (TreeHost host = new TreeHost((byte)clsSelectionManager.DisplayMode.cwViewer))
            {
                host.Select(host.Node("Traces", "GND"));
                host.OpenMenu();
                Assert.False(host.Menu("mnuFilterOut").Available);
                Assert.False(host.Menu("mnuFilterIn").Available);
                Assert.False(host.Menu("mnuAssociate").Available);
                Assert.Equal("Show Model", host.Menu("mnuBuildinCAD").Text);
            }
        }

        [Fact]
        public void ExchangeApplicationHasNoBuildModel()
        {
            // AppType lives on a shared singleton, so the finally block resets it to the enum's
            // default value; otherwise later tests in the same process would still see the
            // exchange type.
            clsOptions.Instance.AppType = clsOptions.eAppType.cwXChange;
            try
            {
                using (TreeHost host = new TreeHost())
                {
                    host.Select(host.Node("Components", "RES_0603"));
                    host.OpenMenu();
                    Assert.False(host.Menu("mnuBuildinCAD").Available);
                }
            }
            finally
            {
                clsOptions.Instance.AppType = default(clsOptions.eAppType);
            }
        }

        [Fact]
        public void MultiSelectionOffersFilteringByHowManyAreFiltered()
        {
            using (TreeHost host = new TreeHost())
            {
                // ShownInCW(true) is needed for the Control key to add to the selection rather
                // than replace it, as SelectionTests shows. With one of the two selected pads
                // filtered, both Filter Out and Filter In are enabled.
                host.Revisions.latest.objECAD.Boards[0].Pads[1].FilterOut();
                host.Tree.ShownInCW(true);
                host.Select(host.Node("Pads", "Pad 1"));
                host.Select(host.Node("Pads", "Pad 2"), Keys.Control);
                host.OpenMenu();
                Assert.True(host.Menu("mnuFilterOut").Enabled);
                Assert.True(host.Menu("mnuFilterIn").Enabled);
                Assert.False(host.Menu("mnuAssociate").Enabled);
                Assert.False(host.Menu("mnuBuildinCAD").Enabled);

                // With the pads at model index 0 and 1 both filtered, the reopened menu turns
                // Filter Out off and keeps Filter In on.
                host.Revisions.latest.objECAD.Boards[0].Pads[0].FilterOut();
                host.OpenMenu();
                Assert.False(host.Menu("mnuFilterOut").Enabled);
                Assert.True(host.Menu("mnuFilterIn").Enabled);
            }
        }

        [Fact]
        public void ComponentsSelectedTogetherCanBeBuiltAndDisassociated()
        {
            using (TreeHost host = new TreeHost())
            {
                // Component index 1 is set to BUILDASSOCIATED before the selection is made. With
                // it selected alongside another component, both build and disassociate stay
                // enabled.
                host.Revisions.latest.objECAD.Boards[0].Components[1].Buildstatus = clsBaseComponent.enmBuildStatus.BUILDASSOCIATED;
                host.Tree.ShownInCW(true);
                host.Select(host.Node("Components", "RES_0603"));
                host.Select(host.Node("Components", "CAP_0402"), Keys.Control);
                host.OpenMenu();
                Assert.True(host.Menu("mnuBuildinCAD").Enabled);
                Assert.True(host.Menu("mnuDisassociate").Enabled);
            }
        }
    }
}

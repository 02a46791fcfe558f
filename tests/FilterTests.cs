/*
 * Tests the filter menu items. mnuFilterOut and mnuFilterIn are enabled according to the item's
 * state. Clicking one sets what IsFilteredOut reports, changes the node's ImageIndex and adds a
 * "DataChange" event carrying the node's type code. A group filters each of its items, layers are
 * hidden through their visible flag under different menu texts, and only cut-out extrusions can be
 * filtered.
 */
using System.Linq;
using cwUDTDEF;
using Xunit;

namespace cwUDTTree.Tests
{
    public class FilterTests
    {
        [Fact]
        public void FilterOutAndInOneItemFromTheMenu()
        {
            using (TreeHost host = new TreeHost())
            {
                clsBaseComponent trace = host.Revisions.latest.objECAD.Boards[0].Traces[0];
                host.Select(host.Node("Traces", "GND"));
                host.OpenMenu();
                // While the item is shown, only Filter Out is enabled; after it is filtered, the
                // two swap.
                Assert.True(host.Menu("mnuFilterOut").Enabled);
                Assert.False(host.Menu("mnuFilterIn").Enabled);
                host.Click("mnuFilterOut");
                Assert.True(trace.IsFilteredOut());
                // The node's image is expected to change from 22 to 30 and back when the item is
                // filtered in again.
                Assert.Equal(30, host.Node("Traces", "GND").ImageIndex);
                Assert.Equal("DataChange TR", host.Events.Last());

                host.OpenMenu();
                Assert.False(host.Menu("mnuFilterOut").Enabled);
                Assert.True(host.Menu("mnuFilterIn").Enabled);
                host.Click("mnuFilterIn");
                Assert.False(trace.IsFilteredOut());
                Assert.Equal(22, host.Node("Traces", "GND").ImageIndex);
            }
        }

        [Fact]
        public void FilteringAGroupFiltersEveryItemInIt()
        {
            using (TreeHost host = new TreeHost())
            {
                clsBoard board = host.Revisions.latest.objECAD.Boards[0];
                host.Select(host.Node("Components"));
                host.OpenMenu();
                host.Click("mnuFilterOut");
                // Filtering the group must mark every instance of every component.
                Assert.True(board.Components.All(c => c.Instances.All(i => i.IsFilteredOut())));
                // The group node and its instance nodes each get their own expected image.
                Assert.Equal(27, host.Node("Components").ImageIndex);
                Assert.Equal(4, host.Node("Components", "RES_0603", "R2").ImageIndex);
                Assert.Equal(80, host.Node("Components", "USB_CONN", "J1").ImageIndex);
                Assert.Equal("DataChange CO", host.Events.Last());

                host.Select(host.Node("Other Outlines"));
                host.OpenMenu();
                host.Click("mnuFilterOut");
                // A group with one item filters that item, and both nodes change image.
                Assert.True(board.OtherOutlines[0].IsFilteredOut());
                Assert.Equal(28, host.Node("Other Outlines").ImageIndex);
                Assert.Equal(20, host.Node("Other Outlines", "Fixture").ImageIndex);
            }
        }

        [Fact]
        public void KeepoutsAndKeepInsFilterTheirOwnCollection()
        {
            using (TreeHost host = new TreeHost())
            {
                clsBoard board = host.Revisions.latest.objECAD.Boards[0];
                host.Select(host.Node("Component Keep-Outs", "Keep-Out B"));
                host.OpenMenu();
                host.Click("mnuFilterOut");
                // Only the selected keep-out, index 1, is filtered; its sibling stays shown.
                Assert.True(board.CompKeepOuts[1].IsFilteredOut());
                Assert.False(board.CompKeepOuts[0].IsFilteredOut());
                Assert.Equal(20, host.Node("Component Keep-Outs", "Keep-Out B").ImageIndex);
                Assert.Equal("DataChange CK", host.Events.Last());

                host.Select(host.Node("Component Keep-Ins", "Placement"));
                host.OpenMenu();
                host.Click("mnuFilterOut");
                Assert.True(board.CompKeepIns[0].IsFilteredOut());
                // Once its only keep-in is filtered, the keep-in group's image is expected to
                // change as well.
                Assert.Equal(28, host.Node("Component Keep-Ins").ImageIndex);
            }
        }

        [Fact]
        public void LayersAreHiddenAndShown()
        {
            using (TreeHost host = new TreeHost())
            {
                clsECAD ecad = host.Revisions.latest.objECAD;
                host.Select(host.Node("Board Layers", "Top Paste"));
                host.OpenMenu();
                // On a layer, the menu reads "Hide Layer". Top Paste is Layers[2], and hiding it
                // clears its visible flag.
                Assert.Equal("Hide Layer", host.Menu("mnuFilterOut").Text);
                Assert.Equal(84, host.Node("Board Layers", "Top Paste").ImageIndex);
                host.Click("mnuFilterOut");
                Assert.False(ecad.Layers[2].visible);
                Assert.Equal(82, host.Node("Board Layers", "Top Paste").ImageIndex);
                Assert.Equal("DataChange LY", host.Events.Last());

                host.Select(host.Node("Board Layers"));
                host.OpenMenu();
                Assert.Equal("Hide All Layers", host.Menu("mnuFilterOut").Text);
                host.Click("mnuFilterOut");
                // Hiding from the group node clears every layer. Show All then makes all three
                // visible again, which means this board has three layers.
                Assert.Equal(0, ecad.nVisibleLayers());
                Assert.Equal(83, host.Node("Board Layers").ImageIndex);
                host.OpenMenu();
                Assert.Equal("Show All Layers", host.Menu("mnuFilterIn").Text);
                host.Click("mnuFilterIn");
                Assert.Equal(3, ecad.nVisibleLayers());
            }
        }

        [Fact]
        public void OnlyCutOutExtrusionsFilter()
        {
            using (TreeHost host = new TreeHost())
            {
                clsExtrusion[] extrusions = host.Revisions.latest.objECAD.Boards[0].Shape.Extrusions;
                host.Select(host.Node("Board Shape", "Extruded"));
                host.OpenMenu();
                // On an extruded item both filter commands are disabled.
                Assert.False(host.Menu("mnuFilterOut").Enabled);
                Assert.False(host.Menu("mnuFilterIn").Enabled);

                host.Select(host.Node("Board Shape", "Cut-Out"));
                host.OpenMenu();
                host.Click("mnuFilterOut");
                // The cut-out is Extrusions[1], and filtering it raises the board-shape event.
                Assert.True(extrusions[1].IsFilteredOut());
                Assert.Equal(20, host.Node("Board Shape", "Cut-Out").ImageIndex);
                Assert.Equal("DataChange BO", host.Events.Last());
            }
        }
    }
}

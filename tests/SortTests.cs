/*
 * Tests that the menu sort items, the saved TreeSortOrder option and a direct SortAscending call
 * reorder tree labels. Expected orders come from the node's own labels under a culture-aware,
 * case-insensitive comparer, so each assertion checks only order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using cwOPTDEF;
using Xunit;

namespace cwUDTTree.Tests
{
    public class SortTests
    {
        private static string[] Texts(TreeNode node) => node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

        private static string[] Sorted(TreeNode node, bool descending)
        {
            string[] texts = Texts(node);
            Array.Sort(texts, StringComparer.CurrentCultureIgnoreCase);
            return descending ? texts.Reverse().ToArray() : texts;
        }

        [Fact]
        public void SortMenuOrdersTheTreeBothWays()
        {
            using (TreeHost host = new TreeHost())
            {
                host.Select(host.View.Nodes[0]);
                host.OpenMenu();
                host.Click("mnuSortAsc");
                Assert.Equal(Sorted(host.View.Nodes[0], false), Texts(host.View.Nodes[0]));
                // The groups under Components are sorted as well, not only the root's children.
                Assert.Equal(new[] { "CAP_0402", "RES_0603", "USB_CONN" }, Texts(host.Node("Components")));

                host.OpenMenu();
                host.Click("mnuSortDsc");
                Assert.Equal(Sorted(host.View.Nodes[0], true), Texts(host.View.Nodes[0]));
                Assert.Equal("Vias (2)", host.View.Nodes[0].Nodes[0].Text);
            }
        }

        [Fact]
        public void SavedSortOrderIsAppliedByShowData()
        {
            // ShowData reads the saved order while the host builds the tree, so it is set before
            // construction and reset to OFF in finally.
            clsOptions.Instance.TreeSortOrder = (int)clsOptions.SortOrder.DESCENDING;
            try
            {
                using (TreeHost host = new TreeHost())
                    Assert.Equal(Sorted(host.View.Nodes[0], true), Texts(host.View.Nodes[0]));
            }
            finally
            {
                clsOptions.Instance.TreeSortOrder = (int)clsOptions.SortOrder.OFF;
            }
        }

        [Fact]
        public void SortActsOnTheFilteredTreeWhileSearching()
        {
            using (TreeHost host = new TreeHost())
            {
                // Search text makes GetECADTreeView return a separate filtered tree, so the sort
                // and the checks below act on that tree.
                host.Field<TextBox>("txtSearch").Text = "o";
                host.Tree.SortAscending();
                TreeNode filteredRoot = host.View.Nodes[0];
                Assert.NotSame(host.Field<TreeView>("tvECAD"), host.View);
                Assert.Equal(Sorted(filteredRoot, false), Texts(filteredRoot));
                // The full tree in tvECAD keeps its built order, with Board Shape still first,
                // because only the filtered tree was sorted.
                Assert.Equal("Board Shape", host.Field<TreeView>("tvECAD").Nodes[0].Nodes[0].Text);
            }
        }
    }
}

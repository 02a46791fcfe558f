/*
 * Orders tree nodes by their label text, optionally ignoring case and optionally reversed, for use
 * as a TreeView's node sorter.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace cwUDTTree
{
    /// <summary>
    /// Compares two TreeNodes by their Text, for TreeView.TreeViewNodeSorter.
    /// </summary>
    public class NodeSorter : IComparer
    {
        private bool bDescending;
        private bool bCaseSensitive;

        public NodeSorter(bool descending, bool caseSensitive)
        {
            bDescending = descending;
            bCaseSensitive = caseSensitive;
        }

        public int Compare(object x, object y)
        {
            TreeNode nodeX = (TreeNode)x;
            TreeNode nodeY = (TreeNode)y;

            int result = string.Compare(nodeX.Text, nodeY.Text, !bCaseSensitive);
            // Negating the result swaps the order, so a negative ascending result becomes positive
            // here.
            return bDescending ? -result : result;
        }
    }
}

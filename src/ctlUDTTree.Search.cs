/*
 * Builds and drives a filtered copy of the full tree. CreateFilteredTreeView copies the nodes
 * whose text contains the search string, with copies of their ancestors, into tvECADFiltered. The
 * BeforeSelect and AfterSelect handlers share m_firstNode, m_selectedNodes and the doubleSelect
 * flag to give that view Ctrl, Shift and plain-click multi-selection: BeforeSelect clears
 * doubleSelect, and AfterSelect acts only while it is clear. Clearing the search first finds the
 * filtered selection in tvECAD by Tag, then empties and hides the filtered tree. The other
 * handlers serve the search box's shortcuts and edit menu, and right-click selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using cwUDTDEF;


namespace cwUDTTree
{
    public partial class ctlUDTTree : UserControl

    {


        #region "Filtered Tree"

        /// <summary>
        /// Copies into tvECADFiltered a pruned tree of rootNode. A node is kept when its text
        /// contains searchString, ignoring case, and each of its ancestors up to rootNode is copied
        /// with it. Text is tested only on the four levels below rootNode, and every copy gets
        /// backcolour and ForeColor. An empty searchString matches every text, so every path down
        /// to the fourth level is copied. A null searchString throws on ToUpper and ends in the
        /// message box.
        /// </summary>
        private void CreateFilteredTreeView(TreeNode rootNode, string searchString, ref TreeView tvECADFiltered)
        {
            try
            {

                // Each flag is reset when the loops enter a new n, node or nodeGC that has
                // children. A set flag means the copy of that node is already attached in the
                // filtered tree, so later matches below it reuse that copy instead of adding a
                // duplicate.
                bool parentNodeAdded = false;
                bool childNodeAdded = false;
                bool grandChildNodeAdded = false;

                TreeNode parentNode = new TreeNode();
                TreeNode childNode = new TreeNode();
                TreeNode grandChildNode = new TreeNode();
                TreeNode greatGrandChildNode = new TreeNode();

                // TreeNode.Clone copies the whole subtree and the Tag, so the children are cleared
                // at once and only matching branches are added back below.
                TreeNode newNode = (TreeNode)rootNode.Clone();
                newNode.Nodes.Clear();

                if (newNode != null)
                {
                    tvECADFiltered.Nodes.Add(newNode);
                    // Scrolls the filtered view so the root copy is the first visible node.
                    tvECADFiltered.TopNode = newNode;
                }

                // Example: for root > A > B > C, where C's children D and E both match, A, B and C
                // are copied once, and D and E are both attached under that one copy of C.
                foreach (TreeNode n in rootNode.Nodes)
                {
                    if (n.Nodes.Count > 0)
                    {
                        // default to false
                        parentNodeAdded = false;

                        foreach (TreeNode node in n.Nodes)
                        {
                            if (node.Nodes.Count > 0)
                            {
                                // default to false
                                childNodeAdded = false;

                                foreach (TreeNode nodeGC in node.Nodes)
                                {
                                    if (nodeGC.Nodes.Count > 0)
                                    {
                                        // default to false
                                        grandChildNodeAdded = false;

                                        foreach (TreeNode nodeGGC in nodeGC.Nodes)
                                        {
                                            // The tests run from deepest to shallowest, and the
                                            // first level whose text matches decides how many
                                            // ancestor copies are made. The shallower tests repeat
                                            // for each nodeGGC, but the flags stop them from
                                            // adding a second copy.
                                            if (nodeGGC.Text.ToUpper().Contains(searchString.ToUpper()))
                                            {
                                                if (!parentNodeAdded)
                                                {
                                                    parentNode = (TreeNode)n.Clone();
                                                    parentNode.BackColor = backcolour;
                                                    parentNode.ForeColor = ForeColor;
                                                    parentNode.Nodes.Clear();
                                                    newNode.Nodes.Add(parentNode);
                                                    parentNodeAdded = true;
                                                }
                                                if (!childNodeAdded)
                                                {
                                                    childNode = (TreeNode)node.Clone();
                                                    childNode.BackColor = backcolour;
                                                    childNode.ForeColor = ForeColor;
                                                    childNode.Nodes.Clear();
                                                    parentNode.Nodes.Add(childNode);
                                                    childNodeAdded = true;
                                                }

                                                if (!grandChildNodeAdded)
                                                {
                                                    grandChildNode = (TreeNode)nodeGC.Clone();
                                                    grandChildNode.BackColor = backcolour;
                                                    grandChildNode.ForeColor = ForeColor;
                                                    grandChildNode.Nodes.Clear();
                                                    childNode.Nodes.Add(grandChildNode);
                                                    grandChildNodeAdded = true;
                                                }

                                                // Unlike the ancestor copies, a matching
                                                // fourth-level node keeps its cloned subtree.
                                                // Anything deeper than the fourth level appears only
                                                // this way and is never tested against searchString
                                                // itself.
                                                greatGrandChildNode = (TreeNode)nodeGGC.Clone();
                                                greatGrandChildNode.BackColor = backcolour;
                                                greatGrandChildNode.ForeColor = ForeColor;
                                                grandChildNode.Nodes.Add(greatGrandChildNode);
                                            }
                                            else if (nodeGC.Text.ToUpper().Contains(searchString.ToUpper()))
                                            {
                                                // Here nodeGC matches but this child does not.
                                                // nodeGC's copy is attached with its children
                                                // cleared, so it shows only those children that
                                                // match on their own.
                                                if (!parentNodeAdded)
                                                {
                                                    parentNode = (TreeNode)n.Clone();
                                                    parentNode.BackColor = backcolour;
                                                    parentNode.ForeColor = ForeColor;
                                                    parentNode.Nodes.Clear();
                                                    newNode.Nodes.Add(parentNode);
                                                    parentNodeAdded = true;
                                                }
                                                if (!childNodeAdded)
                                                {
                                                    childNode = (TreeNode)node.Clone();
                                                    childNode.BackColor = backcolour;
                                                    childNode.ForeColor = ForeColor;
                                                    childNode.Nodes.Clear();
                                                    parentNode.Nodes.Add(childNode);
                                                    childNodeAdded = true;
                                                }

                                                if (!grandChildNodeAdded)
                                                {
                                                    grandChildNode = (TreeNode)nodeGC.Clone();
                                                    grandChildNode.BackColor = backcolour;
                                                    grandChildNode.ForeColor = ForeColor;
                                                    grandChildNode.Nodes.Clear();
                                                    childNode.Nodes.Add(grandChildNode);
                                                    grandChildNodeAdded = true;
                                                }
                                            }
                                            else if (node.Text.ToUpper().Contains(searchString.ToUpper()))
                                            {
                                                if (!parentNodeAdded)
                                                {
                                                    parentNode = (TreeNode)n.Clone();
                                                    parentNode.BackColor = backcolour;
                                                    parentNode.ForeColor = ForeColor;
                                                    parentNode.Nodes.Clear();
                                                    newNode.Nodes.Add(parentNode);
                                                    parentNodeAdded = true;
                                                }
                                                if (!childNodeAdded)
                                                {
                                                    childNode = (TreeNode)node.Clone();
                                                    childNode.BackColor = backcolour;
                                                    childNode.ForeColor = ForeColor;
                                                    childNode.Nodes.Clear();
                                                    parentNode.Nodes.Add(childNode);
                                                    childNodeAdded = true;
                                                }
                                            }
                                            else if (n.Text.ToUpper().Contains(searchString.ToUpper()) & !parentNodeAdded)
                                            {
                                                // Only n matches on this path, so n's copy is added
                                                // with no children. A later match deeper under n
                                                // reuses this copy through parentNodeAdded.
                                                parentNode = (TreeNode)n.Clone();
                                                parentNode.BackColor = backcolour;
                                                parentNode.ForeColor = ForeColor;
                                                parentNode.Nodes.Clear();
                                                newNode.Nodes.Add(parentNode);
                                                parentNodeAdded = true;

                                            }
                                        }

                                    }
                                    else
                                    {
                                        // nodeGC is a leaf on the third level, so a matching one
                                        // is copied without a grandChildNodeAdded check. Each
                                        // matching leaf gets its own copy under the shared copy of
                                        // node.
                                        if (nodeGC.Text.ToUpper().Contains(searchString.ToUpper()))
                                        {
                                            if (!parentNodeAdded)
                                            {
                                                parentNode = (TreeNode)n.Clone();
                                                parentNode.BackColor = backcolour;
                                                parentNode.ForeColor = ForeColor;
                                                parentNode.Nodes.Clear();
                                                newNode.Nodes.Add(parentNode);
                                                parentNodeAdded = true;
                                            }
                                            if (!childNodeAdded)
                                            {
                                                childNode = (TreeNode)node.Clone();
                                                childNode.BackColor = backcolour;
                                                childNode.ForeColor = ForeColor;
                                                childNode.Nodes.Clear();
                                                parentNode.Nodes.Add(childNode);
                                                childNodeAdded = true;
                                            }

                                            grandChildNode = (TreeNode)nodeGC.Clone();
                                            grandChildNode.BackColor = backcolour;
                                            grandChildNode.ForeColor = ForeColor;
                                            childNode.Nodes.Add(grandChildNode);
                                        }
                                        else if (node.Text.ToUpper().Contains(searchString.ToUpper()))
                                        {
                                            if (!parentNodeAdded)
                                            {
                                                parentNode = (TreeNode)n.Clone();
                                                parentNode.BackColor = backcolour;
                                                parentNode.ForeColor = ForeColor;
                                                parentNode.Nodes.Clear();
                                                newNode.Nodes.Add(parentNode);
                                                parentNodeAdded = true;
                                            }
                                            if (!childNodeAdded)
                                            {
                                                childNode = (TreeNode)node.Clone();
                                                childNode.BackColor = backcolour;
                                                childNode.ForeColor = ForeColor;
                                                childNode.Nodes.Clear();
                                                parentNode.Nodes.Add(childNode);
                                                childNodeAdded = true;
                                            }
                                        }
                                        else if (n.Text.ToUpper().Contains(searchString.ToUpper()) & !parentNodeAdded)
                                        {
                                            parentNode = (TreeNode)n.Clone();
                                            parentNode.BackColor = backcolour;
                                            parentNode.ForeColor = ForeColor;
                                            parentNode.Nodes.Clear();
                                            newNode.Nodes.Add(parentNode);
                                            parentNodeAdded = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // node has no children, so a match adds node's copy straight under
                                // n's copy. childNodeAdded is left alone because nothing deeper
                                // will attach to this copy.
                                if (node.Text.ToUpper().Contains(searchString.ToUpper()))
                                {
                                    if (!parentNodeAdded)
                                    {
                                        parentNode = (TreeNode)n.Clone();
                                        parentNode.BackColor = backcolour;
                                        parentNode.ForeColor = ForeColor;
                                        parentNode.Nodes.Clear();
                                        newNode.Nodes.Add(parentNode);
                                        parentNodeAdded = true;
                                    }

                                    childNode = (TreeNode)node.Clone();
                                    childNode.BackColor = backcolour;
                                    childNode.ForeColor = ForeColor;
                                    parentNode.Nodes.Add(childNode);
                                }
                                else if (n.Text.ToUpper().Contains(searchString.ToUpper()) & !parentNodeAdded)
                                {
                                    parentNode = (TreeNode)n.Clone();
                                    parentNode.BackColor = backcolour;
                                    parentNode.ForeColor = ForeColor;
                                    parentNode.Nodes.Clear();
                                    newNode.Nodes.Add(parentNode);
                                    parentNodeAdded = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A top-level node with no children is cloned like the others, so its Tag
                        // comes along and the entity can be selected again in the full tree.
                        if (n.Text.ToUpper().Contains(searchString.ToUpper()))
                        {
                            // No Nodes.Clear is needed, since n has no children to carry along.
                            parentNode = (TreeNode)n.Clone();
                            parentNode.BackColor = backcolour;
                            parentNode.ForeColor = ForeColor;
                            newNode.Nodes.Add(parentNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null rootNode or searchString, is shown in
                // full. The filtered tree keeps whatever was added before the throw.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Runs before tvECADFiltered changes its selection. ModifierKeys is compared for equality,
        /// so Ctrl+Shift counts as neither Ctrl nor Shift.
        /// </summary>
        private void tvECADFiltered_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            bool bCtrl = (ModifierKeys == Keys.Control);
            bool bShift = (ModifierKeys == Keys.Shift);

            // if this node was selected before, deselect it and remove it from the collection

            if (this.lShowninCW)
            {
                if (bCtrl && m_selectedNodes.Contains(e.Node))
                {
                    // Cancelling stops the native selection, so AfterSelect does not run for this
                    // click. removePaintFromNodes runs before the Remove, while e.Node is still in
                    // m_selectedNodes, and the early return leaves m_firstNode and doubleSelect
                    // unchanged.
                    e.Cancel = true;
                    removePaintFromNodes();
                    m_selectedNodes.Remove(e.Node);
                    paintSelectedNodes(true);
                    return;
                }
            }



            // m_firstNode is the anchor for Shift ranges. A plain or Ctrl click moves it, while a
            // Shift click keeps the earlier anchor so AfterSelect can span from it to e.Node.
            m_lastNode = e.Node;

            if (!bShift)
            {
                m_firstNode = e.Node;
            }


            // Cleared here and set again at the end of AfterSelect, so AfterSelect handles the
            // change only once after each BeforeSelect that was not cancelled.
            this.doubleSelect = false;
        }

        /// <summary>
        /// Updates m_selectedNodes for the new selection and repaints. Ctrl toggles one node, Shift
        /// adds a range from m_firstNode to e.Node, and a plain click replaces the whole selection
        /// with e.Node.
        /// </summary>
        private void tvECADFiltered_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // only perform the deselection step if we did not use
            // a double click to get here

            if (!doubleSelect)
            {
                // perform special handling for shift, ctrl, and shift-ctrl buttons
                bool bCtrl;
                bool bShift;
                // Modifier keys count only while lShowninCW is set. Otherwise every click is
                // handled as a plain click.
                if (this.lShowninCW)
                {
                    bCtrl = (ModifierKeys == Keys.Control);
                    bShift = (ModifierKeys == Keys.Shift);
                }
                else
                {
                    bCtrl = false;
                    bShift = false;
                }

                // if the user selected from the preview pane, just multiselect
                
                if (cwUDTDEF.clsSelectionManager.QueueEvents & SelectedFromPreview)
                {
                    // A selection made from the preview while events are queued is handled as a
                    // Ctrl click. It toggles that node without clearing the others, even when
                    // Shift is held.
                    bShift = false;
                    bCtrl = true;
                }

                // Nothing changes in m_selectedNodes unless the control is visible and NodeSelected is
                // non-null.
                if (this.Visible & this.NodeSelected != null)
                {
                    if (bCtrl)
                    {

                        // select or unselect an individual node		
                        if (!m_selectedNodes.Contains(e.Node))
                        {

                            // Adding calls no removePaintFromNodes. Only the removal path does,
                            // before e.Node leaves the list.
                            m_selectedNodes.Add(e.Node);
                        }
                        else
                        {
                            removePaintFromNodes();
                            m_selectedNodes.Remove(e.Node);
                        }

                        // repaint
                        this.paintSelectedNodes(true);



                    }
                    else if (bShift)
                    {
                        // select a range of nodes in the same level
                        Queue queue = new Queue();
                        // The range runs from the anchor set in BeforeSelect to the clicked node,
                        // and the two ends may be swapped below so the walk goes one way. After
                        // the range is added, the anchor moves to e.Node, so the next Shift click
                        // spans from here.
                        TreeNode newNodeStart = m_firstNode;
                        TreeNode newNodeStop = e.Node;


                        // check existing ancestors of nodex
                        bool bParent = isParent(m_firstNode, e.Node);

                        // If isParent fails with the arguments in this order, the reverse order is
                        // tried. On success the ends are swapped, so newNodeStart is again the
                        // node passed first in the call that returned true.
                        if (!bParent)
                        {
                            bParent = isParent(newNodeStop, newNodeStart);

                            if (bParent)
                            {
                                TreeNode temp = newNodeStart;
                                newNodeStart = newNodeStop;
                                newNodeStop = temp;
                            }
                        }

                        if (bParent)
                        {
                            // The walk goes up from newNodeStop and ends only when z reaches
                            // newNodeStart.Parent, so newNodeStart must lie on newNodeStop's
                            // parent chain. Example: for A > B > C > D, with start A and stop D,
                            // the queue gets D, C, B and A.
                            TreeNode z = newNodeStop;

                            while (z !=  newNodeStart.Parent)
                            {
                                if (!m_selectedNodes.Contains(z))
                                {
                                    // Nodes already in m_selectedNodes are skipped, so the same node is
                                    // never added twice.
                                    queue.Enqueue(z);

                                }

                                // move to parent
                                z = z.Parent;

                            }
                        }
                        else if (newNodeStart.Parent == null && newNodeStop.Parent == null || (newNodeStart.Parent != null && newNodeStart.Parent.Nodes.Contains(newNodeStop)))
                        {
                            // When both nodes have the same parent, or both are top-level, the
                            // range is every sibling between their indexes. Example: an anchor at
                            // index 5 and a clicked node at index 2 are swapped, and the walk
                            // queues the siblings at indexes 2, 3, 4 and 5.
                            int i = newNodeStart.Index;
                            int j = newNodeStop.Index;

                            // swap if necessary
                            if (j < i)
                            {
                                TreeNode temp = newNodeStart;
                                newNodeStart = newNodeStop;
                                newNodeStop = temp;

                                i = newNodeStart.Index;
                                j = newNodeStop.Index;
                            }


                            TreeNode t = newNodeStart;

                            while (i <= j)
                            {

                                if (!m_selectedNodes.Contains(t))
                                {
                                    queue.Enqueue(t);
                                }

                                // next node
                                t = t.NextNode;
                                i++;
                            }

                        }

                        else
                        {
                            // Nodes that are neither on one parent chain nor siblings add only the
                            // two ends, with nothing between them.
                            if (!m_selectedNodes.Contains(newNodeStart))
                            {
                                queue.Enqueue(newNodeStart);
                            }

                            if (!m_selectedNodes.Contains(newNodeStop))
                            {
                                queue.Enqueue(newNodeStop);
                            }
                        }

                        // copy the collection
                        m_selectedNodes.AddRange(queue);

                        // repaint
                        this.paintSelectedNodes(true);

                        // reset first node
                        m_firstNode = e.Node;


                    }
                    else
                    {
                        // A plain click, left or right, leaves only e.Node selected.
                        // removePaintFromNodes runs while the old nodes are still in the list,
                        // before Clear empties it.
                        if (!this.rightButtonClicked)
                        {
                            this.removePaintFromNodes();
                            m_selectedNodes.Clear();
                            m_selectedNodes.Add(e.Node);
                            this.paintSelectedNodes(true);
                        }
                        else
                        {
                            this.removePaintFromNodes();
                            m_selectedNodes.Clear();
                            m_selectedNodes.Add(e.Node);
                            this.paintSelectedNodes(true);
                        }
                    }
                }

            }

            // Marks the change as handled. Another AfterSelect without a new BeforeSelect skips
            // the block above.
            this.doubleSelect = true;

        }
        #endregion

        #region "Control Events"


        /// <summary>
        /// Leaves search mode. The filtered selection is carried over to the full tree, then the
        /// filtered tree is emptied and hidden and tvECAD is shown again.
        /// </summary>
        private void btnClearSearchBox_Click(object sender, EventArgs e)
        {
            try
            {

                // Must come before Nodes.Clear below, because the search compares against the Tag
                // of tvECADFiltered.SelectedNode, which is gone once the filtered nodes are
                // removed. The search starts at topMostParentNode.
                if (tvECADFiltered.SelectedNode != null)
                {
                    RecursivelyFindSelectedNode(topMostParentNode);
                }

                txtSearch.Clear();
                txtSearch.Focus();

                if (tvECADFiltered != null)
                {
                    tvECADFiltered.Nodes.Clear();
                    tvECADFiltered.Hide();
                }

                tvECAD.Show();

                // The clear button goes behind the other controls and the search picture is shown
                // again.
                btnClearSearchBox.SendToBack();
                pictureSearchInTree.Show();

            }
            catch (Exception ex)
            {
                // An exception, such as one from a node with a null Tag met during the search,
                // skips every step after it. In that case the filtered tree stays visible.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Searches depth-first from nodeIn for nodes whose Tag equals the Tag of the filtered
        /// selection. The search does not descend below a match, but it does go on through that
        /// node's siblings. If several nodes share the Tag, the last one visited stays selected. A
        /// node with a null Tag throws here, and the caller's catch reports it.
        /// </summary>
        private void RecursivelyFindSelectedNode(TreeNode nodeIn)
        {
            // Compare the actual UDT of the node rather than its text, to eliminate duplicates of the same entity
            // that exist in different locations of the hierarchy
            if (nodeIn.Tag.Equals(tvECADFiltered.SelectedNode.Tag))
            {
                // Setting SelectedNode makes tvECAD raise its own selection events. This code
                // expands only the direct parent of the found node.
                tvECAD.SelectedNode = nodeIn;
                if (tvECAD.SelectedNode != null && tvECAD.SelectedNode.Parent != null)
                {
                    tvECAD.SelectedNode.Parent.Expand();
                }
            }
            else
            {
                foreach (TreeNode node in nodeIn.Nodes)
                {
                    RecursivelyFindSelectedNode(node);
                }
            }
        }


        #endregion

        /// <summary>
        /// Escape empties the search text and keeps focus in the box, and Ctrl+A selects all of it.
        /// e.Control is true whatever other modifiers are held, so Ctrl+Shift+A also selects all.
        /// </summary>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                txtSearch.Clear();
                txtSearch.Focus();
            }

            if (e.Control && e.KeyCode == Keys.A && txtSearch.Focused)
            {
                txtSearch.SelectAll();
            }
        }

        /// <summary>
        /// Sets each edit item's Enabled state just before the menu shows. Undo follows CanUndo,
        /// Cut, Copy and Delete need selected text, Paste needs text on the clipboard, and Select
        /// All needs a non-empty box. Items are looked up by name, so a renamed item comes back
        /// null and throws a NullReferenceException here.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (txtSearch.CanUndo)
            {
                contextMenuStrip2.Items["mnuUndo"].Enabled = true;
            }
            else
            {
                contextMenuStrip2.Items["mnuUndo"].Enabled = false;
            }
            if (txtSearch.SelectedText.Length == 0)
            {
                contextMenuStrip2.Items["mnuCut"].Enabled = false;
                contextMenuStrip2.Items["mnuCopy"].Enabled = false;
                contextMenuStrip2.Items["mnuDelete"].Enabled = false;
            }
            else
            {
                contextMenuStrip2.Items["mnuCut"].Enabled = true;
                contextMenuStrip2.Items["mnuCopy"].Enabled = true;
                contextMenuStrip2.Items["mnuDelete"].Enabled = true;
            }
            if (Clipboard.ContainsText())
            {
                contextMenuStrip2.Items["mnuPaste"].Enabled = true;
            }
            else
            {
                contextMenuStrip2.Items["mnuPaste"].Enabled = false;
            }
            if (txtSearch.TextLength == 0)
            {
                contextMenuStrip2.Items["mnuSelectAll"].Enabled = false;
            }
            else
            {
                contextMenuStrip2.Items["mnuSelectAll"].Enabled = true;
            }
        }

        private void mnuUndo_Click(object sender, EventArgs e)
        {
            txtSearch.Undo();
        }

        private void mnuCut_Click(object sender, EventArgs e)
        {
            txtSearch.Cut();
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
            txtSearch.Copy();
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            txtSearch.Paste();
        }

        /// <summary>
        /// Removes the selected span and sets the caret back to where the span began. Example:
        /// "abcdef" with SelectionStart 2 and SelectionLength 3 becomes "abf" with the caret at 2.
        /// With no selection the text is unchanged.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            int start = txtSearch.SelectionStart;
            int len = txtSearch.SelectionLength;
            txtSearch.Text = txtSearch.Text.Remove(start, len);
            txtSearch.SelectionStart = start;
        }

        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            txtSearch.SelectAll();
        }

        /// <summary>
        /// A right click selects the node under the pointer. rightButtonClicked is set first
        /// because assigning SelectedNode runs the select handlers, and AfterSelect reads it. Over
        /// empty space GetNodeAt returns null, which clears the selection.
        /// </summary>
        private void tvECADFiltered_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                rightButtonClicked = true;
                tvECADFiltered.SelectedNode = tvECADFiltered.GetNodeAt(e.X, e.Y);
            }
            else
            {
                rightButtonClicked = false;
            }
        }

        #region " Windows Form Designer generated code "

        /// <summary>
        /// Disposes the designer's components container only on an explicit Dispose, not from a
        /// finalizer, before the base UserControl releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}

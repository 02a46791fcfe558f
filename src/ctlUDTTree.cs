/*
 * A WinForms user control that shows a board's design data as a tree (board, components, keep-in
 * and keep-out categories and notes), optionally split into one branch per revision, and keeps
 * that tree's selection in step with the static clsSelectionManager. ShowData stores the revision
 * set and display options, adjusts the context menu, then calls DrawTree, which builds the root
 * and hands each revision to AddRevisionNodes; afterwards the tree is sorted by the saved option.
 * Every node carries a four-part comma-separated Tag string (revision number, two-letter type
 * code, two numbers), which FindNode matches for lookups. Selections made elsewhere arrive through
 * selectionManager_InstanceSelected, which maps each instance's Tag back to a tree node, while
 * context-menu requests arrive through ContextMenuClicked. A second tree, tvECADFiltered, holds
 * search results; RefreshTree, the sort methods and GetECADTreeView decide which tree to act on
 * from the two trees' Visible flags.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using cwUDTDEF;
using cwOPTDEF;
using cwLanguage;

namespace cwUDTTree
{
    [System.Runtime.InteropServices.Guid("7cbbe8d9-8f16-419a-8dc2-fcbdf9f6ffee")]
    public partial class ctlUDTTree : System.Windows.Forms.UserControl
    {
        public System.Windows.Forms.TreeNode topMostParentNode;
        /// <summary>
        /// Revision set most recently passed to ShowData. RefreshTree queries it for added changes,
        /// so ShowData must run first; before that the field is null and RefreshTree only shows its
        /// error message.
        /// </summary>
        private clsECADRevisions objRevisions;
        /// <summary>
        /// Gates the components group node in AddRevisionNodes; both this flag and ShowKeepouts
        /// start true. The notes group is not affected by either flag.
        /// </summary>
        private bool ShowComponents = true;
        /// <summary>
        /// Gates every keep-in, keep-out, component-group and other-outline category in
        /// AddRevisionNodes as a single block.
        /// </summary>
        private bool ShowKeepouts = true;
        /// <summary>
        /// Same value as the Guid attribute on this class, exposed as a constant so code can refer
        /// to the identifier without reflection.
        /// </summary>
        public const string GUID = "7cbbe8d9-8f16-419a-8dc2-fcbdf9f6ffee";
        /// <summary>
        /// Top node created by DrawTree with Tag "0,ID,0,0"; it is replaced on every draw because
        /// DrawTree clears the tree first.
        /// </summary>
        private System.Windows.Forms.TreeNode Rootnode;
        /// <summary>
        /// Set to true only while selectionManager_InstanceSelected runs, so handlers triggered by
        /// its node selections can tell that the selection came from outside the tree.
        /// </summary>
        public bool SelectedFromPreview;
        private frmFind findDlg;

        /// <summary>
        /// Nodes currently painted as selected. removePaintFromNodes is called before this list
        /// changes and paintSelectedNodes after, so the highlight always matches the list contents.
        /// </summary>
        private System.Collections.ArrayList m_selectedNodes = new System.Collections.ArrayList();
        private List<RefDesInformation> objRefDesInfoList = new List<RefDesInformation>();
        public Dictionary<string, string> RefDesPairList = new Dictionary<string, string>();
        /// <summary>
        /// Holds a clsSelectionManager.DisplayMode value cast to byte. Viewer mode hides the filter
        /// menu items; builder mode makes AddRevisionNodes create category nodes even when they
        /// have no items.
        /// </summary>
        private byte lDisplayMode;
        private bool lShowninCW;
        /// <summary>
        /// True when the tree is laid out by revision. DrawTree reads it to pick a layout, and
        /// ContextMenuClicked then forwards only the properties request.
        /// </summary>
        private bool lShowRevisions;
        private bool doubleSelect;
        private bool rightButtonClicked;

        /// <summary>
        /// Public events for the hosting form. Of these, only NodeSelected is raised in this file,
        /// once per selection batch from the selection manager, with false meaning the selection
        /// did not start in the tree.
        /// </summary>
        public event ctlUDTTree.NodeChangedEventHandler NodeChanged;
        public event ctlUDTTree.NodeSelectedEventHandler NodeSelected;
        public event ctlUDTTree.NodeSelectionChangedEventHandler NodeSelectionChanged;
        public event ctlUDTTree.PropertiesEventHandler Properties;
        public event ctlUDTTree.ZoomSelectedEventHandler ZoomSelected;
        public event ctlUDTTree.ZoomExtentsEventHandler ZoomExtents;
        public event ctlUDTTree.BuildinCADEventHandler BuildinCAD;
        public event ctlUDTTree.DataChangeEventHandler DataChange;
        public event ctlUDTTree.DataMajorChangeEventHandler DataMajorChange;
        public event ctlUDTTree.AnimateEventHandler Animate;
        public event ctlUDTTree.ChangeAcceptedEventHandler ChangeAccepted;
        public event ctlUDTTree.ChangeRejectedEventHandler ChangeRejected;
        public event ctlUDTTree.ChangeUndoneEventHandler ChangeUndone;
        public event ctlUDTTree.AssociateEventHandler Associate;
        public event ctlUDTTree.DisassociateEventHandler Disassociate;
        public event ctlUDTTree.ShowReportEventHandler ShowReport;
        public event ctlUDTTree.UpdateRefDesEventHandler UpdateRefDes;

        /// <summary>
        /// Delegates that take a revision number, a type string and two integer IDs use the same
        /// shape as the four comma-separated fields written into node tags.
        /// </summary>
        public delegate void NodeChangedEventHandler(int rev, string type, int cptID, int instID);
        public delegate void NodeSelectedEventHandler(bool fromTree);
        public delegate void NodeSelectionChangedEventHandler();
        public delegate void PropertiesEventHandler();
        public delegate void ZoomSelectedEventHandler();
        public delegate void ZoomExtentsEventHandler();
        public delegate void BuildinCADEventHandler();
        public delegate void DataChangeEventHandler(string type);
        public delegate void DataMajorChangeEventHandler();
        public delegate void AnimateEventHandler(int rev, string type, int cptID, int instID);
        public delegate void ChangeAcceptedEventHandler(int rev);
        public delegate void ChangeRejectedEventHandler(int rev);
        public delegate void ChangeUndoneEventHandler(int rev);
        public delegate void AssociateEventHandler(int cptID);
        public delegate void DisassociateEventHandler(int cptID);
        public delegate void ShowReportEventHandler(int rev);
        public delegate void UpdateRefDesEventHandler();

        System.Windows.Forms.TreeNode m_lastNode;
        System.Windows.Forms.TreeNode m_firstNode;
        /// <summary>
        /// Receives the plated and non-plated hole lists through FillTreeViewHolesList.
        /// </summary>
        clsHolesList objTreeViewHolesList = new clsHolesList();
        /// <summary>
        /// Default tree colours recorded in the constructor; ShownInCW later replaces backcolour.
        /// </summary>
        Color backcolour;
        Color forecolour;
        Color highlightcolour;
        Color highlighttextcolour;

        bool UseNewIcons = true;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Main tree built by DrawTree; tvECADFiltered below is hidden in the constructor and shown
        /// only when search results replace the main tree.
        /// </summary>
        private System.Windows.Forms.TreeView tvECAD;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ImageList ilTreeview;
        private System.Windows.Forms.ToolStripMenuItem mnuFilterOut;
        private System.Windows.Forms.ToolStripMenuItem mnuFilterIn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuZoomSelection;
        private System.Windows.Forms.ToolStripMenuItem mnuZoomFit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem mnuEditRefDesignator;
        private System.Windows.Forms.ToolStripMenuItem mnuSort;
        private System.Windows.Forms.ToolStripMenuItem mnuSortAsc;
        private System.Windows.Forms.ToolStripMenuItem mnuSortDsc;
        private System.Windows.Forms.ToolStripMenuItem mnuFind;
        private System.Windows.Forms.ToolStripMenuItem mnuProperties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuBuildinCAD;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuAcceptChange;
        private System.Windows.Forms.ToolStripMenuItem mnuRejectChange;
        internal System.Windows.Forms.PictureBox picWait;
        private System.Windows.Forms.ToolStripMenuItem mnuUndoChange;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuAnimate;
        private System.Windows.Forms.ToolStripMenuItem mnuAssociate;
        private System.Windows.Forms.ToolStripMenuItem mnuDisassociate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuShowReport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.TreeView tvECADFiltered;
        private System.Windows.Forms.Button btnClearSearchBox;
        private System.Windows.Forms.PictureBox pictureSearchInTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem mnuUndo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem mnuCut;
        private System.Windows.Forms.ToolStripMenuItem mnuCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuPaste;
        private System.Windows.Forms.ToolStripMenuItem mnuDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectAll;

        ~ctlUDTTree()
        {
            clsSelectionManager.InstanceSelected -= selectionManager_InstanceSelected;
        }

        public ctlUDTTree()
        {
            // Must come first, because every following statement uses controls that
            // InitializeComponent creates.
            InitializeComponent();

            // Starting with the filtered tree hidden makes tvECAD the visible tree, which is what
            // GetECADTreeView, RefreshTree and the sort methods expect when no search is active.
            this.tvECADFiltered.Hide();
            this.tvECADFiltered.BeforeSelect += new TreeViewCancelEventHandler(tvECADFiltered_BeforeSelect);
            this.tvECADFiltered.AfterSelect += new TreeViewEventHandler(tvECADFiltered_AfterSelect);
            // The clear button is sent to the back and the search picture is given exactly its
            // bounds, so the picture covers the button at the same spot.
            this.btnClearSearchBox.SendToBack();
            System.Drawing.Rectangle location = this.btnClearSearchBox.Bounds;
            this.pictureSearchInTree.SetBounds(location.X, location.Y, location.Width, location.Height);
            this.pictureSearchInTree.Show();

            // Tree and menu handlers are attached here in code. Their order matters only in that
            // both BeforeSelect and AfterSelect must be wired before AddSelectedNode sets
            // SelectedNode.
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.tvECAD.BeforeLabelEdit += new NodeLabelEditEventHandler(this.tvECAD_BeforeLabelEdit);
            this.tvECAD.AfterLabelEdit += new NodeLabelEditEventHandler(this.tvECAD_AfterLabelEdit);
            this.tvECAD.KeyUp += new KeyEventHandler(this.tvECAD_KeyUp);
            this.tvECAD.MouseDown += new MouseEventHandler(this.tvECAD_MouseDown);
            this.tvECAD.AfterSelect += new TreeViewEventHandler(this.tvECAD_AfterSelect);

            this.tvECAD.BeforeSelect += new TreeViewCancelEventHandler(this.tvECAD_BeforeSelect);

            TranslateForm();

            // Captured after InitializeComponent so they hold the designer's colours; the
            // highlight pair comes from the system theme.
            backcolour = this.tvECAD.BackColor;
            forecolour = this.tvECAD.ForeColor;
            highlightcolour = SystemColors.Highlight;
            highlighttextcolour = SystemColors.HighlightText;

            // These are static events, so every instance of this control receives every
            // notification. That is why ContextMenuClicked compares parent forms before acting.
            clsSelectionManager.InstanceSelected += new clsSelectionManager.InstanceSelectedHandler(selectionManager_InstanceSelected);
            clsSelectionManager.SelectionContextClicked += new clsSelectionManager.SelectionContextClickedHandler(ContextMenuClicked);
        }

        /// <summary>
        /// Turns a context-menu choice made in another control into the matching menu handler here,
        /// so both places share one code path. The sender is cast to UserControl, so any other
        /// sender type throws InvalidCastException.
        /// </summary>
        private void ContextMenuClicked(object sender, clsSelectionManager.EventType eventType)
        {

            // Only the control hosted on the same parent form as the sender reacts. Without
            // revisions, five actions are forwarded; any other event type is ignored.
            if (((UserControl)sender).ParentForm == this.ParentForm && lShowRevisions == false)
            {
                switch (eventType)
                {
                    case clsSelectionManager.EventType.PARENTTOSELECTION:
                        mnuFilterIn_Click(sender, new EventArgs());
                        break;
                    case clsSelectionManager.EventType.REMOVEFROMSELECTION:
                        mnuFilterOut_Click(sender, new EventArgs());
                        break;
                    case clsSelectionManager.EventType.VIEWPROPERTIES:
                        mnuProperties_Click(sender, new EventArgs());
                        break;
                    case clsSelectionManager.EventType.ZOOMTOSELECTION:
                        mnuZoomSelection_Click(sender, new EventArgs());
                        break;
                    case clsSelectionManager.EventType.BUILDINCAD:
                        mnuBuildinCAD_Click(sender, new EventArgs());
                        break;
                }
            }
            else if (((UserControl)sender).ParentForm == this.ParentForm && lShowRevisions == true && (eventType == clsSelectionManager.EventType.VIEWPROPERTIES))
            {
                mnuProperties_Click(sender, new EventArgs());
            }

        }

        /// <summary>
        /// Applies a batch of instance selection changes from the selection manager to the tree. A
        /// null array still clears the selection when QueueEvents is set, but raises no event.
        /// </summary>
        private void selectionManager_InstanceSelected(clsInstance[] senders)
        {
            bool anySelected = false;

            SelectedFromPreview = true;

            // When QueueEvents is set, the batch replaces the current selection, so the old paint,
            // list and selected node are cleared first. Otherwise the batch adds to or removes
            // from the existing selection.
            if (clsSelectionManager.QueueEvents)
            {
                removePaintFromNodes();
                m_selectedNodes.Clear();
                tvECAD.SelectedNode = null;
            }

            if (senders != null)
            {
                // Each instance's Tag is expected to hold its TreeNode; the cast throws if it
                // holds anything else.
                foreach (clsInstance instance in senders)
                {
                    if (instance.Selected)
                    {
                        // The call sits on the left of |, so AddSelectedNode runs for every
                        // selected instance. anySelected latches true once any call succeeds: for
                        // results false, true, false it ends true.
                        anySelected = AddSelectedNode((TreeNode)instance.Tag, true) | anySelected;
                    }
                    else
                    {
                        DeselectNode((TreeNode)instance.Tag);
                    }
                }
            }

            // NodeSelected is raised once per batch rather than once per node, and only when at
            // least one node was actually selected.
            if (anySelected)
            {
                NodeSelected(false);
            }

            SelectedFromPreview = false;
        }

        /// <summary>
        /// Menu captions come from the language table by numeric ID. This runs only from the
        /// constructor, so a language change afterwards does not relabel an existing control.
        /// </summary>
        private void TranslateForm()
        {
            mnuFilterOut.Text = clsLanguage.langStr(950);
            mnuFilterIn.Text = clsLanguage.langStr(951);
            mnuZoomSelection.Text = clsLanguage.langStr(952);
            mnuZoomFit.Text = clsLanguage.langStr(1080);
            mnuAssociate.Text = clsLanguage.langStr(1650) + "...";
            mnuDisassociate.Text = clsLanguage.langStr(1651) + "...";
            mnuSort.Text = clsLanguage.langStr(953);
            mnuSortAsc.Text = clsLanguage.langStr(954);
            mnuSortDsc.Text = clsLanguage.langStr(955);
            mnuFind.Text = clsLanguage.langStr(2105);// "Find";
            mnuProperties.Text = clsLanguage.langStr(167) + "...";
            mnuBuildinCAD.Text = clsLanguage.langStr(631) + "...";
            mnuAcceptChange.Text = clsLanguage.langStr(1317);
            mnuRejectChange.Text = clsLanguage.langStr(1318);
            mnuUndoChange.Text = clsLanguage.langStr(1370);
            mnuAnimate.Text = clsLanguage.langStr(1384);
            mnuEditRefDesignator.Text = clsLanguage.langStr(2323) + "...";
        }

        public void showHidePicWaitOnTreeView(bool val)
        {
            picWait.Visible = val;
        }

        /// <summary>
        /// Switches the background between plain white and a fixed grey-blue, and applies it to the
        /// control, the main tree and the wait picture so they blend together.
        /// </summary>
        public void ShownInCW(bool InCW)
        {
            lShowninCW = InCW;

            if (InCW == true)
            {
                backcolour = Color.White;
            }
            else
            {
                backcolour = Color.FromArgb(255, 226, 228, 236);
            }

            this.BackColor = backcolour;
            this.tvECAD.BackColor = backcolour;
            this.picWait.BackColor = backcolour;

        }

        /// <summary>
        /// Only the plated and non-plated hole lists are taken from objHolesList; none of its other
        /// members is read.
        /// </summary>
        public void FillTreeViewHolesList(ref clsHolesList objHolesList)
        {
            objTreeViewHolesList.listNonPlatedHoles = objHolesList.listNonPlatedHoles;
            objTreeViewHolesList.listPlatedHoles = objHolesList.listPlatedHoles;
        }

        /// <summary>
        /// Returns DrawTree's result. Any exception thrown outside DrawTree is shown in a message
        /// box, and the method then returns false.
        /// </summary>
        public bool ShowData(ref clsECADRevisions objRevisionsIn, byte DisplayMode, bool ShowRevisions)
        {
            bool retval = false;

            try
            {
                // The tree is hidden and the wait picture shown while nodes are rebuilt. While
                // tvECAD is hidden, GetECADTreeView returns the filtered tree.
                this.tvECAD.Visible = false;
                this.picWait.Visible = true;

                // All three values must be stored before DrawTree runs, because DrawTree and
                // AddRevisionNodes read the fields rather than parameters.
                objRevisions = objRevisionsIn;
                lDisplayMode = DisplayMode;
                lShowRevisions = ShowRevisions;

                // The viewer mode hides both filter items and their separator; every other mode
                // shows them again, undoing an earlier viewer call.
                if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwViewer)
                {
                    mnuFilterOut.Visible = false;
                    mnuFilterIn.Visible = false;
                    toolStripSeparator1.Visible = false;
                }
                else
                {
                    mnuFilterOut.Visible = true;
                    mnuFilterIn.Visible = true;
                    toolStripSeparator1.Visible = true;
                }

                // The report item and its separator exist only for the revision layout.
                if (lShowRevisions == true)
                {
                    toolStripSeparator6.Visible = true;
                    mnuShowReport.Visible = true;
                }
                else
                {
                    toolStripSeparator6.Visible = false;
                    mnuShowReport.Visible = false;
                }

                // DrawTree catches its own errors and returns false, so a failed draw still
                // reaches the sort and the lines that show the tree again.
                retval = DrawTree(ref objRevisionsIn);

                // Sorting follows the saved option after every rebuild. OFF, like any value not
                // listed, keeps the order in which nodes were added.
                switch (cwOPTDEF.clsOptions.Instance.TreeSortOrder)
                {
                    case (int)cwOPTDEF.clsOptions.SortOrder.OFF:
                        break;
                    case (int)cwOPTDEF.clsOptions.SortOrder.ASCENDING:
                        SortAscending();
                        break;
                    case (int)cwOPTDEF.clsOptions.SortOrder.DESCENDING:
                        SortDescending();
                        break;
                }

                this.picWait.Visible = false;
                this.tvECAD.Visible = true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Error in ShowData: " + e.ToString());
            }

            return retval;
        }


        /// <summary>
        /// Refreshes the labels of existing nodes through RecurseNodes, with the scope chosen by
        /// NodesToRefresh and the two flags, then sets the root icon from whether any revision has
        /// Added changes. It needs ShowData to have run first so objRevisions is set.
        /// </summary>
        public void RefreshTree(string NodesToRefresh, bool RefreshRefDes, bool RefreshNames)
        {
            try
            {
                TreeNode foundNode1 = null;
                TreeNode foundNode2 = null;

                // A visible main tree means no search view is active, so only tvECAD is walked.
                if (this.tvECAD.Visible == true)
                {
                    if (tvECAD.Nodes.Count != 0)
                    {
                        foundNode1 = tvECAD.Nodes[0];
                    }

                    if (foundNode1 != null)
                    {
                        RecurseNodes(foundNode1, NodesToRefresh, RefreshRefDes, RefreshNames);
                    }

                    if (objRevisions.AnyChangesOfType(clsRevision.RevisionStatus.Added))
                    {
                        if (foundNode1 != null)
                        {
                            foundNode1.ImageIndex = 54;
                            foundNode1.SelectedImageIndex = 54;
                        }
                    }
                    else
                    {
                        if (foundNode1 != null)
                        {
                            foundNode1.ImageIndex = 0;
                            foundNode1.SelectedImageIndex = 0;
                        }
                    }
                }
                else
                {
                    if (tvECAD.Nodes.Count != 0)
                    {
                        foundNode1 = tvECAD.Nodes[0];
                    }

                    if (tvECADFiltered.Nodes.Count != 0)
                    {
                        foundNode2 = tvECADFiltered.Nodes[0];
                    }

                    if (foundNode1 != null)
                    {
                        RecurseNodes(foundNode1, NodesToRefresh, RefreshRefDes, RefreshNames);
                    }

                    if (foundNode2 != null)
                    {
                        RecurseNodes(foundNode2, NodesToRefresh, RefreshRefDes, RefreshNames);
                    }

                    // Both roots get the same icon, image 54 when an Added change exists and image
                    // 0 otherwise, so switching between the trees shows no difference.
                    if (objRevisions.AnyChangesOfType(clsRevision.RevisionStatus.Added))
                    {
                        if (foundNode1 != null)
                        {
                            foundNode1.ImageIndex = 54;
                            foundNode1.SelectedImageIndex = 54;
                        }

                        if (foundNode2 != null)
                        {
                            foundNode2.ImageIndex = 54;
                            foundNode2.SelectedImageIndex = 54;
                        }
                    }
                    else
                    {
                        if (foundNode1 != null)
                        {
                            foundNode1.ImageIndex = 0;
                            foundNode1.SelectedImageIndex = 0;
                        }

                        if (foundNode2 != null)
                        {
                            foundNode2.ImageIndex = 0;
                            foundNode2.SelectedImageIndex = 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error in RefreshTree: " + e.ToString());
            }

        }


        /// <summary>
        /// Returns whichever tree currently holds the view. Because ShowData hides tvECAD while it
        /// redraws, a call made during a rebuild returns the filtered tree.
        /// </summary>
        public TreeView GetECADTreeView()
        {
            if (this.tvECAD.Visible == true)
            {
                return tvECAD;
            }
            else if (this.tvECADFiltered != null)
            {
                return tvECADFiltered;
            }
            else
            {
                return tvECAD;
            }
        }

        /// <summary>
        /// Follows Parent links upward until a node has no parent; a root node is returned
        /// unchanged. A null argument throws NullReferenceException.
        /// </summary>
        private TreeNode GetRootTreeNode(TreeNode nodeIn)
        {
            TreeNode parent = nodeIn;

            while (parent.Parent != null)
            {
                parent = parent.Parent;
            }

            return parent;
        }

        //The method below will deselect a node and remove it from the selected object list.
        public void DeselectNode(TreeNode nodeIn)
        {
            if (nodeIn == null)
            {
                return;
            }

            // Acts only when this control's form is the active MDI child, so tree controls on
            // other child forms ignore the request.
            if ((this.ParentForm != null) && (this.ParentForm.MdiParent.ActiveMdiChild == this.ParentForm))
            {
                // Find matches by Name at every depth. Several nodes can share a name, so the
                // match is narrowed by Index, the node's position among its siblings.
                TreeNode[] myNodes = this.tvECAD.Nodes.Find(nodeIn.Name, true);

                if ((myNodes != null) && (myNodes.Length > 0))
                {
                    for (int i = 0; i < myNodes.Length; i++)
                    {
                        if (myNodes[i].Index == nodeIn.Index)
                        {
                            // The paint is removed before the node leaves the list and applied
                            // again afterwards, so the removed node loses its highlight while the
                            // remaining nodes keep theirs.
                            removePaintFromNodes();

                            m_selectedNodes.Remove(myNodes[i]);
                            tvECAD.SelectedNode = null;
                            paintSelectedNodes(false);
                            break;
                        }
                    }
                }
            }
        }

        //The method below will select a Node. This will provide a blue color and set the node to selected
        public bool AddSelectedNode(TreeNode nodeIn, bool paintNodes)
        {
            bool retval = false;

            if (nodeIn == null)
            {
                return false;
            }

            if ((this.ParentForm != null) && (this.ParentForm.MdiParent.ActiveMdiChild == this.ParentForm))
            {
                TreeNode[] myNodes = this.tvECAD.Nodes.Find(nodeIn.Name, true);

                if ((myNodes != null) && (myNodes.Length > 0))
                {
                    // A single match is taken whatever its position; with several matches, the one
                    // at the same sibling index as nodeIn is chosen.
                    if (myNodes.Length == 1)
                    {
                        tvECAD.SelectedNode = myNodes[0];
                        retval = true;
                    }
                    else
                    {
                        for (int i = 0; i < myNodes.Length; i++)
                        {
                            if (myNodes[i].Index == nodeIn.Index)
                            {
                                tvECAD.SelectedNode = myNodes[i];
                                retval = true;
                                break;
                            }
                        }
                    }
                }
            }


            return retval;
        }



        /// <summary>
        /// Searches only tvECAD. On a match the node is expanded and scrolled into view, and it
        /// becomes the only entry in the painted selection. For example, "2,CO,0,0" finds the
        /// components group of the first revision in the revision layout.
        /// </summary>
        public bool FindNodeByTag(string TagIn)
        {
            try
            {
                TreeNode myNode = this.FindNode(this.tvECAD.Nodes, TagIn);

                if (myNode != null)
                {
                    myNode.Expand();
                    myNode.EnsureVisible();

                    removePaintFromNodes();

                    m_selectedNodes.Clear();
                    m_selectedNodes.Add(myNode);
                    paintSelectedNodes(false);
                    this.Focus();

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error in FindNodeByTag: " + e.ToString());
                return false;
            }
        }

        //The method searches and returns a node based on the tag provided
        private TreeNode FindNode(TreeNodeCollection _nodeCollection, string SearchVal)
        {
            // Depth-first search in tree order that returns the first node whose Tag text equals
            // SearchVal exactly. A node whose Tag is null is skipped together with all its
            // children.
            TreeNode Nodeval;

            try
            {
                foreach (TreeNode Node in _nodeCollection)
                {
                    if (Node.Tag != null)
                    {
                        if (Node.Tag.ToString() == SearchVal)
                        {
                            return Node;
                        }
                        else
                        {
                            Nodeval = FindNode(Node.Nodes, SearchVal);

                            if (Nodeval != null)
                            {
                                return Nodeval;
                            }
                        }
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                MessageBox.Show("Error in FindNode: " + e.ToString());
                return null;
            }
        }


        public void SortAscending()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // The filtered tree is sorted only when it is visible and has nodes; otherwise the
            // main tree is sorted, even while it is hidden.
            if ((tvECADFiltered != null) && (tvECADFiltered.Visible == true) && (tvECADFiltered.Nodes.Count > 0))
            {
                // The first NodeSorter argument is the only difference between the two sort
                // methods: false here, true in SortDescending.
                this.tvECADFiltered.TreeViewNodeSorter = new NodeSorter(false, false);
                this.tvECADFiltered.Sort();
            }
            else
            {
                this.tvECAD.TreeViewNodeSorter = new NodeSorter(false, false);
                this.tvECAD.Sort();
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        public void SortDescending()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            if ((tvECADFiltered != null) && (tvECADFiltered.Visible == true) && (tvECADFiltered.Nodes.Count > 0))
            {
                this.tvECADFiltered.TreeViewNodeSorter = new NodeSorter(true, false);
                this.tvECADFiltered.Sort();
            }
            else
            {
                this.tvECAD.TreeViewNodeSorter = new NodeSorter(true, false);
                this.tvECAD.Sort();
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds tvECAD from scratch. The revision number passed down is offset: 1 stands for
        /// the latest data, and 2 or more stands for Revisions[n - 2].
        /// </summary>
        private bool DrawTree(ref clsECADRevisions objRevisionsIn)
        {
            TreeNode Node = null;

            try
            {
                tvECAD.Nodes.Clear();

                this.Visible = true;

                // The revision layout is used only when there is more than one revision and
                // revisions are requested. The root label shows nRevisions - 1, so three revisions
                // show (2).
                if (((objRevisionsIn.nRevisions == 1) == false) && lShowRevisions)
                {
                    Rootnode = tvECAD.Nodes.Add("", objRevisionsIn.BoardName + " " + clsLanguage.langStr(1319) + " (" + (objRevisionsIn.nRevisions - 1).ToString() + ")", 0, 0);
                    Rootnode.Tag = "0,ID,0,0";

                    // For nRevisions = 3 this adds children tagged "2,RV,0,0", "3,RV,0,0" and
                    // "4,RV,0,0" for Revisions[0] to Revisions[2].
                    for (int RevNo = 0; RevNo <= objRevisionsIn.nRevisions - 1; RevNo++)
                    {
                        Node = new System.Windows.Forms.TreeNode();

                        // The node's text and icon are filled in before it is attached, and its
                        // tag and children are added after.
                        RefreshRevisionNode(objRevisionsIn.Revisions[RevNo], (RevNo + 2), Node);

                        Rootnode.Nodes.Add(Node);

                        Node.Tag = ((RevNo + 2).ToString() + ",RV,0,0");

                        AddRevisionNodes(ref Node, ref objRevisionsIn.Revisions[RevNo], RevNo + 2);

                        // The first revision is left collapsed, and later revisions expand only
                        // when confirmed. This reads the field objRevisions, which ShowData has
                        // already set to the same object as objRevisionsIn.
                        if (((lShowRevisions == false) || objRevisions.Revisions[RevNo].GetRevisionStatus() == clsRevision.RevisionStatus.Confirmed) && RevNo > 0)
                        {
                            Node.Expand();
                        }
                    }
                }
                else
                {
                    Rootnode = tvECAD.Nodes.Add("", objRevisionsIn.BoardName, 0, 0);
                    Rootnode.Tag = "0,ID,0,0";

                    // With a single revision in revision mode, Revisions[0] is drawn under number
                    // 2. Otherwise the latest data is drawn under number 1 directly below the
                    // root.
                    if (lShowRevisions)
                    {
                        AddRevisionNodes(ref Rootnode, ref objRevisionsIn.Revisions[0], 2);
                    }
                    else
                    {
                        AddRevisionNodes(ref Rootnode, ref objRevisionsIn.latest, 1);
                    }
                }

                // Expanding the root last shows the first level of children without opening every
                // branch.
                Rootnode.Expand();

                return true;
            }
            catch (Exception e)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("Error generating tree view: " + e.Message);
                return false;
            }

        }

        /// <summary>
        /// Adds the board nodes, then the components group, then each keep-in, keep-out and outline
        /// category, and finally the notes group under ParentNode. Only Boards[0] is read. Category
        /// tags are built as revision number plus a two-letter code, for example "3,RK,0,0" for
        /// route keep-outs in revision 3.
        /// </summary>
        private void AddRevisionNodes(ref TreeNode ParentNode, ref clsRevision objRevisionIn, int RevNo)
        {
            int nItems = 0;
            TreeNode Node = null;

            try
            {

                AddBoardNodes(ref ParentNode, ref objRevisionIn, RevNo);

                // The board count is checked before Boards[0] is indexed; with no boards the
                // components group and every category are skipped.
                if (ShowComponents & (objRevisionIn.objECAD.nBoards > 0))
                {
                    nItems = objRevisionIn.objECAD.Boards[0].nComponents;

                    // Builder mode creates the group even when empty; other modes create it only
                    // when it has items.
                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshComponentNode(objRevisionIn, 0, 0, Node, true, true);
                        ParentNode.Nodes.Add(Node);
                        Node.Tag = RevNo.ToString() + ",CO,0,0";
                        // Only the components group is expanded on creation; the category nodes
                        // below are left collapsed.
                        Node.Expand();
                        AddComponentNodes(ref Node, ref objRevisionIn, RevNo);
                    }
                }

                if (ShowKeepouts & (objRevisionIn.objECAD.nBoards > 0))
                {
                    nItems = objRevisionIn.objECAD.Boards[0].nCompKeepIns;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        // Each category uses the same pattern: header text and icon from
                        // RefreshKeepoutNode for its component type, a distinct two-letter tag
                        // code, then one child per entry of the matching board collection.
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.OUTLINE, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",CI,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].CompKeepIns, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nRouteKeepIns;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.ROUTEINCLUDE, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",RI,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].RouteKeepIns, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nCompKeepOuts;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.COMPKEEPOUT, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",CK,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].CompKeepOuts, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nRouteKeepOuts;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.ROUTEKEEPOUT, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",RK,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].RouteKeepOuts, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nViaKeepOuts;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.ALLOWVIAUNDERNEATH, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",VK,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].ViaKeepOuts, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nTraceKeepOuts;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.TRACEKEEPOUT, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",TK,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].TraceKeepOuts, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nTestPKeepOuts;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.TESTPOINTKEEPOUT, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",PK,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].TestPKeepOuts, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nSilkKeepOuts;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.SILKSCREENKEEPOUT, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",SK,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].SilkKeepOuts, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nHoleKeepOuts;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.HOLEKEEPOUT, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",HK,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].HoleKeepOuts, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nCompGroups;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.COMPONENTGROUP, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",CG,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].CompGroups, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nSoldermaskKeepOuts;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.SOLDERMASEKEEPOUT, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",SM,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].SoldermaskKeepOuts, RevNo);
                    }

                    nItems = objRevisionIn.objECAD.Boards[0].nOtherOutlines;

                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                    {
                        Node = new System.Windows.Forms.TreeNode();
                        RefreshKeepoutNode(objRevisionIn, clsBaseComponent.ComponentType.AUXOUTLINE, 0, Node, true);
                        Node.Tag = RevNo.ToString() + ",OO,0,0";
                        ParentNode.Nodes.Add(Node);
                        AddKeepoutNodes(ref Node, ref objRevisionIn, ref objRevisionIn.objECAD.Boards[0].OtherOutlines, RevNo);
                    }
                }

                // The notes count is reset and read separately because the notes group is added
                // even when ShowKeepouts is false. With no boards the count stays 0, so only
                // builder mode adds the group.
                nItems = 0;

                if (objRevisionIn.objECAD.nBoards > 0)
                {
                    nItems = objRevisionIn.objECAD.Boards[0].nNotes;
                }

                if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder || nItems > 0)
                {
                    TreeNode SubNode = new System.Windows.Forms.TreeNode();
                    // The tag is set before RefreshAnnotationNode here, while the other groups set
                    // it after their refresh call.
                    SubNode.Tag = RevNo.ToString() + ",NN,0,0";
                    RefreshAnnotationNode(objRevisionIn, 0, SubNode, true);
                    ParentNode.Nodes.Add(SubNode);
                    AddAnnotationNodes(ref SubNode, ref objRevisionIn, RevNo);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported but not rethrown, so DrawTree continues with the next
                // revision, and the nodes added before the failure stay in the tree.
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns true when the hole's name or its non-circular node name matches the
        /// CircuitWorksFeatureName of an entry whose include is false, and stops at the first match.
        /// </summary>
        private bool IsHoleExcluded(ref List<clsHolesInfo> HoleInfoList, ref string HoleName, ref string nonCircularNodeName)
        {
            bool retval = false;
            // A linear scan over the whole list; an empty list returns false.
            for (int item = 0; item < HoleInfoList.Count; item++)
            {
                if ((HoleName == HoleInfoList[item].CircuitWorksFeatureName ||
                    nonCircularNodeName == HoleInfoList[item].CircuitWorksFeatureName) &&
                    HoleInfoList[item].include == false)
                {
                    retval = true;
                    break;
                }
            }
            return retval;
        }



    }


}

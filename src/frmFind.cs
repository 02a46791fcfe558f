/*
 * Implements a find dialog over a TreeView. Find gathers every node whose text contains the typed
 * text, ignoring case, then selects the first match and scrolls it into view. Next moves on to the
 * following match and wraps after the last. The match list and the current position are static, so
 * every instance shares them and they outlive the dialog. GetNextResult and GetPreviousResult can
 * therefore be called without a form. Each new Find replaces the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace cwUDTTree
{
    /// <summary>
    /// Modeless "Go To" dialog. The results are static so that the tree control can step
    /// through them with F3 / Shift+F3 after the dialog is closed.
    /// </summary>
    public class frmFind : Form
    {
        /// <summary>
        /// Only FindNodes rebuilds this list; the static helpers just step through it.
        /// </summary>
        private static List<TreeNode> results = new List<TreeNode>();
        /// <summary>
        /// -1 means no current match, so the first GetNextResult lands on index 0.
        /// </summary>
        private static int currentIndex = -1;

        private TreeView tree;

        private Label lblFind;
        private TextBox txtFind;
        private Button btnFind;
        private Button btnNext;
        private Button btnClose;
        private Label lblStatus;

        /// <summary>
        /// The caption becomes the window title, and tree is the control that gets searched.
        /// </summary>
        public frmFind(string caption, TreeView tree)
        {
            InitializeComponent();
            this.Text = caption;
            this.tree = tree;
        }

        private void InitializeComponent()
        {
            this.lblFind = new System.Windows.Forms.Label();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lblFind
            //
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new System.Drawing.Point(12, 15);
            this.lblFind.Name = "lblFind";
            this.lblFind.Text = "Find what:";
            //
            // txtFind
            //
            this.txtFind.Location = new System.Drawing.Point(80, 12);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(200, 20);
            this.txtFind.TabIndex = 0;
            //
            // btnFind
            //
            this.btnFind.Location = new System.Drawing.Point(290, 10);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 1;
            this.btnFind.Text = "Find";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            //
            // btnNext
            //
            this.btnNext.Location = new System.Drawing.Point(290, 39);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            //
            // btnClose
            //
            this.btnClose.Location = new System.Drawing.Point(290, 68);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // lblStatus
            //
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(80, 44);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "";
            //
            // frmFind
            //
            this.AcceptButton = this.btnFind;
            this.ClientSize = new System.Drawing.Size(377, 103);
            this.Controls.Add(this.lblFind);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFind";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Pressing Enter also runs this, because btnFind is the form's AcceptButton.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            FindNodes(txtFind.Text);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The search is not run again, so this steps through the matches of the last Find even
            // if the text has changed since.
            TreeNode node = GetNextResult();
            if (node != null)
                SelectNode(node);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Collects every node whose Text contains findText (ignoring case) and selects the first.
        /// </summary>
        private void FindNodes(string findText)
        {
            results.Clear();
            currentIndex = -1;
            lblStatus.Text = "";

            // Lower-casing both sides makes the match ignore case. An empty search text matches
            // every node, since Contains("") is true.
            if (tree != null)
                CollectNodes(tree.Nodes, findText.ToLowerInvariant());

            if (results.Count > 0)
            {
                currentIndex = 0;
                SelectNode(results[0]);
            }
            else
            {
                lblStatus.Text = "Not found.";
            }
        }

        private static void CollectNodes(TreeNodeCollection nodes, string findText)
        {
            foreach (TreeNode node in nodes)
            {
                // A parent is added before its children, so the matches come out in the order the
                // expanded tree would show them.
                if (node.Text != null && node.Text.ToLowerInvariant().Contains(findText))
                    results.Add(node);
                CollectNodes(node.Nodes, findText);
            }
        }

        private void SelectNode(TreeNode node)
        {
            tree.SelectedNode = node;
            // EnsureVisible expands collapsed ancestors and scrolls so the match can be seen.
            node.EnsureVisible();
        }

        public static TreeNode GetNextResult()
        {
            if (results.Count == 0)
                return null;
            // Wraps around: with 3 matches, stepping from index 2 gives (2+1)%3 = 0.
            currentIndex = (currentIndex + 1) % results.Count;
            return results[currentIndex];
        }

        public static TreeNode GetPreviousResult()
        {
            if (results.Count == 0)
                return null;
            // Adding Count keeps the value non-negative: with 3 matches, stepping back from 0
            // gives (0-1+3)%3 = 2.
            currentIndex = (currentIndex - 1 + results.Count) % results.Count;
            return results[currentIndex];
        }

        /// <summary>
        /// Returns the top-most ancestor of node (the node itself for a root).
        /// </summary>
        public static TreeNode GetParentNode(TreeNode node)
        {
            // A null node throws NullReferenceException.
            while (node.Parent != null)
                node = node.Parent;
            return node;
        }
    }
}

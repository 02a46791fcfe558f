/*
 * Stands in for a CAD host window. It builds an MDI frame whose one child form holds a docked tree
 * control. It gives the tree its hole names at construction and its revision data only once the
 * frame is shown, and it logs every tree event as one text line with the event's arguments. The
 * only reaction beyond logging is to the reference designator update, which also refreshes the
 * components branch.
 */
using System.IO;
using System.Windows.Forms;
using cwUDTDEF;
using cwUDTTree;

namespace cwUDTTreeExample
{
    /// <summary>
    /// Plays the CAD host's part: an MDI window whose one document window docks the tree, hands
    /// it the board data and writes a line for every event the tree raises.
    /// </summary>
    public class HostWindow : Form
    {
        public readonly Form Document;
        public readonly ctlUDTTree Tree;
        /// <summary>
        /// Not readonly because OnShown passes it by ref to ShowData, which a readonly field does
        /// not allow outside the constructor.
        /// </summary>
        private clsECADRevisions revisions;
        private readonly byte displayMode;
        private readonly bool showRevisions;

        public HostWindow(clsECADRevisions revisions, clsHolesList holes, byte displayMode, bool showRevisions, TextWriter log)
        {
            this.revisions = revisions;
            this.displayMode = displayMode;
            this.showRevisions = showRevisions;
            Text = "ECAD tree example";
            // Must be set before Document is given this form as its MdiParent below, since
            // WinForms rejects a parent that is not an MDI container.
            IsMdiContainer = true;
            Width = 500;
            Height = 700;

            Tree = new ctlUDTTree { Dock = DockStyle.Fill };
            Tree.FillTreeViewHolesList(ref holes);
            Tree.NodeChanged += (rev, type, cptID, instID) => log.WriteLine($"NodeChanged {rev} {type} {cptID} {instID}");
            Tree.NodeSelected += fromTree => log.WriteLine($"NodeSelected {fromTree}");
            Tree.NodeSelectionChanged += () => log.WriteLine("NodeSelectionChanged");
            Tree.Properties += () => log.WriteLine("Properties");
            Tree.ZoomSelected += () => log.WriteLine("ZoomSelected");
            Tree.ZoomExtents += () => log.WriteLine("ZoomExtents");
            Tree.BuildinCAD += () => log.WriteLine("BuildinCAD");
            Tree.DataChange += type => log.WriteLine($"DataChange {type}");
            Tree.DataMajorChange += () => log.WriteLine("DataMajorChange");
            Tree.Animate += (rev, type, cptID, instID) => log.WriteLine($"Animate {rev} {type} {cptID} {instID}");
            Tree.ChangeAccepted += rev => log.WriteLine($"ChangeAccepted {rev}");
            Tree.ChangeRejected += rev => log.WriteLine($"ChangeRejected {rev}");
            Tree.ChangeUndone += rev => log.WriteLine($"ChangeUndone {rev}");
            Tree.Associate += cptID => log.WriteLine($"Associate {cptID}");
            Tree.Disassociate += cptID => log.WriteLine($"Disassociate {cptID}");
            Tree.ShowReport += rev => log.WriteLine($"ShowReport {rev}");
            Tree.UpdateRefDes += () =>
            {
                log.WriteLine($"UpdateRefDes {string.Join(" ", Tree.RefDesPairList)}");
                // Rebuilds the branch whose code is CO, the components code in clsBoard.Items, so
                // the new designators show in the tree.
                Tree.RefreshTree("CO", true, false);
            };

            Document = new Form { MdiParent = this, Text = revisions.BoardName };
            Document.Controls.Add(Tree);
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            Document.Show();
            Document.WindowState = FormWindowState.Maximized;
            // Called only after the document window is shown and maximized, not in the
            // constructor.
            Tree.ShowData(ref revisions, displayMode, showRevisions);
        }
    }
}

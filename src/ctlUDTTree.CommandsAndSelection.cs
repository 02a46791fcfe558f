using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using cwOPTDEF;
using cwUDTDEF;
using cwLanguage;
using DevComponents.DotNetBar;

namespace cwUDTTree
{
    public partial class ctlUDTTree : System.Windows.Forms.UserControl
    {
        private void FilterVisibleTreeViewNodes(bool FilterOut, TreeView visibleTreeView)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            if (visibleTreeView.SelectedNode != null)
            {
                int revNo = 0, gIndex = 0, insIndex = 0, extIndex = 0;
                string nodeType = "";
                clsRevision rev;

                // Each selected item carries its own revision and element type, so one call can
                // filter items from several revisions and categories. The loop reads the selection
                // kept in objRevisions, not the tree's nodes.
                for (int i = 0; i < objRevisions.nSelectedItems; i++)
                {
                    revNo = objRevisions.selectedItems[i].revisionID;
                    nodeType = objRevisions.selectedItems[i].nodeType;
                    gIndex = objRevisions.selectedItems[i].cptID;
                    insIndex = objRevisions.selectedItems[i].instID;
                    extIndex = objRevisions.selectedItems[i].extrudeID;

                    // extract out revision number
                    if (revNo < 2)
                        rev = objRevisions.latest;
                    else
                        rev = objRevisions.Revisions[revNo - 2];
                    switch (nodeType)
                    {
                        case "BO":
                            // filter board extrusions
                            if (extIndex > 1)
                            {
                                // remember first extrusion is board, so subtract 1
                                if (FilterOut == true)
                                    rev.objECAD.Boards[0].Shape.Extrusions[extIndex - 1].FilterOut();
                                else
                                    rev.objECAD.Boards[0].Shape.Extrusions[extIndex - 1].FilterIn();
                            }
                            // Extrusion IDs 0 and 1 change nothing, but the board branch is still
                            // refreshed.
                            RefreshTree("BO", false, false);
                            break;

                        case "CO":
                            // In every branch below, an ID of 0 means the whole category, and any
                            // other ID is one-based, hence the "- 1" on each index.
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllComponents(FilterOut);
                            else
                            {
                                // An instance ID of 0 means the component node itself, which is
                                // passed on as instance -1.
                                if (insIndex == 0)
                                    rev.objECAD.Boards[0].FilterCptInstance(gIndex - 1, -1, FilterOut);
                                else
                                    rev.objECAD.Boards[0].FilterCptInstance(gIndex - 1, insIndex - 1, FilterOut);
                            }
                            // RefreshTree runs once for every selected item, so a large selection
                            // refreshes the same branch many times.
                            RefreshTree("CO", false, false);
                            break;

                        case "NH":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllHoles(false, FilterOut);
                            else
                            {
                                if (FilterOut == true)
                                    rev.objECAD.Boards[0].NonPlatedHoles[gIndex - 1].FilterOut();
                                else
                                    rev.objECAD.Boards[0].NonPlatedHoles[gIndex - 1].FilterIn();
                            }
                            RefreshTree("NH", false, false);
                            break;

                        case "PH":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllHoles(true, FilterOut);
                            else
                            {
                                if (FilterOut == true)
                                    rev.objECAD.Boards[0].PlatedHoles[gIndex - 1].FilterOut();
                                else
                                    rev.objECAD.Boards[0].PlatedHoles[gIndex - 1].FilterIn();
                            }
                            RefreshTree("PH", false, false);
                            break;

                        case "CK":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.CK, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.CK, gIndex - 1, FilterOut);
                            RefreshTree("CK", false, false);
                            break;

                        case "RK":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.RK, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.RK, gIndex - 1, FilterOut);
                            RefreshTree("RK", false, false);
                            break;

                        case "VK":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.VK, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.VK, gIndex - 1, FilterOut);
                            RefreshTree("VK", false, false);
                            break;

                        case "TK":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.TK, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.TK, gIndex - 1, FilterOut);
                            RefreshTree("TK", false, false);
                            break;

                        case "PK":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.PK, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.PK, gIndex - 1, FilterOut);
                            RefreshTree("PK", false, false);
                            break;

                        case "SK":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.SK, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.SK, gIndex - 1, FilterOut);
                            RefreshTree("SK", false, false);
                            break;

                        case "HK":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.HK, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.HK, gIndex - 1, FilterOut);
                            RefreshTree("HK", false, false);
                            break;

                        case "SM":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.SM, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.SM, gIndex - 1, FilterOut);
                            RefreshTree("SM", false, false);
                            break;

                        case "CI":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.CI, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.CI, gIndex - 1, FilterOut);
                            RefreshTree("CI", false, false);
                            break;

                        case "RI":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.RI, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.RI, gIndex - 1, FilterOut);
                            RefreshTree("RI", false, false);
                            break;

                        case "CG":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.CG, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.CG, gIndex - 1, FilterOut);
                            RefreshTree("CG", false, false);
                            break;

                        case "OO":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllKeepouts(clsBaseComponent.ComponentType.Outline, FilterOut);
                            else
                                rev.objECAD.Boards[0].FilterKeepout(clsBaseComponent.ComponentType.Outline, gIndex - 1, FilterOut);
                            RefreshTree("OO", false, false);
                            break;

                        case "TR":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllTraces(FilterOut);
                            else
                            {
                                rev.objECAD.Boards[0].FilterTrace(gIndex - 1, FilterOut);
                            }
                            RefreshTree("TR", false, false);
                            break;

                        case "PD":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllPads(FilterOut);
                            else
                            {
                                rev.objECAD.Boards[0].FilterPad(gIndex - 1, FilterOut);
                            }
                            RefreshTree("PD", false, false);
                            break;

                        case "FA":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllAreas(FilterOut);
                            else
                            {
                                rev.objECAD.Boards[0].FilterArea(gIndex - 1, FilterOut);
                            }
                            RefreshTree("FA", false, false);
                            break;

                        case "VA":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllVias(FilterOut);
                            else
                            {
                                rev.objECAD.Boards[0].FilterVia(gIndex - 1, FilterOut);
                            }
                            RefreshTree("VA", false, false);
                            break;

                        case "NN":
                            if (gIndex == 0)          // ALL
                                rev.objECAD.Boards[0].FilterAllNotes(FilterOut);
                            else
                            {
                                if (FilterOut == true)
                                    rev.objECAD.Boards[0].Notes[gIndex - 1].FilterOut();
                                else
                                    rev.objECAD.Boards[0].Notes[gIndex - 1].FilterIn();
                            }
                            RefreshTree("NN", false, false);
                            break;

                        case "LY":
                            // Layers hold a visibility flag rather than a filter state, so
                            // filtering out sets visible to false.
                            if (gIndex == 0)          // ALL
                                rev.objECAD.ShowAllLayers(!FilterOut);
                            else
                                rev.objECAD.Layers[gIndex - 1].visible = !FilterOut;
                            RefreshTree("LY", false, false);
                            break;
                    } // switch

                }  // for
                // nodeType still holds the type of the last item in the loop, so with a mixed
                // selection subscribers hear about only that one type.
                if (DataChange != null)
                    DataChange(nodeType);
            }
            // The wait cursor is reset only if the loop finishes without throwing.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void mnuZoomSelection_Click(object sender, EventArgs e)
        {
            if (tvECAD.Visible == true)
            {
                if (tvECAD.SelectedNode != null && ZoomSelected != null)
                    ZoomSelected();
            }
            else if ((tvECADFiltered != null) && (tvECADFiltered.Visible == true))
            {
                if (tvECADFiltered.SelectedNode != null && ZoomSelected != null)
                    ZoomSelected();
            }
        }

        private void mnuZoomFit_Click(object sender, EventArgs e)
        {
            if (ZoomExtents != null)
                ZoomExtents();
        }


        private void mnuEditRefDesignator_Click(object sender, EventArgs e)
        {
            // Every instance of the latest revision is listed, by component name and current
            // designator, and the edit form fills in newRefDes.
            objRefDesInfoList.Clear();
            for (int i = 0; i < objRevisions.latest.objECAD.Boards[0].nComponents; i++)
            {
                for (int j = 0; j < objRevisions.latest.objECAD.Boards[0].Components[i].nInstances; j++)
                {
                    RefDesInformation objRefDesInfo = new RefDesInformation();

                    objRefDesInfo.componentName = objRevisions.latest.objECAD.Boards[0].Components[i].Name;
                    objRefDesInfo.oldRefDes = objRevisions.latest.objECAD.Boards[0].Components[i].Instances[j].RefDes;

                    objRefDesInfoList.Add(objRefDesInfo);
                }
            }

            RefDesignatorEditForm objRefDesEditForm = new RefDesignatorEditForm(ref objRefDesInfoList);
            
            if (DialogResult.OK == objRefDesEditForm.ShowDialog())
            {
                // Each instance takes at most one new designator, so a swap such as R1 to R2 and
                // R2 to R1 does not rename the first instance back.
                List<clsInstance> renamed = new List<clsInstance>();
                for (int k = 0; k < objRefDesInfoList.Count; k++)
                {
                    for (int i = 0; i < objRevisions.latest.objECAD.Boards[0].nComponents; i++)
                    {
                        for (int j = 0; j < objRevisions.latest.objECAD.Boards[0].Components[i].nInstances; j++)
                        {
                            // An entry matches on both component name and old designator, among
                            // the instances not yet renamed. The break ends only the instance
                            // loop, so the search goes on in the next component.
                            if(objRefDesInfoList[k].oldRefDes == objRevisions.latest.objECAD.Boards[0].Components[i].Instances[j].RefDes &&
                                objRefDesInfoList[k].componentName == objRevisions.latest.objECAD.Boards[0].Components[i].Name &&
                                !renamed.Contains(objRevisions.latest.objECAD.Boards[0].Components[i].Instances[j]))
                            {
                                // An empty new designator leaves that instance unchanged.
                                if (!String.IsNullOrEmpty(objRefDesInfoList[k].newRefDes))
                                {
                                    // Records the old-to-new pair before the instance is
                                    // overwritten; a designator renamed again keeps its latest pair.
                                    RefDesPairList[objRevisions.latest.objECAD.Boards[0].Components[i].Instances[j].RefDes] = objRefDesInfoList[k].newRefDes;
                                    objRevisions.latest.objECAD.Boards[0].Components[i].Instances[j].RefDes = objRefDesInfoList[k].newRefDes;
                                    renamed.Add(objRevisions.latest.objECAD.Boards[0].Components[i].Instances[j]);
                                    break;
                                }
                            }                    
                        }
                    }
                }

                // Raised once, after every entry has been applied.
                if (UpdateRefDes != null)
                    UpdateRefDes();
                
            }
            objRefDesEditForm.Dispose();
        }


        private void mnuSortAsc_Click(object sender, EventArgs e)
        {
            SortAscending();
        }

        private void mnuSortDsc_Click(object sender, EventArgs e)
        {
            SortDescending();
        }

        private void mnuFind_Click(object sender, EventArgs e)
        {
            if (tvECAD.Visible)
            {
                // A live dialog is reused as it is, so it keeps the tree it was built with.
                if ((findDlg == null) || findDlg.IsDisposed)
                    findDlg = new frmFind("CircuitWorks", tvECAD);
            }
            else if (findDlg == null || findDlg.IsDisposed)
            {
                findDlg = new frmFind("CircuitWorks", tvECADFiltered);
            }
            findDlg.Show();
        }

        private void mnuProperties_Click(object sender, EventArgs e)
        {
            if (tvECAD.Visible == true)
            {
                if (tvECAD.SelectedNode != null && Properties != null)
                    Properties();
            }
            else if (tvECADFiltered != null)
            {
                if (tvECADFiltered.SelectedNode != null && Properties != null)
                    Properties();
            }
        }

        private void mnuBuildinCAD_Click(object sender, EventArgs e)
        {
            if (tvECAD.Visible == true)
            {
                if (tvECAD.SelectedNode != null && BuildinCAD != null)
                    BuildinCAD();
            }
            else if (tvECADFiltered != null)
            {
                if (tvECADFiltered.SelectedNode != null && BuildinCAD != null)
                    BuildinCAD();
            }
        }

        private void mnuAcceptChange_Click(object sender, EventArgs e)
        {
            // get tags
            int rev = 0, cptID = 0, instID = 0, extrudeID = 0;
            string nodeType = "";
            // With no selected node in the visible tree, rev stays 0 and nothing is decided.
            if (tvECAD.Visible == true)
            {
                if (tvECAD.SelectedNode != null)
                    GetInfoFromTag(System.Convert.ToString(this.tvECAD.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);
            }
            else if ((tvECADFiltered != null) && (tvECADFiltered.SelectedNode != null))
                GetInfoFromTag(System.Convert.ToString(this.tvECADFiltered.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);

            // accept change
            if (rev > 2)
            {
                // A revision node accepts every change in that revision at once.
                if (nodeType == "RV")
                {
                    if (cwOPTDEF.clsOptions.Instance.UseNewIDX3Project)
                    {
                        objRevisions.AcceptRejectRevision(rev - 2, true, true, false, true, cwOPTDEF.clsOptions.Instance.UseNewIDX3Project);
                    }
                    else
                    {
                        objRevisions.AcceptRejectRevision(rev - 2, true, true, false, true, false);
                    }
                }
                else
                    objRevisions.AcceptRejectChange(nodeType, rev - 2, cptID - 1, instID - 1, true, false, true, true);
            }

            // regenerate tree
            RefreshTree("", false, false);

            if (DataMajorChange != null)
                DataMajorChange();
            if (ChangeAccepted != null)
                ChangeAccepted(rev);
        }

        private void mnuRejectChange_Click(object sender, EventArgs e)
        {
            int rev, cptID, instID, extrudeID;
            string nodeType;

            // get tags
            rev = 0; cptID = 0; instID = 0; extrudeID = 0; nodeType = "";
            if (tvECAD.Visible == true)
            {
                if (tvECAD.SelectedNode != null)
                    GetInfoFromTag(System.Convert.ToString(this.tvECAD.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);
            }
            else if ((tvECADFiltered != null) && (tvECADFiltered.SelectedNode != null))
                GetInfoFromTag(System.Convert.ToString(this.tvECADFiltered.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);

            // reject change
            if (rev > 2)
            {
                // As with accept, only a revision node rejects every change in that revision; a
                // category node rejects the changes of its own kind.
                if (nodeType == "RV")   // revision level change
                    objRevisions.AcceptRejectRevision(rev - 2, false, true, false, true, false);
                else
                    objRevisions.AcceptRejectChange(nodeType, rev - 2, cptID - 1, instID - 1, false, false, true, true);
            }

            // regenerate tree
            RefreshTree("", false, false);

            // Unlike accept, reject does not raise DataMajorChange.
            if (ChangeRejected != null)
                ChangeRejected(rev);
        }

        private void mnuUndoChange_Click(object sender, EventArgs e)
        {
            int rev = 0, cptID = 0, instID = 0, extrudeID = 0;
            string nodeType = "";
            if (tvECAD.Visible == true)
            {
                if (tvECAD.SelectedNode != null)
                    GetInfoFromTag(System.Convert.ToString(this.tvECAD.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);
            }
            else if ((tvECADFiltered != null) && (tvECADFiltered.SelectedNode != null))
                GetInfoFromTag(System.Convert.ToString(this.tvECADFiltered.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);

            // undo change
            if (rev > 2)
            {
                // The tree is refreshed and subscribers are told only when the undo reports
                // success.
                if (objRevisions.UndoChange(rev - 2))
                {
                    RefreshTree("", false, false);

                    if (DataMajorChange != null)
                    DataMajorChange();
                    if (ChangeUndone != null)
                        ChangeUndone(rev);
                }
            }
        }

        private void mnuAnimate_Click(object sender, EventArgs e)
        {
            // get the revision, nodeType and id from the tag string
            int rev = 0;
            string nodeType = "";
            int cptID = 0, instID = 0, extrudeID = 0;
            if (tvECAD.Visible == true)
            {
                if (tvECAD.SelectedNode != null)
                    GetInfoFromTag(System.Convert.ToString(tvECAD.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);
            }
            else if (tvECADFiltered.SelectedNode != null)
                GetInfoFromTag(System.Convert.ToString(tvECADFiltered.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);

            // The revision is shifted by two, but the component and instance IDs are passed on
            // one-based.
            if (Animate != null && rev > 2)
                Animate(rev - 2, nodeType, cptID, instID);
        }

        private void tvECAD_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            int rev = 0;
            string nodeType = "";
            int cptID = 0, instID = 0, extrudeID = 0;

            if (e.Node.Tag != null)
                GetInfoFromTag(e.Node.Tag.ToString(), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);
            // Only three kinds of label can be edited, and only in the latest data, where the
            // edit is stored: a component instance, or a single non-plated or plated hole. Every
            // other label edit, and one on a node with no tag, is cancelled.
            if ((nodeType == "CO") && (instID > 0) && (rev < 2))
                return;
            else if ((nodeType == "NH") && (cptID > 0) && (rev < 2))
                return;
            else if ((nodeType == "PH") && (cptID > 0) && (rev < 2))
                return;
            else
                e.CancelEdit = true;
        }

        private void tvECAD_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            string label = null;
            try
            {
                // e.Label is null when the edit ends with no change, and then nothing is done.
                if (e.Label != null)
                {
                    int rev = 0, cptID = 0, instID = 0, extrudeID = 0;
                    string nodeType = "";
                    GetInfoFromTag(System.Convert.ToString(e.Node.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);

                    // The upper-cased text is what gets stored.
                    label = e.Label.ToUpper();
                    if (!String.IsNullOrEmpty(label)) {
                        if (nodeType == "CO")
                        {
                            // A designator should be one letter followed by digits, at least two
                            // characters long. For example, "R12" passes, while "R" or "12R" asks
                            // for confirmation. Answering Yes keeps the unusual name.
                            if ((!System.Text.RegularExpressions.Regex.IsMatch(label, "^[A-Z][0-9]*$")) || (label.Length < 2))
                            {
                                if (MessageBoxEx.Show(this, clsLanguage.langStr(1112, ref label), "CircuitWorks", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                {
                                    // Allow the edit to be aborted by setting this flag
                                    e.CancelEdit = true;
                                    return;
                                }
                            }
                            // Update ECAD data structure
                            this.objRevisions.latest.objECAD.Boards[0].Components[cptID - 1].Instances[instID - 1].RefDes = label;

                            // call subscriber to update
                            if (NodeChanged != null)
                                NodeChanged(rev, nodeType, cptID, instID);
                        }
                        else if (nodeType == "NH")
                        {
                            // Update ECAD data structure
                            this.objRevisions.latest.objECAD.Boards[0].NonPlatedHoles[cptID - 1].customName = label;
                            UpdateHoleNames();
                        }
                        else if (nodeType == "PH")
                        {
                            // Update ECAD data structure
                            this.objRevisions.latest.objECAD.Boards[0].PlatedHoles[cptID - 1].customName = label;
                            UpdateHoleNames();
                        }
                    }
                    else
                    {
                        MessageBoxEx.Show(this, clsLanguage.langStr(1154), "CircuitWorks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Allow the edit to be aborted by setting this flag
                        e.CancelEdit = true;
                    }
                }

            }
            catch (Exception)
            {
                // The edit failed, so the label keeps its old text.
                e.CancelEdit = true;
            }
        }

        #region Tree Event Handling
        // ******************************************************************
        // TREE EVENT HANDLING
        // ******************************************************************
        // handle key events with the tree: only tvECAD steps through the Go To results with F3/Shift F3
        private void tvECAD_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // F3 steps forward and Shift+F3 steps back through the results held by frmFind.
                if (e.KeyCode == Keys.F3)
                {
                    TreeNode resultNode = null;
                    if (e.Modifiers == Keys.Shift)
                        resultNode = frmFind.GetPreviousResult();
                    else
                        resultNode = frmFind.GetNextResult();
                    if (resultNode != null)
                        tvECAD.SelectedNode = resultNode;
                }
            }
            catch (Exception) { }
        }

        // to track which mouse button was clicked in order to suppress highlighting.
        private void tvECAD_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-click moves the selection to the node under the pointer, so the context menu
            // acts on it. GetNodeAt gives null on empty space.
            if (e.Button == MouseButtons.Right)
            {
                this.rightButtonClicked = true;
                tvECAD.SelectedNode = tvECAD.GetNodeAt(e.X, e.Y);
            }
            else
                this.rightButtonClicked = false;
        }

        // before selecting a node, remove highlight if it was highlighted and apply control/shift-ctrl logic
        // for multi-selection.
        // we also need to get the last selected node back to be able to select with shift
        private void tvECAD_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {

            // An exact comparison is used, so Ctrl+Shift counts as neither Ctrl nor Shift.
            bool controldown = (Control.ModifierKeys == Keys.Control);
            bool shiftdown = (Control.ModifierKeys == Keys.Shift);

            if (this.lShowninCW)
            {

                // if multi-selecting with control, then remove any highlight, otherwise highlight the new selection
                if (controldown)
                {
                    // Ctrl-clicking a node that is already selected cancels the tree selection and
                    // only drops that node from the multi-selection.
                    if (m_selectedNodes.Contains(e.Node))
                    {
                        e.Cancel = true;
                        removePaintFromNodes();
                        m_selectedNodes.Remove(e.Node);
                        paintSelectedNodes(true);  // paint remaining selected nodes		
                        return;
                    }
                }
            }

            // get the last selected node - for multi-select
            m_lastNode = e.Node;
            // During a shift-click the anchor is kept, so the range starts from the earlier node.
            if (!shiftdown)  // if shift down we want first node to be the latest of ctrl/shift-ctrl selected
                m_firstNode = e.Node;
            // Lets the following AfterSelect process this selection.
            doubleSelect = false;
        }

        // after selecting a node, clear all highlighted nodes and highlight any other selected nodes
        // if shift key is down, the multi-select from first selection till current selection
        private void tvECAD_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // doubleSelect is set at the end of this handler and cleared only in BeforeSelect, so
            // a second AfterSelect with no BeforeSelect before it is ignored.
            if (!doubleSelect)  // prevent multi-select requiring second node till doubleselect reset to false in b4select event
            {

                // check the modifier keys to determine whether we can multi-select - we need to restore them if we came from the designer.
                bool controldown, shiftdown;
                // Modifier keys count only when lShowninCW is set. Otherwise every click is a
                // plain single selection.
                if (this.lShowninCW)
                {
                    controldown = (Control.ModifierKeys == Keys.Control);
                    shiftdown = (Control.ModifierKeys == Keys.Shift);
                }
                else
                {
                    controldown = false;
                    shiftdown = false;
                }

                // While events are queued, a selection coming from the preview is always added as
                // if Ctrl were held, so it never clears the existing selection.
                if (clsSelectionManager.QueueEvents && SelectedFromPreview)
                {
                    shiftdown = false;
                    controldown = true;
                }


                // if multi-selecting with control, don't clear, added to coll and highlight
                if (this.Visible && NodeSelected != null)
                {
                    if (controldown)
                    {
                        if (!m_selectedNodes.Contains(e.Node))
                        {
                            m_selectedNodes.Add(e.Node);
                        }
                        else
                        {
                            removePaintFromNodes();
                            m_selectedNodes.Remove(e.Node);
                        }
                        paintSelectedNodes(true);
                    }
                    else if (shiftdown)  // select from last to current and clear anything else
                    {
                        // Shift range selection. Nodes already in m_selectedNodes are never queued again,
                        // and earlier selections stay in the collection. The queue keeps the order
                        // in which nodes are added.
                        Queue q = new Queue();  // tricky multi-select collection, need to use queue to keep selection anti-clockwise
                        TreeNode n1 = this.m_firstNode;   // tricky multi-select parents, need to ensure n1 is not a parent of n2
                        TreeNode n2 = e.Node;
                        // isParent checks only the direct parent, so a grandchild and its
                        // grandparent fall through to the sibling and branch tests below.
                        bool p = this.isParent(this.m_firstNode, e.Node);
                        if (!p)  // is the second tree node not a parent of the first
                        {
                            p = this.isParent(n2, n1);  // if not, check if the first tree node is not a parent of the second
                            if (p)  // if first node (first) was not a parent, but this one (second) is, then change them around
                            {
                                TreeNode t = n1;
                                n1 = n2;
                                n2 = t;
                            }
                        }
                        if (p)  // this is a branch with the selection of nodes on the same parent      
                        {
                            // One node is the direct child of the other: n1 is the child, n2 the
                            // parent. The walk runs from the child up to, but not including, the
                            // parent's parent, so both nodes are taken. For a root parent,
                            // n2.Parent is null and the walk stops after the root.
                            TreeNode nn = n1;
                            while (nn != (n2.Parent))
                            {
                                if (!m_selectedNodes.Contains(nn))
                                    q.Enqueue(nn);
                                nn = nn.Parent;
                            }
                        }
                        else  // nodes are not the same type so select only start and finish nodes and any expanded nodes between them
                        {
                            // The two nodes are siblings, either both top-level nodes or children
                            // of the same parent. Every sibling between them is taken by index,
                            // inclusive, in either click order.
                            if (((n1.Parent == null) && (n2.Parent == null)) || //if both nodes are root nodes(types) and parents are null they can multi-select
                                ((n1.Parent != null) && (n1.Parent.Nodes.Contains(n2))))    // if node2 is in parent collection for node 1, then its on the same branch within the root type

                            {
                                int n1i = n1.Index;
                                int n2i = n2.Index;
                                if (n2i < n1i)  // if this is less than the first index, swap 
                                {
                                    TreeNode t = n1;
                                    n1 = n2;
                                    n2 = t;
                                    n1i = n1.Index;
                                    n2i = n2.Index;
                                }

                                // go through from lowest (n1) to n2, 
                                TreeNode nn = n1;
                                // Walks NextNode from the lower index to the higher one. For
                                // example, indexes 2 and 5 take four nodes.
                                for (int i = n1i; i <= n2i; i++)
                                {
                                    if (!m_selectedNodes.Contains(nn))
                                        q.Enqueue(nn);
                                    nn = nn.NextNode;
                                }
                            }
                            else   // nodes are on different branches
                            {
                                // The two nodes are unrelated, so only the two end points are
                                // taken and nothing between them.
                                if (!m_selectedNodes.Contains(n1))
                                    q.Enqueue(n1);
                                if (!m_selectedNodes.Contains(n2))
                                    q.Enqueue(n2);
                            }
                        }

                        m_selectedNodes.AddRange(q);
                        paintSelectedNodes(true);
                        // The next shift-click anchors on this node, so ranges chain from the last
                        // click.
                        m_firstNode = e.Node;   // go back to ctrl click or anticlockwise single highlight
                    }
                    else if (!this.rightButtonClicked)  // plain old highlight
                    {
                        removePaintFromNodes();
                        m_selectedNodes.Clear();
                        m_selectedNodes.Add(e.Node);
                        paintSelectedNodes(true);
                    }
                    else
                    {
                        removePaintFromNodes();
                        m_selectedNodes.Clear();
                        m_selectedNodes.Add(e.Node);
                        paintSelectedNodes(true);
                    }
                }

            }
            doubleSelect = true;    // don't highlight again, need select from c/s or shift events
        }

        // highlight all selected nodes in multi-selection, add to selected items, then raise mouse select event
        private void paintSelectedNodes(bool raiseselectedevent)
        {
            // fire NodeSelectionChanged only if something was already selected from an earlier selection
            if (objRevisions.nSelectedEntities() > 0 && NodeSelectionChanged != null)
                NodeSelectionChanged();
            // The selected-item list in objRevisions is rebuilt from m_selectedNodes on every repaint, in
            // collection order.
            objRevisions.ClearSelectedItems();
            int rev; string nodeType; int cptID, instID, extrudeID;

            foreach (TreeNode tn in m_selectedNodes)
            {
                tn.BackColor = this.highlightcolour;
                tn.ForeColor = this.highlighttextcolour;

                // add selected items to udt collection
                if (tn.Tag != null)
                {
                    // Tags read "revision,type,component,instance[,extrude]". For example,
                    // "3,CO,2,1" gives rev = 3, nodeType = "CO", cptID = 2, instID = 1 and extrudeID = 0.
                    // Nodes without a tag are highlighted but never recorded.
                    String[] tagFields = tn.Tag.ToString().Split(',');
                    rev = System.Convert.ToInt32(tagFields[0]);
                    nodeType = tagFields[1];
                    cptID = System.Convert.ToInt32(tagFields[2]);
                    instID = System.Convert.ToInt32(tagFields[3]);
                    if (tagFields.Length == 5)
                        extrudeID = System.Convert.ToInt32(tagFields[4]);
                    else
                        extrudeID = 0;
                    this.objRevisions.AddSelectedItem(rev, nodeType, cptID, instID, extrudeID);
                }

            }
            // Not raised for selections that came from the preview. Callers check NodeSelected for
            // null, because it is invoked here without a check.
            if (raiseselectedevent && !SelectedFromPreview)
                NodeSelected(true);
        }

        // remove highlight from all selected nodes in case of new single selection
        private void removePaintFromNodes()
        {
            if ((m_selectedNodes.Count == 0))
                return;
            if (m_selectedNodes[0] == null)
                return;
            
            
            // only try to remove from the list if the treeview is still valid (it might not be in the case of
            // selecting another component when an update is made to the circuit)
            if (((TreeNode)m_selectedNodes[0]).TreeView != null) {
                foreach (TreeNode tn in m_selectedNodes) {
                    tn.BackColor = this.backcolour;
                    tn.ForeColor = this.forecolour;
                }
            }
        }

        // tricky multi-select parents
        private bool isParent(TreeNode nodeIn, TreeNode parentNode)
        {
            if (nodeIn.Parent == parentNode)
                return true;
            return false;
        }

        // show report
        private void mnuShowReport_Click(object sender, EventArgs e)
        {
            int rev = 0;
            string nodeType = "";
            int cptID = 0, instID = 0, extrudeID = 0;
            if (tvECAD.Visible)
            {
                if (tvECAD.SelectedNode != null)
                    GetInfoFromTag(System.Convert.ToString(tvECAD.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);
            }
            else if ((tvECADFiltered != null) && (tvECADFiltered.SelectedNode != null))
                GetInfoFromTag(System.Convert.ToString(tvECADFiltered.SelectedNode.Tag), ref rev, ref nodeType, ref cptID, ref instID, ref extrudeID);

            // rev stays 0 when no node is selected.
            ShowReport(rev);
        }
#endregion

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            string filterString = txtSearch.Text;
            filterString = (filterString != null) ? filterString.Trim() : "";
            // Text of only spaces counts as empty and restores the full tree.
            if (filterString.Equals(""))
            {
                if (tvECADFiltered.SelectedNode != null)
                {
                    // Runs while the filtered tree still holds its nodes, before they are cleared
                    // below.
                    RecursivelyFindSelectedNode(topMostParentNode);
                }
                btnClearSearchBox.SendToBack();
                pictureSearchInTree.Show();
                if (tvECADFiltered != null)
                {
                    tvECADFiltered.Nodes.Clear();
                    tvECADFiltered.Hide();
                }
                tvECAD.Show();
            }
            else
            {
                btnClearSearchBox.BringToFront();
                pictureSearchInTree.Hide();
                // With an empty main tree, typing leaves both trees as they are apart from the
                // search-box buttons.
                if (tvECAD.Nodes.Count != 0)
                {

                    if (tvECAD.SelectedNode == null)
                    {
                        // TopNode is the first visible node, so the filter scope depends on the
                        // scroll position.
                        topMostParentNode = tvECAD.TopNode;
                    }
                    else
                    {
                        topMostParentNode = frmFind.GetParentNode(tvECAD.SelectedNode);
                    }
                    if (tvECADFiltered != null)
                    {
                        // The filtered tree is rebuilt from scratch on every text change.
                        tvECADFiltered.Nodes.Clear();
                        tvECADFiltered.Hide();
                    }
                    CreateFilteredTreeView(topMostParentNode, filterString, ref tvECADFiltered);
                    
                    // The bounds are read before the main tree is hidden, so the filtered tree
                    // covers the same area.
                    Rectangle treeSize = tvECAD.Bounds;
                    tvECAD.Hide();
                    tvECADFiltered.SetBounds(treeSize.X, treeSize.Y, treeSize.Width, treeSize.Height);
                    tvECADFiltered.Location = tvECAD.Location;
                    tvECADFiltered.Show();
                    tvECADFiltered.ExpandAll();
                }
            }
        }
    }
}

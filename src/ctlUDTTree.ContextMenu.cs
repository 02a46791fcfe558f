/*
 * Prepares the tree view's context menu just before it opens. It shows, hides, enables and
 * relabels each menu item from the selected node and the control's state.
 * DisplayTreeViewContextMenu decodes the selected node's Tag through GetInfoFromTag into a
 * revision number, a node type code and item, instance and extrusion indexes. A selection of
 * several items is handled first and returns early. Otherwise the method switches on the node
 * type, hands holes and keepout-like collections to SetMenuForHoles and SetMenuForKeepout, and
 * ends with SetMenuForRevision, which can only switch accept and reject off. All of these read the
 * shared objRevisions, lShowRevisions, lDisplayMode and lShowninCW fields, and later assignments
 * override earlier ones, so the order of the steps decides the final menu state. The click
 * handlers act on whichever of tvECAD and tvECADFiltered is visible.
 */
#region Using directives

using cwLanguage;
using cwOPTDEF;
using cwUDTDEF;
using DevComponents.DotNetBar;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static cwLanguage.clsLanguage;

#endregion

namespace cwUDTTree
{
    public partial class ctlUDTTree : UserControl
    {
        /// <summary>
        /// Displays the correct menu for the selected tree view node
        /// </summary>
        private void DisplayTreeViewContextMenu(TreeView visibleTreeView, CancelEventArgs e)
        {

            // These locals start at 0 and an empty string and are filled by GetInfoFromTag from
            // the selected node's Tag. Revision is a 1-based revision number, and revision n is
            // read from objRevisions.Revisions[n - 2]; for example Revision 3 reads Revisions[1].
            // The indexes use 0 for a collection node and 1-based positions for single objects.
            int Revision = 0;
            string nodeType = "";
            int itemIndex = 0;
            int instanceIndex = 0;
            int extrusionIndex = 0;

            // With no tree view the method does nothing and leaves e.Cancel untouched, so the menu
            // opens with the state left over from its previous opening.
            if (visibleTreeView != null)
            {
                if (visibleTreeView.SelectedNode != null)
                {
                    // Build-in is offered for every application type except cwXChange and cwXCmp.
                    // This flag is reused further down, so that the visibility block restores
                    // build-in only where it is offered.
                    bool buildinOffered = !(clsOptions.Instance.AppType == clsOptions.eAppType.cwXChange || clsOptions.Instance.AppType == clsOptions.eAppType.cwXCmp);
                    if (!buildinOffered)
                    {
                        mnuBuildinCAD.Visible = false;
                        toolStripSeparator2.Visible = false;
                    }
                    else
                    {
                        // Viewer mode relabels build-in and hides filtering and association
                        // completely. In other modes filtering is hidden only while revisions are
                        // shown.
                        if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwViewer)
                        {
                            mnuBuildinCAD.Text = langStr(1026);
                            mnuFilterIn.Visible = false;
                            mnuFilterOut.Visible = false;
                            toolStripSeparator1.Visible = false;
                            mnuAssociate.Visible = false;
                            mnuDisassociate.Visible = false;
                            toolStripSeparator5.Visible = false;
                        }
                        else
                        {
                            // Outside viewer mode the build-in item gets its normal text with an
                            // ellipsis appended. Association and its separator are made visible
                            // again, since viewer mode may have hidden them on an earlier opening.
                            mnuBuildinCAD.Text = langStr(631) + "...";
                            mnuFilterIn.Visible = !lShowRevisions;
                            mnuFilterOut.Visible = !lShowRevisions;
                            toolStripSeparator1.Visible = !lShowRevisions;
                            mnuAssociate.Visible = true;
                            mnuDisassociate.Visible = true;
                            toolStripSeparator5.Visible = true;
                        }
                    }

                    // Filter enablement first comes from selection counts. Example: with 5
                    // entities selected, 0 filtered offers only filter out, 5 filtered offers only
                    // filter in, and 2 filtered offers both. The node-type switch below overrides
                    // this only for some node types.
                    int nSelectedEntities = objRevisions.nSelectedEntities();
                    int nFilteredSelectedEntities = objRevisions.nFilteredSelectedEntities();

                    if (nFilteredSelectedEntities == 0)
                    {
                        mnuFilterOut.Enabled = true;
                        mnuFilterIn.Enabled = false;
                    }
                    else if (nFilteredSelectedEntities == nSelectedEntities)
                    {
                        mnuFilterOut.Enabled = false;
                        mnuFilterIn.Enabled = true;
                    }
                    else
                    {
                        mnuFilterOut.Enabled = true;
                        mnuFilterIn.Enabled = true;
                    }

                    // Several selected items take a separate path that never reaches the node-type
                    // switch or the final revision check.
                    if (objRevisions.nSelectedItems > 1)
                    {
                        // Only the focused node's tag is decoded, so with a mixed selection the
                        // filter texts follow that one node's type.
                        GetInfoFromTag(Convert.ToString(visibleTreeView.SelectedNode.Tag), ref Revision, ref nodeType, ref itemIndex, ref instanceIndex, ref extrusionIndex);
                        // On layer nodes, itemIndex 0 is the layer collection and gets plural
                        // texts. A single layer gets its own texts.
                        if (nodeType == "LY")
                        {
                            if (itemIndex == 0)
                            {
                                mnuFilterOut.Text = langStr(1562);
                                mnuFilterIn.Text = langStr(1563);
                            }
                            else
                            {
                                mnuFilterOut.Text = langStr(1564);
                                mnuFilterIn.Text = langStr(1565);
                            }
                        }
                        else
                        {
                            mnuFilterOut.Text = langStr(950);
                            mnuFilterIn.Text = langStr(951);
                        }

                        // Several selected items never get accept, reject, animate, undo or
                        // associate. Zoom and properties are always available for them.
                        mnuAcceptChange.Enabled = false;
                        mnuRejectChange.Enabled = false;
                        mnuAnimate.Enabled = false;
                        mnuUndoChange.Enabled = false;
                        mnuAssociate.Enabled = false;
                        mnuZoomSelection.Enabled = true;
                        mnuProperties.Enabled = true;

                        // In display mode 1, build-in needs every selected item to be a component
                        // or a board. Example: 3 selected with 2 CO and 1 BD gives 2 + 1 = 3 and
                        // enables it, while 2 CO and 1 TR gives 2 and disables it.
                        if (lDisplayMode == 1)
                        {
                            // a revision buildin
                            if (objRevisions.nSelectedItemsOfType("CO") + objRevisions.nSelectedItemsOfType("BD") == objRevisions.nSelectedItems)
                            {
                                mnuBuildinCAD.Enabled = true;
                            }
                            else
                            {
                                mnuBuildinCAD.Enabled = false;
                            }

                            // disassociate multiple components
                            mnuDisassociate.Enabled = false;
                            // Disassociate is only considered when every selected item is a
                            // component. The first one found with BUILDASSOCIATED status in the
                            // latest revision enables it and ends the scan.
                            if (objRevisions.nSelectedItemsOfType("CO") == objRevisions.nSelectedItems)
                            {
                                for (int i = 0; i <= objRevisions.nSelectedItems - 1; i++)
                                {
                                    // cptID is treated as 1-based: cptID 1 reads Components[0] of
                                    // the latest revision's first board, whatever revision is
                                    // displayed.
                                    if (objRevisions.latest.objECAD.Boards[0].Components[objRevisions.selectedItems[i].cptID - 1].Buildstatus == clsBaseComponent.enmBuildStatus.BUILDASSOCIATED)
                                    {
                                        // check if ANY are associated, if so, allow disassociation
                                        mnuDisassociate.Enabled = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Outside display mode 1, neither build-in nor disassociate is
                            // available for several selected items.
                            mnuBuildinCAD.Enabled = false;
                            mnuDisassociate.Enabled = false;
                        }
                        // Returning here skips the visibility block, the node-type switch and the
                        // final SetMenuForRevision call. Visibility of the revision items
                        // therefore stays as it was left by the previous opening.
                        return;
                    }

                    // The tag is decoded again here because the multi-selection path returned
                    // before this point. The decoded values drive the visibility block and the
                    // switch below.
                    GetInfoFromTag(Convert.ToString(visibleTreeView.SelectedNode.Tag), ref Revision, ref nodeType, ref itemIndex, ref instanceIndex, ref extrusionIndex);
                    // Revision actions only make sense with more than one revision and with
                    // revisions shown. Otherwise they are hidden and build-in, where the
                    // application type offers it, is shown in their place, so the two groups are
                    // never visible together.
                    if (objRevisions.nRevisions == 1 | !lShowRevisions)
                    {
                        mnuAnimate.Visible = false;
                        mnuAcceptChange.Visible = false;
                        mnuRejectChange.Visible = false;
                        mnuUndoChange.Visible = false;
                        toolStripSeparator3.Visible = false;
                        toolStripSeparator4.Visible = false;
                        // Build-in visibility follows buildinOffered, so it reappears after an
                        // opening where the revision group had hidden it.
                        mnuBuildinCAD.Visible = buildinOffered;
                        toolStripSeparator2.Visible = buildinOffered;
                    }
                    else
                    {
                        mnuAcceptChange.Visible = true;
                        mnuRejectChange.Visible = true;
                        mnuUndoChange.Visible = true;
                        toolStripSeparator3.Visible = true;
                        mnuBuildinCAD.Visible = false;
                        toolStripSeparator2.Visible = false;
                        // When the EDMDAnimate option is set, animate and its separator are
                        // hidden. Otherwise they are shown alongside the other revision actions.
                        if (clsOptions.Instance.EDMDAnimate)
                        {
                            mnuAnimate.Visible = false;
                            toolStripSeparator4.Visible = false;
                        }
                        else
                        {
                            mnuAnimate.Visible = true;
                            toolStripSeparator4.Visible = true;
                        }
                    }

                    // Animate and edit reference designator are reset to off, so only the cases
                    // that switch them on again can offer them: RV from revision 3 for animate,
                    // and CO for the designator.
                    mnuAnimate.Enabled = false;
                    mnuEditRefDesignator.Enabled = false;

                    // Cases that do not touch filter enablement keep the count-based state from
                    // above: LY, NH, PH, the keepout family, CO, TR, PD, VA, FA and NN. ID, RV and
                    // BO/BD override it, and the default case enables both.
                    switch (nodeType)
                    {
                        // The ID node allows only properties. Revision actions are switched off
                        // only while revisions are shown; otherwise they are hidden anyway by the
                        // visibility block.
                        case "ID":
                            // Board
                            mnuFilterOut.Enabled = false;
                            mnuFilterIn.Enabled = false;
                            mnuZoomSelection.Enabled = false;
                            mnuBuildinCAD.Enabled = false;
                            mnuProperties.Enabled = true;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            if (lShowRevisions)
                            {
                                mnuAcceptChange.Enabled = false;
                                mnuRejectChange.Enabled = false;
                                mnuUndoChange.Enabled = false;
                            }
                            break;
                        // Layer nodes only change the filter wording; their filter enablement
                        // stays as derived from the selection counts. The generic texts are not
                        // restored for LY after the switch, so these texts survive.
                        case "LY":
                            // Layers
                            if (itemIndex == 0)
                            {
                                mnuFilterOut.Text = langStr(1562);
                                mnuFilterIn.Text = langStr(1563);
                            }
                            else
                            {
                                mnuFilterOut.Text = langStr(1564);
                                mnuFilterIn.Text = langStr(1565);
                            }
                            mnuZoomSelection.Enabled = false;
                            mnuBuildinCAD.Enabled = false;
                            mnuProperties.Enabled = true;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            if (lShowRevisions)
                            {
                                mnuAcceptChange.Enabled = false;
                                mnuRejectChange.Enabled = false;
                                mnuUndoChange.Enabled = false;
                            }
                            break;
                        // A revision node cannot be filtered, zoomed, built in or associated.
                        // While revisions are shown, its accept, reject, undo and animate items
                        // depend on the revision number and status.
                        case "RV":
                            mnuFilterOut.Enabled = false;
                            mnuFilterIn.Enabled = false;
                            mnuZoomSelection.Enabled = false;
                            mnuProperties.Enabled = true;
                            mnuBuildinCAD.Enabled = false;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            if (lShowRevisions)
                            {
                                // Revisions 1 and 2 get one pair of accept/reject texts and no
                                // undo or animate. Revision 3 and above get a different pair,
                                // animate, and an undo that depends on the stored revision at
                                // Revision - 2.
                                if (Revision < 3)
                                {
                                    mnuAnimate.Enabled = false;
                                    mnuUndoChange.Enabled = false;
                                    mnuAcceptChange.Text = langStr(1359);
                                    mnuRejectChange.Text = langStr(1368);
                                }
                                else
                                {
                                    mnuAnimate.Enabled = true;
                                    mnuAcceptChange.Text = langStr(1317);
                                    mnuRejectChange.Text = langStr(1318);
                                    // Undo needs the revision at Revision - 2 to be neither
                                    // PROPOSED nor synchronised. Even then it is enabled only
                                    // while objRevisions reports no proposed MCAD changes.
                                    // Example: Revision 4 checks Revisions[2].
                                    if (objRevisions.Revisions[Revision - 2].GetRevisionStatus() != cwUDTDEF.clsRevision.RevisionStatus.PROPOSED && !objRevisions.Revisions[Revision - 2].synchronised)
                                    {
                                        mnuUndoChange.Enabled = !objRevisions.AnyProposedMCADChanges();
                                    }
                                    else
                                    {
                                        mnuUndoChange.Enabled = false;
                                    }
                                }
                                // Accept and reject are first enabled unconditionally.
                                // SetMenuForRevision then vetoes them where the revision state
                                // forbids a decision, and the call after the switch repeats that
                                // check with the same arguments.
                                mnuAcceptChange.Enabled = true;
                                mnuRejectChange.Enabled = true;
                                SetMenuForRevision(objRevisions, Revision);
                            }
                            break;
                        // BO and BD share one set of rules. Zoom and properties are always
                        // available, association never.
                        case "BO":
                        case "BD":
                            // board
                            mnuProperties.Enabled = true;
                            mnuZoomSelection.Enabled = true;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            if (lShowRevisions)
                            {
                                // From revision 2 upward, the status of the first instance of the
                                // first board in the displayed revision decides. A decided board
                                // (ACCEPTED or REJECTED) can only be undone, and an undecided one
                                // can only be accepted or rejected.
                                if (Revision > 1)
                                {
                                    switch (objRevisions.Revisions[Revision - 2].objECAD.Boards[0].Instances[0].Status)
                                    {
                                        case clsInstance.RevisionStatus.ACCEPTED:
                                            mnuAcceptChange.Enabled = false;
                                            mnuRejectChange.Enabled = false;
                                            mnuUndoChange.Enabled = true;
                                            break;
                                        case clsInstance.RevisionStatus.REJECTED:
                                            mnuAcceptChange.Enabled = false;
                                            mnuRejectChange.Enabled = false;
                                            mnuUndoChange.Enabled = true;
                                            break;
                                        default:
                                            mnuAcceptChange.Enabled = true;
                                            mnuRejectChange.Enabled = true;
                                            mnuUndoChange.Enabled = false;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Revision 1 (or 0) has no stored revision to decide on, so
                                    // all three revision actions are off.
                                    mnuAcceptChange.Enabled = false;
                                    mnuRejectChange.Enabled = false;
                                    mnuUndoChange.Enabled = false;
                                }
                            }
                            else
                            {
                                mnuAcceptChange.Enabled = false;
                                mnuRejectChange.Enabled = false;
                                mnuUndoChange.Enabled = false;
                            }
                            // itemIndex 0 is the board node itself: it can be built in but not
                            // filtered. Other indexes are extrusions, which are addressed 1-based
                            // through extrusionIndex.
                            if (itemIndex == 0)
                            {
                                mnuFilterOut.Enabled = false;
                                mnuFilterIn.Enabled = false;
                                mnuBuildinCAD.Enabled = true;
                            }
                            else
                            {
                                mnuBuildinCAD.Enabled = false;
                                // The first extrusion is never filterable, whatever its filter
                                // state.
                                if (extrusionIndex == 1)
                                {
                                    mnuFilterOut.Enabled = false;
                                    mnuFilterIn.Enabled = false;
                                }
                                else
                                {
                                    // A node whose text equals localized string 939 is also
                                    // excluded from filtering, whatever its extrusion index.
                                    if (langStr(939).Equals(visibleTreeView.SelectedNode.Text))
                                    {
                                        mnuFilterOut.Enabled = false;
                                        mnuFilterIn.Enabled = false;
                                    }
                                    else
                                    {
                                        // Below revision 2 the latest data is read; otherwise the
                                        // data comes from Revisions[Revision - 2]. Example:
                                        // extrusionIndex 3 with Revision 2 reads Revisions[0]'s
                                        // Extrusions[2]. A filtered-out extrusion offers only
                                        // filter in, and any other offers only filter out.
                                        if (Revision < 2)
                                        {
                                            if (!objRevisions.latest.objECAD.Boards[0].Shape.Extrusions[extrusionIndex - 1].IsFilteredOut())
                                            {
                                                mnuFilterOut.Enabled = true;
                                                mnuFilterIn.Enabled = false;
                                            }
                                            else
                                            {
                                                mnuFilterOut.Enabled = false;
                                                mnuFilterIn.Enabled = true;
                                            }
                                        }
                                        else
                                        {
                                            if (!objRevisions.Revisions[Revision - 2].objECAD.Boards[0].Shape.Extrusions[extrusionIndex - 1].IsFilteredOut())
                                            {
                                                mnuFilterOut.Enabled = true;
                                                mnuFilterIn.Enabled = false;
                                            }
                                            else
                                            {
                                                mnuFilterOut.Enabled = false;
                                                mnuFilterIn.Enabled = true;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // Holes are taken from the displayed revision while revisions are shown,
                        // and from the latest data otherwise. itemIndex 0 is the hole collection;
                        // higher values are 1-based hole positions.
                        case "NH":
                            if (lShowRevisions)
                            {
                                SetMenuForHoles(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].NonPlatedHoles, itemIndex);
                            }
                            else
                            {
                                SetMenuForHoles(objRevisions.latest.objECAD.Boards[0].NonPlatedHoles, itemIndex);
                            }
                            break;
                        case "PH":
                            if (lShowRevisions)
                            {
                                SetMenuForHoles(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].PlatedHoles, itemIndex);
                            }
                            else
                            {
                                SetMenuForHoles(objRevisions.latest.objECAD.Boards[0].PlatedHoles, itemIndex);
                            }
                            break;
                        // Undo is never available for components. Accept and reject depend on
                        // whether the collection, the component or the instance is selected.
                        case "CO":
                            mnuUndoChange.Enabled = false;
                            // This status variable is assigned and read only inside the revision
                            // branch below.
                            cwUDTDEF.clsInstance.RevisionStatus RevisionStatus;
                            if (lShowRevisions)
                            {
                                // itemIndex 0 is the component collection, instanceIndex 0 is a
                                // single component, and anything else is one instance. Both
                                // indexes are 1-based.
                                if (itemIndex == 0)
                                {
                                    // component collection
                                    RevisionStatus = objRevisions.Revisions[Revision - 2].AreAllComponentsAccepted();
                                    switch (RevisionStatus)
                                    {
                                        case cwUDTDEF.clsInstance.RevisionStatus.ACCEPTED: // all are accepted
                                        case cwUDTDEF.clsInstance.RevisionStatus.REJECTED: // or all are rejected, can't accept or reject
                                            mnuAcceptChange.Enabled = false;
                                            mnuRejectChange.Enabled = false;
                                            break;
                                        default:
                                            mnuAcceptChange.Enabled = true;
                                            mnuRejectChange.Enabled = true;
                                            break;
                                    }
                                }
                                else if (instanceIndex == 0)
                                {
                                    // component itself
                                    RevisionStatus = objRevisions.Revisions[Revision - 2].objECAD.Boards[0].Components[itemIndex - 1].AreAllInstancesAccepted();
                                    switch (RevisionStatus)
                                    {
                                        case cwUDTDEF.clsInstance.RevisionStatus.ACCEPTED: // all are accepted
                                        case cwUDTDEF.clsInstance.RevisionStatus.REJECTED: // or all are rejected, can't accept or reject
                                            mnuAcceptChange.Enabled = false;
                                            mnuRejectChange.Enabled = false;
                                            break;
                                        default:
                                            mnuAcceptChange.Enabled = true;
                                            mnuRejectChange.Enabled = true;
                                            break;
                                    }
                                }
                                else if (objRevisions.Revisions[Revision - 2].objECAD.Boards[0].Components[itemIndex - 1].Instances[instanceIndex - 1].Status == cwUDTDEF.clsInstance.RevisionStatus.UNKNOWN)
                                {
                                    // An instance whose first-level status is still UNKNOWN has no
                                    // decision yet, so it can be accepted or rejected. Any other
                                    // status switches both off.
                                    mnuAcceptChange.Enabled = true;
                                    mnuRejectChange.Enabled = true;
                                }
                                else
                                {
                                    mnuAcceptChange.Enabled = false;
                                    mnuRejectChange.Enabled = false;
                                }

                            }
                            // make sure componentCollection doesn't have the zoom menu enable
                            if (itemIndex == 0)
                            {
                                mnuZoomSelection.Enabled = false;
                                mnuProperties.Enabled = true;
                                mnuBuildinCAD.Enabled = false;
                                mnuAssociate.Enabled = false;
                                mnuDisassociate.Enabled = false;
                                // Edit reference designator is offered for the collection and for
                                // a single component. Instances keep it off from the reset before
                                // the switch.
                                mnuEditRefDesignator.Enabled = true;
                            }
                            else
                            {
                                // For a single component, zoom is available only while lShowninCW
                                // is set. Build-in and associate are always available.
                                if (instanceIndex == 0)
                                {
                                    // single component
                                    if (lShowninCW)
                                    {
                                        mnuZoomSelection.Enabled = true;
                                    }
                                    else
                                    {
                                        mnuZoomSelection.Enabled = false;
                                    }
                                    mnuBuildinCAD.Enabled = true;
                                    mnuAssociate.Enabled = true;
                                    mnuEditRefDesignator.Enabled = true;
                                    // Build status is read from the latest revision even when an
                                    // older one is displayed. BUILDNOTASSOCIATED disables
                                    // disassociate; any other status enables it.
                                    if (objRevisions.latest.objECAD.Boards[0].Components[itemIndex - 1].Buildstatus == clsBaseComponent.enmBuildStatus.BUILDNOTASSOCIATED)
                                    {
                                        mnuDisassociate.Enabled = false;
                                        mnuAssociate.Enabled = true;
                                    }
                                    else
                                    {
                                        mnuDisassociate.Enabled = true;
                                        mnuAssociate.Enabled = true;
                                    }
                                }
                                else
                                {
                                    // multi/panel
                                    mnuZoomSelection.Enabled = true;
                                    // Panel or multi-board instances can only be built in
                                    // viewer mode.
                                    if (lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwViewer)
                                    {
                                        mnuBuildinCAD.Enabled = true;
                                    }
                                    else
                                    {
                                        mnuBuildinCAD.Enabled = false;
                                    }
                                    mnuAssociate.Enabled = false;
                                    mnuDisassociate.Enabled = false;
                                }
                                // Properties are available for both single components and
                                // instances; the collection branch enables them on its own.
                                mnuProperties.Enabled = true;
                            }
                            break;
                        // Keepouts, keepins, component groups and other outlines all go through
                        // SetMenuForKeepout. They pass the array from the displayed revision while
                        // revisions are shown and from the latest data otherwise, together with
                        // the revision number and the 1-based item index (0 for the collection).
                        case "CK":
                            // component keepout
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].CompKeepOuts, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].CompKeepOuts, Revision, itemIndex);
                            }
                            break;
                        case "RK":
                            // route keepout
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].RouteKeepOuts, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].RouteKeepOuts, Revision, itemIndex);
                            }
                            break;
                        case "VK":
                            // via keepout
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].ViaKeepOuts, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].ViaKeepOuts, Revision, itemIndex);
                            }
                            break;
                        case "TK":
                            // trace keepout
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].TraceKeepOuts, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].TraceKeepOuts, Revision, itemIndex);
                            }
                            break;
                        case "PK":
                            // test point keepout
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].TestPKeepOuts, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].TestPKeepOuts, Revision, itemIndex);
                            }
                            break;
                        case "SK":
                            // silkscreen keepout
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].SilkKeepOuts, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].SilkKeepOuts, Revision, itemIndex);
                            }
                            break;
                        case "HK":
                            // hole keepout
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].HoleKeepOuts, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].HoleKeepOuts, Revision, itemIndex);
                            }
                            break;
                        // Keepins are passed where a clsKeepout array is expected, so they follow
                        // the same accept, reject and zoom rules as keepouts.
                        case "CI":
                            // component keepin
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].CompKeepIns, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].CompKeepIns, Revision, itemIndex);
                            }
                            break;
                        case "RI":
                            // route keepin
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].RouteKeepIns, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].RouteKeepIns, Revision, itemIndex);
                            }
                            break;
                        // Component groups are also handled by the keepout rules, including the
                        // check on the first instance's status.
                        case "CG":
                            // component group
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].CompGroups, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].CompGroups, Revision, itemIndex);
                            }
                            break;
                        // Other outlines follow the keepout rules too. Their filter enablement
                        // stays as derived from the selection counts.
                        case "OO":
                            // other outline
                            if (lShowRevisions)
                            {
                                SetMenuForKeepout(objRevisions.Revisions[Revision - 2].objECAD.Boards[0].OtherOutlines, Revision, itemIndex);
                            }
                            else
                            {
                                SetMenuForKeepout(objRevisions.latest.objECAD.Boards[0].OtherOutlines, Revision, itemIndex);
                            }
                            break;
                        // Traces never get revision actions, association or build-in. Zoom is
                        // possible only for a single trace (itemIndex above 0) while lShowninCW is
                        // set.
                        case "TR":
                            // trace
                            mnuAcceptChange.Enabled = false;
                            mnuRejectChange.Enabled = false;
                            mnuAnimate.Enabled = false;
                            mnuUndoChange.Enabled = false;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            if (itemIndex == 0)
                            {
                                mnuZoomSelection.Enabled = false; // not highlighted in CW
                            }
                            else
                            {
                                if (lShowninCW)
                                {
                                    mnuZoomSelection.Enabled = true;
                                }
                                else
                                {
                                    mnuZoomSelection.Enabled = false;
                                }
                            }
                            mnuProperties.Enabled = true;
                            mnuBuildinCAD.Enabled = false;
                            break;
                        // Pads follow exactly the trace rules: no revision actions, no
                        // association, no build-in, and zoom only for a single pad shown in CW.
                        case "PD":
                            // pad
                            mnuAcceptChange.Enabled = false;
                            mnuRejectChange.Enabled = false;
                            mnuAnimate.Enabled = false;
                            mnuUndoChange.Enabled = false;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            if (itemIndex == 0)
                            {
                                mnuZoomSelection.Enabled = false;  // can't select
                            }
                            else
                            {
                                if (lShowninCW)
                                {
                                    mnuZoomSelection.Enabled = true;  // shown in CW
                                }
                                else
                                {
                                    mnuZoomSelection.Enabled = false;  // not shown in CW
                                }
                            }
                            mnuProperties.Enabled = true;
                            mnuBuildinCAD.Enabled = false;
                            break;
                        // Vias use the same rules as traces and pads.
                        case "VA":
                            // via
                            mnuAcceptChange.Enabled = false;
                            mnuRejectChange.Enabled = false;
                            mnuAnimate.Enabled = false;
                            mnuUndoChange.Enabled = false;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            if (itemIndex == 0)
                            {
                                mnuZoomSelection.Enabled = false;   // can't select
                            }
                            else
                            {
                                if (lShowninCW)
                                {
                                    mnuZoomSelection.Enabled = true;   // shown in CW
                                }
                                else
                                {
                                    mnuZoomSelection.Enabled = false;   // not shown in CW
                                }
                            }
                            mnuProperties.Enabled = true;
                            mnuBuildinCAD.Enabled = false;
                            break;
                        // Filled areas use the same rules as traces, pads and vias.
                        case "FA":
                            // filled area
                            mnuAcceptChange.Enabled = false;
                            mnuRejectChange.Enabled = false;
                            mnuAnimate.Enabled = false;
                            mnuUndoChange.Enabled = false;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            if (itemIndex == 0)
                            {
                                mnuZoomSelection.Enabled = false;   // can't select
                            }
                            else
                            {
                                if (lShowninCW)
                                {
                                    mnuZoomSelection.Enabled = true;   // shown in CW
                                }
                                else
                                {
                                    mnuZoomSelection.Enabled = false;   // not shown in CW
                                }
                            }
                            mnuProperties.Enabled = true;
                            mnuBuildinCAD.Enabled = false;
                            break;
                        // Notes are never zoomable, not even a single one. Only properties are
                        // offered, beside the count-based filter state.
                        case "NN":
                            // note
                            mnuAcceptChange.Enabled = false;
                            mnuRejectChange.Enabled = false;
                            mnuAnimate.Enabled = false;
                            mnuUndoChange.Enabled = false;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            mnuZoomSelection.Enabled = false;
                            mnuProperties.Enabled = true;
                            mnuBuildinCAD.Enabled = false;
                            break;
                        // An unrecognised node type gets filter, zoom, properties and build-in all
                        // enabled, and revision actions and association disabled.
                        default:
                            mnuAcceptChange.Enabled = false;
                            mnuRejectChange.Enabled = false;
                            mnuAnimate.Enabled = false;
                            mnuUndoChange.Enabled = false;
                            mnuFilterOut.Enabled = true;
                            mnuFilterIn.Enabled = true;
                            mnuZoomSelection.Enabled = true;
                            mnuProperties.Enabled = true;
                            mnuBuildinCAD.Enabled = true;
                            mnuAssociate.Enabled = false;
                            mnuDisassociate.Enabled = false;
                            break;
                    }
                    // The LY case and the multi-selection path may leave layer-specific filter
                    // texts behind. Every other node type resets them to the generic texts here,
                    // so layer wording does not linger into the next opening.
                    if (!"LY".Equals(nodeType))
                    {
                        mnuFilterOut.Text = langStr(950);
                        mnuFilterIn.Text = langStr(951);
                    }
                    // This runs after the switch, so its vetoes on accept and reject win over any
                    // case that enabled them. For example, a keepout that SetMenuForKeepout
                    // enabled is switched off again when the previous revision is still PROPOSED.
                    if (lShowRevisions)
                        SetMenuForRevision(objRevisions, Revision);
                }
                else
                {
                    // With no selected node there is nothing to act on, so cancelling stops the
                    // menu from opening at all.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Only ever switches accept and reject off, never on, so it works as a final veto over
        /// whatever the caller set. rev is the 1-based revision number from the node tag, and
        /// revision rev maps to objRevisions.Revisions[rev - 2].
        /// </summary>
        private void SetMenuForRevision(cwUDTDEF.clsECADRevisions objRevisions, int rev)
        {
            switch (rev)
            {
                // Revisions 0 and 1 never allow accept or reject; under the rev - 2 mapping they
                // have no stored revision element.
                case 0:
                case 1:
                    mnuAcceptChange.Enabled = false;
                    mnuRejectChange.Enabled = false;

                    break;
                // Revision 2 is vetoed only when objRevisions reports no changes of type PROPOSED.
                // Its own stored status is not checked here.
                case 2:
                    if (!objRevisions.AnyChangesOfType(cwUDTDEF.clsRevision.RevisionStatus.PROPOSED))
                    {
                        mnuAcceptChange.Enabled = false;
                        mnuRejectChange.Enabled = false;
                    }
                    break;
                default:
                    // From revision 3, accept and reject survive only if this revision is
                    // PROPOSED, the revision before it is not still PROPOSED, and the owner is not
                    // MCAD. Example: rev 5 checks Revisions[3], then Revisions[2].
                    if (objRevisions.Revisions[rev - 2].GetRevisionStatus() == cwUDTDEF.clsRevision.RevisionStatus.PROPOSED)
                    {

                        // The rev > 3 guard means revision 3 never consults Revisions[0], which
                        // holds revision 2. Only from revision 4 does an earlier pending proposal
                        // block the decision.
                        if (rev > 3 && objRevisions.Revisions[rev - 3].GetRevisionStatus() == cwUDTDEF.clsRevision.RevisionStatus.PROPOSED)
                        {
                            // can't accept/reject the previous revisions proposed changes, if there are some
                            mnuAcceptChange.Enabled = false;
                            mnuRejectChange.Enabled = false;
                            break;
                        }

                        // Proposals owned by MCAD cannot be accepted or rejected from this menu.
                        if (objRevisions.Revisions[rev - 2].Owner == cwUDTDEF.clsRevision.RevisionOwner.MCAD)
                        {
                            mnuAcceptChange.Enabled = false;
                            mnuRejectChange.Enabled = false;
                            break;
                        }
                    }
                    else
                    {
                        // A revision that is not PROPOSED has nothing left to decide, so both
                        // actions are off.
                        mnuAcceptChange.Enabled = false;
                        mnuRejectChange.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// KeepoutNo 0 means the whole collection; any higher value is a 1-based index into
        /// objKeepouts. Accept, reject and zoom are set according to whether revisions are shown.
        /// Build-in, undo and association are always switched off at the end, and animate and
        /// filter states are left to the caller.
        /// </summary>
        private void SetMenuForKeepout(cwUDTDEF.clsKeepout[] objKeepouts, int RevNo, int KeepoutNo)
        {
            if (lShowRevisions)
            {
                if (KeepoutNo > 0) // single object
                {
                    // A single keepout in revision 1 or below cannot be accepted or rejected. From
                    // revision 2, only an undecided (UNKNOWN) status on its first instance allows
                    // both. Example: KeepoutNo 2 reads objKeepouts[1].Instances[0].
                    if (RevNo > 1)
                    {
                        if (objKeepouts[KeepoutNo - 1].Instances[0].Status == cwUDTDEF.clsInstance.RevisionStatus.UNKNOWN)
                        {
                            mnuAcceptChange.Enabled = true;
                            mnuRejectChange.Enabled = true;
                        }
                        else
                        {
                            mnuAcceptChange.Enabled = false;
                            mnuRejectChange.Enabled = false;
                        }
                    }
                    else
                    {
                        mnuAcceptChange.Enabled = false;
                        mnuRejectChange.Enabled = false;
                    }
                    // While revisions are shown a single keepout is always zoomable, regardless of
                    // lShowninCW.
                    mnuZoomSelection.Enabled = true;
                }
                else // collection
                {
                    // A collection allows accept and reject when at least one member is still
                    // undecided; the revision number is not checked here. An empty array disables
                    // both.
                    if (AreAnyProposed(objKeepouts))
                    {
                        mnuAcceptChange.Enabled = true;
                        mnuRejectChange.Enabled = true;
                    }
                    else
                    {
                        mnuAcceptChange.Enabled = false;
                        mnuRejectChange.Enabled = false;
                    }

                    mnuZoomSelection.Enabled = false;
                }
            }
            else
            {
                // Without revisions, zoom for a single keepout follows lShowninCW. Accept and
                // reject are left alone, since the visibility block has already hidden them.
                if (KeepoutNo > 0) // single object
                {
                    if (lShowninCW)
                    {
                        mnuZoomSelection.Enabled = true;
                    }
                    else
                    {
                        mnuZoomSelection.Enabled = false;
                    }
                }
                else // collection
                {
                    mnuZoomSelection.Enabled = false;
                }
            }
            // all cases
            mnuBuildinCAD.Enabled = false;
            mnuUndoChange.Enabled = false;
            mnuAssociate.Enabled = false;
            mnuDisassociate.Enabled = false;
        }

        /// <summary>
        /// Applies the keepout rules to hole arrays, with two differences: a single hole's accept
        /// and reject depend only on its first instance's status, with no revision-number check,
        /// and animate is switched off while revisions are shown. HoleNo 0 is the collection;
        /// higher values are 1-based.
        /// </summary>
        private void SetMenuForHoles(cwUDTDEF.clsHole[] objHoles, int HoleNo)
        {
            if (lShowRevisions)
            {
                if (HoleNo > 0) // single object
                {
                    // Example: HoleNo 3 reads objHoles[2].Instances[0]. Only an UNKNOWN status
                    // leaves the hole open for a decision.
                    if (objHoles[HoleNo - 1].Instances[0].Status == cwUDTDEF.clsInstance.RevisionStatus.UNKNOWN)
                    {
                        mnuAcceptChange.Enabled = true;
                        mnuRejectChange.Enabled = true;
                    }
                    else
                    {
                        mnuAcceptChange.Enabled = false;
                        mnuRejectChange.Enabled = false;
                    }
                    mnuZoomSelection.Enabled = true;
                }
                else // collection
                {
                    // As for keepouts, a hole collection allows accept and reject when any hole is
                    // still undecided, and an empty array allows neither.
                    if (AreAnyProposed(objHoles))
                    {
                        mnuAcceptChange.Enabled = true;
                        mnuRejectChange.Enabled = true;
                    }
                    else
                    {
                        mnuAcceptChange.Enabled = false;
                        mnuRejectChange.Enabled = false;
                    }
                    mnuZoomSelection.Enabled = false;
                }
                // animate is only used to visualize changes
                mnuAnimate.Enabled = false;
            }
            else
            {
                if (HoleNo > 0) // single object
                {
                    if (lShowninCW)
                    {
                        mnuZoomSelection.Enabled = true;
                    }
                    else
                    {
                        mnuZoomSelection.Enabled = false;
                    }
                }
                else // collection
                {
                    mnuZoomSelection.Enabled = false;
                }
            }
            // all cases
            mnuBuildinCAD.Enabled = false;
            mnuUndoChange.Enabled = false;
            mnuAssociate.Enabled = false;
            mnuDisassociate.Enabled = false;
        }
        /// <summary>
        /// Returns false at the first keepout that is not filtered out, and true otherwise. An
        /// empty array returns true.
        /// </summary>
        private bool AreAllFilteredOut(cwUDTDEF.clsKeepout[] objKeepouts)
        {
            foreach (var objKeepout in objKeepouts)
            {
                if (!objKeepout.IsFilteredOut())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This is the hole counterpart of the keepout check. It stops at the first hole that is
        /// not filtered out, and an empty array counts as all filtered out.
        /// </summary>
        private bool AreAllFilteredOut(cwUDTDEF.clsHole[] objHoles)
        {
            foreach (var objHole in objHoles)
            {
                if (!objHole.IsFilteredOut())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An UNKNOWN status on an object's first instance counts as an undecided proposal, and the
        /// first one found returns true. No match, including an empty array, returns false. Every
        /// element needs at least one instance.
        /// </summary>
        private bool AreAnyProposed(cwUDTDEF.clsKeepout[] objKeepouts)
        {
            foreach (var objKeepout in objKeepouts)
            {
                if (objKeepout.Instances[0].Status == cwUDTDEF.clsInstance.RevisionStatus.UNKNOWN)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This is the hole counterpart of the keepout check. It looks only at each hole's first
        /// instance and returns true at the first UNKNOWN status.
        /// </summary>
        private bool AreAnyProposed(cwUDTDEF.clsHole[] objHoles)
        {
            foreach (var objHole in objHoles)
            {
                if (objHole.Instances[0].Status == cwUDTDEF.clsInstance.RevisionStatus.UNKNOWN)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Filters the selected nodes of tvECAD when it is visible and of tvECADFiltered otherwise.
        /// The filter-out handler passes true and the filter-in handler passes false.
        /// </summary>
        private void mnuFilterOut_Click(object sender, EventArgs e)
        {
            if (tvECAD.Visible)
            {
                FilterVisibleTreeViewNodes(true, tvECAD);
            }
            else
            {
                FilterVisibleTreeViewNodes(true, tvECADFiltered);
            }
        }

        /// <summary>
        /// Same tree choice as filter out, with false asking FilterVisibleTreeViewNodes to bring
        /// the selected nodes back in.
        /// </summary>
        private void mnuFilterIn_Click(object sender, EventArgs e)
        {
            if (tvECAD.Visible)
            {
                FilterVisibleTreeViewNodes(false, tvECAD);
            }
            else
            {
                FilterVisibleTreeViewNodes(false, tvECADFiltered);
            }
        }

        /// <summary>
        /// Passes only the first selected item's cptID to the Associate handler, even when several
        /// items are selected. Nothing happens without a selected node in the visible tree, without
        /// a selection, or when no handler is attached.
        /// </summary>
        private void mnuAssociate_Click(object sender, EventArgs e)
        {
            if (tvECAD.Visible)
            {
                if (tvECAD.SelectedNode != null && objRevisions.nSelectedItems > 0 && Associate != null)
                {
                    Associate(objRevisions.selectedItems[0].cptID);
                }
            }
            else
            {
                // The filtered tree is itself checked for null before its selection is read; the
                // tvECAD branch reads its selection directly.
                if (tvECADFiltered != null && tvECADFiltered.SelectedNode != null && objRevisions.nSelectedItems > 0 && Associate != null)
                {
                    Associate(objRevisions.selectedItems[0].cptID);
                }
            }
        }

        /// <summary>
        /// Mirror of association: it hands the first selected item's cptID to the Disassociate
        /// handler under the same guards, using whichever tree is visible.
        /// </summary>
        private void mnuDisassociate_Click(object sender, EventArgs e)
        {
            if (tvECAD.Visible)
            {
                if (tvECAD.SelectedNode != null && objRevisions.nSelectedItems > 0 && Disassociate != null)
                {
                    Disassociate(objRevisions.selectedItems[0].cptID);
                }
            }
            else
            {
                if (tvECADFiltered != null && tvECADFiltered.SelectedNode != null && objRevisions.nSelectedItems > 0 && Disassociate != null)
                {
                    Disassociate(objRevisions.selectedItems[0].cptID);
                }
            }
        }
    }
}

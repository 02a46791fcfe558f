/*
 * Keeps the tree view's nodes for the current revision's board items in step with the data,
 * setting each node's image and, on request, its text and tooltip. Each Refresh method takes a
 * position cpt: 0 stands for the group node of a kind (keepouts, traces, pads, vias, filled areas,
 * notes), and any larger value stands for the item at index cpt - 1 in the matching collection of
 * Boards[0]. The image depends on the control's lShowRevisions flag: revision status when it is
 * set, the filter state when it is not. GetInfoFromTag and AddNodesToSelectedItems both read the
 * comma-separated node tags that connect tree nodes to board items. Errors are caught inside each
 * method and shown in a message box, so none of them throws back to the caller.
 */
namespace cwUDTTree
{
    using cwLanguage;
    using cwOPTDEF;
    using cwUDTDEF;
    using DevComponents.DotNetBar;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ctlUDTTree : UserControl
    {
        // Private functions
        #region Private Functions

        private void RefreshKeepoutNode(clsRevision objCurrentRevision, clsBaseComponent.ComponentType keepoutType, int cpt, TreeNode childNode, bool refreshNames)
        {
            // Works in the same way as the other Refresh methods, but one method covers every
            // keepout kind: keepoutType chooses both the group label and the board collection the
            // item is read from. If an exception occurs part way, the node can be left with its
            // image updated but its text unchanged.
            try
            {
                // Used only when cpt is an item position; the group branch works from counts and
                // overall states instead.
                clsKeepout obj;
                // Position 0 is the group node for this keepout kind, so its image sums up all
                // keepouts of that type rather than one item.
                if (cpt == 0)
                {
                    if (lShowRevisions)
                    {
                        // In revision mode the group image comes from the revision's overall
                        // accepted state for this keepout type. Any status other than Added or
                        // Deleted gives image 17, the same image used when not filtered.
                        switch (objCurrentRevision.AreAllKeepoutsAccepted(keepoutType))
                        {
                            case clsInstance.RevisionStatus.Added:
                                childNode.ImageIndex = 64;
                                childNode.SelectedImageIndex = 64;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childNode.ImageIndex = 63;
                                childNode.SelectedImageIndex = 63;
                                // Only the Deleted case sets ForeColor. The other cases leave the
                                // node's color as it was before.
                                childNode.ForeColor = Color.Gray;
                                break;

                            default:
                                childNode.ImageIndex = 17;
                                childNode.SelectedImageIndex = 17;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].AreAllKeepoutsFiltered(keepoutType))
                    {
                        // With revisions hidden, the group image is 28 when every keepout of this
                        // type on the first board is filtered, and 17 otherwise.
                        childNode.ImageIndex = 28;
                        childNode.SelectedImageIndex = 28;
                    }
                    else
                    {
                        childNode.ImageIndex = 17;
                        childNode.SelectedImageIndex = 17;
                    }
                    if (refreshNames)
                    {
                        // nComponentsOfType fills nKeepouts through ref, but the value is not used here.
                        int nKeepouts = 0;
                        string label = "";
                        // Chooses a language-table string for each keepout kind. Any type not
                        // listed, including a keepout kind without its own case, falls to the
                        // default string.
                        switch (keepoutType)
                        {
                            case clsBaseComponent.ComponentType.ctKeepoutClearance:
                                label = cwLanguage.clsLanguage.langStr(1144);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutCompOutline:
                                label = cwLanguage.clsLanguage.langStr(582);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutHole:
                                label = cwLanguage.clsLanguage.langStr(588);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutOtherOutline:
                                label = cwLanguage.clsLanguage.langStr(591);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutRouteKeepin:
                                label = cwLanguage.clsLanguage.langStr(590);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutRouteKeepout:
                                label = cwLanguage.clsLanguage.langStr(583);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutSilkscreen:
                                label = cwLanguage.clsLanguage.langStr(587);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutTestPoint:
                                label = cwLanguage.clsLanguage.langStr(586);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutTrace:
                                label = cwLanguage.clsLanguage.langStr(585);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutVia:
                                label = cwLanguage.clsLanguage.langStr(584);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutSolderMask:
                                label = cwLanguage.clsLanguage.langStr(2711);
                                break;

                            default:
                                // The default label pairs with the default case in the item branch
                                // below, which reads from CompKeepIns.
                                label = cwLanguage.clsLanguage.langStr(589);
                                break;
                        }
                        // The count in the label is the return value of nComponentsOfType, not the
                        // ref argument. For example, a label L and a return value of 4 give the
                        // text "L (4)".
                        childNode.Text = label + " (" + objCurrentRevision.objECAD.Boards[0].nComponentsOfType(keepoutType, ref nKeepouts).ToString() + ")";
                    }
                }
                else
                {
                    // Maps the keepout type to a collection on the first board and reads the item
                    // at cpt - 1. For example, cpt = 3 reads index 2. A cpt past the end of the
                    // collection throws, and the catch below shows that in a message box.
                    switch (keepoutType)
                    {
                        case clsBaseComponent.ComponentType.ctKeepoutClearance:
                            // The clearance kind reads from CompGroups, unlike the other kinds,
                            // which read from collections named after keepouts.
                            obj = objCurrentRevision.objECAD.Boards[0].CompGroups[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutCompOutline:
                            obj = objCurrentRevision.objECAD.Boards[0].CompKeepOuts[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutHole:
                            obj = objCurrentRevision.objECAD.Boards[0].HoleKeepOuts[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutOtherOutline:
                            obj = objCurrentRevision.objECAD.Boards[0].OtherOutlines[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutRouteKeepin:
                            obj = objCurrentRevision.objECAD.Boards[0].RouteKeepIns[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutRouteKeepout:
                            obj = objCurrentRevision.objECAD.Boards[0].RouteKeepOuts[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutSilkscreen:
                            obj = objCurrentRevision.objECAD.Boards[0].SilkKeepOuts[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutTestPoint:
                            obj = objCurrentRevision.objECAD.Boards[0].TestPKeepOuts[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutTrace:
                            obj = objCurrentRevision.objECAD.Boards[0].TraceKeepOuts[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutVia:
                            obj = objCurrentRevision.objECAD.Boards[0].ViaKeepOuts[cpt - 1];
                            break;

                        case clsBaseComponent.ComponentType.ctKeepoutSolderMask:
                            obj = objCurrentRevision.objECAD.Boards[0].SoldermaskKeepOuts[cpt - 1];
                            break;

                        default:
                            // Every type not listed above, such as a component keep-in, is read
                            // from CompKeepIns.
                            obj = objCurrentRevision.objECAD.Boards[0].CompKeepIns[cpt - 1];
                            break;
                    }
                    if (lShowRevisions)
                    {
                        // Only the first instance's status and change flags drive the image. An
                        // item with an empty Instances list throws here and ends in the catch.
                        switch (obj.Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childNode.ImageIndex = 61;
                                childNode.SelectedImageIndex = 61;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childNode.ImageIndex = 62;
                                childNode.SelectedImageIndex = 62;
                                childNode.ForeColor = Color.Gray;
                                break;

                            default:
                                // Items that are neither added nor deleted get their image from
                                // the kind of change. Moved, Rotated and Resized each have their
                                // own image.
                                switch (obj.Instances[0].Changed)
                                {
                                    case clsInstance.InstanceChanged.Moved:
                                        childNode.ImageIndex = 45;
                                        childNode.SelectedImageIndex = 45;
                                        break;

                                    case clsInstance.InstanceChanged.Rotated:
                                        childNode.ImageIndex = 44;
                                        childNode.SelectedImageIndex = 44;
                                        break;

                                    case clsInstance.InstanceChanged.Resized:
                                        childNode.ImageIndex = 46;
                                        childNode.SelectedImageIndex = 46;
                                        break;

                                    case clsInstance.InstanceChanged.Modified:
                                        childNode.ImageIndex = 19;
                                        childNode.SelectedImageIndex = 19;
                                        break;

                                    // Modified and any other change value, including no change,
                                    // share image 19, the same image an unfiltered item gets
                                    // outside revision mode.
                                    default:
                                        childNode.ImageIndex = 19;
                                        childNode.SelectedImageIndex = 19;
                                        break;
                                }
                                break;
                        }
                        // The tooltip is filled from the first instance's notes only in revision
                        // mode. Outside it, the tooltip is left as it was.
                        childNode.ToolTipText = GetTooltipTextFromNotes(obj.Instances[0], false);
                    }
                    else if (obj.IsFilteredOut())
                    {
                        // Outside revision mode, an item's image shows only whether the item is
                        // filtered out: 20 if so, 19 if not.
                        childNode.ImageIndex = 20;
                        childNode.SelectedImageIndex = 20;
                    }
                    else
                    {
                        childNode.ImageIndex = 19;
                        childNode.SelectedImageIndex = 19;
                    }
                    if (refreshNames)
                    {
                        // Unlike the other Refresh methods, this one assigns the keepout's name
                        // without first comparing it with the current text.
                        childNode.Text = obj.Name;
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors surface as a message box, and the method returns normally.
                MessageBoxEx.Show(exception.Message);
            }
        }

        /// <summary>
        /// Refreshes a trace group node (cpt 0) or a single trace node (cpt &gt;= 1, Traces[cpt -
        /// 1]) on the first board. When refreshNames is set, it also updates the text and tooltip.
        /// </summary>
        private void RefreshTraceNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    // The group image switches between 29 and 21 based on whether every trace on
                    // the board is filtered out.
                    if (objCurrentRevision.objECAD.Boards[0].AreAllTracesFilteredOut())
                    {
                        childnode.ImageIndex = 29;
                        childnode.SelectedImageIndex = 29;
                    }
                    else
                    {
                        childnode.ImageIndex = 21;
                        childnode.SelectedImageIndex = 21;
                    }
                    if (refreshNames)
                    {
                        // The text and the tooltip are both set to the label followed by nTraces
                        // in parentheses, for example "label (12)" for 12 traces.
                        childnode.Text = cwLanguage.clsLanguage.langStr(592) + " (" + objCurrentRevision.objECAD.Boards[0].nTraces.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(592) + " (" + objCurrentRevision.objECAD.Boards[0].nTraces.ToString() + ")";
                    }
                }
                else
                {
                    if (lShowRevisions)
                    {
                        // The status is read here, but every case assigns image 22. A trace node's
                        // image in revision mode is therefore the same for any status, though a
                        // missing trace index or empty Instances list still throws.
                        switch (objCurrentRevision.objECAD.Boards[0].Traces[cpt - 1].Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childnode.ImageIndex = 22;
                                childnode.SelectedImageIndex = 22;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childnode.ImageIndex = 22;
                                childnode.SelectedImageIndex = 22;
                                break;

                            default:
                                childnode.ImageIndex = 22;
                                childnode.SelectedImageIndex = 22;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].Traces[cpt - 1].IsFilteredOut())
                    {
                        // Outside revision mode, a filtered-out trace gets image 30, and every
                        // other trace gets 22.
                        childnode.ImageIndex = 30;
                        childnode.SelectedImageIndex = 30;
                    }
                    else
                    {
                        childnode.ImageIndex = 22;
                        childnode.SelectedImageIndex = 22;
                    }
                    // Rewrites the text and tooltip only when the name differs from the current
                    // text, so calls for unchanged traces leave the node alone.
                    if (refreshNames && (childnode.Text != objCurrentRevision.objECAD.Boards[0].Traces[cpt - 1].Name))
                    {
                        childnode.Text = objCurrentRevision.objECAD.Boards[0].Traces[cpt - 1].Name;
                        childnode.ToolTipText = objCurrentRevision.objECAD.Boards[0].Traces[cpt - 1].Name;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles pads in the same way RefreshTraceNode handles traces, using Pads[cpt - 1] on the
        /// first board and its own set of images.
        /// </summary>
        private void RefreshPadNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    // The group image is 31 when all pads are filtered out, and 23 otherwise. The
                    // group text shows nPads.
                    if (objCurrentRevision.objECAD.Boards[0].AreAllPadsFilteredOut())
                    {
                        childnode.ImageIndex = 31;
                        childnode.SelectedImageIndex = 31;
                    }
                    else
                    {
                        childnode.ImageIndex = 23;
                        childnode.SelectedImageIndex = 23;
                    }
                    if (refreshNames)
                    {
                        childnode.Text = cwLanguage.clsLanguage.langStr(593) + " (" + objCurrentRevision.objECAD.Boards[0].nPads.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(593) + " (" + objCurrentRevision.objECAD.Boards[0].nPads.ToString() + ")";
                    }
                }
                else
                {
                    if (lShowRevisions)
                    {
                        // Every status case assigns image 24, so in revision mode the image of a
                        // single pad does not change with its status.
                        switch (objCurrentRevision.objECAD.Boards[0].Pads[cpt - 1].Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childnode.ImageIndex = 24;
                                childnode.SelectedImageIndex = 24;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childnode.ImageIndex = 24;
                                childnode.SelectedImageIndex = 24;
                                break;

                            default:
                                childnode.ImageIndex = 24;
                                childnode.SelectedImageIndex = 24;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].Pads[cpt - 1].IsFilteredOut())
                    {
                        // A filtered-out pad gets image 32, and every other pad gets 24.
                        childnode.ImageIndex = 32;
                        childnode.SelectedImageIndex = 32;
                    }
                    else
                    {
                        childnode.ImageIndex = 24;
                        childnode.SelectedImageIndex = 24;
                    }
                    // The text and tooltip are updated only if the pad's name differs from what
                    // the node already shows.
                    if (refreshNames && (childnode.Text != objCurrentRevision.objECAD.Boards[0].Pads[cpt - 1].Name))
                    {
                        childnode.Text = objCurrentRevision.objECAD.Boards[0].Pads[cpt - 1].Name;
                        childnode.ToolTipText = objCurrentRevision.objECAD.Boards[0].Pads[cpt - 1].Name;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles vias in the same way as traces and pads, using Vias[cpt - 1] on the first board
        /// and the count nVias.
        /// </summary>
        private void RefreshViaNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    if (objCurrentRevision.objECAD.Boards[0].AreAllViasFilteredOut())
                    {
                        // Vias use the same two images, 74 for filtered out and 73 for not, on
                        // both the group node and single via nodes.
                        childnode.ImageIndex = 74;
                        childnode.SelectedImageIndex = 74;
                    }
                    else
                    {
                        childnode.ImageIndex = 73;
                        childnode.SelectedImageIndex = 73;
                    }
                    if (refreshNames)
                    {
                        childnode.Text = cwLanguage.clsLanguage.langStr(1508) + " (" + objCurrentRevision.objECAD.Boards[0].nVias.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(1508) + " (" + objCurrentRevision.objECAD.Boards[0].nVias.ToString() + ")";
                    }
                }
                else
                {
                    if (lShowRevisions)
                    {
                        // In revision mode each status leads to image 73, so the filter state does
                        // not show for single vias there.
                        switch (objCurrentRevision.objECAD.Boards[0].Vias[cpt - 1].Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childnode.ImageIndex = 73;
                                childnode.SelectedImageIndex = 73;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childnode.ImageIndex = 73;
                                childnode.SelectedImageIndex = 73;
                                break;

                            default:
                                childnode.ImageIndex = 73;
                                childnode.SelectedImageIndex = 73;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].Vias[cpt - 1].IsFilteredOut())
                    {
                        childnode.ImageIndex = 74;
                        childnode.SelectedImageIndex = 74;
                    }
                    else
                    {
                        childnode.ImageIndex = 73;
                        childnode.SelectedImageIndex = 73;
                    }
                    // The text is compared before it is assigned, as in the trace and pad methods.
                    // Both the text and the tooltip take the via's name.
                    if (refreshNames && (childnode.Text != objCurrentRevision.objECAD.Boards[0].Vias[cpt - 1].Name))
                    {
                        childnode.Text = objCurrentRevision.objECAD.Boards[0].Vias[cpt - 1].Name;
                        childnode.ToolTipText = objCurrentRevision.objECAD.Boards[0].Vias[cpt - 1].Name;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles filled areas using FilledAreas[cpt - 1] and nFilledAreas on the first board,
        /// with group images 33/25 and item images 34/26.
        /// </summary>
        private void RefreshFilledAreaNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    if (objCurrentRevision.objECAD.Boards[0].AreAllFilledAreasFilteredOut())
                    {
                        childnode.ImageIndex = 33;
                        childnode.SelectedImageIndex = 33;
                    }
                    else
                    {
                        childnode.ImageIndex = 25;
                        childnode.SelectedImageIndex = 25;
                    }
                    if (refreshNames)
                    {
                        // The group node gets the same "label (count)" string for both its text
                        // and its tooltip.
                        childnode.Text = cwLanguage.clsLanguage.langStr(594) + " (" + objCurrentRevision.objECAD.Boards[0].nFilledAreas.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(594) + " (" + objCurrentRevision.objECAD.Boards[0].nFilledAreas.ToString() + ")";
                    }
                }
                else
                {
                    if (lShowRevisions)
                    {
                        // Every status case assigns image 26, the same image as an unfiltered area
                        // outside revision mode.
                        switch (objCurrentRevision.objECAD.Boards[0].FilledAreas[cpt - 1].Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childnode.ImageIndex = 26;
                                childnode.SelectedImageIndex = 26;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childnode.ImageIndex = 26;
                                childnode.SelectedImageIndex = 26;
                                break;

                            default:
                                childnode.ImageIndex = 26;
                                childnode.SelectedImageIndex = 26;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].FilledAreas[cpt - 1].IsFilteredOut())
                    {
                        childnode.ImageIndex = 34;
                        childnode.SelectedImageIndex = 34;
                    }
                    else
                    {
                        childnode.ImageIndex = 26;
                        childnode.SelectedImageIndex = 26;
                    }
                    // Only the text follows the area's name here. The tooltip of a single filled
                    // area is not changed by this method.
                    if (refreshNames && (childnode.Text != objCurrentRevision.objECAD.Boards[0].FilledAreas[cpt - 1].Name))
                    {
                        childnode.Text = objCurrentRevision.objECAD.Boards[0].FilledAreas[cpt - 1].Name;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(exception.Message);
            }
        }

        /// <summary>
        /// Refreshes note nodes. Unlike the other kinds, note nodes have no revision branch: their
        /// image depends only on the filter state, whatever lShowRevisions is.
        /// </summary>
        private void RefreshAnnotationNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    // The group image is 36 when all notes are filtered and 35 otherwise. Single
                    // note nodes use the same pair of images.
                    if (objCurrentRevision.objECAD.Boards[0].AreAllNotesFiltered())
                    {
                        childnode.ImageIndex = 36;
                        childnode.SelectedImageIndex = 36;
                    }
                    else
                    {
                        childnode.ImageIndex = 35;
                        childnode.SelectedImageIndex = 35;
                    }
                    if (refreshNames)
                    {
                        childnode.Text = cwLanguage.clsLanguage.langStr(595) + " (" + objCurrentRevision.objECAD.Boards[0].nNotes.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(595) + " (" + objCurrentRevision.objECAD.Boards[0].nNotes.ToString() + ")";
                    }
                }
                else
                {
                    if (objCurrentRevision.objECAD.Boards[0].Notes[cpt - 1].IsFilteredOut())
                    {
                        childnode.ImageIndex = 36;
                        childnode.SelectedImageIndex = 36;
                    }
                    else
                    {
                        childnode.ImageIndex = 35;
                        childnode.SelectedImageIndex = 35;
                    }
                    // Note nodes show the note's Text rather than a Name. The comparison skips the
                    // update when the text is unchanged.
                    if (refreshNames && (childnode.Text != objCurrentRevision.objECAD.Boards[0].Notes[cpt - 1].Text))
                    {
                        childnode.Text = objCurrentRevision.objECAD.Boards[0].Notes[cpt - 1].Text;
                        childnode.ToolTipText = objCurrentRevision.objECAD.Boards[0].Notes[cpt - 1].Text;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(exception.Message);
            }
        }

        /// <summary>
        /// Splits a tag of the form "rev,node,cpt,inst" with an optional fifth field into the ref
        /// arguments. For example, "3,X,5,0,7" gives rev 3, node "X", cpt 5, inst 0 and extr 7.
        /// With only four fields, extr keeps whatever value the caller passed in.
        /// </summary>
        private bool GetInfoFromTag(string TagIn, ref int rev, ref string node, ref int cpt, ref int inst, ref int extr)
        {
            try
            {
                string[] tagFields = TagIn.Split(new char[] { ',' });
                rev = Convert.ToInt32(tagFields[0]);
                // The fifth field is read before the second, so a tag with five fields but a bad
                // cpt or inst can still have updated rev and extr when the method fails.
                if (tagFields.Length == 5)
                {
                    extr = Convert.ToInt32(tagFields[4]);
                }
                // Fields from index 1 onward are read after rev. A tag with fewer than four fields
                // throws here, and rev has already been written through its ref argument.
                node = tagFields[1];
                cpt = Convert.ToInt32(tagFields[2]);
                inst = Convert.ToInt32(tagFields[3]);
                return true;
            }
            catch
            {
                // Any parse or index failure is reported with the full tag and gives false. The
                // ref arguments can be partly updated at that point, so callers should check the
                // return value before using them.
                MessageBox.Show("Error getting info from tag " + TagIn);
                return false;
            }
        }

        /// <summary>
        /// Replaces the revisions object's selection with the items behind the given tree nodes,
        /// parsing each node's tag into its revision, node type, cpt, instance and optional fifth
        /// value. It returns false if any step throws.
        /// </summary>
        private bool AddNodesToSelectedItems(ArrayList nodes)
        {
            try
            {
                int rev;
                string nodeType;
                int cpt;
                int inst;
                int extr = 0;
                // The selection is cleared first, so this call sets a new selection rather than
                // adding to the old one. With an empty list, the selection simply ends up empty.
                this.objRevisions.ClearSelectedItems();
                foreach (TreeNode current in nodes)
                {
                    // Nodes without a Tag, for example nodes that only structure the tree, are
                    // skipped and add nothing.
                    if (current.Tag != null)
                    {
                        // This uses the same tag layout as GetInfoFromTag: revision, node, cpt,
                        // instance and an optional fifth value, 0 when it is absent.
                        string[] tagFields = current.Tag.ToString().Split(new char[] { ',' });
                        rev = Convert.ToInt32(tagFields[0]);
                        nodeType = tagFields[1];
                        cpt = Convert.ToInt32(tagFields[2]);
                        inst = Convert.ToInt32(tagFields[3]);
                        // extr is reset to 0 for each four-field tag, so a fifth value from an
                        // earlier node is not carried over to a later one.
                        if (tagFields.Length == 5)
                        {
                            extr = Convert.ToInt32(tagFields[4]);
                        }
                        else
                            extr = 0;
                        // Items are added in list order. A duplicate node in the list passes the
                        // same values twice, and AddSelectedItem decides what that means.
                        this.objRevisions.AddSelectedItem(rev, nodeType, cpt, inst, extr);
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                // An error part way through leaves the selection holding the items added before
                // it, since the clear above has already run.
                MessageBox.Show("Error in AddNodesToSelectedItems " + exception.ToString());
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Shows the context menu for whichever tree is on screen. It passes the event arguments on
        /// so the shared handler can work on the same opening event.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // The full tree and the filtered tree are shown alternately. When tvECAD is hidden,
            // the menu is built for tvECADFiltered.
            if (this.tvECAD.Visible)
            {
                this.DisplayTreeViewContextMenu(this.tvECAD, e);
            }
            else
            {
                this.DisplayTreeViewContextMenu(this.tvECADFiltered, e);
            }
        }
    }
}

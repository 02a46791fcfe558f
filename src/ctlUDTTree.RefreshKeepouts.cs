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
            // Refreshes one keepout tree node. cpt 0 means the group header for keepoutType, and
            // cpt n above 0 means the item at index n-1 of the matching board collection. Only the
            // first board is read. Any exception is shown in a message box and swallowed, so the
            // node may be left with a new icon but its old text.
            try
            {
                clsKeepout obj;
                // The header node gets a group icon and "label (count)" text; for example, a count
                // of 7 gives "label (7)".
                if (cpt == 0)
                {
                    // In revision mode the group icon comes from the revision status and the
                    // filter state is not consulted. Outside revision mode, filtering decides the
                    // icon.
                    if (lShowRevisions)
                    {
                        switch (objCurrentRevision.AreAllKeepoutsAccepted(keepoutType))
                        {
                            case clsInstance.RevisionStatus.Added:
                                childNode.ImageIndex = 0x40;
                                childNode.SelectedImageIndex = 0x40;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childNode.ImageIndex = 0x3f;
                                childNode.SelectedImageIndex = 0x3f;
                                // ForeColor is changed only for deleted entries. No other branch
                                // here sets it, so otherwise the node keeps whatever colour it
                                // already had.
                                childNode.ForeColor = Color.Gray;
                                break;

                            default:
                                childNode.ImageIndex = 0x11;
                                childNode.SelectedImageIndex = 0x11;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].AreAllKeepoutsFiltered(keepoutType))
                    {
                        childNode.ImageIndex = 0x1c;
                        childNode.SelectedImageIndex = 0x1c;
                    }
                    else
                    {
                        childNode.ImageIndex = 0x11;
                        childNode.SelectedImageIndex = 0x11;
                    }
                    if (refreshNames)
                    {
                        // nComponentsOfType fills num through ref, but the value is not used here.
                        int num = 0;
                        string str = "";
                        switch (keepoutType)
                        {
                            case clsBaseComponent.ComponentType.ctKeepoutClearance:
                                str = cwLanguage.clsLanguage.langStr(0x478);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutCompOutline:
                                str = cwLanguage.clsLanguage.langStr(0x246);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutHole:
                                str = cwLanguage.clsLanguage.langStr(0x24c);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutOtherOutline:
                                str = cwLanguage.clsLanguage.langStr(0x24f);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutRouteKeepin:
                                str = cwLanguage.clsLanguage.langStr(0x24e);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutRouteKeepout:
                                str = cwLanguage.clsLanguage.langStr(0x247);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutSilkscreen:
                                str = cwLanguage.clsLanguage.langStr(0x24b);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutTestPoint:
                                str = cwLanguage.clsLanguage.langStr(0x24a);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutTrace:
                                str = cwLanguage.clsLanguage.langStr(0x249);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutVia:
                                str = cwLanguage.clsLanguage.langStr(0x248);
                                break;

                            case clsBaseComponent.ComponentType.ctKeepoutSolderMask:
                                str = cwLanguage.clsLanguage.langStr(0xa97);
                                break;

                            default:
                                str = cwLanguage.clsLanguage.langStr(0x24d);
                                break;
                        }
                        // The count is read fresh from the first board each time names are
                        // refreshed, so the header always shows the current number for this
                        // keepout type.
                        childNode.Text = str + " (" + objCurrentRevision.objECAD.Boards[0].nComponentsOfType(keepoutType, ref num).ToString() + ")";
                    }
                }
                else
                {
                    // Each keepout type reads its own board collection with a one-based cpt. A cpt
                    // beyond the collection size throws and ends in the message box. Any type not
                    // listed reads CompKeepIns.
                    switch (keepoutType)
                    {
                        case clsBaseComponent.ComponentType.ctKeepoutClearance:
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
                            obj = objCurrentRevision.objECAD.Boards[0].CompKeepIns[cpt - 1];
                            break;
                    }
                    if (lShowRevisions)
                    {
                        // Revision icons and the tooltip use only the first instance, so the item
                        // must have at least one instance.
                        switch (obj.Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childNode.ImageIndex = 0x3d;
                                childNode.SelectedImageIndex = 0x3d;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childNode.ImageIndex = 0x3e;
                                childNode.SelectedImageIndex = 0x3e;
                                childNode.ForeColor = Color.Gray;
                                break;

                            default:
                                // A status other than added or deleted falls through to the change
                                // kind. Modified and any unlisted change kind share the plain item
                                // icon.
                                switch (obj.Instances[0].Changed)
                                {
                                    case clsInstance.InstanceChanged.Moved:
                                        childNode.ImageIndex = 0x2d;
                                        childNode.SelectedImageIndex = 0x2d;
                                        break;

                                    case clsInstance.InstanceChanged.Rotated:
                                        childNode.ImageIndex = 0x2c;
                                        childNode.SelectedImageIndex = 0x2c;
                                        break;

                                    case clsInstance.InstanceChanged.Resized:
                                        childNode.ImageIndex = 0x2e;
                                        childNode.SelectedImageIndex = 0x2e;
                                        break;

                                    case clsInstance.InstanceChanged.Modified:
                                        childNode.ImageIndex = 0x13;
                                        childNode.SelectedImageIndex = 0x13;
                                        break;

                                    default:
                                        childNode.ImageIndex = 0x13;
                                        childNode.SelectedImageIndex = 0x13;
                                        break;
                                }
                                break;
                        }
                        // The tooltip is set only in revision mode; otherwise the previous tooltip
                        // stays.
                        childNode.ToolTipText = GetTooltipTextFromNotes(obj.Instances[0], false);
                    }
                    else if (obj.IsFilteredOut())
                    {
                        childNode.ImageIndex = 0x14;
                        childNode.SelectedImageIndex = 0x14;
                    }
                    else
                    {
                        childNode.ImageIndex = 0x13;
                        childNode.SelectedImageIndex = 0x13;
                    }
                    if (refreshNames)
                    {
                        // Keepout names are assigned every time, whereas the other item types
                        // compare the text first.
                        childNode.Text = obj.Name;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBoxEx.Show(exception.Message);
            }
        }

        /// <summary>
        /// Refreshes one trace node using the same cpt convention as the keepout refresh: 0 is the
        /// header showing the trace count, and n is Traces[n-1]. Errors are shown and swallowed.
        /// </summary>
        private void RefreshTraceNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    // The header icon depends only on filtering, even in revision mode.
                    if (objCurrentRevision.objECAD.Boards[0].AreAllTracesFilteredOut())
                    {
                        childnode.ImageIndex = 0x1d;
                        childnode.SelectedImageIndex = 0x1d;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x15;
                        childnode.SelectedImageIndex = 0x15;
                    }
                    if (refreshNames)
                    {
                        childnode.Text = cwLanguage.clsLanguage.langStr(0x250) + " (" + objCurrentRevision.objECAD.Boards[0].nTraces.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(0x250) + " (" + objCurrentRevision.objECAD.Boards[0].nTraces.ToString() + ")";
                    }
                }
                else
                {
                    // In revision mode the filter check is skipped, so a filtered trace does not
                    // get the filtered icon.
                    if (lShowRevisions)
                    {
                        switch (objCurrentRevision.objECAD.Boards[0].Traces[cpt - 1].Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childnode.ImageIndex = 0x16;
                                childnode.SelectedImageIndex = 0x16;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childnode.ImageIndex = 0x16;
                                childnode.SelectedImageIndex = 0x16;
                                break;

                            default:
                                childnode.ImageIndex = 0x16;
                                childnode.SelectedImageIndex = 0x16;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].Traces[cpt - 1].IsFilteredOut())
                    {
                        childnode.ImageIndex = 0x1e;
                        childnode.SelectedImageIndex = 0x1e;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x16;
                        childnode.SelectedImageIndex = 0x16;
                    }
                    // Comparing first avoids rewriting a node whose name already matches. Text and
                    // tooltip are changed together.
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
        /// Refreshes one pad node: cpt 0 is the header showing the pad count, and n is Pads[n-1].
        /// Errors are shown and swallowed.
        /// </summary>
        private void RefreshPadNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    // The header icon depends only on filtering, even in revision mode.
                    if (objCurrentRevision.objECAD.Boards[0].AreAllPadsFilteredOut())
                    {
                        childnode.ImageIndex = 0x1f;
                        childnode.SelectedImageIndex = 0x1f;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x17;
                        childnode.SelectedImageIndex = 0x17;
                    }
                    if (refreshNames)
                    {
                        childnode.Text = cwLanguage.clsLanguage.langStr(0x251) + " (" + objCurrentRevision.objECAD.Boards[0].nPads.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(0x251) + " (" + objCurrentRevision.objECAD.Boards[0].nPads.ToString() + ")";
                    }
                }
                else
                {
                    // In revision mode the filter check is skipped, so a filtered pad does not get
                    // the filtered icon.
                    if (lShowRevisions)
                    {
                        switch (objCurrentRevision.objECAD.Boards[0].Pads[cpt - 1].Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childnode.ImageIndex = 0x18;
                                childnode.SelectedImageIndex = 0x18;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childnode.ImageIndex = 0x18;
                                childnode.SelectedImageIndex = 0x18;
                                break;

                            default:
                                childnode.ImageIndex = 0x18;
                                childnode.SelectedImageIndex = 0x18;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].Pads[cpt - 1].IsFilteredOut())
                    {
                        childnode.ImageIndex = 0x20;
                        childnode.SelectedImageIndex = 0x20;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x18;
                        childnode.SelectedImageIndex = 0x18;
                    }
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
        /// Refreshes one via node: cpt 0 is the header showing the via count, and n is Vias[n-1].
        /// Header and items share the same two icon indexes, one for filtered and one for
        /// unfiltered.
        /// </summary>
        private void RefreshViaNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    if (objCurrentRevision.objECAD.Boards[0].AreAllViasFilteredOut())
                    {
                        childnode.ImageIndex = 0x4a;
                        childnode.SelectedImageIndex = 0x4a;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x49;
                        childnode.SelectedImageIndex = 0x49;
                    }
                    if (refreshNames)
                    {
                        childnode.Text = cwLanguage.clsLanguage.langStr(0x5e4) + " (" + objCurrentRevision.objECAD.Boards[0].nVias.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(0x5e4) + " (" + objCurrentRevision.objECAD.Boards[0].nVias.ToString() + ")";
                    }
                }
                else
                {
                    // In revision mode the filter check is skipped, so a filtered via does not get
                    // the filtered icon.
                    if (lShowRevisions)
                    {
                        switch (objCurrentRevision.objECAD.Boards[0].Vias[cpt - 1].Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childnode.ImageIndex = 0x49;
                                childnode.SelectedImageIndex = 0x49;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childnode.ImageIndex = 0x49;
                                childnode.SelectedImageIndex = 0x49;
                                break;

                            default:
                                childnode.ImageIndex = 0x49;
                                childnode.SelectedImageIndex = 0x49;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].Vias[cpt - 1].IsFilteredOut())
                    {
                        childnode.ImageIndex = 0x4a;
                        childnode.SelectedImageIndex = 0x4a;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x49;
                        childnode.SelectedImageIndex = 0x49;
                    }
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
        /// Refreshes one filled-area node: cpt 0 is the header showing the filled-area count, and n
        /// is FilledAreas[n-1]. Errors are shown and swallowed.
        /// </summary>
        private void RefreshFilledAreaNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    if (objCurrentRevision.objECAD.Boards[0].AreAllFilledAreasFilteredOut())
                    {
                        childnode.ImageIndex = 0x21;
                        childnode.SelectedImageIndex = 0x21;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x19;
                        childnode.SelectedImageIndex = 0x19;
                    }
                    if (refreshNames)
                    {
                        childnode.Text = cwLanguage.clsLanguage.langStr(0x252) + " (" + objCurrentRevision.objECAD.Boards[0].nFilledAreas.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(0x252) + " (" + objCurrentRevision.objECAD.Boards[0].nFilledAreas.ToString() + ")";
                    }
                }
                else
                {
                    // In revision mode the filter check is skipped, so a filtered filled area does
                    // not get the filtered icon.
                    if (lShowRevisions)
                    {
                        switch (objCurrentRevision.objECAD.Boards[0].FilledAreas[cpt - 1].Instances[0].Status)
                        {
                            case clsInstance.RevisionStatus.Added:
                                childnode.ImageIndex = 0x1a;
                                childnode.SelectedImageIndex = 0x1a;
                                break;

                            case clsInstance.RevisionStatus.Deleted:
                                childnode.ImageIndex = 0x1a;
                                childnode.SelectedImageIndex = 0x1a;
                                break;

                            default:
                                childnode.ImageIndex = 0x1a;
                                childnode.SelectedImageIndex = 0x1a;
                                break;
                        }
                    }
                    else if (objCurrentRevision.objECAD.Boards[0].FilledAreas[cpt - 1].IsFilteredOut())
                    {
                        childnode.ImageIndex = 0x22;
                        childnode.SelectedImageIndex = 0x22;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x1a;
                        childnode.SelectedImageIndex = 0x1a;
                    }
                    // Only the text is compared and replaced here; the item tooltip is not
                    // touched.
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
        /// Refreshes one note node: cpt 0 is the header showing the note count, and n is
        /// Notes[n-1]. Notes have no revision branch, so their icons reflect filtering only,
        /// whatever lShowRevisions is. Header and items share the same two icons.
        /// </summary>
        private void RefreshAnnotationNode(clsRevision objCurrentRevision, int cpt, TreeNode childnode, bool refreshNames)
        {
            try
            {
                if (cpt == 0)
                {
                    if (objCurrentRevision.objECAD.Boards[0].AreAllNotesFiltered())
                    {
                        childnode.ImageIndex = 0x24;
                        childnode.SelectedImageIndex = 0x24;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x23;
                        childnode.SelectedImageIndex = 0x23;
                    }
                    if (refreshNames)
                    {
                        childnode.Text = cwLanguage.clsLanguage.langStr(0x253) + " (" + objCurrentRevision.objECAD.Boards[0].nNotes.ToString() + ")";
                        childnode.ToolTipText = cwLanguage.clsLanguage.langStr(0x253) + " (" + objCurrentRevision.objECAD.Boards[0].nNotes.ToString() + ")";
                    }
                }
                else
                {
                    if (objCurrentRevision.objECAD.Boards[0].Notes[cpt - 1].IsFilteredOut())
                    {
                        childnode.ImageIndex = 0x24;
                        childnode.SelectedImageIndex = 0x24;
                    }
                    else
                    {
                        childnode.ImageIndex = 0x23;
                        childnode.SelectedImageIndex = 0x23;
                    }
                    // Notes are labelled with their Text instead of a name. The comparison skips
                    // rewriting unchanged nodes.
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
        /// Parses a node tag of the form "rev,node,cpt,inst" with an optional fifth field, extr.
        /// For example, "3,abc,5,0,2" gives rev 3, node "abc", cpt 5, inst 0 and extr 2. If the tag
        /// has fewer than four fields, or a numeric field does not parse, it shows a message and
        /// returns false.
        /// </summary>
        private bool GetInfoFromTag(string TagIn, ref int rev, ref string node, ref int cpt, ref int inst, ref int extr)
        {
            try
            {
                string[] strArray = TagIn.Split(new char[] { ',' });
                // Fields are assigned as they are parsed. On failure, the ref outputs parsed
                // before the bad field already hold new values even though false is returned.
                rev = Convert.ToInt32(strArray[0]);
                // extr is written only when a fifth field is present. With four fields, the
                // caller's value passes through unchanged.
                if (strArray.Length == 5)
                {
                    extr = Convert.ToInt32(strArray[4]);
                }
                node = strArray[1];
                cpt = Convert.ToInt32(strArray[2]);
                inst = Convert.ToInt32(strArray[3]);
                return true;
            }
            catch
            {
                MessageBox.Show("Error getting info from tag " + TagIn);
                return false;
            }
        }

        private bool AddNodesToSelectedItems(ArrayList nodes)
        {
            try
            {
                int num;
                string str;
                int num3;
                int num4;
                int num5 = 0;
                // The selection is cleared first, so the given nodes replace the selection rather
                // than add to it. If parsing fails partway, the selection holds only the nodes
                // handled before the failure.
                this.objRevisions.ClearSelectedItems();
                foreach (TreeNode current in nodes)
                {
                    // Nodes without a tag are skipped and add nothing to the selection.
                    if (current.Tag != null)
                    {
                        // This uses the same tag layout as GetInfoFromTag: revision, node, cpt,
                        // instance and an optional fifth value, 0 when it is absent.
                        string[] strArray = current.Tag.ToString().Split(new char[] { ',' });
                        num = Convert.ToInt32(strArray[0]);
                        str = strArray[1];
                        num3 = Convert.ToInt32(strArray[2]);
                        num4 = Convert.ToInt32(strArray[3]);
                        if (strArray.Length == 5)
                        {
                            num5 = Convert.ToInt32(strArray[4]);
                        }
                        else
                            num5 = 0;
                        this.objRevisions.AddSelectedItem(num, str, num3, num4, num5);
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error in AddNodesToSelectedItems " + exception.ToString());
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Both trees share this context menu. Only the visible tree is passed on, so the menu is
        /// chosen for the tree currently on screen.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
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

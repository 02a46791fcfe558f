/*
 * Sets the icon, and where asked the label and tooltip, of single tree nodes for plated holes,
 * non-plated holes, components with their instances, and the board with its extrusions, reading
 * everything from the first board of the given revision. Each refresh method takes a 1-based
 * index: 0 means the group node itself, and n means item n-1 of the board's collection (components
 * add a second index for instances). When lShowRevisions is set the icon follows the revision
 * status and change kind; otherwise it follows filtering, height and build status. Notes for
 * tooltips come from GetTooltipTextFromNotes, and any exception is shown in a message box instead
 * of being rethrown.
 */
using cwLanguage;
using cwOPTDEF;
using cwUDTDEF;
using DevComponents.DotNetBar;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace cwUDTTree
{
  public partial class ctlUDTTree : UserControl
  {
    /// <summary>
    /// Refreshes either one plated hole node (cpt &gt; 0, hole PlatedHoles[cpt - 1]) or the
    /// plated-hole group node (cpt == 0). Only the first instance of a hole is consulted for
    /// status, change kind and notes. nodeSuffix is the number shown in a generated name and is
    /// supplied by the caller independently of cpt.
    /// </summary>
    private void RefreshPlatedHoleNode(
      clsRevision objCurrentRevision,
      int cpt,
      TreeNode childnode,
      bool refreshNames,
      int nodeSuffix)
    {
      // Any failure, such as an index out of range on Boards, PlatedHoles, Instances or
      // Extrusions, ends in a message box, so the node can be left with its icon updated but its
      // label unchanged.
      try
      {
        // Index mapping example: cpt = 3 reads PlatedHoles[2], the third hole; cpt = 0 goes to the
        // group branch below.
        if (cpt > 0)
        {
          if (this.lShowRevisions)
          {
            // In revision mode, only Pending is split further by change kind; Rejected has its own
            // icon, and any other status (for example Accepted) falls to the default icon.
            switch (objCurrentRevision.objECAD.Boards[0].PlatedHoles[cpt - 1].Instances[0].Status)
            {
              case clsInstance.RevisionStatus.Pending:
                switch (objCurrentRevision.objECAD.Boards[0].PlatedHoles[cpt - 1].Instances[0].Changed)
                {
                  case clsInstance.InstanceChanged.Added:
                    childnode.ImageIndex = 51;
                    childnode.SelectedImageIndex = 51;
                    break;
                  case clsInstance.InstanceChanged.Removed:
                    childnode.ImageIndex = 50;
                    childnode.SelectedImageIndex = 50;
                    break;
                  case clsInstance.InstanceChanged.Moved:
                    childnode.ImageIndex = 52;
                    childnode.SelectedImageIndex = 52;
                    break;
                  default:
                    childnode.ImageIndex = 12;
                    childnode.SelectedImageIndex = 12;
                    break;
                }
                break;
              case clsInstance.RevisionStatus.Rejected:
                childnode.ImageIndex = 57;
                childnode.SelectedImageIndex = 57;
                break;
              default:
                childnode.ImageIndex = 60;
                childnode.SelectedImageIndex = 60;
                break;
            }
          }
          else if (objCurrentRevision.objECAD.Boards[0].PlatedHoles[cpt - 1].IsFilteredOut())
          {
            childnode.ImageIndex = 14;
            childnode.SelectedImageIndex = 14;
          }
          else
          {
            childnode.ImageIndex = 12;
            childnode.SelectedImageIndex = 12;
          }
          if (refreshNames)
          {
            string label;
            // The base label depends on the segment count of the first extrusion of the hole
            // shape: exactly 1 picks string 1571, and any other count, including 0, picks 1572.
            if (objCurrentRevision.objECAD.Boards[0].PlatedHoles[cpt - 1].Shape.Extrusions[0].nLineSegments == 1)
              label = clsLanguage.langStr(1571);
            else
              label = clsLanguage.langStr(1572);
            // With no custom name the text is generated, e.g. nodeSuffix 4 gives the chosen label
            // followed by " 4"; both Text and ToolTipText get the same value.
            if (objCurrentRevision.objECAD.Boards[0].PlatedHoles[cpt - 1].customName == null || objCurrentRevision.objECAD.Boards[0].PlatedHoles[cpt - 1].customName == "")
            {
              childnode.Text = label + " " + nodeSuffix.ToString();
              childnode.ToolTipText = label + " " + nodeSuffix.ToString();
            }
            else
            {
              childnode.Text = objCurrentRevision.objECAD.Boards[0].PlatedHoles[cpt - 1].customName;
              childnode.ToolTipText = objCurrentRevision.objECAD.Boards[0].PlatedHoles[cpt - 1].customName;
            }
            // A user-defined name from the holes list replaces the text when the first entry that
            // has a non-empty userDefinedName and include set matches the current text by
            // CircuitWorksFeatureName. The current text can be a custom name, so custom names are
            // matched too. The tooltip is not touched here and keeps the name from before the
            // override.
            for (int index = 0; index < this.objTreeViewHolesList.listPlatedHoles.Count; ++index)
            {
              if (!string.IsNullOrEmpty(this.objTreeViewHolesList.listPlatedHoles[index].userDefinedName) && this.objTreeViewHolesList.listPlatedHoles[index].include && childnode.Text == this.objTreeViewHolesList.listPlatedHoles[index].CircuitWorksFeatureName)
              {
                childnode.Text = this.objTreeViewHolesList.listPlatedHoles[index].userDefinedName;
                break;
              }
            }
            // Notes are appended with a leading newline; when the instance has no notes an empty
            // string is appended and the tooltip stays as it is.
            childnode.ToolTipText = childnode.ToolTipText + this.GetTooltipTextFromNotes(objCurrentRevision.objECAD.Boards[0].PlatedHoles[cpt - 1].Instances[0], true);
          }
        }
        else
        {
          if (this.lShowRevisions)
          {
            // The group icon comes from the aggregate status of all plated holes (flag true, the
            // non-plated method passes false); statuses other than Accepted and Rejected get the
            // plain group icon.
            switch (objCurrentRevision.AreAllHolesAccepted(true))
            {
              case clsInstance.RevisionStatus.Accepted:
                childnode.ImageIndex = 65;
                childnode.SelectedImageIndex = 65;
                break;
              case clsInstance.RevisionStatus.Rejected:
                childnode.ImageIndex = 66;
                childnode.SelectedImageIndex = 66;
                // Rejected is the only branch that sets ForeColor; the other branches leave the
                // node's current color as it is.
                childnode.ForeColor = Color.Gray;
                break;
              default:
                childnode.ImageIndex = 10;
                childnode.SelectedImageIndex = 10;
                break;
            }
          }
          else if (objCurrentRevision.objECAD.Boards[0].AreAllHolesFilteredOut(true))
          {
            childnode.ImageIndex = 16;
            childnode.SelectedImageIndex = 16;
          }
          else
          {
            childnode.ImageIndex = 10;
            childnode.SelectedImageIndex = 10;
          }
          // The early return sits inside the try, so nothing after it runs. The group text is a
          // localized caption followed by the hole count, e.g. 12 holes give the caption followed
          // by " (12)".
          if (!refreshNames)
            return;
          childnode.Text = clsLanguage.langStr(579) + " (" + objCurrentRevision.objECAD.Boards[0].nPlatedHoles.ToString() + ")";
        }
      }
      catch (Exception ex)
      {
        MessageBoxEx.Show(ex.Message);
      }
    }

    /// <summary>
    /// Builds the note part of a tooltip from the instance's change note and response note. Null
    /// instance or no notes gives "". Example with change note "A" and response "B": addNewLine
    /// true gives newline + "Note: A" + newline + "Response: B", and false gives "Note: A" +
    /// newline + "Response: B". The hole methods pass true to append after a name, and the instance
    /// branch passes false because the result is the whole tooltip.
    /// </summary>
    private string GetTooltipTextFromNotes(clsInstance instance, bool addNewLine)
    {
      string tooltip = "";
      if (instance == null)
        return "";
      if (!string.IsNullOrEmpty(instance.EDMDChangeNote))
      {
        if (addNewLine)
          tooltip = Environment.NewLine;
        tooltip = tooltip + "Note: " + instance.EDMDChangeNote;
      }
      if (!string.IsNullOrEmpty(instance.EDMDResponseNote))
      {
        // A newline goes before the response when a change note already precedes it, or when the
        // caller asked for a leading newline. Both operands are plain bools, so the
        // non-short-circuit | changes nothing. With only a response note and addNewLine false, the
        // result is just "Response: B".
        if (!string.IsNullOrEmpty(tooltip) | addNewLine)
          tooltip += Environment.NewLine;
        tooltip = tooltip + "Response: " + instance.EDMDResponseNote;
      }
      return tooltip;
    }

    /// <summary>
    /// Same flow as RefreshPlatedHoleNode, but on NonPlatedHoles, its own set of icons, and the
    /// aggregate checks called with false. The user-defined name lookup below differs: it also
    /// applies to entries without the include check and rewrites the tooltip.
    /// </summary>
    private void RefreshNonPlatedHoleNode(
      clsRevision objCurrentRevision,
      int cpt,
      TreeNode childnode,
      bool refreshNames,
      int nodeSuffix)
    {
      try
      {
        if (cpt > 0)
        {
          if (this.lShowRevisions)
          {
            switch (objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[cpt - 1].Instances[0].Status)
            {
              case clsInstance.RevisionStatus.Pending:
                switch (objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[cpt - 1].Instances[0].Changed)
                {
                  case clsInstance.InstanceChanged.Added:
                    childnode.ImageIndex = 48;
                    childnode.SelectedImageIndex = 48;
                    break;
                  case clsInstance.InstanceChanged.Removed:
                    childnode.ImageIndex = 47;
                    childnode.SelectedImageIndex = 47;
                    break;
                  case clsInstance.InstanceChanged.Moved:
                    childnode.ImageIndex = 49;
                    childnode.SelectedImageIndex = 49;
                    break;
                  default:
                    childnode.ImageIndex = 11;
                    childnode.SelectedImageIndex = 11;
                    break;
                }
                break;
              case clsInstance.RevisionStatus.Rejected:
                childnode.ImageIndex = 58;
                childnode.SelectedImageIndex = 58;
                break;
              default:
                childnode.ImageIndex = 59;
                childnode.SelectedImageIndex = 59;
                break;
            }
          }
          else if (objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[cpt - 1].IsFilteredOut())
          {
            childnode.ImageIndex = 13;
            childnode.SelectedImageIndex = 13;
          }
          else
          {
            childnode.ImageIndex = 11;
            childnode.SelectedImageIndex = 11;
          }
          if (refreshNames)
          {
            string label;
            if (objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[cpt - 1].Shape.Extrusions[0].nLineSegments == 1)
              label = clsLanguage.langStr(1571);
            else
              label = clsLanguage.langStr(1572);
            if (objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[cpt - 1].customName == null || objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[cpt - 1].customName == "")
            {
              childnode.Text = label + " " + nodeSuffix.ToString();
              childnode.ToolTipText = label + " " + nodeSuffix.ToString();
            }
            else
            {
              childnode.Text = objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[cpt - 1].customName;
              childnode.ToolTipText = objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[cpt - 1].customName;
            }
            // The first entry with a non-empty userDefinedName whose CircuitWorksFeatureName
            // equals the current text replaces both text and tooltip. The notes are therefore
            // appended after the user-defined name. The include flag is not consulted.
            for (int index = 0; index < this.objTreeViewHolesList.listNonPlatedHoles.Count; ++index)
            {
              if (!string.IsNullOrEmpty(this.objTreeViewHolesList.listNonPlatedHoles[index].userDefinedName) && childnode.Text == this.objTreeViewHolesList.listNonPlatedHoles[index].CircuitWorksFeatureName)
              {
                childnode.Text = this.objTreeViewHolesList.listNonPlatedHoles[index].userDefinedName;
                childnode.ToolTipText = this.objTreeViewHolesList.listNonPlatedHoles[index].userDefinedName;
                break;
              }
            }
            childnode.ToolTipText = childnode.ToolTipText + this.GetTooltipTextFromNotes(objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[cpt - 1].Instances[0], true);
          }
        }
        else
        {
          if (this.lShowRevisions)
          {
            switch (objCurrentRevision.AreAllHolesAccepted(false))
            {
              case clsInstance.RevisionStatus.Accepted:
                childnode.ImageIndex = 68;
                childnode.SelectedImageIndex = 68;
                break;
              case clsInstance.RevisionStatus.Rejected:
                childnode.ImageIndex = 67;
                childnode.SelectedImageIndex = 67;
                childnode.ForeColor = Color.Gray;
                break;
              default:
                childnode.ImageIndex = 9;
                childnode.SelectedImageIndex = 9;
                break;
            }
          }
          else if (objCurrentRevision.objECAD.Boards[0].AreAllHolesFilteredOut(false))
          {
            childnode.ImageIndex = 15;
            childnode.SelectedImageIndex = 15;
          }
          else
          {
            childnode.ImageIndex = 9;
            childnode.SelectedImageIndex = 9;
          }
          if (!refreshNames)
            return;
          childnode.Text = clsLanguage.langStr(580) + " (" + objCurrentRevision.objECAD.Boards[0].nNonPlatedHoles.ToString() + ")";
        }
      }
      catch (Exception ex)
      {
        MessageBoxEx.Show(ex.Message);
      }
    }

    /// <summary>
    /// Index scheme: (cpt 0, inst 0) is the components group node, (cpt n, inst 0) is component
    /// Components[n - 1], and (cpt n, inst m) is instance Components[n - 1].Instances[m - 1]. An
    /// instance node therefore needs cpt &gt;= 1. refreshNames covers the group and component
    /// labels, while refreshRefDes covers only instance labels.
    /// </summary>
    private void RefreshComponentNode(
      clsRevision objCurrentRevision,
      int cpt,
      int inst,
      TreeNode childnode,
      bool refreshNames,
      bool refreshRefDes)
    {
      try
      {
        if (inst == 0)
        {
          if (cpt == 0)
          {
            if (this.lShowRevisions)
            {
              switch (objCurrentRevision.AreAllComponentsAccepted())
              {
                case clsInstance.RevisionStatus.Accepted:
                  childnode.ImageIndex = 55;
                  childnode.SelectedImageIndex = 55;
                  break;
                case clsInstance.RevisionStatus.Rejected:
                  childnode.ImageIndex = 56;
                  childnode.SelectedImageIndex = 56;
                  childnode.ForeColor = Color.Gray;
                  break;
                default:
                  childnode.ImageIndex = 1;
                  childnode.SelectedImageIndex = 1;
                  break;
              }
            }
            else if (objCurrentRevision.objECAD.Boards[0].AreAllComponentsFiltered())
            {
              childnode.ImageIndex = 27;
              childnode.SelectedImageIndex = 27;
            }
            else
            {
              childnode.ImageIndex = 1;
              childnode.SelectedImageIndex = 1;
            }
            if (!refreshNames)
              return;
            // The number in brackets comes from nComponentInstances() on the board, not from a
            // component count field.
            childnode.Text = clsLanguage.langStr(581) + " (" + objCurrentRevision.objECAD.Boards[0].nComponentInstances().ToString() + ")";
          }
          else
          {
            // The first icon pass uses an exact comparison of Height with 0.0. Non-zero height
            // picks by build status and connector type. Zero height picks only by connector type,
            // whatever the build status.
            if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Height != 0.0)
            {
              switch (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Buildstatus)
              {
                case clsBaseComponent.enmBuildStatus.OffStd:
                  if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Type == clsBaseComponent.ComponentType.Connector)
                  {
                    childnode.ImageIndex = 75;
                    childnode.SelectedImageIndex = 75;
                    break;
                  }
                  childnode.ImageIndex = 1;
                  childnode.SelectedImageIndex = 1;
                  break;
                case clsBaseComponent.enmBuildStatus.NonSTD:
                  if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Type == clsBaseComponent.ComponentType.Connector)
                  {
                    childnode.ImageIndex = 77;
                    childnode.SelectedImageIndex = 77;
                    break;
                  }
                  childnode.ImageIndex = 37;
                  childnode.SelectedImageIndex = 37;
                  break;
                default:
                  if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Type == clsBaseComponent.ComponentType.Connector)
                  {
                    childnode.ImageIndex = 78;
                    childnode.SelectedImageIndex = 78;
                    break;
                  }
                  childnode.ImageIndex = 2;
                  childnode.SelectedImageIndex = 2;
                  break;
              }
            }
            else if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Type == clsBaseComponent.ComponentType.Connector)
            {
              childnode.ImageIndex = 79;
              childnode.SelectedImageIndex = 79;
            }
            else
            {
              childnode.ImageIndex = 5;
              childnode.SelectedImageIndex = 5;
            }
            if (refreshNames)
            {
              // Primary option 1 shows the part number first; any other value shows the name.
              // Secondary option 0 adds nothing, 1 adds the name, and any other non-zero value
              // adds the part number. Example: primary 1, secondary 1, delimiter 2, part number
              // "P1" and name "C1" give "P1 (C1)".
              string label = cwOPTDEF.clsLocalOptions.Instance.TreeDisplayPrimary != 1 ? objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Name : objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].PartNumber;
              if (cwOPTDEF.clsLocalOptions.Instance.TreeDisplaySecondary != 0)
              {
                // Delimiter values: 1 is "-", 2 wraps in round brackets, 3 wraps in square
                // brackets, 4 is a space, 5 joins with nothing, and any other value uses "_".
                switch (cwOPTDEF.clsLocalOptions.Instance.TreeDisplayDelimiter)
                {
                  case 1:
                    if (cwOPTDEF.clsLocalOptions.Instance.TreeDisplaySecondary == 1)
                    {
                      label = label + "-" + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Name;
                      break;
                    }
                    label = label + "-" + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].PartNumber;
                    break;
                  case 2:
                    if (cwOPTDEF.clsLocalOptions.Instance.TreeDisplaySecondary == 1)
                    {
                      label = label + " (" + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Name + ")";
                      break;
                    }
                    label = label + " (" + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].PartNumber + ")";
                    break;
                  case 3:
                    if (cwOPTDEF.clsLocalOptions.Instance.TreeDisplaySecondary == 1)
                    {
                      label = label + " [" + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Name + "]";
                      break;
                    }
                    label = label + " [" + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].PartNumber + "]";
                    break;
                  case 4:
                    if (cwOPTDEF.clsLocalOptions.Instance.TreeDisplaySecondary == 1)
                    {
                      label = label + " " + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Name;
                      break;
                    }
                    label = label + " " + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].PartNumber;
                    break;
                  case 5:
                    if (cwOPTDEF.clsLocalOptions.Instance.TreeDisplaySecondary == 1)
                    {
                      label += objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Name;
                      break;
                    }
                    label += objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].PartNumber;
                    break;
                  default:
                    if (cwOPTDEF.clsLocalOptions.Instance.TreeDisplaySecondary == 1)
                    {
                      label = label + "_" + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Name;
                      break;
                    }
                    label = label + "_" + objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].PartNumber;
                    break;
                }
              }
              // The text is only assigned when the label differs, so an unchanged label is not
              // written back to the node.
              if (childnode.Text != label)
                childnode.Text = label;
            }
            // This second pass can overwrite the icon from the height and build status pass. In
            // revision mode only Accepted and Rejected replace it, and other aggregate statuses
            // keep the first-pass icon. Outside revision mode only a filtered component replaces
            // it.
            if (this.lShowRevisions)
            {
              switch (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].AreAllInstancesAccepted())
              {
                case clsInstance.RevisionStatus.Accepted:
                  childnode.ImageIndex = 55;
                  childnode.SelectedImageIndex = 55;
                  break;
                case clsInstance.RevisionStatus.Rejected:
                  childnode.ImageIndex = 56;
                  childnode.SelectedImageIndex = 56;
                  childnode.ForeColor = Color.Gray;
                  break;
              }
            }
            else if (objCurrentRevision.objECAD.Boards[0].AreCptInstancesFiltered(cpt - 1))
            {
              // For filtered components, connectors pick by whether the build status is Standard.
              // Other components use a separate pair of icons for the Standard and non-Standard
              // cases.
              if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Type == clsBaseComponent.ComponentType.Connector)
              {
                if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Buildstatus == clsBaseComponent.enmBuildStatus.Standard)
                {
                  childnode.ImageIndex = 86;
                  childnode.SelectedImageIndex = 86;
                }
                else
                {
                  childnode.ImageIndex = 76;
                  childnode.SelectedImageIndex = 76;
                }
              }
              else
              {
                switch (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Buildstatus)
                {
                  case clsBaseComponent.enmBuildStatus.Standard:
                    childnode.ImageIndex = 85;
                    childnode.SelectedImageIndex = 85;
                    break;
                  default:
                    childnode.ImageIndex = 27;
                    childnode.SelectedImageIndex = 27;
                    break;
                }
              }
            }
          }
        }
        else
        {
          // Instance node. In revision mode the instance status and change kind choose the icon,
          // and otherwise connector type and filtering choose it.
          if (this.lShowRevisions)
          {
            switch (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Instances[inst - 1].Status)
            {
              case clsInstance.RevisionStatus.Pending:
                switch (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Instances[inst - 1].Changed)
                {
                  case clsInstance.InstanceChanged.Added:
                    childnode.ImageIndex = 39;
                    childnode.SelectedImageIndex = 39;
                    break;
                  case clsInstance.InstanceChanged.Removed:
                    childnode.ImageIndex = 3;
                    childnode.SelectedImageIndex = 3;
                    break;
                  case clsInstance.InstanceChanged.Moved:
                    childnode.ImageIndex = 38;
                    childnode.SelectedImageIndex = 38;
                    break;
                  // PropertiesChanged shares its icon with Removed, which is also the icon an
                  // unfiltered non-connector instance gets outside revision mode.
                  case clsInstance.InstanceChanged.PropertiesChanged:
                    childnode.ImageIndex = 3;
                    childnode.SelectedImageIndex = 3;
                    break;
                  default:
                    childnode.ImageIndex = 1;
                    childnode.SelectedImageIndex = 1;
                    break;
                }
                break;
              case clsInstance.RevisionStatus.Rejected:
                childnode.ImageIndex = 56;
                childnode.SelectedImageIndex = 56;
                break;
              default:
                childnode.ImageIndex = 55;
                childnode.SelectedImageIndex = 55;
                break;
            }
            // The tooltip is replaced by the notes alone, with no leading newline. It is only set
            // in revision mode, so outside it the node keeps whatever tooltip it had.
            childnode.ToolTipText = this.GetTooltipTextFromNotes(objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Instances[inst - 1], false);
          }
          else if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Type == clsBaseComponent.ComponentType.Connector)
          {
            if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Instances[inst - 1].IsFilteredOut())
            {
              childnode.ImageIndex = 80;
              childnode.SelectedImageIndex = 80;
            }
            else
            {
              childnode.ImageIndex = 81;
              childnode.SelectedImageIndex = 81;
            }
          }
          else if (objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Instances[inst - 1].IsFilteredOut())
          {
            childnode.ImageIndex = 4;
            childnode.SelectedImageIndex = 4;
          }
          else
          {
            childnode.ImageIndex = 3;
            childnode.SelectedImageIndex = 3;
          }
          // The RefDes is written only when asked for and only when it differs from the current
          // text.
          if (refreshRefDes && childnode.Text != objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Instances[inst - 1].RefDes)
            childnode.Text = objCurrentRevision.objECAD.Boards[0].Components[cpt - 1].Instances[inst - 1].RefDes;
        }
      }
      catch (Exception ex)
      {
        // Unlike the other refresh methods, this one shows the full exception text with its stack
        // trace, prefixed with the method name.
        MessageBoxEx.Show("Error in tree ctlUDTTree RefreshComponentNode: " + ex.ToString());
      }
    }

    /// <summary>
    /// Refreshes the board node (ext == 0) or one of its extrusion nodes (ext &gt; 0,
    /// Shape.Extrusions[ext - 1]). Only icons are changed here, never text or tooltip.
    /// </summary>
    private void RefreshBoardNode(clsRevision objCurrentRevision, int ext, TreeNode childnode)
    {
      try
      {
        if (ext == 0)
        {
          if (this.lShowRevisions)
          {
            // In revision mode both the board node and every extrusion node follow the board's own
            // status. An individual extrusion has no status of its own here.
            switch (objCurrentRevision.objECAD.Boards[0].Status)
            {
              case clsInstance.RevisionStatus.Accepted:
                childnode.ImageIndex = 69;
                childnode.SelectedImageIndex = 69;
                break;
              case clsInstance.RevisionStatus.Rejected:
                childnode.ImageIndex = 70;
                childnode.SelectedImageIndex = 70;
                break;
              default:
                childnode.ImageIndex = 8;
                childnode.SelectedImageIndex = 8;
                break;
            }
          }
          else if (objCurrentRevision.objECAD.Boards[0].Height == 0.0)
          {
            childnode.ImageIndex = 7;
            childnode.SelectedImageIndex = 7;
          }
          else if (objCurrentRevision.objECAD.Boards[0].Buildstatus == clsBaseComponent.enmBuildStatus.Standard)
          {
            childnode.ImageIndex = 6;
            childnode.SelectedImageIndex = 6;
          }
          else
          {
            childnode.ImageIndex = 8;
            childnode.SelectedImageIndex = 8;
          }
        }
        else
        {
          if (this.lShowRevisions)
          {
            switch (objCurrentRevision.objECAD.Boards[0].Status)
            {
              case clsInstance.RevisionStatus.Accepted:
                childnode.ImageIndex = 61;
                childnode.SelectedImageIndex = 61;
                break;
              case clsInstance.RevisionStatus.Rejected:
                childnode.ImageIndex = 62;
                childnode.SelectedImageIndex = 62;
                break;
              default:
                childnode.ImageIndex = 19;
                childnode.SelectedImageIndex = 19;
                break;
            }
          }
          else if (objCurrentRevision.objECAD.Boards[0].Shape.Extrusions[ext - 1].IsFilteredOut())
          {
            childnode.ImageIndex = 20;
            childnode.SelectedImageIndex = 20;
          }
          else
          {
            childnode.ImageIndex = 19;
            childnode.SelectedImageIndex = 19;
          }
        }
      }
      catch (Exception ex)
      {
        MessageBoxEx.Show(ex.Message);
      }
    }
  }
}

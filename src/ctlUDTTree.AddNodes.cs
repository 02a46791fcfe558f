/*
 * Builds and refreshes the ECAD part of the control's tree view for a revision: board shape,
 * layers, holes, traces, pads, vias, filled areas, components, annotations and keepouts. Each kind
 * gets a group node, or nodes placed straight under the caller's parent, with one child per item.
 * Every node's Tag is a comma-separated string that starts with the revision number and a
 * two-letter type code, followed by item and instance numbers. RecurseNodes and UpdateHoleNames
 * later read those tags back through GetInfoFromTag to find the model element a node shows. For
 * holes, traces, pads, vias, filled areas, component instances and keepouts, the element's first
 * instance also stores its tree node in its own Tag, so model and tree point at each other.
 * Revision numbers below 2 resolve to objRevisions.latest and higher numbers to
 * objRevisions.Revisions[number - 2], so the Add and Refresh calls must use the same numbering.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using cwLanguage;
using static cwLanguage.clsLanguage;
using cwOPTDEF;
using cwUDTDEF;
using DevComponents.DotNetBar;
namespace cwUDTTree
{
    public partial class ctlUDTTree : UserControl
    {
        /// <summary>
        /// Adds one group node per non-empty board element kind under ParentNodeIn, in a fixed
        /// order: shape, layers, non-plated holes, plated holes, traces, pads, vias, filled areas.
        /// Each group is followed by a child per item. Only the first board, Boards[0], is read.
        /// Item numbers in tags are 1-based (j + 1), and the Refresh helpers take 0 to mean the
        /// group node itself, so item j of a list is refreshed as j + 1.
        /// </summary>
        private void AddBoardNodes(ref TreeNode ParentNodeIn, ref clsRevision objRevisionIn, int RevNo)
        {
            try
            {
                // In builder mode the groups are built even when nBoards is 0. Any exception
                // below is swallowed, so the groups after a failing one are simply missing.
                if ((objRevisionIn.objECAD != null) && ((lDisplayMode == (byte)clsSelectionManager.DisplayMode.cwBuilder) | (objRevisionIn.objECAD.nBoards > 0)))
                {
                    // add a node representing the board shape
                    if (objRevisionIn.objECAD.Boards[0].Shape.nExtrusions > 0)
                    {
                        // RefreshBoardNode is called with index 0 first, and Text is then
                        // overwritten with langStr(596), so the fixed caption replaces whatever
                        // the refresh wrote.
                        TreeNode boardsNode = new TreeNode();
                        RefreshBoardNode(objRevisionIn, 0, boardsNode);
                        boardsNode.Text = langStr(596);
                        boardsNode.Tag = RevNo.ToString() + ",BO,0,0"; // revision,type(board),0,0
                        ParentNodeIn.Nodes.Add(boardsNode);

                        // One child per extrusion. Its tag carries an extra fifth field with the
                        // 1-based extrusion number, e.g. revision 3 and j = 0 give "3,BO,1,1,1".
                        for (int j = 0; j <= objRevisionIn.objECAD.Boards[0].Shape.nExtrusions - 1; j++)
                        {
                            TreeNode extrusionNode = new TreeNode();
                            RefreshBoardNode(objRevisionIn, j + 1, extrusionNode);
                            extrusionNode.Tag = RevNo.ToString() + ",BO,1,1," + (j + 1).ToString(); // revision,type(board),1,1,extrusion
                            // Text and tooltip are set after RefreshBoardNode, so each extrusion
                            // node ends up showing one of the two captions chosen by ExtrudeType:
                            // the extruded one or, for any other type, the cutout one.
                            if (objRevisionIn.objECAD.Boards[0].Shape.Extrusions[j].ExtrudeType == clsExtrusion.enmExtrudeType.ExtrudeExtruded)
                            {
                                extrusionNode.ToolTipText = langStr(939);
                                extrusionNode.Text = langStr(939); // extruded
                            }
                            else
                            {
                                extrusionNode.ToolTipText = langStr(940);
                                extrusionNode.Text = langStr(940); // cutout
                            }
                            boardsNode.Nodes.Add(extrusionNode);
                        }
                    }

                    // add a node representing layers
                    if (objRevisionIn.objECAD.nLayers > 0)
                    {
                        TreeNode layersNode = new TreeNode();
                        // Passing layer 0 makes RefreshLayerNode treat this node as the group
                        // header, which gets the caption with the layer count.
                        RefreshLayerNode(objRevisionIn, 0, layersNode, true);
                        layersNode.Tag = RevNo.ToString() + ",LY,0,0"; // revision,type(layers),0,0
                        ParentNodeIn.Nodes.Add(layersNode);

                        for (int j = 0; j <= objRevisionIn.objECAD.nLayers - 1; j++)
                        {
                            TreeNode childnode = new TreeNode();
                            RefreshLayerNode(objRevisionIn, j + 1, childnode, true);
                            childnode.Tag = RevNo.ToString() + ",LY," + (j + 1).ToString() + ",0"; // revision,type(layer),no,side
                            // The tooltip is always the raw layer name from Layers[j], set after
                            // the refresh, whatever text the refresh chose.
                            childnode.ToolTipText = objRevisionIn.objECAD.Layers[j].name;
                            layersNode.Nodes.Add(childnode);
                        }
                    }

                    // add a node representing non plated holes
                    if (objRevisionIn.objECAD.Boards[0].nNonPlatedHoles > 0)
                    {
                        // idxHoles is the display number used for hole captions and runs
                        // separately from j. It starts at 1 and skips every number whose generated
                        // name and type keys IsHoleExcluded reports for listNonPlatedHoles. It
                        // then advances once more after each hole is shown.
                        int idxHoles = 1;
                        TreeNode groupNode = new TreeNode();
                        RefreshNonPlatedHoleNode(objRevisionIn, 0, groupNode, true, idxHoles);
                        groupNode.Tag = RevNo.ToString() + ",NH,0,0"; // revision,type(non plated hole),no,side
                        ParentNodeIn.Nodes.Add(groupNode);

                        for (int j = 0; j <= objRevisionIn.objECAD.Boards[0].nNonPlatedHoles - 1; j++)
                        {
                            bool boolHoleExcluded = true;
                            TreeNode childnode = new TreeNode();
                            // Example: if numbers 1 and 2 are excluded, the first hole (j = 0)
                            // loops until idxHoles is 3 and is captioned with 3. The next hole
                            // starts checking at 4.
                            while (boolHoleExcluded)
                            {
                                string strNameKey = cwLanguage.clsLanguage.langStr(1571) + " " + idxHoles.ToString();
                                string strTypeKey = cwLanguage.clsLanguage.langStr(1572) + " " + idxHoles.ToString();
                                // The keys are langStr(1571) and langStr(1572) followed by a space
                                // and the number, so matches depend on the current language
                                // strings.
                                boolHoleExcluded = IsHoleExcluded(ref objTreeViewHolesList.listNonPlatedHoles, ref strNameKey, ref strTypeKey);
                                if (boolHoleExcluded)
                                {
                                    idxHoles++;
                                }
                            }
                            // The element index j + 1 and the display number idxHoles are passed
                            // separately, because they differ once any number has been skipped.
                            RefreshNonPlatedHoleNode(objRevisionIn, j + 1, childnode, true, idxHoles);
                            idxHoles++;
                            childnode.Tag = RevNo.ToString() + ",NH," + (j + 1).ToString() + ",0"; // revision,type(hole),no,side
                            groupNode.Nodes.Add(childnode);
                            // TreeNode.FullPath is only available once the node sits in a
                            // TreeView, so Name is set after the Add. If the parent is not yet in
                            // a tree, the exception ends the method through the empty catch.
                            childnode.Name = childnode.FullPath;
                            // update the detail in the view list with the treenode instance
                            objRevisionIn.objECAD.Boards[0].NonPlatedHoles[j].Instances[0].Tag = childnode;
                        }
                    }
                    // add a node representing plated holes
                    if ((objRevisionIn.objECAD.Boards[0].nPlatedHoles > 0))
                    {
                        int idxHoles = 1;
                        TreeNode groupNode = new TreeNode();
                        // Unlike the non-plated group, the plated-hole group is refreshed with a
                        // display number of 0 rather than idxHoles.
                        RefreshPlatedHoleNode(objRevisionIn, 0, groupNode, true, 0);
                        groupNode.Tag = RevNo.ToString() + ",PH,0,0"; // revision,type(plated hole),no,side
                        ParentNodeIn.Nodes.Add(groupNode);

                        // This uses the same skipping scheme as the non-plated holes, but against
                        // listPlatedHoles and with its own idxHoles starting again at 1. The two
                        // kinds therefore number independently.
                        for (int j = 0; j <= objRevisionIn.objECAD.Boards[0].nPlatedHoles - 1; j++)
                        {
                            bool boolHoleExcluded = true;
                            TreeNode childnode = new TreeNode();
                            while (boolHoleExcluded)
                            {
                                string strNameKey = cwLanguage.clsLanguage.langStr(1571) + " " + idxHoles.ToString();
                                string strTypeKey = cwLanguage.clsLanguage.langStr(1572) + " " + idxHoles.ToString();
                                boolHoleExcluded = IsHoleExcluded(ref objTreeViewHolesList.listPlatedHoles, ref strNameKey, ref strTypeKey);
                                if (boolHoleExcluded)
                                {
                                    idxHoles++;
                                }
                            }
                            RefreshPlatedHoleNode(objRevisionIn, j + 1, childnode, true, idxHoles);
                            idxHoles++;
                            childnode.Tag = RevNo.ToString() + ",PH," + (j + 1).ToString() + ",0"; // revision,type(hole),no,side
                            groupNode.Nodes.Add(childnode);
                            childnode.Name = childnode.FullPath;
                            // update the detail in the view list with the treenode instance
                            objRevisionIn.objECAD.Boards[0].PlatedHoles[j].Instances[0].Tag = childnode;
                        }
                    }

                    // add a node representing traces
                    if ((objRevisionIn.objECAD.Boards[0].nTraces > 0))
                    {
                        // Traces, pads, vias and filled areas below all follow one pattern. The
                        // group is refreshed with index 0 and tagged with a trailing "0,0". Each
                        // child is refreshed with j + 1, named by its FullPath after being added,
                        // and linked from Instances[0].Tag of its element.
                        TreeNode groupNode = new TreeNode();
                        RefreshTraceNode(objRevisionIn, 0, groupNode, true);
                        groupNode.Tag = RevNo.ToString() + ",TR,0,0"; // revision,type(trace),no,side
                        ParentNodeIn.Nodes.Add(groupNode);

                        for (int j = 0; j <= objRevisionIn.objECAD.Boards[0].nTraces - 1; j++)
                        {
                            TreeNode childnode = new TreeNode();
                            RefreshTraceNode(objRevisionIn, j + 1, childnode, true);
                            childnode.Tag = RevNo.ToString() + ",TR," + (j + 1).ToString() + ",0"; // revision,type(trace),no,side
                            groupNode.Nodes.Add(childnode);
                            childnode.Name = childnode.FullPath;
                            // update the detail in the view list with the treenode instance
                            objRevisionIn.objECAD.Boards[0].Traces[j].Instances[0].Tag = childnode;
                        }
                    }
                    // add a node representing pads
                    if ((objRevisionIn.objECAD.Boards[0].nPads > 0))
                    {
                        TreeNode groupNode = new TreeNode();
                        RefreshPadNode(objRevisionIn, 0, groupNode, true);
                        groupNode.Tag = RevNo.ToString() + ",PD,0,0"; // revision,type(pad),no,side
                        ParentNodeIn.Nodes.Add(groupNode);

                        for (int j = 0; j <= objRevisionIn.objECAD.Boards[0].nPads - 1; j++)
                        {
                            TreeNode childnode = new TreeNode();
                            RefreshPadNode(objRevisionIn, j + 1, childnode, true);
                            childnode.Tag = RevNo.ToString() + ",PD," + (j + 1).ToString() + ",0"; // revision,type(pad),no,side
                            groupNode.Nodes.Add(childnode);
                            childnode.Name = childnode.FullPath;
                            // update the detail in the view list with the treenode instance
                            objRevisionIn.objECAD.Boards[0].Pads[j].Instances[0].Tag = childnode;
                        }
                    }

                    // add a node representing vias
                    if ((objRevisionIn.objECAD.Boards[0].nVias > 0))
                    {
                        TreeNode groupNode = new TreeNode();
                        RefreshViaNode(objRevisionIn, 0, groupNode, true);
                        groupNode.Tag = RevNo.ToString() + ",VA,0,0"; // revision,type(via),no,side
                        ParentNodeIn.Nodes.Add(groupNode);

                        for (int j = 0; j <= objRevisionIn.objECAD.Boards[0].nVias - 1; j++)
                        {
                            TreeNode childnode = new TreeNode();
                            RefreshViaNode(objRevisionIn, j + 1, childnode, true);
                            childnode.Tag = RevNo.ToString() + ",VA," + (j + 1).ToString() + ",0"; // revision,type(via),no,side
                            groupNode.Nodes.Add(childnode);
                            childnode.Name = childnode.FullPath;
                            // update the detail in the view list with the treenode instance
                            objRevisionIn.objECAD.Boards[0].Vias[j].Instances[0].Tag = childnode;
                        }
                    }
                    // add a node representing filled areas
                    if (objRevisionIn.objECAD.Boards[0].nFilledAreas > 0)
                    {
                        TreeNode groupNode = new TreeNode();
                        RefreshFilledAreaNode(objRevisionIn, 0, groupNode, true);
                        groupNode.Tag = RevNo.ToString() + ",FA,0,0"; // revision,type(filled area),no,side
                        ParentNodeIn.Nodes.Add(groupNode);

                        for (int j = 0; j <= objRevisionIn.objECAD.Boards[0].nFilledAreas - 1; j++)
                        {
                            TreeNode childnode = new TreeNode();
                            RefreshFilledAreaNode(objRevisionIn, j + 1, childnode, true);
                            childnode.Tag = RevNo.ToString() + ",FA," + (j + 1).ToString() + ",0"; // revision,type(filled area),no,side
                            groupNode.Nodes.Add(childnode);
                            childnode.Name = childnode.FullPath;
                            // update the detail in the view list with the treenode instance
                            objRevisionIn.objECAD.Boards[0].FilledAreas[j].Instances[0].Tag = childnode;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds one node per component of Boards[0] straight under ParentNodeIn, with no group
        /// node, and beneath each component a node per instance. Unlike AddBoardNodes, failures are
        /// shown in a message box rather than ignored, and the nodes already added stay in the
        /// tree.
        /// </summary>
        private void AddComponentNodes(ref TreeNode ParentNodeIn, ref clsRevision objRevisionIn, int RevNo)
        {
            try
            {
                if (objRevisionIn.objECAD != null)
                {
                    // No nComponents check is needed: with zero components the loop body never
                    // runs.
                    for (int j = 0; j <= objRevisionIn.objECAD.Boards[0].nComponents - 1; j++)
                    {
                        TreeNode CompNode = new TreeNode();
                        // Instance index 0 asks RefreshComponentNode for the component itself,
                        // while the instance children below pass k + 1. Both calls pass true for
                        // the name and reference-designator flags that RecurseNodes forwards as
                        // RefreshNames and RefreshRefDes.
                        RefreshComponentNode(objRevisionIn, j + 1, 0, CompNode, true, true);
                        CompNode.Tag = RevNo.ToString() + ",CO," + (j + 1).ToString() + ",0"; // revision,type(component),no,0
                        ParentNodeIn.Nodes.Add(CompNode);
                        // Name comes from FullPath, so it is set only after the node has been
                        // added to the parent.
                        CompNode.Name = CompNode.FullPath;

                        for (int k = 0; k <= objRevisionIn.objECAD.Boards[0].Components[j].nInstances - 1; k++)
                        {
                            TreeNode childnode = new TreeNode();
                            RefreshComponentNode(objRevisionIn, j + 1, k + 1, childnode, true, true);
                            // For example, revision 1, component j = 2 and instance k = 0 give the
                            // tag "1,CO,3,1".
                            childnode.Tag = RevNo.ToString() + ",CO," + (j + 1).ToString() + "," + (k + 1).ToString(); // revision,type(component),no,instance
                            CompNode.Nodes.Add(childnode);
                            childnode.Name = childnode.FullPath;
                            // update the detail in the view list with the treenode instance
                            objRevisionIn.objECAD.Boards[0].Components[j].Instances[k].Tag = childnode;
                        }
                    }
                }
                // Expand runs even when objECAD is null, so the parent opens even with no
                // children.
                ParentNodeIn.Expand();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error adding component nodes: " + ex.ToString());
            }
        }

        /// <summary>
        /// Adds one node per note of Boards[0] straight under ParentNodeIn, tagged NN with the
        /// 1-based note number. These nodes get no Name and no link back from the model. Any
        /// exception is ignored, leaving in place the notes added before it.
        /// </summary>
        private void AddAnnotationNodes(ref TreeNode ParentNodeIn, ref clsRevision objRevisionIn, int RevNo)
        {
            TreeNode nodeAnnotation = null;
            int nNotes = 0;

            try
            {
                if (objRevisionIn.objECAD != null)
                {
                    // The note count is read once before the loop, so the loop runs exactly nNotes
                    // times unless an exception stops it.
                    nNotes = objRevisionIn.objECAD.Boards[0].nNotes;
                    for (int j = 0; j <= nNotes - 1; j++)
                    {
                        nodeAnnotation = new TreeNode();
                        RefreshAnnotationNode(objRevisionIn, j + 1, nodeAnnotation, true);
                        nodeAnnotation.Tag = RevNo.ToString() + ",NN," + (j + 1).ToString() + ",0"; // revision,type(annotation),no,0
                        ParentNodeIn.Nodes.Add(nodeAnnotation);
                    }
                }
            }
            catch
            {
            }
        }

        // keepouts
        private void AddKeepoutNodes(ref TreeNode ParentNodeIn, ref clsRevision objRevisionIn, ref clsKeepout[] KeepoutsIn, int RevNo)
        {
            // Adds a node per entry of KeepoutsIn straight under ParentNodeIn. A null array adds
            // nothing, and an exception shows a message box after the nodes added so far.
            TreeNode nodeKeepouts = default;
            string strKeepoutType = "";

            try
            {
                if (KeepoutsIn != null)
                {
                    for (int j = 0; j < KeepoutsIn.Length; j++)
                    {
                        // Maps the keepout's component type to the two-letter code that
                        // RecurseNodes switches on. A type with no case leaves strKeepoutType as
                        // it was for the previous keepout, or empty for the first one.
                        switch (KeepoutsIn[j].Type)
                        {
                            case clsBaseComponent.ComponentType.ctCOPPERKEEPOUT:
                                strKeepoutType = "CK";
                                break;
                            case clsBaseComponent.ComponentType.ctROUTEKEEPOUT:
                                strKeepoutType = "RK";
                                break;
                            case clsBaseComponent.ComponentType.ctVIAKEEPOUT:
                                strKeepoutType = "VK";
                                break;
                            case clsBaseComponent.ComponentType.ctTRACEKEEPOUT:
                                strKeepoutType = "TK";
                                break;
                            case clsBaseComponent.ComponentType.ctPADKEEPOUT:
                                strKeepoutType = "PK";
                                break;
                            case clsBaseComponent.ComponentType.ctSMDKEEPOUT:
                                strKeepoutType = "SK";
                                break;
                            case clsBaseComponent.ComponentType.ctHOLEKEEPOUT:
                                strKeepoutType = "HK";
                                break;
                            case clsBaseComponent.ComponentType.ctCOPPERVOID:
                                strKeepoutType = "CI";
                                break;
                            case clsBaseComponent.ComponentType.ctROUTEVOID:
                                strKeepoutType = "RI";
                                break;
                            case clsBaseComponent.ComponentType.ctCOMPONENTOUTLINE:
                                strKeepoutType = "CG";
                                break;
                            case clsBaseComponent.ComponentType.ctOUTLINEOUTLINE:
                                strKeepoutType = "OO";
                                break;
                            case clsBaseComponent.ComponentType.ctSTENCILMASK:
                                strKeepoutType = "SM";
                                break;
                        }
                        // The parent's Tag is rewritten on every pass, so it ends holding the code
                        // of the last keepout in the array.
                        ParentNodeIn.Tag = RevNo.ToString() + "," + strKeepoutType + ",0,0"; // revision,type(keepout),0,0
                        nodeKeepouts = new TreeNode();
                        // RefreshKeepoutNode receives the keepout's type and its 1-based position
                        // j + 1, matching the number later written into the node's tag.
                        RefreshKeepoutNode(objRevisionIn, KeepoutsIn[j].Type, j + 1, nodeKeepouts, true);
                        ParentNodeIn.Nodes.Add(nodeKeepouts);
                        nodeKeepouts.Name = nodeKeepouts.FullPath;
                        // update the detail in the view list with the treenode instance
                        KeepoutsIn[j].Instances[0].Tag = nodeKeepouts;
                        // The trailing field 1 marks the first instance, e.g. the third route
                        // keepout of revision 2 gives "2,RK,3,1".
                        nodeKeepouts.Tag = RevNo.ToString() + "," + strKeepoutType + "," + (j + 1).ToString() + ",1"; // revision,type(keepout),no,instance
                        nodeKeepouts.ToolTipText = KeepoutsIn[j].Name;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error showing keepout nodes: " + ex.ToString());
            }
        }

        /// <summary>
        /// Re-captions the children of the NH and PH group nodes under the first root node with
        /// each hole's customName. Nodes whose customName is null or empty keep their text. It does
        /// nothing when tvECAD is hidden or has no nodes, and ignores any exception.
        /// </summary>
        public void UpdateHoleNames()
        {
            int intRevNo = 0;
            string strNodeType = "";
            int detIndex = 0;
            int nodeIndex = 0;
            int instanceIndex = 0;
            TreeNode parentNode = null;

            if (tvECAD.Visible)
            {
                if (tvECAD.Nodes.Count > 0)
                    parentNode = tvECAD.Nodes[0];

                if (parentNode != null)
                {
                    try
                    {
                        TreeNodeCollection topNodes = parentNode.Nodes;

                        clsRevision objCurrentRevision;

                        // to find the current revision
                        if (intRevNo < 2)
                        {
                            // intRevNo is still 0 at this point, so the holes are read from
                            // objRevisions.latest whatever revision the tags name.
                            objCurrentRevision = objRevisions.latest;
                        }
                        else
                        {
                            objCurrentRevision = objRevisions.Revisions[intRevNo - 2];
                        }

                        foreach (TreeNode child in topNodes)
                        {
                            // GetInfoFromTag refills the ref variables from each top-level node's
                            // tag. The detIndex it returns for a group is where the walk over that
                            // group's holes starts.
                            GetInfoFromTag(Convert.ToString(child.Tag), ref intRevNo, ref strNodeType, ref detIndex, ref nodeIndex, ref instanceIndex);
                            switch (strNodeType)
                            {
                                case "NH": // non plated hole
                                    TreeNode currentNode = child.FirstNode;
                                    // Children are walked in order with detIndex as the hole
                                    // index. The walk stops after the last child or once detIndex
                                    // reaches the group's child count, so the n-th child pairs
                                    // with hole (starting detIndex + n).
                                    while (currentNode != null && detIndex < child.Nodes.Count)
                                    {
                                        if (!String.IsNullOrEmpty(objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[detIndex].customName))
                                        {
                                            currentNode.Text = objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[detIndex].customName;
                                            currentNode.ToolTipText = objCurrentRevision.objECAD.Boards[0].NonPlatedHoles[detIndex].customName;
                                        }

                                        currentNode = currentNode.NextNode;
                                        detIndex++;
                                    }
                                    break;
                                case "PH": // plated hole
                                    TreeNode currentPlatedHoleNode = child.FirstNode;
                                    while (currentPlatedHoleNode != null && detIndex < child.Nodes.Count)
                                    {
                                        if (!String.IsNullOrEmpty(objCurrentRevision.objECAD.Boards[0].PlatedHoles[detIndex].customName))
                                        {
                                            currentPlatedHoleNode.Text = objCurrentRevision.objECAD.Boards[0].PlatedHoles[detIndex].customName;
                                            currentPlatedHoleNode.ToolTipText = objCurrentRevision.objECAD.Boards[0].PlatedHoles[detIndex].customName;
                                        }

                                        currentPlatedHoleNode = currentPlatedHoleNode.NextNode;
                                        detIndex++;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        // reloads relevant parts of the tree view given the NodesToRefresh (e.g. NH for non-plated holes, CO for all components)
        private void RecurseNodes(TreeNode ParentNode, string NodesToRefresh, bool RefreshRefDes, bool RefreshNames)
        {
            // Walks every descendant of ParentNode depth first. It decodes each node's tag and
            // calls the matching Refresh method when NodesToRefresh equals that node's code, or
            // for every node when NodesToRefresh is null or empty. Every child is recursed into
            // whether or not it matched, so a code refreshes matching nodes at any depth.
            int intRevNo = 0;
            string strNodeType = "";
            int detIndex = 0;
            int nodeIndex = 0;
            int instanceIndex = 0;

            try
            {
                clsRevision objCurrentRevision;

                foreach (TreeNode child in ParentNode.Nodes)
                {
                    GetInfoFromTag(Convert.ToString(child.Tag), ref intRevNo, ref strNodeType, ref detIndex, ref nodeIndex, ref instanceIndex);

                    // to find the current revision
                    if (intRevNo < 2)
                    {
                        // The revision is resolved separately for each node from its own tag: 0
                        // and 1 map to objRevisions.latest, and 4, for example, maps to
                        // objRevisions.Revisions[2].
                        objCurrentRevision = objRevisions.latest;
                    }
                    else
                    {
                        objCurrentRevision = objRevisions.Revisions[intRevNo - 2];
                    }

                    switch (strNodeType)
                    {
                        case "RV": // revision
                            // Each case leaves the switch early unless the requested code matches
                            // or is empty. The non-short-circuit | here gives the same result as
                            // ||.
                            if (!((NodesToRefresh == "RV" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshRevisionNode(objCurrentRevision, intRevNo, child);
                            break;
                        // "BO" and "BD" share one branch, and either code in NodesToRefresh
                        // selects both. The board refresh is driven by instanceIndex rather than
                        // detIndex.
                        case "BO": // board shape
                        case "BD": // board shape extrusion
                            if (!((NodesToRefresh == "BD" | NodesToRefresh == "BO" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshBoardNode(objCurrentRevision, instanceIndex, child);
                            break;
                        case "LY": // layer
                            if (!((NodesToRefresh == "LY" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshLayerNode(objCurrentRevision, detIndex, child, RefreshNames);
                            break;
                        case "CO": // component
                            if (!((NodesToRefresh == "CO" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshComponentNode(objCurrentRevision, detIndex, nodeIndex, child, RefreshNames, RefreshRefDes);
                            break;
                        case "PH": // plated hole
                            if (!((NodesToRefresh == "PH" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            // Hole nodes are refreshed with false and a display number of 0, not
                            // the true flag and counted number used when AddBoardNodes created
                            // them.
                            RefreshPlatedHoleNode(objCurrentRevision, detIndex, child, false, 0);
                            break;
                        case "NH": // non plated hole
                            if (!((NodesToRefresh == "NH" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshNonPlatedHoleNode(objCurrentRevision, detIndex, child, false, 0);
                            break;
                        case "CK": // copper keepout
                            if (!((NodesToRefresh == "CK" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            // The keepout codes map back to the same component types that
                            // AddKeepoutNodes turned into codes, so each code pair must stay in
                            // step between the two methods.
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctCOPPERKEEPOUT, detIndex, child, false);
                            break;
                        case "RK": // route keepout
                            if (!((NodesToRefresh == "RK" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctROUTEKEEPOUT, detIndex, child, false);
                            break;
                        case "VK": // via keepout
                            if (!((NodesToRefresh == "VK" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctVIAKEEPOUT, detIndex, child, false);
                            break;
                        case "TK": // trace keepout
                            if (!((NodesToRefresh == "TK" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctTRACEKEEPOUT, detIndex, child, false);
                            break;
                        case "PK": // pad keepout
                            if (!((NodesToRefresh == "PK" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctPADKEEPOUT, detIndex, child, false);
                            break;
                        case "SK": // smd keepout
                            if (!((NodesToRefresh == "SK" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctSMDKEEPOUT, detIndex, child, false);
                            break;
                        case "HK": // hole keepout
                            if (!((NodesToRefresh == "HK" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctHOLEKEEPOUT, detIndex, child, false);
                            break;
                        case "CI": // copper void
                            if (!((NodesToRefresh == "CI" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctCOPPERVOID, detIndex, child, false);
                            break;
                        case "RI": // route void
                            if (!((NodesToRefresh == "RI" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctROUTEVOID, detIndex, child, false);
                            break;
                        case "CG": // component outline
                            if (!((NodesToRefresh == "CG" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctCOMPONENTOUTLINE, detIndex, child, false);
                            break;
                        case "OO": // board outline
                            if (!((NodesToRefresh == "OO" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctOUTLINEOUTLINE, detIndex, child, false);
                            break;
                        case "SM": // stencil mask
                            if (!((NodesToRefresh == "SM" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshKeepoutNode(objCurrentRevision, clsBaseComponent.ComponentType.ctSTENCILMASK, detIndex, child, false);
                            break;
                        case "TR": // trace
                            if (!((NodesToRefresh == "TR" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshTraceNode(objCurrentRevision, detIndex, child, RefreshNames);
                            break;
                        case "PD": // pad
                            if (!((NodesToRefresh == "PD" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshPadNode(objCurrentRevision, detIndex, child, RefreshNames);
                            break;
                        case "VA": // via
                            if (!((NodesToRefresh == "VA" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshViaNode(objCurrentRevision, detIndex, child, RefreshNames);
                            break;
                        case "FA": // filled area
                            if (!((NodesToRefresh == "FA" | String.IsNullOrEmpty(NodesToRefresh))))
                                break;
                            RefreshFilledAreaNode(objCurrentRevision, detIndex, child, RefreshNames);
                            break;
                        case "NN": // node annotation
                            // This case is written with a positive test instead of an early break,
                            // but it selects the same nodes as the others.
                            if (((NodesToRefresh == "NN" | String.IsNullOrEmpty(NodesToRefresh))))
                                RefreshAnnotationNode(objCurrentRevision, detIndex, child, RefreshNames);
                            break;
                    }
                    // The recursion comes after the node's own refresh, so a group node is updated
                    // before its children.
                    RecurseNodes(child, NodesToRefresh, RefreshRefDes, RefreshNames);
                }
            }
            catch (Exception ex)
            {
                // Because the try surrounds the whole loop, an exception skips the remaining
                // siblings at this level after the message box. The calling level has its own try
                // and goes on with its next child.
                MessageBox.Show("Error in RecurseNodes: " + ex.ToString());
            }
        }


        /// <summary>
        /// Builds the tooltip text for a revision
        /// </summary>
        /// <param name="rev">Revision</param>
        /// <returns>Tooltip string</returns>
        /// <remarks></remarks>
        private string GetRevisionTooltipText(ref clsRevision rev)
        {
            // Builds one line per field, separated by Environment.NewLine. The response lines
            // appear only when EDMDResponseFile differs from the empty string, and a null value
            // also counts as different.
            string tip = "";

            tip += "Change By:" + rev.EDMDChangedBy;
            tip += Environment.NewLine + "Change System: " + rev.EDMDChangeSystem;
            tip += Environment.NewLine + "Change Date: " + rev.EDMDChangedDate;
            if (rev.EDMDResponseFile != "")
            {
                tip += Environment.NewLine + "Response By: " + rev.EDMDResponseBy;
                tip += Environment.NewLine + "Response System: " + rev.EDMDResponseSystem;
                tip += Environment.NewLine + "Response Date: " + rev.EDMDResponseDate;
            }
            // The change file is listed after the response details, so the file names close the
            // tooltip, change file first and response file last.
            tip += Environment.NewLine + "Change File: " + rev.EDMDChangeFile;
            if (rev.EDMDResponseFile != "")
            {
                tip += Environment.NewLine + "Response File: " + rev.EDMDResponseFile;
            }
            return tip;
        }


        #region "Tree Refresh"

        /// <summary>
        /// Refreshes the display of a treenode representing a revision
        /// </summary>
        /// <param name="objCurrentRevision">Reference to the revision class</param>
        /// <param name="rev">Revision number</param>
        /// <param name="childnode">Node to refresh</param>
        private void RefreshRevisionNode(clsRevision objCurrentRevision, int rev, TreeNode childnode)
        {
            // Leaves the node untouched when there is at most one revision. Revision number 2 gets
            // the fixed caption langStr(1356), image 40 and no tooltip. Every other number is
            // captioned langStr(1313) followed by rev - 2, so rev 5 shows as 3 with its status in
            // brackets.
            try
            {
                if (objRevisions.nRevisions > 1)
                {
                    if (rev == 2)
                    {
                        childnode.Text = langStr(1356);
                        childnode.ImageIndex = 40;
                        childnode.SelectedImageIndex = 40;
                    }
                    else
                    {
                        // Under rsNEW, synchronised picks text 1371 and otherwise 1372. Under
                        // rsINWORK the text is 1338. Under rsRESPONDED the text is 1349 for an
                        // roRESPONSE owner, and otherwise 1375 or 1350 by synchronised. A status
                        // matching no case keeps the old text and image but still gets the
                        // tooltip.
                        switch (objCurrentRevision.GetRevisionStatus())
                        {
                            case clsRevision.RevisionStatus.rsNEW:
                                if (objCurrentRevision.synchronised)
                                {
                                    childnode.Text = langStr(1313) + " " + (rev - 2) + " (" + langStr(1371) + ")";
                                }
                                else
                                {
                                    childnode.Text = langStr(1313) + " " + (rev - 2) + " (" + langStr(1372) + ")";
                                }
                                childnode.ImageIndex = 40;
                                childnode.SelectedImageIndex = 40;
                                break;
                            case clsRevision.RevisionStatus.rsINWORK:
                                childnode.Text = langStr(1313) + " " + (rev - 2).ToString() + " (" + langStr(1338) + ")";
                                childnode.ImageIndex = 40;
                                childnode.SelectedImageIndex = 40;
                                break;
                            case clsRevision.RevisionStatus.rsRESPONDED:
                                if (objCurrentRevision.Owner == clsRevision.RevisionOwner.roRESPONSE)
                                {
                                    childnode.Text = langStr(1313) + " " + (rev - 2).ToString() + " (" + langStr(1349) + ")";
                                }
                                else
                                {
                                    if (objCurrentRevision.synchronised)
                                    {
                                        childnode.Text = langStr(1313) + " " + (rev - 2).ToString() + " (" + langStr(1375) + ")";
                                    }
                                    else
                                    {
                                        childnode.Text = langStr(1313) + " " + (rev - 2).ToString() + " (" + langStr(1350) + ")";
                                    }
                                }
                                // Only responded revisions switch to image 41 and reset ForeColor
                                // to black; the other cases leave the node's colour as it was.
                                childnode.ImageIndex = 41;
                                childnode.SelectedImageIndex = 41;
                                childnode.ForeColor = Color.Black;
                                break;
                        }
                        childnode.ToolTipText = GetRevisionTooltipText(ref objCurrentRevision);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors show only the exception message, through the DotNetBar message box.
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message);
            }
        }

        /// <summary>
        /// Refreshes a treenode representing a layer e.g.
        /// [n] Board Layers
        ///     [layer name]
        /// </summary>
        /// <param name="objCurrentRevision">Revision which owns the layers</param>
        /// <param name="layer">Layer to refresh</param>
        /// <param name="childnode">Treenode containing the layer to refresh</param>
        /// <remarks></remarks>
        private void RefreshLayerNode(clsRevision objCurrentRevision, int layer, TreeNode childnode, bool refreshNames)
        {
            // Layer 0 means the group header node, and any n of 1 or more means Layers[n - 1]. The
            // image always follows visibility and layer type. refreshNames only controls whether
            // Text is rewritten, which lets RecurseNodes update icons without touching captions.
            try
            {
                if (layer > 0)
                {
                    // if it's visible, display an open yellow folder icon
                    if (objCurrentRevision.objECAD.Layers[layer - 1].visible)
                    {
                        if (objCurrentRevision.objECAD.Layers[layer - 1].type == clsLayer.layerType.ltSTENCILLAYER)
                        {
                            childnode.ImageIndex = 84; // stencil
                            childnode.SelectedImageIndex = 84;
                        }
                        else
                        {
                            childnode.ImageIndex = 72; // regular layers
                            childnode.SelectedImageIndex = 72;
                        }
                    }
                    else // otherwise display a red view icon
                    {
                        childnode.ImageIndex = 82;
                        childnode.SelectedImageIndex = 82;
                    }

                    if (refreshNames)
                    {
                        childnode.Text = objCurrentRevision.objECAD.Layers[layer - 1].name;
                    }
                }
                else
                {
                    // The group shows image 71 when at least one layer is visible and 83
                    // otherwise. With 4 layers and refreshNames set, its caption is langStr(1503)
                    // followed by " (4)".
                    if (objCurrentRevision.objECAD.nVisibleLayers() > 0)
                    {
                        childnode.ImageIndex = 71;
                        childnode.SelectedImageIndex = 71;
                    }
                    else
                    {
                        childnode.ImageIndex = 83;
                        childnode.SelectedImageIndex = 83;
                    }
                    if (refreshNames)
                    {
                        childnode.Text = langStr(1503) + " (" + objCurrentRevision.objECAD.nLayers + ")";
                    }
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message);
            }
        }
        #endregion


    }
}

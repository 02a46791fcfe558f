using System;
using System.Collections.Generic;
using System.Linq;

namespace cwUDTDEF
{
    /// <summary>
    /// Everything the tree shows for one board: the current data (latest), the revisions, the
    /// items selected in the tree, and the decisions on the revisions' changes.
    /// </summary>
    public class clsECADRevisions
    {
        public string BoardName = "";
        public clsRevision latest = new clsRevision();
        public clsRevision[] Revisions = new clsRevision[0];
        public List<clsSelectedItem> selectedItems = new List<clsSelectedItem>();

        public int nRevisions => Revisions.Length;
        public int nSelectedItems => selectedItems.Count;

        public void AddSelectedItem(int revisionID, string nodeType, int cptID, int instID, int extrudeID)
        {
            selectedItems.Add(new clsSelectedItem { revisionID = revisionID, nodeType = nodeType, cptID = cptID, instID = instID, extrudeID = extrudeID });
        }

        public void ClearSelectedItems()
        {
            selectedItems.Clear();
        }

        public int nSelectedItemsOfType(string nodeType)
        {
            return selectedItems.Count(item => item.nodeType == nodeType);
        }

        /// <summary>
        /// The selected items that are board data: neither the root (ID) nor a revision (RV).
        /// </summary>
        public int nSelectedEntities()
        {
            return selectedItems.Count(item => item.nodeType != "ID" && item.nodeType != "RV");
        }

        /// <summary>
        /// The selected board data that is filtered out; a group counts when all of it is.
        /// </summary>
        public int nFilteredSelectedEntities()
        {
            return selectedItems.Count(item => item.nodeType != "ID" && item.nodeType != "RV" && IsFilteredOut(item));
        }

        private bool IsFilteredOut(clsSelectedItem item)
        {
            clsECAD ecad = (item.revisionID < 2 ? latest : Revisions[item.revisionID - 2]).objECAD;
            clsBoard board = ecad.Boards[0];
            switch (item.nodeType)
            {
                case "LY":
                    return item.cptID == 0 ? ecad.nVisibleLayers() == 0 : !ecad.Layers[item.cptID - 1].visible;
                case "BO":
                case "BD":
                    return item.extrudeID > 0 && board.Shape.Extrusions[item.extrudeID - 1].IsFilteredOut();
                case "CO":
                    if (item.cptID > 0 && item.instID > 0)
                        return board.Components[item.cptID - 1].Instances[item.instID - 1].IsFilteredOut();
                    break;
            }
            clsBaseComponent[] items = board.Items(item.nodeType);
            return item.cptID == 0 ? items.All(x => x.IsFilteredOut()) : items[item.cptID - 1].IsFilteredOut();
        }

        /// <summary>
        /// True when some revision has the given status.
        /// </summary>
        public bool AnyChangesOfType(clsRevision.RevisionStatus status)
        {
            return Revisions.Any(revision => revision.GetRevisionStatus() == status);
        }

        public bool AnyProposedMCADChanges()
        {
            return Revisions.Any(revision => revision.Owner == clsRevision.RevisionOwner.MCAD && revision.GetRevisionStatus() == clsRevision.RevisionStatus.PROPOSED);
        }

        /// <summary>
        /// Decides the undecided changes of one item of Revisions[rev]: the item of the given tag
        /// code at index cpt (-1 for every item of that code), instance inst (-1 for all). The
        /// host's flags after accept carry nothing this control needs.
        /// </summary>
        public void AcceptRejectChange(string type, int rev, int cpt, int inst, bool accept, bool hostFlag1, bool hostFlag2, bool hostFlag3)
        {
            clsBaseComponent[] items = Revisions[rev].objECAD.Boards[0].Items(type);
            IEnumerable<clsBaseComponent> chosen = cpt == -1 ? items : new[] { items[cpt] };
            Decide(chosen.SelectMany(item => inst == -1 ? item.Instances : new[] { item.Instances[inst] }), accept);
        }

        /// <summary>
        /// Decides every undecided change of Revisions[rev]. The host's flags after accept carry
        /// nothing this control needs.
        /// </summary>
        public void AcceptRejectRevision(int rev, bool accept, bool hostFlag1, bool hostFlag2, bool hostFlag3, bool useNewIDX3Project)
        {
            Decide(Revisions[rev].Changes(), accept);
        }

        private static void Decide(IEnumerable<clsInstance> instances, bool accept)
        {
            foreach (clsInstance instance in instances)
            {
                if (instance.Changed != clsInstance.InstanceChanged.None && instance.Status == clsInstance.RevisionStatus.UNKNOWN)
                    instance.Status = accept ? clsInstance.RevisionStatus.ACCEPTED : clsInstance.RevisionStatus.REJECTED;
            }
        }

        /// <summary>
        /// Sets every decided change of Revisions[rev] back to undecided; true if there was one.
        /// </summary>
        public bool UndoChange(int rev)
        {
            bool anyUndone = false;
            foreach (clsInstance change in Revisions[rev].Changes())
            {
                if (change.Status != clsInstance.RevisionStatus.UNKNOWN)
                {
                    change.Status = clsInstance.RevisionStatus.UNKNOWN;
                    anyUndone = true;
                }
            }
            return anyUndone;
        }
    }

    /// <summary>
    /// One selected tree node, by the fields of its tag.
    /// </summary>
    public class clsSelectedItem
    {
        public int revisionID;
        public string nodeType;
        public int cptID;
        public int instID;
        public int extrudeID;
    }
}

using System.Collections.Generic;
using System.Linq;

namespace cwUDTDEF
{
    /// <summary>
    /// One revision of the board data: its database and, for a proposed revision, who made it
    /// and the state of its changes. A change is an instance whose Changed is not None.
    /// </summary>
    public class clsRevision
    {
        /// <summary>
        /// A revision's state. The tree's files name each state several ways.
        /// </summary>
        public enum RevisionStatus
        {
            PROPOSED = 0,
            rsNEW = PROPOSED,
            Confirmed = 1,
            Added = Confirmed,
            rsRESPONDED = Confirmed,
            rsINWORK = 2
        }

        public enum RevisionOwner
        {
            roRESPONSE,
            MCAD
        }

        public clsECAD objECAD = new clsECAD();
        public bool synchronised;
        public RevisionOwner Owner;
        public string EDMDChangedBy = "";
        public string EDMDChangeSystem = "";
        public string EDMDChangedDate = "";
        public string EDMDChangeFile = "";
        public string EDMDResponseBy = "";
        public string EDMDResponseSystem = "";
        public string EDMDResponseDate = "";
        public string EDMDResponseFile = "";

        /// <summary>
        /// The changes of this revision, on its first board.
        /// </summary>
        internal IEnumerable<clsInstance> Changes()
        {
            return objECAD.Boards.Take(1).SelectMany(board => board.AllInstances())
                .Where(instance => instance.Changed != clsInstance.InstanceChanged.None);
        }

        /// <summary>
        /// PROPOSED while any change is undecided, Confirmed once every change is decided.
        /// </summary>
        public RevisionStatus GetRevisionStatus()
        {
            return Changes().Any(change => change.Status == clsInstance.RevisionStatus.UNKNOWN)
                ? RevisionStatus.PROPOSED : RevisionStatus.Confirmed;
        }

        private clsInstance.RevisionStatus Summarise(IEnumerable<clsBaseComponent> items)
        {
            return clsInstance.Summarise(items.SelectMany(item => item.Instances));
        }

        public clsInstance.RevisionStatus AreAllComponentsAccepted()
        {
            return Summarise(objECAD.Boards[0].Components);
        }

        public clsInstance.RevisionStatus AreAllHolesAccepted(bool plated)
        {
            return Summarise(plated ? objECAD.Boards[0].PlatedHoles : objECAD.Boards[0].NonPlatedHoles);
        }

        public clsInstance.RevisionStatus AreAllKeepoutsAccepted(clsBaseComponent.ComponentType kind)
        {
            return Summarise(objECAD.Boards[0].Keepouts(kind));
        }
    }
}

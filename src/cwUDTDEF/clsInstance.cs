using System.Collections.Generic;

namespace cwUDTDEF
{
    /// <summary>
    /// One placed occurrence of an item on the board. It carries the item's tree node (Tag), its
    /// selection and filter state, and, in a revision, the kind of change it is and the decision
    /// taken on it.
    /// </summary>
    public class clsInstance
    {
        /// <summary>
        /// The decision on a change. The tree's files name each state several ways.
        /// </summary>
        public enum RevisionStatus
        {
            UNKNOWN = 0,
            Pending = UNKNOWN,
            ACCEPTED = 1,
            Accepted = ACCEPTED,
            Added = ACCEPTED,
            REJECTED = 2,
            Rejected = REJECTED,
            Deleted = REJECTED
        }

        /// <summary>
        /// The kind of change; an instance with None is no change.
        /// </summary>
        public enum InstanceChanged
        {
            None = 0,
            Added,
            Removed,
            Moved,
            Rotated,
            Resized,
            Modified,
            PropertiesChanged
        }

        public object Tag;
        public bool Selected;
        public string RefDes = "";
        public RevisionStatus Status = RevisionStatus.UNKNOWN;
        public InstanceChanged Changed = InstanceChanged.None;
        public string EDMDChangeNote = "";
        public string EDMDResponseNote = "";
        public bool FilteredOut;

        public bool IsFilteredOut()
        {
            return FilteredOut;
        }

        /// <summary>
        /// ACCEPTED when there are changes and all are accepted, REJECTED when all are rejected,
        /// UNKNOWN otherwise. Instances that are no change are left out.
        /// </summary>
        internal static RevisionStatus Summarise(IEnumerable<clsInstance> instances)
        {
            int nChanges = 0, nAccepted = 0, nRejected = 0;
            foreach (clsInstance instance in instances)
            {
                if (instance.Changed == InstanceChanged.None)
                    continue;
                nChanges++;
                if (instance.Status == RevisionStatus.ACCEPTED)
                    nAccepted++;
                else if (instance.Status == RevisionStatus.REJECTED)
                    nRejected++;
            }
            if (nChanges > 0 && nAccepted == nChanges)
                return RevisionStatus.ACCEPTED;
            if (nChanges > 0 && nRejected == nChanges)
                return RevisionStatus.REJECTED;
            return RevisionStatus.UNKNOWN;
        }
    }
}

using System.Collections.Generic;

namespace cwUDTDEF
{
    /// <summary>
    /// The host's lists of hole names: entries with include false are skipped when the tree
    /// numbers its holes, and an entry's userDefinedName replaces the default name it matches.
    /// </summary>
    public class clsHolesList
    {
        public List<clsHolesInfo> listNonPlatedHoles = new List<clsHolesInfo>();
        public List<clsHolesInfo> listPlatedHoles = new List<clsHolesInfo>();
    }

    public class clsHolesInfo
    {
        /// <summary>
        /// The hole's default name, such as "Hole 2".
        /// </summary>
        public string CircuitWorksFeatureName;
        public string userDefinedName;
        public bool include;
    }
}

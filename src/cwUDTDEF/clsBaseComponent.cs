using System.Linq;

namespace cwUDTDEF
{
    /// <summary>
    /// An item of the board with its instances: components, holes, keepouts, traces, pads, vias,
    /// filled areas and notes. An item is filtered out when all its instances are. Items other
    /// than components have one instance.
    /// </summary>
    public class clsBaseComponent
    {
        /// <summary>
        /// Connector marks a component; the rest are the twelve keepout kinds, each under the four
        /// names the tree's files use for it.
        /// </summary>
        public enum ComponentType
        {
            CI = 1, OUTLINE = CI, ctCOPPERVOID = CI,
            RI = 2, ROUTEINCLUDE = RI, ctROUTEVOID = RI, ctKeepoutRouteKeepin = RI,
            CK = 3, COMPKEEPOUT = CK, ctCOPPERKEEPOUT = CK, ctKeepoutCompOutline = CK,
            RK = 4, ROUTEKEEPOUT = RK, ctROUTEKEEPOUT = RK, ctKeepoutRouteKeepout = RK,
            VK = 5, ALLOWVIAUNDERNEATH = VK, ctVIAKEEPOUT = VK, ctKeepoutVia = VK,
            TK = 6, TRACEKEEPOUT = TK, ctTRACEKEEPOUT = TK, ctKeepoutTrace = TK,
            PK = 7, TESTPOINTKEEPOUT = PK, ctPADKEEPOUT = PK, ctKeepoutTestPoint = PK,
            SK = 8, SILKSCREENKEEPOUT = SK, ctSMDKEEPOUT = SK, ctKeepoutSilkscreen = SK,
            HK = 9, HOLEKEEPOUT = HK, ctHOLEKEEPOUT = HK, ctKeepoutHole = HK,
            CG = 10, COMPONENTGROUP = CG, ctCOMPONENTOUTLINE = CG, ctKeepoutClearance = CG,
            SM = 11, SOLDERMASEKEEPOUT = SM, ctSTENCILMASK = SM, ctKeepoutSolderMask = SM,
            Outline = 12, AUXOUTLINE = Outline, ctOUTLINEOUTLINE = Outline, ctKeepoutOtherOutline = Outline,
            Connector = 13
        }

        public enum enmBuildStatus
        {
            OffStd,
            NonSTD,
            Standard,
            BUILDASSOCIATED,
            BUILDNOTASSOCIATED
        }

        public string Name = "";
        public ComponentType Type;
        public clsInstance[] Instances = { new clsInstance() };

        public int nInstances => Instances.Length;

        public bool IsFilteredOut()
        {
            return Instances.All(instance => instance.IsFilteredOut());
        }

        public void FilterOut()
        {
            Filter(true);
        }

        public void FilterIn()
        {
            Filter(false);
        }

        internal void Filter(bool filterOut)
        {
            foreach (clsInstance instance in Instances)
                instance.FilteredOut = filterOut;
        }
    }

    public class clsComponent : clsBaseComponent
    {
        public string PartNumber = "";
        public double Height;
        public enmBuildStatus Buildstatus;

        public clsInstance.RevisionStatus AreAllInstancesAccepted()
        {
            return clsInstance.Summarise(Instances);
        }
    }

    public class clsHole : clsBaseComponent
    {
        /// <summary>
        /// The hole's outline: one extrusion of one line segment is a circle.
        /// </summary>
        public clsBoardShape Shape = new clsBoardShape();
        public string customName;
    }

    public class clsKeepout : clsBaseComponent
    {
    }
}

namespace cwOPTDEF
{
    /// <summary>
    /// The application's options, one shared instance that the host sets. The defaults are those
    /// of the full application: every menu offered, no sorting.
    /// </summary>
    public class clsOptions
    {
        public enum eAppType
        {
            cwXChange = 1,
            cwXCmp = 2
        }

        public enum SortOrder
        {
            OFF = 0,
            ASCENDING = 1,
            DESCENDING = 2
        }

        public static clsOptions Instance { get; } = new clsOptions();

        public eAppType AppType { get; set; }
        public int TreeSortOrder { get; set; } = (int)SortOrder.OFF;
        public bool EDMDAnimate { get; set; }
        public bool UseNewIDX3Project { get; set; }
    }

    /// <summary>
    /// Options kept on this machine. The tree-display values choose a component's label: see
    /// ctlUDTTree.RefreshComponentNode. The defaults label a component by its name alone.
    /// </summary>
    public class clsLocalOptions
    {
        public static clsLocalOptions Instance { get; } = new clsLocalOptions();

        public int TreeDisplayPrimary { get; set; }
        public int TreeDisplaySecondary { get; set; }
        public int TreeDisplayDelimiter { get; set; }
    }
}

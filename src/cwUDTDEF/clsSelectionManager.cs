namespace cwUDTDEF
{
    /// <summary>
    /// The hub the tree shares with the host's other views: a view that selects instances or
    /// picks a command from its own context menu raises the event here, and every tree hears it.
    /// </summary>
    public static class clsSelectionManager
    {
        /// <summary>
        /// The tree's modes; 1 is the plain mode.
        /// </summary>
        public enum DisplayMode
        {
            cwBuilder = 0,
            cwViewer = 2
        }

        public enum EventType
        {
            PARENTTOSELECTION,
            REMOVEFROMSELECTION,
            VIEWPROPERTIES,
            ZOOMTOSELECTION,
            BUILDINCAD
        }

        public delegate void InstanceSelectedHandler(clsInstance[] senders);
        public delegate void SelectionContextClickedHandler(object sender, EventType eventType);

        public static event InstanceSelectedHandler InstanceSelected;
        public static event SelectionContextClickedHandler SelectionContextClicked;

        /// <summary>
        /// When set, each selection pushed to the tree describes the whole selection.
        /// </summary>
        public static bool QueueEvents;

        public static void OnInstanceSelected(clsInstance[] senders)
        {
            InstanceSelected?.Invoke(senders);
        }

        public static void OnSelectionContextClicked(object sender, EventType eventType)
        {
            SelectionContextClicked?.Invoke(sender, eventType);
        }
    }
}

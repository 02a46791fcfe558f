using System;
using System.Linq;
using System.Windows.Forms;
using cwUDTDEF;

namespace cwUDTTreeExample
{
    public static class Program
    {
        /// <summary>
        /// Arguments: "builder" or "viewer" for that display mode (the plain mode otherwise), and
        /// "revisions" to show the revisions instead of the latest data.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            byte displayMode = 1;
            if (args.Contains("builder"))
                displayMode = (byte)clsSelectionManager.DisplayMode.cwBuilder;
            else if (args.Contains("viewer"))
                displayMode = (byte)clsSelectionManager.DisplayMode.cwViewer;

            Application.EnableVisualStyles();
            Application.Run(new HostWindow(SampleBoard.Create(), SampleBoard.HolesList(), displayMode, args.Contains("revisions"), Console.Out));
        }
    }
}

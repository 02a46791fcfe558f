using System.Linq;

namespace cwUDTDEF
{
    /// <summary>
    /// The board database of one revision: its boards (the tree reads the first) and its layers.
    /// </summary>
    public class clsECAD
    {
        public clsBoard[] Boards = new clsBoard[0];
        public clsLayer[] Layers = new clsLayer[0];

        public int nBoards => Boards.Length;
        public int nLayers => Layers.Length;

        public int nVisibleLayers()
        {
            return Layers.Count(layer => layer.visible);
        }

        public void ShowAllLayers(bool visible)
        {
            foreach (clsLayer layer in Layers)
                layer.visible = visible;
        }
    }
}

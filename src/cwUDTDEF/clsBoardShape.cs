/*
 * Defines the geometry records. A shape is a list of extrusions, each solid or a cutout with a
 * segment count, and a layer record holds a name, a visibility flag and a type.
 */
namespace cwUDTDEF
{
    public class clsBoardShape
    {
        public clsExtrusion[] Extrusions = new clsExtrusion[0];

        public int nExtrusions => Extrusions.Length;
    }

    public class clsExtrusion
    {
        public enum enmExtrudeType
        {
            ExtrudeExtruded,
            ExtrudeCutout
        }

        public enmExtrudeType ExtrudeType;
        /// <summary>
        /// 1 for a circle.
        /// </summary>
        public int nLineSegments;
        /// <summary>
        /// This flag is separate from the instance filtering in clsBaseComponent and changes only
        /// through FilterOut and FilterIn.
        /// </summary>
        private bool filteredOut;

        public bool IsFilteredOut()
        {
            return filteredOut;
        }

        public void FilterOut()
        {
            filteredOut = true;
        }

        public void FilterIn()
        {
            filteredOut = false;
        }
    }

    public class clsLayer
    {
        public enum layerType
        {
            ltSIGNALLAYER,
            ltSTENCILLAYER
        }

        public string name = "";
        public bool visible = true;
        public layerType type;
    }
}

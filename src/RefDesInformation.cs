using System;

namespace cwUDTTree
{
    /// <summary>
    /// One component instance in the reference designator edit form.
    /// </summary>
    public class RefDesInformation
    {
        public string componentName;
        public string oldRefDes;
        public string newRefDes;
    }
}

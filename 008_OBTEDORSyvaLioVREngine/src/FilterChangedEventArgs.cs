/*
 * Carries a filter string and its matching image as read-only fields; EngineImport's
 * FilterChangedHandler puts the image into its preview picture.
 */
using System;
using System.Drawing;

namespace OBTEDOR.SyvaLio.VREngine
{
    public class FilterChangedEventArgs : EventArgs
    {
        #region Fields
        public readonly string newFilter;

        public readonly Image newImage;
        #endregion Fields

        #region constructor

        public FilterChangedEventArgs(string fileFilter, Image fileImage)
        {
            newFilter = fileFilter;

            newImage = fileImage;
        }
        #endregion constructor
    }//End Class FilterChangedEventArgs
}//End Namespace OBTEDOR.SyvaLio.VREngine

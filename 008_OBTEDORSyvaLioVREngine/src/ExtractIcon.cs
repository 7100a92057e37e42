using System;
using System.Drawing;
using System.IO;

namespace OBTEDOR.SyvaLio.VREngine
{
    /// <summary>
    /// Gives the icon image that the file lists show for a path: the system's icon for a file
    /// where it has one, else a blank image of the list's size (16 or 32 pixels).
    /// </summary>
    public class ExtractIcon
    {
        public static Image GetIcon(string path, bool small)
        {
            int size = small ? 16 : 32;
            try
            {
                if (File.Exists(path))
                {
                    using (Icon icon = Icon.ExtractAssociatedIcon(path))
                        return new Bitmap(icon.ToBitmap(), size, size);
                }
            }
            catch (Exception)
            {
                // No system icon for this path: the blank image below stands in.
            }
            return new Bitmap(size, size);
        }

        public static Image GetDesktopIcon()
        {
            return GetIcon(null, true);
        }
    }
}

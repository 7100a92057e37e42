// Stand-in for the Windows shell's automation library (Shell32), which cannot be had here: a small
// working replacement over the file system, with only the members the project calls. The drives
// folder ("My Computer") lists the ready drives, the desktop holds it and the desktop directory's
// contents, and every other folder is a directory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Shell32
{
    public enum ShellSpecialFolderConstants
    {
        ssfDESKTOP = 0,
        ssfDRIVES = 17,
        ssfDESKTOPDIRECTORY = 16,
    }

    public interface Shell
    {
        Folder NameSpace(object dir);
    }

    public class ShellClass : Shell
    {
        /// <summary>
        /// A special folder, or the folder of a directory path; null for a path that is not a
        /// directory.
        /// </summary>
        public Folder NameSpace(object dir)
        {
            if (dir is ShellSpecialFolderConstants)
            {
                switch ((ShellSpecialFolderConstants)dir)
                {
                    case ShellSpecialFolderConstants.ssfDESKTOP:
                        return Folder.Desktop;
                    case ShellSpecialFolderConstants.ssfDRIVES:
                        return Folder.Drives;
                    default:
                        return new Folder(Folder.DesktopDirectory);
                }
            }
            string path = dir as string;
            return path != null && Directory.Exists(path) ? new Folder(Path.GetFullPath(path)) : null;
        }
    }

    public class Folder
    {
        internal const string DesktopTitle = "Desktop";
        internal const string DrivesTitle = "My Computer";

        // A virtual folder has no path and lists the items it is given.
        private readonly string path;
        private readonly string title;
        private readonly Func<List<FolderItem>> items;

        internal Folder(string directory)
        {
            path = directory;
            title = Path.GetFileName(directory.TrimEnd(Path.DirectorySeparatorChar));
            if (title == "")
                title = directory;
        }

        private Folder(string title, Func<List<FolderItem>> items)
        {
            this.title = title;
            this.items = items;
        }

        /// <summary>
        /// The user's desktop directory, or the home directory where there is none.
        /// </summary>
        internal static string DesktopDirectory
        {
            get
            {
                string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                return Directory.Exists(desktop) ? desktop : Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            }
        }

        internal static Folder Drives
        {
            get
            {
                return new Folder(DrivesTitle, delegate
                {
                    List<FolderItem> drives = new List<FolderItem>();
                    foreach (DriveInfo drive in DriveInfo.GetDrives())
                        if (drive.IsReady && drive.DriveType != DriveType.Ram && drive.DriveType != DriveType.Unknown)
                            drives.Add(new FolderItem(drive.RootDirectory.FullName));
                    return drives;
                });
            }
        }

        internal static Folder Desktop
        {
            get
            {
                return new Folder(DesktopTitle, delegate
                {
                    List<FolderItem> list = new List<FolderItem> { new FolderItem(Drives) };
                    foreach (FolderItem item in new Folder(DesktopDirectory).Items())
                        list.Add(item);
                    return list;
                });
            }
        }

        public string Title
        {
            get { return title; }
        }

        /// <summary>
        /// A drive's parent is the drives folder, whose parent is the desktop, the root.
        /// </summary>
        public Folder ParentFolder
        {
            get
            {
                if (path == null)
                    return title == DesktopTitle ? null : Desktop;
                DirectoryInfo parent = Directory.GetParent(path);
                return parent == null ? Drives : new Folder(parent.FullName);
            }
        }

        public FolderItems Items()
        {
            if (items != null)
                return new FolderItems(items());
            List<FolderItem> list = new List<FolderItem>();
            try
            {
                foreach (string entry in Directory.GetFileSystemEntries(path))
                    list.Add(new FolderItem(entry));
            }
            catch (UnauthorizedAccessException)
            {
            }
            list.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            return new FolderItems(list);
        }

        /// <summary>
        /// The item of that name in this folder, or null when there is none.
        /// </summary>
        public FolderItem ParseName(string name)
        {
            foreach (FolderItem item in Items())
                if (item.Name == name)
                    return item;
            return null;
        }
    }

    public class FolderItems : IEnumerable
    {
        private readonly List<FolderItem> list;

        internal FolderItems(List<FolderItem> list)
        {
            this.list = list;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public FolderItem Item(object index)
        {
            return list[Convert.ToInt32(index)];
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class FolderItem
    {
        private readonly string path;
        private readonly Folder virtualFolder;

        internal FolderItem(string path)
        {
            this.path = path;
        }

        internal FolderItem(Folder virtualFolder)
        {
            this.virtualFolder = virtualFolder;
            path = virtualFolder.Title;
        }

        public string Path
        {
            get { return path; }
        }

        public string Name
        {
            get
            {
                if (virtualFolder != null)
                    return virtualFolder.Title;
                string name = System.IO.Path.GetFileName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar));
                return name == "" ? path : name;
            }
        }

        public bool IsFolder
        {
            get { return virtualFolder != null || Directory.Exists(path); }
        }

        public bool IsFileSystem
        {
            get { return virtualFolder == null; }
        }

        public int Size
        {
            get { return IsFolder ? 0 : (int)new FileInfo(path).Length; }
        }

        public string Type
        {
            get
            {
                if (IsFolder)
                    return "File Folder";
                string ext = System.IO.Path.GetExtension(path).TrimStart('.').ToUpperInvariant();
                return ext == "" ? "File" : ext + " File";
            }
        }

        public DateTime ModifyDate
        {
            get { return virtualFolder != null ? DateTime.MinValue : File.GetLastWriteTime(path); }
        }

        /// <summary>
        /// The folder this item opens, or null for a file.
        /// </summary>
        public object GetFolder
        {
            get
            {
                if (virtualFolder != null)
                    return virtualFolder;
                return Directory.Exists(path) ? new Folder(path) : null;
            }
        }
    }
}

/*
 * Provides a file-open panel that browses the Windows shell namespace through Shell32 and hands a
 * chosen file to a plugin reader. The constructor loads BaseFileReader plugins from the plugins
 * folder beside the executable. Load puts them in the type combo, whose selection sets the
 * extension filter, and then lists the drives folder. FillFolderView lists subfolders first and
 * then files matching the filter, tagging each row with its FolderItem, while the Look-in combo is
 * rebuilt separately on drop-down and on navigation. Activating a file runs FileSelected, which
 * reads it with the selected reader and raises parsed; choosing a type raises filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Shell32;
using OBTEDOR.SyvaLio.VREngine.Properties;
using OBTEDOR.SyvaLio.Simulator;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace OBTEDOR.SyvaLio.VREngine
{
    #region FolderViewCtrl
    public class FolderViewCtrl : UserControl
    {
        /// <summary>
        /// Subfolder of Application.StartupPath that is scanned for *.dll reader plugins; it is
        /// also named in the Load error message.
        /// </summary>
        private const string sPluginDir = "plugins";

        /// <summary>
        /// Compared exactly and case-sensitively with shell titles and item names to find the
        /// desktop and My Computer entries, so other display names are not recognized.
        /// </summary>
        private const string sDesktopName = "Desktop";
        private const string sMyComputerName = "My Computer";

        /// <summary>
        /// Filled only by FileSelected from the reader's properties and passed on in
        /// DataParsedEventArgs.
        /// </summary>
        private double[] speedData;
        private double[] torqueData;
        private double[] powerData;
        /// <summary>
        /// Temperature and pressure read from the file; NaN in either selects the default
        /// correction in FileSelected.
        /// </summary>
        private double Temp;
        private double Pres;

        /// <summary>
        /// Plugin readers found at construction; Load adds them to comboFileFilter in this order
        /// and selects the first.
        /// </summary>
        private List<BaseFileReader> fileReaders;

        /// <summary>
        /// Folder last shown in LocalView, set only by FillFolderView; folderUp_Click,
        /// cmdOpen_Click and filter refresh start from it.
        /// </summary>
        private Folder m_currentFolder;
        /// <summary>
        /// Created in Load; the methods that call NameSpace on it need Load to have run first.
        /// </summary>
        private Shell m_Shell;
        /// <summary>
        /// Starting folder: the drives namespace, or the directory of m_fileName when that path is
        /// rooted.
        /// </summary>
        private Folder m_RootShell;
        /// <summary>
        /// Full path of the chosen file, set when a file row is selected or activated and read by
        /// FileSelected.
        /// </summary>
        private string m_fileName;
        /// <summary>
        /// Extension with a leading dot, such as .eng, compared case-insensitively with each file's
        /// extension.
        /// </summary>
        private string m_currentFilter;

        /// <summary>
        /// Raised only after a read that does not throw; a failed read shows a message instead.
        /// </summary>
        public event EventHandler<DataParsedEventArgs> parsed;
        /// <summary>
        /// Raised when a reader is chosen in the type combo, carrying its extension and image
        /// value.
        /// </summary>
        public event EventHandler<FilterChangedEventArgs> filter;
        private IContainer components;
        private ListView LocalView;
        private ColumnHeader chName;
        private ColumnHeader chSize;
        private ColumnHeader chType;
        private ColumnHeader chModified;
        private ImageList ImgListViewSmall;
        private ImageList ImgListViewLarge;
        private ToolbarDropDownButton toolbarDropDownButton1;
        private ImageList ImgListTools;
        private ContextMenu contextMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private ImageList ImgListTools2;
        private ToolbarDropDownButton ToolBarButtons;
        private ContextMenu contextMenu2;
        private ComboBox comboLook;
        private Label lblLook;
        private TextBox txtFileName;
        private Label lblFileName;
        private ComboBox comboFileFilter;
        private Label lblFileFilter;
        private ImageList ImgListLookSmall;
        private Button cmdOpen;
        private Button cmdCancel;
        private PictureBox pictureBox1;

        /// <summary>
        /// Builds the controls, rewires Open so it shows a notice, loads plugins and routes item
        /// activation.
        /// </summary>
        public FolderViewCtrl()
        {
            this.InitializeComponent();

            cmdOpen.Cursor = Cursors.No;
            cmdOpen.ForeColor = Color.Gray;
            // Removing the handler that InitializeComponent attached leaves the message as Open's
            // only action; the removal has to come after InitializeComponent or there is nothing
            // to remove.
            cmdOpen.Click -= this.cmdOpen_Click;
            cmdOpen.Click += this.showDemoTooltip;

            this.fileReaders = this.LoadFileReaderAssemblies();
            // ItemActivate fires on double-click or Enter, so both go through IconDoubleClick.
            this.LocalView.ItemActivate += this.LocalView_ItemActivate;
        }

        private void showDemoTooltip(object sender, EventArgs e)
        {
            MessageBox.Show("Not available in demo.", "Demo", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Loads each plugins\*.dll and keeps one instance of every exported type that is a
        /// BaseFileReader whose IsFileReader is true. It returns an empty list when the folder is
        /// missing, and Load then reports that no readers exist.
        /// </summary>
        private List<BaseFileReader> LoadFileReaderAssemblies()
        {
            List<BaseFileReader> fileReaders = new List<BaseFileReader>();

            if (!Directory.Exists(Application.StartupPath + Path.DirectorySeparatorChar + sPluginDir))
            {
                return fileReaders;
            }

            DirectoryInfo dirInfo = new DirectoryInfo(Application.StartupPath + Path.DirectorySeparatorChar + sPluginDir);

            // Name of the calling assembly without version and key, for example "Foo, Version=..."
            // gives "Foo". DLLs with that name or the BaseFileReader type name are skipped so
            // neither is loaded as a plugin.
            string fullName = Assembly.GetCallingAssembly().FullName;
            fullName = fullName.Substring(0, fullName.IndexOf(','));

            foreach (FileInfo file in dirInfo.GetFiles("*.dll"))
            {
                // File name without its extension, for example Reader.dll gives Reader.
                string assmName = file.Name.Replace(file.Extension, "");
                string assemblyPath = file.FullName;

                try
                {
                    if (assmName != typeof(BaseFileReader).Name && assmName != fullName)
                    {
                        Assembly assm = Assembly.LoadFile(assemblyPath);
                        Type[] exportedTypes = assm.GetExportedTypes();

                        foreach (Type exportedType in exportedTypes)
                        {
                            try
                            {
                                // CreateInstance needs a public parameterless constructor.
                                // Abstract types and types that cannot be cast to BaseFileReader
                                // throw here and are dropped by the inner catch, so one unusable
                                // type does not stop the rest.
                                BaseFileReader fileReader = (BaseFileReader)assm.CreateInstance(exportedType.FullName);
                                if (fileReader != null)
                                {
                                    if (typeof(BaseFileReader).IsInstanceOfType(fileReader))
                                    {
                                        // Only readers that declare themselves file readers are
                                        // offered.
                                        if (fileReader.IsFileReader)
                                        {
                                            fileReaders.Add((BaseFileReader)fileReader);
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                //failed on instantce abstrack class
                                var error = e.Message;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An assembly that fails to load or enumerate is reported and skipped, and
                    // scanning goes on with the next file.
                    MessageBox.Show(ex.Message, "Error Loading FileReader Plugin.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return fileReaders;
        }

        /// <summary>
        /// Rebuilds the Look-in combo as Desktop, My Computer, the folder's file-system subfolders,
        /// then its files matching the filter. Each Add method pushes one icon and one item
        /// together, or neither, so icon index equals item index, which ComboLook_DrawItem relies
        /// on. A null folder changes nothing.
        /// </summary>
        private void FillLookInCombo(Folder folder)
        {
            if (folder != null)
            {
                Cursor = Cursors.WaitCursor;

                comboLook.Items.Clear();
                this.ImgListLookSmall.Images.Clear();

                int idImage = 0;
                AddLookDesktop(ref idImage);
                AddLookMyComputer(ref idImage);

                FolderItems items = folder.Items();

                foreach (FolderItem item in items)
                {
                    if (item.IsFolder == true)
                    {
                        this.AddLookItem(item, ref idImage);
                    }
                }
                foreach (FolderItem item in items)
                {
                    // Files in the combo pass the same extension filter as the list.
                    if (item.IsFolder == false && String.Equals(Path.GetExtension(item.Path), m_currentFilter, StringComparison.OrdinalIgnoreCase))
                    {
                        this.AddLookItem(item, ref idImage);
                    }
                }

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the folder in LocalView and records it as m_currentFolder; null leaves everything
        /// unchanged. Subfolders go first and matching files follow, so the list is grouped.
        /// BeginUpdate and EndUpdate stop the list from redrawing for every row.
        /// </summary>
        private void FillFolderView(Folder folder)
        {
            if (folder != null)
            {
                Cursor = Cursors.WaitCursor;
                m_currentFolder = folder;

                LocalView.BeginUpdate();
                LocalView.Items.Clear();
                // Both image lists are cleared with the items, so idImage, starting at 0, stays
                // each row's icon index in both lists.
                ImgListViewSmall.Images.Clear();
                ImgListViewLarge.Images.Clear();

                int idImage = 0;

                FolderItems items = folder.Items();

                foreach (FolderItem item in items)
                {
                    // Folder items whose path ends in lowercase .zip are left out here and, being
                    // folders, are also left out of the file pass.
                    if (item.IsFolder == true && item.Path.EndsWith(".zip") == false)
                    {
                        AddViewItem(item, ref idImage);
                    }
                }
                foreach (FolderItem item in items)
                {
                    if (item.IsFolder == false)
                    {
                        if (String.Equals(Path.GetExtension(item.Path), m_currentFilter, StringComparison.OrdinalIgnoreCase))
                        {
                            AddViewItem(item, ref idImage);
                        }
                    }
                }

                LocalView.EndUpdate();

                // Syncs the Look-in combo: a folder with a parent is looked up in that parent by
                // its title, the desktop gets a one-entry combo, and any other case clears the
                // selection.
                if (folder.ParentFolder != null)
                {
                    FolderItem item = folder.ParentFolder.ParseName(folder.Title);

                    if (item != null)
                    {
                        ListViewItem listViewItem = new ListViewItem(new string[] { item.Name }, this.ImgListLookSmall.Images.Count);

                        listViewItem.Tag = item;
                        comboLook.SelectedValue = listViewItem;
                    }
                }
                else if (folder.Title == sDesktopName)
                {
                    comboLook.Items.Clear();
                    this.ImgListLookSmall.Images.Clear();
                    int idLookImage = 0;
                    AddLookDesktop(ref idLookImage);
                    comboLook.SelectedIndex = 0;
                }
                else
                {
                    comboLook.SelectedIndex = -1;
                }

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Finds the desktop item named exactly My Computer and appends it as the selected entry;
        /// when none matches, no icon or item is added and idImage is unchanged.
        /// </summary>
        private void AddLookMyComputer(ref int idImage)
        {
            FolderItem itemMC = null;
            Folder rootDir = m_Shell.NameSpace(ShellSpecialFolderConstants.ssfDESKTOP);
            foreach (FolderItem item in rootDir.Items())
            {
                if (item.Name == sMyComputerName)
                {
                    itemMC = item;
                    break;
                }
            }

            if (itemMC == null)
            {
                return;
            }
            else
            {
                string[] itemArray = new string[] { itemMC.Name };

                this.ImgListLookSmall.Images.Add(ExtractIcon.GetIcon(itemMC.Path, true));
                ListViewItem listViewItem = new ListViewItem(itemArray, idImage++);

                listViewItem.Tag = itemMC;
                // Items.Add returns the new index, so the new entry becomes the selection.
                comboLook.SelectedIndex = comboLook.Items.Add(listViewItem);
            }

        }

        /// <summary>
        /// Looks up the desktop directory in its parent by title to get the FolderItem for the tag.
        /// Unlike AddLookItem there is no IsFileSystem check, and it uses the fixed desktop icon.
        /// </summary>
        private void AddLookDesktop(ref int idImage)
        {
            Folder desktop = m_Shell.NameSpace(ShellSpecialFolderConstants.ssfDESKTOPDIRECTORY);
            FolderItem item = desktop.ParentFolder.ParseName(desktop.Title);

            string[] itemArray = new string[] { item.Name };

            this.ImgListLookSmall.Images.Add(ExtractIcon.GetDesktopIcon());

            ListViewItem listViewItem = new ListViewItem(itemArray, idImage++);
            listViewItem.Tag = item;
            comboLook.Items.Add(listViewItem);
        }

        /// <summary>
        /// Skips null and non-file-system items without touching the image list or idImage, which
        /// keeps icons and items aligned.
        /// </summary>
        private void AddLookItem(FolderItem item, ref int idImage)
        {
            if (item == null || !item.IsFileSystem)
            {
                return;
            }

            string[] itemArray = new string[] { item.Name };

            this.ImgListLookSmall.Images.Add(ExtractIcon.GetIcon(item.Path, true));
            ListViewItem listViewItem = new ListViewItem(itemArray, idImage++);

            listViewItem.Tag = item;
            comboLook.Items.Add(listViewItem);
        }

        /// <summary>
        /// Adds one row with name, size, type and modified date, plus small and large icons at
        /// index idImage; non-file-system items are skipped before anything is added.
        /// </summary>
        private void AddViewItem(FolderItem item, ref int idImage)
        {
            if (!item.IsFileSystem)
            {
                return;
            }

            string[] itemArray = new string[10];
            itemArray[0] = item.Name;

            // Zero size shows an empty cell rather than "0 KB".
            if (item.Size == 0)
            {
                itemArray[1] = "";
            }
            else
            {
                // Bytes to kilobytes, rounded by the "0" format: 1536 bytes gives 1.5, shown as "2
                // KB", and 300 bytes shows "0 KB".
                double i = (double)(item.Size / 1024d);
                itemArray[1] = i.ToString("0") + " KB";
            }

            itemArray[2] = item.Type;
            itemArray[3] = item.ModifyDate.ToString();

            this.ImgListViewSmall.Images.Add(ExtractIcon.GetIcon(item.Path, true));
            this.ImgListViewLarge.Images.Add(ExtractIcon.GetIcon(item.Path, false));

            ListViewItem listViewItem = new ListViewItem(itemArray, idImage++);
            listViewItem.Tag = item;

            LocalView.Items.Add(listViewItem);
        }

        /// <summary>
        /// Acts on the first selected row. A folder is listed and appended to the Look-in combo; a
        /// file's path is stored and FileSelected reads it. It returns false only when nothing is
        /// selected, which cmdOpen_Click reports as file not found.
        /// </summary>
        private bool IconDoubleClick()
        {
            bool Retval = false;
            if (LocalView.SelectedItems.Count > 0)
            {
                FolderItem item = (FolderItem)LocalView.SelectedItems[0].Tag;

                if (item.IsFolder == true)
                {
                    FillFolderView((Folder)item.GetFolder);

                    string[] itemArray = new string[] { item.Name };

                    this.ImgListLookSmall.Images.Add(ExtractIcon.GetIcon(item.Path, true));

                    // The combo entry is added after FillFolderView so that the selection made
                    // here comes last.
                    ListViewItem listViewItem = new ListViewItem(itemArray, ImgListLookSmall.Images.Count);

                    listViewItem.Tag = item;
                    comboLook.Items.Add(listViewItem);
                    comboLook.SelectedItem = listViewItem;
                }
                else
                {
                    // The text box shows only the name, while the full path goes to m_fileName for
                    // FileSelected.
                    this.txtFileName.Text = Path.GetFileName(item.Path);
                    this.m_fileName = item.Path;

                    this.FileSelected();
                }

                Retval = true;
            }

            return Retval;
        }

        private void LocalView_ItemActivate(object sender, EventArgs e)
        {
            IconDoubleClick();
        }

        /// <summary>
        /// Wired to contextMenu2.Popup, so opening the Up button's menu moves one level up. It
        /// lists the parent, then rebuilds the Look-in combo with one entry for it: found through
        /// its own parent by title, or My Computer itself, or a drive matched by name under My
        /// Computer; otherwise nothing is selected.
        /// </summary>
        private void folderUp_Click(object sender, EventArgs e)
        {
            // Desktop is root folder for syvalio
            if (m_currentFolder.Title == sDesktopName)
                return;

            if ((this.m_currentFolder != null) && (this.m_currentFolder.ParentFolder != null))
            {
                Folder folder = m_currentFolder.ParentFolder;
                this.FillFolderView(folder);

                if (folder.ParentFolder != null)
                {
                    FolderItem item = folder.ParentFolder.ParseName(folder.Title);

                    if (item != null)
                    {
                        comboLook.Items.Clear();
                        this.ImgListLookSmall.Images.Clear();
                        int idLookImage = 0;
                        AddLookItem(item, ref idLookImage);
                        comboLook.SelectedIndex = 0;
                    }
                    else if (folder.Title == sMyComputerName)
                    {
                        comboLook.Items.Clear();
                        this.ImgListLookSmall.Images.Clear();
                        int idLookImage = 0;
                        this.AddLookMyComputer(ref idLookImage);
                        this.comboLook.SelectedIndex = 0;
                    }
                    else if (folder.ParentFolder.Title == sMyComputerName)
                    {
                        FolderItems items = folder.ParentFolder.Items();
                        // Each drive whose name equals the folder title clears and refills the
                        // combo, so with several matches the last one stays.
                        foreach (FolderItem diskItem in items)
                        {
                            if (diskItem.IsFolder == true)
                            {
                                if (diskItem.Name == folder.Title)
                                {
                                    int idLookImage = 0;
                                    comboLook.Items.Clear();
                                    this.ImgListLookSmall.Images.Clear();

                                    AddLookItem(diskItem, ref idLookImage);
                                    comboLook.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        comboLook.SelectedIndex = -1;
                    }
                }
            }
        }

        /// <summary>
        /// The View menu items switch LocalView between Details, List and large icons.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            LocalView.View = View.Details;
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            LocalView.View = View.List;
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            LocalView.View = View.LargeIcon;
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            LocalView.View = View.SmallIcon;
        }

        private void comboFileFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSelectedFileFilter();
        }

        /// <summary>
        /// Takes the reader chosen in the type combo, derives the filter from it, raises filter,
        /// then relists the current folder so its rows match the new extension. A null selection
        /// keeps the old filter but still relists.
        /// </summary>
        private void UpdateSelectedFileFilter()
        {
            BaseFileReader reader = (BaseFileReader)comboFileFilter.SelectedItem;

            if (reader != null)
            {
                // The reader's extension with every "*" removed becomes the filter: "*.eng" gives
                // ".eng". Files are listed when their extension equals it, in any case.
                this.m_currentFilter = reader.GetFileExtension().Replace("*", "");

                if (this.filter != null)
                {
                    this.filter(this, new FilterChangedEventArgs(this.m_currentFilter, reader.GetImageValue()));
                }
            }

            this.FillFolderView(this.m_currentFolder);
        }

        /// <summary>
        /// Needs at least one plugin reader. With none it reports the error, disposes the parent
        /// and returns before any shell setup. Otherwise it creates the shell, picks the start
        /// folder, lists it and leaves My Computer as the only Look-in entry.
        /// </summary>
        private void FolderViewCtrl_Load(object sender, EventArgs e)
        {
            if (this.fileReaders.Count <= 0)
            {
                MessageBox.Show(this, "No File Readers were found in the SyvaLio '" + sPluginDir + "' directory", "Plugins Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Returning here keeps the rest of Load from running with m_Shell unset.
                this.Parent.Dispose();
                return;
            }

            this.m_Shell = new ShellClass();
            this.m_RootShell = m_Shell.NameSpace(ShellSpecialFolderConstants.ssfDRIVES);

            comboFileFilter.Items.Clear();

            foreach (BaseFileReader reader in this.fileReaders)
            {
                comboFileFilter.Items.Add(reader);
            }

            if (comboFileFilter.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which sets m_currentFilter. The
                // listing passes below rely on that, because they list only files with that
                // extension. m_currentFolder is still null here, so the FillFolderView call inside
                // that handler returns at once.
                comboFileFilter.SelectedIndex = 0;
            }

            // When m_fileName already holds a rooted path, its directory becomes the start folder,
            // for example C:\data\run.eng starts in C:\data; a relative path only fills the name
            // box.
            if ((m_fileName != null) && (m_fileName != ""))
            {
                if (Path.IsPathRooted(m_fileName))
                {
                    m_RootShell = m_Shell.NameSpace(Path.GetDirectoryName(m_fileName));
                }
                txtFileName.Text = Path.GetFileName(m_fileName);
            }

            FillFolderView(m_RootShell);
            // The Look-in entries FillFolderView just built are replaced by a single My Computer
            // entry, which is selected when found.
            comboLook.Items.Clear();
            ImgListLookSmall.Images.Clear();

            int iconIdx = 0;
            this.AddLookMyComputer(ref iconIdx);
            if (comboLook.Items.Count > 0)
            {
                comboLook.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected. Selecting a file copies its name and
        /// path; selecting a folder leaves the previous file choice in place.
        /// </summary>
        private void LocalView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (LocalView.SelectedItems.Count > 0)
            {
                FolderItem item = (FolderItem)LocalView.SelectedItems[0].Tag;

                if (item.IsFolder == false)
                {
                    txtFileName.Text = Path.GetFileName(item.Path);
                    m_fileName = item.Path;
                }
            }
        }

        private string[] parseFilterString(string filters)
        {
            return new string[0];
        }

        /// <summary>
        /// Called when the size of an item is being fixed.
        /// </summary>
        private void ComboLook_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = ImgListLookSmall.ImageSize.Height;
            e.ItemWidth = comboLook.Size.Width;
        }

        /// <summary>
        /// Called at the time an item needs to be drawn.
        /// </summary>
        private void ComboLook_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Validate parameters.
            if (e.Index < 0) { return; }

            Font font = SystemFonts.DefaultFont;

            e.DrawBackground();

            // The icon fills a square as tall as the row, 4 pixels from the left. It is fetched by
            // item index, which holds only while ImgListLookSmall and comboLook.Items are filled
            // in step. The ImageList indexer returns a new bitmap, and the using block disposes it
            // after drawing.
            Rectangle rect = new Rectangle(4, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);

            using (Image icon = this.ImgListLookSmall.Images[e.Index])
                e.Graphics.DrawImage(icon, rect);
            ListViewItem item = (ListViewItem)comboLook.Items[e.Index];
            FolderItem folder = (FolderItem)item.Tag;
            // The name starts just right of the icon, for example 4 + 16 = 20 for a 16-pixel row.
            e.Graphics.DrawString(folder.Name, font, Brushes.Black, new RectangleF((rect.X + rect.Width), e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));

            // If the ComboBox owns focus, draw a focus rectangle around the bounds of the current item.
            e.DrawFocusRectangle();
        }



        /// <summary>
        /// With no stored path but typed text, it builds the path from the current folder: the
        /// first item's path up to its last separator gives the directory, so C:\data\a.eng plus
        /// typed b.eng yields C:\data\b.eng. An existing file is read and a missing one is
        /// reported. With no path at all it falls back to the selected row.
        /// </summary>
        private void cmdOpen_Click(object sender, EventArgs e)
        {

            if ((m_fileName == null) && (m_currentFolder.Items().Count > 0) && (txtFileName.Text != ""))
            {
                string firstelement = m_currentFolder.Items().Item(0).Path;
                string folderpath = firstelement.Substring(0, firstelement.LastIndexOf(Path.DirectorySeparatorChar));
                m_fileName = folderpath + Path.DirectorySeparatorChar + txtFileName.Text;
            }

            if (m_fileName != null)
            {
                if (System.IO.File.Exists(m_fileName))
                {
                    this.FileSelected();
                }
                else
                {
                    MessageBox.Show(this, "File was not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                if (!IconDoubleClick())
                {
                    MessageBox.Show(this, "File was not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Reads m_fileName with the reader selected in the type combo, copies its curves and
        /// conditions, chooses a power correction and raises parsed. Nothing happens when there is
        /// no reader or the path is empty. Any exception from reading or from building the
        /// correction is shown, and parsed is not raised.
        /// </summary>
        private void FileSelected()
        {

            try
            {
                BaseFileReader reader = (BaseFileReader)comboFileFilter.SelectedItem;

                if ((reader != null) && (m_fileName != String.Empty) && (m_fileName != null))
                {
                    reader.ReadFile(m_fileName);
                    this.speedData = reader.EngineSpeed;
                    this.powerData = reader.EnginePower;
                    this.torqueData = reader.EngineTorque;
                    this.Temp = reader.Temperature;
                    this.Pres = reader.Pressure;
                    
                    // Double.Equals, unlike ==, treats NaN as equal to NaN, so a NaN temperature
                    // or pressure selects VSim.DIN; otherwise a correction is built from the read
                    // values.
                    PowerCorrection powerCorrection;

                    // create atmospheric correction object
                    if (Temp.Equals(Double.NaN) || Pres.Equals(Double.NaN)) {
                        //create DIN instance
                        powerCorrection = VSim.DIN;
                    } 
                    else 
                    {
                        powerCorrection = new PowerCorrection(m_fileName,Temp,Pres);
                    }

                    if (this.parsed != null)
                    {
                        this.parsed(this, new DataParsedEventArgs(true, this.powerData, this.torqueData, this.speedData, powerCorrection));
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, "File could not be read. " + e.Message, "File Error.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Cancel only hides the parent and resets nothing, so the host shows the same folder and
        /// selection when shown again.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Parent.Hide();
        }

        /// <summary>
        /// Each drop-down rebuilds the combo from the drives namespace, whatever folder is listed
        /// at the time.
        /// </summary>
        private void comboLook_DropDown(object sender, EventArgs e)
        {
            Folder rootDir = this.m_Shell.NameSpace(ShellSpecialFolderConstants.ssfDRIVES);
            FillLookInCombo(rootDir);
        }

        /// <summary>
        /// Only a committed user choice navigates: a folder entry is listed and a file entry is
        /// ignored.
        /// </summary>
        private void comboLook_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ListViewItem listViewItem = (ListViewItem)comboLook.SelectedItem;

            if (listViewItem != null)
            {
                FolderItem item = (FolderItem)listViewItem.Tag;

                if (item.IsFolder == true)
                {
                    FillFolderView((Folder)item.GetFolder);

                }
            }
        }

        /// <summary>
        /// Labels take the control's text color.
        /// </summary>
        private void FolderViewCtrl_ForeColorChanged(object sender, EventArgs e)
        {
            lblFileFilter.ForeColor = this.ForeColor;
            lblFileName.ForeColor = this.ForeColor;
            lblLook.ForeColor = this.ForeColor;
        }

        /// <summary>
        /// The toolbar buttons and the strip picture share the control's background image.
        /// </summary>
        private void FolderViewCtrl_BackgroundImageChanged(object sender, EventArgs e)
        {
            this.toolbarDropDownButton1.BackgroundImage = this.BackgroundImage;
            this.ToolBarButtons.BackgroundImage = this.BackgroundImage;
            this.pictureBox1.BackgroundImage = this.BackgroundImage;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, lays out and wires the child controls. The constructor later detaches the Open
        /// Click handler attached here, and the Up button reaches folderUp_Click through
        /// contextMenu2.Popup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderViewCtrl));
            this.LocalView = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chSize = new System.Windows.Forms.ColumnHeader();
            this.chType = new System.Windows.Forms.ColumnHeader();
            this.chModified = new System.Windows.Forms.ColumnHeader();
            this.ImgListViewLarge = new System.Windows.Forms.ImageList(this.components);
            this.ImgListViewSmall = new System.Windows.Forms.ImageList(this.components);
            this.ImgListTools = new System.Windows.Forms.ImageList(this.components);
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.ImgListTools2 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.comboLook = new System.Windows.Forms.ComboBox();
            this.lblLook = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.comboFileFilter = new System.Windows.Forms.ComboBox();
            this.lblFileFilter = new System.Windows.Forms.Label();
            this.ImgListLookSmall = new System.Windows.Forms.ImageList(this.components);
            this.cmdOpen = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ToolBarButtons = new OBTEDOR.SyvaLio.VREngine.ToolbarDropDownButton();
            this.toolbarDropDownButton1 = new OBTEDOR.SyvaLio.VREngine.ToolbarDropDownButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // LocalView
            // 
            this.LocalView.AccessibleDescription = "Navigate the local file system";
            this.LocalView.AccessibleName = "File Navigation List";
            this.LocalView.AllowColumnReorder = true;
            this.LocalView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LocalView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chSize,
            this.chType,
            this.chModified});
            this.LocalView.LargeImageList = this.ImgListViewLarge;
            this.LocalView.Location = new System.Drawing.Point(0, 30);
            this.LocalView.MultiSelect = false;
            this.LocalView.Name = "LocalView";
            this.LocalView.Size = new System.Drawing.Size(463, 193);
            this.LocalView.SmallImageList = this.ImgListViewSmall;
            this.LocalView.TabIndex = 0;
            this.LocalView.UseCompatibleStateImageBehavior = false;
            this.LocalView.View = System.Windows.Forms.View.Details;
            this.LocalView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.LocalView_ItemSelectionChanged);
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 120;
            // 
            // chSize
            // 
            this.chSize.Text = "Size";
            // 
            // chType
            // 
            this.chType.Text = "Type";
            this.chType.Width = 120;
            // 
            // chModified
            // 
            this.chModified.Text = "Modified";
            this.chModified.Width = 120;
            // 
            // ImgListViewLarge
            // 
            this.ImgListViewLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImgListViewLarge.ImageSize = new System.Drawing.Size(32, 32);
            this.ImgListViewLarge.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ImgListViewSmall
            // 
            this.ImgListViewSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImgListViewSmall.ImageSize = new System.Drawing.Size(16, 16);
            this.ImgListViewSmall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ImgListTools
            // 
            this.ImgListTools.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImgListTools.ImageStream")));
            this.ImgListTools.TransparentColor = System.Drawing.Color.Transparent;
            this.ImgListTools.Images.SetKeyName(0, "Details.gif");
            this.ImgListTools.Images.SetKeyName(1, "folderView2.png");
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Details";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "List";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "Icons";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // ImgListTools2
            // 
            this.ImgListTools2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImgListTools2.ImageStream")));
            this.ImgListTools2.TransparentColor = System.Drawing.Color.Transparent;
            this.ImgListTools2.Images.SetKeyName(0, "FolderUp.gif");
            this.ImgListTools2.Images.SetKeyName(1, "newFolder.png");
            this.ImgListTools2.Images.SetKeyName(2, "folderUp.png");
            // 
            // contextMenu2
            // 
            this.contextMenu2.Popup += new System.EventHandler(this.folderUp_Click);
            // 
            // comboLook
            // 
            this.comboLook.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboLook.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboLook.DropDownHeight = 150;
            this.comboLook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLook.FormattingEnabled = true;
            this.comboLook.IntegralHeight = false;
            this.comboLook.Location = new System.Drawing.Point(54, 3);
            this.comboLook.Name = "comboLook";
            this.comboLook.Size = new System.Drawing.Size(288, 21);
            this.comboLook.TabIndex = 7;
            this.comboLook.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboLook_DrawItem);
            this.comboLook.SelectionChangeCommitted += new System.EventHandler(this.comboLook_SelectionChangeCommitted);
            this.comboLook.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.ComboLook_MeasureItem);
            this.comboLook.DropDown += new System.EventHandler(this.comboLook_DropDown);
            // 
            // lblLook
            // 
            this.lblLook.AutoSize = true;
            this.lblLook.BackColor = System.Drawing.Color.Transparent;
            this.lblLook.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblLook.Location = new System.Drawing.Point(3, 6);
            this.lblLook.Name = "lblLook";
            this.lblLook.Size = new System.Drawing.Size(45, 13);
            this.lblLook.TabIndex = 8;
            this.lblLook.Text = "Look in:";
            // 
            // txtFileName
            // 
            this.txtFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileName.Location = new System.Drawing.Point(80, 229);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(262, 20);
            this.txtFileName.TabIndex = 9;
            // 
            // lblFileName
            // 
            this.lblFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFileName.AutoSize = true;
            this.lblFileName.BackColor = System.Drawing.Color.Transparent;
            this.lblFileName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFileName.Location = new System.Drawing.Point(8, 232);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(55, 13);
            this.lblFileName.TabIndex = 10;
            this.lblFileName.Text = "File name:";
            // 
            // comboFileFilter
            // 
            this.comboFileFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboFileFilter.FormattingEnabled = true;
            this.comboFileFilter.Location = new System.Drawing.Point(80, 255);
            this.comboFileFilter.Name = "comboFileFilter";
            this.comboFileFilter.Size = new System.Drawing.Size(262, 21);
            this.comboFileFilter.TabIndex = 11;
            this.comboFileFilter.SelectedIndexChanged += new System.EventHandler(this.comboFileFilter_SelectedIndexChanged);
            // 
            // lblFileFilter
            // 
            this.lblFileFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFileFilter.AutoSize = true;
            this.lblFileFilter.BackColor = System.Drawing.Color.Transparent;
            this.lblFileFilter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFileFilter.Location = new System.Drawing.Point(8, 258);
            this.lblFileFilter.Name = "lblFileFilter";
            this.lblFileFilter.Size = new System.Drawing.Size(66, 13);
            this.lblFileFilter.TabIndex = 12;
            this.lblFileFilter.Text = "Files of type:";
            // 
            // ImgListLookSmall
            // 
            this.ImgListLookSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImgListLookSmall.ImageSize = new System.Drawing.Size(16, 16);
            this.ImgListLookSmall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmdOpen
            // 
            this.cmdOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOpen.BackColor = System.Drawing.Color.Transparent;
            this.cmdOpen.BackgroundImage = global::OBTEDOR.SyvaLio.VREngine.Properties.Resources.button;
            this.cmdOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdOpen.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cmdOpen.FlatAppearance.BorderSize = 0;
            this.cmdOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cmdOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cmdOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdOpen.ForeColor = System.Drawing.Color.Black;
            this.cmdOpen.Location = new System.Drawing.Point(362, 229);
            this.cmdOpen.Margin = new System.Windows.Forms.Padding(0);
            this.cmdOpen.Name = "cmdOpen";
            this.cmdOpen.Size = new System.Drawing.Size(101, 22);
            this.cmdOpen.TabIndex = 13;
            this.cmdOpen.Text = "Open";
            this.cmdOpen.UseVisualStyleBackColor = false;
            this.cmdOpen.Click += new System.EventHandler(this.cmdOpen_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.Color.Transparent;
            this.cmdCancel.BackgroundImage = global::OBTEDOR.SyvaLio.VREngine.Properties.Resources.button;
            this.cmdCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdCancel.FlatAppearance.BorderSize = 0;
            this.cmdCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cmdCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = System.Drawing.Color.Black;
            this.cmdCancel.Location = new System.Drawing.Point(362, 254);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(101, 22);
            this.cmdCancel.TabIndex = 14;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(353, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 2);
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            // 
            // ToolBarButtons
            // 
            this.ToolBarButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ToolBarButtons.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ToolBarButtons.Location = new System.Drawing.Point(356, 0);
            this.ToolBarButtons.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ToolBarButtons.Name = "ToolBarButtons";
            this.ToolBarButtons.Size = new System.Drawing.Size(26, 27);
            this.ToolBarButtons.TabIndex = 6;
            this.ToolBarButtons.TabStop = false;
            this.ToolBarButtons.ToolBarContextMenu = this.contextMenu2;
            this.ToolBarButtons.ToolBarImageIndex = 0;
            this.ToolBarButtons.ToolBarImageList = this.ImgListTools2;
            this.ToolBarButtons.ToolBarToolTipText = "Up One Level";
            // 
            // toolbarDropDownButton1
            // 
            this.toolbarDropDownButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolbarDropDownButton1.BackColor = System.Drawing.SystemColors.Control;
            this.toolbarDropDownButton1.Location = new System.Drawing.Point(398, 0);
            this.toolbarDropDownButton1.Name = "toolbarDropDownButton1";
            this.toolbarDropDownButton1.Size = new System.Drawing.Size(34, 27);
            this.toolbarDropDownButton1.TabIndex = 5;
            this.toolbarDropDownButton1.TabStop = false;
            this.toolbarDropDownButton1.ToolBarContextMenu = this.contextMenu1;
            this.toolbarDropDownButton1.ToolBarImageIndex = 0;
            this.toolbarDropDownButton1.ToolBarImageList = this.ImgListTools;
            this.toolbarDropDownButton1.ToolBarToolTipText = "View Menu";
            // 
            // FolderViewCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOpen);
            this.Controls.Add(this.lblFileFilter);
            this.Controls.Add(this.comboFileFilter);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.lblLook);
            this.Controls.Add(this.comboLook);
            this.Controls.Add(this.ToolBarButtons);
            this.Controls.Add(this.toolbarDropDownButton1);
            this.Controls.Add(this.LocalView);
            this.MinimumSize = new System.Drawing.Size(463, 279);
            this.Name = "FolderViewCtrl";
            this.Size = new System.Drawing.Size(463, 279);
            this.Load += new System.EventHandler(this.FolderViewCtrl_Load);
            this.ForeColorChanged += new System.EventHandler(this.FolderViewCtrl_ForeColorChanged);
            this.BackgroundImageChanged += new System.EventHandler(this.FolderViewCtrl_BackgroundImageChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
    #endregion
}

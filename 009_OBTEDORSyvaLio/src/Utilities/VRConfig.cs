using System;
using System.IO;

namespace OBTEDOR.SyvaLio.Utilities
{
    /// <summary>
    /// This class loads preferences and stores them so they
    /// can be accessed quickly without multiple file access.
    /// </summary>
    public class VRConfig
    {
        #region Member Variables
            /// <summary>
            /// The user preferences file.
            /// </summary>
            private String configFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\vr.ini";
	
            /// <summary>
            /// The configuration image URL.
            /// </summary>
            private String companyImageUrl;

            /// <summary>
            /// The configuration company description.
            /// </summary>
            private String companyDescription;

            /// <summary>
            /// The configuration company name.
            /// </summary>
            private String companyName;

            /// <summary>
            /// The configuration image height.
            /// </summary>
            private int imageHeight = 150;
	
            /// <summary>
            /// The configuration image width.
            /// </summary>
            private int imageWidth = 300;

            /// <summary>
            /// Instance of the VRConfig class.
            /// </summary>
            private static VRConfig vrConfigInstance;

            /// <summary>
            /// The configuration flag to allow the image.
            /// </summary>
            private bool allowImage;

            /// <summary>
            /// The configuration flag to allow the description.
            /// </summary>
            private bool allowDescription;
        #endregion

            #region Properties
                /// <summary>
                /// Sets/gets the image height in pixels.
                /// </summary>
                public int ImageHeight
                {
                    get { return imageHeight; }
                    set { imageHeight = value; }
                }

                /// <summary>
                /// Sets/gets the image width in pixels.
                /// </summary>
                public int ImageWidth
                {
                    get { return imageWidth; }
                    set { imageWidth = value; }
                }
                /// <summary>
                /// Sets/gets the URL of the company image.
                /// </summary>
                public String CompanyImageUrl
                {
                    get { return companyImageUrl; }
                    set { companyImageUrl = value; }
                }

                /// <summary>
                /// Sets/gets the company description.
                /// </summary>
                public String CompanyDescription
                {
                    get { return companyDescription; }
                    set { companyDescription = value; }
                }

                /// <summary>
                /// Sets/gets the name of the company.
                /// </summary>
                public String CompanyName
                {
                    get { return companyName; }
                    set { companyName = value; }
                }

                /// <summary>
                /// Sets/gets the flag to allow/disallow showing the image.
                /// </summary>
                public bool AllowImage
                {
                    get { return allowImage; }
                    set { allowImage = value; }
                }
		        
                /// <summary>
                /// Sets/gets the flag to allow/disallow showing the description.
                /// </summary>
                public bool AllowDescription
                {
                    get { return allowDescription; }
                    set { allowDescription = value; }
                }
            #endregion

        #region Constructors
            /// <summary>
            ///  Constructs a configuration that holds the default values. 
            ///  This class uses a singleton pattern.
            /// </summary>
            private VRConfig()
            {
                // Any read failure, including a bad Boolean or integer value, is replaced by a
                // general exception and the original cause is lost.
                try
                {
                    readConfigFile();
                }
                catch (Exception)
                {
                    throw new Exception("Error reading the SyvaLio configuration file.");
                }
            }

            /// <summary>
            /// Reads the configuration file and extracts the details
            /// into the class member variables.
            /// </summary>
            private void readConfigFile()
            {
                // A missing file is not an error: the fields keep their defaults of 150 by 300
                // pixels, false flags and null strings.
                FileInfo info = new FileInfo(configFileName);
                if (info.Exists)
                {

                    // The reader is closed in the finally block, so a value that fails to parse
                    // does not leave the file open.
                    TextReader reader = new StreamReader(configFileName);
                    try
                    {
                        char[] delim = { '=' };
                        String line;

                        while ((line = reader.ReadLine()) != null)
                        {
                            // Only the first '=' separates key and value, so a description containing
                            // '=' is kept whole; a line with no '=' leaves one element and splits[1]
                            // throws.
                            string[] splits = line.Split(delim, 2);
                            if (splits != null)
                            {
                                if (splits[0] != null)
                                {
                                    // Keys are matched case sensitively; unknown keys are ignored, and
                                    // a key seen twice keeps its last value.
                                    if (splits[0].Equals("CompanyName"))
                                    {
                                        if (splits[1] != null)
                                        {
                                            CompanyName = splits[1];
                                        }
                                    }

                                    if (splits[0].Equals("CompanyDescription"))
                                    {
                                        if (splits[1] != null)
                                        {
                                            CompanyDescription = splits[1];
                                        }
                                    }
                                    if (splits[0].Equals("CompanyImageUrl"))
                                    {
                                        if (splits[1] != null)
                                        {
                                            CompanyImageUrl = splits[1];
                                        }
                                    }
                                    if (splits[0].Equals("AllowImage"))
                                    {
                                        if (splits[1] != null)
                                        {
                                            // Boolean.Parse accepts "True" or "False" in any case and
                                            // throws on anything else, for example an empty value.
                                            AllowImage = Boolean.Parse(splits[1].ToString());
                                        }
                                    }
                                    if (splits[0].Equals("AllowDescription"))
                                    {
                                        if (splits[1] != null)
                                        {
                                            AllowDescription = Boolean.Parse(splits[1].ToString());
                                        }
                                    }
                                    if (splits[0].Equals("ImageHeight"))
                                    {
                                        if (splits[1] != null)
                                        {
                                            ImageHeight = Int32.Parse(splits[1].ToString());
                                        }
                                    }
                                    if (splits[0].Equals("ImageWidth"))
                                    {
                                        if (splits[1] != null)
                                        {
                                            ImageWidth = Int32.Parse(splits[1].ToString());
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }

        #endregion

        #region Public Methods

            /// <summary>
            /// Create a new VRConfig class.
            /// </summary>
            /// <returns></returns>
            public static VRConfig Create()
            {
                // Later calls reread the file into the same instance, so values set in memory but
                // not saved are overwritten by the file contents.
                if (vrConfigInstance == null)
                {
                    vrConfigInstance = new VRConfig();
                }
                else
                {
                    vrConfigInstance.readConfigFile();
                }
                return vrConfigInstance;
            }

            /// <summary>
            /// Saves the SyvaLio configuration file to disk.
            /// </summary>
            public void Save()
            {
                // The whole file is rewritten each time; a null string property writes an empty
                // value after its "=".
                TextWriter writer = new StreamWriter(configFileName);

                writer.Write("CompanyName=");
                writer.WriteLine(CompanyName);
                writer.Write("CompanyDescription=");
                writer.WriteLine(CompanyDescription);
                writer.Write("CompanyImageUrl=");
                writer.WriteLine(CompanyImageUrl);
                writer.Write("AllowImage=");
                writer.WriteLine(AllowImage.ToString());
                writer.Write("AllowDescription=");
                writer.WriteLine(AllowDescription.ToString());
                writer.Write("ImageHeight=");
                writer.WriteLine(ImageHeight.ToString());
                writer.Write("ImageWidth=");
                writer.WriteLine(ImageWidth.ToString());

                // If a write throws before this line, the writer is not closed and the file may be
                // left incomplete.
                writer.Close();
            }
        #endregion
    }
}

/*
 * Loads, validates and saves the product license as one shared instance. Create builds that
 * instance, whose constructor sets the file paths and calls open, and later calls run open again.
 * open calls read, which decrypts the .lic file to a plaintext copy, parses its Name=Value lines
 * into fields and deletes the copy, then open derives status from the key check and the days left.
 * save writes the same format, encrypts it back and deletes the plaintext. A NewInstall registry
 * flag under the current user lets a failed first read create a blank license instead of failing.
 */
using System;
using System.IO;
using OBTEDOR.SyvaLio.Security;
using Microsoft.Win32;

namespace OBTEDOR.SyvaLio.Utilities
{

    /// <summary>
    /// Holds the license state in memory; the properties set the fields directly, and changes reach
    /// disk only when save is called.
    /// </summary>
    public class ProductInfo
    {
        private String key;
        private String name;
        private String company;
        private DateTime keyIssueDate;
        private DateTime keyExpiryDate;
        private ProductStatus status;
        /// <summary>
        /// Stays Personal when the file has no LicenseType line, and while it is not Commercial
        /// getLicenseDaysLeft returns 0.
        /// </summary>
        private LicenseType licenseType = LicenseType.Personal;
        private String licenseFileEncrypted;
        private String licenseFileDecrypted;
        private VRKeyGen keygen = new VRKeyGen();
        /// <summary>
        /// Set by the first Create call and returned by every later one.
        /// </summary>
        private static ProductInfo singleInstance;

        #region Public Properties

        public ProductStatus Status
        {
            get { return status; }
            set { this.status = value; }
        }

        public LicenseType LicenseType
        {
            get { return licenseType; }
            set { this.licenseType = value; }
        }

        public DateTime Key_Expiry_Date
        {
            get { return keyExpiryDate; }
            set { keyExpiryDate = value; }
        }

        public String Registered_Name
        {
            get { return name; }
            set { this.name = value; }
        }

        public String Registered_Company
        {
            get { return company; }
            set { this.company = value; }
        }

        public String Product_Key
        {
            get { return key; }
            set { this.key = value; }
        }

        public DateTime Key_Issue_Date
        {
            get { return keyIssueDate; }
            set { this.keyIssueDate = value; }
        }
        #endregion

        /// <summary>
        /// The first call skips open because the constructor already ran it; later calls re-run
        /// open so status follows the current file and clock.
        /// </summary>
        public static ProductInfo Create()
        {
            if (singleInstance == null)
            {
                singleInstance = new ProductInfo();
                return singleInstance;
            }
            singleInstance.open();
            return singleInstance;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private ProductInfo()
        {
            // Both paths must be set before open runs, because read and save use them; the .txt
            // copy exists only while read or save is working.
            licenseFileEncrypted = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\file.lic";

            licenseFileDecrypted = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\file.txt";
            open();

        }

        private void open()
        {
            try
            {
                read();
                // A status read from the file's ProductStatus line is overwritten on every path
                // below, so the stored value never decides the result.
                if ( keygen.IsValid(this.key) )
                {
                    // Example: a Commercial key expiring 3 days ahead gives 3 and REGISTERED, one
                    // that expired 2 days ago gives -2 and EXPIRED; other license types give 0 and
                    // count as registered.
                    if (getLicenseDaysLeft() < 0)
                    {
                        status = ProductStatus.EXPIRED;
                    }
                    else
                    {
                        status = ProductStatus.REGISTERED;
                    }
                }
                else
                {
                    status = ProductStatus.UNREGISTERED;
                }
            }
            catch ( Exception )
            {
                status = ProductStatus.UNREGISTERED;
            }
        }

        private void read()
        {
            try
            {
                // Decrypting first means a missing or unreadable .lic file throws here and goes to
                // the catch below.
                VRFileInfo.DecryptFile(licenseFileEncrypted, licenseFileDecrypted);
                FileInfo fileInfo = new FileInfo(licenseFileDecrypted);
                if (fileInfo.Exists)
                {
                    TextReader reader = new StreamReader(licenseFileDecrypted);

                    char[] delimiters = { '=' };
                    String line;

                    while ((line = reader.ReadLine()) != null)
                    {
                        // Each line splits on '=' into a name and a value; unknown names are
                        // ignored and a repeated name keeps its last value.
                        String[] fields = line.Split(delimiters);
                        if (fields != null && fields[0] != null)
                        {
                            if (fields[0].Equals("Company"))
                            {
                                if (fields[1] != null)
                                    this.company = fields[1];
                            }
                            if (fields[0].Equals("Name"))
                            {
                                if (fields[1] != null)
                                    this.name = fields[1];
                            }
                            if (fields[0].Equals("Key"))
                            {
                                if (fields[1] != null)
                                    this.key = fields[1];
                            }
                            if (fields[0].Equals("KeyIssueDate"))
                            {
                                if (fields[1] != null)
                                    DateTime.TryParse(fields[1], out keyIssueDate);
                            }
                            if (fields[0].Equals("KeyExpiryDate"))
                            {
                                if (fields[1] != null)
                                    DateTime.TryParse(fields[1], out keyExpiryDate);
                            }
                            if (fields[0].Equals("LicenseType"))
                            {
                                if (fields[1] != null)
                                {
                                    // A value that is not an integer throws here, ending the whole
                                    // read in the catch below.
                                    int intVal = Int32.Parse(fields[1] + "");
                                    LicenseType status = (LicenseType) intVal;
                                    this.licenseType = status;
                                }
                            }
                            if (fields[0].Equals("ProductStatus"))
                            {
                                if (fields[1] != null)
                                {
                                    int intVal = Int32.Parse(fields[1] + "");
                                    ProductStatus status = (ProductStatus) intVal;
                                    this.status = status;
                                }
                            }
                        }
                    }
                    reader.Close();

                    // delete the decrypted file after use
                    fileInfo.Delete();
                }
            }
            catch ( Exception )
            {
                // Only the first failure after install recovers: a blank license is saved and the
                // flag set to No, so later failures throw and open reports UNREGISTERED.
                if (isNewInstall())
                {
                    this.writeNewLicense();
                    this.setNewInstall(false);
                }
                else
                {
                    throw new Exception("Could not find a license key.");
                }
            }
        }

        private void setNewInstall(bool val)
        {
            // Uses the same subkey and value name that isNewInstall reads.
            Utility.ModifyRegistry.ModifyRegistry myRegistry = new Utility.ModifyRegistry.ModifyRegistry();
            myRegistry.BaseRegistryKey = Registry.CurrentUser;
            myRegistry.SubKey = @"SOFTWARE\" + "SyvaLio";
            if (val)
            {
                myRegistry.Write("NewInstall", "Yes");
            }
            else
            {
                myRegistry.Write("NewInstall", "No");
            }
        }

        /// <summary>
        /// Clears the identity fields, zeroes both dates and persists them so the next read finds a
        /// .lic file; licenseType keeps its current value.
        /// </summary>
        private void writeNewLicense()
        {
            this.company = "";
            this.name = "";
            this.key = "";
            this.status = ProductStatus.UNREGISTERED;
            this.keyExpiryDate = new DateTime();
            this.keyIssueDate = new DateTime();
            save();
        }

        private bool isNewInstall()
        {
            Utility.ModifyRegistry.ModifyRegistry myRegistry = new Utility.ModifyRegistry.ModifyRegistry();
            myRegistry.BaseRegistryKey = Registry.CurrentUser;
            myRegistry.SubKey = @"SOFTWARE\" + "SyvaLio";
            // A missing value counts as a new install and is recorded as Yes, while any value
            // other than Yes counts as not new.
            String val = myRegistry.Read("NewInstall");
            if ( val != null )
            {
                if (val.Equals("Yes"))
                {
                    return true;
                }
                return false;
            }
            else
            {
                myRegistry.Write("NewInstall", "Yes");
                return true;
            }
        }

        public void save()
        {
            // Lines follow the Name=Value form that read parses: dates in DateTime's default text
            // form, both enums as their integer values.
            TextWriter writer = new StreamWriter(licenseFileDecrypted);
            writer.Write("Company=");
            writer.WriteLine(this.Registered_Company);
            writer.Write("Name=");
            writer.WriteLine(this.Registered_Name);
            writer.Write("Key=");
            writer.WriteLine(this.Product_Key);
            writer.Write("KeyIssueDate=");
            writer.WriteLine(this.keyIssueDate);
            writer.Write("KeyExpiryDate=");
            writer.WriteLine(this.keyExpiryDate);
            writer.Write("LicenseType=");
            writer.WriteLine((int)this.licenseType);
            writer.Write("ProductStatus=");
            writer.WriteLine((int)this.Status);
            writer.Close();
            // The plaintext copy is deleted right after encryption so that only the .lic file
            // remains.
            VRFileInfo.EncryptFile(licenseFileDecrypted, licenseFileEncrypted);
            FileInfo fileInfo = new FileInfo(licenseFileDecrypted);
            fileInfo.Delete();
        }

        public int getLicenseDaysLeft()
        {
            if ( licenseType == LicenseType.Commercial )
            {
                // TimeSpan.Days drops partial days toward zero, so 36 hours left gives 1 and 12
                // hours past expiry gives 0, which open still treats as not expired.
                TimeSpan diff = this.keyExpiryDate.Subtract(DateTime.Now);
                return diff.Days;
            }
            return 0;
        }
    }

}

/*
 * Checks how ProductInfo keeps licence data in the licence file under the user's application data
 * folder and the registry, and how it counts the days a licence has left. Each test calls
 * ProductInfo.Create to get state that was saved earlier.
 */
using System;
using System.IO;
using Microsoft.Win32;
using OBTEDOR.SyvaLio.Utilities;
using Xunit;

namespace Tests
{
    public class LicenceTests
    {
        [Fact]
        public void FirstInstallIsUnregisteredAndStaysSoWhateverTheKey()
        {
            // Deleting the licence file and the NewInstall value sets up a first install;
            // DeleteValue with false does not throw when the value is already gone.
            string licence = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "file.lic");
            File.Delete(licence);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\SyvaLio"))
                key.DeleteValue("NewInstall", false);

            ProductInfo info = ProductInfo.Create();
            Assert.Equal(ProductStatus.UNREGISTERED, info.Status);

            info.Product_Key = "ABCD-1234-EFGH-5678";
            info.Registered_Name = "Tester";
            info.Status = ProductStatus.REGISTERED;
            info.save();
            // The key must not appear as plain text in the saved file, yet the next Create still
            // returns it.
            Assert.DoesNotContain("ABCD-1234", File.ReadAllText(licence));
            info = ProductInfo.Create();
            Assert.Equal("ABCD-1234-EFGH-5678", info.Product_Key);
            Assert.Equal("Tester", info.Registered_Name);
            // A status of REGISTERED set in memory does not survive a reload, whatever key was
            // saved.
            Assert.Equal(ProductStatus.UNREGISTERED, info.Status);
        }

        [Fact]
        public void OnlyCommercialLicenceCountsDaysLeft()
        {
            ProductInfo info = ProductInfo.Create();
            // Here 36 hours ahead gives 0 days for a licence that is not Commercial, and 1 for a
            // Commercial one, so the half day is dropped.
            info.Key_Expiry_Date = DateTime.Now.AddHours(36);
            Assert.Equal(0, info.getLicenseDaysLeft());
            info.LicenseType = LicenseType.Commercial;
            Assert.Equal(1, info.getLicenseDaysLeft());
            info.Key_Expiry_Date = DateTime.Now.AddDays(-3);
            // An expiry three days past gives a negative count rather than zero.
            Assert.True(info.getLicenseDaysLeft() < 0);
            info.LicenseType = LicenseType.Personal;
        }
    }
}

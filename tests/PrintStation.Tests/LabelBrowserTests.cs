using System.IO;
using System.Linq;
using Seagull.Controls.LabelBrowser.Core;
using Xunit;

namespace PrintStation.Tests
{
    public class LabelBrowserTests
    {
        [Fact]
        public void TheSiteSaysWhyAFolderShowsNoLabels()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                BrowserSite site = new BrowserSite();
                site.ErrorMessage_FolderNotSpecified = "none";
                site.ErrorMessage_FolderDoesNotExist = "missing";
                site.ErrorMessage_NoBrowserItemsFound = "empty";

                site.Folder = "";
                Assert.Equal("none", site.ErrorMessage);
                site.Folder = Path.Combine(folder, "gone");
                Assert.Equal("missing", site.ErrorMessage);
                site.Folder = folder;
                Assert.True(site.HasError);
                Assert.Equal("empty", site.ErrorMessage);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FilesAreSortedByNameWithCaseIgnored()
        {
            BrowserSite site = new BrowserSite();
            foreach (string name in new[] { "b.btw", "C.btw", "a.btw" })
                site.Files.Add(new FileItem(Path.Combine(Path.GetTempPath(), name), null));

            site.SortBy = BrowserSite.SortFlags.ByName;

            Assert.Equal(new[] { "a.btw", "b.btw", "C.btw" }, site.GetSortedFiles().Select(file => file.FileInfo.Name));
        }
    }
}

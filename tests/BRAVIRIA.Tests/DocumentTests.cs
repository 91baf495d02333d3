using System.IO;
using System.Linq;
using BRAVIRIA.Controls;
using BRAVIRIA.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace BRAVIRIA.Tests
{
    public class DocumentTests
    {
        const string AppPackageURL = "file:///android_asset/";

        /// <summary>
        /// Navigation waits for LoginPage so it comes after start-up has shown its first page; the
        /// caller owns and disposes the returned app.
        /// </summary>
        static RunningApp StartAt(string route)
        {
            var app = new RunningApp();
            app.WaitForPage("LoginPage");
            app.Run(() => app.Shell.GoToAsync("//" + route));
            app.WaitForPage(route);
            return app;
        }

        /// <summary>The package file the page's web view loads, as the phone's web view would read it.</summary>
        static byte[] ShownPackageFile(RunningApp app)
        {
            // Reads the Source of the page's single H1WebView on the main thread.
            var url = ((UrlWebViewSource)app.Run(() => app.Activity.ShownPage.LogicalDescendants().OfType<H1WebView>().Single().Source)).Url;
            Assert.StartsWith(AppPackageURL, url);
            using var stream = FileSystem.OpenAppPackageFileAsync(url.Substring(AppPackageURL.Length)).Result;
            using var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            return bytes.ToArray();
        }

        /// <summary>Taps Share and returns the shared file, which must be a copy of the package file.</summary>
        static void TapShareAndCheckCopy(RunningApp app, string packagePath)
        {
            // The page has exactly one toolbar item, the share action, which is activated as a tap
            // would activate it.
            app.Run(() => ((IMenuItemController)app.Activity.ShownPage.ToolbarItems.Single()).Activate());
            var name = Path.GetFileName(packagePath);
            app.WaitUntil(() => app.Output.ToString().Contains($"Share: {name}: "), "the share sheet");
            // The last matching line is taken, so an earlier share of the same name cannot answer;
            // Trim drops a trailing carriage return.
            var shared = app.Output.ToString().Split('\n').Last(line => line.StartsWith($"Share: {name}: ")).Substring($"Share: {name}: ".Length).Trim();
            // The shared file must be a copy under the cache directory, with the package file's
            // name and bytes.
            Assert.StartsWith(FileSystem.CacheDirectory, shared);
            Assert.Equal(name, Path.GetFileName(shared));
            Assert.Equal(File.ReadAllBytes(Path.Combine("Assets", packagePath)), File.ReadAllBytes(shared));
        }

        [Theory]
        [InlineData("InductionPage", "Induction")]
        [InlineData("MeetingRoomPage", "Meeting Rooms")]
        [InlineData("StartLocationsPage", "Start Locations")]
        public void HtmlPagesShowPackagedPageAndHandOutsideLinksToPhone(string route, string title)
        {
            using var app = StartAt(route);
            // The packaged HTML is identified by its title element.
            Assert.Contains($"<title>{title}</title>", System.Text.Encoding.UTF8.GetString(ShownPackageFile(app)));

            var webView = app.Run(() => app.Activity.ShownPage.LogicalDescendants().OfType<H1WebView>().Single());
            // Web, mail and phone links are each cancelled in the web view and printed as a
            // Launcher line, that is, handed to the phone.
            foreach (var link in new[] { "https://maps.example/hall-2", "mailto:crew@company.example", "tel:0355500001" })
            {
                var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, link);
                app.Run(() => ((IWebViewController)webView).SendNavigating(navigating));
                Assert.True(navigating.Cancel);
                Assert.Contains($"Launcher: {link}", app.Output.ToString());
            }
            // A link back into the package is not cancelled, and the app stays on the same route.
            var inside = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, AppPackageURL + "other.html");
            app.Run(() => ((IWebViewController)webView).SendNavigating(inside));
            Assert.False(inside.Cancel);
            Assert.Equal(route, app.ShownPageName);
        }

        [Theory]
        [InlineData("OutOfHoursTruckAccessPage", "Out_Of_Hours_Truck_Access.pdf")]
        [InlineData("MarqueeSpecsPage", "Structure_Mark_Out_Card.pdf")]
        [InlineData("FurnitureStockBrochurePage", "Furniture_Stock_Brochure.pdf")]
        [InlineData("EmployeeAssistanceProgramPage", "Employee_Assistance_Program.pdf")]
        public void PdfPagesShowPackagedPdfAndShareACopy(string route, string packagePath)
        {
            using var app = StartAt(route);
            var shown = ShownPackageFile(app);
            Assert.Equal(File.ReadAllBytes(Path.Combine("Assets", packagePath)), shown);
            // The shown bytes equal the asset and begin with the PDF signature.
            Assert.StartsWith("%PDF-", System.Text.Encoding.ASCII.GetString(shown));

            TapShareAndCheckCopy(app, packagePath);
        }

        [Theory]
        [InlineData("SafetyPage", "Emergency Handbook|Guides for a Healthy Workplace|Policies|Safe Operating Procedures|Safety Data Sheets|Site Safety Plan", 2, 0, "Adverse Extreme Weather Policy")]
        [InlineData("SwmsPage", "Custom Builds|General|Kitchen & Catering|Marquees & Flooring|Panels|Productions|Productions - Crown|Signage", 7, 1, "Panorama Install and Dismantle")]
        public void DocumentListsOpenEachDocumentWithShare(string route, string sections, int group, int row, string title)
        {
            using var app = StartAt(route);
            var listView = app.Run(() => app.Activity.ShownPage.LogicalDescendants().OfType<ListView>().Single());
            var groups = app.Run(() => ((ITemplatedItemsView<Cell>)listView).TemplatedItems);

            // Section names are the single label of each group header, in list order.
            Assert.Equal(sections.Split('|'), app.Run(() => Enumerable.Range(0, groups.Count).Select(i => ((ViewCell)groups.GetGroup(i).HeaderContent).View.LogicalDescendants().OfType<Label>().Single().Text).ToList()));
            // Every document in every section is opened from the package; its Path is read by
            // reflection.
            foreach (var document in app.Run(() => listView.ItemsSource.Cast<System.Collections.IEnumerable>().SelectMany(s => s.Cast<object>()).ToList()))
            {
                FileSystem.OpenAppPackageFileAsync((string)document.GetType().GetProperty("Path").GetValue(document)).Result.Dispose();
            }

            app.Run(() =>
            {
                // On SafetyPage, for example, group 2 row 0 is tapped through NotifyRowTapped and
                // opens SafetyItemPage titled Adverse Extreme Weather Policy.
                var cell = groups.GetGroup(group)[row];
                listView.NotifyRowTapped(group, row, cell);
            });
            app.WaitForPage("SafetyItemPage");
            Assert.Equal(title, app.Run(() => app.Activity.ShownPage.Title));
            // The item page's Uri is the package path, and its web view shows that same file.
            var path = ((SafetyItemPage)app.Activity.ShownPage).Uri;
            Assert.Equal(File.ReadAllBytes(Path.Combine("Assets", path)), ShownPackageFile(app));

            TapShareAndCheckCopy(app, path);
        }

        [Theory]
        [InlineData("FormsPage", 24, 0, "Leave Application Form", "https://forms.example/203091551140846")]
        [InlineData("ProductionsPage", 1, 0, "General Information", "https://qr.rentals.example/Productions")]
        public void LinkPagesOpenTappedLinkInBrowser(string route, int count, int index, string text, string link)
        {
            using var app = StartAt(route);
            // All buttons on the page are counted, for example 24 on FormsPage, so an extra or
            // missing link fails.
            var buttons = app.Run(() => app.Activity.ShownPage.LogicalDescendants().OfType<Button>().ToList());
            Assert.Equal(count, buttons.Count);
            Assert.Equal(text, buttons[index].Text);

            // SendClicked stands for a tap; the link goes to the phone's launcher.
            app.Run(() => ((IButtonController)buttons[index]).SendClicked());
            Assert.Contains($"Launcher: {link}", app.Output.ToString());
        }
    }
}

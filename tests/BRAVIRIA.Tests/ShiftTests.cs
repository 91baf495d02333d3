/*
 * Checks the roster page and the badge through the running app and portal. After signing in, the
 * tests wait until the portal has recorded a roster view and the list has stopped refreshing, then
 * read each row's visible texts as a renderer would draw them. Confirming shifts, push messages, a
 * tapped notification and the Call action sheet are driven through the same main-thread Run and
 * checked in the portal's store, the badge count and the app's printed Launcher lines. The last
 * theory builds a ShiftItemViewModel directly to check how roster dates are formatted.
 */
using System.Collections.Generic;
using System.Linq;
using BRAVIRIA.Droid;
using BRAVIRIA.Services;
using BRAVIRIA.ViewModels;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace BRAVIRIA.Tests
{
    public class ShiftTests
    {
        /// <summary>
        /// BadgeNumber is read from the BadgeService registered as IBadgeService, which holds the
        /// count the app shows.
        /// </summary>
        static BadgeService Badge => (BadgeService)DependencyService.Get<IBadgeService>();

        /// <summary>
        /// Reads the shown page, so it is called only inside Run.
        /// </summary>
        static ListView ShiftList(RunningApp app) => app.Activity.ShownPage.FindByName<ListView>("ShiftListView");

        /// <summary>The texts of the row's shown labels and button, as a renderer would draw them.</summary>
        static List<string> RowTexts(RunningApp app, int row) => app.Run(() =>
        {
            var cell = (ViewCell)((ITemplatedItemsView<Cell>)ShiftList(app)).TemplatedItems[row];
            // An element is kept only when it and its parent are visible, and only non-empty label
            // or button texts are kept, so a row lists just what its kind of shift makes visible,
            // as the leave row below does.
            return cell.View.LogicalDescendants().OfType<VisualElement>()
                .Where(v => v.IsVisible && ((VisualElement)v.Parent).IsVisible)
                .Select(v => v is Label label ? label.Text : (v as Button)?.Text)
                .Where(text => !string.IsNullOrEmpty(text)).ToList();
        });

        static Button ConfirmButton(RunningApp app, int row) => app.Run(() =>
            ((ViewCell)((ITemplatedItemsView<Cell>)ShiftList(app)).TemplatedItems[row]).View.LogicalDescendants().OfType<Button>().Single());

        static void WaitForRoster(RunningApp app, PortalUser user)
        {
            // Both conditions are needed: the portal's view time shows that the fetch ran, and
            // IsRefreshing going false shows the list has finished with it.
            app.WaitUntil(() => user.RosterLastViewed != null && !ShiftList(app).IsRefreshing, "the roster to load");
        }

        [Fact]
        public void RosterShowsRowsRecordsViewAndBadgesUnacceptedShifts()
        {
            using var portal = new RunningPortal();
            using var app = new RunningApp();
            app.SignIn("jsmith", "Sunrise#1");
            WaitForRoster(app, portal.User("jsmith"));

            // Row 0 is a shift still to confirm, row 1 one already confirmed with no start site,
            // and row 2 annual leave that shows only its date and label.
            Assert.Equal(new[] { "Date:", "Start time:", "Start site:", "Supervisor:", "Phone:", "Monday", "23rd Mar 2020", "06:30", "Exhibition Hall 2", "Pat Lee", "0400 000 001", "Confirm" }, RowTexts(app, 0));
            Assert.Equal(new[] { "Date:", "Start time:", "Start site:", "Supervisor:", "Phone:", "Tuesday", "24th Mar 2020", "07:00", "Not Available", "Pat Lee", "0400 000 001", "Confirmed" }, RowTexts(app, 1));
            Assert.Equal(new[] { "Date:", "Wednesday", "25th Mar 2020", "Annual Leave" }, RowTexts(app, 2));
            Assert.Contains("1st Apr 2020", RowTexts(app, 3));
            // Two shifts still need confirming, so the badge shows 2; with rows present there is
            // no footer.
            Assert.Equal(2, Badge.BadgeNumber);
            Assert.Null(app.Run(() => ShiftList(app).Footer));
        }

        [Fact]
        public void EmptyRosterShowsFooter()
        {
            using var portal = new RunningPortal();
            using var app = new RunningApp();
            app.SignIn("mbrown", "Harbour#2");
            WaitForRoster(app, portal.User("mbrown"));

            // With no shifts, the list's footer element carries a single label.
            var footer = app.Run(() => ((IListViewController)ShiftList(app)).FooterElement.LogicalDescendants().OfType<Label>().Single().Text);
            Assert.Equal("No shifts are scheduled.\nPlease check again later.", footer);
        }

        [Fact]
        public void ConfirmMarksShiftAndDropsBadgeOrShowsRefusal()
        {
            using var portal = new RunningPortal();
            using var app = new RunningApp();
            var user = portal.User("jsmith");
            app.SignIn("jsmith", "Sunrise#1");
            WaitForRoster(app, user);

            // Confirming row 0 sets its state id to 5 at the portal, turns the button to Confirmed
            // and drops the badge from 2 to 1.
            app.Run(() => ConfirmButton(app, 0).Command.Execute(null));
            app.WaitUntil(() => ConfirmButton(app, 0).Text == "Confirmed", "the shift to be confirmed");
            Assert.Equal(5, user.Shifts.Single(s => s.RosterID == 101).EmployeeStateID);
            Assert.Equal(1, Badge.BadgeNumber);

            // With RosterID 104 removed on the portal, confirming row 3 fails: the row shows the
            // refusal, keeps Confirm, and the badge stays at 1.
            user.Shifts.RemoveAll(s => s.RosterID == 104);
            app.Run(() => ConfirmButton(app, 3).Command.Execute(null));
            app.WaitUntil(() => RowTexts(app, 3).Contains("Unable to confirm shift"), "the refusal");
            Assert.Equal("Confirm", app.Run(() => ConfirmButton(app, 3).Text));
            Assert.Equal(1, Badge.BadgeNumber);
        }

        [Fact]
        public void PushMessageSetsBadgeAndTappedNotificationSignsInAgain()
        {
            using var portal = new RunningPortal();
            using var app = new RunningApp();
            app.SignIn("mbrown", "Harbour#2");
            // Settle lets the sign-in work already posted finish before push messages arrive.
            app.Settle();

            // A badge given as the number 3 or the text 7 sets the count; 3.0 and a message with
            // no badge leave it at 7.
            FirebasePushNotificationManager.SendDataMessageAsync(new Dictionary<string, object> { ["badge"] = 3 }).Wait();
            Assert.Equal(3, Badge.BadgeNumber);
            FirebasePushNotificationManager.SendDataMessageAsync(new Dictionary<string, object> { ["badge"] = "7" }).Wait();
            Assert.Equal(7, Badge.BadgeNumber);
            FirebasePushNotificationManager.SendDataMessageAsync(new Dictionary<string, object> { ["badge"] = "3.0" }).Wait();
            FirebasePushNotificationManager.SendDataMessageAsync(new Dictionary<string, object>()).Wait();
            Assert.Equal(7, Badge.BadgeNumber);

            // A tapped notification restarts through LoadingPage and signs in again, which the
            // portal counts as one more session.
            var sessionsBefore = portal.Store.SessionsOf(portal.User("mbrown")).Count;
            FirebasePushNotificationManager.TapNotification(new Dictionary<string, object>());
            app.WaitForPage("LoadingPage");
            app.WaitForPage("ShiftsPage");
            Assert.Equal(sessionsBefore + 1, portal.Store.SessionsOf(portal.User("mbrown")).Count);
        }

        [Fact]
        public void CallTheOfficeDialsTheChosenOfficeOnly()
        {
            using var portal = new RunningPortal();
            using var app = new RunningApp();
            app.SignIn("mbrown", "Harbour#2");

            // Taps the single button whose text is Call.
            void TapCall() => app.Run(() => ((IButtonController)app.Activity.ShownPage.LogicalDescendants().OfType<Button>().Single(b => b.Text == "Call")).SendClicked());

            TapCall();
            app.WaitUntil(() => app.Activity.ActionSheet != null, "the action sheet");
            // The sheet lists six offices; choosing Custom Builds prints its phone number as a
            // Launcher line.
            Assert.Equal(new[] { "West Depot Operations", "East Depot Operations", "Productions Melbourne", "Custom Builds", "Operations Sydney", "Productions Sydney" }, app.Activity.ActionSheet.Buttons);
            app.Activity.ActionSheet.SetResult("Custom Builds");
            app.Settle();
            Assert.Contains("Launcher: tel:0355500004", app.Output.ToString());

            // The first sheet is kept so the wait can tell when a new one replaces it.
            var sheet = app.Activity.ActionSheet;
            TapCall();
            app.WaitUntil(() => app.Activity.ActionSheet != sheet, "the second action sheet");
            // Cancel dials nothing, so the whole output still holds exactly one Launcher line.
            app.Activity.ActionSheet.SetResult("Cancel");
            app.Settle();
            Assert.Single(app.Output.ToString().Split('\n'), line => line.StartsWith("Launcher:"));
        }

        /// <summary>
        /// The day comes first in RosterDate: 02/03/2020 is 2 March, shown as 2nd; 11, 12 and 13
        /// take th, not st, nd or rd.
        /// </summary>
        [Theory]
        [InlineData("02/03/2020", "2nd Mar 2020")]
        [InlineData("11/03/2020", "11th Mar 2020")]
        [InlineData("12/03/2020", "12th Mar 2020")]
        [InlineData("13/03/2020", "13th Mar 2020")]
        public void RosterDateTakesOrdinalSuffixWithTeensOnTh(string rosterDate, string shown)
        {
            // No app is needed here; the view model is built from a bare Shift.
            var row = new ShiftItemViewModel(new Model.Entity.Shift { RosterDate = rosterDate, BackgroundColour = "#FFFFFF" });
            Assert.Equal(shown, row.RosterDate);
        }
    }
}

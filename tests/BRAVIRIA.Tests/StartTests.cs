/*
 * Starts the app through RunningApp, waits for a named page, and reads or drives UI state inside
 * app.Run. One test finds the version text in the flyout footer and among the login page's labels;
 * the other checks that returning to the login page leaves the badge at zero and that back keeps
 * it shown.
 */
using System.Linq;
using BRAVIRIA.Droid;
using BRAVIRIA.Services;
using Xamarin.Forms;
using Xunit;

namespace BRAVIRIA.Tests
{
    public class StartTests
    {
        [Fact]
        public void AppVersionShowsInFlyoutFooterAndOnLoginPage()
        {
            using var app = new RunningApp();
            app.WaitForPage("LoginPage");

            // The casts require the footer to be a StackLayout whose first child is a Label, or
            // this throws.
            var footer = app.Run(() => ((Label)((StackLayout)app.Shell.FlyoutFooter).Children[0]).Text);
            var loginTexts = app.Run(() => app.Activity.ShownPage.LogicalDescendants().OfType<Label>().Select(l => l.Text).ToList());

            Assert.Equal("v1.0", footer);
            Assert.Contains("v1.0", loginTexts);
        }

        [Fact]
        public void LoginPageClearsBadgeAndKeepsBackButton()
        {
            using var app = new RunningApp();
            app.WaitForPage("LoginPage");
            // Casting to BadgeService exposes BadgeNumber, so the registered implementation must
            // be that concrete class.
            var badge = (BadgeService)DependencyService.Get<IBadgeService>();
            badge.SetBadgeNumber(4);

            app.Run(() => app.Shell.GoToAsync("//InductionPage"));
            app.WaitForPage("InductionPage");
            app.Run(() => app.Shell.GoToAsync("//LoginPage"));
            app.WaitForPage("LoginPage");
            Assert.Equal(0, badge.BadgeNumber);

            app.Run(app.Activity.OnBackPressed);
            app.Settle();
            Assert.Equal("LoginPage", app.ShownPageName);
            // Back on this page must neither navigate away nor log this exact phrase.
            Assert.DoesNotContain("the app closes", app.Output.ToString());
        }
    }

    static class ElementExtensions
    {
        /// <summary>
        /// Pre-order depth-first: children A (holding A1) and B yield A, A1, B.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Element> LogicalDescendants(this Element element) =>
            ((IElementController)element).LogicalChildren.SelectMany(child => new[] { child }.Concat(child.LogicalDescendants()));
    }
}

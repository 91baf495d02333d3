/*
 * Shows a page with one button per form link, and each button opens its link's address through the
 * platform launcher. The constructor loads the XAML layout, creates one shared command, then turns
 * a fixed array of link items into buttons. Each button passes its own item as the command
 * parameter, so the one command knows which address to open. The command is created before the
 * buttons so that every button gets a non-null command.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRAVIRIA.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FormsPage : ContentPage
	{
        /// <summary>
        /// Set once in the constructor and shared by every generated button.
        /// </summary>
        public ICommand OpenInBrowserCommand { get; }

        public FormsPage ()
		{
			// Runs first because the loop below reads ItemsLayout and OpenInBrowserStyle, which
			// the layout supplies.
			InitializeComponent ();

            // One handler serves all buttons; the tapped item arrives as the command parameter.
            OpenInBrowserCommand = new Command( o => {
                // A parameter that is not a FormLinkItem, null included, makes the tap do nothing.
                if (o is FormLinkItem item)
                {
                    // The Uri constructor throws if Path is not a valid absolute URI. The task is
                    // discarded, so the handler returns without waiting for the launch.
                    _ = Launcher.OpenAsync(new Uri(item.Path));
                }
            });


            // Buttons are appended in this array order, so reordering entries reorders the page.
            var items = new[] {
                new FormLinkItem("https://forms.example/203091551140846", "Leave Application Form"),
                new FormLinkItem("https://forms.example/203357889629877", "Leave Cancellation Form"),
                new FormLinkItem("https://forms.example/200388596035864", "Change Of Details"),
                new FormLinkItem("https://forms.example/203098400201844", "Application Form – Operations"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/Inductions", "Site Inductions"),
                new FormLinkItem("https://forms.example/203238294492055", "Vehicle Notification"),
                new FormLinkItem("https://forms.example/220326299041047", "Incident / Injury Report"),
                new FormLinkItem("https://forms.example/232978238087874", "Motor Vehicle Incident Report"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/TruckPrestartChecklist", "Truck Prestart Checklist"),
                new FormLinkItem("https://forms.example/203217797828063", "Record of Discussion"),
                new FormLinkItem("https://forms.example/222696712286060", "Flex - Accrual and Payment"),
                new FormLinkItem("https://forms.example/210326009379049", "Communication File Note"),
                new FormLinkItem("https://forms.example/231990922149058", "Incident Investigation Form"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/GPSiteSafetyAudit", "GP Site Safety Audit"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/ICCSafetyAudit", "ICC Safety Audit"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/ExposSiteSafetyAudit", "Expos Site Safety Audit"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/EventsSiteSafetyAudit", "Events Site Safety Audit"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/ShiftStart", "Shift Start"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/ScaffoldAccessSignOffMelbTrans", "Scaffold Access Sign Off (Melb Trans)"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/ScaffoldAccessSignOffSydTrans", "Scaffold Access Sign Off (Syd Trans)"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/RiskAssessment", "Risk Assessment"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/HazardIdentification", "Hazard Identification"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/WorkingAtHeightsRescuePlan", "Working at Heights Rescue Plan"),
                new FormLinkItem("https://www.cognitoforms.com/ExampleCompany/BRAVIRIAVehicleInspectionForm", "Vehicle Inspection Form")
            };

            foreach(var item in items)
            {
                // Every button shares the same command and style, and only CommandParameter tells
                // them apart.
                ItemsLayout.Children.Add(new Button
                {
                    Text = item.DisplayText,
                    Command = OpenInBrowserCommand,
                    CommandParameter = item,
                    Style = OpenInBrowserStyle
                });
            }
        }
    }

    /// <summary>
    /// Pairs an address with the label shown on its button; both are read-only after construction.
    /// </summary>
    public class FormLinkItem
    {
        public string Path { get; }
        public string DisplayText { get; }


        /// <summary>
        /// Stores both values unchecked; the path is only parsed into a Uri when its button is
        /// tapped.
        /// </summary>
        public FormLinkItem(string path, string displayText)
        {
            Path = path;
            DisplayText = displayText;
        }
    }
}

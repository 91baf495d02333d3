/*
 * Provides a fixed, in-code catalogue of PDF documents grouped by work area. SwmsViewModel builds
 * the catalogue once in its constructor through CreateSections and exposes it as Sections. Each
 * SwmsSection is itself a list of SwmsLinkItem entries with a name attached, and each item pairs a
 * relative file path with the text shown for it. Nothing is read from disk or network to build the
 * list, so adding, renaming or moving a document means editing the entries in CreateSections.
 */
using System.Collections.Generic;

namespace BRAVIRIA.ViewModels
{
    /// <summary>
    /// Holds no state of its own beyond Sections, which is set once and never replaced.
    /// </summary>
    public class SwmsViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds eight sections with 82 items in all: 12, 10, 5, 19, 2, 29, 3 and 2, in the order
        /// they are created. Nothing reassigns this property after construction, so every reader
        /// sees the same section objects for the lifetime of the view model.
        /// </summary>
        public IReadOnlyList<SwmsSection> Sections { get; }

        /// <summary>
        /// Builds the catalogue eagerly, so all 82 item objects exist as soon as the view model is
        /// created.
        /// </summary>
        public SwmsViewModel()
        {
            // CreateSections returns new objects on every call, and only this first result is
            // kept.
            Sections = CreateSections();
        }

        /// <summary>
        /// Returns a newly built set on each call, so calling it again gives lists unrelated to
        /// Sections. Section names are created in alphabetical order. Within a section, items are
        /// ordered alphabetically by display text rather than by the number in the file name: the
        /// General section starts with item 010 and ends with 001. A new entry keeps that order
        /// only if it is placed by hand.
        /// </summary>
        public IReadOnlyList<SwmsSection> CreateSections()
        {
            // Each path is SWMS/, then a folder whose name matches its section's name in every
            // entry, then the file name. Nothing derives one from the other, so a renamed section
            // needs its paths edited too. Paths contain spaces, '&', commas, parentheses and extra
            // dots, as in 004.1. Display text is typed separately, usually the part of the file
            // name after the double underscore with underscores turned into spaces, e.g.
            // "Exhibition and Major Events_Spotter" is shown as "Exhibition and Major Events
            // Spotter".
            return new List<SwmsSection>()
            {
                new SwmsSection("Custom Builds", new List<SwmsLinkItem>
                {
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_038_Custom Builds__Custom Cladding Install and Dismantle.pdf",
                        displayText: "Custom Cladding Install and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_039_Custom Builds__Install and Dismantle Exhibition Walling including use of weights and bracing.pdf",
                        displayText: "Install and Dismantle Exhibition Walling including use of weights and bracing"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_041_Custom Builds__Install and Dismantle Raised Flooring.pdf",
                        displayText: "Install and Dismantle Raised Flooring"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_042_Custom Builds__Install and Dismantle Signage.pdf",
                        displayText: "Install and Dismantle Signage"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_043_Custom Builds__Install and Dismantle Walling around LED  TV Screens.pdf",
                        displayText: "Install and Dismantle Walling around LED  TV Screens"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_044_Custom Builds__Installation and Dismantle Containers Builds.pdf",
                        displayText: "Installation and Dismantle Containers Builds"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_037_Custom Builds__MDF Cutting onsite.pdf",
                        displayText: "MDF Cutting onsite"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_048_Custom Builds__Onsite MDF Cutting Room.pdf",
                        displayText: "Onsite MDF Cutting Room"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_049_Custom Builds__Onsite MDF Cyclone Trim Station.pdf",
                        displayText: "Onsite MDF Cyclone Trim Station"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_045_Custom Builds__Outdoor Flooring and Fixtures- Install and Dismantle.pdf",
                        displayText: "Outdoor Flooring and Fixtures- Install and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_046_Custom Builds__Power Tools On-site.pdf",
                        displayText: "Power Tools On-site"),
                    new SwmsLinkItem(
                        path: @"SWMS/Custom Builds/BRAVIRIA_047_Custom Builds__Spray Painting.pdf",
                        displayText: "Spray Painting"),
                }),
                new SwmsSection("General", new List<SwmsLinkItem>
                {
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_010__Drone Operation at MCEC.pdf",
                        displayText: "Drone Operation at MCEC"),
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_003_General__Exhibition and Major Events_Spotter.pdf",
                        displayText: "Exhibition and Major Events Spotter"),
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_004_General__Forklift Operation.pdf",
                        displayText: "Forklift Operation"),
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_004.1_General__Forklift Operation including using a Jib.pdf",
                        displayText: "Forklift Operation including using a Jib"),
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_005_General__Manual Handling.pdf",
                        displayText: "Manual Handling"),
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_006_General__On site Loading and Unloading a Truck (Mechanical and Manual).pdf",
                        displayText: "On site Loading and Unloading a Truck (Mechanical and Manual)"),
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_007_General__Power Tools On-site.pdf",
                        displayText: "Power Tools On-site"),
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_008_General__Telehandler Operation.pdf",
                        displayText: "Telehandler Operation"),
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_009_General__Warehouse stock movements with cage and forklift. (Mechanical and Manual).pdf",
                        displayText: "Warehouse stock movements with cage and forklift. (Mechanical and Manual)"),
                    new SwmsLinkItem(
                        path: @"SWMS/General/BRAVIRIA_001_General__Working on Scaffold.pdf",
                        displayText: "Working on Scaffold"),
                }),
                new SwmsSection("Kitchen & Catering", new List<SwmsLinkItem>
                {
                    new SwmsLinkItem(
                        path: @"SWMS/Kitchen & Catering/BRAVIRIA_080__Installing Electrical Warming Items.pdf",
                        displayText: "Installing Electrical Warming Items"),
                    new SwmsLinkItem(
                        path: @"SWMS/Kitchen & Catering/BRAVIRIA_081__Installing Fridges.pdf",
                        displayText: "Installing Fridges"),
                    new SwmsLinkItem(
                        path: @"SWMS/Kitchen & Catering/BRAVIRIA_084__Installing Gas Warming Items.pdf",
                        displayText: "Installing Gas Warming Items"),
                    new SwmsLinkItem(
                        path: @"SWMS/Kitchen & Catering/BRAVIRIA_082__Installing Heaters.pdf",
                        displayText: "Installing Heaters"),
                    new SwmsLinkItem(
                        path: @"SWMS/Kitchen & Catering/BRAVIRIA_083__Installing Pedestal Fans.pdf",
                        displayText: "Installing Pedestal Fans"),
                }),
                new SwmsSection("Marquees & Flooring", new List<SwmsLinkItem>
                {
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_020_Marquees & Flooring__5x5 Sail Build and Dismantle.pdf",
                        displayText: "5x5 Sail Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_021_Marquees & Flooring__Absolute A Series Build & Dismantle.pdf",
                        displayText: "Absolute A Series Build & Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_023_Marquees & Flooring__Ali Hall 20m and 25m- Build and Dismantle.pdf",
                        displayText: "Ali Hall 20m and 25m- Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_024_Marquees & Flooring__Alto 10m, 15m, 20m & 15m Atrium - Build and Dismantle.pdf",
                        displayText: "Alto 10m, 15m, 20m & 15m Atrium - Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_025_Marquees & Flooring__Atrium- Build and Dismantle.pdf",
                        displayText: "Atrium- Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_022_Marquees & Flooring__B Series 10m, 15m and 20m- Build and Dismantle.pdf",
                        displayText: "B Series 10m, 15m and 20m- Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_018_Marquees & Flooring__Boom lift operation.pdf",
                        displayText: "Boom lift operation"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_026_Marquees & Flooring__Clearspan 2.5m to 20m- Build and Dismantle.pdf",
                        displayText: "Clearspan 2.5m to 20m- Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_027_Marquees & Flooring__Craning Ali Hall_ B Series.pdf",
                        displayText: "Craning Ali Hall  B Series"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_028_Marquees & Flooring__Craning Operations.pdf",
                        displayText: "Craning Operations"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_029_Marquees & Flooring__Fairhaven 10m & 14m Build and Dismantle.pdf",
                        displayText: "Fairhaven 10m & 14m Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_019_Marquees & Flooring__Floor coverings - Install and dismantle.pdf",
                        displayText: "Floor coverings - Install and dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_030_Marquees & Flooring__Highline Structure.pdf",
                        displayText: "Highline Structure"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_031_Marquees & Flooring__Integrated 10m and 15m- Build and Dismantle.pdf",
                        displayText: "Integrated 10m and 15m- Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_032_Marquees & Flooring__Multi Storey Structure - Triple Storey Build.pdf",
                        displayText: "Multi Storey Structure - Triple Storey Build"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_033_Marquees & Flooring__Pagoda Build and Dismantle.pdf",
                        displayText: "Pagoda Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_034_Marquees & Flooring__Premium 3m and 6m- Build and Dismantle.pdf",
                        displayText: "Premium 3m and 6m- Build and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_035_Marquees & Flooring__Re install middle gable glass ALTO.pdf",
                        displayText: "Re install middle gable glass ALTO"),
                    new SwmsLinkItem(
                        path: @"SWMS/Marquees & Flooring/BRAVIRIA_036_Marquees & Flooring__Vergola Build and Dismantle.pdf",
                        displayText: "Vergola Build and Dismantle"),
                }),
                new SwmsSection("Panels", new List<SwmsLinkItem>
                {
                    new SwmsLinkItem(
                        path: @"SWMS/Panels/BRAVIRIA_090_Panels__Install and Dismantle Exhibition Walling.pdf",
                        displayText: "Install and Dismantle Exhibition Walling"),
                    new SwmsLinkItem(
                        path: @"SWMS/Panels/BRAVIRIA_091_Panels__Install and Dismantle Raised Flooring.pdf",
                        displayText: "Install and Dismantle Raised Flooring"),
                }),
                new SwmsSection("Productions", new List<SwmsLinkItem>
                {
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_073_Productions__Boom Lift Operation.pdf",
                        displayText: "Boom Lift Operation"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_052_Productions__Build Arch Truss Structure.pdf",
                        displayText: "Build Arch Truss Structure"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_053_Productions__Build Truss frame to support timber facade.pdf",
                        displayText: "Build Truss frame to support timber facade"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_050_Productions__Build Truss Structure.pdf",
                        displayText: "Build Truss Structure"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_072_Productions__Build Truss Structure - MCEC.pdf",
                        displayText: "Build Truss Structure - MCEC"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_054_Productions__Craning Structure.pdf",
                        displayText: "Craning Structure"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_076_Productions__Delivery and Installation of Stage Lift.pdf",
                        displayText: "Delivery and Installation of Stage Lift"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_063_Productions__Delivery and Installation of Trailer Stage.pdf",
                        displayText: "Delivery and Installation of Trailer Stage"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_068_Productions__Electrical Connection.pdf",
                        displayText: "Electrical Connection"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_051_Productions__Hang Suspend Truss.pdf",
                        displayText: "Hang Suspend Truss"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_057_Productions__Install AV equipment.pdf",
                        displayText: "Install AV equipment"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_078_Productions__Install Drape equipment.pdf",
                        displayText: "Install Drape equipment"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_058_Productions__Install festoon or decorative lighting.pdf",
                        displayText: "Install festoon or decorative lighting"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_061_Productions__Install LED Screen on Rigging.pdf",
                        displayText: "Install LED Screen on Rigging"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_075_Productions__Install Lighting and AV on Exhibition Shell Scheme_Custom Walls.pdf",
                        displayText: "Install Lighting and AV on Exhibition Shell Scheme Custom Walls"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_059_Productions__Install Lighting and Power in Structure.pdf",
                        displayText: "Install Lighting and Power in Structure"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_060_Productions__Install Lighting on 3m Truss Upright or Push Up.pdf",
                        displayText: "Install Lighting on 3m Truss Upright or Push Up"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_056_Productions__Install Staging.pdf",
                        displayText: "Install Staging"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_074_Productions__Installation and Use of Wahlberg Winches.pdf",
                        displayText: "Installation and Use of Wahlberg Winches"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_071_Productions__Loading and Unloading Truck Mezzanine Deck.pdf",
                        displayText: "Loading and Unloading Truck Mezzanine Deck"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_070_Productions__Loading and Unloading Vehicles.pdf",
                        displayText: "Loading and Unloading Vehicles"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_069_Productions__Manual Handling.pdf",
                        displayText: "Manual Handling"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_067_Productions__Scissor Lift Operation.pdf",
                        displayText: "Scissor Lift Operation"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_055_Productions__Spotter.pdf",
                        displayText: "Spotter"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_064_Productions__Suspend Banners on Lighting Bars or Banner Bars.pdf",
                        displayText: "Suspend Banners on Lighting Bars or Banner Bars"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_065_Productions__Suspend Banners on Rigging structure.pdf",
                        displayText: "Suspend Banners on Rigging structure"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_066_Productions__Telehandler Operation.pdf",
                        displayText: "Telehandler Operation"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_062_Productions__Use of Power Tools Onsite.pdf",
                        displayText: "Use of Power Tools Onsite"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions/BRAVIRIA_077_Productions__Working In Over Or Adjacent To Bodies of Water.pdf",
                        displayText: "Working In Over Or Adjacent To Bodies of Water"),
                }),
                new SwmsSection("Productions - Crown", new List<SwmsLinkItem>
                {
                    new SwmsLinkItem(
                        path: @"SWMS/Productions - Crown/BRAVIRIA_0571_Productions__Install AV equipment_Crown Melbourne.pdf",
                        displayText: "Install AV equipment Crown Melbourne"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions - Crown/BRAVIRIA_0781_Productions__Install Drape equipment_Crown Melbourne.pdf",
                        displayText: "Install Drape equipment Crown Melbourne"),
                    new SwmsLinkItem(
                        path: @"SWMS/Productions - Crown/BRAVIRIA_0671_Productions__Operate Scissor Lift_Crown Melbourne.pdf",
                        displayText: "Operate Scissor Lift Crown Melbourne"),
                }),
                new SwmsSection("Signage", new List<SwmsLinkItem>
                {
                    new SwmsLinkItem(
                        path: @"SWMS/Signage/BRAVIRIA_014_Signage__Install and Dismantle.pdf",
                        displayText: "Install and Dismantle"),
                    new SwmsLinkItem(
                        path: @"SWMS/Signage/BRAVIRIA_015__Panorama_Install and Dismantle.pdf",
                        displayText: "Panorama Install and Dismantle"),
                })
            };
        }
    }

    /// <summary>
    /// A section is itself the list of its items: enumerating it yields the SwmsLinkItem entries
    /// directly, while SectionName supplies the heading. This is the shape that Xamarin.Forms
    /// grouped lists can bind to.
    /// </summary>
    public class SwmsSection : List<SwmsLinkItem>
    {
        /// <summary>
        /// Set only in the constructor and kept apart from the list contents, so it never appears
        /// as one of the section's entries.
        /// </summary>
        public string SectionName { get; }

        /// <summary>
        /// Copies the given items into the section in their given order, keeping duplicates. Later
        /// changes to the passed list do not reach the section, and a null list makes AddRange
        /// throw ArgumentNullException.
        /// </summary>
        public SwmsSection(string sectionName, IReadOnlyList<SwmsLinkItem> items)
        {
            SectionName = sectionName;
            // Only references are copied, so one SwmsLinkItem placed in two sections would be
            // shared. CreateSections creates a separate object for every entry.
            AddRange(items);
        }
    }

    /// <summary>
    /// Immutable pairing of a document path with its label. Both values are stored exactly as
    /// given, with no checks, so a null or blank path is accepted here.
    /// </summary>
    public class SwmsLinkItem
    {
        /// <summary>
        /// Unique across the whole catalogue, so this is the value to compare when telling
        /// documents apart.
        /// </summary>
        public string Path { get; }
        /// <summary>
        /// Not unique: "Manual Handling", "Power Tools On-site", "Telehandler Operation" and
        /// "Install and Dismantle Raised Flooring" each appear in two sections. It can also hold
        /// two consecutive spaces, copied from the file name, as in the LED screen walling entry.
        /// </summary>
        public string DisplayText { get; }

        /// <summary>
        /// CreateSections passes path: and displayText: as named arguments, so renaming either
        /// parameter breaks every entry there.
        /// </summary>
        public SwmsLinkItem(string path, string displayText)
        {
            Path = path;
            DisplayText = displayText;
        }
    }
}

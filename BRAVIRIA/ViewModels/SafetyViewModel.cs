/*
 * Builds a fixed, two-level catalogue of safety documents. Sections holds SafetySection objects,
 * and each section is a list of SafetyLinkItem entries that pair a relative PDF path with the text
 * to show. The constructor builds the whole catalogue once through CreateSections, and nothing
 * here changes it afterwards. To add a document, add an entry to the arrays there. SafetySection
 * holds its heading in SectionName and its entries in itself, so a section can be enumerated
 * directly as its rows.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRAVIRIA.ViewModels
{
    public class SafetyViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only in the constructor and raises no change notification, so the list is complete
        /// before anything binds to it.
        /// </summary>
        public IReadOnlyList<SafetySection> Sections { get; }

        public SafetyViewModel()
        {
            Sections = CreateSections();
        }

        /// <summary>
        /// Public, and returns a new set of objects on each call. Calling it again does not update
        /// Sections.
        /// </summary>
        public IReadOnlyList<SafetySection> CreateSections()
        {
            // Sections and items appear in the order written in these arrays; nothing sorts them.
            // Each path's folder matches its section's name. The display text is given separately,
            // not derived from the file name, so file-name prefixes before the double underscore
            // never show.
            return new[]
            {
                new SafetySection("Emergency Handbook", new []
                {
                    new SafetyLinkItem("Safety/Emergency Handbook/__Emergency Management Handbook.pdf", "Emergency Management Handbook")
                }),

                new SafetySection("Guides for a Healthy Workplace", new []
                {
                    new SafetyLinkItem("Safety/Guides for a Healthy Workplace/__A Leaders Guide to Handling Conflict in the Workplace.pdf", "A Leaders Guide to Handling Conflict in the Workplace"),
                    new SafetyLinkItem("Safety/Guides for a Healthy Workplace/__Guide to Employee Wellbeing and Having Conversations about Mental Health.pdf", "Guide to Employee Wellbeing and Having Conversations about Mental Health")
                }),

                new SafetySection("Policies", new []
                {
                    new SafetyLinkItem("Safety/Policies/P020__Adverse Extreme Weather Policy.pdf", "Adverse Extreme Weather Policy"),
                    new SafetyLinkItem("Safety/Policies/P004__Alcohol and Drug Policy.pdf", "Alcohol and Drug Policy"),
                    new SafetyLinkItem("Safety/Policies/P019__Code of Conduct.pdf", "Code of Conduct"),
                    new SafetyLinkItem("Safety/Policies/P028__Environmental Best Practice Policy.pdf", "Environmental Best Practice Policy"),
                    new SafetyLinkItem("Safety/Policies/P010__Equal Opportunity Anti Discrimination and Bullying Policy.pdf", "Equal Opportunity Anti Discrimination and Bullying Policy"),
                    new SafetyLinkItem("Safety/Policies/P030__Fitness for Work Policy.pdf", "Fitness for Work Policy"),
                    new SafetyLinkItem("Safety/Policies/P013__Grievance Policy.pdf", "Grievance Policy"),
                    new SafetyLinkItem("Safety/Policies/P025__Mental Health and Wellbeing.pdf", "Mental Health and Wellbeing"),
                    new SafetyLinkItem("Safety/Policies/__OHS Policy.pdf", "OHS Policy"),
                    new SafetyLinkItem("Safety/Policies/__WHS Policy.pdf", "WHS Policy"),
                }),

                new SafetySection("Safe Operating Procedures", new []
                {
                    new SafetyLinkItem("Safety/Safe Operating Procedures/__Mobile Scaffold Construction Procedure.pdf", "Mobile Scaffold Construction Procedure"),
                    new SafetyLinkItem("Safety/Safe Operating Procedures/__Working at Heights Hierarchy of Control_Marquees and Specialist Structures.pdf", "Working at Heights Hierarchy of Control Marquees and Specialist Structures"),
                    new SafetyLinkItem("Safety/Safe Operating Procedures/__Working at Heights_Rescue Plan.pdf", "Working at Heights Rescue Plan"),
                    new SafetyLinkItem("Safety/Safe Operating Procedures/__Working at Heights Rescue Plan Checklist.pdf", "Working at Heights Rescue Plan Checklist"),
                    new SafetyLinkItem("Safety/Safe Operating Procedures/__Working from Ladders.pdf", "Working from Ladders"),
                }),

                new SafetySection("Safety Data Sheets", new []
                {
                    new SafetyLinkItem("Safety/Safety Data Sheets/___How to read a Safety Data Sheet.pdf", "How to read a Safety Data Sheet"),
                    new SafetyLinkItem("Safety/Safety Data Sheets/SDS__Automotive Diesel Fuel.pdf", "Automotive Diesel Fuel"),
                    new SafetyLinkItem("Safety/Safety Data Sheets/SDS__Cabinet_Timbers_Alpine_MDF.pdf", "Cabinet Timbers Alpine MDF"),
                    new SafetyLinkItem("Safety/Safety Data Sheets/SDS__Elgas Australia LPG.pdf", "Elgas Australia LPG"),
                    new SafetyLinkItem("Safety/Safety Data Sheets/SDS__Euca_Glass_Spray_Wipe.pdf", "Euca Glass Spray Wipe"),
                    new SafetyLinkItem("Safety/Safety Data Sheets/SDS__Laminex_Structural_MR_MDF_EO.pdf", "Laminex Structural MR MDF EO"),
                    new SafetyLinkItem("Safety/Safety Data Sheets/SDS__Regular Unleaded Petrol.pdf", "Regular Unleaded Petrol"),
                }),

                new SafetySection("Site Safety Plan", new []
                {
                    new SafetyLinkItem("Safety/Site Safety Plan/__NSW WHS Site Safety Plan.pdf", "NSW WHS Site Safety Plan"),
                    new SafetyLinkItem("Safety/Site Safety Plan/__VIC OHS Site Safety Plan.pdf", "VIC OHS Site Safety Plan"),
                }),
            };
        }
    }

    /// <summary>
    /// Inherits from List, so a section is both the holder of its heading and the collection of its
    /// rows.
    /// </summary>
    public class SafetySection : List<SafetyLinkItem>
    {
        public string SectionName { get; }

        /// <summary>
        /// Accepts any read-only list, such as the arrays in CreateSections. AddRange copies the
        /// items in order, so later changes to the passed list do not affect the section. A null
        /// list makes AddRange throw ArgumentNullException.
        /// </summary>
        public SafetySection(string sectionName, IReadOnlyList<SafetyLinkItem> items)
        {
            SectionName = sectionName;
            AddRange(items);
        }
    }

    /// <summary>
    /// Immutable pair: both values are set only in the constructor. This class neither resolves nor
    /// checks Path.
    /// </summary>
    public class SafetyLinkItem 
    {
        public string Path { get; }
        public string DisplayText { get; }

        public SafetyLinkItem(string path, string displayText)
        {
            Path = path;
            DisplayText = displayText;
        }
    }
}

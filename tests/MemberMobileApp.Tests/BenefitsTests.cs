// The benefits page (issue 9): plan, members, deductibles and plan documents of the chosen member and period.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PhoneStandIn;
using Xamarin.Forms;
using Xunit;

namespace MemberMobileApp.Tests
{
    /// <summary>
    /// Extension methods for the two steps the benefits tests repeat most, opening a drawer page
    /// and choosing from a picker; elements are looked up by text and kind with Find, whose number
    /// Tap then takes.
    /// </summary>
    static class Drawer
    {
        /// <summary>Opens a page from the drawer menu.</summary>
        public static void Open(this PhoneHost phone, string item)
        {
            // Menu is called before the lookup, so the item is searched for with the drawer open.
            phone.Menu();
            phone.Tap(phone.Find(item, "item"));
        }

        /// <summary>Taps the area that opens a picker and chooses an item of it.</summary>
        public static void Choose(this PhoneHost phone, string tap, string item)
        {
            // The picker is not looked up by text: the last picker element listed is taken to be
            // the one this tap opened.
            phone.Tap(phone.Find(tap, "tap"));
            phone.Pick(phone.Elements.Last(e => e.Kind == "picker").Number, item);
        }
    }

    public class BenefitsTests
    {
        [Fact]
        public async Task TheBenefitsTabShowsTheCurrentPlan()
        {
            // The using declaration disposes the signed-in host when the test ends.
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("My Benefits");

            // H530 in data.json.
            foreach (var text in new[] { "DANIEL R MORGAN", "01/01/2024 - Current", "Plan H530", "In network, single: $5,000.00", "Out of network, family: $20,000.00" })
                phone.Find(text);
            // Values are read at fixed offsets after their captions: the copay is the element
            // right after the primary-care label, and the specialist maximum is two elements after
            // its label, so reordering a benefit's labels breaks these checks.
            Assert.Equal("Copay: $30.00", phone.Element(phone.Find("Primary care", "label") + 1).Text);
            Assert.Equal("Maximum: $750.00", phone.Element(phone.Find("Specialist", "label") + 2).Text);
            // Checked last, so any error the host recorded while the page loaded fails the test.
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task ChangingTheMemberOrThePeriodReloadsEveryTab()
        {
            // A block rather than a using declaration, so this host is disposed before the second
            // account signs in.
            using (var phone = await Phone.SignedInAsync("dmorgan"))
            {
                phone.Open("My Benefits");
                // Tapping the member name opens the member picker; the subscriber's picker lists
                // the whole family, subscriber first.
                phone.Tap(phone.Find("DANIEL R MORGAN", "tap"));
                Assert.Equal(new[] { "DANIEL R MORGAN", "LINDA K MORGAN", "EMILY J MORGAN" }, PickerItems(phone));
                phone.Pick(phone.Elements.Last(e => e.Kind == "picker").Number, "EMILY J MORGAN");
                // The current period's deductible tab is expected to show this year as its plan
                // year.
                AssertTabs(phone, "P13O", "EMILY J MORGAN", System.DateTime.Today.Year, "P13O_SBC.pdf");

                // Choosing the earlier period switches the plan and moves the deductible's plan
                // year to the last year of that period.
                phone.Choose("01/01/2024 - Current", "01/01/2021 - 12/31/2023");
                AssertTabs(phone, "H331", "EMILY J MORGAN", 2023, "H331_SBC.pdf");
            }

            // A dependant sees only herself.
            using var linda = await Phone.SignedInAsync("lmorgan");
            linda.Open("My Benefits");
            linda.Tap(linda.Find("LINDA K MORGAN", "tap"));
            Assert.Equal(new[] { "LINDA K MORGAN" }, PickerItems(linda));
        }

        /// <summary>
        /// The last picker element is taken as the open one, and its entries are read straight from
        /// the Xamarin.Forms Picker behind it.
        /// </summary>
        static string[] PickerItems(PhoneHost phone) => ((Picker)phone.Elements.Last(e => e.Kind == "picker").Target).Items.ToArray();

        /// <summary>
        /// Visits the four tabs in order and checks one text on each; each Find is called only to
        /// look its text up, and its number is not used.
        /// </summary>
        static void AssertTabs(PhoneHost phone, string plan, string member, int year, string document)
        {
            phone.Tap(phone.Find("Benefits", "button"));
            phone.Find("Plan " + plan, "label");
            phone.Tap(phone.Find("Members", "button"));
            phone.Find(member + " | Member No.", "item");
            phone.Tap(phone.Find("Deductible", "button"));
            phone.Find("Plan year " + year, "label");
            phone.Tap(phone.Find("Documents", "button"));
            phone.Find(document, "item");
            // Runs while the Documents tab is shown: every item must carry the plan code followed
            // by an underscore, so no document of another plan may be listed.
            Assert.DoesNotContain(phone.Elements, e => e.Kind == "item" && !e.Text.Contains(plan + "_"));
        }

        [Fact]
        public async Task TheMembersTabShowsRelationshipBirthDatePcpAndContracts()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("My Benefits");
            phone.Tap(phone.Find("Members", "button"));

            // Each item's text is its parts joined by " | "; cutting at " | Recent Plans" keeps
            // the member's details and coverage lines and leaves the recent-plans part out of the
            // comparison.
            Assert.Equal(new[]
            {
                "DANIEL R MORGAN | Member No. | 0012345600 | Relationship | Subscriber | Date of Birth | 04/12/1978",
                "PCP | SMITH, JANE MD | Plan | Silver PPO 530 | Coverage | 01/01/2024 | - Current",
                "PCP | PATEL, ARJUN MD | Plan | Bronze PPO 2J | Coverage | 01/01/2021 | - 12/31/2023",
            }, Items(phone).Select(i => i.Split(" | Recent Plans")[0]));

            // "NON DESIGNATED" is no PCP: the line is left out.
            phone.Choose("DANIEL R MORGAN", "LINDA K MORGAN");
            // The spouse's current coverage line starts at Plan, while her earlier one still names
            // a PCP.
            Assert.Equal(new[]
            {
                "LINDA K MORGAN | Member No. | 0012345601 | Relationship | Spouse | Date of Birth | 09/23/1980",
                "Plan | Silver PPO 530 | Coverage | 01/01/2024 | - Current",
                "PCP | PATEL, ARJUN MD | Plan | Bronze PPO 2J | Coverage | 01/01/2021 | - 12/31/2023",
            }, Items(phone).Select(i => i.Split(" | Recent Plans")[0]));
        }

        static string[] Items(PhoneHost phone) => phone.Elements.Where(e => e.Kind == "item").Select(e => e.Text).ToArray();

        [Fact]
        public async Task TheDeductibleTabShowsRemainingAsMaximumLessMet()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("My Benefits");
            phone.Tap(phone.Find("Deductible", "button"));

            // Every label containing ": $" holds an amount; the regex takes what follows the
            // dollar sign and the commas are dropped before parsing, so "In network, single:
            // $5,000.00" gives 5000.00.
            var amounts = phone.Elements.Where(e => e.Kind == "label" && e.Text.Contains(": $"))
                .Select(e => decimal.Parse(Regex.Match(e.Text, @"\$([\d,.]+)").Groups[1].Value.Replace(",", ""))).ToList();
            // Eight groups of three amounts; the loop reads each group as maximum, met and
            // remaining, so for 5000.00 and 1200.00 the third must be 3800.00.
            Assert.Equal(8 * 3, amounts.Count);
            for (var i = 0; i < amounts.Count; i += 3)
                Assert.Equal(amounts[i] - amounts[i + 1], amounts[i + 2]);
            // The plan's in-network single deductible, with the member's own posted claims met.
            Assert.Equal(5000m, amounts[0]);
            // Met only has to be above zero, so the claim totals behind it can change without
            // breaking the test.
            Assert.True(amounts[1] > 0);
        }

        [Fact]
        public async Task TheDocumentsTabOpensAPlanDocumentToPrintAndShare()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("My Benefits");
            phone.Tap(phone.Find("Documents", "button"));
            // Both documents of the current plan, each item being an icon, title, type, file name
            // and arrow image.
            Assert.Equal(new[] { "[icon Pdf] | Evidence of Coverage | Medical | H530_EOC.pdf | right_angle_arrow.png", "[icon Pdf] | Summary of Benefits and Coverage | Medical | H530_SBC.pdf | right_angle_arrow.png" }, Items(phone));

            phone.Tap(phone.Find("H530_SBC.pdf", "item"));
            // The tap opens the document page, which holds a PDF viewer element.
            Assert.Contains("(ShowDocumentView", phone.Screen);
            phone.Find("PDF document", "pdf");
            phone.Tap(phone.Find("[icon Print]", "tap"));
            phone.Tap(phone.Find("[icon ShareAlt]", "tap"));

            // Print and share both report the same file in the host's output folder, and its text
            // must begin with the PDF signature.
            var file = Path.Combine(phone.OutputFolder, "H530_SBC.pdf");
            Assert.Contains("Print: " + file, phone.Lines);
            Assert.Contains(phone.Lines, l => l.StartsWith("Share: ") && l.EndsWith(file));
            Assert.StartsWith("%PDF", File.ReadAllText(file));
            // Two privacy warnings, one for each of the two taps.
            Assert.Equal(2, phone.Dialogs.Count(d => d.Contains("Protected Health Information")));
        }
    }
}

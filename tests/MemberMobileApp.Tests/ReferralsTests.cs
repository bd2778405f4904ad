// Issue 8: the referrals list's sort and a referral's letter in the document viewer (its paging: ListTests).
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace MemberMobileApp.Tests
{
    public class ReferralsTests
    {
        /// <summary>
        /// Key for the date sorts: the date Lists.Date reads from the item's "Dates:" field. The
        /// keys format it as yyyy-MM-dd, so text order matches date order.
        /// </summary>
        static DateTime Start(string item) => Lists.Date(item, "Dates:");

        [Fact]
        public async Task EachSortEntryOrdersTheReferralsFromTheFirstPage()
        {
            using var phone = await Lists.OpenAsync("My Referrals");
            phone.More();

            // There is one key per sort menu entry, matched by index. Entries 0 and 3 both order
            // by start date, and entry 1 orders by the text before the first " | ".
            Func<string, string>[] keys =
            {
                i => Start(i).ToString("yyyy-MM-dd"), i => i.Split(" | ")[0], i => Lists.Field(i, "For:"),
                i => Start(i).ToString("yyyy-MM-dd"), i => Lists.Field(i, "Type:"),
            };
            for (var entry = 0; entry < keys.Length; entry++)
            {
                phone.Sort(entry);
                // Sorting drops the rows the earlier More loaded, leaving 10 items and no
                // loaded-count text. Only another More brings all 14 items back for the order
                // check.
                Assert.Equal(10, phone.Items().Count);
                Assert.False(phone.Shows("record(s) loaded"), $"entry {entry}");
                phone.More();
                Assert.Equal(14, phone.Items().Count);
                Lists.Ordered(phone.Items().Select(keys[entry]));
            }
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task AReferralLetterShowsPrintsAndShares()
        {
            using var phone = await Lists.OpenAsync("My Referrals");

            phone.OpenPdf("01-011026-500-13");
            Assert.Contains("Referral number: 01-011026-500-13", phone.PrintsAndShares("A0356156-MORGAN.pdf"));
            // Exactly two Protected Health Information dialogs must appear across printing and
            // sharing, so a missing or extra one fails.
            Assert.Equal(2, phone.Dialogs.Count(d => d.Contains("Protected Health Information")));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task AReferralWithoutALetterShowsItsMessage()
        {
            using var phone = await Lists.OpenAsync("My Referrals");

            // Not from Clarity; from Clarity with an "-E" letter.
            foreach (var referral in new[] { "01-061326-500-14", "01-080725-500-12" })
            {
                phone.Tap(phone.Find(referral, "item"));
                Assert.Contains("Document is currently unavailable. Please check back in a few days.", phone.Screen);
                Assert.DoesNotMatch(@"pdf: PDF document, \d+ bytes", phone.Screen);
                phone.Tap(phone.Find("Print", "tap"));
                phone.Back();
            }
            // Tapping Print on a referral that has no letter opens no dialog and writes no Print:
            // line.
            Assert.Empty(phone.Dialogs);
            Assert.DoesNotContain(phone.Lines, l => l.StartsWith("Print:"));
            Assert.Empty(phone.Errors);
        }
    }
}

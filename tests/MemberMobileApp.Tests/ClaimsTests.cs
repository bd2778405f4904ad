// Issues 7 and 8: the claims and referrals lists' paging; issue 7: the claims filter and sort, a claim's EOB,
// bookmark, print and share; the filter and sort rules through the app's ClaimsService against the server stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Claims;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Services.Claims;
using PhoneStandIn;
using Xunit;

namespace MemberMobileApp.Tests
{
    /// <summary>
    /// Helpers shared by the list and claims tests; they read the screen as element texts whose
    /// parts are joined by " | " and pull captioned values out of them.
    /// </summary>
    static class Lists
    {
        /// <summary>Signs dmorgan in and opens a drawer item (My Claims, My Referrals).</summary>
        public static async Task<PhoneHost> OpenAsync(string drawerItem, HostOptions options = null)
        {
            // The host is returned undisposed: the caller owns it and disposes it with using.
            var phone = await Phone.SignedInAsync(options: options);
            phone.Menu();
            phone.Tap(phone.Find(drawerItem, "item"));
            return phone;
        }

        public static List<string> Items(this PhoneHost phone) => phone.Elements.Where(e => e.Kind == "item").Select(e => e.Text).ToList();

        /// <summary>The value after a caption in an item's text ("Status:" → "Posted").</summary>
        public static string Field(string item, string caption) => Regex.Match(item, Regex.Escape(caption) + @" ([^|]+?) \|").Groups[1].Value;

        /// <summary>
        /// ParseExact throws on an empty field, so a missing date caption fails the test with a
        /// FormatException.
        /// </summary>
        public static DateTime Date(string item, string caption) => DateTime.ParseExact(Field(item, caption), "MM/dd/yyyy", CultureInfo.InvariantCulture);

        /// <summary>
        /// Single fails unless exactly one footer element is shown, so this also checks that the
        /// list still offers a footer.
        /// </summary>
        public static void More(this PhoneHost phone) => phone.Tap(phone.Elements.Single(e => e.Kind == "footer").Number);

        /// <summary>Taps a list item and sees its PDF document.</summary>
        public static void OpenPdf(this PhoneHost phone, string item)
        {
            phone.Tap(phone.Find(item, "item"));
            // The pattern only checks that a viewer with a byte count is shown, not which document
            // it holds.
            Assert.Matches(@"pdf: PDF document, \d+ bytes", phone.Screen);
        }

        /// <summary>Prints, then shares the open PDF (the same file name); returns its text.</summary>
        public static string PrintsAndShares(this PhoneHost phone, string name)
        {
            var file = Path.Combine(phone.OutputFolder, name);
            phone.Tap(phone.Find("Print", "tap"));
            Assert.Contains(phone.Lines, l => l.StartsWith("Print:") && l.EndsWith(name));
            var printed = File.ReadAllText(file);
            // The printed file is deleted before sharing, so the share step must write the file
            // again for the comparison below to find it.
            File.Delete(file);
            phone.Tap(phone.Find("ShareAlt", "tap"));
            Assert.Contains(phone.Lines, l => l.StartsWith("Share: " + name));
            Assert.Equal(printed, File.ReadAllText(file));
            return printed;
        }

        public static void Sort(this PhoneHost phone, int entry)
        {
            // The sort picker is taken to be the last picker element after the sort icon is
            // tapped; entry is its index, counted from zero.
            phone.Tap(phone.Find("SortAmountAsc", "tap"));
            phone.Pick(phone.Elements.Last(e => e.Kind == "picker").Number, entry);
        }

        public static void Ordered<T>(IEnumerable<T> values, bool ascending = true)
        {
            var list = values.ToList();
            // Compares the list with a sorted copy; OrderBy is stable and uses the default
            // comparer, so strings compare by the current culture.
            Assert.Equal(ascending ? list.OrderBy(v => v) : list.OrderByDescending(v => v), list);
        }
    }

    public class ListTests
    {
        /// <summary>
        /// Claims hold 30 records and referrals 14; the caption names the date each list is ordered
        /// by.
        /// </summary>
        [Theory]
        [InlineData("My Claims", 30, "Service on")]
        [InlineData("My Referrals", 14, "Dates:")]
        public async Task AListShowsTheNewestFirstTenAtATime(string drawerItem, int total, string dateCaption)
        {
            using var phone = await Lists.OpenAsync(drawerItem);

            // Ten more a tap on the footer, until it counts what was loaded.
            for (var page = 1; !phone.Shows("record(s) loaded"); page++)
            {
                // On page n the list holds min(10n, total) items: for 14 referrals, 10 and then
                // 14.
                Assert.Equal(Math.Min(10 * page, total), phone.Items().Count);
                // Ends a loop whose footer never reports the count: 30 claims allow pages up to 30
                // / 10 + 1 = 4, and 14 referrals up to 2.
                Assert.True(page <= total / 10 + 1, phone.Screen);
                phone.More();
            }
            Assert.Contains($"{total} | record(s) loaded.", phone.Screen);
            Assert.Equal(total, phone.Items().Count);
            // Newest first across all loaded pages, not just within one.
            Lists.Ordered(phone.Items().Select(i => Lists.Date(i, dateCaption)), ascending: false);
            Assert.Empty(phone.Errors);
        }

        [Theory]
        [InlineData("My Claims")]
        [InlineData("My Referrals")]
        public async Task TheOfflineMessageGoesOnceTheListLoadsAgain(string drawerItem)
        {
            using var phone = await Lists.OpenAsync(drawerItem);
            // Choosing a sort entry is what makes the list load while offline.
            phone.Offline();
            phone.Sort(1);
            Assert.True(phone.Shows("You appear to be offline"), phone.Screen);

            phone.Online();
            // A second sort entry makes the list load again online; the first ten items come back
            // and the message is gone.
            phone.Sort(2);
            Assert.Equal(10, phone.Items().Count);
            Assert.False(phone.Shows("You appear to be offline"), phone.Screen);
        }
    }

    public class ClaimsTests
    {
        /// <summary>
        /// Service date of a claim item, read after its "Service on" caption.
        /// </summary>
        static DateTime Served(string item) => Lists.Date(item, "Service on");

        [Fact]
        public async Task EachFilterKeepsItsClaimsAndClearBringsAllBack()
        {
            using var phone = await Lists.OpenAsync("My Claims");
            // The first page before any filter; Clear must bring back exactly these items in this
            // order.
            var all = phone.Items();
            // Each filter is a section caption to tap, a step that sets it and a test every
            // remaining item must pass; they run one at a time, with Clear between them, and the
            // name tests expect upper-case names from lower-case input.
            var filters = new (string Section, Action Set, Func<string, bool> Keeps)[]
            {
                ("Status", () => phone.Pick(phone.Find("Status", "picker"), 0), i => Lists.Field(i, "Status:") is "Posted" or "Paid"),
                ("Status", () => phone.Pick(phone.Find("Status", "picker"), 1), i => Lists.Field(i, "Status:") == "Pended"),
                ("Status", () => phone.Pick(phone.Find("Status", "picker"), 2), i => Lists.Field(i, "Status:") == "Denied"),
                ("Provider Name", () => phone.Type(phone.Find("Provider name", "entry"), "chen"), i => Lists.Field(i, "Service from").Contains("CHEN")),
                ("Member Name", () => phone.Type(phone.Find("Member name", "entry"), "emily"), i => Lists.Field(i, "For:").Contains("EMILY")),
                ("Date Range", () =>
                {
                    // The first date element is taken as the start of the range and the second as
                    // its end.
                    var dates = phone.Elements.Where(e => e.Kind == "date").ToList();
                    phone.Pick(dates[0].Number, "2025-01-01");
                    phone.Pick(dates[1].Number, "2025-12-31");
                }, i => Served(i).Year == 2025),
            };
            foreach (var (section, set, keeps) in filters)
            {
                phone.Tap(phone.Find("Filter", "tap"));
                phone.Tap(phone.Find(section, "tap"));
                set();
                phone.Tap(phone.Find("Apply", "button"));
                if (!phone.Shows("record(s) loaded"))
                    phone.More(); // the next page keeps the filter
                Assert.NotEmpty(phone.Items());
                // The item text is the failure message, so a failure names the claim that broke
                // the filter.
                Assert.All(phone.Items(), i => Assert.True(keeps(i), i));
                // Filtering keeps the newest-first order.
                Lists.Ordered(phone.Items().Select(Served), ascending: false);

                phone.Tap(phone.Find("Filter", "tap"));
                phone.Tap(phone.Find("Clear", "button"));
                Assert.Equal(all, phone.Items());
                // After Clear the footer no longer reports everything loaded, as the full list is
                // longer than one page again.
                Assert.False(phone.Shows("record(s) loaded"), section);
            }
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task EachSortEntryOrdersTheClaims()
        {
            using var phone = await Lists.OpenAsync("My Claims");

            // Picker entries in their order: service date newest first and oldest first, then
            // status, member and provider, each ascending; the caption picks the field each item
            // is read by.
            var entries = new (string Caption, bool Ascending)[]
            {
                ("Service on", false), ("Service on", true), ("Status:", true), ("For:", true), ("Service from", true),
            };
            for (var entry = 0; entry < entries.Length; entry++)
            {
                phone.Sort(entry);
                var (caption, ascending) = entries[entry];
                // Each sort loads the first page of ten again.
                Assert.Equal(10, phone.Items().Count);
                // Service dates are compared as dates, all other fields as strings.
                if (caption == "Service on")
                    Lists.Ordered(phone.Items().Select(Served), ascending);
                else
                    Lists.Ordered(phone.Items().Select(i => Lists.Field(i, caption)), ascending);
            }
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task AClaimShowsItsEobOrThatItIsStillBeingProcessed()
        {
            using var phone = await Lists.OpenAsync("My Claims");

            phone.OpenPdf("2611190851");
            Assert.False(phone.Shows("still being processed"));
            phone.Back();
            phone.Tap(phone.Find("2611201036", "item"));
            // This claim has no EOB yet, so the message is shown in place of the PDF viewer.
            Assert.Contains("Your claims document is still being processed...", phone.Screen);
            Assert.DoesNotContain("pdf:", phone.Screen);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task ABookmarkedClaimShowsItsBookmarkOnTheList()
        {
            using var phone = await Lists.OpenAsync("My Claims");

            phone.Tap(phone.Find("2611190851", "item"));
            // Tapping the empty bookmark icon swaps it for the filled one on the claim page.
            phone.Tap(phone.Find("bookmark_off.png", "tap"));
            phone.Find("bookmark_on.png", "tap");
            phone.Back();

            // Back on the list, the first page keeps its ten items and only this claim carries the
            // filled icon.
            Assert.Equal(10, phone.Items().Count);
            Assert.Single(phone.Items(), i => i.Contains("bookmark_on.png"));
            Assert.Contains("bookmark_on.png", phone.Element(phone.Find("2611190851", "item")).Text);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task TheEobPrintsAndSharesOnlyAfterThePrivacyWarning()
        {
            // The dialog callback reads answer each time it runs, so setting answer later changes
            // the replies that follow.
            var answer = "No";
            using var phone = await Lists.OpenAsync("My Claims", new HostOptions { AnswerDialog = d => answer });
            phone.OpenPdf("2611190851");

            phone.Tap(phone.Find("Print", "tap"));
            phone.Tap(phone.Find("ShareAlt", "tap"));
            // Declining still shows one warning per tap, but neither print nor share goes ahead.
            Assert.Equal(2, phone.Dialogs.Count(d => d.Contains("Protected Health Information")));
            Assert.DoesNotContain(phone.Lines, l => l.StartsWith("Print:") || l.StartsWith("Share:"));

            answer = "Yes";
            // The EOB report names the claim it was opened from.
            Assert.Contains("Claim number: 2611190851", phone.PrintsAndShares("Claims_Report.pdf"));
            Assert.Empty(phone.Errors);
        }

        // The rules, through the app's ClaimsService (from the app's container) against the server stand-in.
        static Task<ResolveObject<ClaimsHeader>> Claims(string status = null, string provider = null, string member = null,
            DateTime? min = null, DateTime? max = null, int? take = null, int? skip = null, string sortBy = "service date", bool? asc = false,
            string memberNumber = "0012345600") =>
            DependencyInjection.Resolve<IClaimsService>().GetClaimsHeaders(memberNumber, status, provider, member, min, max, take, skip, sortBy, asc);

        /// <summary>
        /// Awaits a service call, fails the test on any errors and returns the rows of its result.
        /// </summary>
        static async Task<List<ClaimsHeader>> Rows(Task<ResolveObject<ClaimsHeader>> call)
        {
            var result = await call;
            Assert.Null(result.Errors);
            return result.Data.Results.ToList();
        }

        [Fact]
        public async Task ClaimsServiceFiltersByStatusNamesDatesAndScope()
        {
            // The host stays alive for the whole test, though the calls go through the service
            // directly.
            using var phone = await Phone.SignedInAsync();

            // Without filters, all 30 claims of the default member number come back.
            var all = await Rows(Claims());
            Assert.Equal(30, all.Count);
            // Empty strings act as no filter: the same claims come back in the same order.
            Assert.Equal(all.Select(c => c.ClaimNumber), (await Rows(Claims("", "", ""))).Select(c => c.ClaimNumber));
            // Status matching ignores case, and the Posted filter also takes Paid claims.
            Assert.Equal(new[] { "Paid", "Posted" }, (await Rows(Claims("posted"))).Select(c => c.ClaimStatus).Distinct().OrderBy(s => s));
            Assert.Equal(new[] { "Pended" }, (await Rows(Claims("Pended"))).Select(c => c.ClaimStatus).Distinct());
            // Other stands for denied claims.
            Assert.Equal(new[] { "Denied" }, (await Rows(Claims("Other"))).Select(c => c.ClaimStatus).Distinct());
            // The counts of the three status filters add up to all the claims.
            Assert.Equal(all.Count, (await Rows(Claims("Posted"))).Count + (await Rows(Claims("Pended"))).Count + (await Rows(Claims("Other"))).Count);

            // Provider search ignores case and matches part of a name: the lower-case fragment
            // finds four claims of one provider.
            Assert.All(await Rows(Claims(provider: "Chen")), c => Assert.Equal("CHEN, ROBERT MD", c.ProviderName));
            Assert.Equal(4, (await Rows(Claims(provider: "Chen"))).Count);
            Assert.All(await Rows(Claims(member: "linda")), c => Assert.Equal("0012345601", c.MemberNumber));
            // Quotes and a backslash in the search give an empty list, and Rows checks that the
            // call returned no errors.
            Assert.Empty(await Rows(Claims(provider: "o\"brien \\ x")));

            var day = new DateTime(2025, 3, 18);
            // Min and max on the same day return that day's claim, so both ends of the range are
            // included.
            Assert.Equal("2503180999", Assert.Single(await Rows(Claims(min: day, max: day))).ClaimNumber);
            Assert.Equal(5, (await Rows(Claims(min: new DateTime(2025, 1, 1), max: new DateTime(2025, 12, 31)))).Count);
            // Status and date filters apply together: two pended claims fall in that range.
            Assert.Equal(2, (await Rows(Claims("Pended", "", "", new DateTime(2026, 11, 20), new DateTime(2026, 12, 1)))).Count);

            // The member number scopes the list: a dependant's number gives 10 claims, all of them
            // hers, and another subscriber's gives 6.
            Assert.Equal(Enumerable.Repeat("0012345601", 10), (await Rows(Claims(memberNumber: "0012345601"))).Select(c => c.MemberNumber));
            Assert.Equal(Enumerable.Repeat("0098765400", 6), (await Rows(Claims(memberNumber: "0098765400"))).Select(c => c.MemberNumber));

            // GetClaimsCount returns one row holding both totals for the member number.
            var count = Assert.Single((await DependencyInjection.Resolve<IClaimsService>().GetClaimsCount("0012345600")).Data.Results);
            Assert.Equal((3, 24), ((int)count.TotalPending, (int)count.TotalPosted));
        }

        [Fact]
        public async Task ClaimsServiceSortsByTheChosenFieldAndPages()
        {
            using var phone = await Phone.SignedInAsync();

            // With no sort field and no direction, the list still comes back newest service date
            // first.
            Lists.Ordered((await Rows(Claims(sortBy: null, asc: null))).Select(c => c.DateOfService), ascending: false);
            // Each sort field is checked in both directions.
            foreach (var asc in new[] { true, false })
            {
                Lists.Ordered((await Rows(Claims(sortBy: "Service Date", asc: asc))).Select(c => c.DateOfService), asc);
                Lists.Ordered((await Rows(Claims(sortBy: "Status", asc: asc))).Select(c => c.ClaimStatus), asc);
                Lists.Ordered((await Rows(Claims(sortBy: "Member Name", asc: asc))).Select(c => c.MemberName), asc);
                Lists.Ordered((await Rows(Claims(sortBy: "Provider", asc: asc))).Select(c => c.ProviderName), asc);
            }

            // Paging is checked against the full list in provider order.
            var all = (await Rows(Claims(sortBy: "Provider", asc: true))).Select(c => c.ClaimNumber).ToList();
            var pages = new List<string>();
            // skip takes 0, 10, 20 and 30; the fourth page must be empty, so three pages of ten
            // give the same 30 claim numbers in the same order.
            for (var skip = 0; skip <= 30; skip += 10)
                pages.AddRange((await Rows(Claims(take: 10, skip: skip, sortBy: "Provider", asc: true))).Select(c => c.ClaimNumber));
            Assert.Equal(all, pages);
        }
    }
}

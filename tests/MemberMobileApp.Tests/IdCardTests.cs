// ID cards (issue 10): the family's latest cards, a card's front and back, print and share, a member without a card.
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PhoneStandIn;
using StubServer;
using Xunit;

namespace MemberMobileApp.Tests
{
    public class IdCardTests
    {
        [Fact]
        public async Task TheListShowsTheLatestCardOfEachFamilyMember()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("ID Card");

            // Emily has an H331 card of 2021 and a P13O card of 2025 in data.json.
            Assert.Equal(new[]
            {
                "Daniel R Morgan | Member #: 0012345600 | Group #: G0012345 | Plan: H530 | Effective: 01/01/2024 | Date of birth: 04/12/1978",
                "Linda K Morgan | Member #: 0012345601 | Group #: G0012345 | Plan: H530 | Effective: 01/01/2024 | Date of birth: 09/23/1980",
                "Emily J Morgan | Member #: 0012345602 | Group #: G0012345 | Plan: P13O | Effective: 01/01/2024 | Date of birth: 06/02/2010",
            }, phone.Elements.Where(e => e.Kind == "item").Select(e => e.Text));
        }

        [Fact]
        public async Task ACardOpensWithItsFrontAndBack()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("ID Card");
            phone.Tap(phone.Find("Emily J Morgan", "item"));

            Assert.Contains("(IdCardImageView", phone.Screen);
            phone.Find("Front of card", "label");
            phone.Tap(phone.Find("image", "tap"));
            phone.Find("Back of card", "label");
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task PrintAndShareWriteTheCard()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("ID Card");
            phone.Tap(phone.Find("Linda K Morgan", "item"));
            phone.Tap(phone.Find("[icon Print]", "tap"));
            phone.Tap(phone.Find("[icon ShareAlt]", "tap"));

            string[] Files(string line) => phone.Lines.Single(l => l.StartsWith(line)).Split(": ").Last().Split(", ");
            var printed = Files("Print: ");
            var shared = Files("Share: ID Card");
            Assert.Equal(new[] { "ID_Card_Image-front.png", "ID_Card_Image-back.png" }, printed.Select(Path.GetFileName));
            Assert.Equal(2, shared.Length);
            // Front and back, each a PNG, the same pictures in both.
            var pictures = printed.Concat(shared).Select(File.ReadAllBytes).ToList();
            Assert.All(pictures, p => Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(p, 1, 3)));
            Assert.NotEqual(pictures[0], pictures[1]);
            Assert.Equal(pictures[0], pictures[2]);
            Assert.Equal(pictures[1], pictures[3]);
        }

        [Fact]
        public async Task AMemberWithoutACardSeesThePagesMessage()
        {
            // crivera's card is left out of data.json.
            using var phone = await Phone.SignedInAsync("crivera");
            phone.Open("ID Card");

            phone.Find("No ID card is available", "label");
            Assert.DoesNotContain(phone.Elements, e => e.Kind == "item");
        }

        [Fact]
        public async Task AListThatCannotLoadSaysSo()
        {
            await using var server = await ServerStandIn.StartAsync();
            using var phone = await Phone.StartAsync(new HostOptions { ServerUrl = server.BaseAddress() });
            // A new phone: the device verification page, whose menu opens the cards before any are cached.
            phone.SignIn("dmorgan");
            await server.StopAsync();

            phone.Open("ID Card");
            Assert.True(phone.Shows("You appear to be offline"), phone.Screen);
            Assert.False(phone.Shows("(loading)"), phone.Screen);
        }

        [Fact]
        public async Task TheNextMemberOnThePhoneDoesNotSeeTheCachedCardsOfTheLastOne()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("ID Card");
            phone.Open("Logout");
            phone.Tap(phone.Find("Login", "button"));

            // crivera is new on this phone: the device verification page, whose menu opens the cards.
            phone.SignIn("crivera");
            phone.Open("ID Card");
            Assert.False(phone.Shows("Morgan"), phone.Screen);
        }
    }
}

/*
 * Reduces a list of ID cards to one card per member, the most recently added. The result is
 * ordered by relationship code and then date of birth, with names recased.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MemberMobileApp.Models.IdCards;

namespace MemberMobileApp.Helpers
{
    public static class IdCardExtensions
    {
        public static IEnumerable<IdCardListItem> GetLatestOnly(this IEnumerable<IdCardListItem> cards)
        {
            // Each card is paired with the latest DateAdded among cards sharing its MemberNumber.
            // For example, cards for member 100 added at t1 and t2 both give (100, code, dob, t2),
            // and Distinct keeps one of them.
            IOrderedEnumerable<(string MemberNumber, int RelationshipCode, DateTime? Dob, DateTime? DateAdded)> uniqueRecords =
                cards.Select(x => (x.MemberNumber, x.RelationshipCode, x.Dob, cards.Where(y => y.MemberNumber == x.MemberNumber).Select(y => y.DateAdded).OrderByDescending(y => y).FirstOrDefault()))
                     .Distinct()
                     .OrderBy(x => x.RelationshipCode)
                     .ThenBy(x => x.Dob);

            var result = new ObservableCollection<IdCardListItem>();
            foreach (var member in uniqueRecords)
            {
                // Takes the first card, in input order, whose MemberNumber and DateAdded match the
                // kept entry.
                result.Add(cards.FirstOrDefault(x => x.MemberNumber == member.MemberNumber && x.DateAdded == member.DateAdded));

            }

            foreach (var card in result)
            {
                // ToProper throws on a null MemberName; the names are rewritten on the returned
                // card objects themselves.
                card.MemberName = card.MemberName.ToProper();
            }
            return result;
        }
    }
}

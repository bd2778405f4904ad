/*
 * A single lookup returning the ID cards available to a member, wrapped in a ResolveObject.
 */
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.IdCards;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.IdCards
{
    public interface IIdCardsService
    {
        Task<ResolveObject<IdCardListItem>> GetAvailableCardsAsync(string memberNumber);
    }
}

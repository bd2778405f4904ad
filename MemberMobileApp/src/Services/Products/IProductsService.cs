/*
 * Plan lookups, either all plans or one plan's details by string id, both returned as a
 * ResolveObject of PlanDetail.
 */
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.Products;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.Products
{
    public interface IProductsService
    {
        Task<ResolveObject<PlanDetail>> GetPlans();
        Task<ResolveObject<PlanDetail>> GetPlanDetail(string id);
    }
}

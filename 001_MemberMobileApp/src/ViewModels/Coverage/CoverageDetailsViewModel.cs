using MemberMobileApp.Services.Accumulators;
using MemberMobileApp.Services.Coverage;
using MemberMobileApp.Services.Documents;
using MemberMobileApp.Services.Products;
using MemberMobileApp.ViewModels.Base;

namespace MemberMobileApp.ViewModels.Coverage
{
    /// <summary>
    /// The benefits page: the plan, the members, the deductibles and the plan documents of the
    /// selected member and contract period.
    /// </summary>
    public class CoverageDetailsViewModel : ViewModelBase
    {
        private readonly ICoverageService _coverageService;
        private readonly IAccumulatorsService _accumulatorsService;
        private readonly IProductsService _productsService;
        private readonly IDocumentsService _documentsService;

        public CoverageDetailsViewModel(ICoverageService coverageService, IAccumulatorsService accumulatorsService, IProductsService productsService, IDocumentsService documentsService)
        {
            _coverageService = coverageService;
            _accumulatorsService = accumulatorsService;
            _productsService = productsService;
            _documentsService = documentsService;
            Title = "Benefits";
        }
    }
}

/*
 * Loads the signed-in member's family details, keeps the members the HIPAA context lets this
 * member see, and drives a chain of selections through them. InitializeAsync builds _members and
 * the picker names, then selects index 0. SelectMemberAsync rebuilds _contracts and their labels
 * and selects contract 0. SelectContractAsync loads the plan, the accumulators and, through
 * LoadDocumentsAsync, the documents. The picker change commands re-enter the same chain with the
 * bound index. Exceptions in InitializeAsync and SelectContractAsync are logged through
 * LoggingService, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Accumulators;
using MemberMobileApp.Models.Coverage;
using MemberMobileApp.Models.Products;
using MemberMobileApp.Services.Accumulators;
using MemberMobileApp.Services.Coverage;
using MemberMobileApp.Services.Documents;
using MemberMobileApp.Services.Products;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.ViewModels.Documents;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.Coverage
{
    /// <summary>
    /// The benefits page: the plan, the members, the deductibles and the plan documents of the
    /// selected member and contract period. The member picker lists the members the signed-in
    /// member may see; changing the member or the period reloads every tab.
    /// </summary>
    public class CoverageDetailsViewModel : ViewModelBase
    {
        private readonly ICoverageService _coverageService;
        private readonly IAccumulatorsService _accumulatorsService;
        private readonly IProductsService _productsService;
        private readonly IDocumentsService _documentsService;

        /// <summary>
        /// Index-aligned with MemberPickerRange, so a picker index selects the member at the same
        /// position. After InitializeAsync, the signed-in member is at 0.
        /// </summary>
        private List<MemberDetail> _members = new List<MemberDetail>();
        /// <summary>
        /// Index-aligned with MemberContractsDateRange, and replaced whenever a different member is
        /// selected.
        /// </summary>
        private List<MemberContract> _contracts = new List<MemberContract>();
        /// <summary>
        /// Compared by reference with the newly picked entry, so picking the current member or
        /// contract again does nothing.
        /// </summary>
        private MemberDetail _selectedMember;
        private MemberContract _selectedContractDetail;
        private int _selectTabIndex;
        private bool _showNoConnection;
        private string _selectedMemberName;
        private IList<string> _memberPickerRange;
        private int _memberPickerRangeIndex;
        private string _selectedContract;
        private IList<string> _memberContractsDateRange;
        private int _memberContractsDateRangeIndex;
        private ObservableCollection<MemberDetail> _selectedMemberDetails;
        private PlanDetail _selectedPlanDetail;
        private MemberAccumulators _selectedAccumulators;
        private ObservableCollection<ProductDocument> _memberProductDocumentResult;
        private bool _showNoResults;
        private bool _showError;
        private bool _documentsLoading;

        public CoverageDetailsViewModel(ICoverageService coverageService, IAccumulatorsService accumulatorsService, IProductsService productsService, IDocumentsService documentsService)
        {
            _coverageService = coverageService;
            _accumulatorsService = accumulatorsService;
            _productsService = productsService;
            _documentsService = documentsService;
            Title = "Benefits";
            // Going through the setter raises the ShowTab flags, so the benefits tab is the one
            // shown at start.
            SelectTabIndex = 0;
        }

        #region Properties
        public bool ShowNoConnection
        {
            get => _showNoConnection;
            set { _showNoConnection = value; RaisePropertyChanged(() => ShowNoConnection); }
        }

        /// <summary>
        /// The selected tab: 0 benefits, 1 members, 2 deductible, 3 documents.
        /// </summary>
        public int SelectTabIndex
        {
            get => _selectTabIndex;
            set
            {
                // ShowTab0 to ShowTab3 are computed from this value and raise nothing themselves,
                // so each one is announced here. A value outside 0 to 3 leaves every tab hidden.
                _selectTabIndex = value;
                RaisePropertyChanged(() => SelectTabIndex);
                RaisePropertyChanged(() => ShowTab0);
                RaisePropertyChanged(() => ShowTab1);
                RaisePropertyChanged(() => ShowTab2);
                RaisePropertyChanged(() => ShowTab3);
            }
        }

        public bool ShowTab0 => SelectTabIndex == 0;
        public bool ShowTab1 => SelectTabIndex == 1;
        public bool ShowTab2 => SelectTabIndex == 2;
        public bool ShowTab3 => SelectTabIndex == 3;

        public string SelectedMemberName
        {
            get => _selectedMemberName;
            set { _selectedMemberName = value; RaisePropertyChanged(() => SelectedMemberName); }
        }

        public IList<string> MemberPickerRange
        {
            get => _memberPickerRange;
            set { _memberPickerRange = value; RaisePropertyChanged(() => MemberPickerRange); }
        }

        public int MemberPickerRangeIndex
        {
            get => _memberPickerRangeIndex;
            set { _memberPickerRangeIndex = value; RaisePropertyChanged(() => MemberPickerRangeIndex); }
        }

        public string SelectedContract
        {
            get => _selectedContract;
            set { _selectedContract = value; RaisePropertyChanged(() => SelectedContract); }
        }

        /// <summary>
        /// The selected member's contract periods, newest first, e.g. "01/01/2024 - Current".
        /// </summary>
        public IList<string> MemberContractsDateRange
        {
            get => _memberContractsDateRange;
            set { _memberContractsDateRange = value; RaisePropertyChanged(() => MemberContractsDateRange); }
        }

        public int MemberContractsDateRangeIndex
        {
            get => _memberContractsDateRangeIndex;
            set { _memberContractsDateRangeIndex = value; RaisePropertyChanged(() => MemberContractsDateRangeIndex); }
        }

        public ObservableCollection<MemberDetail> SelectedMemberDetails
        {
            get => _selectedMemberDetails;
            set { _selectedMemberDetails = value; RaisePropertyChanged(() => SelectedMemberDetails); }
        }

        /// <summary>
        /// The plan of the selected contract (benefits tab).
        /// </summary>
        public PlanDetail SelectedPlanDetail
        {
            get => _selectedPlanDetail;
            set { _selectedPlanDetail = value; RaisePropertyChanged(() => SelectedPlanDetail); }
        }

        /// <summary>
        /// The selected member's accumulators for the plan of the selected contract (deductible
        /// tab).
        /// </summary>
        public MemberAccumulators SelectedAccumulators
        {
            get => _selectedAccumulators;
            set { _selectedAccumulators = value; RaisePropertyChanged(() => SelectedAccumulators); }
        }

        public ObservableCollection<ProductDocument> MemberProductDocumentResult
        {
            get => _memberProductDocumentResult;
            set { _memberProductDocumentResult = value; RaisePropertyChanged(() => MemberProductDocumentResult); }
        }

        public bool ShowNoResults
        {
            get => _showNoResults;
            set { _showNoResults = value; RaisePropertyChanged(() => ShowNoResults); }
        }

        public bool ShowError
        {
            get => _showError;
            set { _showError = value; RaisePropertyChanged(() => ShowError); }
        }

        /// <summary>
        /// True while the plan documents are being loaded.
        /// </summary>
        public bool DocumentsLoading
        {
            get => _documentsLoading;
            set { _documentsLoading = value; RaisePropertyChanged(() => DocumentsLoading); }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Focusing the Picker that is passed as the command parameter opens its list.
        /// </summary>
        public ICommand MemberPickerCommand => new Command<Picker>(picker => picker.Focus());
        public ICommand MemberContractPickerCommand => new Command<Picker>(picker => picker.Focus());
        /// <summary>
        /// Reads MemberPickerRangeIndex when the command runs, so the binding must already have
        /// written the newly picked index. Each read of this property makes a new Command.
        /// </summary>
        public ICommand SelectedMemberChange => new Command(async () => await SelectMemberAsync(MemberPickerRangeIndex));
        public ICommand MemberContractsChange => new Command(async () => await SelectContractAsync(MemberContractsDateRangeIndex));
        /// <summary>
        /// The tapped document becomes the parameter that NavigationService hands to
        /// ShowDocumentViewModel.InitializeAsync.
        /// </summary>
        public ICommand GoToDetailsCommand => new Command<ProductDocument>(async document => await NavigationService.NavigateToAsync<ShowDocumentViewModel>(document));
        #endregion

        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                var details = await _coverageService.GetMemberDetails(Settings.MemberNumber);
                // A ServiceUnavailable status shows the no-connection view and returns at once, so
                // no member or contract is loaded.
                if (details?.HttpStatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    ShowNoConnection = true;
                    return;
                }

                // A null at any level of the response gives an empty family, so self is null and
                // the error view shows.
                var family = details?.Data?.Results?.ToList() ?? new List<MemberDetail>();
                var self = family.FirstOrDefault(m => m.MemberNumber == Settings.MemberNumber);
                if (self == null)
                {
                    ShowError = true;
                    return;
                }

                // The members this member may see, with the member first.
                var subscriberNumber = self.Contracts?.FirstOrDefault()?.SubscriberNumber ?? self.SubscriberNumber;
                // The subscriber number comes from the member's first contract. It falls back to
                // the member's own SubscriberNumber when there are no contracts or that contract
                // has none.
                var context = await _coverageService.GetMemberHipaaContext(self.MemberNumber, subscriberNumber);
                // Without a context result, the access list is empty and only the signed-in member
                // can be picked.
                var visible = context?.Data?.Results?.FirstOrDefault()?.AccessToMemberNumbers?.ToList() ?? new List<string>();
                // self comes first whether or not it is in the access list, and the others keep
                // the family order; for example, family A (self), B, C with access to C gives A,
                // C.
                _members = new[] { self }.Concat(family.Where(m => m != self && visible.Contains(m.MemberNumber))).ToList();
                MemberPickerRange = _members.Select(m => m.Name).ToList();

                // Index 0 is the signed-in member, so the page opens on that member's first
                // contract.
                await SelectMemberAsync(0);
            }
            catch (Exception ex)
            {
                // Whatever was set before the exception stays shown; the error view is not turned
                // on here.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "CoverageDetailsViewModel - InitializeAsync", ex);
            }
            await base.InitializeAsync(navigationData);
        }

        private async Task SelectMemberAsync(int index)
        {
            // An index outside the list, such as -1 from a picker with nothing chosen, is ignored.
            if (index < 0 || index >= _members.Count)
                return;

            var member = _members[index];
            if (member == _selectedMember)
                return;
            _selectedMember = member;
            MemberPickerRangeIndex = index;
            SelectedMemberName = member.Name;

            // The PCP line shows only for a named provider ("NON DESIGNATED" means none).
            _contracts = member.Contracts?.ToList() ?? new List<MemberContract>();
            // Matching is case-insensitive through ToUpper, so "Non Designated" also hides the
            // line. A null or blank name hides it before Contains is reached. The flag is set on
            // the contract objects themselves, which the member still references.
            foreach (var contract in _contracts)
                contract.ShowProvider = !string.IsNullOrWhiteSpace(contract.ProviderName) && !contract.ProviderName.ToUpper().Contains("NON DESIGNATED");
            SelectedMemberDetails = new ObservableCollection<MemberDetail> { member };
            // Labels come from EffectiveDate and ExpirationDate as they format to text, in
            // _contracts order, so a label index is also a contract index.
            MemberContractsDateRange = _contracts.Select(c => $"{c.EffectiveDate} - {c.ExpirationDate}").ToList();

            // A new member's contracts are different objects, so the reference check in
            // SelectContractAsync lets contract 0 load. For a member with no contracts, that call
            // returns at once and the plan, accumulator and document properties keep their earlier
            // values.
            await SelectContractAsync(0);
        }

        private async Task SelectContractAsync(int index)
        {
            try
            {
                if (index < 0 || index >= _contracts.Count)
                    return;

                var contract = _contracts[index];
                if (contract == _selectedContractDetail)
                    return;
                _selectedContractDetail = contract;
                MemberContractsDateRangeIndex = index;
                // Read by the same index, which holds because the labels were built from
                // _contracts in order.
                SelectedContract = MemberContractsDateRange[index];

                var plans = await _productsService.GetPlanDetail(contract.ProductCode);
                // The first plan in the response, or null when there is none.
                SelectedPlanDetail = plans?.Data?.Results?.FirstOrDefault();

                // The latest year of the member's accumulators for this plan.
                var accumulators = await _accumulatorsService.GetMemberAccumulators(contract.MemberNumber);
                // Only entries whose BenefitPackageCode equals the contract's ProductCode count.
                // If those span two years, the higher AccumulatorYear wins; if there are none, the
                // result is null.
                SelectedAccumulators = accumulators?.Data?.Results?
                    .Where(a => a.BenefitPackageCode == contract.ProductCode)
                    .OrderByDescending(a => a.AccumulatorYear)
                    .FirstOrDefault();

                // Runs last, so an exception from the plan or accumulator call skips it and goes
                // to the catch below.
                await LoadDocumentsAsync(contract.ProductCode);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "CoverageDetailsViewModel - SelectContractAsync", ex);
            }
        }

        private async Task LoadDocumentsAsync(string productCode)
        {
            // The finally clears the flag even when the service call throws; that exception then
            // reaches SelectContractAsync's catch.
            DocumentsLoading = true;
            try
            {
                var documents = await _documentsService.GetMemberProductDocuments(productCode);
                // A null response or Data gives an empty collection rather than null, so the Count
                // check below always has a list to read.
                MemberProductDocumentResult = new ObservableCollection<ProductDocument>(documents?.Data?.Results ?? Enumerable.Empty<ProductDocument>());
                // ShowError marks a response without Data, and ShowNoResults is set only when Data
                // came back with no documents. Both overwrite any earlier value, including the
                // ShowError set by InitializeAsync.
                ShowError = documents?.Data == null;
                ShowNoResults = !ShowError && MemberProductDocumentResult.Count == 0;
            }
            finally
            {
                DocumentsLoading = false;
            }
        }
    }
}

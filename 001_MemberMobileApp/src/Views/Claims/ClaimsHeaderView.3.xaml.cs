using MemberMobileApp.Constants;
using MemberMobileApp.Constants.Claims;
using MemberMobileApp.Controls;
using MemberMobileApp.Models.Claims;
using MemberMobileApp.ViewModels.Claims;
using Syncfusion.ListView.XForms;
using System;
using System.Linq;
using Xamarin.Forms;
using ListView = MemberMobileApp.Controls.ListView;

namespace MemberMobileApp.Views.Claims
{
	public partial class ClaimsHeaderView : ContentPage
	{
		// Used when loading the view from a reservation
		private Reservation _currentReservation = null;
		private AdvancedSearchView _advancedSearchView;

		public ClaimsHeaderView()
		{
			NavigationPage.SetHasNavigationBar(this, false);
			InitializeComponent();
		}

		/// <param name="reservation"></param>
		public ClaimsHeaderView(Reservation reservation)
		{
			this._currentReservation = reservation;
			NavigationPage.SetHasNavigationBar(this, false);

			InitializeComponent();
		}

		protected override bool OnBackButtonPressed()
		{
			// When the advanced search is open, the back button closes it and the page stays;
			// otherwise the default back handling runs.
			return AdvancedSearchActive() || base.OnBackButtonPressed();
		}

		private bool AdvancedSearchActive()
		{
			bool advSearchActive = this._headerView.AdvancedSearchActive;
			if (advSearchActive)
			{
				this._headerView.CloseAdvancedSearch();

				return true;
			}

			return false;
		}

		/// <summary>
		/// Cell that shows a claim's status right-aligned.
		/// </summary>
		private static DataTemplate CreateStatusCellTemplate()
		{
			return new DataTemplate(() =>
			{
				var statusLabel = new Label
				{
					HorizontalTextAlignment = TextAlignment.End,
					Margin = new Thickness(5, 10, 5, 0),
					FontSize = 12
				};
				statusLabel.SetBinding(Label.TextProperty, "Status");

				return new ViewCell { View = statusLabel };
			});
		}

		protected override void OnBindingContextChanged()
		{
			// The cast throws if the binding context is set to anything other than a
			// ClaimsViewModel, and a null context makes the Initialized check throw.
			var claimVm = (ClaimsViewModel)BindingContext;

			// If we have not yet been initialized, initialize this object now that the VM has been
			// provided.
			if (!claimVm.Initialized)
			{
				// Initialize runs only once per view model, so a view model that is already
				// initialized keeps its earlier state and ignores this page's reservation.
				claimVm.Initialize(_currentReservation);
			}

			// Healthy Blue members get different layout
			if (claimVm._isHealthyBlueUser)
			{
				// Healthy Blue members get their own item template; every other member keeps the
				// template set in XAML.
				listView.ItemTemplate = healthyBlueClaimItemTemplate;
			}

			// Alert empty state
			listView.UpdateAlertHeight += (s, e) =>
			{
				// This handler reads the view model's current state each time the alert height
				// changes, so it always uses the latest AdvancedSearchSelected value.
				if (claimVm.AdvancedSearchSelected)
				{
					_advanceSearchAlertSection.Height = 30;
					_headerView.AdvanceSearchAlertMargin = OptimizationHelper.GetOnScreenMargin(this, 845);
					_advancedSearchView.HeightStackText.Margin = OptimizationHelper.GetOnScreenMargin(this, 845);
					_advancedSearchView.DateStackText.Margin = OptimizationHelper.GetOnScreenMargin(this, 845);
					double listMargin = OptimizationHelper.GetOnScreenMargin(this, e.Height - 25);
					listView.Margin = new Thickness(10, 5, 10, listMargin);
					_advanceSearchAlertSection.Margin = OptimizationHelper.GetOnScreenMargin(this, e.Height - 27);
					clearSearchSection.Margin = OptimizationHelper.GetOnScreenMargin(this, 845);
				}
				else
				{
					_advanceSearchAlertSection.Height = 0;
					_headerView.AdvanceSearchAlertMargin = 0;
					_advancedSearchView.HeightStackText.Margin = 0;
					_advancedSearchView.DateStackText.Margin = 0;
					double listMargin = OptimizationHelper.GetOnScreenMargin(this, e.Height - 25);
					// Outside advanced search, the list's bottom margin follows the alert height
					// only for procedure-status users; other users get a fixed 105 top offset.
					if (claimVm._isProcedureStatusUser)
					{
						listView.Margin = new Thickness(10, 5, 10, listMargin);
					}
					else
					{
						listView.Margin = new Thickness(10, 105, 10, 5);
					}
					_advanceSearchAlertSection.Margin = OptimizationHelper.GetOnScreenMargin(this, e.Height - 27);
					clearSearchSection.Margin = 0;
				}
				
				listView.RefreshView();
			};

			_headerView.ShouldShowAdvanceSearch += (s, e) =>
			{
				_headerView.AdvanceSearchImage = Constant.SearchFillIcon; 
				// The advanced search view and its handlers are created only on first open, so the
				// handlers are attached a single time and are not added again on later opens.
				if (_advancedSearchView == null)
				{
					_advancedSearchView = new AdvancedSearchView(listView.ItemsSource as ClaimsList);
					listView.DataSourceChanged += (s1, e1) =>
					{
						// The fields are reset to defaults only while the advanced search is
						// closed, so a data refresh never clears what the member is editing.
						if (!_headerView.AdvancedSearchActive)
						{
							_advancedSearchView.DiagnosisType.Text = string.Empty;
							_advancedSearchView.Provider.Text = string.Empty;
							_advancedSearchView.Procedure.Text = string.Empty;
							_advancedSearchView.StartDate.Date = Convert.ToDateTime(ClaimCommonStrings.DefaultFilterDateTime);
							_advancedSearchView.EndDate.Date = DateTime.Now;
						}
					};

					_advancedSearchView.ViewClaimsClicked += (s2, e2) =>
					{
						listView.RefreshView();
						HandleScroll();

						CloseAdvancedSearch(true);
					};
					
					// The page content is wrapped in a RelativeLayout so the advanced search view
					// sits on top of the existing content.
					Content = new RelativeLayout
					{
					    Children =
					    {
					        {
					            claimVm._isProcedureStatusUser && _currentReservation == null
					                ? mainContent as ContentView
					                : Content
					        },
					        { _advancedSearchView }
					    }
					};
				}

				// Clear
				claimVm.AdvancedSearchSelected = true;
				claimVm.SearchText = null;
				_advancedSearchView.DiagnosisType.Items.Clear();
				_advancedSearchView.Provider.Items.Clear();
				_advancedSearchView.Procedure.Items.Clear();

				// Each open rebuilds the pickers from the current filters; status and
				// procedure-type filters both go into the Procedure picker, and end-date filters
				// are skipped.
				claimVm.Filters.ToList().ForEach(f => {
					switch (f.Field)
					{
						case FilterTerms.EndDateTerm:
							break;
						case FilterTerms.ProviderTerm:
							_advancedSearchView.Provider.Items.Add(f.Text);
							break;
						case FilterTerms.StartDateTerm:
							// The cast assumes every start-date filter carries a DateTime Value,
							// as the saved filters below do.
							_advancedSearchView.StartDate.Date = (DateTime)f.Value;
							break;
						case FilterTerms.StatusTerm:
						case FilterTerms.ProcedureTypeTerm:
							_advancedSearchView.Procedure.Items.Add(f.Text);
							break;
						case FilterTerms.DiagnosisTypeTerm:
							_advancedSearchView.DiagnosisType.Items.Add(f.Text);
							break;
					}
				});

				_advancedSearchView.ListOfServices.WidthRequest = 400;
				_advancedSearchView.ListOfServices.HeightRequest = 245 - Device.Info.ScalingFactor;

				_advancedSearchView.IsVisible = true;

				// Position view
				Grid att = _advancedSearchView.FindByName<Grid>("advancedSearch");
				double width = Width;
				_advancedSearchView.ListOfServices.MaximumHeightRequest = 130;
				startDateEntry.WidthRequest = Width;
				endDateEntry.WidthRequest = Width;
				att.Margin = new Thickness(width - width, 30, (width - width) - 10, 0);
			};

			// Clear search
			_headerView.Clear += (s, e) =>
			{
				claimVm.ClearSearchAndFilter();
				claimVm.IsBusy = true;
			};

			claimVm.ClaimDataChanged = () => {
				listView.RefreshView();
				HandleScroll();
				clearSearch.Focus();
			};

			_headerView.ShowDefaultHeader = claimVm._isProcedureStatusUser && _currentReservation == null;

			savedFilters.ListingDataItemClicked += (s, e) =>
			{
				// Existing search text and filters are cleared first, so a quick filter always
				// replaces the current search and never adds to it.
				claimVm.ClearSearchAndFilter();
				// Quick filter names are matched case-insensitively; any unmatched name is used as
				// free search text instead.
				switch (e.Name.ToUpper())
				{
					case "INPATIENT":
						claimVm.FilterCommand.Execute(new Filter(
							Description: ClaimCommonStrings.ProcedureTypeInpatientText,
							Field: FilterTerms.ProcedureTypeTerm,
							Text: ClaimCommonStrings.ProcedureTypeInpatientText));
						claimVm.FilterCommand.Execute(new Filter(
							Description: ClaimCommonStrings.FilteredByDate,
							Field: FilterTerms.StartDateTerm,
							Value: DateTime.Today.AddDays(-60),
							Text: ClaimCommonStrings.FilteredByDate));
						break;
					case "MY CHILDREN":
						claimVm.FilterCommand.Execute(new Filter(
							Description: ClaimCommonStrings.FilteredByDate,
							Field: FilterTerms.StartDateTerm,
							Value: DateTime.Today.AddDays(-60),
							Text: ClaimCommonStrings.FilteredByDate));
						break;
					default:
						claimVm.SearchText = e.Name;
						break;
				}
				listView.RefreshView();
				clearSearch.Focus();
			};
		}
	}
}

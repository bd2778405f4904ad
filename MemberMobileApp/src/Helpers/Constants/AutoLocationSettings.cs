namespace MemberMobileApp.Helpers.Constants
{
    /// <summary>
    /// Where a provider search starts from; the values are the AutoLocation option indexes.
    /// </summary>
    public enum AutoLocationSettings
    {
        CurrentLocation = AutoLocation.Gps,
        HomeAddress = AutoLocation.Home,
        SearchUsingAddress = AutoLocation.None
    }
}

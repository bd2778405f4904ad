namespace MemberMobileApp.Models.Analytics
{
    /// <summary>
    /// The names of the feature-use details sent with analytics events.
    /// </summary>
    public enum AnalyticsDetail
    {
        UseBookmark,
        UsePrint,
        UseShareorSave
    }
}

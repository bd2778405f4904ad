namespace MemberMobileApp.Models.ProviderDirectory
{
    /// <summary>
    /// Holder of the provider directory's picker references; the picker kinds themselves are
    /// ViewModels.ProviderDirectory.PickerType.
    /// </summary>
    public static class PickerReference
    {
    }
}

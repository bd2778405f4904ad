/*
 * Lets other code open or close the navigation drawer through one setter.
 */
namespace MemberMobileApp.ViewModels.Navigation
{
    public interface INavigationDrawerViewModel
    {
        void SetIsPresented(bool isPresented);
    }
}

// Stand-in for Android.Runtime.ResourceIdManager of Mono.Android (no Android runtime here).
// The resource ids of MemberMobileApp.Droid are fixed constants, so there is nothing to update.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

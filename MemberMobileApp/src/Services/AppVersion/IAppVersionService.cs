/*
 * Reports the app's version and build as two separate strings.
 */
namespace MemberMobileApp.Services.AppVersion
{
    public interface IAppVersionService
    {
        string GetVersion();
        string GetBuild();
    }
}

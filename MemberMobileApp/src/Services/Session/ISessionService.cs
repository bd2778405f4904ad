/*
 * Session idle-time tracking, with the idle time read and written as a nullable DateTime and
 * checks run on resume and during navigation.
 */
using System;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.Session
{
    public interface ISessionService
    {
        Task OnResumeSessionCheckerAsync();
        Task NavigationSessionCheckerAsync();
        Task<DateTime?> GetIdleTimeAsync();
        Task SetIdleTimeAsync(DateTime? time = null);
    }
}

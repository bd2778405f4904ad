/*
 * Reads the current culture and lets callers switch the locale to another CultureInfo.
 */
using System.Globalization;

namespace MemberMobileApp 
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
    }
}

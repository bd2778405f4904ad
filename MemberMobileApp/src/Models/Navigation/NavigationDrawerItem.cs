/*
 * Supplies the fixed set of navigation drawer entries. Each entry pairs an AppNavigationMenuItem
 * id with display text, the view-model type to open, an icon glyph and an icon color. GetAll
 * builds a new list of nine entries on each call. For every entry it reads a named Color from the
 * running application's resource dictionary through GetHexFromStaticResource, which turns the
 * color into an #AARRGGBB string. Application.Current must therefore exist, with all of these keys
 * loaded, before GetAll runs; a missing key or a resource that is not a Color makes the call fail.
 */
using System;
using System.Collections.Generic;
using MemberMobileApp.Controls;
using MemberMobileApp.Helpers;
using Xamarin.Forms;

namespace MemberMobileApp.Models.Navigation
{
	public class NavigationDrawerItem
    {
        /// <summary>
        /// Holds an AppNavigationMenuItem value cast to int; GetAll gives each of its nine entries
        /// a different enum member.
        /// </summary>
        public int Id { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// GetAll leaves this null for Home and sets an empty string for claims and referrals.
        /// Contact, settings and logout get a single space instead, so those three are not equal to
        /// the empty ones.
        /// </summary>
        public string Subtitle { get; set; }
        public Type ViewModelType { get; set; }
        /// <summary>
        /// Set only on the Logout entry in GetAll; every other entry leaves it null.
        /// </summary>
        public Type NavigationViewType { get; set; }

        /// <summary>
        /// Alpha-first hex text such as "#FFFF7F00", produced by GetHexFromStaticResource from a
        /// Color resource.
        /// </summary>
        public string IconColorHex { get; set; }

        public string FontAwesomeIcon { get; set; }

        /// <summary>
        /// Creates new item objects on every call and returns them in the order written. Changes a
        /// caller makes to one returned list or item therefore never reach a later call.
        /// </summary>
        public static IEnumerable<NavigationDrawerItem> GetAll()
        {
            // Logout reuses the SettingsThemeColor key, so its icon has the same color as the
            // Settings entry.
            return new List<NavigationDrawerItem>()
            {
                new NavigationDrawerItem
                {
                    Id = (int)AppNavigationMenuItem.Home,
                    Title = "Home",
                    ViewModelType = typeof(ViewModels.Navigation.LandingViewModel),
                    FontAwesomeIcon = Controls.FontAwesomeIcon.FAHome,
                    IconColorHex = GetHexFromStaticResource("HometownPrimaryRed"),
                },
                new NavigationDrawerItem
                {
                    Id = (int)AppNavigationMenuItem.Providerdirectory,
                    Title = "Find a Provider",
                    Subtitle = "Search",
                    ViewModelType = typeof(ViewModels.ProviderDirectory.ProviderQuickSearchViewModel),
                    FontAwesomeIcon = Controls.FontAwesomeIcon.FAStethoscope,
                    IconColorHex = GetHexFromStaticResource("FindADoctorThemeColor"),
                },
                new NavigationDrawerItem
                {
                    Id = (int)AppNavigationMenuItem.Claims,
                    Title = "My Claims",
                    Subtitle = "",
                    ViewModelType = typeof(ViewModels.Claims.ClaimsHeaderViewModel),
                    FontAwesomeIcon = Controls.FontAwesomeIcon.FAInfoCircle,
                    IconColorHex = GetHexFromStaticResource("ClaimsThemeColor"),
                },
                new NavigationDrawerItem
                {
                    Id = (int)AppNavigationMenuItem.Benefits,
                    Title = "My Benefits",
                    Subtitle = "Health, Dental, Vision",
                    ViewModelType = typeof(ViewModels.Coverage.CoverageDetailsViewModel),
                    FontAwesomeIcon = Controls.FontAwesomeIcon.FAShield,
                    IconColorHex = GetHexFromStaticResource("BenefitsThemeColor"),
                },
                new NavigationDrawerItem
                {
                    Id = (int)AppNavigationMenuItem.IDCards,
                    Title = "ID Card",
                    Subtitle = "View ID Card",
                    ViewModelType = typeof(ViewModels.IdCards.IdCardListViewModel),
                    FontAwesomeIcon = Controls.FontAwesomeIcon.FAIdBadge,
                    IconColorHex = GetHexFromStaticResource("IdCardThemeColor"),
                },
                new NavigationDrawerItem
                {
                    Id = (int)AppNavigationMenuItem.Referrals,
                    Title = "My Referrals",
                    Subtitle = "",
                    ViewModelType = typeof(ViewModels.Referrals.ReferralHeaderViewModel),
                    FontAwesomeIcon = Controls.FontAwesomeIcon.FAArrowCircleRight,
                    IconColorHex = GetHexFromStaticResource("ReferralThemeColor"),
                }, 
                new NavigationDrawerItem
                {
                    Id = (int)AppNavigationMenuItem.ContactUs,
                    Title = "Contact Us",
                    Subtitle = " ",
                    ViewModelType = typeof(ViewModels.UserSettings.ContactUsViewModel),
                    FontAwesomeIcon = Controls.FontAwesomeIcon.FAUsers,
                    IconColorHex = GetHexFromStaticResource("ContactUsThemeColor"),
                },
                new NavigationDrawerItem
                {
                    Id = (int)AppNavigationMenuItem.AllSettings,
                    Title = "Settings",
                    Subtitle = " ",
                    ViewModelType = typeof(ViewModels.UserSettings.UserSettingsViewModel),
                    FontAwesomeIcon = Controls.FontAwesomeIcon.FASliders,
                    IconColorHex = GetHexFromStaticResource("SettingsThemeColor"),
                }, 
                new NavigationDrawerItem
                {
                    Id = (int)AppNavigationMenuItem.LogOut,
                    Title = "Logout",
                    Subtitle = " ",
                    ViewModelType = typeof(ViewModels.Account.LoggedOutViewModel),
                    NavigationViewType = typeof(Views.Navigation.CustomNavigationView),
                    FontAwesomeIcon = Controls.FontAwesomeIcon.FAPowerOff,
                    IconColorHex = GetHexFromStaticResource("SettingsThemeColor"),
                }
            };
        }

        /// <summary>
        /// Reads a Color resource by key and writes each channel as two uppercase hex digits, in
        /// alpha, red, green, blue order. Channels are scaled from 0–1 to 0–255 and truncated, not
        /// rounded. For example, R 1.0, G 0.5, B 0.0, A 1.0 gives red 255, green 127 (127.5 cut
        /// down), blue 0 and alpha 255, so the result is "#FFFF7F00".
        /// </summary>
        private static string GetHexFromStaticResource(string staticResourceName)
        {
            // The unboxing cast fails if the key is absent or if the resource holds something
            // other than a Color.
            var color = (Color)Application.Current.Resources[staticResourceName];
            var red = (int)(color.R * 255);
            var green = (int)(color.G * 255);
            var blue = (int)(color.B * 255);
            var alpha = (int)(color.A * 255);
            // X2 pads to two digits, so a channel value of 5 prints as "05" and each channel takes
            // exactly two characters.
            return $"#{alpha:X2}{red:X2}{green:X2}{blue:X2}";
        }
    }
}

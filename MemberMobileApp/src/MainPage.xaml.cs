using MemberMobileApp.Helpers;
using MemberMobileApp.Services.ProactiveLoading;
using MemberMobileApp.Services.Session;
using FreshEssentials;
using Xamarin.Forms;

namespace MemberMobileApp
{
    /// <summary>
    /// Main page.
    /// </summary>
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:MemberMobileApp.MainPage"/> class.
        /// </summary>
        public MainPage()
        {
            // The page only loads its XAML, which declares no content, so it shows nothing on its
            // own.
            InitializeComponent();
        }
    }
}

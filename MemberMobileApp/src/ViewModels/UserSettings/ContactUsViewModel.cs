/*
 * Backs a contact page with phone and address strings and two actions, and each property setter
 * raises PropertyChanged so a bound view refreshes. The dial command picks a number by its string
 * parameter and opens a tel: URI. The directions command joins Address and CityStateZip, loads the
 * device position through IGpsService, and asks that service to open a map from the position to
 * the address. Failures in either action are logged under Settings.UserId instead of propagating.
 */
using MemberMobileApp.Services.Gps;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MemberMobileApp.Controls;
using MemberMobileApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using MemberMobileApp.Services.UserSettings;
using MemberMobileApp.ViewModels.Base;

namespace MemberMobileApp.ViewModels.UserSettings
{
    public class ContactUsViewModel : ViewModelBase
    {
        private readonly IGpsService _gpsService;
        /// <summary>
        /// Initial contact values; the setters below can replace them at run time.
        /// </summary>
        private string _primaryPhone = "(555) 010-0100";  
        private string _tollFreePhone = "(800) 555-0100";
        private string _espanolPhone = "(555) 010-0101";
        private string _tty = "711";
        private string _address = "100 Sample Way";
        private string _cityStateZip = "Springfield, ST 00000";
        public ContactUsViewModel(IGpsService gpsService)
        {
            _gpsService = gpsService;
        }

        public string PrimaryPhone
        {
            get => _primaryPhone;
            set { _primaryPhone = value; RaisePropertyChanged(() => PrimaryPhone); }
        }

        public string TollFreePhone
        {
            get => _tollFreePhone;
            set { _tollFreePhone = value; RaisePropertyChanged(() => TollFreePhone); }
        }

        public string EspanolPhone
        {
            get => _espanolPhone;
            set { _espanolPhone = value; RaisePropertyChanged(() => EspanolPhone); }
        }

        public string TTY
        {
            get => _tty;
            set { _tty = value; RaisePropertyChanged(() => TTY); }
        }

        public string Address
        {
            get => _address;
            set { _address = value; RaisePropertyChanged(() => Address); }
        }

        public string CityStateZip
        {
            get => _cityStateZip;
            set { _cityStateZip = value; RaisePropertyChanged(() => CityStateZip); }
        }

        /// <summary>
        /// A new Command is built on each read of these properties; the dial command's string
        /// parameter selects the number.
        /// </summary>
        public ICommand PhoneDialerCommand => new Command<string>(PhoneDialerExec);
        public ICommand DirectionCommand => new Command(async () => await DirectionCommandAsync());


        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Maps param to a number: "TollFree" gives TollFreePhone, "Espanol" gives EspanolPhone,
        /// and anything else, null included, keeps PrimaryPhone, which is why it is assigned before
        /// the switch.
        /// </summary>
        private void PhoneDialerExec(string param)
        {
            try
            {
                var phoneNumberToCall = PrimaryPhone;

                switch (param)
                {
                    case "TollFree":
                        phoneNumberToCall = TollFreePhone;
                        break;
                    case "Espanol":
                        phoneNumberToCall = EspanolPhone;
                        break;
                }

                // The number goes into the URI as stored, parentheses and spaces included; any
                // exception thrown here is caught and logged, not rethrown.
                Device.OpenUri(new Uri($"tel:{phoneNumberToCall}"));

            }
            catch (Exception ex)
            {
                LoggingService.ExceptionLogging(
                    Settings.UserId,
                    "ContactUsViewModel - PhoneDialerExec",
                    ex);
            }
        }

        /// <summary>
        /// LoadGps runs before GetCoordinates, and the map opens only after both; an exception at
        /// any step skips the remaining steps and is logged.
        /// </summary>
        private async Task DirectionCommandAsync()
        {
            try
            {
                var fullFacilityLocation = $"{Address} {CityStateZip}";
                await _gpsService.LoadGps();
                var memberCoordinates = await _gpsService.GetCoordinates();
                // Element 0 is passed as latitude and element 1 as longitude, the argument order
                // of Position.
                var memberXamarinPosition = new Position(memberCoordinates[0], memberCoordinates[1]);
                await _gpsService.OpenMapAsync(fullFacilityLocation, memberXamarinPosition);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.UserId,
                    "ContactUsViewModel - DirectionCommandAsync",
                    ex);
            }
        }
    }
}

/*
 * Shape of a point that MapBehavior turns into a pin: Title becomes the label and Description the
 * address.
 */
using System.Windows.Input;

namespace MemberMobileApp.Models.Maps
{
    public interface IMapLocation
    {
        string Title { get; set; }
        string Description { get; }
        double Latitude { get; }
        double Longitude { get; }
        ICommand Command { get; }
    }
}

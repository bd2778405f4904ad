/*
 * Keeps a Xamarin.Forms Map's pins in step with a bindable list of locations and frames the map
 * around them. Assigning ItemsSource runs AddPins, which unhooks and removes the old pins, builds
 * one pin per location, then calls PositionMap to centre and zoom on the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Maps;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace MemberMobileApp.Behaviors
{
    public class MapBehavior : BindableBehavior<Map>
    {
        public static BindableProperty ItemsSourceProperty = BindableProperty.CreateAttached("ItemsSource",
            typeof(IEnumerable<IMapLocation>), typeof(MapBehavior), null,
            propertyChanged: ItemsSourceChanged);

        public IEnumerable<IMapLocation> ItemsSource
        {
            get { return (IEnumerable<IMapLocation>) GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Runs only when a different collection is assigned, so adding items to the same
        /// collection does not rebuild the pins.
        /// </summary>
        static void ItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is MapBehavior behavior)) return;
            behavior.AddPins();
        }

        void AddPins()
        {
            var map = AssociatedObject;
                   
            var pins = map.Pins;
            // Walks backwards so RemoveAt does not shift pins not yet visited, and unhooks each
            // Clicked handler before its pin is removed.
            for (var i = pins.Count - 1; i >= 0; i--)
            {
                pins[i].Clicked -= PinOnClicked;
                pins.RemoveAt(i);
            }
         
            // A null ItemsSource yields null here, which leaves the map empty; PositionMap then
            // returns early.
            var newPins = ItemsSource?
                .Select(x =>
                {
                    var pin = new Pin
                    {
                        Type = PinType.SearchResult,
                        Position = new Position(x.Latitude, x.Longitude),
                        Label = x.Title,
                        Address = x.Description
                    };
                    pin.Clicked += PinOnClicked;
                    return pin;
                }).ToArray();

            pins.Clear();
            if (newPins != null)
            {
                foreach (var pin in newPins)
                {
                    pins.Add(pin);
                }
            }
            
            PositionMap();
        }

        void PinOnClicked(object sender, EventArgs eventArgs)
        {
            var pin = sender as Pin;
            if(pin == null) return;
            // Matches the pin to its source by Description, which AddPins copied into Address; the
            // first match wins.
            var location = ItemsSource.FirstOrDefault(x => x.Description == pin.Address);
        }

        void PositionMap()
        {   
            if(ItemsSource == null || !ItemsSource.Any()) return;
            
            // Mean of all coordinates, not the bounding-box midpoint: latitudes 10, 10 and 40
            // centre on 20, not 25.
            var centerPosition =
                new Position(ItemsSource.Average(x => x.Latitude), ItemsSource.Average(x => x.Longitude));
            
            
            var longWest = ItemsSource.Min(x => x.Longitude);
            var latSouth = ItemsSource.Min(x => x.Latitude);
            
            var longEast = ItemsSource.Max(x => x.Longitude);
            var latNorth = ItemsSource.Max(x => x.Latitude);
            
            // Diagonal of the bounding box halved into a radius and used as miles below, so a 10
            // mile diagonal gives a 5 mile radius.
            var distance = MapHelper.CalculateDistance(latSouth, longWest, latNorth, longEast, 'M') / 2;

            // Floor of 2 miles, so a single location, whose diagonal is zero, still shows a usable
            // area.
            if (distance < 2)
            {
                distance = 2;
            }


            
            
            var span = MapSpan.FromCenterAndRadius(
                centerPosition, Distance.FromMiles(distance));
            
            AssociatedObject.MoveToRegion(span);

            //This shouldn't be needed but there is an issue in Xamarin Forms with resizes and the map not updating.
            //This is a hack fix for it
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {
                AssociatedObject.MoveToRegion(span);
                return false;
            });
            
        }
    }
}

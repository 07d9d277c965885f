// Stand-in: Xamarin.Forms.Maps (Map, Pin, Position, Distance, MapSpan). No map can be drawn here, so the map
// shows its region and its pins as text: one line a pin, and tapping a pin's line is tapping its info
// window (InfoWindowClicked).
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        /// <summary>
        /// This stub keeps latitude and longitude exactly as given, unlike Xamarin.Forms.Maps,
        /// which clamps them to -90..90 and -180..180.
        /// </summary>
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        internal double Latitude { get; }
        internal double Longitude { get; }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0:0.######},{1:0.######}", Latitude, Longitude);
    }

    public struct Distance
    {
        Distance(double meters) { Meters = meters; }

        internal double Meters { get; }

        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * 1000);
    }

    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        internal Position Center { get; }
        internal Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public enum PinType { Place }

    public class PinClickedEventArgs : EventArgs { }

    public class Pin : Element
    {
        public PinType Type { get; set; }
        public Position Position { get; set; }
        public string Label { get; set; }
        public string Address { get; set; }
        public new object Id { get; set; }

        public event EventHandler<PinClickedEventArgs> InfoWindowClicked;

        internal void ClickInfoWindow() => InfoWindowClicked?.Invoke(this, new PinClickedEventArgs());
    }

    public class Map : ContentView
    {
        readonly ObservableCollection<Pin> pins = new ObservableCollection<Pin>();
        readonly Label region = new Label();
        readonly StackLayout lines = new StackLayout();

        public Map()
        {
            lines.Children.Add(region);
            Content = lines;
            pins.CollectionChanged += (s, e) => ShowPins();
            ShowRegion(null);
        }

        /// <summary>
        /// In this stub these three settings are only stored and have no effect on what the map
        /// shows, unlike Xamarin.Forms.Maps, which applies them to the native map.
        /// </summary>
        public bool IsShowingUser { get; set; }
        public bool HasZoomEnabled { get; set; }
        public bool HasScrollEnabled { get; set; }
        public IList<Pin> Pins => pins;

        public void MoveToRegion(MapSpan mapSpan) => ShowRegion(mapSpan);

        void ShowRegion(MapSpan span) => region.Text = span == null ? "Map" :
            string.Format(CultureInfo.InvariantCulture, "Map around {0} ({1:0.#} km)", span.Center, span.Radius.Meters / 1000);

        void ShowPins()
        {
            foreach (var old in lines.Children.Skip(1).ToList())
                lines.Children.Remove(old);
            foreach (var pin in pins)
            {
                var text = string.Join(", ", new[] { pin.Label, pin.Address }.Where(t => !string.IsNullOrEmpty(t)));
                var line = new Label { Text = $"Pin: {text} ({pin.Position})" };
                line.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(pin.ClickInfoWindow) });
                lines.Children.Add(line);
            }
        }
    }
}

namespace Xamarin
{
    /// <summary>The maps' Android entry point; there is no native map to set up here.</summary>
    public static class FormsMaps
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
    }
}

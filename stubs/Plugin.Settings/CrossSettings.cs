// Stand-in: Plugin.Settings (Xam.Plugins.Settings). Key/value stores kept as files in the phone's data
// folder, one per preferences name (no name is the default store), so values outlive the app's process.
// Values keep their type (string, int, bool, DateTime, ...); listeners hear of every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Phone;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    /// <summary>
    /// Every call reloads the named store's XML file under one lock, and every change rewrites that
    /// file and then calls all listeners. Each entry's element name is its value's type name, which
    /// Load reads back to restore the type.
    /// </summary>
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new SettingsImplementation();
    }

    sealed class SettingsImplementation : ISettings
    {
        readonly object gate = new object();
        readonly List<EventHandler> listeners = new List<EventHandler>();

        static string PathOf(string fileName) =>
            Path.Combine(Handset.DataFolder, "shared_prefs", (fileName ?? "default") + ".xml");

        static Dictionary<string, object> Load(string fileName)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path))
                return new Dictionary<string, object>();
            return XDocument.Load(path).Root.Elements().ToDictionary(e => (string)e.Attribute("name"), e =>
            {
                var type = Type.GetType("System." + e.Name.LocalName);
                return type == typeof(DateTime) ? DateTime.FromBinary(long.Parse(e.Value))
                    : Convert.ChangeType(e.Value, type, CultureInfo.InvariantCulture);
            });
        }

        void Save(string fileName, Dictionary<string, object> values)
        {
            var path = PathOf(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XDocument(new XElement("map", values.Select(v => new XElement(v.Value.GetType().Name, new XAttribute("name", v.Key),
                v.Value is DateTime d ? d.ToBinary().ToString(CultureInfo.InvariantCulture) : Convert.ToString(v.Value, CultureInfo.InvariantCulture)))))
                .Save(path);
            foreach (var listener in listeners.ToList())
                listener(this, EventArgs.Empty);
        }

        public T GetValueOrDefault<T>(string key, T defaultValue = default, string fileName = null)
        {
            lock (gate)
            {
                if (!Load(fileName).TryGetValue(key, out var value))
                    return defaultValue;
                return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        public bool AddOrUpdateValue<T>(string key, T value, string fileName = null)
        {
            lock (gate)
            {
                var values = Load(fileName);
                values.TryGetValue(key, out var old);
                if (Equals(old, value))
                    return false;
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                Save(fileName, values);
                return true;
            }
        }

        public void Remove(string key, string fileName = null)
        {
            lock (gate)
            {
                var values = Load(fileName);
                if (values.Remove(key))
                    Save(fileName, values);
            }
        }

        public void Clear(string fileName = null)
        {
            lock (gate)
            {
                var values = Load(fileName);
                if (values.Count > 0)
                    Save(fileName, new Dictionary<string, object>());
            }
        }

        public void AddSettingsChangedListener(object subscriber, EventHandler handler)
        {
            lock (gate) listeners.Add(handler);
        }
    }
}

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue = default, string fileName = null);
        bool AddOrUpdateValue<T>(string key, T value, string fileName = null);
        void Remove(string key, string fileName = null);
        void Clear(string fileName = null);
        /// <summary>The handler hears of every change to any store.</summary>
        void AddSettingsChangedListener(object subscriber, EventHandler handler);
    }
}

// Stand-in for the phone's isolated storage settings: one store kept as readable XML in
// IsolatedStore/ApplicationSettings.xml under the host's output folder; values keep their types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal static string FilePath => Path.Combine(AppContext.BaseDirectory, "IsolatedStore", "ApplicationSettings.xml");

        public static IsolatedStorageSettings ApplicationSettings => applicationSettings ??= Load();

        /// <summary>A missing key throws KeyNotFoundException; setting adds or replaces.</summary>
        public object this[string key]
        {
            get => values[key];
            set => values[key] = value;
        }

        public bool Contains(string key) => values.ContainsKey(key);

        /// <summary>Throws ArgumentException when the key is already there.</summary>
        public void Add(string key, object value) => values.Add(key, value);

        /// <summary>
        /// Only this call writes the file; on the phone the store also saves itself when the app
        /// closes.
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            new XElement("Settings", values.Select(pair => new XElement("Setting",
                new XAttribute("Key", pair.Key), new XAttribute("Type", pair.Value.GetType().Name),
                pair.Value is DateTime time ? time.ToString("o", CultureInfo.InvariantCulture)
                    : Convert.ToString(pair.Value, CultureInfo.InvariantCulture)))).Save(FilePath);
        }

        /// <summary>A new process reads the file again.</summary>
        internal static void Reset() => applicationSettings = null;

        private static IsolatedStorageSettings Load()
        {
            var settings = new IsolatedStorageSettings();
            if (!File.Exists(FilePath)) return settings;
            foreach (XElement setting in XElement.Load(FilePath).Elements("Setting"))
            {
                string text = setting.Value;
                object value;
                switch ((string)setting.Attribute("Type"))
                {
                    case "Boolean": value = bool.Parse(text); break;
                    case "Int32": value = int.Parse(text, CultureInfo.InvariantCulture); break;
                    case "Double": value = double.Parse(text, CultureInfo.InvariantCulture); break;
                    case "DateTime": value = DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind); break;
                    // Any other type comes back as its text and loses its type; the phone's store
                    // restores saved values with their types.
                    default: value = text; break;
                }
                settings.values[(string)setting.Attribute("Key")] = value;
            }
            return settings;
        }
    }
}

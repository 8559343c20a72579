// Stand-in for the framework the program was written against: themes, read from the plain
// data files shipped beside the program (Themes/<id>.theme, key=value lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DVDVideoSoft.AppFx
{
    public class ThemeLoader
    {
        private Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal static string ThemesFolder { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Themes"); } }

        /// <summary>The ids of the themes shipped with the program.</summary>
        internal static List<string> GetAvailableThemes()
        {
            if (!Directory.Exists(ThemesFolder))
                return new List<string>();
            return Directory.GetFiles(ThemesFolder, "*.theme").Select(Path.GetFileNameWithoutExtension).OrderBy(id => id).ToList();
        }

        /// <summary>The id of the loaded theme.</summary>
        public string Name { get; private set; }

        public bool IsBorderless { get { return string.Equals(GetProperty("IsBorderless"), "true", StringComparison.OrdinalIgnoreCase); } }

        public bool Load(string id)
        {
            string file = Path.Combine(ThemesFolder, id + ".theme");
            if (!File.Exists(file))
                return false;
            var loaded = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.StartsWith("#"))
                    loaded[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            properties = loaded;
            Name = id;
            return true;
        }

        /// <summary>The theme's value for the name, null when it has none.</summary>
        public string GetProperty(string name)
        {
            string value;
            return properties.TryGetValue(name, out value) ? value : null;
        }
    }
}

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Oobe.Managers
{
    /// <summary>
    /// Looks a key up in the base resources and then in the assembly's other translation
    /// resources (such as the Wi-Fi ones), so that keys of all of them can be shown.
    /// </summary>
    public class MultiResourceManager : ResourceManager
    {
        private readonly List<ResourceManager> others;

        public MultiResourceManager(string baseName, Assembly assembly)
            : base(baseName, assembly)
        {
            // Manifest names are "<baseName>.resources", e.g.
            // "Oobe.Common.Resources.Wifi.Translations.resources".
            const string suffix = ".resources";
            others = assembly.GetManifestResourceNames()
                .Where(name => name.EndsWith("Translations" + suffix) && name != baseName + suffix)
                .Select(name => new ResourceManager(name.Substring(0, name.Length - suffix.Length), assembly))
                .ToList();
        }

        public override string GetString(string name, CultureInfo culture)
        {
            return base.GetString(name, culture)
                ?? others.Select(manager => manager.GetString(name, culture)).FirstOrDefault(text => text != null);
        }
    }
}

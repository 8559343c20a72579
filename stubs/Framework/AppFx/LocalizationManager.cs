// Stand-in for the framework the program was written against: switches the culture of every
// registered form and keeps the choice in the program's registry key.
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.AppFx
{
    public class LocalizationManager
    {
        public const string CultureValueName = "CurrentCulture";

        private readonly List<ILocalizable> items = new List<ILocalizable>();
        private readonly Regedit registry;
        private string culture;

        public LocalizationManager(Regedit registry)
        {
            this.registry = registry;
        }

        /// <summary>Registers an item; null or one already registered is ignored.</summary>
        public void Add(ILocalizable item)
        {
            if (item != null && !items.Contains(item))
                items.Add(item);
        }

        /// <summary>
        /// Makes the culture current, re-applies each registered form's resources and then lets
        /// every item update its own texts.
        /// </summary>
        public void ApplyCultureForAll(string culture)
        {
            this.culture = culture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            foreach (ILocalizable item in items)
            {
                LocalizableForm form = item as LocalizableForm;
                if (form != null)
                    form.ApplyCultureResources();
                item.SetCulture(culture);
            }
        }

        public string ReadCurrentCulture() { return registry.GetValue(CultureValueName, LocaleUtils.DefaultLocaleName); }

        /// <summary>Stores the culture last applied.</summary>
        public void WriteCurrentCulture()
        {
            if (culture != null)
                registry.SetValue(CultureValueName, culture);
        }
    }
}

// Stand-in for the framework the program was written against: the base of the options dialog.
// The derived form builds the controls; this base fills and reads the language, theme and log level combos.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.DialogForms
{
    public class OptionsFormBase : LocalizableForm
    {
        // Log levels shared with the logger: the combo index is the level.
        private static readonly string[] LogLevelKeys = { "LogOff", "LogError", "LogWarning", "LogInfo", "LogDebug", "LogTrace" };

        protected PropsProvider provider;

        public event VoidStringDelegate CultureChanged;
        public event VoidStringDelegate AppThemeChanged;
        public event EventHandler<EventArgs> CheckUpdatesClicked;

        protected virtual ComboBox GetLanguageCombo() { return null; }
        protected virtual ComboBox GetThemeCombo() { return null; }
        protected virtual ComboBox GetLogLevelCombo() { return null; }
        protected virtual void DoSetControlValues() { }
        public virtual void RememberControlValues() { }

        public DialogResult ShowModal(PropsProvider provider)
        {
            this.provider = provider;
            ComboBox language = GetLanguageCombo(), theme = GetThemeCombo();
            if (language != null)
            {
                language.SelectedIndexChanged -= cmbLanguage_SelectedIndexChanged;
                language.Items.Clear();
                language.Items.Add(new ComboBoxItem<string>("English", "en"));
                language.Items.Add(new ComboBoxItem<string>("Deutsch", "de"));
                language.SelectedIndexChanged += cmbLanguage_SelectedIndexChanged;
            }
            if (theme != null)
            {
                theme.SelectedIndexChanged -= cmbTheme_SelectedIndexChanged;
                theme.Items.Clear();
                foreach (string id in provider.Get<List<string>>(Defs.PN.AvailableThemes.ToString()) ?? new List<string>())
                    theme.Items.Add(id);
                theme.SelectedIndex = theme.Items.IndexOf(provider.GetString(Defs.PN.CurrentTheme.ToString()));
                theme.SelectedIndexChanged += cmbTheme_SelectedIndexChanged;
            }
            FillLogLevels();
            DoSetControlValues();
            DialogResult = DialogResult.None; // Mono keeps the last result of a reused form
            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
                RememberControlValues();
            return result;
        }

        public override void SetCulture(string culture)
        {
            base.SetCulture(culture);
            FillLogLevels();
        }

        protected string GetCultureFromCombo()
        {
            ComboBoxItem<string> item = GetLanguageCombo() == null ? null : GetLanguageCombo().SelectedItem as ComboBoxItem<string>;
            return item == null ? null : item.Value;
        }

        protected string GetThemeFromCombo()
        {
            return GetThemeCombo() == null ? null : GetThemeCombo().SelectedItem as string;
        }

        protected int GetLogLevelFromCombo()
        {
            return GetLogLevelCombo() == null ? 0 : Math.Max(0, GetLogLevelCombo().SelectedIndex);
        }

        protected int GetComboIndexByLogLevel(int level)
        {
            return Math.Max(0, Math.Min(LogLevelKeys.Length - 1, level));
        }

        protected void OnCheckUpdatesClick()
        {
            if (CheckUpdatesClicked != null)
                CheckUpdatesClicked(this, EventArgs.Empty);
        }

        protected void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            string culture = GetCultureFromCombo();
            if (culture != null && CultureChanged != null)
                CultureChanged(culture);
        }

        private void cmbTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            string theme = GetThemeFromCombo();
            if (theme != null && AppThemeChanged != null)
                AppThemeChanged(theme);
        }

        // Re-reads the level names in the current culture and keeps the selection.
        private void FillLogLevels()
        {
            ComboBox combo = GetLogLevelCombo();
            if (combo == null)
                return;
            int index = combo.SelectedIndex;
            combo.Items.Clear();
            foreach (string key in LogLevelKeys)
                combo.Items.Add(Texts.Get(key));
            combo.SelectedIndex = index;
        }
    }
}

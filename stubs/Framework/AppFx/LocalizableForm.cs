// Stand-in for the framework the program was written against: a form whose texts follow the
// chosen culture.
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;

namespace DVDVideoSoft.AppFx
{
    public class LocalizableForm : Form, ILocalizable
    {
        /// <summary>
        /// Called by the LocalizationManager after it has re-applied the form's resources for the
        /// culture; a derived form updates here the texts it sets in code.
        /// </summary>
        public virtual void SetCulture(string culture)
        {
        }

        /// <summary>
        /// Re-applies the form's resources in the current UI culture: every control, menu item and
        /// combo item list by its Name, the form itself by "$this". Layout keys are applied too, so
        /// only texts differ between cultures.
        /// </summary>
        internal void ApplyCultureResources()
        {
            var resources = new ComponentResourceManager(GetType());
            try
            {
                resources.ApplyResources(this, "$this");
            }
            catch (MissingManifestResourceException)
            {
                return;
            }
            ApplyTo(resources, Controls);
        }

        private static void ApplyTo(ComponentResourceManager resources, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (!string.IsNullOrEmpty(control.Name))
                    resources.ApplyResources(control, control.Name);
                ComboBox combo = control as ComboBox;
                if (combo != null && resources.GetString(combo.Name + ".Items") != null)
                {
                    for (int i = 0; i < combo.Items.Count; i++)
                    {
                        string text = resources.GetString(combo.Name + ".Items" + (i == 0 ? "" : i.ToString()));
                        if (text != null)
                            combo.Items[i] = text;
                    }
                }
                if (control.ContextMenuStrip != null)
                    ApplyTo(resources, control.ContextMenuStrip.Items);
                ApplyTo(resources, control.Controls);
            }
        }

        private static void ApplyTo(ComponentResourceManager resources, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (!string.IsNullOrEmpty(item.Name))
                    resources.ApplyResources(item, item.Name);
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                    ApplyTo(resources, dropDown.DropDownItems);
            }
        }
    }
}

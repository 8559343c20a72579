// Stand-in for the framework the program was written against: tooltip text, combo items, proxy
// options, exception text and the base of the main form's layout adjuster.
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace DVDVideoSoft.Utils
{
    public static class ToolTipTextHelper
    {
        /// <summary>Appends a tip: its title, then its two lines. The key only names the tip for the caller.</summary>
        public static void Add(StringBuilder sb, string key, string title, string line1, string line2)
        {
            sb.AppendLine(title).AppendLine(line1).Append(line2);
        }
    }

    public class ComboBoxItem<T>
    {
        private readonly string text;

        public ComboBoxItem(string text, T value)
        {
            this.text = text;
            Value = value;
        }

        public T Value { get; private set; }

        public override string ToString() { return text; }
    }

    public class ProxyOptions
    {
        public string m_strAddress = "";
        public int m_nPort;
        public string m_strUser = "";
        public string m_strPw = "";

        public ProxyOptions() { }

        /// <summary>Reads "host:port" (or just "host").</summary>
        public ProxyOptions(string hostAndPort)
        {
            if (string.IsNullOrEmpty(hostAndPort))
                return;
            int colon = hostAndPort.LastIndexOf(':');
            m_strAddress = colon < 0 ? hostAndPort : hostAndPort.Substring(0, colon);
            if (colon >= 0)
                int.TryParse(hostAndPort.Substring(colon + 1), out m_nPort);
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>Type, message and stack of the exception and of its inner ones.</summary>
        public static string GetFullInfo(this Exception e) { return e.ToString(); }
    }

    /// <summary>
    /// Keeps controls where the layout wants them: Init records the starting X position and width
    /// of controls (the derived class fills the records by control Name), Adjust puts them back,
    /// moved inwards by the missing border in a borderless theme.
    /// </summary>
    public class LayoutAdjusterBase
    {
        private const int BorderWidth = 2;

        protected Form form;
        protected IDictionary<string, int> initialPositions;
        protected IDictionary<string, int> initialDimensionsWidth;
        private bool borderless;

        public bool Initialized { get; private set; }

        public virtual void Init(Form form)
        {
            this.form = form;
            initialPositions = new Dictionary<string, int>();
            initialDimensionsWidth = new Dictionary<string, int>();
            Initialized = true;
        }

        public virtual void Adjust() { Adjust(borderless, false); }

        public virtual void Adjust(bool borderless, bool themeChanged)
        {
            this.borderless = borderless;
            if (!Initialized)
                return;
            int inset = borderless ? BorderWidth : 0;
            foreach (KeyValuePair<string, int> position in initialPositions)
            {
                foreach (Control control in form.Controls.Find(position.Key, true))
                {
                    control.Left = position.Value + inset;
                    int width;
                    if (initialDimensionsWidth.TryGetValue(position.Key, out width))
                        control.Width = width - 2 * inset;
                }
            }
        }

        /// <summary>Ends the adjusting: the records are dropped until the next Init.</summary>
        public virtual void Finish()
        {
            Initialized = false;
            initialPositions?.Clear();
            initialDimensionsWidth?.Clear();
        }
    }
}

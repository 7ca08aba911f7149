using System.Windows.Forms;

namespace Gipmis.Client.Controls
{
    /// <summary>The dialogs' push button; it may be given a transparent back colour.</summary>
    public class ButtonXP : Button
    {
        public enum Schemes
        {
            System
        }

        public ButtonXP()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public bool DefaultScheme { get; set; }

        public string Hint { get; set; }

        public Schemes Scheme { get; set; }
    }
}

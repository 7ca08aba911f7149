using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>A panel that scrolls when its children reach past its edges.</summary>
    public class ScrollPanel : Panel
    {
        public ScrollPanel()
        {
            AutoScroll = true;
        }
    }
}

using System.Drawing;

namespace HouseClient
{
    /// <summary>A site's request for a captcha code: who asks, the image and the prompt.</summary>
    public class InputImageCodeArgs
    {
        public HousePostBase Sender;
        public Image Image;
        public string Prompt;

        public InputImageCodeArgs(HousePostBase sender, Image image, string prompt)
        {
            Sender = sender;
            Image = image;
            Prompt = prompt;
        }
    }
}

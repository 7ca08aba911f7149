using System;
using System.Drawing;
using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>A picture button that can stay pressed: a click toggles Checked when EnableChecked is set.</summary>
    public class ImageButton : Button
    {
        private bool _checked;
        private bool _isGray;
        private Image _image;

        public ImageButton()
        {
            TextImageRelation = TextImageRelation.ImageAboveText;
        }

        public bool EnableChecked { get; set; }

        /// <summary>Draw the picture grey while the button is not checked.</summary>
        public bool IsGray
        {
            get { return _isGray; }
            set { _isGray = value; ShowImage(); }
        }

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; ShowImage(); }
        }

        public new Image Image
        {
            get { return _image; }
            set { _image = value; ShowImage(); }
        }

        private void ShowImage()
        {
            base.Image = _image != null && _isGray && !_checked ? ToolStripRenderer.CreateDisabledImage(_image) : _image;
        }

        protected override void OnClick(EventArgs e)
        {
            if (EnableChecked)
            {
                Checked = !Checked;
            }
            base.OnClick(e);
        }
    }
}

/*
 * Builds a tile 120 pixels wide that stacks a zoomed picture, an optional title box and a delete
 * link, and sets its height to fit what was stacked. Title edits go straight back into the
 * HouseImage, so the caller reads titles from its images, not from the control. The picture is
 * supplied later through PicPath, and the control disposes each image it shows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HouseClient.UI.Controls
{
    /// <summary>
    /// One picture of a listing in its panel: the picture, its title (when shown, and always for a floor plan, whose title
    /// is also its HouseTypeName) and a delete link that raises DeleteEvent. It adds itself to the panel it is given.
    /// </summary>
    public class ImageControl : Control
    {
        private readonly PictureBox _picture;
        private readonly TextBox _title;
        private readonly LinkLabel _delete;
        private readonly HouseImage _image;

        public EventHandler DeleteEvent;

        public ImageControl(bool isShowTitle, ScrollPanel owner, HouseImage img, HouseData data, Form parent)
        {
            _image = img;
            Width = 120;
            _picture = new PictureBox();
            _picture.SetBounds(0, 0, 120, 90);
            _picture.SizeMode = PictureBoxSizeMode.Zoom;
            _picture.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(_picture);
            int top = _picture.Bottom + 2;
            bool houseType = img.ImageType == HouseImageEnum.HouseType;
            if (isShowTitle || houseType)
            {
                _title = new TextBox();
                _title.SetBounds(0, top, 120, 21);
                _title.Text = img.Title;
                _title.TextChanged += delegate
                {
                    _image.Title = _title.Text;
                    if (houseType)
                    {
                        _image.HouseTypeName = _title.Text;
                    }
                };
                Controls.Add(_title);
                top = _title.Bottom + 2;
            }
            _delete = new LinkLabel();
            _delete.Text = "删除";
            _delete.SetBounds(0, top, 120, 16);
            // The handler only raises DeleteEvent; removing the tile from its panel is left to the
            // subscriber.
            _delete.LinkClicked += delegate
            {
                if (DeleteEvent != null)
                {
                    DeleteEvent(this, EventArgs.Empty);
                }
            };
            Controls.Add(_delete);
            // With a title the picture ends at 90, the title spans 92 to 113 and the link 115 to
            // 131, giving height 131; without a title the link spans 92 to 108.
            Height = CurHeight;
            owner.Controls.Add(this);
        }

        public int CurHeight
        {
            get { return _delete.Bottom; }
        }

        public string PicPath
        {
            set
            {
                // The old image is disposed only after the new one is displayed, so the picture
                // box never draws a disposed image.
                Image old = _picture.Image;
                _picture.Image = ImageDeal.GetImageFromFile(value);
                if (old != null)
                {
                    old.Dispose();
                }
            }
        }

        public override string Text
        {
            // A tile without a title box keeps its text only on the base control, so setting it
            // changes nothing visible.
            get { return _title != null ? _title.Text : base.Text; }
            set
            {
                if (_title != null)
                {
                    _title.Text = value;
                }
                base.Text = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _picture.Image != null)
            {
                _picture.Image.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

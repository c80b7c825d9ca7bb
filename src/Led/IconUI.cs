/*
 * Shows an image above a caption that wraps inside the control's width, and keeps the control
 * exactly as tall as the two together. Changes to the image size, width, caption or layout all end
 * in the height being recomputed as picture height plus label height, while the label's width is
 * pinned to one pixel less than the control's. The picture is re-centred horizontally after size
 * changes, and mouse presses on either child are raised as the control's own MouseDown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Galrovel.Common.Led
{
    public partial class IconUI : UserControl
    {
        public IconUI()
        {
            InitializeComponent();
            UpdateHeight();
            // Integer division centres the picture: with the designer width 79 and picture width
            // 58, Left = (79 - 58) / 2 = 10.
            pictureBox1.Left = (Width - pictureBox1.Width) / 2;
        }
        /// <summary>
        /// Chains to the parameterless constructor so the designer children exist first; IconSize
        /// is applied after the caption, so the label position and height use the new picture size.
        /// </summary>
        public IconUI(string text, Image Icon, Size size)
            : this()
        {
            label1.Text = text;
            pictureBox1.Image = Icon;
            IconSize = size;
            pictureBox1.Left = (Width - pictureBox1.Width) / 2;
            UpdateHeight();
        }

        [Localizable(true)]
        public Size IconSize
        {
            get
            {
                return pictureBox1.Size;
            }

            set
            {
                pictureBox1.Size = value;
                // The label starts two pixels above the picture's bottom edge, so they overlap
                // slightly, yet the height below still adds both full heights.
                label1.Top = pictureBox1.Bottom - 2;
                UpdateHeight();
                pictureBox1.Left = (Width - pictureBox1.Width) / 2;
                // Raised only after the label, height and centring have been updated, so handlers
                // see the final layout.
                OnIconSizeChanged();
            }
        }

        [Localizable(true)]
        public Image Icon
        {
            get
            {
                return pictureBox1.Image;
            }
            set
            {
                pictureBox1.Image = value;
            }
        }

        [Localizable(true)]
        public string Title
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
                // The new caption may wrap to a different number of lines; PerformLayout also
                // fires the Layout event, whose handler recomputes the height too.
                PerformLayout();
                UpdateHeight();
            }
        }

        [Localizable(true)]
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                // Only the width is applied; the requested height is dropped because the height
                // always follows from the children.
                Width = value.Width;
            }
        }

        [Localizable(true)]
        public new int Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                // UserControl.Width value property will be changed to control's width
                base.Width = value;
                // A height of 0 leaves the auto-sized label's height unconstrained, so it wraps at
                // one pixel less than the control and grows downwards; width 79 gives a 78-pixel
                // label.
                Size minmaxsize = new Size(value - 1, 0);
                label1.MinimumSize = minmaxsize;
                label1.MaximumSize = minmaxsize;
                pictureBox1.Left = (value - pictureBox1.Width) / 2;
                base.Height = pictureBox1.Height + label1.Height;
            }
        }

        [Localizable(true)]
        public new int Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                // The assigned value is not used; the height is always recomputed from the picture
                // and label.
                UpdateHeight();
            }
        }
        #region "Private functions"

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Both the picture and the label are wired to this handler, so a press on either
            // reaches subscribers of the control's MouseDown.
            base.OnMouseDown(e);
        }
        private void label1_Resize(object sender, System.EventArgs e)
        {
            // UserControl.Height value property will be changed to control's height
            base.Height = pictureBox1.Height + label1.Height;
        }

        #endregion

        #region "New events"

        private System.EventHandler iconSizeChanged;

        /// <summary>
        /// Raised when the PictureBox's size is changed through IconSize.
        /// </summary>

        public event System.EventHandler IconSizeChanged
        {
            // Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls
            // cannot lose each other's handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                iconSizeChanged = (System.EventHandler)System.Delegate.Combine(iconSizeChanged, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                iconSizeChanged = (System.EventHandler)System.Delegate.Remove(iconSizeChanged, value);
            }
        }

        protected void OnIconSizeChanged()
        {
            if (iconSizeChanged != null)
            {
                iconSizeChanged(this, System.EventArgs.Empty);
            }
        }

        #endregion

        #region "Helper functions"

        private void UpdateHeight()
        {
            // UserControl.Height value property will be changed to control's height
            base.Height = pictureBox1.Height + label1.Height;
            // Uses the control's current width, so callers must set the width before relying on
            // this to size the label.
            Size minmaxsize = new Size(Width - 1, 0);
            label1.MinimumSize = minmaxsize;
            label1.MaximumSize = minmaxsize;
        }

        #endregion

        private void IconUI_Layout(object sender, LayoutEventArgs e)
        {
            UpdateHeight();
        }
    }
}

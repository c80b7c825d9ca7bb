/*
 * Makes a Panel paint itself as a shape with rounded corners and inward-bowed edges, and clips the
 * control to that shape. CalculatePaths builds a closed outline from the ShapePadding corner arcs
 * and the pincushion curves, plus a slightly larger copy. RefreshRegion installs that larger copy
 * as the control's Region, and it runs whenever the size, padding or pincushion changes.
 * OnPaintBackground fills the outline with BackColor and strokes the border. When
 * VerboseAntiAliase is on, a snapshot of the parent is painted first so the smoothed edge blends
 * with what lies behind.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Galrovel.Common.Controls
{
    public class ShapedContainer : Panel
    {
        private Color borderColor = Color.Black;

        /// <summary>
        /// Buffer sized to the primary screen that receives the parent's rendering; it exists only
        /// while VerboseAntiAliase is true.
        /// </summary>
        private Bitmap bmp;

        /// <summary>
        /// Set only around Parent.DrawToBitmap, so a paint of this control that re-enters during
        /// the snapshot returns early instead of taking another snapshot.
        /// </summary>
        private bool isDrawingOnBitmap;

        /// <summary>
        /// Cached texture over the parent snapshot, built on the first paint that needs it;
        /// RefreshRegion disposes and clears it so the next paint takes a fresh snapshot.
        /// </summary>
        private Brush brush;

        /// <summary>
        /// Shape outline in control coordinates, already offset by Margin; null until
        /// CalculatePaths first runs.
        /// </summary>
        private GraphicsPath path;

        private GraphicsPath enlargedPath;

        private bool verboseAntiAliase;

        /// <summary>
        /// Shift applied to the outline only while stroking borders wider than one pixel; the
        /// horizontal sign follows RightToLeft.
        /// </summary>
        private Matrix borderTransform = new Matrix();

        /// <summary>
        /// Fill colour for the shape, kept apart from base.BackColor, which stays Transparent.
        /// </summary>
        private Color backColor;

        /// <summary>
        /// Per-side corner radii: Left and Top give the horizontal and vertical radii of the
        /// top-left corner, and so on for the other corners.
        /// </summary>
        private Padding shapePadding = new Padding(0);

        /// <summary>
        /// Distance the midpoints of the top and bottom edges move toward the centre.
        /// </summary>
        private float verticalPincushion;

        /// <summary>
        /// Distance the midpoints of the left and right edges move toward the centre.
        /// </summary>
        private float horizontalPincushion;

        private int borderWidth;

        private IContainer components;

        public ShapedContainer()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
            base.BackColor = Color.Transparent;
            this.Resize += new EventHandler(this.ShapedContainer_Resize);
            this.BackColorChanged += new EventHandler(this.ShapedContainer_BackColorChanged);
            // The matrix must be set here because OnRightToLeftChanged does not run during
            // construction.
            this.UpdateBorderTransformMatrix();
        }

        [DefaultValue(typeof(Color), "Black")]
        public Color BorderColor
        {
            get
            {
                return this.borderColor;
            }
            set
            {
                this.borderColor = value;
                // A colour change leaves the geometry alone, so a repaint is enough.
                this.Invalidate();
            }
        }

        [DefaultValue(0)]
        public int BorderWidth
        {
            get
            {
                return this.borderWidth;
            }
            set
            {
                this.borderWidth = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hides Control.BackColor, so only calls through this type reach it. The setter raises
        /// BackColorChanged itself because the base value never changes, and the handler then
        /// repaints.
        /// </summary>
        public new Color BackColor
        {
            get
            {
                return this.backColor;
            }
            set
            {
                this.backColor = value;
                base.OnBackColorChanged(EventArgs.Empty);
            }
        }

        [DefaultValue(false)]
        public bool VerboseAntiAliase
        {
            get
            {
                return this.verboseAntiAliase;
            }
            set
            {
                this.verboseAntiAliase = value;
                // The bitmap covers the whole primary screen so any parent client area can be
                // drawn into it.
                if (value && this.bmp == null)
                {
                    this.bmp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                }
                if (!value && this.bmp != null)
                {
                    this.bmp.Dispose();
                    this.bmp = null;
                }
            }
        }

        [DefaultValue(0)]
        public float HorizontalPincushion
        {
            get
            {
                return this.horizontalPincushion;
            }
            set
            {
                // An unchanged value skips the costly path rebuild and region swap.
                if (this.horizontalPincushion == value)
                {
                    return;
                }
                this.horizontalPincushion = value;
                this.RefreshRegion();
                this.Invalidate();
            }
        }

        [DefaultValue(0)]
        public float VerticalPincushion
        {
            get
            {
                return this.verticalPincushion;
            }
            set
            {
                if (this.verticalPincushion == value)
                {
                    return;
                }
                this.verticalPincushion = value;
                this.RefreshRegion();
                this.Invalidate();
            }
        }

        [DefaultValue(typeof(Padding), "0;0;0;0")]
        public Padding ShapePadding
        {
            get
            {
                return this.shapePadding;
            }
            set
            {
                if (this.shapePadding.Equals(value))
                {
                    return;
                }
                this.shapePadding = value;
                this.ShapePaddingChanged();
            }
        }

        /// <summary>
        /// Returns the unenlarged outline, building it on demand; each call creates a new Region
        /// that the caller must dispose.
        /// </summary>
        public Region ShapeRegion
        {
            get
            {
                if (this.path == null)
                {
                    this.CalculatePaths();
                }
                return new Region(this.path);
            }
        }

        private void ShapePaddingChanged()
        {
            this.RefreshRegion();
            this.Invalidate();
        }

        private void UpdateBorderTransformMatrix()
        {
            // Reset is needed because Translate accumulates onto the existing matrix.
            this.borderTransform.Reset();
            if (base.RightToLeft == RightToLeft.Yes)
            {
                this.borderTransform.Translate(-0.5f, -0.2f);
                return;
            }
            this.borderTransform.Translate(0.5f, -0.2f);
        }

        private void CalculatePaths()
        {
            // Switches the control to fully custom, double-buffered painting each time the paths
            // are rebuilt.
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.path?.Dispose();
            this.enlargedPath?.Dispose();
            this.path = new GraphicsPath();
            int left = this.shapePadding.Left;
            int right = this.shapePadding.Right;
            int bottom = this.shapePadding.Bottom;
            int top = this.shapePadding.Top;
            // The shape spans the control minus its Margin; for example, Width 356 with a margin
            // of 3 on each side gives width 350.
            float height = base.Height - base.Margin.Vertical;
            float width = base.Width - base.Margin.Horizontal;
            // Each corner arc lies in a box twice the padding; for example, Left 10 and Top 6 give
            // a 20x12 box at the origin, and the 180° start with a 90° sweep traces its upper-left
            // quarter.
            RectangleF topLeftArc = new RectangleF(0f, 0f, 2 * left, 2 * top);
            RectangleF topRightArc = new RectangleF(width - 2 * right, 0f, 2 * right, 2 * top);
            RectangleF bottomLeftArc = new RectangleF(0f, height - 2 * bottom, 2 * left, 2 * bottom);
            RectangleF bottomRightArc = new RectangleF(width - 2 * right, height - 2 * bottom, 2 * right, 2 * bottom);
            // Each edge is a curve through three points whose middle point is pulled inward by the
            // pincushion; with width 200 and verticalPincushion 5, the top edge passes through
            // (100,5) and the bottom through (100,height-5).
            PointF[] topCurve = new PointF[] { new PointF(left, 0f), new PointF(width / 2f, this.verticalPincushion), new PointF(width - right, 0f) };
            PointF[] rightCurve = new PointF[] { new PointF(width, top), new PointF(width - this.horizontalPincushion, height / 2f), new PointF(width, height - bottom) };
            PointF[] bottomCurve = new PointF[] { new PointF(width - right, height), new PointF(width / 2f, height - this.verticalPincushion), new PointF(left, height) };
            PointF[] leftCurve = new PointF[] { new PointF(0f, height - bottom), new PointF(this.horizontalPincushion, height / 2f), new PointF(0f, top) };
            // Zero padding on a side leaves that corner without an arc, so the adjoining curves
            // meet at a sharp corner.
            if (topLeftArc.Width != 0f && topLeftArc.Height != 0f)
            {
                this.path.AddArc(topLeftArc, 180f, 90f);
            }
            this.path.AddCurve(topCurve);
            if (topRightArc.Width != 0f && topRightArc.Height != 0f)
            {
                this.path.AddArc(topRightArc, -90f, 90f);
            }
            this.path.AddCurve(rightCurve);
            if (bottomRightArc.Width != 0f && bottomRightArc.Height != 0f)
            {
                this.path.AddArc(bottomRightArc, 0f, 90f);
            }
            this.path.AddCurve(bottomCurve);
            if (bottomLeftArc.Width != 0f && bottomLeftArc.Height != 0f)
            {
                this.path.AddArc(bottomLeftArc, 90f, 90f);
            }
            this.path.AddCurve(leftCurve);
            this.path.CloseFigure();
            Matrix matrix = new Matrix();
            // Moves the outline inside the left and top margins.
            matrix.Translate(base.Margin.Left, base.Margin.Top);
            this.path.Transform(matrix);
            this.enlargedPath = (GraphicsPath)this.path.Clone();
            matrix.Reset();
            // Scales enlargedPath about (width/2, height/2) so it grows by 2 in each direction.
            // Example: width 100 gives factor 1.02, one extra pixel per side. The Region uses
            // enlargedPath so the smoothed edge of path is not clipped.
            matrix.Translate(-width / 2f, -height / 2f);
            matrix.Scale((width + 2f) / width, (height + 2f) / height, MatrixOrder.Append);
            matrix.Translate(width / 2f, height / 2f, MatrixOrder.Append);
            this.enlargedPath.Transform(matrix);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            // Releases every GDI object this control created; both paths and the brush may still
            // be null here.
            if (disposing)
            {
                this.bmp?.Dispose();
                this.brush?.Dispose();
                this.path?.Dispose();
                this.enlargedPath?.Dispose();
                this.borderTransform.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.Name = "ShapedContainer";
            base.Size = new System.Drawing.Size(356, 158);
            base.ResumeLayout(false);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The constructor builds no Region, so the first paint installs one if no resize has
            // yet.
            if (this.path == null)
            {
                this.CalculatePaths();
                base.Region = new Region(this.enlargedPath);
            }
            if (this.isDrawingOnBitmap)
            {
                return;
            }
            if (this.DesignMode && this.enlargedPath == null)
            {
                this.CalculatePaths();
            }
            // Design mode and parentless controls fall back to the normal background paint.
            if (!this.DesignMode && this.Parent != null && this.verboseAntiAliase)
            {
                if (this.brush == null)
                {
                    // Half the difference between the parent's outer and client widths is taken as
                    // the thickness of one side frame.
                    int borderSize = (this.Parent.Width - this.Parent.ClientRectangle.Width) / 2;
                    this.isDrawingOnBitmap = true;
                    this.Parent.DrawToBitmap(this.bmp, this.Parent.ClientRectangle);
                    this.isDrawingOnBitmap = false;
                    TextureBrush textureBrush = new TextureBrush(this.bmp);
                    // Aligns the snapshot with this control. For example, a parent 816 wide with a
                    // client 800 wide gives borderSize 8; with height 639 and client height 600,
                    // the vertical shift is Top plus 639-600-8 = 31.
                    textureBrush.TranslateTransform(-this.Left - borderSize, -this.Top - (this.Parent.Height - this.Parent.ClientRectangle.Height - borderSize));
                    this.brush = textureBrush;
                }
                e.Graphics.FillRectangle(this.brush, this.ClientRectangle);
            }
            else
            {
                base.OnPaintBackground(e);
            }
            // Smoothing applies to both the fill and the border stroke.
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            using (SolidBrush fill = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillPath(fill, this.path);
            }
            if (this.borderWidth != 0)
            {
                Pen pen = new Pen(this.borderColor);
                // A centred pen puts half the stroke outside the outline, inside the extra pixel
                // of the enlarged Region.
                pen.Alignment = PenAlignment.Center;
                pen.Width = this.borderWidth;
                if (this.borderWidth > 1)
                {
                    // Wider borders are drawn with the path nudged by borderTransform. Inverting
                    // it and transforming again moves the path back. The second Invert restores it
                    // for the next paint.
                    this.path.Transform(this.borderTransform);
                    e.Graphics.DrawPath(pen, this.path);
                    this.borderTransform.Invert();
                    this.path.Transform(this.borderTransform);
                    this.borderTransform.Invert();
                    pen.Dispose();
                    return;
                }
                e.Graphics.DrawPath(pen, this.path);
                pen.Dispose();
            }
        }

        protected override void OnRightToLeftChanged(EventArgs e)
        {
            // Recomputes the border shift so its horizontal direction matches the new RightToLeft
            // value.
            this.UpdateBorderTransformMatrix();
            base.OnRightToLeftChanged(e);
        }

        private void RefreshRegion()
        {
            // The cached snapshot no longer matches the new shape or position, so it is dropped
            // first.
            this.brush?.Dispose();
            this.brush = null;
            this.CalculatePaths();
            // The old Region is disposed only after the new one is assigned, so the control never
            // holds a disposed Region.
            Region region = base.Region;
            base.Region = new Region(this.enlargedPath);
            region?.Dispose();
        }

        private void ShapedContainer_BackColorChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void ShapedContainer_Resize(object sender, EventArgs e)
        {
            // Every resize rebuilds the outline and clip region from the new Width and Height.
            this.RefreshRegion();
        }
    }
}

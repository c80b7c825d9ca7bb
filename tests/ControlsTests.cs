/*
 * Checks ShapedContainer's shape and painting and IconUI's layout and event forwarding. The
 * controls are drawn into bitmaps whose pixels are compared, and shape and control regions are
 * probed at chosen points. Draw renders a control at its own size, so bitmap coordinates equal
 * control coordinates.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galrovel.Common.Controls;
using Galrovel.Common.Led;
using Xunit;

namespace Galrovel.Common.Tests
{
    public class ControlsTests
    {
        private static Bitmap Draw(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        [Fact]
        public void ShapeFollowsPaddingPincushionAndSize()
        {
            using (var container = new ShapedContainer { Size = new Size(200, 100), ShapePadding = new Padding(20) })
            {
                // At 200x100 with padding 20, the corner point (2,2) is outside the shape, and the
                // centre (100,50) is inside. (100,4), in the top band at mid-width, is still
                // inside.
                Assert.False(container.ShapeRegion.IsVisible(2, 2));
                Assert.True(container.ShapeRegion.IsVisible(100, 50));
                Assert.True(container.ShapeRegion.IsVisible(100, 4));

                container.VerticalPincushion = 10;
                // A vertical pincushion of 10 takes (100,4) out of the shape, and out of the
                // control's Region too, so Region follows ShapeRegion.
                Assert.False(container.ShapeRegion.IsVisible(100, 4));
                Assert.False(container.Region.IsVisible(100, 4));

                container.Width = 300;
                // Widening rebuilds the shape: (250,50) lies beyond the old width of 200 and is
                // now inside.
                Assert.True(container.ShapeRegion.IsVisible(250, 50));
                Assert.True(container.Region.IsVisible(250, 50));
            }
        }

        [Fact]
        public void PaintsFillAndBorderInsideTheShape()
        {
            using (var parent = new Panel { Size = new Size(300, 200), BackColor = Color.Blue })
            {
                var container = new ShapedContainer
                {
                    Bounds = new Rectangle(10, 10, 200, 100),
                    ShapePadding = new Padding(20),
                    BackColor = Color.Yellow,
                    BorderColor = Color.Red,
                    BorderWidth = 3
                };
                parent.Controls.Add(container);

                using (var bitmap = Draw(container))
                {
                    Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(100, 50).ToArgb());
                    // With a border width of 3, (100,3) at the top middle is border. The corner
                    // (1,1) shows the parent's blue through the cut-away area.
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 3).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
                }
                // Read through Control, the back colour stays Transparent, while the container's
                // own BackColor supplies the yellow fill.
                Assert.Equal(Color.Transparent, ((Control)container).BackColor);
            }
        }

        [Fact]
        public void VerboseAntiAliasePaintsTheParentsPictureBehindTheShape()
        {
            using (var form = new Form { ClientSize = new Size(300, 200), BackColor = Color.Blue })
            {
                var container = new ShapedContainer
                {
                    Bounds = new Rectangle(10, 10, 200, 100),
                    ShapePadding = new Padding(20),
                    BackColor = Color.Yellow,
                    VerboseAntiAliase = true
                };
                form.Controls.Add(container);

                // The container is drawn twice, so a repeated paint must still show the parent's
                // blue outside the shape and yellow inside.
                for (int i = 0; i < 2; i++)
                    using (var bitmap = Draw(container))
                    {
                        Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(100, 50).ToArgb());
                        Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
                    }

                // With the option off, the fill is still painted.
                container.VerboseAntiAliase = false;
                using (var bitmap = Draw(container))
                    Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(100, 50).ToArgb());
            }
        }

        [Fact]
        public void TileCentresItsPictureAboveAWrappingCaption()
        {
            using (var tile = new IconUI("A caption long enough to wrap onto more than one line", new Bitmap(16, 16), new Size(40, 40)))
            {
                PictureBox picture = tile.Controls.OfType<PictureBox>().Single();
                Label caption = tile.Controls.OfType<Label>().Single();
                // The picture is centred horizontally: Left is (Width − icon width) / 2.
                Assert.Equal((tile.Width - 40) / 2, picture.Left);
                // Tile height is the icon height plus the caption height, with the caption wrapped
                // to the tile width.
                Assert.Equal(40 + caption.Height, tile.Height);

                int raised = 0;
                tile.IconSizeChanged += (sender, e) => raised++;
                // Setting IconSize raises IconSizeChanged once and recentres the picture for the
                // new width of 20.
                tile.IconSize = new Size(20, 20);
                Assert.Equal(1, raised);
                Assert.Equal((tile.Width - 20) / 2, picture.Left);

                int captionHeight = caption.Height;
                // Narrowing to 50 wraps the caption onto more lines, and the tile's height grows
                // with it.
                tile.Width = 50;
                Assert.True(caption.Height > captionHeight);
                Assert.Equal(20 + caption.Height, tile.Height);
                // Height is derived, so setting 5 is replaced by icon plus caption height.
                tile.Height = 5;
                Assert.Equal(20 + caption.Height, tile.Height);

                int pressed = 0;
                tile.MouseDown += (sender, e) => pressed++;
                // OnMouseDown is protected, so it is invoked by reflection on the child picture
                // and caption. Each press surfaces as the tile's own MouseDown, giving a count of
                // 2.
                MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                var press = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);
                onMouseDown.Invoke(picture, new object[] { press });
                onMouseDown.Invoke(caption, new object[] { press });
                Assert.Equal(2, pressed);
            }
        }
    }
}

using System.Drawing;

namespace Galrovel.Common.Properties
{
    /// <summary>
    /// The lamp pictures, read from the PNGs embedded beside this file. The PNGs are plain
    /// placeholder squares of one colour each.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap LEDGray
        {
            get { return GetBitmap("LEDGray"); }
        }

        internal static Bitmap LEDGreen
        {
            get { return GetBitmap("LEDGreen"); }
        }

        internal static Bitmap LEDRed
        {
            get { return GetBitmap("LEDRed"); }
        }

        private static Bitmap GetBitmap(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Galrovel.Common.Properties." + name + ".png"))
            {
                // Bitmap keeps reading its stream, so the picture is copied before the stream closes.
                using (var image = new Bitmap(stream))
                {
                    return new Bitmap(image);
                }
            }
        }
    }
}

/*
 * Checks the picture that Led shows for each status, and its blink cycle. Both are read as the
 * colour of pixel (1,1) of the Icon bitmap, compared with the grey, green and red expected below.
 * Blinking advances only while messages are pumped, so WaitFor polls with DoEvents, and the
 * assembly attribute keeps the tests on one thread.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Galrovel.Common.Led;
using Xunit;

// Windows Forms under Mono wants its controls on one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galrovel.Common.Tests
{
    public class LedTests
    {
        private static readonly int Gray = Color.FromArgb(128, 128, 128).ToArgb();
        private static readonly int Green = Color.FromArgb(0, 192, 0).ToArgb();
        private static readonly int Red = Color.FromArgb(224, 0, 0).ToArgb();

        /// <summary>
        /// Led.Led is written in full because the class sits in a namespace of the same name.
        /// </summary>
        private static int Shown(Led.Led led)
        {
            return ((Bitmap)led.Icon).GetPixel(1, 1).ToArgb();
        }

        // Pumps messages until the lamp shows the colour, or gives up after half a second.
        private static bool WaitFor(Led.Led led, int colour)
        {
            var watch = Stopwatch.StartNew();
            // The loop stops at the first match or after 500 ms. The result is a fresh check, so a
            // timeout returns false.
            while (Shown(led) != colour && watch.ElapsedMilliseconds < 500)
                Application.DoEvents();
            return Shown(led) == colour;
        }

        [Fact]
        public void StatusShowsItsPicture()
        {
            using (var led = new Led.Led())
            {
                Assert.Equal(Gray, Shown(led));
                led.Status = LedStatus.Green;
                Assert.Equal(Green, Shown(led));
                led.Status = LedStatus.Red;
                Assert.Equal(Red, Shown(led));
                led.Status = LedStatus.Off;
                Assert.Equal(Gray, Shown(led));
            }
        }

        [Fact]
        public void BlinkAlternatesGreyAndStatusWhileOffStaysGrey()
        {
            // A BlinkDuration of 20 lets several grey and red phases fit inside one 500 ms wait.
            using (var led = new Led.Led { BlinkDuration = 20, Status = LedStatus.Red })
            using (var off = new Led.Led { BlinkDuration = 20, Blink = true })
            {
                var offPicture = off.Icon;
                led.Blink = true;
                // Waiting for grey, then red, then grey again shows the lamp alternating rather
                // than showing a single change.
                Assert.True(WaitFor(led, Gray));
                Assert.True(WaitFor(led, Red));
                Assert.True(WaitFor(led, Gray));

                // Stopped in the grey phase, the lamp shows its status again.
                led.Blink = false;
                Assert.Equal(Red, Shown(led));
                // Once stopped, the lamp shows no grey for the whole 500 ms, so WaitFor returns
                // false.
                Assert.False(WaitFor(led, Gray));
                // The off lamp's picture is never replaced.
                Assert.Same(offPicture, off.Icon);
            }
        }
    }
}

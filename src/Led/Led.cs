/*
 * Shows a status lamp: Status picks a gray, green or red picture from the resources, and while
 * Blink is on the timer swaps between that picture and gray every BlinkDuration milliseconds.
 * blinkIsOff records which half of the cycle is showing, so turning blinking off can bring back
 * the status picture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galrovel.Common.Properties;

namespace Galrovel.Common.Led
{
    public partial class Led : IconUI
    {
        private LedStatus status;
        private bool blink;

        public bool Blink
        {
            get { return blink; }
            set
            {
                blink = value;
                // The timer runs only while blinking; the designer leaves it disabled.
                timer1.Enabled = value;
                // Stopped in the grey phase, the lamp shows its status picture again.
                if (!value && this.blinkIsOff)
                {
                    this.blinkIsOff = false;
                    this.Status = this.status;
                }
            }
        }

        [DefaultValue(500)]
        public int BlinkDuration
        {
            get { return timer1.Interval; }
            set
            {
                timer1.Interval = value;
            }
        }

        private bool blinkIsOff = false;

        /// <summary>
        /// For Green, the first tick shows gray and sets blinkIsOff; the next restores green and
        /// clears it, and so on.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // An Off lamp is already gray; returning before the toggle leaves the phase unchanged.
            if (this.status == LedStatus.Off)
            {
                return;
            }
            if (this.blinkIsOff)
            {
                this.Status = this.status;
            }
            else
            {
                this.Icon = Resources.LEDGray;
            }
            this.blinkIsOff = !this.blinkIsOff;
        }

        public LedStatus Status
        {
            get { return status; }
            set
            {
                status = value;
                // Status values without a case keep whatever picture is showing.
                switch (status)
                {
                    case LedStatus.Off:
                        Icon = Resources.LEDGray;
                        break;
                    case LedStatus.Green:
                        Icon = Resources.LEDGreen;
                        break;
                    case LedStatus.Red:
                        Icon = Resources.LEDRed;
                        break;
                }
            }
        }

        public Led()
        {
            this.InitializeComponent();
            // The base constructor has already run, so the lamp starts gray whatever the status
            // field holds.
            Icon = Resources.LEDGray;
        }
    }
}

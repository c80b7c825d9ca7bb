/*
 * Builds a small Windows Forms window that holds a shaped panel with an icon tile and a blinking
 * lamp, and ties the lamp to a Switch entity. A mouse press on the lamp flips the entity's On
 * value. The entity's PropertyChanged handler then sets the lamp's status and title from On, so
 * the lamp follows the switch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galrovel.Common;
using Galrovel.Common.Controls;
using Galrovel.Common.Led;

namespace Example
{
    /// <summary>
    /// A switch whose changes a lamp shows.
    /// </summary>
    [Serializable]
    public class Switch : BaseEntity<Switch>
    {
        private bool on;

        /// <summary>
        /// The accessors only store the field. Main's handler relies on the instance from Create
        /// reporting writes to this property, as the Person tests show for auto-properties.
        /// </summary>
        public bool On
        {
            get { return on; }
            set { on = value; }
        }
    }

    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();

            var panel = new ShapedContainer
            {
                Bounds = new Rectangle(10, 10, 260, 130),
                ShapePadding = new Padding(20),
                BackColor = Color.LightSteelBlue,
                BorderColor = Color.SteelBlue,
                BorderWidth = 2
            };
            var tile = new IconUI("A tile", SystemIcons.Information.ToBitmap(), new Size(32, 32)) { Location = new Point(30, 20) };
            // The lamp starts Off with blinking on, and an Off lamp stays grey while blinking.
            // After the first press the status is only ever Green or Red.
            var led = new Led { Location = new Point(150, 20), Title = "Off", Blink = true };
            panel.Controls.Add(tile);
            panel.Controls.Add(led);

            // Create is used rather than new, so PropertyChanged is raised for writes.
            Switch entity = Switch.Create();
            entity.PropertyChanged += (sender, e) =>
            {
                led.Status = entity.On ? LedStatus.Green : LedStatus.Red;
                led.Title = entity.On ? "On" : "Off";
            };
            // Each press toggles On. For example, the first press sets it true, and the handler
            // then shows Green with the title "On".
            led.MouseDown += (sender, e) => entity.On = !entity.On;

            var form = new Form { Text = "Galrovel.Common example", ClientSize = new Size(280, 150), BackColor = Color.White };
            form.Controls.Add(panel);
            // Run blocks until the form closes.
            Application.Run(form);
        }
    }
}

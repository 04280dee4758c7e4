/*
 * Builds a small window with a grouped port and password field, a Connect button, a Use OBS check
 * box and a link, then hands its tooltip and the whole form to Theme before running the message
 * loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanDockServer;

namespace Example
{
    /// <summary>
    /// Plays the calling program's part: builds a window with OBS connection fields and hands it
    /// to Theme. It connects to nothing.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Label portLabel = new Label { Text = "Port", Location = new Point(12, 28), AutoSize = true };
            TextBox port = new TextBox { Text = "4455", Location = new Point(100, 24), Width = 160 };
            Label passwordLabel = new Label { Text = "Password", Location = new Point(12, 68), AutoSize = true };
            TextBox password = new TextBox { UseSystemPasswordChar = true, Location = new Point(100, 64), Width = 160 };
            GroupBox obs = new GroupBox { Text = "OBS", Location = new Point(12, 12), Size = new Size(280, 110) };
            obs.Controls.AddRange(new Control[] { portLabel, port, passwordLabel, password });

            Button connect = new Button { Text = "Connect", Location = new Point(12, 132), Size = new Size(100, 30) };
            CheckBox useObs = new CheckBox { Text = "Use OBS", Checked = true, Location = new Point(130, 137), AutoSize = true };
            LinkLabel help = new LinkLabel { Text = "OBS WebSocket settings", Location = new Point(12, 176), AutoSize = true };
            // Each toggle passes the new checked state to Theme together with the port, password
            // and Connect controls; the check box and the link are not passed, so they stay
            // usable.
            useObs.CheckedChanged += (sender, e) => Theme.SetObsControlsEnabled(port, password, connect, useObs.Checked);

            Form form = new Form { Text = "Theme example", ClientSize = new Size(304, 206) };
            form.Controls.AddRange(new Control[] { obs, connect, useObs, help });

            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(port, "Port of the OBS WebSocket server");
            Theme.StilizirajToolTip(toolTip);
            // Every control is added before this call, because the tests expect controls added
            // after ApplyDarkTheme on a created form to keep their default style.
            Theme.ApplyDarkTheme(form);
            Application.Run(form);
        }
    }
}

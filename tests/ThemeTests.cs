/*
 * Exercises Theme's public members on real WinForms controls: dark styling of a nested control
 * tree, its effect once a handle already exists, the title bar call, tooltip drawing and sizing,
 * and the OBS enable toggle. Tests that show a window pump messages with Application.DoEvents so
 * that handle creation and painting actually run before the assertions.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LanDockServer.Tests
{
    /// <summary>
    /// Calls Theme as a program does, on real forms under a display (Xvfb off Windows).
    /// </summary>
    public class ThemeTests
    {
        [Fact]
        public void ApplyDarkTheme_StylesFormAndNestedControls_AndShowsWithoutError()
        {
            using (Form form = new Form())
            {
                TextBox port = new TextBox();
                Label label = new Label();
                LinkLabel link = new LinkLabel();
                GroupBox group = new GroupBox();
                // Nesting the controls two containers deep checks that styling reaches
                // grandchildren of the form, not only its direct children.
                group.Controls.AddRange(new Control[] { port, label, link });
                Panel panel = new Panel();
                panel.Controls.Add(group);
                form.Controls.Add(panel);
                Exception thrown = null;
                ThreadExceptionEventHandler handler = (sender, e) => thrown = e.Exception;

                Theme.ApplyDarkTheme(form);
                // Mono reports what the window procedure throws through ThreadException.
                Application.ThreadException += handler;
                form.Show();
                Application.DoEvents();
                Application.ThreadException -= handler;

                Assert.Null(thrown);
                Assert.Equal(Theme.DarkBackground, form.BackColor);
                Assert.Equal(Theme.DarkSurfaceVariant, port.BackColor);
                Assert.Equal(HorizontalAlignment.Center, port.TextAlign);
                Assert.Equal(Color.Transparent, label.BackColor);
                Assert.Equal(Theme.SecondaryAccent, link.LinkColor);
                Assert.Equal(Theme.PrimaryAccent, link.ActiveLinkColor);
            }
        }

        [Fact]
        public void ApplyDarkTheme_OnCreatedHandle_LeavesLaterControlsAlone()
        {
            using (Form form = new Form())
            {
                // Reading Handle forces the window to be created, so ApplyDarkTheme runs on a live
                // form. The late TextBox must then keep the WinForms defaults Fixed3D and Left.
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                Theme.ApplyDarkTheme(form);
                TextBox late = new TextBox();
                form.Controls.Add(late);

                Assert.Equal(BorderStyle.Fixed3D, late.BorderStyle);
                Assert.Equal(HorizontalAlignment.Left, late.TextAlign);
            }
        }

        [Fact]
        public void OmoguciTamnuNaslovnuTraku_OnCreatedHandle_ReturnsWithoutError()
        {
            using (Form form = new Form())
            {
                // A real window handle is passed. The test only requires that the call returns
                // without throwing.
                Theme.OmoguciTamnuNaslovnuTraku(form.Handle);
            }
        }

        [Fact]
        public void StilizirajToolTip_ShownTip_IsDrawnAndSizedToTextPlus16()
        {
            const string text = "Port of the OBS WebSocket server";
            using (Form form = new Form())
            using (ToolTip toolTip = new ToolTip())
            using (Font font = new Font("Segoe UI", 10))
            {
                Button button = new Button();
                form.Controls.Add(button);
                toolTip.SetToolTip(button, text);
                Theme.StilizirajToolTip(toolTip);
                // Added after Theme's handlers, so these see what Theme did.
                Size popupSize = Size.Empty;
                bool drawn = false;
                toolTip.Popup += (sender, e) => popupSize = e.ToolTipSize;
                toolTip.Draw += (sender, e) => drawn = true;

                form.Show();
                toolTip.Show(text, button);
                // The tooltip appears through the message loop, so the test polls up to 20 times
                // at 50 ms, about one second, and stops as soon as Draw has fired.
                for (int i = 0; i < 20 && !drawn; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }

                // The expected popup is the text measured in 10 pt Segoe UI plus 16 in each
                // direction. For example, text measuring 240 by 19 must give a 256 by 35 popup.
                Size textSize = TextRenderer.MeasureText(text, font);
                Assert.True(drawn);
                Assert.Equal(new Size(textSize.Width + 16, textSize.Height + 16), popupSize);
            }
        }

        [Fact]
        public void SetObsControlsEnabled_DisablesThenRestoresThemeColours()
        {
            using (TextBox port = new TextBox())
            using (TextBox password = new TextBox())
            using (Button connect = new Button())
            {
                // Checks both directions: disabling must switch to the disabled colours, and
                // enabling must restore PrimaryAccent and TextPrimaryDark rather than leave the
                // disabled ones in place. The controls are never parented or shown.
                Theme.SetObsControlsEnabled(port, password, connect, false);
                Assert.False(port.Enabled || password.Enabled || connect.Enabled);
                Assert.Equal(Theme.DisabledSurface, connect.BackColor);
                Assert.Equal(Theme.DisabledText, password.ForeColor);

                Theme.SetObsControlsEnabled(port, password, connect, true);
                Assert.True(port.Enabled && password.Enabled && connect.Enabled);
                Assert.Equal(Theme.PrimaryAccent, connect.BackColor);
                Assert.Equal(Theme.TextPrimaryDark, password.ForeColor);
            }
        }
    }
}

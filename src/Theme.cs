/*
 * Supplies a shared dark color palette and helpers that restyle WinForms windows, tooltips and a
 * set of connection inputs. ApplyDarkTheme colors the form, asks DWM for a dark title bar either
 * right away or once the window handle exists, then hands each top-level control to
 * StilizirajKontrolu, which recurses through nested containers. StilizirajToolTip switches a
 * tooltip to owner drawing, and its sizing and painting handlers share one 8-pixel inset and a
 * 10-point font. SetObsControlsEnabled enables or disables two text boxes and a button together
 * and swaps their colors.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LanDockServer
{
    public static class Theme
    {
        // Boje iz dizajna
        public static readonly Color DarkBackground = Color.FromArgb(58, 58, 58);
        public static readonly Color DarkSurface = Color.FromArgb(40, 40, 40);
        public static readonly Color DarkSurfaceVariant = Color.FromArgb(79, 79, 79);

        public static readonly Color PrimaryAccent = Color.FromArgb(230, 81, 0);
        public static readonly Color SecondaryAccent = Color.FromArgb(255, 111, 0);
        public static readonly Color TextPrimaryDark = Color.FromArgb(255, 255, 255);
        public static readonly Color DisabledSurface = Color.FromArgb(55, 55, 55);
        public static readonly Color DisabledText = Color.FromArgb(145, 145, 145);
        public static readonly Color DangerRed = Color.FromArgb(238, 3, 25);
        public static readonly Color CardBorder = Color.FromArgb(92, 92, 92);
        public static readonly Color SuccessGreen = Color.FromArgb(34, 197, 94);
        public static readonly Color SuccessGreenHover = Color.FromArgb(22, 163, 74);

        [DllImport("dwmapi.dll", PreserveSig = true)]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        private const int DWMWA_USE_IMMERSIVE_DARK_MODE_BEFORE_20H1 = 19;
        private const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;

        /// <summary>
        /// Kreira zaobljenu putanju za zadani pravougaonik
        /// </summary>
        private static GraphicsPath CreateRoundedPath(Rectangle bounds, int radius)
        {
            // Each corner arc sits in a square twice the radius wide; e.g. radius 8 on a rectangle
            // at x 0..100 puts the top-right 16x16 square at x 84. Radius should be at most half
            // the shorter side, or opposite arcs overlap.
            int diameter = radius * 2;
            GraphicsPath path = new GraphicsPath();
            // Arcs are added clockwise from the top-left (start angles 180, 270, 0, 90), and
            // GraphicsPath draws the straight edges between consecutive arcs.
            path.AddArc(bounds.Left, bounds.Top, diameter, diameter, 180, 90);
            path.AddArc(bounds.Right - diameter, bounds.Top, diameter, diameter, 270, 90);
            path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, 0, 90);
            path.AddArc(bounds.Left, bounds.Bottom - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Primenjuje dark mode na naslovnu traku prozora (titlebar)
        /// </summary>
        public static void OmoguciTamnuNaslovnuTraku(IntPtr handle)
        {
            // A value of 1 turns the attribute on; it is passed by reference because DWM reads it
            // through a pointer whose byte size is sizeof(int).
            int attribute = 1;
            // DWM returns a nonzero HRESULT when it rejects attribute 20, and the call then
            // retries with attribute 19.
            if (DwmSetWindowAttribute(handle, DWMWA_USE_IMMERSIVE_DARK_MODE, ref attribute, sizeof(int)) != 0)
            {
                // The fallback's result is not checked, so if both attributes are rejected the
                // title bar keeps its default look.
                DwmSetWindowAttribute(handle, DWMWA_USE_IMMERSIVE_DARK_MODE_BEFORE_20H1, ref attribute, sizeof(int));
            }
        }

        public static void ApplyDarkTheme(Form form)
        {
            form.BackColor = DarkBackground;
            form.ForeColor = TextPrimaryDark;
            // DWM needs a real window handle, so a form that has no handle yet gets the call
            // deferred to its HandleCreated event.
            if (form.IsHandleCreated)
            {
                OmoguciTamnuNaslovnuTraku(form.Handle);
            }
            else
            {
                // The handler stays attached, so the dark title bar is requested again whenever
                // the handle is recreated.
                form.HandleCreated += (sender, e) => OmoguciTamnuNaslovnuTraku(form.Handle);
            }

            // Only direct children are visited here; deeper controls are reached through the
            // recursion in StilizirajKontrolu.
            foreach (Control c in form.Controls)
            {
                StilizirajKontrolu(c);
            }
        }

        public static void StilizirajToolTip(ToolTip toolTip)
        {
            // Without OwnerDraw the Draw handler below is never raised.
            toolTip.OwnerDraw = true;
            toolTip.Popup += (sender, e) =>
            {
                using (Font font = new Font("Segoe UI", 10))
                {
                    Size textSize = TextRenderer.MeasureText(toolTip.GetToolTip(e.AssociatedControl), font);
                    // Adds 8 pixels on every side; text measured at 120x19 yields a 136x35
                    // tooltip.
                    e.ToolTipSize = new Size(textSize.Width + 16, textSize.Height + 16);
                }
            };

            toolTip.Draw += (sender, e) =>
            {
                using (SolidBrush brush = new SolidBrush(DarkSurfaceVariant))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }

                using (Pen borderPen = new Pen(CardBorder, 1))
                {
                    // Width and height are reduced by one because a 1-pixel rectangle covers its
                    // right and bottom coordinates, so the full size would fall outside the
                    // bounds.
                    e.Graphics.DrawRectangle(borderPen, 0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);
                }

                using (Font font = new Font("Segoe UI", 10))
                {
                    // The 8-pixel inset matches the padding added in the Popup handler, leaving
                    // the text area the size that was measured.
                    Rectangle textRect = new Rectangle(8, 8, e.Bounds.Width - 16, e.Bounds.Height - 16);
                    TextRenderer.DrawText(e.Graphics, e.ToolTipText, font, textRect, TextPrimaryDark, TextFormatFlags.VerticalCenter);
                }
            };
        }

        private static void StilizirajKontrolu(Control c)
        {
            // Children are styled before the control itself; controls of other types, such as
            // panels, are left unchanged but their children are still visited.
            if (c.HasChildren)
            {
                foreach (Control child in c.Controls) StilizirajKontrolu(child);
            }

            if (c is TextBox txt)
            {
                txt.BackColor = DarkSurfaceVariant;
                txt.ForeColor = TextPrimaryDark;
                txt.BorderStyle = BorderStyle.FixedSingle;
                txt.Font = new Font("Segoe UI", 12);
                txt.TextAlign = HorizontalAlignment.Center;
            }
            else if (c is LinkLabel link)
            {
                link.LinkColor = SecondaryAccent;
                link.ActiveLinkColor = PrimaryAccent;
                link.BackColor = Color.Transparent;
            }
            else if (c is Label lbl)
            {
                lbl.ForeColor = TextPrimaryDark;
                lbl.BackColor = Color.Transparent;
            }
        }

        public static void SetObsControlsEnabled(TextBox port, TextBox password, Button connectButton, bool enabled)
        {
            port.Enabled = enabled;
            password.Enabled = enabled;
            connectButton.Enabled = enabled;

            // Both branches set every foreground and background color, so toggling back and forth
            // always restores the matching palette.
            if (enabled)
            {
                port.BackColor = DarkSurfaceVariant;
                password.BackColor = DarkSurfaceVariant;
                port.ForeColor = TextPrimaryDark;
                password.ForeColor = TextPrimaryDark;
                connectButton.BackColor = PrimaryAccent;
                connectButton.ForeColor = TextPrimaryDark;
            }
            else
            {
                port.BackColor = DisabledSurface;
                password.BackColor = DisabledSurface;
                port.ForeColor = DisabledText;
                password.ForeColor = DisabledText;
                connectButton.BackColor = DisabledSurface;
                connectButton.ForeColor = DisabledText;
            }
        }
    }
}

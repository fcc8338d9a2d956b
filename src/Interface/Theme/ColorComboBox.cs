/*
 * Paints a one-pixel BorderColor frame and a separator at the drop-down button's left edge after
 * each normal paint, except in Simple style; changing BorderColor invalidates the control so it
 * repaints.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Interface.Theme
{
    public class ColorComboBox : ComboBox
    {
        /// <summary>
        /// Assumed button width, taken from the system scroll-bar arrow width; the separator sits
        /// this far from the right edge.
        /// </summary>
        private int buttonWidth = SystemInformation.HorizontalScrollBarArrowWidth;
        private System.Drawing.Color borderColor = System.Drawing.Color.Transparent;

        private const int WM_PAINT = 15;
        public System.Drawing.Color BorderColor
        {
            get => this.borderColor;
            set
            {
                this.borderColor = value;
                this.Invalidate();
            }
        }
        protected override void WndProc(ref Message m)
        {
            // The base control paints first so the border lands on top of it.
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && this.DropDownStyle != ComboBoxStyle.Simple)
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    // Popup style shifts the separator one pixel left: width 120 and button 17
                    // give x = 102.
                    int offset = this.FlatStyle == FlatStyle.Popup ? 1 : 0;
                    using (Pen pen = new Pen(BorderColor))
                    {
                        g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
                        g.DrawLine(pen, this.Width - this.buttonWidth - offset, 0, this.Width - this.buttonWidth - offset, this.Height);
                    }
                }
        }
    }
}

/*
 * Draws its Text in black, centred both ways and wrapped within the client rectangle, and repaints
 * whenever the text changes.
 */
using System;
using System.Drawing;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// Shows its text centred and wrapped.
    /// </summary>
    public class TpuLabel : TpuControlBase
    {
        private StringFormat m_StringFormat;

        public TpuLabel()
        {
            m_StringFormat = new StringFormat();
            m_StringFormat.Alignment = StringAlignment.Center;
            m_StringFormat.LineAlignment = StringAlignment.Center;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // The text is painted only in DoDrawGraphics, so a changed text shows only after this
            // repaint.
            Invalidate();
        }

        protected override void DoDrawGraphics(DrawEventArgs e, Rectangle rcClient)
        {
            base.DoDrawGraphics(e, rcClient);
            e.Graphics.DrawString(Text, Font, GdiProxy.BlackBrush, rcClient, m_StringFormat);
        }
    }
}

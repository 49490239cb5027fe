/*
 * Gives the pendant's controls one paint path. OnPaint first lets the base raise Paint, then hands
 * its Graphics and the client rectangle to the overridable DoDrawGraphics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.TPU
{
    /// <summary>
    /// Base of the pendant's controls: paints through DoDrawGraphics with the client rectangle.
    /// A transparent control shows its parent's background under what it draws.
    /// </summary>
    public class TpuControlBase : Control
    {
        private bool m_bTransparent;

        public TpuControlBase()
        {
            // A transparent back colour is accepted only with SupportsTransparentBackColor, and
            // ResizeRedraw repaints the whole control on every resize. The second call keeps these
            // controls from taking focus unless a derived control turns it back on.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
        }

        public bool Transparent
        {
            get { return m_bTransparent; }
            set
            {
                m_bTransparent = value;
                // Color.Empty drops the control's own colour, so BackColor follows the parent
                // again.
                BackColor = value ? Color.Transparent : Color.Empty;
            }
        }

        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }

        public void TpuInvalidate()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DoDrawGraphics(new DrawEventArgs(e.Graphics), ClientRectangle);
        }

        protected virtual void DoDrawGraphics(DrawEventArgs e, Rectangle rcClient)
        {
        }
    }
}

/*
 * Shows the free physical memory in kilobytes, centred in a transparent control, and redraws it
 * once per second from a timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
    internal class TpuCtrlMemoryLoad : TpuControlBase
    {
        private StringFormat m_StringFormat;
        private Timer m_Timer;

        public TpuCtrlMemoryLoad()
        {
            m_StringFormat = new StringFormat();
            m_StringFormat.Alignment = StringAlignment.Center;
            m_StringFormat.LineAlignment = StringAlignment.Center;

            m_Timer = new Timer();
            m_Timer.Interval = 1000;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            m_Timer.Enabled = true;

            Transparent = true; 
            DoubleBuffered = false;
        }

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void DoDrawGraphics(DRAVEVIO.Robotics.Paint.TPU.DrawEventArgs e, System.Drawing.Rectangle rcClient)
        {
            base.DoDrawGraphics(e, rcClient);
            // Integer division truncates, so 52,430,000 free bytes shows as 51201k. The value is
            // read fresh on every draw.
            string str = (MemoryStatus.PhysicalFree / 1024).ToString() + "k";
            e.Graphics.DrawString(str, Font, Brushes.Black, rcClient, m_StringFormat);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the timer is disposed here, because the text is drawn with the control's
                // own Font.
                m_Timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

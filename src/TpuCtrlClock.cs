/*
 * Draws the current time as HH:mm in a transparent control and repaints it every half second. Each
 * repaint flips m_bOn, so the colon alternates with a space and blinks through one full cycle per
 * second.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
    public class TpuCtrlClock : TpuControlBase
    {
        private StringFormat m_StringFormat;
        private Timer m_Timer;
        /// <summary>
        /// Toggled on every draw rather than on every tick, so any extra repaint also flips the
        /// colon.
        /// </summary>
        private bool m_bOn = true;
        private Font m_FontText;

        public TpuCtrlClock()
            : base()
        {
            m_StringFormat = new StringFormat();
            m_StringFormat.Alignment = StringAlignment.Center;
            m_StringFormat.LineAlignment = StringAlignment.Center;

            m_Timer = new Timer();
            // 500 ms gives one colon phase and one space phase per second.
            m_Timer.Interval = 500;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            m_Timer.Enabled = true;

            Transparent = true;
            DoubleBuffered = true;

            m_FontText = new Font("Courier New", 9, FontStyle.Regular);
        }

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void DoDrawGraphics(DRAVEVIO.Robotics.Paint.TPU.DrawEventArgs e, System.Drawing.Rectangle rcClient)
        {
            base.DoDrawGraphics(e, rcClient);
            string sTime;
            if (m_bOn)
                sTime = DateTime.Now.ToString("HH:mm");
            else
                sTime = DateTime.Now.ToString("HH mm");
            m_bOn = !m_bOn;
            
            // A drawing failure is logged and swallowed, so the paint pass continues.
            try
            {
                e.Graphics.DrawString(sTime, m_FontText, GdiProxy.BlackBrush, rcClient, m_StringFormat);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer and the font are created in the constructor and disposed here with the
                // control.
                m_Timer.Dispose();
                m_FontText.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Paint.Base;
using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Controls.Internal;

namespace DRAVEVIO.Robotics.Paint.TPU
{
    /// <summary>
    /// Base of the popups that a window shows over itself. Escape closes a popup; closing hands it
    /// back to the window, then deactivates it.
    /// </summary>
    public class TpuPopupBase : UserControl
    {
        private TpuLabel m_lblMessage;

        internal event Handler<TpuPopupBase> TpuClosed;

        public TpuPopupBase()
        {
            BackColor = Color.White;
        }

        internal void TpuOpen()
        {
            TpuActivate();
        }

        protected virtual void TpuActivate()
        {
        }

        protected virtual void TpuDeactivate()
        {
        }

        protected void TpuClose()
        {
            if (TpuClosed != null)
                TpuClosed(this);
            TpuDeactivate();
            Dispose();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                TpuClose();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Covers the popup with the indicator's text until TpuHideMessage.
        /// </summary>
        protected void TpuShowWaitingMessage(enumIndicatorText eIndicatorText)
        {
            if (m_lblMessage == null)
            {
                m_lblMessage = new TpuLabel();
                m_lblMessage.Dock = DockStyle.Fill;
                Controls.Add(m_lblMessage);
            }
            m_lblMessage.Text = ResourceManager.Instance.LoadResources(this).GetString(eIndicatorText.ToString());
            m_lblMessage.Visible = true;
            m_lblMessage.BringToFront();
        }

        protected void TpuHideMessage()
        {
            if (m_lblMessage != null)
                m_lblMessage.Visible = false;
        }

        /// <summary>
        /// Runs the job on a worker thread; an exception there is logged.
        /// </summary>
        protected void QueueJob(WorkHandler workHandler, object obj)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    workHandler(obj);
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
            });
        }
    }
}

using System;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens
{
    /// <summary>
    /// Base of the robot windows. Opening a window activates it, runs TpuInitializeData on a worker
    /// thread and then TpuInitializeDataFinished on the UI thread.
    /// </summary>
    public class TpuWindowBaseRobot : UserControl
    {
        protected internal ITpuApplication m_iTpuApplication;

        /// <summary>
        /// The window's element of the program's configuration file.
        /// </summary>
        public XmlNode XmlConfiguration { get; set; }

        public Controller.IRC5.Controller Controller { get; set; }

        internal void TpuOpen()
        {
            TpuActivate();
            ThreadPool.QueueUserWorkItem(new WaitCallback(InitializeData));
        }

        internal void TpuClose()
        {
            TpuDeactivate();
        }

        private void InitializeData(object state)
        {
            object data = null;
            try
            {
                data = TpuInitializeData();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            BeginInvoke(new Handler<object>(TpuInitializeDataFinished), data);
        }

        public string GetString(string szKey)
        {
            return ResourceManager.Instance.LoadResources(this).GetString(szKey);
        }

        protected virtual void TpuActivate()
        {
        }

        protected virtual void TpuDeactivate()
        {
        }

        protected virtual object TpuInitializeData()
        {
            return null;
        }

        protected virtual void TpuInitializeDataFinished(object data)
        {
        }

        public virtual void OnTpuCommand(TpuShortcutBar.TpuShortcut sender)
        {
        }

        /// <summary>
        /// Shows the popup over the window and activates it; when the popup closes it goes to
        /// TpuPopupFinished.
        /// </summary>
        protected void TpuShowPopup(TpuPopupBase tpuPopup)
        {
            tpuPopup.Dock = DockStyle.Fill;
            tpuPopup.TpuClosed += new Handler<TpuPopupBase>(tpuPopup_TpuClosed);
            Controls.Add(tpuPopup);
            tpuPopup.BringToFront();
            tpuPopup.Focus();
            tpuPopup.TpuOpen();
        }

        private void tpuPopup_TpuClosed(TpuPopupBase tpuPopup)
        {
            Controls.Remove(tpuPopup);
            TpuPopupFinished(tpuPopup);
        }

        protected virtual void TpuPopupFinished(TpuPopupBase tpuPopup)
        {
        }
    }
}

/*
 * Lays out shortcut buttons in the order they are added, each carrying an ID. A click on any of
 * them raises OnShortcut with that button, and the subscriber tells the buttons apart by their ID.
 */
using System;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// A row of shortcut buttons; pressing one raises OnShortcut with it.
    /// </summary>
    public class TpuShortcutBar : FlowLayoutPanel
    {
        public class TpuShortcut : Button
        {
            private string m_szID;

            public TpuShortcut(string szID, string szText)
            {
                m_szID = szID;
                Text = szText;
            }

            public string ID
            {
                get { return m_szID; }
            }
        }

        public event Handler<TpuShortcut> OnShortcut;

        public void AddShortcut(string szID, string szText)
        {
            TpuShortcut shortcut = new TpuShortcut(szID, szText);
            shortcut.Click += new EventHandler(shortcut_Click);
            Controls.Add(shortcut);
        }

        private void shortcut_Click(object sender, EventArgs e)
        {
            // With no subscriber, a click does nothing.
            if (OnShortcut != null)
                OnShortcut(sender as TpuShortcut);
        }
    }
}

/*
 * Builds the main form from the configuration file, whose Window element names the window type to
 * create and lists its shortcuts. The window gets the application, its element and a controller.
 * It fills the space between a top status strip and a bottom shortcut bar, is opened once the form
 * loads and is closed when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Screens;
using DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo;

namespace DRAVEVIO.Robotics.Paint.TPU
{
    /// <summary>
    /// The pendant's main window: a status strip with the clock and the free memory, the window
    /// that the configuration file names, and a shortcut bar with its shortcuts.
    /// </summary>
    public class TpuMainForm : Form
    {
        internal TpuWindowBaseRobot m_Window;

        public TpuMainForm(string szConfigurationFile)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(szConfigurationFile);
            XmlElement xmlWindow = (XmlElement)xmlDocument.DocumentElement.SelectSingleNode("Window");

            TpuApplication tpuApplication = new TpuApplication(new Hardware.Hardware());
            // The Type attribute must name a non-abstract TpuWindowBaseRobot type of the program,
            // by name or full name; otherwise GetObject returns null.
            m_Window = tpuApplication.GetObject<TpuWindowBaseRobot>(xmlWindow.GetAttribute("Type"));
            m_Window.m_iTpuApplication = tpuApplication;
            m_Window.XmlConfiguration = xmlWindow;
            m_Window.Controller = new Controller.IRC5.Controller();
            m_Window.Dock = DockStyle.Fill;

            Panel pnlStatus = new Panel();
            pnlStatus.Dock = DockStyle.Top;
            pnlStatus.Height = 20;
            TpuCtrlClock ctrlClock = new TpuCtrlClock();
            ctrlClock.Dock = DockStyle.Left;
            ctrlClock.Width = 60;
            TpuCtrlMemoryLoad ctrlMemoryLoad = new TpuCtrlMemoryLoad();
            ctrlMemoryLoad.Dock = DockStyle.Right;
            ctrlMemoryLoad.Width = 100;
            pnlStatus.Controls.Add(ctrlClock);
            pnlStatus.Controls.Add(ctrlMemoryLoad);

            TpuShortcutBar shortcutBar = new TpuShortcutBar();
            shortcutBar.Dock = DockStyle.Bottom;
            shortcutBar.Height = 30;
            foreach (XmlElement xmlShortcut in xmlWindow.SelectNodes("Shortcut"))
            {
                string szID = xmlShortcut.GetAttribute("ID");
                // Each shortcut's ID is also the key of its text in the window's resources; a
                // missing string shows the ID itself.
                shortcutBar.AddShortcut(szID, m_Window.GetString(szID));
            }
            shortcutBar.OnShortcut += new Handler<TpuShortcutBar.TpuShortcut>(m_Window.OnTpuCommand);

            // The filling window is added first, so it stays ahead in z-order; docking then places
            // the later bars first and gives the window the space left.
            Controls.Add(m_Window);
            Controls.Add(pnlStatus);
            Controls.Add(shortcutBar);
            ClientSize = new Size(320, 242);
            Text = m_Window.GetString("Title");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Activates the window and starts its data loading on a worker, whose result comes
            // back through BeginInvoke once the form exists.
            m_Window.TpuOpen();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The window deactivates before the base raises FormClosed to its subscribers.
            m_Window.TpuClose();
            base.OnFormClosed(e);
        }
    }
}

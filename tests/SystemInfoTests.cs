/*
 * UI tests for the TPU system-information screen, driven through a real TpuMainForm built from the
 * TpuConfiguration.xml file in the output folder. Each form test opens the form with Open, then
 * reads or drives the property grid on form.m_Window. Popups are opened through OnTpuCommand, and
 * keys are sent through protected Control methods called by reflection. WaitFor pumps the message
 * loop so background loads can finish before the asserts. Tests run one at a time because several
 * swap Console.Out or Console.Error and one rewrites Devices.xml on disk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVEVIO.Robotics.Paint.TPU.Tests
{
    public class SystemInfoTests
    {
        private static readonly string m_szConfiguration = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TpuConfiguration.xml");

        #region Helpers

        /// <summary>
        /// Starts the main form as the program does and waits until the window has loaded.
        /// </summary>
        private static TpuMainForm Open(string szConfigurationFile)
        {
            // Show creates the window handle and starts loading; the grid becoming enabled is
            // taken as the sign that loading has finished.
            TpuMainForm form = new TpuMainForm(szConfigurationFile);
            form.Show();
            WaitFor(() => Grid(form.m_Window).Enabled);
            return form;
        }

        /// <summary>
        /// Polls the condition every 10 ms for up to 20 seconds, then asserts it, so a condition
        /// that never turns true fails the test instead of hanging.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < dtEnd)
            {
                // Runs pending window messages, so work queued back to the UI thread can complete
                // while this thread waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition());
        }

        private static TpuPropertyGrid Grid(Control control)
        {
            // Single throws unless the control holds exactly one grid, which also checks the
            // layout.
            return control.Controls.OfType<TpuPropertyGrid>().Single();
        }

        private static void Press(TpuPropertyGrid grid, Keys key)
        {
            // OnKeyDown is protected, so it is reached by reflection; Invoke still dispatches
            // virtually to the grid's override.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new KeyEventArgs(key) });
        }

        private static void Escape(Control control)
        {
            // Sends Escape through the dialog-key path, which is how a popup is closed from the
            // keyboard.
            typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { Keys.Escape });
        }

        private static string[] Names(IEnumerable<ITpuPropertyItem> items)
        {
            return items.Select(item => item.Name).ToArray();
        }

        private static T Popup<T>(TpuMainForm form, string szID) where T : TpuPopupBase
        {
            // The same string serves as both arguments of the shortcut; the command is expected to
            // add exactly one popup of type T to the window.
            form.m_Window.OnTpuCommand(new TpuShortcutBar.TpuShortcut(szID, szID));
            return form.m_Window.Controls.OfType<T>().Single();
        }

        #endregion

        [Fact]
        public void SystemInfoShowsPlatformAndFrameworkOfThisMachine()
        {
            using (TpuMainForm form = Open(m_szConfiguration))
            {
                IList<ITpuPropertyItem> items = Grid(form.m_Window).Items;
                Assert.Equal(new[] { "Platform", "Framework" }, Names(items));

                string[] platform = Names(items[0].Children);
                Assert.Equal("ID: " + Environment.OSVersion.Platform, platform[0]);
                // Memory and Disk are the last two children of Platform, so they are found from
                // the end whatever comes between them and ID.
                Assert.Equal(new[] { "Memory", "Disk" }, platform.Skip(platform.Length - 2));

                string szMemoryTotal = items[0].Children[platform.Length - 2].Children[1].Name;
                // The first line of /proc/meminfo has the form "MemTotal: N kB"; token 1 is N in
                // kilobytes, and multiplying by 1024 gives bytes, so 16384 gives 16777216.
                long nMemoryTotal = long.Parse(File.ReadLines("/proc/meminfo").First().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]) * 1024;
                Assert.Equal("Total: " + Convert.Convert.ToUnitString(nMemoryTotal), szMemoryTotal);
                // Child 0 of Memory is the free amount, and only a nonzero value is required,
                // because it changes from moment to moment.
                Assert.False(items[0].Children[platform.Length - 2].Children[0].Name.StartsWith("Free: 0 B"));
                Assert.NotEqual("Total: 0 B", items[0].Children[platform.Length - 1].Children[1].Name);

                Assert.Equal(new[] { "Version: 1.0.0.0" }, Names(items[1].Children));
            }
        }

        [Fact]
        public void InfoNodeThatNamesNoTypeIsSkipped()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(m_szConfiguration);
            ((XmlElement)xmlDocument.SelectSingleNode("//Window")).SetAttribute("InfoNodes", "Unknown;InfoNodeFramework;");
            string szFile = Path.GetTempFileName();
            xmlDocument.Save(szFile);

            using (TpuMainForm form = Open(szFile))
            {
                Assert.Equal(new[] { "Framework" }, Names(Grid(form.m_Window).Items));
            }
            File.Delete(szFile);
        }

        [Fact]
        public void ResourcesComeFromTheNearestTypeAndAreMissingForOthers()
        {
            // The LOADING string is looked up through the popup's type, while a plain object has
            // no resources and yields null.
            Assert.Equal("Loading...", ResourceManager.Instance.LoadResources(new TpuPopupDevices()).GetString("LOADING"));
            Assert.Null(ResourceManager.Instance.LoadResources(new object()));
        }

        [Fact]
        public void UnitStringsAndPercentages()
        {
            // Invariant culture keeps the decimal separator as "." so the expected strings match
            // on any machine.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("512 B", Convert.Convert.ToUnitString(512));
            Assert.Equal("64 MB", Convert.Convert.ToUnitString(64L << 20));
            // 3 << 29 is 1610612736 bytes, which is 1.5 × 2^30, so the result is "1.5 GB".
            Assert.Equal("1.5 GB", Convert.Convert.ToUnitString(3L << 29));
            Assert.Equal("25.00 %", Convert.Convert.ToString(0.25, ".00 %"));
        }

        [Fact]
        public void UpDownMoveThroughTheTreeAndEnterTogglesTheRow()
        {
            using (TpuMainForm form = Open(m_szConfiguration))
            {
                TpuPropertyGrid grid = Grid(form.m_Window);
                IList<ITpuPropertyItem> items = grid.Items;

                // The asserts fix what Down then Enter must do, starting from the row that is
                // selected after loading.
                Press(grid, Keys.Down);
                Press(grid, Keys.Enter);
                Assert.False(items[0].Children[0].Expanded);

                // Enter is pressed on the first top-level row, then on the row reached with Down;
                // afterwards both top-level items must be collapsed.
                Press(grid, Keys.Up);
                Press(grid, Keys.Enter);
                Press(grid, Keys.Down);
                Press(grid, Keys.Enter);
                Assert.False(items[0].Expanded);
                Assert.False(items[1].Expanded);
            }
        }

        [Fact]
        public void ResetYesResetsTheHardwareAndCancelDoesNot()
        {
            // Hardware.Reset writes one line to standard output, so capturing Console.Out shows
            // whether a reset took place.
            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                using (TpuMainForm form = Open(m_szConfiguration))
                {
                    // Cancel comes first, so the empty-output check before the Yes round proves
                    // that Cancel reset nothing.
                    foreach (Buttons eButton in new[] { Buttons.Cancel, Buttons.Yes })
                    {
                        TpuPopupMessage popup = Popup<TpuPopupMessage>(form, "Reset");
                        Assert.Equal("Reset the TPU?", popup.Controls.OfType<TpuLabel>().Single().Text);
                        Assert.Equal("", output.ToString());
                        // Each dialog button carries its Buttons value in Tag, which is how the
                        // button to click is found.
                        popup.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>()
                            .Single(button => (Buttons)button.Tag == eButton).PerformClick();
                        Assert.Empty(form.m_Window.Controls.OfType<TpuPopupMessage>());
                    }
                    // Exactly one line for two rounds means only Yes triggered the reset.
                    Assert.Equal("TPU hardware reset" + Environment.NewLine, output.ToString());
                }
            }
            finally
            {
                Console.SetOut(stdout);
            }
        }

        [Fact]
        public void DevicesPopupShowsTheControllersDeviceTree()
        {
            using (TpuMainForm form = Open(m_szConfiguration))
            {
                TpuPopupDevices popup = Popup<TpuPopupDevices>(form, "Devices");
                TpuLabel lblMessage = popup.Controls.OfType<TpuLabel>().Single();
                // The label shows the loading text at once, before the device tree has been filled
                // in.
                Assert.True(lblMessage.Visible && lblMessage.Text == "Loading...");
                IList<ITpuPropertyItem> items = Grid(popup).Items;
                WaitFor(() => !lblMessage.Visible);

                Assert.Equal(new[] { "Drive unit 1", "Paint system", "Cabinet temperature: 32 C" }, Names(items));
                Assert.Equal(new[] { "Temperature: 41 C", "Fan speed: 2800 rpm" }, Names(items[0].Children));
                Assert.Equal(new[] { "Flow: 250 ml/min" }, Names(items[1].Children[0].Children));

                // closed while the load of a long list still runs: the load ends without an error
                Escape(popup);
                // Standard error is captured so that an exception reported by the cancelled load
                // would show up as text.
                TextWriter stderr = Console.Error;
                StringWriter error = new StringWriter();
                Console.SetError(error);
                string szDevices = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices.xml");
                string szOriginal = File.ReadAllText(szDevices);
                // 20000 entries make the load run long enough that the popup is closed while the
                // load is still going.
                File.WriteAllText(szDevices, "<Devices>" + string.Concat(Enumerable.Repeat("<Device Text=\"Fan\" />", 20000)) + "</Devices>");
                try
                {
                    // The current list reference is kept so that the end of the new load can be
                    // detected when the reference changes.
                    object lstDevices = form.m_Window.Controller.Devices.DeviceList;
                    Escape(Popup<TpuPopupDevices>(form, "Devices"));
                    WaitFor(() => form.m_Window.Controller.Devices.DeviceList != lstDevices);
                    // This extra time lets any late failure from the closed popup's load reach the
                    // captured error output.
                    Thread.Sleep(500);
                    Assert.Equal("", error.ToString());
                }
                finally
                {
                    // The file is restored even if an assert fails, so other tests still read the
                    // original device tree.
                    File.WriteAllText(szDevices, szOriginal);
                    Console.SetError(stderr);
                }
            }
        }

        [Fact]
        public void ClockBlinksItsColonAndMemoryLoadDrawsItsFigure()
        {
            TpuCtrlClock clock = new TpuCtrlClock();
            TpuCtrlMemoryLoad memoryLoad = new TpuCtrlMemoryLoad();
            clock.Size = memoryLoad.Size = new Size(60, 20);

            // The clock is drawn twice in a row, and the two images must differ because the colon
            // blinks.
            Bitmap[] arrClock = { Draw(clock), Draw(clock) };
            Assert.True(Inked(arrClock[0]) && Inked(Draw(memoryLoad)));
            Assert.NotEqual(Pixels(arrClock[0]), Pixels(arrClock[1]));
        }

        private static Bitmap Draw(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        private static int[] Pixels(Bitmap bitmap)
        {
            List<int> lstPixels = new List<int>();
            // Pixels are read column by column; the order is the same for every bitmap, so two
            // arrays can be compared element by element.
            for (int nX = 0; nX < bitmap.Width; nX++)
                for (int nY = 0; nY < bitmap.Height; nY++)
                    lstPixels.Add(bitmap.GetPixel(nX, nY).ToArgb());
            return lstPixels.ToArray();
        }

        private static bool Inked(Bitmap bitmap)
        {
            // A pixel counts as ink if it is darker than mid brightness and not fully transparent.
            return Pixels(bitmap).Any(nPixel => Color.FromArgb(nPixel).GetBrightness() < 0.5f && Color.FromArgb(nPixel).A > 0);
        }
    }
}

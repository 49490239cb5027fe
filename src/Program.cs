using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("SystemInfo.Tests")]

namespace DRAVEVIO.Robotics.Paint.TPU
{
    static class Program
    {
        /// <summary>
        /// Starts the pendant with the configuration file shipped beside the program.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new TpuMainForm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TpuConfiguration.xml")));
        }
    }
}

// Stand-in for the IRC5 robot controller, a device that is not rebuilt here: its devices are read
// from Devices.xml beside the program.
using System;
using System.IO;

using DRAVEVIO.Robotics.Paint.Controller.IRC5.Devices;

namespace DRAVEVIO.Robotics.Paint.Controller.IRC5
{
    public class Controller
    {
        private DeviceCollection m_Devices = new DeviceCollection(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices.xml"));

        public DeviceCollection Devices
        {
            get { return m_Devices; }
        }
    }
}

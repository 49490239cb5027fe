// Part of the IRC5 controller stand-in: the controller's devices, read from an XML file in which
// each Device element holds its child devices.
using System;
using System.Collections.Generic;
using System.Xml;

namespace DRAVEVIO.Robotics.Paint.Controller.IRC5.Devices
{
    public class DeviceCollection
    {
        private string m_szFileName;
        private List<Device> m_lstDevices = new List<Device>();

        public DeviceCollection(string szFileName)
        {
            m_szFileName = szFileName;
        }

        /// <summary>
        /// Reads the devices and their texts from the file again.
        /// </summary>
        public void InitTexts()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(m_szFileName);
            List<Device> lstDevices = new List<Device>();
            foreach (XmlElement xmlDevice in xmlDocument.DocumentElement.SelectNodes("Device"))
            {
                new Device(xmlDevice, "ROOT", lstDevices);
            }
            m_lstDevices = lstDevices;
        }

        /// <summary>
        /// Every device, children included.
        /// </summary>
        public IList<Device> DeviceList
        {
            get { return m_lstDevices; }
        }
    }
}

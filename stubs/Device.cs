// Part of the IRC5 controller stand-in: one device as its XML element describes it.
using System;
using System.Collections.Generic;
using System.Xml;

namespace DRAVEVIO.Robotics.Paint.Controller.IRC5.Devices
{
    public class Device
    {
        private string m_szText;
        private string m_szValue;
        private string m_szUnitText;
        private string m_szParent;
        private List<Device> m_lstChildren = new List<Device>();

        /// <summary>
        /// Adds the device and all its children to the list.
        /// </summary>
        internal Device(XmlElement xmlDevice, string szParent, List<Device> lstAll)
        {
            m_szText = xmlDevice.GetAttribute("Text");
            m_szValue = xmlDevice.GetAttribute("Value");
            m_szUnitText = xmlDevice.GetAttribute("Unit");
            m_szParent = szParent;
            lstAll.Add(this);
            foreach (XmlElement xmlChild in xmlDevice.SelectNodes("Device"))
            {
                m_lstChildren.Add(new Device(xmlChild, xmlDevice.GetAttribute("Name"), lstAll));
            }
        }

        public string Text
        {
            get { return m_szText; }
        }

        public string Value
        {
            get { return m_szValue; }
        }

        public string UnitText
        {
            get { return m_szUnitText; }
        }

        /// <summary>
        /// "ROOT" for a top-level device, else the name of its parent.
        /// </summary>
        public string Parent
        {
            get { return m_szParent; }
        }

        public IList<Device> Children
        {
            get { return m_lstChildren; }
        }
    }
}

/*
 * Builds the platform branch of the system-info tree: a category item whose children are the OS
 * platform ID, the runtime version, and collapsed Network, Memory and Disk sub-categories. Init
 * reads the values from Environment, DNS, MemoryStatus and DiskStatus and formats each as a
 * "label: value" line from resource texts. The values are captured once per Init call. The
 * ITpuPropertyItem members forward to the built category item, so they need a successful Init
 * first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;

using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU;
using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
    public class InfoNodePlatform : ISystemInfoNode, ITpuPropertyItem
    {
        private ITpuApplication m_iTpuApplication;
        private TpuPropertyItem m_gridItem;

        public InfoNodePlatform()
        {
        }

        bool ISystemInfoNode.Init(ITpuApplication iTpuApplication)
        {
            m_iTpuApplication = iTpuApplication;

            Resources.Resources resources;
            StringBuilder sbProperty;

            resources = ResourceManager.Instance.LoadResources(this);
            // If resources cannot be loaded, Init returns false before m_gridItem is created.
            if (resources == null)
                return false;
            
            // Children appear in the order they are added below: ID, runtime, Network, Memory,
            // Disk.
            m_gridItem = new TpuPropertyItem(resources.GetString("Platform"), string.Empty);

            // Platform
            sbProperty = new StringBuilder();
            sbProperty.Append(resources.GetString("ID"));
            sbProperty.Append(": ");
            sbProperty.Append(Environment.OSVersion.Platform.ToString());
            m_gridItem.Children.Add(new TpuPropertyItem(sbProperty.ToString(), string.Empty));

            // .NetRuntime
            sbProperty = new StringBuilder();
            sbProperty.Append(resources.GetString(".NetRuntime"));
            sbProperty.Append(": ");
            sbProperty.Append(Environment.Version.ToString());
            m_gridItem.Children.Add(new TpuPropertyItem(sbProperty.ToString(), string.Empty));

            TpuPropertyItem propertyCategory;

            // Network
            string computerName = Dns.GetHostName();
            // Resolves the local host name to its address list. A failed lookup throws out of
            // Init, because nothing here catches it.
            IPHostEntry ipHost = Dns.GetHostEntry(computerName);
            // The Network category is added only when the host has at least one address, and each
            // address becomes one "IP: ..." line.
            if (ipHost.AddressList.Length > 0)
            {
                propertyCategory = new TpuPropertyItem(resources.GetString("Network"), string.Empty);
                m_gridItem.Children.Add(propertyCategory);
                // Each sub-category is set to collapsed right after it is attached, so only its
                // heading shows at first.
                propertyCategory.Expanded = false;

                foreach (IPAddress ipAddress in ipHost.AddressList)
                {
                    sbProperty = new StringBuilder();
                    sbProperty.Append(resources.GetString("IP"));
                    sbProperty.Append(": ");
                    sbProperty.Append(ipAddress.ToString());
                    propertyCategory.Children.Add(new TpuPropertyItem(sbProperty.ToString(), string.Empty));
                }
            }

            // Memory
            {
                long nMemoryTotal = MemoryStatus.PhysicalTotal;
                long nMemoryFree = MemoryStatus.PhysicalFree;
                // Computes the free share as a fraction, so 256 MB free of 1024 MB gives 0.25. If
                // either value is zero the share is 0, which also keeps a zero total from being
                // divided by.
                double dMemoryFreePercent = (nMemoryTotal != 0 && nMemoryFree != 0) 
                    ? (double)nMemoryFree / (double)nMemoryTotal
                    : 0;

                propertyCategory = new TpuPropertyItem(resources.GetString("Memory"), string.Empty);
                m_gridItem.Children.Add(propertyCategory);
                propertyCategory.Expanded = false;
                
                sbProperty = new StringBuilder();
                sbProperty.Append(resources.GetString("Free"));
                sbProperty.Append(": ");
                // Free memory is shown as a unit string followed by the fraction in parentheses,
                // formatted with the ".00 %" pattern.
                sbProperty.Append(Convert.Convert.ToUnitString(nMemoryFree));
                sbProperty.Append(" (");
                sbProperty.Append(Convert.Convert.ToString(dMemoryFreePercent, ".00 %"));
                sbProperty.Append(")");
                propertyCategory.Children.Add(new TpuPropertyItem(sbProperty.ToString(), string.Empty));

                sbProperty = new StringBuilder();
                sbProperty.Append(resources.GetString("Total"));
                sbProperty.Append(": ");
                sbProperty.Append(Convert.Convert.ToUnitString(nMemoryTotal));
                propertyCategory.Children.Add(new TpuPropertyItem(sbProperty.ToString(), string.Empty));
            }

            // Disk
            {
                // The unsigned disk counts are cast to long for the same helpers as memory. Total
                // and Free each make a separate native call.
                long nDiskTotal = (long)DiskStatus.Total;
                long nDiskFree = (long)DiskStatus.Free;
                // Uses the same zero guard as memory, so a disk query that leaves both counts at
                // zero shows 0 instead of dividing by zero.
                double dDiskFreePercent = (nDiskTotal != 0 && nDiskFree != 0)
                    ? (double)nDiskFree / (double)nDiskTotal
                    : 0;

                propertyCategory = new TpuPropertyItem(resources.GetString("Disk"), string.Empty);
                m_gridItem.Children.Add(propertyCategory);
                propertyCategory.Expanded = false;

                sbProperty = new StringBuilder();
                sbProperty.Append(resources.GetString("Free"));
                sbProperty.Append(": ");
                sbProperty.Append(Convert.Convert.ToUnitString(nDiskFree));
                sbProperty.Append(" (");
                sbProperty.Append(Convert.Convert.ToString(dDiskFreePercent, ".00 %"));
                sbProperty.Append(")");
                propertyCategory.Children.Add(new TpuPropertyItem(sbProperty.ToString(), string.Empty));

                sbProperty = new StringBuilder();
                sbProperty.Append(resources.GetString("Total"));
                sbProperty.Append(": ");
                sbProperty.Append(Convert.Convert.ToUnitString(nDiskTotal));
                propertyCategory.Children.Add(new TpuPropertyItem(sbProperty.ToString(), string.Empty));
            }

            // Returns true even when the Network category was skipped.
            return true;
        }

		#region ITpuPropertyItem Members

		/// <summary>
		/// Forwards to the category item, so the grid shows the platform node as that item.
		/// m_gridItem stays null until Init succeeds.
		/// </summary>
		IList<ITpuPropertyItem> ITpuPropertyItem.Children
		{
			get { return m_gridItem.Children; }
		}

		bool ITpuPropertyItem.Expanded
		{
			get	{ return m_gridItem.Expanded; }
			set { m_gridItem.Expanded = value; }
		}

		bool ITpuPropertyItem.ReadOnly
		{
			get	{ return m_gridItem.ReadOnly; }
			set { m_gridItem.ReadOnly = value; }
		}

		object ITpuPropertyItem.Tag
		{
			get	{ return m_gridItem.Tag; }
			set { m_gridItem.Tag = value; }
		}

		string ITpuPropertyItem.Name
		{
			get { return m_gridItem.Name; }
		}

		string ITpuPropertyItem.Type
		{
			get { return m_gridItem.Type; }
		}

		object ITpuPropertyItem.Value
		{
			get { return m_gridItem.Value; }
		}

		System.Drawing.SolidBrush ITpuPropertyItem.BackgroundBrush
		{
			get { return m_gridItem.BackgroundBrush; }
			set { m_gridItem.BackgroundBrush = value; }
		}

		#endregion
	}
}

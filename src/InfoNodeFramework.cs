/*
 * Supplies one system-info tree node that shows the version of the assembly containing TpuLabel.
 * Init loads resources, formats the version and builds a category item with a single child. Every
 * ITpuPropertyItem member then forwards to that built item, so Init must have succeeded before any
 * of them is read.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU;
using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
    internal class InfoNodeFramework : ISystemInfoNode, ITpuPropertyItem
    {
        private ITpuApplication m_iTpuApplication;
        TpuPropertyItem m_gridItem;

        public InfoNodeFramework()
        {
        }

		bool ISystemInfoNode.Init(ITpuApplication iTpuApplication)
        {
			m_iTpuApplication = iTpuApplication;

			Resources.Resources resources;
			resources = ResourceManager.Instance.LoadResources(this);
		    // Without resources Init returns false and no item is built, which leaves m_gridItem
		    // null for the forwarding members.
		    if (resources == null)
				return false;

            // get version of the framework and format it 
			string szVersion;
			StringBuilder sbValue = new StringBuilder();
            Version version = typeof(TpuLabel).Assembly.GetName().Version;

            sbValue.Append(version.Major);
			sbValue.Append('.');
			sbValue.Append(version.Minor);
			sbValue.Append('.');
			sbValue.Append(version.Build);
			sbValue.Append('.');
			sbValue.Append(version.Revision);
			szVersion = sbValue.ToString();

			// create category
			m_gridItem = new TpuPropertyItem(resources.GetString("Framework"), string.Empty);

			// Version
			sbValue = new StringBuilder();
			sbValue.Append(resources.GetString("Version"));
			sbValue.Append(": ");
			sbValue.Append(szVersion);
			m_gridItem.Children.Add(new TpuPropertyItem(sbValue.ToString(), string.Empty));

			return true;
		}

		#region ITpuPropertyItem Members

		/// <summary>
		/// Exposes the category item's own children, so the grid sees the version line as this
		/// node's child.
		/// </summary>
		IList<ITpuPropertyItem> ITpuPropertyItem.Children
		{
			get	{ return m_gridItem.Children; }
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
			get	{ return m_gridItem.Name; }
		}

		string ITpuPropertyItem.Type
		{
			get	{ return m_gridItem.Type; }
		}

		object ITpuPropertyItem.Value
		{
			get	{ return m_gridItem.Value; }
		}

		System.Drawing.SolidBrush ITpuPropertyItem.BackgroundBrush
		{
			get { return m_gridItem.BackgroundBrush; }
			set { m_gridItem.BackgroundBrush = value; }
		}

		#endregion
	}
}

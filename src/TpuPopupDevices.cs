/*
 * Pops up a tree of the controller's devices in a property grid. Activation shows a loading
 * message and queues GetDeviceList as a job. That job prepares the device texts and hands the
 * device list to CreateDeviceTree through BeginInvoke. CreateDeviceTree turns the devices into
 * nested property items, adds the top-level ones to the grid and hides the message.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Text;

using DRAVEVIO.Robotics.Paint.Base;
using DRAVEVIO.Robotics.Paint.Controller.IRC5;
using DRAVEVIO.Robotics.Paint.Controller.IRC5.Devices;
using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU;
using DRAVEVIO.Robotics.Paint.TPU.Controls.Internal;
using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
    public class TpuPopupDevices : TpuPopupBase
    {
        private Controller.IRC5.Controller m_Controller;
		private List<ITpuPropertyItem> m_lstPropertyItems;

        #region TpuGUI Form
        private TpuPropertyGrid propertyGrid;
	    #endregion

        public TpuPopupDevices()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor sets the controller and the item list; the parameterless one
        /// leaves both null.
        /// </summary>
        public TpuPopupDevices(Controller.IRC5.Controller controller)
            : this()
        {
            // store controller
            m_Controller = controller;

			// property list
			m_lstPropertyItems = new List<ITpuPropertyItem>();
        }

		#region TpuGUI 
	
		protected override void TpuActivate()
		{
			try
			{
				// let the base do what it have to do
				base.TpuActivate();

				// show message, waiting for the controller to inspect the station
				base.TpuShowWaitingMessage(enumIndicatorText.LOADING);

				// get device list asynchronously
                QueueJob(new WorkHandler(GetDeviceList), m_Controller);
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
			}
		}

		private void GetDeviceList(object obj)
		{
			// The job argument is the m_Controller value that was passed to QueueJob, cast back to
			// the controller type.
			Controller.IRC5.Controller controller = (Controller.IRC5.Controller)obj;
			controller.Devices.InitTexts();

			// let the UI thread do the finishing update, unless the popup has been closed meanwhile
			if (!IsDisposed)
                BeginInvoke(new Handler<IList<Device>>(CreateDeviceTree), controller.Devices.DeviceList);
		}

		private void CreateDeviceTree(IList<Device> lstDevices)
		{
			// The loading message is hidden after this try block, so it also goes away when
			// building the tree throws.
			try
			{
                foreach (Device device in lstDevices)
                {
					AddDevice(null /*root*/, device, m_lstPropertyItems);
				}

				// Only items collected for ROOT devices reach the grid; nested items arrive
				// through their parents' Children.
				foreach (TpuPropertyItem item in m_lstPropertyItems)
				{
					propertyGrid.Items.Add(item);
				}

				propertyGrid.SelectRoot();			
				propertyGrid.TpuInvalidate();
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
			}

			// hide messages
			base.TpuHideMessage();
		}

		private void AddDevice(TpuPropertyItem parent, Device device, List<ITpuPropertyItem> propertyItemList)
		{
			TpuPropertyItem newItem;
			StringBuilder sbText = new StringBuilder(device.Text);
			
			string szValue = device.Value;
			// The value part is added only for a non-empty value. For example, text Pressure,
			// value 2.5 and unit bar give "Pressure: 2.5 bar", while an empty value leaves just
			// the text.
			if (szValue != string.Empty)
			{
				sbText.Append(": ");
				sbText.Append(szValue);
				sbText.Append(" ");
				sbText.Append(device.UnitText);
			}

			newItem = new TpuPropertyItem(sbText.ToString(), string.Empty);

			// A device whose Parent is ROOT, in any letter case, becomes a top-level item. Any
			// other device is attached to the item passed in, or left out when that item is null.
			if (device.Parent.Equals("ROOT", StringComparison.OrdinalIgnoreCase))
				propertyItemList.Add(newItem);
			else
				if (parent != null)
					parent.Children.Add(newItem);

			// Children are always visited with newItem as their parent, even when newItem was left
			// out, so a ROOT-parented child still reaches the top-level list.
			foreach (Device child in device.Children)
			{
				AddDevice(newItem, child, propertyItemList);
			}
		}

		/// <summary>
		/// Clears the controller on deactivate; a device load still running keeps the controller it
		/// was queued with.
		/// </summary>
		protected override void TpuDeactivate()
		{
			// call base
			base.TpuDeactivate();

			// release controller
			m_Controller = null;
		}
	    #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        private IContainer components = null;

        #region Component Designer generated code
		private void InitializeComponent()
		{
            this.propertyGrid = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuPropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.AlwaysShowCursor = true;
            this.propertyGrid.Border = false;
            this.propertyGrid.BorderFrame = DRAVEVIO.Robotics.Paint.TPU.Controls.BorderFrame.None;
            this.propertyGrid.DoubleBuffered = true;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.ReadOnly = false;
            this.propertyGrid.ShowTypeColumn = false;
            this.propertyGrid.Size = new System.Drawing.Size(320, 192);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.Text = "";
            this.propertyGrid.Transparent = false;
            this.propertyGrid.WholeLineSelect = true;
            this.propertyGrid.WidthName = 304;
            this.propertyGrid.WidthType = 0;
            // 
            // TpuPopupDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.propertyGrid);
            this.Name = "TpuPopupDevices";
            this.Size = new System.Drawing.Size(320, 192);
            this.ResumeLayout(false);

		}
		#endregion
    }
}

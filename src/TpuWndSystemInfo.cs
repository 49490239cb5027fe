/*
 * Shows system information nodes named in the screen's XML configuration in a property grid, and
 * offers reset and device popups. On activation the grid is cleared and disabled.
 * TpuInitializeData resolves and initializes each configured node and adds it to the grid. When
 * InvokeRequired is true, that add is marshalled to the control's thread.
 * TpuInitializeDataFinished re-enables the grid and selects its root. Deactivation clears the grid
 * again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Hardware;
using DRAVEVIO.Robotics.Paint.TPU.Screens;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
  public class TpuWndSystemInfo : TpuWindowBaseRobot
  {
    private System.ComponentModel.IContainer components;
    private TpuPropertyGrid gridSystemInfo;

    public TpuWndSystemInfo()
    {
      InitializeComponent();
    }


    protected override void TpuActivate()
    {
      base.TpuActivate();

      gridSystemInfo.Items.Clear();
      // The grid stays disabled until TpuInitializeDataFinished enables it, so a partly filled
      // list can't be navigated.
      gridSystemInfo.Enabled = false;
    }
        
    protected override object TpuInitializeData()
    {
      base.TpuInitializeData();

      if (XmlConfiguration != null && XmlConfiguration is XmlElement && (XmlConfiguration as XmlElement).HasAttribute("InfoNodes"))
      {
        // Node names are separated by semicolons, so "A;B" gives two lookups.
        string[] arrayInfoNodes = XmlConfiguration.Attributes["InfoNodes"].Value.Split(';');
        foreach (string infoNode in arrayInfoNodes)
        {
          try
          {
            ISystemInfoNode iSystemInfoNode = m_iTpuApplication.GetObject<ISystemInfoNode>(infoNode);
            // A node is added only if it resolves, its Init returns true, and it implements
            // ITpuPropertyItem. Otherwise it is skipped without logging.
            if (iSystemInfoNode != null && iSystemInfoNode.Init(m_iTpuApplication) && iSystemInfoNode is ITpuPropertyItem)
            {
              if (InvokeRequired == true)
              {
                // BeginInvoke queues the add without waiting, so nodes may appear in the grid
                // after this method returns.
                BeginInvoke(new Handler<ITpuPropertyItem>(AddInfoNode), iSystemInfoNode as ITpuPropertyItem);
              }
              else
              {
                AddInfoNode(iSystemInfoNode as ITpuPropertyItem);
              }
              
            }
          }
          catch (Exception ex)
          {
            // A failure on one node is logged, and the loop moves on to the next node.
            Log.Exception(ex);
          }
        }
      }

      return null;
    }


    protected override void TpuInitializeDataFinished(object data)
    {
      base.TpuInitializeDataFinished(data);

      gridSystemInfo.Enabled = true;
      gridSystemInfo.SelectRoot();
      gridSystemInfo.Invalidate();
    }


    private void AddInfoNode(ITpuPropertyItem iPropertyItem)
    {
      gridSystemInfo.Items.Add(iPropertyItem);
      gridSystemInfo.EnsureSelectionIsVisible();
      gridSystemInfo.TpuInvalidate();
    }
    
    protected override void TpuDeactivate()
    {
      base.TpuDeactivate();

      gridSystemInfo.Items.Clear();
    }
    

    public override void OnTpuCommand(TpuShortcutBar.TpuShortcut sender)
    {
      base.OnTpuCommand(sender);

      if (sender == null)
        return;
      

      switch (sender.ID)
      {
        case "Reset":  
          // TpuPopupFinished acts only on a Yes answer, so Cancel leaves the TPU running.
          TpuShowPopup(new TpuPopupMessage(GetString("ResetTpu"), Buttons.Yes | Buttons.Cancel, Buttons.Yes));
          break;

        case "Devices":                    
          TpuShowPopup(new TpuPopupDevices(Controller));
          break;
      }
    }



    protected override void TpuPopupFinished(TpuPopupBase tpuPopup)
    {
      base.TpuPopupFinished(tpuPopup);

      // Other popups, such as the devices popup, don't match this cast and are ignored here.
      TpuPopupMessage tpuMessageBox = tpuPopup as TpuPopupMessage;
      if (tpuMessageBox != null)
      {
        Buttons eResult = tpuMessageBox.Result;

        if (eResult == Buttons.Yes)
        {
          //Reset TPU
          (m_iTpuApplication.Hardware as Hardware.Hardware).Reset();
        }

      }
    }
    

    private void gridSystemInfo_OnEnter(TpuPropertyGrid grid, ITpuPropertyItem iPropertyItem)
    {
      // Pressing Enter on a node toggles it between expanded and collapsed.
      iPropertyItem.Expanded = !iPropertyItem.Expanded;

      grid.Invalidate();
    }


    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
      gridSystemInfo = new TpuPropertyGrid();
      SuspendLayout();
      // 
      // gridSystemInfo
      // 
      gridSystemInfo.AlwaysShowCursor = true;
      gridSystemInfo.Border = false;
      gridSystemInfo.BorderFrame = BorderFrame.None;
      gridSystemInfo.DoubleBuffered = true;
      gridSystemInfo.Location = new Point(0, 0);
      gridSystemInfo.Name = "gridSystemInfo";
      gridSystemInfo.ReadOnly = false;
      gridSystemInfo.ShowTypeColumn = false;
      gridSystemInfo.Size = new Size(320, 192);
      gridSystemInfo.TabIndex = 0;
      gridSystemInfo.Transparent = false;
      gridSystemInfo.WholeLineSelect = true;
      gridSystemInfo.WidthName = 304;
      gridSystemInfo.WidthType = 0;
      gridSystemInfo.OnEnter += new Handler<TpuPropertyGrid, ITpuPropertyItem>(gridSystemInfo_OnEnter);
      // 
      // TpuWndSystemInfo
      // 
      AutoScaleDimensions = new SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      BackColor = Color.White;
      Controls.Add(gridSystemInfo);
      Name = "TpuWndSystemInfo";
      Size = new Size(320, 192);
      ResumeLayout(false);
    }

    
  }

}

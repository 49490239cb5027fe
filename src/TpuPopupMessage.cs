/*
 * Shows a message popup with one button for each Buttons flag set, labelled from the popup's
 * resources. Pressing a button records its flag as Result and then closes the popup, so the window
 * that handles the close can read Result.
 */
using System;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU
{
    [Flags]
    public enum Buttons
    {
        Yes = 1,
        Cancel = 2
    }

    /// <summary>
    /// Shows a text and a button for each flag set; Result is the button pressed.
    /// </summary>
    public class TpuPopupMessage : TpuPopupBase
    {
        private Buttons m_eResult;
        private Button m_btnDefault;

        public TpuPopupMessage(string szText, Buttons buttons, Buttons defaultButton)
        {
            Resources.Resources resources = ResourceManager.Instance.LoadResources(this);

            TpuLabel lblText = new TpuLabel();
            lblText.Dock = DockStyle.Fill;
            lblText.Text = szText;
            Controls.Add(lblText);

            FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.AutoSize = true;
            Controls.Add(pnlButtons);

            // GetValues yields the flags in value order, so Yes comes before Cancel; Yes | Cancel
            // gives both buttons, Cancel alone gives one.
            foreach (Buttons eButton in Enum.GetValues(typeof(Buttons)))
            {
                if ((buttons & eButton) == 0)
                    continue;
                Button button = new Button();
                // The flag's name, such as "Yes", is the resource key.
                button.Text = resources.GetString(eButton.ToString());
                button.Tag = eButton;
                button.Click += new EventHandler(button_Click);
                pnlButtons.Controls.Add(button);
                // Only a defaultButton equal to one added flag gets focus on activation; a
                // combined value such as Yes | Cancel matches none.
                if (eButton == defaultButton)
                    m_btnDefault = button;
            }
        }

        public Buttons Result
        {
            // Stays 0 when Escape closes the popup without a button being pressed.
            get { return m_eResult; }
        }

        protected override void TpuActivate()
        {
            base.TpuActivate();
            if (m_btnDefault != null)
                m_btnDefault.Select();
        }

        private void button_Click(object sender, EventArgs e)
        {
            // Set before TpuClose, because its TpuClosed handlers run first and may read Result.
            m_eResult = (Buttons)((Button)sender).Tag;
            TpuClose();
        }
    }
}

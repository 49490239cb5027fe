/*
 * A plain property-grid row holding a name, a type text and a list of child rows. It starts
 * expanded, so its children show in a TpuPropertyGrid until Expanded is cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// A named row with children; it starts expanded.
    /// </summary>
    public class TpuPropertyItem : ITpuPropertyItem
    {
        private List<ITpuPropertyItem> m_lstChildren = new List<ITpuPropertyItem>();
        private string m_szName;
        private string m_szType;

        public TpuPropertyItem(string szName, string szType)
        {
            m_szName = szName;
            m_szType = szType;
            Expanded = true;
        }

        public IList<ITpuPropertyItem> Children
        {
            get { return m_lstChildren; }
        }

        public bool Expanded { get; set; }

        public bool ReadOnly { get; set; }

        public object Tag { get; set; }

        public string Name
        {
            get { return m_szName; }
        }

        public string Type
        {
            get { return m_szType; }
        }

        public object Value { get; }

        /// <summary>
        /// While this is null, the grid paints no background for the row when it is not selected.
        /// </summary>
        public SolidBrush BackgroundBrush { get; set; }
    }
}

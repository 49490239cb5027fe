using System;
using System.Collections.Generic;
using System.Drawing;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// A row of a TpuPropertyGrid; its children show below it while it is expanded.
    /// </summary>
    public interface ITpuPropertyItem
    {
        IList<ITpuPropertyItem> Children { get; }
        bool Expanded { get; set; }
        bool ReadOnly { get; set; }
        object Tag { get; set; }
        string Name { get; }
        string Type { get; }
        object Value { get; }
        SolidBrush BackgroundBrush { get; set; }
    }
}

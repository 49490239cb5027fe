using System;
using System.Drawing;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// Shared GDI objects, so that painting does not create them again.
    /// </summary>
    public static class GdiProxy
    {
        public static readonly SolidBrush BlackBrush = new SolidBrush(Color.Black);
    }
}

/*
 * Carries the Graphics of a paint pass to DoDrawGraphics overrides, which read it through the
 * Graphics property.
 */
using System;
using System.Drawing;

namespace DRAVEVIO.Robotics.Paint.TPU
{
    public class DrawEventArgs : EventArgs
    {
        private Graphics m_Graphics;

        public DrawEventArgs(Graphics graphics)
        {
            m_Graphics = graphics;
        }

        public Graphics Graphics
        {
            get { return m_Graphics; }
        }
    }
}

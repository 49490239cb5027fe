/*
 * Declares the delegate types for work items and typed callbacks, and single-member enums for a
 * border style and an indicator text.
 */
using System;

namespace DRAVEVIO.Robotics.Paint.Base
{
    public delegate void WorkHandler(object obj);
}

namespace DRAVEVIO.Robotics.Paint.TPU
{
    public delegate void Handler<T>(T value);
    public delegate void Handler<T1, T2>(T1 value1, T2 value2);
}

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    public enum BorderFrame
    {
        None
    }
}

namespace DRAVEVIO.Robotics.Paint.TPU.Controls.Internal
{
    public enum enumIndicatorText
    {
        LOADING
    }
}

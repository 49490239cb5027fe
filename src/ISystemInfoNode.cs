using System;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.SystemInfo
{
    /// <summary>
    /// A node of the System Info window; Init returns false when the node cannot be shown.
    /// </summary>
    public interface ISystemInfoNode
    {
        bool Init(ITpuApplication iTpuApplication);
    }
}

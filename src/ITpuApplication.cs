using System;

namespace DRAVEVIO.Robotics.Paint.TPU
{
    public interface ITpuApplication
    {
        /// <summary>
        /// Creates the object a configuration name stands for, or returns null.
        /// </summary>
        T GetObject<T>(string szName);

        /// <summary>
        /// The pendant's hardware.
        /// </summary>
        object Hardware { get; }
    }
}

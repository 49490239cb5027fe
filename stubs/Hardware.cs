// Stand-in for the TPU hardware, a device that is not rebuilt here: Reset() reports the reset
// with a line on standard output.
using System;

namespace DRAVEVIO.Robotics.Paint.TPU.Hardware
{
    public class Hardware
    {
        public void Reset()
        {
            Console.WriteLine("TPU hardware reset");
        }
    }
}

using System;

namespace DRAVEVIO.Robotics.Paint.Logging
{
    /// <summary>
    /// Writes the program's log to standard error.
    /// </summary>
    public static class Log
    {
        public static void Exception(Exception ex)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + ex);
        }
    }
}

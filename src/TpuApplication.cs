using System;

namespace DRAVEVIO.Robotics.Paint.TPU
{
    /// <summary>
    /// The pendant program: creates the objects that configuration names stand for.
    /// </summary>
    public class TpuApplication : ITpuApplication
    {
        private object m_Hardware;

        public TpuApplication(object hardware)
        {
            m_Hardware = hardware;
        }

        public object Hardware
        {
            get { return m_Hardware; }
        }

        /// <summary>
        /// A name is the name or full name of a type of the program; null when no such type is a T.
        /// </summary>
        public T GetObject<T>(string szName)
        {
            foreach (Type type in typeof(TpuApplication).Assembly.GetTypes())
            {
                if ((type.Name == szName || type.FullName == szName) && typeof(T).IsAssignableFrom(type) && !type.IsAbstract)
                    return (T)Activator.CreateInstance(type);
            }
            return default(T);
        }
    }
}

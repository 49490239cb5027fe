using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Paint.Resources
{
    /// <summary>
    /// The strings of one owner type, read from the resources file.
    /// </summary>
    public class Resources
    {
        private Dictionary<string, string> m_dicStrings;

        public Resources(Dictionary<string, string> dicStrings)
        {
            m_dicStrings = dicStrings;
        }

        /// <summary>
        /// Returns the key itself when the string is missing, so the screen still shows a text.
        /// </summary>
        public string GetString(string szKey)
        {
            string szValue;
            if (m_dicStrings.TryGetValue(szKey, out szValue))
                return szValue;
            return szKey;
        }
    }
}

/*
 * Holds a pair of strings, a key name and a Chinese name, behind plain get/set properties.
 */
namespace UISkinLibrary
{
    public class SkinWrapper
    {
        /// <summary>
        /// Both fields stay null until their property is set.
        /// </summary>
        private string m_key;
        private string m_chinese;

 
        public string KeyName
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public string ChineseName
        {
            get { return m_chinese; }
            set { m_chinese = value; }
        }


    }
}

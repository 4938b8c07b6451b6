using System.Collections.Generic;

namespace dummyReader
{
    /// <summary>
    /// The settings of one reader instance, as FormMain.GetInstance returns them and
    /// FormMain.Settings applies them.
    /// </summary>
    public class Instance
    {
        public string name;
        public string MySQLServer;
        public string MySQLUserid;
        public string MySQLPassword;
        public string DatabaseName;
        public int MySQLPort = 3306;
        public int clockInterval;
        public bool enabled;
        public string flowURL;
        public string contentGroup;
        public HashSet<string> ports = new HashSet<string>();
        public bool readFromBL;
    }
}

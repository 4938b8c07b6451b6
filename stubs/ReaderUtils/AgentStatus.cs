// Stand-in for the maker's ReaderUtils library, which no registry serves: the reader's heartbeat,
// kept as one row per module name in the agent_status table of the reader's database.
using System;
using MySql.Data.MySqlClient;

namespace ReaderUtils
{
    public class AgentStatus
    {
        private readonly string connectionString;

        public string ModuleName { get; set; }

        public AgentStatus(string server, int port, string database, string userid, string password)
        {
            MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder();
            cs.Server = server;
            cs.Port = (uint)port;
            cs.Database = database;
            cs.UserID = userid;
            cs.Password = password;
            cs.CharacterSet = "utf8mb4";
            connectionString = cs.ToString();
        }

        /// <summary>
        /// This records the latest state of the module over a connection of its own. interval is
        /// the reader's interval in minutes. A failure is logged and not thrown.
        /// </summary>
        public void HeartBeat(bool ok, string message, int interval)
        {
            try
            {
                using (MySqlConnection connection = new MySqlConnection(connectionString))
                using (MySqlCommand command = new MySqlCommand("INSERT INTO agent_status (moduleName, ok, message, `interval`, lastBeat) VALUES (@moduleName, @ok, @message, @interval, NOW()) " +
                    "ON DUPLICATE KEY UPDATE ok=VALUES(ok), message=VALUES(message), `interval`=VALUES(`interval`), lastBeat=VALUES(lastBeat)", connection))
                {
                    command.Parameters.AddWithValue("@moduleName", ModuleName);
                    command.Parameters.AddWithValue("@ok", ok);
                    command.Parameters.AddWithValue("@message", message);
                    command.Parameters.AddWithValue("@interval", interval);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, ModuleName + ": Error writing the heartbeat: " + ex.Message);
            }
        }
    }
}

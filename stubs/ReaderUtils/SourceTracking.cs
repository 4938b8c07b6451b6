// Stand-in for the maker's ReaderUtils library, which no registry serves: the sources that records
// come from, kept in the source table of the reader's database.
using MySql.Data.MySqlClient;

namespace ReaderUtils
{
    public class SourceTracking
    {
        public enum SourceType { BorderWaitTimes }

        private readonly MySqlConnection connection;
        private readonly string application;

        /// <summary>
        /// connection must be open. application names the program that reads the sources, and is
        /// stored with the sources that it adds ("" when not named).
        /// </summary>
        public SourceTracking(MySqlConnection connection, string application)
        {
            this.connection = connection;
            this.application = application;
        }

        /// <summary>
        /// This returns the ID of the source with this name and type, adding the source first when
        /// there is none. description may be null. Errors throw.
        /// </summary>
        public int GetSourceId(string name, string organisation, SourceType type, string url, string description)
        {
            using (MySqlCommand command = new MySqlCommand("SELECT ID FROM source WHERE name=@name AND type=@type", connection))
            {
                command.Parameters.AddWithValue("@name", name);
                command.Parameters.AddWithValue("@type", type.ToString());
                object id = command.ExecuteScalar();
                if (id != null)
                {
                    return (int)id;
                }

                command.CommandText = "INSERT INTO source (name, organisation, type, url, description, application) VALUES (@name, @organisation, @type, @url, @description, @application)";
                command.Parameters.AddWithValue("@organisation", organisation);
                command.Parameters.AddWithValue("@url", url);
                command.Parameters.AddWithValue("@description", description);
                command.Parameters.AddWithValue("@application", application);
                command.ExecuteNonQuery();
                return (int)command.LastInsertedId;
            }
        }
    }
}

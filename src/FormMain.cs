/*
 * Runs one reader instance that downloads a border wait-time XML feed on a countdown and mirrors
 * the ports ticked in a grid into MySQL custom and custom_tag rows under a single topic. A
 * one-second timer counts clockSeconds down; at zero it passes the ticked port IDs to
 * bgWorkerDatafeed, which opens dbConn and calls ReadFeed, which in turn parses the XML, resolves
 * the topic with GetTopicID, loads existing rows with GetCurrentRecords and applies inserts,
 * updates and deletes in UpdateCustom inside a transaction. A second connection, dbConnGUI, is
 * opened at load, by Test DB Connect and by a 30-second retry timer to decide dbOK. dbOK gates the
 * feed timer, the AgentStatus heartbeats and the content-group list. The UI thread and the workers
 * share settings through lock-guarded properties, and they share errMsg, which the worker fills
 * and the completion handler reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using ReaderUtils;
using RestSharp;
using System.Xml.Linq;

namespace dummyReader
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Address the feed worker downloads; the timer tick copies it into whichURL before each
        /// read.
        /// </summary>
        private const string URL = "https://bwt.cbp.gov/xml/bwt.xml";
        /// <summary>
        /// Topic name looked up, or created, in custom_topic; every port record written by
        /// UpdateCustom hangs off this topic's ID.
        /// </summary>
        private const string TOPIC = "CBP Wait Times";

        /// <summary>
        /// Maps each content-group label in the combo box to a hub ID; "Global" maps to null, which
        /// makes GetTopicID use its hubID IS NULL query.
        /// </summary>
        private Dictionary<string, int?> contentGroups = new Dictionary<string, int?>();
        /// <summary>
        /// Selected group name; ToggleDBStatus reselects it after reloading the list and falls back
        /// to "Global" when it is no longer listed.
        /// </summary>
        private string contentGroup = "Global";

        /// <summary>
        /// Raised while FormMain_Load pushes stored settings into the controls, so their change
        /// handlers don't write the same values back.
        /// </summary>
        private bool ignoreEvents = false;

        /// <summary>
        /// Created only in ToggleDBStatus after a successful database check; every heartbeat call
        /// is guarded by dbOK so it isn't used before then.
        /// </summary>
        AgentStatus agentStatus;

        /// <summary>
        /// Port names to tick, as supplied by Settings; FormMain_Load reads it to set the grid
        /// checkboxes. The lock covers swapping the reference, not changes to the set's contents.
        /// </summary>
        private HashSet<string> ports { get { lock (locker) { return _ports; } } set { lock (locker) { _ports = value; } } }
        private HashSet<string> _ports = new HashSet<string>();

        /// <summary>
        /// Hub ID of the selected content group, set by comboBoxContentGroup_SelectedIndexChanged;
        /// null selects the global topic.
        /// </summary>
        private int? hubID = null;

        /// <summary>
        /// Current instance name; it becomes the window title and the prefix on every error log
        /// line.
        /// </summary>
        private string instanceName = String.Empty;

        private string originalInstanceName = String.Empty;

        /// <summary>
        /// Stored with the instance settings and mirrored in checkBoxReadFromBL.
        /// </summary>
        private bool readFromBL { get { lock (locker) { return _readFromBL; } } set { lock (locker) { _readFromBL = value; } } }
        private bool _readFromBL = false;

        /// <summary>
        /// MySQL connection settings. Each property takes locker because DBInit reads them on the
        /// datafeed worker thread while UI handlers may write them.
        /// </summary>
        private string MySQLServer { get { lock (locker) { return _MySQLServer; } } set { lock (locker) { _MySQLServer = value; } } }
        private string _MySQLServer = "localhost";
        private string MySQLUserid { get { lock (locker) { return _MySQLUserid; } } set { lock (locker) { _MySQLUserid = value; } } }
        private string _MySQLUserid = "Updater";
        private string MySQLPassword { get { lock (locker) { return _MySQLPassword; } } set { lock (locker) { _MySQLPassword = value; } } }
        private string _MySQLPassword = "YOUR_DB_PASSWORD";
        private string DatabaseName { get { lock (locker) { return _DatabaseName; } } set { lock (locker) { _DatabaseName = value; } } }
        private string _DatabaseName = "superticker";
        private int MySQLPort { get { lock (locker) { return _MySQLPort; } } set { lock (locker) { _MySQLPort = value; } } }
        private int _MySQLPort = 3306;

        /// <summary>
        /// Whether the reader is running; together with dbOK it decides whether timerDatafeed runs
        /// and Read Now is enabled.
        /// </summary>
        private bool enabled = false;
        /// <summary>
        /// Set by ToggleDBStatus from the last GUI connection check; heartbeats are sent only while
        /// this is true.
        /// </summary>
        private bool dbOK = false;

        /// <summary>
        /// Connection used only by the datafeed worker; DBInit replaces it before each read.
        /// </summary>
        MySqlConnection dbConn;
        /// <summary>
        /// Separate connection for the UI side and for the loading and test workers, so a check
        /// never touches the feed worker's connection.
        /// </summary>
        MySqlConnection dbConnGUI;

        /// <summary>
        /// Both commands are created once in FormMain_Load and reused; the init methods only attach
        /// a new connection to them.
        /// </summary>
        MySqlCommand dbCommand;
        MySqlCommand dbCommandGUI;

        /// <summary>
        /// Flow address that Get DB Info queries for the database location.
        /// </summary>
        string flowURL = "localhost/chameleon";

        /// <summary>
        /// Read by ReadFeed on the worker thread and set by the timer tick on the UI thread, hence
        /// the lock.
        /// </summary>
        private string whichURL { get { lock (locker) { return _whichURL; } } set { lock (locker) { _whichURL = value; } } }
        private string _whichURL = URL;

        /// <summary>
        /// Minutes between reads; after each read clockSeconds is reset to clockInterval*60, so 15
        /// gives 900 seconds, shown as 15:00.
        /// </summary>
        int clockInterval = 15;
        /// <summary>
        /// Source ID looked up in ToggleDBStatus and stored on each new custom row; it stays 0 when
        /// the lookup throws.
        /// </summary>
        int dataSourceID;
        /// <summary>
        /// Error text shared by the worker and its completion handler: empty at the end of a read
        /// means success. The worker writes it, and the UI thread reads and clears it.
        /// </summary>
        string errMsg = String.Empty;

        /// <summary>
        /// Seconds until the next read; write it through clockSeconds so the clock box follows.
        /// </summary>
        int _clockSeconds = 5 * 60;

        /// <summary>
        /// Single lock for all the guarded setting properties.
        /// </summary>
        private readonly object locker = new object();

        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pushes stored settings into the controls with ignoreEvents raised and prepares both
        /// connections. It fills the ports grid from Globals.portsByID, ticking each name found in
        /// ports, and then starts bgWorkerLoading to test the database off the UI thread.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            originalInstanceName = this.Text;

            ignoreEvents = true;
            // Goes through the property so textBoxClock shows the full interval at once, e.g. 15
            // minutes shows 15:00.
            clockSeconds = clockInterval * 60;
            numericUpDownDatafeedInterval.Value = clockInterval;
            checkBoxReadFromBL.Checked = readFromBL;
            textBoxMysqlServer.Text = MySQLServer;
            textBoxMysqlDatabase.Text = DatabaseName;
            textBoxMysqlUserid.Text = MySQLUserid;
            textBoxMysqlPassword.Text = MySQLPassword;
            numericUpDownMySQLPort.Value = MySQLPort;
            ignoreEvents = false;

            // Only dbCommand and dbCommandGUI live on from here; DBInit and DBInitGUI swap in new
            // connections built from the current settings.
            dbConn = new MySqlConnection();
            dbCommand = new MySqlCommand();

            dbConnGUI = new MySqlConnection();
            dbCommandGUI = new MySqlCommand();

            textBoxFlowURL.Text = flowURL;

            foreach (string s in Globals.portsByID.Values)
            {
                // Each row is [ticked, name]; getPorts and getPortIDs read cells 0 and 1 in that
                // order.
                radGridPorts.Rows.Add(new object[] { ports.Contains(s), s });
            }
            // Sorts the rows by port name for display; the row order doesn't affect which ports
            // are read.
            radGridPorts.Columns[1].Sort(Telerik.WinControls.UI.RadSortOrder.Ascending, false);

            // Its completion handler sets dbOK and then applies the stored enabled state.
            bgWorkerLoading.RunWorkerAsync();
        }

        /// <summary>
        /// Sends a final heartbeat with a false status, but only after a successful database check,
        /// since agentStatus exists only then.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (dbOK)
            {
                agentStatus.HeartBeat(false, "Application Closed", 0);
            }
        }

        /// <summary>
        /// Snapshot of the current settings. ports comes from the ticked grid rows, not from the
        /// ports field, so ticks made since load are included.
        /// </summary>
        public Instance GetInstance()
        {
            return new Instance
            {
                name = instanceName,
                MySQLServer = this.MySQLServer,
                MySQLUserid = this.MySQLUserid,
                MySQLPassword = this.MySQLPassword,
                DatabaseName = this.DatabaseName,
                MySQLPort = this.MySQLPort,
                clockInterval = this.clockInterval,
                enabled = this.enabled,
                flowURL = this.flowURL,
                contentGroup = this.contentGroup,
                ports = this.getPorts(),
                readFromBL = this.readFromBL
            };
        }

        /// <summary>
        /// Applies saved settings. The name goes through the instance setter straight to the text
        /// box and title; the other values reach the controls only when FormMain_Load copies them.
        /// </summary>
        public void Settings(Instance instance)
        {
            this.instance = instance.name;
            this.MySQLServer = instance.MySQLServer;
            this.MySQLUserid = instance.MySQLUserid;
            this.MySQLPassword = instance.MySQLPassword;
            this.DatabaseName = instance.DatabaseName;
            this.MySQLPort = instance.MySQLPort;
            this.clockInterval = instance.clockInterval;
            this.enabled = instance.enabled;
            this.flowURL = instance.flowURL;
            this.contentGroup = instance.contentGroup;
            this.ports = instance.ports;
            this.readFromBL = instance.readFromBL;
        }

        /// <summary>
        /// Collects the names of the ticked rows; cell 0 holds the bool supplied when the row was
        /// added in FormMain_Load.
        /// </summary>
        private HashSet<string> getPorts()
        {
            HashSet<string> ports = new HashSet<string>();

            for (int rowNumber = 0; rowNumber < radGridPorts.Rows.Count; rowNumber++)
            {
                if ((bool)radGridPorts.Rows[rowNumber].Cells[0].Value)
                {
                    ports.Add((string)radGridPorts.Rows[rowNumber].Cells[1].Value);
                }
            }

            return ports;
        }

        /// <summary>
        /// Same scan as getPorts, but maps each ticked name through Globals.portsByName to the ID
        /// that ReadFeed matches against port_number. It is called on the UI thread before the
        /// worker starts, and the worker gets only the resulting set.
        /// </summary>
        private HashSet<string> getPortIDs()
        {
            HashSet<string> ports = new HashSet<string>();

            for (int rowNumber = 0; rowNumber < radGridPorts.Rows.Count; rowNumber++)
            {
                if ((bool)radGridPorts.Rows[rowNumber].Cells[0].Value)
                {
                    string port = (string)radGridPorts.Rows[rowNumber].Cells[1].Value;
                    ports.Add(Globals.portsByName[port]);
                }
            }

            return ports;
        }

        /// <summary>
        /// Write-only; sets the text box, the window title and instanceName in one chain. Writing
        /// the text box also raises textBoxInstance_TextChanged, which repeats the same assignment.
        /// </summary>
        public string instance
        {
            set { textBoxInstance.Text = this.Text = instanceName = value; }
        }

        /// <summary>
        /// Builds a fresh connection for the feed worker from the current settings, with 30-second
        /// connect and command timeouts and utf8mb4 text. It runs at the start of every read, so
        /// changed settings take effect on the next read.
        /// </summary>
        private void DBInit()
        {
            MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder();
            cs.Server = this.MySQLServer;
            cs.UserID = this.MySQLUserid;
            cs.Password = this.MySQLPassword;
            // The port comes from a control limited to 0..65535, so the unsigned cast keeps its
            // value.
            cs.Port = (uint)this.MySQLPort;
            cs.Database = this.DatabaseName;
            cs.ConnectionTimeout = 30;
            cs.DefaultCommandTimeout = 30;
            cs.CharacterSet = "utf8mb4";

            dbConn = new MySqlConnection(cs.ToString());
            dbCommand.CommandType = System.Data.CommandType.Text;
            dbCommand.Connection = dbConn;
        }

        /// <summary>
        /// Opens dbConn unless it is already open. On failure it logs and returns false instead of
        /// throwing, so the worker can report "Could not connect to database."
        /// </summary>
        private bool DBConnect()
        {
            bool ret = true;

            try
            {
                if (dbConn.State != System.Data.ConnectionState.Open)
                {
                    dbConn.Open();
                }
            }
            catch (Exception ex)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": Error connecting to the database: " + ex.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Closes dbConn; a failure is logged and returned as false.
        /// </summary>
        public bool DBDisconnect()
        {
            bool ret = true;

            try
            {
                dbConn.Close();
            }
            catch (Exception ex)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": Error disconnecting to the database: " + ex.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Same build as DBInit, for dbConnGUI. It runs on the UI thread from Test DB Connect and
        /// on worker threads from the loading and retry workers.
        /// </summary>
        private void DBInitGUI()
        {
            MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder();
            cs.Server = this.MySQLServer;
            cs.UserID = this.MySQLUserid;
            cs.Password = this.MySQLPassword;
            cs.Port = (uint)this.MySQLPort;
            cs.Database = this.DatabaseName;
            cs.ConnectionTimeout = 30;
            cs.DefaultCommandTimeout = 30;
            cs.CharacterSet = "utf8mb4";

            dbConnGUI = new MySqlConnection(cs.ToString());
            dbCommandGUI.CommandType = System.Data.CommandType.Text;
            dbCommandGUI.Connection = dbConnGUI;
        }

        /// <summary>
        /// Opens dbConnGUI if needed; errors are logged and turned into false. The workers ignore
        /// this result and later check the connection state instead.
        /// </summary>
        private bool DBConnectGUI()
        {
            bool ret = true;

            try
            {
                if (dbConnGUI.State != System.Data.ConnectionState.Open)
                {
                    dbConnGUI.Open();
                }
            }
            catch (Exception ex)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": Error connecting to the database: " + ex.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Closes dbConnGUI after ToggleDBStatus has finished using it.
        /// </summary>
        public bool DBDisconnectGUI()
        {
            bool ret = true;

            try
            {
                dbConnGUI.Close();
            }
            catch (Exception ex)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": Error disconnecting to the database: " + ex.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Sets enabled and shows image 3 while running or image 0 while stopped, sending the
        /// matching heartbeat if dbOK. The feed timer and Read Now run only when the database is OK
        /// and the reader is enabled.
        /// </summary>
        private void ToggleEnabledStatus(bool ok)
        {
            enabled = ok;

            if (ok == true)
            {
                radButtonPlayPause.ImageIndex = 3;
                if (dbOK)
                {
                    agentStatus.HeartBeat(true, "Reader Active", clockInterval);
                }
            }
            else
            {
                radButtonPlayPause.ImageIndex = 0;
                if (dbOK)
                {
                    agentStatus.HeartBeat(true, "Reader Inactive", clockInterval);
                }
            }

            timerDatafeed.Enabled = radButtonReadNow.Enabled = (dbOK && enabled);
        }

        /// <summary>
        /// Records the database state. On success it creates agentStatus, sends a heartbeat, looks
        /// up the data source ID and reloads the content groups through dbConnGUI, which every
        /// caller still holds open here. On failure it only shows image 1. In both cases the
        /// 30-second retry timer runs only while the database is down.
        /// </summary>
        private void ToggleDBStatus(bool ok)
        {
            this.dbOK = ok;

            if (ok == true)
            {
                agentStatus = new AgentStatus(MySQLServer, MySQLPort, DatabaseName, MySQLUserid, MySQLPassword);
                agentStatus.ModuleName = "Custom";
                pictureBoxDBStatus.Image = imageListStatus.Images[0];
                if (enabled)
                {
                    agentStatus.HeartBeat(true, "Reader Active", clockInterval);
                }
                else
                {
                    agentStatus.HeartBeat(true, "Reader Inactive", clockInterval);
                }

                dataSourceID = 0;
                try
                {
                    // Uses dbConnGUI, which must still be open; callers disconnect only after this
                    // method returns.
                    SourceTracking source = new SourceTracking(dbConnGUI, "");
                    dataSourceID = source.GetSourceId("CBP Border Wait Times", "CBP", SourceTracking.SourceType.BorderWaitTimes, "https://bwt.cbp.gov/", null);
                }
                catch (Exception ex)
                {
                    BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": " + ex.Message);
                }

                // The list is rebuilt from scratch on each successful check and always starts with
                // Global mapped to null.
                comboBoxContentGroup.Items.Clear();
                contentGroups.Clear();
                comboBoxContentGroup.Items.Add("Global");
                contentGroups.Add("Global", null);
                try
                {
                    dbCommandGUI.CommandText = "SELECT ID, hub_name FROM sr_users_hub";
                    using (MySqlDataReader mysqlReader = dbCommandGUI.ExecuteReader())
                    {
                        while (mysqlReader.Read())
                        {
                            string itemText = mysqlReader.GetString(1);
                            // A repeated hub_name is listed once, with the first hub's ID.
                            if (!contentGroups.ContainsKey(itemText))
                            {
                                contentGroups.Add(itemText, mysqlReader.GetInt32(0));
                                comboBoxContentGroup.Items.Add(itemText);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": " + ex.Message);
                }
                // Reselects the saved group by its text, which raises SelectedIndexChanged and
                // sets hubID. If the group isn't listed, the index stays below zero and Global is
                // chosen instead.
                comboBoxContentGroup.Text = contentGroup;
                if (comboBoxContentGroup.SelectedIndex < 0)
                {
                    comboBoxContentGroup.Text = "Global";
                }
            }
            else
            {
                pictureBoxDBStatus.Image = imageListStatus.Images[1];
            }

            // Retries stop once a check succeeds; a failed check restarts them.
            timerTestDatabase.Enabled = !(dbOK);
            comboBoxContentGroup.Enabled = dbOK;
            timerDatafeed.Enabled = radButtonReadNow.Enabled = dbOK && enabled;
        }

        /// <summary>
        /// Copies the fields into the settings and connects with the GUI connection.
        /// ToggleDBStatus(true) runs while that connection is still open so it can query the hubs,
        /// and the connection is closed only after the message box is dismissed.
        /// </summary>
        private void buttonTestDBConnect_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            this.MySQLServer = textBoxMysqlServer.Text;
            this.DatabaseName = textBoxMysqlDatabase.Text;
            this.MySQLUserid = textBoxMysqlUserid.Text;
            this.MySQLPassword = textBoxMysqlPassword.Text;
            this.MySQLPort = (int)numericUpDownMySQLPort.Value;

            DBInitGUI();

            if (!DBConnectGUI())
            {
                ToggleDBStatus(false);
                MessageBox.Show("Could not connect to database.");
            }
            else
            {
                ToggleDBStatus(true);
                MessageBox.Show("Successful connection to database.");
                DBDisconnectGUI();
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs every second while timerDatafeed is enabled. At zero it stops the timer and
        /// disables both buttons so no second read can start while bgWorkerDatafeed is busy, then
        /// starts the worker with the ticked port IDs.
        /// </summary>
        private void timerDatafeed_Tick(object sender, EventArgs e)
        {
            clockSeconds--;

            // Only an exact zero starts a read; buttonReadNow_Click sets 1 first so that this
            // decrement reaches it.
            if (clockSeconds == 0)
            {
                timerDatafeed.Stop();
                // Disable controls
                radButtonPlayPause.Enabled = radButtonReadNow.Enabled = false;

                errMsg = "Reading Feed";
                textBoxStatus.Text = DateTime.Now.ToLongTimeString() + "  " + errMsg;
                // Cleared after display so the worker starts with no error; any text it sets means
                // the read failed.
                errMsg = string.Empty;

                whichURL = URL;
                // The port IDs are built here on the UI thread because the worker must not read
                // the grid.
                bgWorkerDatafeed.RunWorkerAsync(getPortIDs());
            }
        }

        /// <summary>
        /// Back on the UI thread, turns errMsg into success or failure, sends the matching
        /// heartbeat and logs failures. It shows the result, resets the countdown to the full
        /// interval, and restarts the timer and buttons only if the database is still OK and the
        /// reader still enabled; otherwise both buttons stay disabled.
        /// </summary>
        private void backgroundWorkerDatafeed_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception that escaped the worker counts as a failure.
            if (e.Error != null)
            {
                errMsg = e.Error.Message;
            }

            if (errMsg.Length == 0)
            {
                errMsg = "Feed read successfully.";

                if (dbOK)
                {
                    agentStatus.HeartBeat(true, errMsg, clockInterval);
                }
            }
            else
            {
                if (dbOK)
                {
                    agentStatus.HeartBeat(false, errMsg, clockInterval);
                }

                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": " + errMsg);
            }

            textBoxStatus.Text = DateTime.Now.ToLongTimeString() + "  " + errMsg;
            clockSeconds = clockInterval * 60;

            if (dbOK && enabled)
            {
                timerDatafeed.Start();
                radButtonPlayPause.Enabled = radButtonReadNow.Enabled = true;
            }
        }

        /// <summary>
        /// Worker thread: initializes and opens dbConn and reads the feed. The connection is closed
        /// even if ReadFeed throws, and such an exception reaches the completion handler as
        /// e.Error.
        /// </summary>
        private void backgroundWorkerDatafeed_DoWork(object sender, DoWorkEventArgs e)
        {
            HashSet<string> portIDs = (HashSet<string>)e.Argument;

            DBInit();
            if (DBConnect())
            {
                try
                {
                    ReadFeed(portIDs);
                }
                finally
                {
                    DBDisconnect();
                }
            }
            else
            {
                errMsg = "Could not connect to database.";
            }
        }

        /// <summary>
        /// Downloads and parses the feed and builds a Port with a fixed set of tags for each port
        /// whose port_number is in portIDs. It then resolves the topic, loads the existing rows and
        /// writes the changes in one transaction. Download or parse errors set errMsg and return
        /// before the database is touched.
        /// </summary>
        private void ReadFeed(HashSet<string> portIDs)
        {
            List<Port> ports = new List<Port>();

            try
            {
                RestClient client = new RestClient(whichURL);
                // Requests that take longer than 5000 ms time out.
                client.Timeout = 5000;
                RestRequest request = new RestRequest(RestSharp.Method.GET);
                string input = client.Execute(request).Content;
                XDocument doc = XDocument.Parse(input);

                foreach (XElement port in doc.Descendants("port"))
                {
                    // The explicit string cast gives null when port_number is missing, so such a
                    // port never matches portIDs.
                    string portID = (string)port.Element("port_number");

                    if (portIDs.Contains(portID))
                    {
                        string name = (string)port.Element("port_name");
                        string crossingName = (string)port.Element("crossing_name");
                        // A port "X" with crossing "Y" becomes "X - Y"; with an empty crossing
                        // name the port name is kept alone.
                        name = (crossingName.Length > 0) ? name + " - " + crossingName : name ?? "";

                        Port p = new Port();
                        p.datafeedID = portID;
                        p.tags.Add(new DTag("name", name));
                        p.tags.Add(new DTag("border", (string)port.Element("border")));
                        p.tags.Add(new DTag("status", (string)port.Element("port_status")));
                        p.tags.Add(new DTag("hours", (string)port.Element("hours")));
                        // If any element along one of these chained paths is missing, Element
                        // returns null, the next call throws, and the whole read fails through the
                        // catch below.
                        p.tags.Add(new DTag("commercialMaxLanes", (string)port.Element("commercial_vehicle_lanes").Element("maximum_lanes")));
                        p.tags.Add(new DTag("commercialStatus", (string)port.Element("commercial_vehicle_lanes").Element("standard_lanes").Element("operational_status")));
                        p.tags.Add(new DTag("commercialDelayMinutes", (string)port.Element("commercial_vehicle_lanes").Element("standard_lanes").Element("delay_minutes")));
                        p.tags.Add(new DTag("commercialLanesOpen", (string)port.Element("commercial_vehicle_lanes").Element("standard_lanes").Element("lanes_open")));
                        p.tags.Add(new DTag("commercialFastStatus", (string)port.Element("commercial_vehicle_lanes").Element("FAST_lanes").Element("operational_status")));
                        p.tags.Add(new DTag("commercialFastDelayMinutes", (string)port.Element("commercial_vehicle_lanes").Element("FAST_lanes").Element("delay_minutes")));
                        p.tags.Add(new DTag("commercialFastLanesOpen", (string)port.Element("commercial_vehicle_lanes").Element("FAST_lanes").Element("lanes_open")));
                        p.tags.Add(new DTag("passengerMaxLanes", (string)port.Element("passenger_vehicle_lanes").Element("maximum_lanes")));
                        p.tags.Add(new DTag("passengerStatus", (string)port.Element("passenger_vehicle_lanes").Element("standard_lanes").Element("operational_status")));
                        p.tags.Add(new DTag("passengerDelayMinutes", (string)port.Element("passenger_vehicle_lanes").Element("standard_lanes").Element("delay_minutes")));
                        p.tags.Add(new DTag("passengerLanesOpen", (string)port.Element("passenger_vehicle_lanes").Element("standard_lanes").Element("lanes_open")));
                        p.tags.Add(new DTag("nexusStatus", (string)port.Element("passenger_vehicle_lanes").Element("NEXUS_SENTRI_lanes").Element("operational_status")));
                        p.tags.Add(new DTag("nexusDelayMinutes", (string)port.Element("passenger_vehicle_lanes").Element("NEXUS_SENTRI_lanes").Element("delay_minutes")));
                        p.tags.Add(new DTag("nexusLanesOpen", (string)port.Element("passenger_vehicle_lanes").Element("NEXUS_SENTRI_lanes").Element("lanes_open")));
                        p.tags.Add(new DTag("passengerReadyStatus", (string)port.Element("passenger_vehicle_lanes").Element("ready_lanes").Element("operational_status")));
                        p.tags.Add(new DTag("passengerReadyDelayMinutes", (string)port.Element("passenger_vehicle_lanes").Element("ready_lanes").Element("delay_minutes")));
                        p.tags.Add(new DTag("passengerReadyLanesOpen", (string)port.Element("passenger_vehicle_lanes").Element("ready_lanes").Element("lanes_open")));
                        p.tags.Add(new DTag("pedestrianMaxLanes", (string)port.Element("pedestrian_lanes").Element("maximum_lanes")));
                        p.tags.Add(new DTag("pedestrianStatus", (string)port.Element("pedestrian_lanes").Element("standard_lanes").Element("operational_status")));
                        p.tags.Add(new DTag("pedestrianDelayMinutes", (string)port.Element("pedestrian_lanes").Element("standard_lanes").Element("delay_minutes")));
                        p.tags.Add(new DTag("pedestrianLanesOpen", (string)port.Element("pedestrian_lanes").Element("standard_lanes").Element("lanes_open")));
                        p.tags.Add(new DTag("pedestrianReadyStatus", (string)port.Element("pedestrian_lanes").Element("ready_lanes").Element("operational_status")));
                        p.tags.Add(new DTag("pedestrianReadyDelayMinutes", (string)port.Element("pedestrian_lanes").Element("ready_lanes").Element("delay_minutes")));
                        p.tags.Add(new DTag("pedestrianReadyLanesOpen", (string)port.Element("pedestrian_lanes").Element("ready_lanes").Element("lanes_open")));

                        ports.Add(p);
                    }
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": " + ex.Message);
                return;
            }

            // 0 means the lookup and the insert both failed; GetTopicID has already set errMsg.
            int topicID = GetTopicID(TOPIC);
            if (topicID == 0)
            {
                return;
            }

            Dictionary<string, int> currentRecords;
            Dictionary<int, Dictionary<string, DTag>> currentTags;
            // If this load stops part way, errMsg is set but UpdateCustom still runs, so ports
            // missing from the maps are inserted as new rows.
            GetCurrentRecords(topicID, out currentRecords, out currentTags);

            // Commit follows UpdateCustom even when it caught an error, so rows written before the
            // error are kept.
            using (MySqlTransaction transaction = dbConn.BeginTransaction())
            {
                UpdateCustom(topicID, ports, currentRecords, currentTags);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Finds the topic by name for the current hub, or for no hub, and inserts it with the same
        /// broadcast name when absent. It returns 0 on any error. Parameters are cleared first
        /// because dbCommand is shared with the other queries.
        /// </summary>
        private int GetTopicID(string topic)
        {
            int retVal = 0;

            try
            {
                dbCommand.Parameters.Clear();
                dbCommand.Parameters.AddWithValue("@topic", topic);
                if (hubID == null)
                {
                    dbCommand.CommandText = "SELECT id FROM custom_topic WHERE name=@topic AND hubID IS NULL";
                }
                else
                {
                    dbCommand.CommandText = "SELECT id FROM custom_topic WHERE name=@topic AND hubID=@hubID";
                    // The insert below reuses these parameters, so @hubID exists only in the hub
                    // branch that needs it.
                    dbCommand.Parameters.AddWithValue("@hubID", this.hubID);
                }
                using (MySqlDataReader mysqlReader = dbCommand.ExecuteReader())
                {
                    if (mysqlReader.Read())
                    {
                        retVal = mysqlReader.GetInt32(0);
                    }
                }

                if (retVal == 0)
                {
                    // Insert new topic
                    if (this.hubID == null)
                    {
                        dbCommand.CommandText = "INSERT INTO custom_topic (name, broadcastName) VALUES (@topic, @topic)";
                    }
                    else
                    {
                        dbCommand.CommandText = "INSERT INTO custom_topic (name, broadcastName, hubID) VALUES (@topic, @topic, @hubID)";
                    }
                    dbCommand.ExecuteNonQuery();
                    // LastInsertedId is a long; the new topic's ID is narrowed to int.
                    retVal = (int)dbCommand.LastInsertedId;
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": " + ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Loads the topic's custom rows keyed by datafeedChar and their tags keyed by row ID and
        /// then tag key. For a repeated datafeedChar the first ID read is kept, and tags of rows
        /// not kept are skipped. Both outputs are assigned before the try, so callers get empty
        /// maps on error.
        /// </summary>
        private void GetCurrentRecords(int topicID, out Dictionary<string, int> currentRecords, out Dictionary<int, Dictionary<string, DTag>> currentTags)
        {
            currentRecords = new Dictionary<string, int>();
            currentTags = new Dictionary<int, Dictionary<string, DTag>>();

            try
            {
                dbCommand.CommandText = string.Format("SELECT id, datafeedChar FROM custom WHERE topicID={0} AND datafeedChar IS NOT NULL", topicID);
                using (MySqlDataReader mysqlReader = dbCommand.ExecuteReader())
                {
                    while (mysqlReader.Read())
                    {
                        int id = mysqlReader.GetInt32(0);
                        string datafeedChar = mysqlReader.GetString(1);

                        if (!currentRecords.ContainsKey(datafeedChar))
                        {
                            currentRecords.Add(datafeedChar, id);
                        }
                    }
                }

                if (currentRecords.Count > 0)
                {
                    foreach (int id in currentRecords.Values)
                    {
                        currentTags.Add(id, new Dictionary<string, DTag>());
                    }
                    dbCommand.CommandText = string.Format("SELECT C.ID, TAG.`key`, TAG.`value`, TAG.ID FROM custom C JOIN custom_tag TAG ON TAG.customID=C.ID WHERE c.topicID={0}", topicID);
                    using (MySqlDataReader mysqlReader = dbCommand.ExecuteReader())
                    {
                        while (mysqlReader.Read())
                        {
                            int customID = mysqlReader.GetInt32(0);
                            string k = mysqlReader.GetString(1);
                            string v = mysqlReader.GetString(2);
                            int id = mysqlReader.GetInt32(3);

                            if (currentTags.ContainsKey(customID))
                            {
                                DTag dTag = new DTag(id, k, v);
                                // A second tag with the same key on one row makes Add throw, which
                                // ends the load through the catch.
                                currentTags[customID].Add(k, dTag);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": " + ex.Message);
            }
        }
        /// <summary>
        /// A port with a new datafeedID is inserted as a custom row with output 1 and dataSourceID,
        /// plus all its tags. An existing port gets its lastModified refreshed, changed tag values
        /// updated and missing tags inserted. Rows left in currentRecords afterwards are deleted.
        /// Example: stored A and B with feed B and C updates B, inserts C and deletes A.
        /// </summary>
        private void UpdateCustom(int topicID, List<Port> ports, Dictionary<string, int> currentRecords, Dictionary<int, Dictionary<string, DTag>> currentTags)
        {
            try
            {
                foreach (Port port in ports)
                {
                    if (!currentRecords.ContainsKey(port.datafeedID))
                    {
                        // Add new record
                        dbCommand.CommandText = "INSERT INTO custom (topicID, datafeedChar, output, sourceID) VALUES(@topicID, @datafeedChar, 1, @sourceID)";
                        dbCommand.Parameters.Clear();
                        dbCommand.Parameters.AddWithValue("@topicID", topicID);
                        dbCommand.Parameters.AddWithValue("@datafeedChar", port.datafeedID);
                        dbCommand.Parameters.AddWithValue("@sourceID", dataSourceID);
                        dbCommand.ExecuteNonQuery();
                        // The new row's ID links the tag inserts that follow.
                        int customID = (int)dbCommand.LastInsertedId;

                        foreach (DTag tag in port.tags) 
                        {
                            try
                            {
                                dbCommand.CommandText = "INSERT INTO custom_tag (customID, `key`, `value`, `type`) VALUES (@customID, @tagkey, @tagvalue, @tagtype)";
                                dbCommand.Parameters.Clear();
                                dbCommand.Parameters.AddWithValue("@customID", customID);
                                dbCommand.Parameters.AddWithValue("@tagkey", tag.k);
                                dbCommand.Parameters.AddWithValue("@tagvalue", tag.v);
                                dbCommand.Parameters.AddWithValue("@tagtype", tag.t);
                                dbCommand.ExecuteNonQuery();
                            }
                            catch { }   // Tags are basically optional
                        }
                    }
                    else
                    {
                        // Update existing record
                        int customID = currentRecords[port.datafeedID];

                        dbCommand.CommandText = "UPDATE custom SET lastModified=@lastModified WHERE ID=@id";
                        dbCommand.Parameters.Clear();
                        dbCommand.Parameters.AddWithValue("@lastModified", DateTime.Now);
                        dbCommand.Parameters.AddWithValue("@id", customID);
                        dbCommand.ExecuteNonQuery();

                        // Removing the port marks it as seen; whatever is left after the loop gets
                        // deleted.
                        currentRecords.Remove(port.datafeedID);

                        foreach (DTag tag in port.tags)
                        {
                            // Existing Tag?
                            if (currentTags.ContainsKey(customID) && currentTags[customID].ContainsKey(tag.k))
                            {
                                DTag curTag = currentTags[customID][tag.k];
                                // Only the value text is compared; an equal value causes no write,
                                // and the tag type isn't compared.
                                if (curTag.v != tag.v)
                                {
                                    // Update Tag
                                    try
                                    {
                                        dbCommand.CommandText = "UPDATE custom_tag SET `value`=@tagvalue WHERE ID=@ID";
                                        dbCommand.Parameters.Clear();
                                        dbCommand.Parameters.AddWithValue("@ID", currentTags[customID][tag.k].id);
                                        dbCommand.Parameters.AddWithValue("@tagvalue", tag.v);
                                        dbCommand.ExecuteNonQuery();
                                    }
                                    catch { }   // Tags are basically optional
                                }
                            }
                            else
                            {
                                // Add Tag
                                try
                                {
                                    dbCommand.CommandText = "INSERT INTO custom_tag (customID, `key`, `value`, `type`) VALUES (@customID, @tagkey, @tagvalue, @tagtype)";
                                    dbCommand.Parameters.Clear();
                                    dbCommand.Parameters.AddWithValue("@customID", customID);
                                    dbCommand.Parameters.AddWithValue("@tagkey", tag.k);
                                    dbCommand.Parameters.AddWithValue("@tagvalue", tag.v);
                                    dbCommand.Parameters.AddWithValue("@tagtype", tag.t);
                                    dbCommand.ExecuteNonQuery();
                                }
                                catch { }   // Tags are basically optional
                            }
                        }
                    }
                }

                // Ports missing from this feed read end up here, and so do ports unticked since
                // the last read, because ReadFeed builds only the ticked ones.
                foreach (int i in currentRecords.Values)
                {
                    dbCommand.CommandText = string.Format("DELETE FROM custom WHERE ID={0}", i);
                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, instanceName + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the countdown to 1 and calls the tick directly, so its decrement reaches 0 and a
        /// read starts at once.
        /// </summary>
        private void buttonReadNow_Click(object sender, EventArgs e)
        {
            clockSeconds = 1;
            timerDatafeed_Tick(null, null);
        }

        /// <summary>
        /// Runs on a worker thread at load: builds and tries to open dbConnGUI. Errors are logged
        /// inside DBConnectGUI, and the completion handler only checks whether the connection ended
        /// up open.
        /// </summary>
        private void bgWorkerLoading_DoWork(object sender, DoWorkEventArgs e)
        {
            DBInitGUI();
            DBConnectGUI();
        }

        /// <summary>
        /// An open connection counts as success; ToggleDBStatus runs while it is open so it can
        /// query, then it is closed. ToggleEnabledStatus then applies the enabled flag from
        /// Settings to the buttons and the heartbeat.
        /// </summary>
        private void bgWorkerLoading_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (dbConnGUI.State == System.Data.ConnectionState.Open)
            {
                ToggleDBStatus(true);
                DBDisconnectGUI();
            }
            else
            {
                ToggleDBStatus(false);
            }

            ToggleEnabledStatus(enabled);
        }

        /// <summary>
        /// The control allows 1 to 1440 minutes; a change restarts the countdown at the new full
        /// interval, e.g. 30 shows 30:00.
        /// </summary>
        private void numericUpDownDatafeedInterval_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
            {
                return;
            }

            clockInterval = (int)numericUpDownDatafeedInterval.Value;
            clockSeconds = clockInterval * 60;
        }

        /// <summary>
        /// The setter also writes the clock box as minutes:seconds, e.g. 905 shows 15:05, so it
        /// must be set on the UI thread.
        /// </summary>
        private int clockSeconds
        {
            get
            {
                return _clockSeconds;
            }
            set
            {
                _clockSeconds = value;
                textBoxClock.Text = string.Format("{0}:{1:00}", _clockSeconds / 60, _clockSeconds % 60);
            }
        }

        /// <summary>
        /// Keeps instanceName and the title in step with the typed name; there is no ignoreEvents
        /// guard here.
        /// </summary>
        private void textBoxInstance_TextChanged(object sender, EventArgs e)
        {
            this.Text = instanceName = textBoxInstance.Text;
        }

        /// <summary>
        /// Needs a non-empty Flow URL and reads the DBLocation, DBName and DBPort preferences. If
        /// the location and name are non-empty and the port parses, it fills server, database and
        /// port and then clicks Test DB Connect; otherwise it shows a message.
        /// </summary>
        private void radButtonGetDBInfo_Click(object sender, EventArgs e)
        {
            if (textBoxFlowURL.Text.Length == 0)
            {
                MessageBox.Show("Please enter a Flow URL");
                return;
            }

            flowURL = textBoxFlowURL.Text;
            FlowConnect flowconnect = new FlowConnect(flowURL);

            if (flowconnect != null)
            {
                ICollection<FlowPreferenceItem> prefItems = flowconnect.GetPreferences();
                string dbLocation = prefItems.GetValue("DBLocation");
                string databaseName = prefItems.GetValue("DBName");
                // TryParse overwrites this default, with 0 when parsing fails, but a failed parse
                // takes the else branch anyway.
                int dbPort = 3306;
                string dbPortText = prefItems.GetValue("DBPort");

                if ((dbLocation.Length > 0) && (databaseName.Length > 0) && (int.TryParse(dbPortText, out dbPort)))
                {
                    textBoxMysqlServer.Text = dbLocation;
                    textBoxMysqlDatabase.Text = databaseName;
                    // NumericUpDown throws if the parsed port lies outside 0..65535.
                    numericUpDownMySQLPort.Value = dbPort;
                    radButtonTestDBConnect.PerformClick();
                }
                else
                {
                    MessageBox.Show("Couldn't get attributes from that url");
                }
            }
            else
            {
                MessageBox.Show("Couldn't get attributes from that url");
            }
        }

        /// <summary>
        /// A name not in contentGroups makes TryGetValue set hubID to null, the same as Global.
        /// </summary>
        private void comboBoxContentGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            contentGroup = comboBoxContentGroup.Text;
            this.contentGroups.TryGetValue(contentGroup, out hubID);
        }

        /// <summary>
        /// Skipped while FormMain_Load fills the controls; the same guard is used by the other
        /// setting handlers below.
        /// </summary>
        private void textBoxMysqlServer_TextChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
            {
                return;
            }

            MySQLServer = textBoxMysqlServer.Text;
        }

        private void textBoxMysqlDatabase_TextChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
            {
                return;
            }

            DatabaseName = textBoxMysqlDatabase.Text;
        }

        private void textBoxMysqlUserid_TextChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
            {
                return;
            }

            MySQLUserid = textBoxMysqlUserid.Text;
        }

        private void textBoxMysqlPassword_TextChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
            {
                return;
            }

            MySQLPassword = textBoxMysqlPassword.Text;
        }

        /// <summary>
        /// Ticks every 30 seconds while the database is marked down; a tick is skipped while the
        /// last test is still running, since RunWorkerAsync throws on a busy worker.
        /// </summary>
        private void timerTestDatabase_Tick(object sender, EventArgs e)
        {
            if (!bgWorkerTestDatabase.IsBusy)
            {
                bgWorkerTestDatabase.RunWorkerAsync();
            }
        }

        private void bgWorkerTestDatabase_DoWork(object sender, DoWorkEventArgs e)
        {
            DBInitGUI();
            DBConnectGUI();
        }

        /// <summary>
        /// Only success changes state; a failed test leaves dbOK false and the retry timer running.
        /// </summary>
        private void bgWorkerTestDatabase_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (dbConnGUI.State == System.Data.ConnectionState.Open)
            {
                ToggleDBStatus(true);
                DBDisconnectGUI();
            }
        }

        private void textBoxFlowURL_TextChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxReadFromBL_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreEvents)
            {
                readFromBL = checkBoxReadFromBL.Checked;
            }
        }

        private void numericUpDownMySQLPort_ValueChanged(object sender, EventArgs e)
        {
            if (!ignoreEvents)
            {
                this.MySQLPort = (int)numericUpDownMySQLPort.Value;
            }
        }

        /// <summary>
        /// Unless Globals.exit is set, closing asks for confirmation, and the prompt treats closing
        /// as deleting the instance. Answering No cancels the close.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Globals.exit)
            {
                return;
            }

            if (MessageBox.Show("Are you sure you want to delete this instance?", "Delete Instance", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;    // Keep open
            }
        }

        /// <summary>
        /// The play/pause button switches between running and paused through the same path used at
        /// load.
        /// </summary>
        private void radButtonPlayPause_Click(object sender, EventArgs e)
        {
            ToggleEnabledStatus(!enabled);
        }

        /// <summary>
        /// Represents a tag in the database.
        /// </summary>
        private class DTag
        {
            /// <summary>
            /// Row ID in custom_tag; 0 for tags built from the feed, set only for tags loaded by
            /// GetCurrentRecords.
            /// </summary>
            public int id = 0;
            public string k = string.Empty;
            public string v = string.Empty;
            /// <summary>
            /// Tag type written on insert; tags loaded from the database keep the default because
            /// the second constructor doesn't set it.
            /// </summary>
            public string t = "text";

            /// <summary>
            /// Feed-side constructor; the tag has no database ID yet.
            /// </summary>
            public DTag(string k, string v, string t = "text")
            {
                this.k = k;
                this.v = v;
                this.t = t;
            }

            /// <summary>
            /// Database-side constructor used by GetCurrentRecords; the ID lets UpdateCustom update
            /// the row directly.
            /// </summary>
            public DTag(int id, string k, string v)
            {
                this.id = id;
                this.k = k;
                this.v = v;
            }
        }

        /// <summary>
        /// Represents a port from the feed, and all of its data.
        /// </summary>
        private class Port
        {
            /// <summary>
            /// The feed's port_number, matched against custom.datafeedChar.
            /// </summary>
            public string datafeedID = string.Empty;
            public string name = string.Empty;
            /// <summary>
            /// Tags in the order ReadFeed adds them; UpdateCustom writes them in that order.
            /// </summary>
            public List<DTag> tags = new List<DTag>();
        }
    }
}

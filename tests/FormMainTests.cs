/*
 * Drives FormMain end to end under xUnit against a live MySQL database. Each test builds a fresh
 * form from an Instance, then reads and sets the form's private members by reflection and checks
 * the rows the form writes. The constructor empties the tables before each test, and Dispose
 * closes the form without its exit prompt. A small HttpListener server on a free local port serves
 * the feed and the Flow preferences. Message boxes are answered by a timer that clicks the box's
 * button, and WaitFor pumps the message loop while timers and background work run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

namespace dummyReader.Tests
{
    /// <summary>
    /// Runs FormMain as the program does, against the MariaDB that run.sh starts.
    /// </summary>
    public class FormMainTests : IDisposable
    {
        private const string Password = "YOUR_DB_PASSWORD";
        /// <summary>
        /// Only Sql and Rows use this, to check the database apart from the form; it names the same
        /// server, user and database that Settings gives the form.
        /// </summary>
        private const string ConnectionString = "server=127.0.0.1;port=3306;database=superticker;uid=Updater;pwd=" + Password;
        /// <summary>
        /// Static, so it is read from the output folder once, when the class is first used; Read
        /// serves it whole or edited as the CBP feed.
        /// </summary>
        private static readonly string Feed = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bwt.xml"));

        /// <summary>
        /// Set by Start; it stays null when a test never starts the form, which Dispose allows for
        /// with ?.
        /// </summary>
        private FormMain form;

        public FormMainTests()
        {
            // xUnit builds a new instance for each test, so every test begins with these four
            // tables empty and sees only the rows its own form writes.
            Sql("DELETE FROM custom_topic; DELETE FROM sr_users_hub; DELETE FROM agent_status; DELETE FROM source");
        }

        public void Dispose()
        {
            // exit is true only around Close, so the form closes without its confirmation box. It
            // is cleared again because ClosingAsksAndWritesApplicationClosed needs the prompt.
            Globals.exit = true;
            form?.Close();
            Globals.exit = false;
        }

        [Fact]
        public void WindowLoadsWithThreePagesAndTheSortedPortsTicked()
        {
            // The ports are given as Nogales then Blaine, yet the ticked names come back as
            // Blaine, Nogales, because rows follow the alphabetical order checked below.
            Start(Settings(Password, "Nogales", "Blaine"));

            Assert.Equal(new[] { "Run", "Setup", "CBP" }, Field<Control>("radPageViewMain").Controls.Cast<Control>().Select(c => c.Text));
            DataGridViewRowCollection rows = Field<DataGridView>("radGridPorts").Rows;
            // Column 1 holds the port name: every port in Globals is listed once, in ascending
            // order by name.
            Assert.Equal(Globals.portsByID.Values.OrderBy(n => n), rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
            // Column 0 is the tick box, and only the two ports saved in the Instance are ticked.
            Assert.Equal(new[] { "Blaine", "Nogales" }, rows.Cast<DataGridViewRow>().Where(r => (bool)r.Cells[0].Value).Select(r => (string)r.Cells[1].Value));
        }

        [Fact]
        public void SettingsThenGetInstanceGivesBackTheSameValues()
        {
            Instance saved = Settings(Password, "El Paso");
            saved.clockInterval = 7;
            saved.flowURL = "flow.example/chameleon";
            saved.readFromBL = true;
            // A free port where nothing listens, so the load's database check fails, while the
            // port must still come back unchanged.
            saved.MySQLPort = FreePort();
            Start(saved);

            Instance got = form.GetInstance();
            // enabled comes back false because the Instance keeps its default, and contentGroup
            // stays Global since no other group was chosen.
            Assert.Equal(new object[] { "Test", "127.0.0.1", "Updater", Password, "superticker", 7, false, "flow.example/chameleon", "Global", true },
                new object[] { got.name, got.MySQLServer, got.MySQLUserid, got.MySQLPassword, got.DatabaseName, got.clockInterval, got.enabled, got.flowURL, got.contentGroup, got.readFromBL });
            Assert.Equal(new[] { "El Paso" }, got.ports);
            Assert.Equal("Test", form.Text);
            // The load checked the database on the saved port, where nothing answers.
            Assert.Equal(saved.MySQLPort, got.MySQLPort);
            Assert.Equal(saved.MySQLPort, (int)Field<NumericUpDown>("numericUpDownMySQLPort").Value);
            Assert.False(Field<bool>("dbOK"));
        }

        [Fact]
        public void StartChecksTheDatabaseAndFillsTheContentGroups()
        {
            // North appears twice under different IDs, and the combo box is expected to list it
            // once.
            Sql("INSERT INTO sr_users_hub (ID, hub_name) VALUES (5, 'North'), (6, 'South'), (7, 'North')");
            Start(Settings(Password));

            Assert.True(Field<bool>("dbOK"));
            Assert.False(Field<System.Windows.Forms.Timer>("timerTestDatabase").Enabled);
            // Global comes first and is the selected text, followed by the distinct hub names.
            Assert.Equal(new[] { "Global", "North", "South" }, Field<ComboBox>("comboBoxContentGroup").Items.Cast<string>());
            Assert.Equal("Global", Field<ComboBox>("comboBoxContentGroup").Text);
            // The GUI connection is closed again once the check ends.
            Assert.Equal(System.Data.ConnectionState.Closed, Field<MySqlConnection>("dbConnGUI").State);
            // Rows joins columns with |. The heartbeat holds module Custom, ok True, Reader
            // Inactive and interval 15, taken from clockInterval, since Play has not been pressed.
            Assert.Equal(new[] { "Custom|True|Reader Inactive|15" }, Rows("SELECT moduleName, ok, message, `interval` FROM agent_status"));
            // The source row that the form found or added must carry the ID that the form keeps in
            // dataSourceID.
            Assert.Equal(new[] { Field<int>("dataSourceID").ToString() }, Rows("SELECT ID FROM source WHERE name='CBP Border Wait Times' AND type='BorderWaitTimes'"));
        }

        [Fact]
        public void WrongPasswordFailsAndTheRetryTimerConnectsOnceTheDatabaseAnswers()
        {
            Start(Settings("wrong"));
            Assert.False(Field<bool>("dbOK"));
            // After a failed check the retry timer runs and the content group box stays disabled.
            Assert.True(Field<System.Windows.Forms.Timer>("timerTestDatabase").Enabled);
            Assert.False(Field<ComboBox>("comboBoxContentGroup").Enabled);

            // The retry comes sooner than every 30 s, so that the test need not wait.
            Field<System.Windows.Forms.Timer>("timerTestDatabase").Interval = 100;
            // The retry reads the password box, so putting the right password there is enough for
            // a later tick to connect, after which the timer stops.
            form.textBoxMysqlPassword.Text = Password;
            WaitFor(() => Field<bool>("dbOK"));
            Assert.False(Field<System.Windows.Forms.Timer>("timerTestDatabase").Enabled);
        }

        [Fact]
        public void TestDBConnectTakesTheSetupFields()
        {
            Start(Settings("wrong"));
            // PerformClick does nothing on a control that cannot be selected, so the page holding
            // the button is shown first.
            ShowPage("radPageSetup");
            Button test = Field<Button>("radButtonTestDBConnect");

            form.textBoxMysqlPassword.Text = Password;
            // Answer clicks OK and returns the box's text, and dbOK follows the outcome of the
            // test connection.
            Assert.Equal("Successful connection to database.", Answer(DialogResult.OK, test.PerformClick));
            Assert.True(Field<bool>("dbOK"));

            // The password is still right, but nothing listens on this port, so the same button
            // now fails.
            Field<NumericUpDown>("numericUpDownMySQLPort").Value = FreePort();
            Assert.Equal("Could not connect to database.", Answer(DialogResult.OK, test.PerformClick));
            Assert.False(Field<bool>("dbOK"));
        }

        [Fact]
        public void GetDBInfoFillsTheDatabaseFieldsFromTheFlowServer()
        {
            Start(Settings("wrong"));
            ShowPage("radPageSetup");
            // Another name is set so that the check after the click shows the Flow server's value
            // replaced it.
            Field<TextBox>("textBoxMysqlDatabase").Text = "other";
            // The preferences are served at /chameleon/preferences.xml, the path FlowConnect
            // requests under the URL given below.
            using (Server flow = new Server("/chameleon/preferences.xml", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "preferences.xml"))))
            {
                form.textBoxMysqlPassword.Text = Password;
                Field<TextBox>("textBoxFlowURL").Text = flow.Host + "/chameleon";
                // Once the fields are filled from the preferences, the button tests the database
                // and shows the result.
                Assert.Equal("Successful connection to database.", Answer(DialogResult.OK, Field<Button>("radButtonGetDBInfo").PerformClick));
            }

            Assert.Equal("superticker", Field<TextBox>("textBoxMysqlDatabase").Text);
            Assert.Equal("127.0.0.1", Field<TextBox>("textBoxMysqlServer").Text);
            Assert.True(Field<bool>("dbOK"));
        }

        [Fact]
        public void GetDBInfoSaysWhatIsWrongWithTheFlowURL()
        {
            Start(Settings(Password));
            ShowPage("radPageSetup");
            TextBox url = Field<TextBox>("textBoxFlowURL");
            Button getDBInfo = Field<Button>("radButtonGetDBInfo");

            url.Text = "";
            // An empty URL is refused before any request is made.
            Assert.Equal("Please enter a Flow URL", Answer(DialogResult.OK, getDBInfo.PerformClick));

            // Nothing listens on this port, so no preferences are read.
            url.Text = "127.0.0.1:" + FreePort() + "/chameleon";
            Assert.Equal("Couldn't get attributes from that url", Answer(DialogResult.OK, getDBInfo.PerformClick));

            // A document holding only DBLocation and DBName still gets the same refusal, so these
            // two items alone are not enough.
            using (Server flow = new Server("/chameleon/preferences.xml", "<preferences><item name=\"DBLocation\">127.0.0.1</item><item name=\"DBName\">superticker</item></preferences>"))
            {
                url.Text = flow.Host + "/chameleon";
                Assert.Equal("Couldn't get attributes from that url", Answer(DialogResult.OK, getDBInfo.PerformClick));
            }
        }

        [Fact]
        public void PlayPauseSendsHeartbeatsAndRunsTheCountdownOnlyWhileTheDatabaseIsOK()
        {
            Start(Settings(Password));
            Button playPause = Field<Button>("radButtonPlayPause");

            // The first click turns the reader on: heartbeat Reader Active, countdown timer on and
            // Read Now enabled.
            playPause.PerformClick();
            Assert.Equal(new[] { "Reader Active" }, Rows("SELECT message FROM agent_status"));
            Assert.True(Field<System.Windows.Forms.Timer>("timerDatafeed").Enabled && Field<Button>("radButtonReadNow").Enabled);
            // With the 15 minute interval, a value under 15 × 60 = 900 seconds shows that the
            // countdown has ticked.
            WaitFor(() => Field<int>("clockSeconds") < 15 * 60);

            playPause.PerformClick();
            Assert.Equal(new[] { "Reader Inactive" }, Rows("SELECT message FROM agent_status"));
            Assert.False(Field<System.Windows.Forms.Timer>("timerDatafeed").Enabled || Field<Button>("radButtonReadNow").Enabled);

            // A failed Test DB Connect clears dbOK, and after that Play must leave both the
            // countdown and Read Now off.
            ShowPage("radPageSetup");
            form.textBoxMysqlPassword.Text = "wrong";
            Answer(DialogResult.OK, Field<Button>("radButtonTestDBConnect").PerformClick);
            ShowPage("radPageRun");
            playPause.PerformClick();
            Assert.False(Field<System.Windows.Forms.Timer>("timerDatafeed").Enabled || Field<Button>("radButtonReadNow").Enabled);
        }

        [Fact]
        public void ClosingAsksAndWritesApplicationClosed()
        {
            Start(Settings(Password));

            // exit is false here, so the prompt appears, and No keeps the form open.
            Assert.Equal("Are you sure you want to delete this instance?", Answer(DialogResult.No, form.Close));
            Assert.False(form.IsDisposed);

            // Yes disposes the form, and its last heartbeat is ok False with Application Closed.
            Answer(DialogResult.Yes, form.Close);
            Assert.True(form.IsDisposed);
            Assert.Equal(new[] { "False|Application Closed" }, Rows("SELECT ok, message FROM agent_status"));
        }

        [Fact]
        public void ReadWritesTheTickedPortsWithTheirTags()
        {
            Start(Settings(Password, "San Ysidro", "Otay Mesa"));

            Read(Feed);

            Assert.EndsWith("Feed read successfully.", Field<TextBox>("textBoxStatus").Text);
            string sourceID = Field<int>("dataSourceID").ToString();
            // There is one custom row per ticked port, keyed by port ID in datafeedChar, under
            // topic CBP Wait Times with no hub for Global, and each row carries 28 tags. ORDER BY
            // 1 sorts by port ID, so 250401 comes before 250601.
            Assert.Equal(new[] { "250401|" + sourceID + "|28", "250601|" + sourceID + "|28" },
                Rows("SELECT C.datafeedChar, C.sourceID, COUNT(*) FROM custom C JOIN custom_topic T ON T.id=C.topicID JOIN custom_tag TAG ON TAG.customID=C.ID WHERE T.name='CBP Wait Times' AND T.hubID IS NULL GROUP BY C.ID ORDER BY 1"));
            // The name tags follow ID order, which is the order in which the ports were written.
            Assert.Equal(new[] { "San Ysidro - PedWest", "Otay Mesa" }, Rows("SELECT `value` FROM custom_tag WHERE `key`='name' ORDER BY ID"));
            // San Ysidro's passenger delay is the 45 from the feed, which the next test changes to
            // 50.
            Assert.Equal(new[] { "45" }, Rows("SELECT TAG.`value` FROM custom_tag TAG JOIN custom C ON C.ID=TAG.customID WHERE C.datafeedChar='250401' AND TAG.`key`='passengerDelayMinutes'"));
        }

        [Fact]
        public void ReadAgainUpdatesChangedTagsAndDeletesPortsNoLongerTicked()
        {
            Start(Settings(Password, "San Ysidro", "Otay Mesa"));
            Read(Feed);
            // Gives the tag ID, key and value for San Ysidro, so comparing the rows before and
            // after shows which tags were rewritten and whether their IDs changed.
            const string tags = "SELECT TAG.ID, TAG.`key`, TAG.`value` FROM custom_tag TAG JOIN custom C ON C.ID=TAG.customID WHERE C.datafeedChar='250401' ORDER BY TAG.ID";
            List<string> before = Rows(tags);

            // Otay Mesa is unticked in column 0 before the second read.
            Field<DataGridView>("radGridPorts").Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "Otay Mesa").Cells[0].Value = false;
            // Replace changes every 45 minute delay in the feed to 50.
            Read(Feed.Replace("<delay_minutes>45</delay_minutes>", "<delay_minutes>50</delay_minutes>"));

            List<string> after = Rows(tags);
            // Exactly one row differs: the passengerDelayMinutes tag, with the same ID and 45 now
            // 50, so changes are written in place.
            Assert.Equal(new[] { before.First(t => t.Contains("|passengerDelayMinutes|")).Replace("|45", "|50") }, after.Except(before));
            // No tag was added or removed for San Ysidro.
            Assert.Equal(before.Count, after.Count);
            // Otay Mesa's custom row and its tags are gone, which leaves San Ysidro's 28 tags in
            // all.
            Assert.Equal(new[] { "250401" }, Rows("SELECT datafeedChar FROM custom"));
            Assert.Equal(new[] { "28" }, Rows("SELECT COUNT(*) FROM custom_tag"));
        }

        [Fact]
        public void ReadWritesUnderTheTopicOfTheChosenContentGroup()
        {
            // North gets hub ID 5, so choosing it below should write the topic with hubID 5
            // instead of NULL.
            Sql("INSERT INTO sr_users_hub (ID, hub_name) VALUES (5, 'North')");
            Start(Settings(Password, "Nogales"));

            Field<ComboBox>("comboBoxContentGroup").SelectedItem = "North";
            Read(Feed);

            Assert.Equal(new[] { "CBP Wait Times|5|260401" }, Rows("SELECT T.name, T.hubID, C.datafeedChar FROM custom_topic T JOIN custom C ON C.topicID=T.id"));
            // GetInstance reports the chosen group by name.
            Assert.Equal("North", form.GetInstance().contentGroup);
        }

        [Fact]
        public void AFeedThatCannotBeReadStoresNothingAndShowsTheError()
        {
            Start(Settings(Password, "San Ysidro", "Nogales"));
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt");

            // For malformed XML, the status text after its first double space is the error, and
            // the same text must appear in ErrorLog.txt.
            Read("<border_wait_time><port>");
            Assert.Contains(Field<TextBox>("textBoxStatus").Text.Substring(Field<TextBox>("textBoxStatus").Text.IndexOf("  ") + 2), File.ReadAllText(log));
            Assert.DoesNotContain("Feed read successfully.", Field<TextBox>("textBoxStatus").Text);

            int fastLanes = Feed.LastIndexOf("<FAST_lanes>");
            // Cuts the last FAST_lanes element, from its opening tag through its closing tag.
            // Neither failed read stores anything, not even the other port.
            Read(Feed.Remove(fastLanes, Feed.IndexOf("</FAST_lanes>", fastLanes) + "</FAST_lanes>".Length - fastLanes));
            Assert.DoesNotContain("Feed read successfully.", Field<TextBox>("textBoxStatus").Text);
            Assert.Equal(new[] { "0" }, Rows("SELECT COUNT(*) FROM custom"));

            // The worker connects with the password box's value, so a wrong one fails the read,
            // and the heartbeat records it with ok False.
            form.textBoxMysqlPassword.Text = "wrong";
            Read(Feed);
            Assert.EndsWith("Could not connect to database.", Field<TextBox>("textBoxStatus").Text);
            Assert.Equal(new[] { "False|Could not connect to database." }, Rows("SELECT ok, message FROM agent_status"));
        }

        [Fact]
        public void ANewIntervalRestartsTheCountdown()
        {
            Start(Settings(Password));

            // Changing the interval resets the clock text to the new minutes and updates
            // clockInterval.
            Field<NumericUpDown>("numericUpDownDatafeedInterval").Value = 5;

            Assert.Equal("5:00", Field<TextBox>("textBoxClock").Text);
            Assert.Equal(5, form.GetInstance().clockInterval);
        }

        private static Instance Settings(string password, params string[] ports)
        {
            return new Instance
            {
                name = "Test",
                MySQLServer = "127.0.0.1",
                MySQLUserid = "Updater",
                MySQLPassword = password,
                DatabaseName = "superticker",
                clockInterval = 15,
                flowURL = "",
                contentGroup = "Global",
                ports = new HashSet<string>(ports)
            };
        }

        /// <summary>
        /// This starts the form as Program does and waits for the first database check.
        /// </summary>
        private void Start(Instance instance)
        {
            // Installed before the form is made, so a BackgroundWorker started later posts its
            // completion back to this thread, where WaitFor's DoEvents runs it.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            form = new FormMain();
            // Settings runs before the form loads, as a host does.
            form.Settings(instance);
            form.Show();
            // The status picture is set once the first database check ends, whether it passed or
            // failed, and tests read dbOK only after that.
            WaitFor(() => Field<PictureBox>("pictureBoxDBStatus").Image != null);
        }

        /// <summary>
        /// This points the form at a feed served here and runs the feed worker as the countdown does.
        /// </summary>
        private void Read(string feed)
        {
            // The feed is served at /xml/bwt.xml on a free local port for this one read.
            using (Server server = new Server("/xml/bwt.xml", feed))
            {
                Set("errMsg", string.Empty);
                // whichURL is pointed at the local server so that the worker fetches the served
                // feed.
                Set("whichURL", "http://" + server.Host + "/xml/bwt.xml");
                BackgroundWorker worker = Field<BackgroundWorker>("bgWorkerDatafeed");
                // getPortIDs is called as the form would call it, and its result goes to the
                // worker as its argument.
                worker.RunWorkerAsync(Call("getPortIDs"));
                // The server is disposed only after the worker is idle, and WaitFor pumps messages
                // meanwhile.
                WaitFor(() => !worker.IsBusy);
            }
        }

        private void ShowPage(string page)
        {
            // This cast works because RadPageView derives from TabControl.
            Field<TabControl>("radPageViewMain").SelectedTab = Field<TabPage>(page);
        }

        private T Field<T>(string name)
        {
            FieldInfo field = typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            // Looks for a private instance field of that name, else a private property. A name
            // that is neither throws NullReferenceException.
            return (T)(field != null ? field.GetValue(form) : typeof(FormMain).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
        }

        private void Set(string name, object value)
        {
            FieldInfo field = typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            if (field != null)
            {
                field.SetValue(form, value);
            }
            else
            {
                // Same lookup as Field, writing the value instead of reading it.
                typeof(FormMain).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
            }
        }

        private object Call(string name)
        {
            // Works only for parameterless private methods, since Invoke passes no arguments.
            return typeof(FormMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        }

        private static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // Polls every 10 ms and pumps the message loop so that timers, message boxes and
                // posted completions run on this thread, failing after 40 s.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(40), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// This runs action, which shows a message box, clicks the box's answer as a user would and
        /// returns the box's text.
        /// </summary>
        private static string Answer(DialogResult answer, Action action)
        {
            // text stays null if no message box appears while action runs.
            string text = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // A modal box runs its own message loop, so this timer still ticks while action is
                // blocked inside it.
                timer.Tick += (s, e) =>
                {
                    // The box is found by its form's type name and read through the private fields
                    // msgbox_text and buttons, as the WinForms implementation in use names them.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        // The timer stops at the first box found, so each call answers only one
                        // box.
                        timer.Stop();
                        // The button clicked is the one whose text equals the DialogResult name,
                        // such as Yes for DialogResult.Yes.
                        text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        ((Button[])box.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).First(b => b.Text == answer.ToString()).PerformClick();
                    }
                };
                timer.Start();
                action();
            }
            return text;
        }

        private static void Sql(string sql)
        {
            // Opens a connection for each call, and sql may hold several statements separated by
            // semicolons, as the constructor's does.
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static List<string> Rows(string sql)
        {
            List<string> rows = new List<string>();
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row becomes its values joined by |, through Convert.ToString, so a
                        // bool reads True or False and a NULL gives an empty string, such as
                        // 250401|12|28.
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
                    }
                }
            }
            return rows;
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port. The listener stops at once, so
            // nothing listens there afterwards unless something else binds the port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Serves one document at one path on 127.0.0.1, and 404 elsewhere.
        /// </summary>
        private sealed class Server : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            public readonly string Host = "127.0.0.1:" + FreePort();

            public Server(string path, string content)
            {
                // The prefix covers every path, so requests for other paths still reach the loop
                // and get 404.
                listener.Prefixes.Add("http://" + Host + "/");
                listener.Start();
                // IsBackground keeps this thread from holding the process open.
                new Thread(() =>
                {
                    while (true)
                    {
                        HttpListenerContext context;
                        // GetContext throws once Dispose closes the listener, which ends the
                        // thread.
                        try { context = listener.GetContext(); } catch { return; }
                        byte[] body = Encoding.UTF8.GetBytes(content);
                        // Every request gets the same body, and only the status depends on an
                        // exact match of the path.
                        context.Response.StatusCode = (context.Request.Url.AbsolutePath == path) ? 200 : 404;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                listener.Close();
            }
        }
    }
}

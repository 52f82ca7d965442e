using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace belveVia.Tests
{
    /// <summary>
    /// Starts the stub analytics server (stubs/AnalyticsServer) with small pages, so reports page.
    /// </summary>
    public class StubServer : IDisposable
    {
        internal const int Port = 18766;
        internal readonly Process Process;

        public StubServer()
        {
            // The test host's base directory lacks the trailing separator that the connector's
            // file names are appended to, so the metadata file goes where it then looks.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(folder, "[10044]"), folder.TrimEnd('/') + "[10044]", true);
            DirectoryInfo output = new DirectoryInfo(folder);
            // The stub is looked up under the same folder name as the parent of the test output
            // folder.
            string exe = Path.Combine(output.FullName, "../../../../stubs/AnalyticsServer/bin", output.Parent.Name, "net48/AnalyticsServer.exe");
            // The stub runs under mono with a page limit of five, so every report test has to read
            // several pages. Its output is redirected and read asynchronously so the pipe is
            // drained.
            Process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " --page-limit 5") { UseShellExecute = false, RedirectStandardOutput = true });
            Process.BeginOutputReadLine();
            // This waits up to 100 tries of 100 ms, about ten seconds, for the port to accept. If
            // the port never opens, the constructor returns anyway and the tests fail on their
            // first request.
            for (int tries = 0; tries < 100; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // The server is shared by every test in the class through the class fixture, so it is
            // killed only once, at the end.
            Process.Kill();
        }
    }

    /// <summary>
    /// The wizards and report functions against the stub server, with the login "shop" stored as
    /// the default and its saved selection account 30001, property UA-30001-1, view 80001.
    /// </summary>
    public class ServiceTests : IClassFixture<StubServer>, IDisposable
    {
        private readonly belveVia ae;

        public ServiceTests(StubServer server)
        {
            // The settings file is deleted here and in Dispose, so each test starts with no stored
            // logins or default.
            File.Delete(ConnectorTests.SettingsFile);
            ae = new belveVia();
            string home = "http://127.0.0.1:" + StubServer.Port + "/";
            // These are static, so they also reach instances created inside the forms. A test that
            // moves BasePath elsewhere is undone by the next constructor.
            belveVia.BasePath = home;
            belveVia.ConfigText93 = home + "token";
            belveVia.ConfigText372 = "example-client-id";
            belveVia.ConfigText201 = "example-client-secret";
            ae._variables = new Dictionary<string, object>();
        }

        public void Dispose()
        {
            File.Delete(ConnectorTests.SettingsFile);
        }

        private void StoreLogin(params string[] selectionKeys)
        {
            // A code is exchanged at the stub's token endpoint, and the value read from the
            // response is stored as the "shop" login.
            NameValueCollection form = new NameValueCollection { { "[43078]", "code" }, { "[43090]", belveVia.ConfigText372 }, { "[43112]", belveVia.ConfigText201 }, { "[43142]", "http://127.0.0.1/" }, { "[43170]", "[43194]" } };
            string response = WebRequestHelper.ExecuteRequest("POST", belveVia.ConfigText93, new NameValueCollection(), form);
            ae.SaveSetting("shop", WebRequestHelper.QueryJsonValue("[43264]", response));
            foreach (string key in selectionKeys)
                ae.SaveSetting("shop" + key, "30001.UA-30001-1.80001");
            ae.SetDefaultLogin("shop");
        }

        internal static T Field<T>(object target, string name)
        {
            // Only non-public instance fields are found. A wrong name makes GetField return null,
            // so GetValue throws.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static Dictionary<int, string> Names(object[] table)
        {
            // Slot 1 of a report table holds the column names by index.
            return (Dictionary<int, string>)table[1];
        }

        [Fact]
        public void AccountsWizardHandsBackTheChosenLogin()
        {
            StoreLogin("[43494]");
            SettingsForm form = new SettingsForm(ae, new List<string>());
            ListBox logins = Field<ListBox>(form, "keyListBox");
            logins.SelectedIndex = logins.Items.IndexOf("shop");
            // The default is cleared so the assertion below shows that the wizard sets it again.
            ae.SetDefaultLogin("");

            ConnectorTests.Call(form, "button_Click", new Button { Tag = "[42444]" }, EventArgs.Empty);

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new[] { "[42628]shop", "[42674]", "[42714]shop", "[42742]30001[42498]UA-30001-1[42504]80001", "[42770]" }, form.GetFunction());
            Assert.Equal("30001[42498]UA-30001-1[42504]80001", ae.FindStoredValue("shop[42510]"));
            Assert.Equal("shop", ae.ReadDefaultLogin());
        }

        [Fact]
        public void AccountsWizardRecoversFromALoginTheServiceRefuses()
        {
            ae.SaveSetting("shop", "no-such-token");
            SettingsForm form = new SettingsForm(ae, new List<string>());

            // No account comes back, so the handler fails on the empty account list.
            try
            {
                Field<ListBox>(form, "keyListBox").SelectedIndex = 0;
            }
            catch (NullReferenceException)
            {
            }
            // The loading flag must be reset even though the handler failed.
            Assert.False(Field<bool>(form, "loading"));
        }

        [Fact]
        public void ReportWizardFillsTheLoginChainAndHandsBackTheFunctionList()
        {
            StoreLogin("[17050]");
            ConnectorForm form = new ConnectorForm(ae, new List<string>());
            // The form is shown so that its Load handlers run and fill the lists.
            form.Show();
            ListBox fields = Field<ListBox>(form, "entries");
            fields.SelectedIndex = 0;
            Assert.StartsWith(((KeyValuePair<string, string>)fields.Items[0]).Value + Environment.NewLine, Field<Label>(form, "notesBox").Text);
            ConnectorTests.Call(form, "AddChosenFields", fields, EventArgs.Empty);

            ConnectorTests.Call(form, "BuildFunctionList", "");

            Assert.Equal(fields.Items[0], Field<ListBox>(form, "EntrySource").Items[0]);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(new[] { "[17748]shop", "[17824]30001", "[17914]UA-30001-1", "[17998]80001" }, form.GetFunction().GetRange(1, 4));
            form.Close();
        }

        [Fact]
        public void ReportWizardReopensWithTheChoicesOfItsFunctionList()
        {
            StoreLogin("[17050]");
            ae.SaveSetting("blog", "none");
            ae._variables["[17748]"] = "shop";
            ae._variables["[17998]"] = "80002";
            ae._variables["[18044]"] = "ga:date";
            ConnectorForm form = new ConnectorForm(ae, new List<string>());
            form.Show();

            Assert.Equal("shop", Field<ComboBox>(form, "LoginList").Text);
            Assert.Equal("80002", Field<string>(form, "ViewId"));
            Assert.Equal(new KeyValuePair<string, string>("ga:date", "Date"), Field<ListBox>(form, "EntrySource").Items[0]);
            form.Close();
        }

        [Fact]
        public void ReportWizardWithoutALoginStopsLoading()
        {
            ConnectorForm form = new ConnectorForm(ae, new List<string>());
            // Every 200 ms, any other form opened while this one loads is closed. OpenForms is
            // copied first because closing a form changes that collection.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                foreach (Form open in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (open != form)
                        open.Close();
            };
            closer.Start();
            form.Show();
            // The timer is stopped so it cannot close forms in later tests.
            closer.Stop();

            Assert.Equal(0, Field<ComboBox>(form, "LoginList").Items.Count);
            Assert.Equal(0, Field<ComboBox>(form, "AccountList").Items.Count);
            form.Close();
        }

        [Fact]
        public void CoreReportPagesToTheRowLimitAndNamesColumnsFromTheMetadata()
        {
            StoreLogin("[3258]");
            ae._variables["[628]"] = "2024-01-01";
            ae._variables["[866]"] = "2024-01-14";
            ae._variables["[3390]"] = "ga:sessions,ga:users";
            ae._variables["[3408]"] = "ga:date,ga:source";
            ae._variables["[3432]"] = "12";

            object[] table = (object[])ae.RunFunctionCoreReports("");

            // Pages of five rows are read until the limit is reached: three pages of the 42 rows.
            Assert.Equal(new[] { "Date", "Source", "Sessions", "Users" }, Names(table).Values);
            // Whole pages are kept, so a limit of 12 takes three pages of five, which gives 15
            // rows.
            Assert.Equal(15, ((Dictionary<int, string[]>)table[2])[0].Length);
            Assert.Equal("20240101", ((Dictionary<int, string[]>)table[2])[0][0]);
            Assert.Equal(15, ((Dictionary<int, double?[]>)table[3])[2].Length);
            // Column 2 is Sessions. Its last row being filled shows that the third page was read.
            Assert.True(((Dictionary<int, double?[]>)table[3])[2][14] > 0);
        }

        [Fact]
        public void CoreReportFailsOnAPageItCannotRead()
        {
            // A page without the total results: the report answers an error, not the rows so far.
            HttpListener listener = new HttpListener();
            // This uses the port one above the stub's, so it does not collide with the fixture.
            listener.Prefixes.Add("http://127.0.0.1:18767/");
            listener.Start();
            // Only one request is answered, which matches the single page the report asks for.
            listener.BeginGetContext(request =>
            {
                HttpListenerContext context = listener.EndGetContext(request);
                byte[] page = Encoding.UTF8.GetBytes("{\"[5152]\":5,\"[5228]\":[{\"[5510]\":\"ga:sessions\",\"[5522]\":\"[5554]\"}],\"[5258]\":false,\"[5498]\":[[\"3\"]]}");
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }, null);
            belveVia.BasePath = "http://127.0.0.1:18767/";
            ae.SaveSetting("shop", "token");
            ae._variables["[3184]"] = "shop";
            ae._variables["[3292]"] = "80001";
            ae._variables["[628]"] = "2024-01-01";
            ae._variables["[866]"] = "2024-01-14";
            ae._variables["[3390]"] = "ga:sessions";

            object[] table = (object[])ae.RunFunctionCoreReports("");
            listener.Close();

            Assert.StartsWith("[5720]", ((Dictionary<int, string[]>)table[2])[0][0]);
        }

        [Fact]
        public void MissingProfileAnswersTheErrorTable()
        {
            // No selection keys are saved, so the report has no profile to use.
            StoreLogin();
            ae._variables["[628]"] = "2024-01-01";
            ae._variables["[866]"] = "2024-01-14";
            ae._variables["[3390]"] = "ga:sessions";

            object[] table = (object[])ae.RunFunctionCoreReports("");

            Assert.Equal(new[] { "[4102]" }, ((Dictionary<int, string[]>)table[2])[0]);
        }

        [Fact]
        public void ReportWithoutALoginAnswersAnEmptyTable()
        {
            ae._variables["[5846]"] = "80001";
            ae._variables["[628]"] = "2024-01-01";
            ae._variables["[866]"] = "2024-01-03";
            ae._variables["[5876]"] = "mcf:totalConversions";

            object[] table = (object[])ae.RunFunctionMCFReports("");

            Assert.Empty(Names(table));
        }

        [Fact]
        public void McfReportJoinsPathCellsAndPagesToTheEnd()
        {
            StoreLogin("[5812]");
            ae._variables["[628]"] = "2024-01-01";
            ae._variables["[866]"] = "2024-01-03";
            ae._variables["[5876]"] = "mcf:totalConversions";
            ae._variables["[5894]"] = "mcf:sourcePath";

            object[] table = (object[])ae.RunFunctionMCFReports("");

            Assert.Equal(new[] { "Source Path", "Conversions" }, Names(table).Values);
            string[] paths = ((Dictionary<int, string[]>)table[2])[0];
            Assert.True(paths.Length > 5);
            Assert.True(Array.Exists(paths, path => path.Contains("[7776]") && path.Contains("[7864]")));
            // Every path row has a matching value in the metric column.
            Assert.Equal(paths.Length, ((Dictionary<int, double?[]>)table[3])[1].Length);
        }
    }
}

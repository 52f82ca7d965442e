using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belveVia.Tests
{
    /// <summary>
    /// Start, sheet columns, default login, settings store, date rules, JSON and requests.
    /// Every test starts with no settings file beside the test assembly.
    /// </summary>
    public class ConnectorTests : IDisposable
    {
        /// <summary>
        /// Every test shares this one file, which is why test parallelization is turned off for the
        /// assembly.
        /// </summary>
        internal static readonly string SettingsFile = AppDomain.CurrentDomain.BaseDirectory + "[2700]";
        private readonly belveVia ae;

        public ConnectorTests()
        {
            // The file is deleted before construction because the constructor reads stored
            // settings from it.
            File.Delete(SettingsFile);
            ae = new belveVia();
            ae._variables = new Dictionary<string, object>();
        }

        public void Dispose()
        {
            File.Delete(SettingsFile);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
            // Invoke throws a NullReferenceException here if no instance method with this name
            // exists.
            return method.Invoke(target, args);
        }

        [Fact]
        public void StartRegistersTheInstance()
        {
            Assert.Same(ae, belveVia.Connector);
            Assert.Empty(ae.columns);
        }

        [Fact]
        public void SheetColumnsGoOntoOneTablePerSheet()
        {
            ae.AddSheetTextColumn("a", "name", new[] { "x", "y" });
            ae.AddSheetNumericColumn("a", "count", new double?[] { 1, 2 });
            ae.AddSheetDateColumn("b", "day", new DateTime?[] { new DateTime(2024, 1, 2) });

            Assert.Equal(2, ae.columns.Count);
            object[] a = ae.columns["a"].objects();
            Assert.Equal(new[] { "name", "count" }, ((Dictionary<int, string>)a[1]).Values);
            Assert.Equal(new double?[] { 1, 2 }, ((Dictionary<int, double?[]>)a[3])[1]);
            Assert.Equal(3, ((Dictionary<int, int>)ae.columns["b"].objects()[0])[0]);
        }

        [Fact]
        public void RunFunctionAccountsMakesTheNamedLoginTheDefault()
        {
            ae.SaveSetting("ann", "t1");
            ae.SaveSetting("bob", "t2");
            ae._variables["[3110]"] = "bob";

            object[] result = (object[])ae.RunFunctionAccounts("");

            Assert.Equal("bob", ae.ReadDefaultLogin());
            Assert.Equal(new[] { "[3134]bob" }, ((Dictionary<int, string[]>)result[2])[0]);
            Assert.Equal("[610]", ((Dictionary<int, string>)result[1])[0]);
        }

        [Fact]
        public void RunFunctionAccountsWithoutANameKeepsTheStoredDefault()
        {
            ae.SaveSetting("ann", "t1");
            ae.SaveSetting("bob", "t2");
            ae.SetDefaultLogin("ann");

            ae.RunFunctionAccounts("");

            Assert.Equal("ann", ae.ReadDefaultLogin());
        }

        [Fact]
        public void SavedLoginSurvivesIntoANewInstance()
        {
            ae.SaveSetting("ann", "t1");
            ae.SaveSetting("ann[3208]", "later");
            ae.SaveSetting("ann", "t2");

            // The second instance sees only what the first wrote to disk. Saving "ann" twice keeps
            // one key holding the later value.
            belveVia next = new belveVia();

            Assert.Equal(new[] { "ann", "ann[3208]" }, next.ListStoredKeys());
            Assert.Equal("t2", next.FindStoredValue("ann"));
            // An unknown key, and a default that was never set, both read as an empty string.
            Assert.Equal("", next.FindStoredValue("bob"));
            Assert.Equal("", next.ReadDefaultLogin());
        }

        [Fact]
        public void DeleteRemovesTheLoginAndItsCompanions()
        {
            foreach (string key in new[] { "ann", "ann[42184]", "ann[42204]", "ann[42234]", "bob" })
                ae.SaveSetting(key, "v");
            ae.SetDefaultLogin("bob");

            foreach (string key in new[] { "ann", "ann[42184]", "ann[42204]", "ann[42234]" })
                ae.DeleteSetting(key);

            Assert.Equal(new[] { "bob" }, ae.ListStoredKeys());
            // Deleting one login and its companions leaves another login's default in place.
            Assert.Equal("bob", ae.ReadDefaultLogin());
        }

        [Fact]
        public void RelativeStartDateRules()
        {
            DateTime today = DateTime.Today;
            Assert.Equal("", Call(ae, "FormatStartDate", "yyyy-MM-dd"));
            ae._variables["[668]"] = "fallback";
            Assert.Equal("fallback", Call(ae, "FormatStartDate", "yyyy-MM-dd"));

            ae._variables["[650]"] = "[696]";
            Assert.Equal(today.AddDays(-1).ToString("yyyy-MM-dd"), Call(ae, "FormatStartDate", "yyyy-MM-dd"));
            ae._variables["[650]"] = "[740]";
            DateTime monday = DateTime.ParseExact((string)Call(ae, "FormatStartDate", "yyyy-MM-dd"), "yyyy-MM-dd", null);
            Assert.Equal(DayOfWeek.Monday, monday.DayOfWeek);
            // The Monday of the current week may be today, so the gap runs from 0 to 6 days.
            Assert.InRange((today - monday).Days, 0, 6);
            ae._variables["[650]"] = "[768] and more";
            Assert.Equal(new DateTime(today.Year, today.Month, 1).ToString("yyyy-MM-dd"), Call(ae, "FormatStartDate", "yyyy-MM-dd"));
            ae._variables["[650]"] = "[842]";
            Assert.Equal(new DateTime(today.Year, today.Month, 1).AddMonths(-1).ToString("yyyy-MM-dd"), Call(ae, "FormatStartDate", "yyyy-MM-dd"));
            ae._variables["[650]"] = "unknown";
            // An unrecognised rule gives an empty string even though the fallback set above is
            // still present.
            Assert.Equal("", Call(ae, "FormatStartDate", "yyyy-MM-dd"));

            // A list entry takes precedence over the rule still set above.
            ae._variables["[628]"] = new List<string> { "2024-03-01" };
            Assert.Equal("2024-03-01", Call(ae, "FormatStartDate", "yyyy-MM-dd"));
        }

        [Fact]
        public void RelativeEndDateRules()
        {
            DateTime today = DateTime.Today;
            DateTime first = new DateTime(today.Year, today.Month, 1);
            ae._variables["[884]"] = "[994]";
            Assert.Equal(first.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd"), Call(ae, "FormatEndDate", "yyyy-MM-dd"));
            ae._variables["[884]"] = "[1068]";
            Assert.Equal(first.AddDays(-1).ToString("yyyy-MM-dd"), Call(ae, "FormatEndDate", "yyyy-MM-dd"));
            ae._variables["[884]"] = "[944]";
            DateTime saturday = DateTime.ParseExact((string)Call(ae, "FormatEndDate", "yyyy-MM-dd"), "yyyy-MM-dd", null);
            Assert.Equal(DayOfWeek.Saturday, saturday.DayOfWeek);
            Assert.InRange((saturday - today).Days, 0, 6);
            ae._variables["[884]"] = "[1018]";
            saturday = DateTime.ParseExact((string)Call(ae, "FormatEndDate", "yyyy-MM-dd"), "yyyy-MM-dd", null);
            Assert.Equal(DayOfWeek.Saturday, saturday.DayOfWeek);
            // This Saturday lies strictly before today, so the gap is 1 to 7 days and never 0.
            Assert.InRange((today - saturday).Days, 1, 7);
            ae._variables["[884]"] = "[1040]";
            DateTime sunday = DateTime.ParseExact((string)Call(ae, "FormatEndDate", "yyyy-MM-dd"), "yyyy-MM-dd", null);
            Assert.Equal(DayOfWeek.Sunday, sunday.DayOfWeek);
            Assert.InRange((today - sunday).Days, 1, 7);
            ae._variables["[866]"] = "2024-03-31";
            Assert.Equal("2024-03-31", Call(ae, "FormatEndDate", "yyyy-MM-dd"));
        }

        // The stand-in gives hidden texts for the format parts ComputeDateRange looks for, so the
        // format carries them after a real date; the parts are read where the hidden texts stand.
        private const string RangeFormat = "yyyy-MM-dd [1092][1104][1112][1184][1190][1196]";

        private static string RangeDate(int year, int month, int day)
        {
            string date = new DateTime(year, month, day).ToString("yyyy-MM-dd");
            // The date is followed by fixed parts so that year, month and day sit at set offsets.
            // For 2024-01-10 this gives "2024-01-10 [1092][1104][1112]2024xx01xxxx10xxxx".
            return date + " [1092][1104][1112]" + date.Substring(0, 4) + "xx" + date.Substring(5, 2) + "xxxx" + date.Substring(8, 2) + "xxxx";
        }

        private string[] Range(string start, string end)
        {
            object[] args = { start, end, RangeFormat };
            Call(ae, "ComputeDateRange", args);
            // ComputeDateRange writes its results back through the argument array, because
            // reflection copies ref parameters back into args. The end may come back shorter than
            // ten characters or empty, hence Math.Min.
            return new[] { ((string)args[0]).Substring(0, 10), ((string)args[1]).Substring(0, Math.Min(10, ((string)args[1]).Length)) };
        }

        [Fact]
        public void DateRangeCountsTheGivenDayIn()
        {
            ae._variables["[1120]"] = "3";
            ae._variables["[1152]"] = "[1202]";
            // The given day counts as the first: a count of 3 from 2024-01-10 ends on 2024-01-12.
            Assert.Equal(new[] { "2024-01-10", "2024-01-12" }, Range(RangeDate(2024, 1, 10), ""));
            ae._variables["[1120]"] = "1";
            ae._variables["[1152]"] = "[1228]";
            // The computed end replaces the later end that was passed in.
            Assert.Equal(new[] { "2024-01-15", "2024-02-14" }, Range(RangeDate(2024, 1, 15), RangeDate(2030, 1, 1)));
            ae._variables["[1120]"] = "2";
            ae._variables["[1152]"] = "[1256]";
            // With no start, the range is counted back from the end: a count of 2 ending
            // 2024-01-14 starts on 2024-01-01.
            Assert.Equal(new[] { "2024-01-01", "2024-01-14" }, Range("", RangeDate(2024, 1, 14)));
            ae._variables["[1152]"] = "[1270]";
            ae._variables["[1120]"] = "1";
            Assert.Equal(new[] { "2024-01-15", "2024-02-14" }, Range("", RangeDate(2024, 2, 14)));
        }

        [Fact]
        public void DateRangeLeavesDatesAloneWithoutAWholeCount()
        {
            // A count that is not a whole number leaves the end empty.
            ae._variables["[1120]"] = "two";
            ae._variables["[1152]"] = "[1202]";
            object[] args = { RangeDate(2024, 1, 10), "", RangeFormat };
            Call(ae, "ComputeDateRange", args);
            Assert.Equal("", args[1]);
            // A bare date without the format parts also leaves the end empty.
            args = new object[] { "2024-01-10", "", RangeFormat };
            ae._variables["[1120]"] = "3";
            Call(ae, "ComputeDateRange", args);
            Assert.Equal("", args[1]);

            // A date of the right length that is no day of the calendar leaves both dates alone.
            string noDay = RangeDate(2024, 1, 10).Replace("xx01xxxx", "xx13xxxx");
            args = new object[] { noDay, "", RangeFormat };
            Call(ae, "ComputeDateRange", args);
            Assert.Equal("", args[1]);
            ae._variables["[1152]"] = "[1244]";
            args = new object[] { "", noDay.Replace("xx13xxxx10", "xxx1xxxx10"), RangeFormat };
            Call(ae, "ComputeDateRange", args);
            Assert.Equal("", args[0]);
        }

        [Fact]
        public void MetadataWithoutItsFileGivesNoFields()
        {
            // With the metadata file removed, BuildItems has nothing to read.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "[10044]");

            Assert.Empty(ae.BuildItems());
        }

        [Fact]
        public void MetadataReaderKeepsOneCellARecordAndEndsAnOpenField()
        {
            string file = Path.GetTempFileName();
            // Rows have one, three and two cells, and the last field opens a quote that the file
            // never closes. Short rows are padded with null.
            File.WriteAllText(file, "a[10140]b\n1\n2[10140]3[10140]4[\n\"5");
            List<List<string>> columns = null;
            // Reading runs on a background thread so that a reader that never returns fails the
            // Join below instead of hanging the whole run.
            System.Threading.Thread read = new System.Threading.Thread(() => columns = ColumnTable.ReadCsvFile(file, "[10140]", "", false, false)) { IsBackground = true };
            read.Start();

            Assert.True(read.Join(5000));
            File.Delete(file);
            Assert.Equal(new[] { "a", "1", "2", "5" }, columns[0]);
            Assert.Equal(new[] { "b", null, "3", null }, columns[1]);
            Assert.Equal(new[] { null, null, "4[", null }, columns[2]);
        }

        [Fact]
        public void BrowseKeepsTheKeywordParametersApart()
        {
            string address = ServiceTests.Field<string>(new BrowserForm("a", "k"), "url");

            Assert.EndsWith("custom&_u.activeCharts=TRAFFIC&_r.drilldown=analytics.keyword:k", address);
        }

        [Fact]
        public void JsonDecodeMakesATableWithAHeaderRow()
        {
            object[,] table = new DataClient().JsonDecode("{\"items\":[{\"id\":\"1\",\"name\":\"a\"},{\"id\":\"2\",\"n\":3}]}", "items", "");

            // Header cells are keys in the order first seen. A key missing from a row gives null,
            // and JSON numbers come back as double.
            Assert.Equal(new object[,] { { "id", "name", "n" }, { "1", "a", null }, { "2", null, 3d } }, table);
            // Text starting with "ERROR:" gives null instead of a table.
            Assert.Null(new DataClient().JsonDecode("ERROR: no", "items", ""));
        }

        [Fact]
        public void ParseJsonGivesTheShapesTheReportsCast()
        {
            System.Collections.Hashtable data = (System.Collections.Hashtable)belveVia.ParseJson("{\"n\":5,\"b\":true,\"d\":\"2024-01-02\",\"a\":[[\"x\"]]}");

            // Numbers parse as double, arrays as ArrayList, and date-like strings stay strings.
            Assert.Equal(5d, data["n"]);
            Assert.Equal(true, data["b"]);
            Assert.Equal("2024-01-02", data["d"]);
            Assert.Equal("x", ((System.Collections.ArrayList)((System.Collections.ArrayList)data["a"])[0])[0]);
        }

        [Fact]
        public void RequestToAClosedPortAnswersTheErrorText()
        {
            // Nothing is expected to listen on loopback port 9, so the failure is returned as text
            // starting with ErrorMarker instead of being thrown.
            string response = WebRequestHelper.ExecuteRequest("[4092]", "http://127.0.0.1:9/x", new NameValueCollection { { "[8346]", "v" } }, new NameValueCollection());

            Assert.StartsWith(WebRequestHelper.ErrorMarker, response);
        }
    }
}

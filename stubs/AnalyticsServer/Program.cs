// Stand-in for the analytics web service the connector (src/) talks to. On 127.0.0.1 only it serves
// the token address (code exchange and refresh exchange), the account, property and view lists, the
// core report and the multi-channel (MCF) report. Addresses, parameters and JSON keys are spelled as
// the connector sends and reads them through the string stand-in (ResolveString(id) gives "[id]").
// Every answer is computed from the request and the data file (data.json beside the program).
// Usage: mono AnalyticsServer.exe PORT [--data FILE] [--lifetime SECONDS] [--page-limit ROWS]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AnalyticsServer
{
    internal sealed class Reply
    {
        public int Status;
        public JToken Body;
        public string Note;

        public Reply(int status, JToken body, string note)
        {
            Status = status;
            Body = body;
            Note = note;
        }
    }

    // One row of the data file: its profile, its day, its dimension texts and metric values.
    internal sealed class Record
    {
        public string Profile;
        public DateTime Date;
        public Dictionary<string, string> Dims = new Dictionary<string, string>();
        public Dictionary<string, double> Metrics = new Dictionary<string, double>();
        public JArray Steps; // MCF source path: [[node, interaction type], ...]
    }

    // A filter condition: field, operator, value.
    internal sealed class Condition
    {
        public string Field;
        public string Op;
        public string Value;
        public Regex Pattern;
        public double Number;
        public bool IsMetric;
    }

    // What tells the core report from the MCF report: the markers of its address and its keys.
    internal sealed class ReportKind
    {
        public string Name;
        public Dictionary<int, string> Parts; // top-level marker -> role
        public string SortSeparator, SortDescending;
        public string[] Dimensions, Metrics, IntegerMetrics;
        public string DateDimension, PathDimension;
        public List<Record> Records;
    }

    internal static class Program
    {
        static readonly Regex Marker = new Regex(@"\[(\d+)\]");
        static readonly Regex StartIndex = new Regex(@"&start-index=([^&\[]*)");
        static readonly Regex ConditionText = new Regex(@"^((?:ga|mcf):[A-Za-z]+)(==|!=|>=|<=|=@|!@|=~|!~|>|<)(.*)$", RegexOptions.Singleline);
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static JObject data;
        static string clientId, clientSecret;
        static int lifetime = 3600;
        static int pageLimit = 10000; // the largest page served, whatever max-results asks
        static readonly Dictionary<string, DateTime> accessTokens = new Dictionary<string, DateTime>(); // token -> expiry (UTC)
        static readonly HashSet<string> refreshTokens = new HashSet<string>();
        static ReportKind core, mcf;

        static int Main(string[] args)
        {
            int port;
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            bool ok = args.Length >= 1 && int.TryParse(args[0], out port) && args.Length % 2 == 1;
            port = ok ? int.Parse(args[0]) : 0;
            for (int i = 1; ok && i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") dataFile = args[i + 1];
                else if (args[i] == "--lifetime") ok = int.TryParse(args[i + 1], out lifetime) && lifetime > 0;
                else if (args[i] == "--page-limit") ok = int.TryParse(args[i + 1], out pageLimit) && pageLimit > 0;
                else ok = false;
            }
            if (!ok)
            {
                Console.Error.WriteLine("usage: AnalyticsServer.exe PORT [--data FILE] [--lifetime SECONDS] [--page-limit ROWS]");
                return 2;
            }
            LoadData(dataFile);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("listening on http://127.0.0.1:{0}/ with {1} ({2} + {3} rows), token lifetime {4} s, pages of at most {5} rows",
                port, dataFile, core.Records.Count, mcf.Records.Count, lifetime, pageLimit);
            while (true)
            {
                Handle(listener.GetContext());
            }
        }

        static void LoadData(string file)
        {
            data = JObject.Parse(File.ReadAllText(file));
            clientId = (string)data["client"]["id"];
            clientSecret = (string)data["client"]["secret"];

            core = new ReportKind
            {
                Name = "core",
                Parts = new Dictionary<int, string>
                {
                    { 4072, "address" }, { 4168, "ids" }, { 3576, "start" }, { 3604, "end" }, { 3972, "start" }, { 4000, "end" },
                    { 4350, "metrics" }, { 4372, "dimensions" }, { 4438, "sort" }, { 4454, "segment" }, { 4576, "filters" },
                    { 4610, "filters" }, { 4750, "max10000" }, { 4818, "max10000" }, { 4886, "max" }, { 4944, "key" }, { 4970, "end-mark" }
                },
                SortSeparator = "[4400]",
                SortDescending = "[4432]",
                Dimensions = new[] { "ga:date", "ga:source", "ga:country" },
                Metrics = new[] { "ga:sessions", "ga:users", "ga:pageviews" },
                IntegerMetrics = new[] { "ga:sessions", "ga:users", "ga:pageviews" },
                DateDimension = "ga:date",
                Records = new List<Record>()
            };
            foreach (JArray row in data["sessions"]["rows"])
            {
                Record r = NewRecord(row, "ga:date");
                r.Dims["ga:source"] = (string)row[2];
                r.Dims["ga:country"] = (string)row[3];
                r.Metrics["ga:sessions"] = (double)row[4];
                r.Metrics["ga:users"] = (double)row[5];
                r.Metrics["ga:pageviews"] = (double)row[6];
                core.Records.Add(r);
            }

            mcf = new ReportKind
            {
                Name = "mcf",
                Parts = new Dictionary<int, string>
                {
                    { 6558, "address" }, { 6656, "ids" }, { 6062, "start" }, { 6090, "end" }, { 6458, "start" }, { 6486, "end" },
                    { 6838, "metrics" }, { 6860, "dimensions" }, { 6926, "sort" }, { 6942, "filters" },
                    { 7064, "max10000" }, { 7132, "max10000" }, { 7200, "max" }, { 7258, "key" }, { 7284, "end-mark" }
                },
                SortSeparator = "[6888]",
                SortDescending = "[6920]",
                Dimensions = new[] { "mcf:conversionDate", "mcf:source", "mcf:sourcePath" },
                Metrics = new[] { "mcf:totalConversions", "mcf:totalConversionValue" },
                IntegerMetrics = new[] { "mcf:totalConversions" },
                DateDimension = "mcf:conversionDate",
                PathDimension = "mcf:sourcePath",
                Records = new List<Record>()
            };
            foreach (JArray row in data["conversions"]["rows"])
            {
                Record r = NewRecord(row, "mcf:conversionDate");
                r.Dims["mcf:source"] = (string)row[2];
                r.Steps = (JArray)row[3];
                r.Dims["mcf:sourcePath"] = string.Join(" > ", r.Steps.Select(s => (string)s[0]));
                r.Metrics["mcf:totalConversions"] = (double)row[4];
                r.Metrics["mcf:totalConversionValue"] = (double)row[5];
                mcf.Records.Add(r);
            }
        }

        static Record NewRecord(JArray row, string dateDimension)
        {
            Record r = new Record();
            r.Profile = (string)row[0];
            r.Date = DateTime.ParseExact((string)row[1], "yyyy-MM-dd", Inv);
            r.Dims[dateDimension] = r.Date.ToString("yyyyMMdd", Inv);
            return r;
        }

        static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            Reply reply;
            try
            {
                reply = Route(request);
            }
            catch (Exception ex)
            {
                reply = Error(500, "server error: " + ex.Message);
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(reply.Body.ToString(Formatting.None));
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = "application/json; charset=UTF-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
            catch (Exception ex)
            {
                reply.Note += " (answer not sent: " + ex.Message + ")";
            }
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} {2} -> {3} {4}", DateTime.Now, request.HttpMethod, request.RawUrl, reply.Status, reply.Note);
        }

        static Reply Route(HttpListenerRequest request)
        {
            // The connector sends its bracketed address texts raw; take escaped brackets as well.
            string url = Regex.Replace(Regex.Replace(request.RawUrl, "%5[Bb]", "["), "%5[Dd]", "]");
            Match first = Marker.Match(url);
            if (!first.Success)
            {
                string path = url.Split('?')[0].TrimEnd('/');
                if (path == "/token") return Token(request);
                return Error(404, "no such address: " + path);
            }
            int id = int.Parse(first.Groups[1].Value, Inv);
            if (id != 4072 && id != 6558 && id != 8394 && id != 8566 && id != 8776)
                return Error(404, "no such address: " + url);
            if (request.HttpMethod != "GET") return Error(405, "this address takes GET");
            Reply denied = CheckToken(request);
            if (denied != null) return denied;
            switch (id)
            {
                case 8394: return Accounts();
                case 8566: return Properties(url);
                case 8776: return Views(url);
                case 4072: return Report(request, url, core);
                default: return Report(request, url, mcf);
            }
        }

        // Any header whose value ends with a live token issued here lets the request in.
        static Reply CheckToken(HttpListenerRequest request)
        {
            bool expired = false;
            // This stub accepts a live token at the end of any header and never looks in the
            // query. The real service reads it only from an Authorization header of the form
            // "Bearer TOKEN" or from an access_token parameter.
            foreach (string name in request.Headers.AllKeys)
            {
                string value = request.Headers[name];
                if (value == null) continue;
                foreach (KeyValuePair<string, DateTime> token in accessTokens)
                {
                    if (!value.EndsWith(token.Key, StringComparison.Ordinal)) continue;
                    if (token.Value > DateTime.UtcNow) return null;
                    expired = true;
                }
            }
            return Error(401, expired ? "Invalid Credentials: the access token has expired" : "Invalid Credentials: missing or unknown access token");
        }

        static Reply Token(HttpListenerRequest request)
        {
            if (request.HttpMethod != "POST") return Error(405, "the token address takes POST");
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            string refresh, note;
            if (form["[43078]"] != null)
            {
                // Code exchange, as the settings dialog sends it.
                if (form["[43170]"] != "[43194]") return OAuthError(400, "unsupported_grant_type", "[43170] must be [43194]");
                if (string.IsNullOrEmpty(form["[43078]"])) return OAuthError(400, "invalid_request", "empty code [43078]");
                if (string.IsNullOrEmpty(form["[43142]"])) return OAuthError(400, "invalid_request", "missing redirect address [43142]");
                if (form["[43090]"] != clientId || form["[43112]"] != clientSecret) return OAuthError(401, "invalid_client", "unknown client id [43090] or secret [43112]");
                refresh = NewToken("refresh-");
                refreshTokens.Add(refresh);
                note = "code exchange";
            }
            else if (form["grant_type"] == "refresh_token")
            {
                if (form["client_id"] != clientId || form["client_secret"] != clientSecret) return OAuthError(401, "invalid_client", "unknown client_id or client_secret");
                refresh = form["refresh_token"];
                if (refresh == null || !refreshTokens.Contains(refresh)) return OAuthError(400, "invalid_grant", "unknown refresh_token");
                note = "refresh exchange";
            }
            else
            {
                return OAuthError(400, "invalid_request", "neither a code exchange ([43078]) nor grant_type=refresh_token");
            }
            string access = NewToken("access-");
            accessTokens[access] = DateTime.UtcNow.AddSeconds(lifetime);
            string expiresIn = lifetime.ToString(Inv);
            // Keys as each caller reads them: the settings dialog and the cookie refresh use different ids.
            JObject answer = new JObject();
            answer["[43264]"] = access;
            answer["[8232]"] = access;
            answer["[43292]"] = expiresIn;
            answer["[8260]"] = expiresIn;
            answer["[43316]"] = refresh;
            return new Reply(200, answer, note + ": access token " + access + ", refresh token " + refresh);
        }

        static string NewToken(string prefix)
        {
            byte[] bytes = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return prefix + BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
        }

        // ---- lists ----

        static Reply Accounts()
        {
            JArray items = new JArray();
            foreach (JObject account in data["accounts"])
                items.Add(new JObject { { "[8498]", account["id"] }, { "[8506]", account["name"] } });
            return new Reply(200, new JObject { { "[8484]", items } }, items.Count + " accounts");
        }

        static Reply Properties(string url)
        {
            Dictionary<int, string> parts = SimpleParts(url);
            if (!parts.ContainsKey(8612)) return Error(400, "property list address lacks [8612]");
            JObject account = FindAccount(parts[8566]);
            if (account == null) return Error(404, "no such account: " + parts[8566]);
            JArray items = new JArray();
            foreach (JObject property in account["properties"])
                items.Add(new JObject { { "[8708]", property["id"] }, { "[8716]", property["name"] } });
            return new Reply(200, new JObject { { "[8694]", items } }, items.Count + " properties of account " + parts[8566]);
        }

        static Reply Views(string url)
        {
            Dictionary<int, string> parts = SimpleParts(url);
            if (!parts.ContainsKey(8822) || !parts.ContainsKey(8856)) return Error(400, "view list address lacks [8822] or [8856]");
            JObject account = FindAccount(parts[8776]);
            if (account == null) return Error(404, "no such account: " + parts[8776]);
            JObject property = account["properties"].Cast<JObject>().FirstOrDefault(p => (string)p["id"] == parts[8822]);
            if (property == null) return Error(404, "no such property in account " + parts[8776] + ": " + parts[8822]);
            JArray items = new JArray();
            foreach (JObject profile in property["profiles"])
                items.Add(new JObject { { "[8932]", profile["id"] }, { "[8940]", profile["name"] } });
            return new Reply(200, new JObject { { "[8918]", items } }, items.Count + " views of property " + parts[8822]);
        }

        static JObject FindAccount(string id)
        {
            return data["accounts"].Cast<JObject>().FirstOrDefault(a => (string)a["id"] == id);
        }

        static bool ProfileExists(string id)
        {
            return data["accounts"].SelectMany(a => a["properties"]).SelectMany(p => p["profiles"]).Any(v => (string)v["id"] == id);
        }

        // Each marker with the (decoded) text that follows it up to the next marker.
        static Dictionary<int, string> SimpleParts(string url)
        {
            Dictionary<int, string> parts = new Dictionary<int, string>();
            MatchCollection found = Marker.Matches(url);
            for (int i = 0; i < found.Count; i++)
            {
                int start = found[i].Index + found[i].Length;
                int end = i + 1 < found.Count ? found[i + 1].Index : url.Length;
                parts[int.Parse(found[i].Groups[1].Value, Inv)] = HttpUtility.UrlDecode(url.Substring(start, end - start));
            }
            return parts;
        }

        // ---- reports ----

        static Reply Report(HttpListenerRequest request, string url, ReportKind kind)
        {
            // Split the address into its parts by the top-level markers; any other marker (the
            // sort separators, for one) stays inside the part it appears in.
            Dictionary<string, string> parts = new Dictionary<string, string>();
            MatchCollection found = Marker.Matches(url);
            string role = null;
            for (int i = 0; i < found.Count; i++)
            {
                int start = found[i].Index + found[i].Length;
                int end = i + 1 < found.Count ? found[i + 1].Index : url.Length;
                string text = url.Substring(start, end - start);
                string next;
                if (kind.Parts.TryGetValue(int.Parse(found[i].Groups[1].Value, Inv), out next))
                {
                    if (parts.ContainsKey(next)) return Error(400, "the " + next + " part is given twice");
                    role = next;
                    parts[role] = text;
                }
                else
                {
                    parts[role] += found[i].Value + text;
                }
            }
            foreach (string key in parts.Keys.ToList())
                parts[key] = HttpUtility.UrlDecode(parts[key]);

            // Profile
            string profile;
            if (!parts.TryGetValue("ids", out profile) || profile.Length == 0) return Error(400, "missing profile id");
            if (profile.StartsWith("ga:", StringComparison.Ordinal)) profile = profile.Substring(3);
            if (!ProfileExists(profile)) return Error(403, "no such profile: " + profile);

            // Dates
            DateTime startDate, endDate;
            string startError = ReadDate(parts, "start", out startDate);
            string endError = ReadDate(parts, "end", out endDate);
            if (startError != null || endError != null) return Error(400, startError ?? endError);
            if (endDate < startDate) return Error(400, "the end date " + parts["end"] + " is before the start date " + parts["start"]);

            // Metrics and dimensions
            string metricsText, dimensionsText;
            if (!parts.TryGetValue("metrics", out metricsText) || metricsText.Length == 0) return Error(400, "missing metrics");
            List<string> metrics = metricsText.Split(',').ToList();
            List<string> dimensions = parts.TryGetValue("dimensions", out dimensionsText) && dimensionsText.Length > 0
                ? dimensionsText.Split(',').ToList() : new List<string>();
            foreach (string name in metrics)
                if (!kind.Metrics.Contains(name)) return Error(400, "unknown metric: '" + name + "' (known: " + string.Join(",", kind.Metrics) + ")");
            foreach (string name in dimensions)
                if (!kind.Dimensions.Contains(name)) return Error(400, "unknown dimension: '" + name + "' (known: " + string.Join(",", kind.Dimensions) + ")");
            List<string> fields = dimensions.Concat(metrics).ToList();
            if (fields.Distinct().Count() != fields.Count) return Error(400, "a dimension or metric is asked for twice");

            // Filters (the filter expression, the filter conditions and the segment, all in the
            // service's expression form: ';' and, ',' or, ==, !=, =@, !@, =~, !~, >, <, >=, <=)
            List<List<Condition>> filters = new List<List<Condition>>();
            foreach (string part in new[] { "filters", "segment" })
            {
                string text;
                if (!parts.TryGetValue(part, out text) || text.Length == 0) continue;
                // Only the dynamic:: form is read here. The real service also takes segment ids
                // (gaid::) and sessions:: or users:: conditions, which this stub rejects as
                // unreadable filters.
                if (text.StartsWith("dynamic::", StringComparison.Ordinal)) text = text.Substring(9);
                string error = ParseFilter(text, kind, filters);
                if (error != null) return Error(400, "cannot read the " + part + " '" + text + "': " + error);
            }

            // Sort: items split by the connector's separator, a descending one led by its marker
            List<KeyValuePair<string, bool>> sort = new List<KeyValuePair<string, bool>>();
            string sortText;
            if (parts.TryGetValue("sort", out sortText))
            {
                foreach (string raw in sortText.Split(new[] { kind.SortSeparator }, StringSplitOptions.None))
                {
                    string item = raw;
                    bool descending = false;
                    if (item.StartsWith(kind.SortDescending, StringComparison.Ordinal))
                    {
                        item = item.Substring(kind.SortDescending.Length);
                        descending = true;
                    }
                    else if (item.StartsWith("-", StringComparison.Ordinal))
                    {
                        item = item.Substring(1);
                        descending = true;
                    }
                    if (!fields.Contains(item)) return Error(400, "cannot sort by '" + item + "': sort fields must be among the dimensions and metrics asked for");
                    sort.Add(new KeyValuePair<string, bool>(item, descending));
                }
            }

            // Page size and start index
            int pageSize = 1000;
            string maxText;
            if (parts.ContainsKey("max10000")) pageSize = 10000;
            if (parts.TryGetValue("max", out maxText) && (!int.TryParse(maxText, NumberStyles.None, Inv, out pageSize) || pageSize < 1 || pageSize > 10000))
                return Error(400, "max-results must be 1 to 10000, not '" + maxText + "'");
            pageSize = Math.Min(pageSize, pageLimit);
            int startIndex = 1;
            Match startMatch = StartIndex.Match(url);
            if (startMatch.Success && (!int.TryParse(startMatch.Groups[1].Value, NumberStyles.None, Inv, out startIndex) || startIndex < 1))
                return Error(400, "start-index must be a whole number from 1, not '" + startMatch.Groups[1].Value + "'");

            // Select, group, sum
            Dictionary<string, Group> groups = new Dictionary<string, Group>();
            foreach (Record record in kind.Records)
            {
                if (record.Profile != profile || record.Date < startDate || record.Date > endDate) continue;
                if (!filters.All(any => any.Where(c => !c.IsMetric).Count() == 0 || any.Any(c => Matches(c, record.Dims[c.Field])))) continue;
                string key = string.Join("\u0001", dimensions.Select(d => d == kind.PathDimension ? record.Steps.ToString(Formatting.None) : record.Dims[d]));
                Group group;
                if (!groups.TryGetValue(key, out group))
                {
                    group = new Group { Key = key, Record = record };
                    groups.Add(key, group);
                }
                foreach (string metric in kind.Metrics)
                {
                    double sum;
                    group.Sums.TryGetValue(metric, out sum);
                    group.Sums[metric] = sum + record.Metrics[metric];
                }
            }
            List<Group> rows = groups.Values
                .Where(g => filters.All(any => any.Where(c => c.IsMetric).Count() == 0 || any.Any(c => c.IsMetric && MetricMatches(c, g.Sums[c.Field]))))
                .ToList();
            rows.Sort((a, b) =>
            {
                foreach (KeyValuePair<string, bool> item in sort)
                {
                    int order = kind.Metrics.Contains(item.Key)
                        ? a.Sums[item.Key].CompareTo(b.Sums[item.Key])
                        : string.CompareOrdinal(a.Record.Dims[item.Key], b.Record.Dims[item.Key]);
                    if (order != 0) return item.Value ? -order : order;
                }
                foreach (string dimension in dimensions)
                {
                    int order = string.CompareOrdinal(a.Record.Dims[dimension], b.Record.Dims[dimension]);
                    if (order != 0) return order;
                }
                return string.CompareOrdinal(a.Key, b.Key);
            });

            // Page
            List<Group> page = rows.Skip(startIndex - 1).Take(pageSize).ToList();
            string nextLink = null;
            if (startIndex - 1 + pageSize < rows.Count)
                nextLink = "http://" + request.UserHostName + StartIndex.Replace(url, "") + "&start-index=" + (startIndex + pageSize).ToString(Inv);

            JObject answer = kind == core
                ? CoreAnswer(kind, dimensions, metrics, page, pageSize, rows.Count, nextLink)
                : McfAnswer(kind, dimensions, metrics, page, pageSize, rows.Count, nextLink);
            return new Reply(200, answer, string.Format(Inv, "{0} report, profile {1}, {2:yyyy-MM-dd}..{3:yyyy-MM-dd}: rows {4}-{5} of {6}{7}",
                kind.Name, profile, startDate, endDate, page.Count == 0 ? 0 : startIndex, startIndex - 1 + page.Count, rows.Count, nextLink == null ? "" : ", next link given"));
        }

        sealed class Group
        {
            public string Key;
            public Record Record; // the first row of the group: its dimension texts
            public Dictionary<string, double> Sums = new Dictionary<string, double>();
        }

        static string ReadDate(Dictionary<string, string> parts, string part, out DateTime date)
        {
            string text;
            date = DateTime.MinValue;
            if (!parts.TryGetValue(part, out text)) return "missing " + part + " date";
            if (!DateTime.TryParseExact(text, "yyyy-MM-dd", Inv, DateTimeStyles.None, out date))
                return "cannot read the " + part + " date '" + text + "' (yyyy-MM-dd)";
            return null;
        }

        static string FormatMetric(ReportKind kind, string metric, double value)
        {
            return kind.IntegerMetrics.Contains(metric)
                ? Math.Round(value).ToString("0", Inv)
                : Math.Round(value, 2).ToString("0.0#", Inv);
        }

        static JObject CoreAnswer(ReportKind kind, List<string> dimensions, List<string> metrics, List<Group> page, int pageSize, int total, string nextLink)
        {
            JObject answer = new JObject();
            answer["[5152]"] = pageSize;
            answer["[5180]"] = total;
            if (nextLink != null) answer["[5208]"] = nextLink;
            // Metric columns carry [5554] (made numbers); dimension columns carry [5572] and a data
            // type other than [5588], so they stay text.
            JArray headers = new JArray();
            foreach (string dimension in dimensions)
                headers.Add(new JObject { { "[5510]", dimension }, { "[5522]", "[5572]" }, { "[5542]", "STRING" } });
            foreach (string metric in metrics)
                headers.Add(new JObject { { "[5510]", metric }, { "[5522]", "[5554]" }, { "[5542]", "INTEGER" } });
            answer["[5228]"] = headers;
            answer["[5258]"] = false;
            JArray rows = new JArray();
            foreach (Group group in page)
            {
                JArray row = new JArray();
                foreach (string dimension in dimensions) row.Add(group.Record.Dims[dimension]);
                foreach (string metric in metrics) row.Add(FormatMetric(kind, metric, group.Sums[metric]));
                rows.Add(row);
            }
            answer["[5498]"] = rows;
            return answer;
        }

        static JObject McfAnswer(ReportKind kind, List<string> dimensions, List<string> metrics, List<Group> page, int pageSize, int total, string nextLink)
        {
            JObject answer = new JObject();
            answer["[7468]"] = pageSize;
            answer["[7496]"] = total;
            if (nextLink != null) answer["[7524]"] = nextLink;
            answer["[7544]"] = false;
            // Metrics carry data type [7956] (made numbers); dimensions carry [7974], the path
            // [7990], and a column type other than [8018], so they stay text.
            JArray headers = new JArray();
            foreach (string dimension in dimensions)
                headers.Add(new JObject { { "[7912]", dimension }, { "[7924]", dimension == kind.PathDimension ? "[7990]" : "[7974]" }, { "[7944]", "DIMENSION" } });
            foreach (string metric in metrics)
                headers.Add(new JObject { { "[7912]", metric }, { "[7924]", "[7956]" }, { "[7944]", "METRIC" } });
            answer["[7586]"] = headers;
            JArray rows = new JArray();
            foreach (Group group in page)
            {
                JArray row = new JArray();
                foreach (string dimension in dimensions)
                {
                    if (dimension == kind.PathDimension)
                    {
                        // The connector tests one key and reads the other: hold each value under both.
                        JArray steps = new JArray();
                        foreach (JArray step in group.Record.Steps)
                            steps.Add(new JObject { { "[7786]", step[0] }, { "[7808]", step[0] }, { "[7830]", step[1] }, { "[7872]", step[1] } });
                        row.Add(new JObject { { "[7692]", steps }, { "[7734]", steps.DeepClone() } });
                    }
                    else
                    {
                        row.Add(Primitive(group.Record.Dims[dimension]));
                    }
                }
                foreach (string metric in metrics) row.Add(Primitive(FormatMetric(kind, metric, group.Sums[metric])));
                rows.Add(row);
            }
            answer["[7616]"] = rows;
            return answer;
        }

        static JObject Primitive(string value)
        {
            return new JObject { { "[7628]", value }, { "[7660]", value } };
        }

        // ---- filters ----

        static string ParseFilter(string text, ReportKind kind, List<List<Condition>> filters)
        {
            foreach (string andPart in SplitUnescaped(text, ';'))
            {
                List<Condition> any = new List<Condition>();
                foreach (string orPart in SplitUnescaped(andPart, ','))
                {
                    Match m = ConditionText.Match(orPart);
                    if (!m.Success) return "'" + orPart + "' is not field, operator, value";
                    Condition c = new Condition { Field = m.Groups[1].Value, Op = m.Groups[2].Value, Value = Regex.Replace(m.Groups[3].Value, @"\\(.)", "$1") };
                    c.IsMetric = kind.Metrics.Contains(c.Field);
                    if (!c.IsMetric && !kind.Dimensions.Contains(c.Field)) return "unknown field " + c.Field;
                    if (c.IsMetric)
                    {
                        if (c.Op.Contains("@") || c.Op.Contains("~")) return "operator " + c.Op + " does not apply to metric " + c.Field;
                        if (!double.TryParse(c.Value, NumberStyles.Float, Inv, out c.Number)) return "'" + c.Value + "' is not a number";
                    }
                    else if (c.Op == ">" || c.Op == "<" || c.Op == ">=" || c.Op == "<=")
                    {
                        return "operator " + c.Op + " does not apply to dimension " + c.Field;
                    }
                    else if (c.Op.Contains("~"))
                    {
                        try { c.Pattern = new Regex(c.Value); }
                        catch (ArgumentException ex) { return "bad pattern: " + ex.Message; }
                    }
                    any.Add(c);
                }
                if (any.Any(c => c.IsMetric) && any.Any(c => !c.IsMetric)) return "dimensions and metrics cannot be joined by ','";
                filters.Add(any);
            }
            return null;
        }

        static IEnumerable<string> SplitUnescaped(string text, char separator)
        {
            StringBuilder current = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    current.Append(text[i]).Append(text[++i]);
                }
                else if (text[i] == separator)
                {
                    yield return current.ToString();
                    current.Clear();
                }
                else
                {
                    current.Append(text[i]);
                }
            }
            yield return current.ToString();
        }

        static bool Matches(Condition c, string value)
        {
            switch (c.Op)
            {
                case "==": return value == c.Value;
                case "!=": return value != c.Value;
                case "=@": return value.IndexOf(c.Value, StringComparison.OrdinalIgnoreCase) >= 0;
                case "!@": return value.IndexOf(c.Value, StringComparison.OrdinalIgnoreCase) < 0;
                case "=~": return c.Pattern.IsMatch(value);
                default: return !c.Pattern.IsMatch(value);
            }
        }

        static bool MetricMatches(Condition c, double value)
        {
            switch (c.Op)
            {
                case "==": return value == c.Number;
                case "!=": return value != c.Number;
                case ">": return value > c.Number;
                case "<": return value < c.Number;
                case ">=": return value >= c.Number;
                default: return value <= c.Number;
            }
        }

        // ---- errors ----

        static Reply Error(int status, string message)
        {
            JObject body = new JObject { { "error", new JObject { { "code", status }, { "message", message } } } };
            return new Reply(status, body, message);
        }

        static Reply OAuthError(int status, string error, string description)
        {
            return new Reply(status, new JObject { { "error", error }, { "error_description", description } }, error + ": " + description);
        }
    }
}

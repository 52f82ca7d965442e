using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace belveVia
{
    public partial class belveVia
    {
        /// <summary>
        /// The instance the host created last, so the host can reach it.
        /// </summary>
        public static belveVia Connector;

        // The login in use: its name, the expiry of its token, its refresh value, its saved
        // account.property.view selection and its access token.
        internal string LoginName;
        internal string TokenExpiry;
        internal string SavedSelection;
        internal string AccessToken;

        /// <summary>
        /// The addresses and names come from the host process's appSettings, keyed by the field
        /// names; a missing key leaves the field null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunBootstrap()
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            BasePath = settings["BasePath"];
            ConfigText93 = settings["ConfigText93"];
            ConfigText191 = settings["ConfigText191"];
            ConfigText273 = settings["ConfigText273"];
            ConfigText372 = settings["ConfigText372"];
            ConfigText201 = settings["ConfigText201"];
            ConfigText637 = settings["ConfigText637"];
            ConfigTextAe = settings["ConfigTextAe"];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterConnector(belveVia connector)
        {
            Connector = connector;
        }

        #region settings store
        // The settings file holds one line per entry: flag, key and value separated by tabs. The
        // flag is 1 on the default login, the one the report functions fall back to, else 0.

        private List<string[]> ReadStore()
        {
            List<string[]> entries = new List<string[]>();
            if (!File.Exists(filePath))
                return entries;
            foreach (string line in File.ReadAllLines(filePath))
            {
                string[] parts = line.Split(new char[] { '\t' }, 3);
                if (parts.Length == 3)
                    entries.Add(parts);
            }
            return entries;
        }

        private void WriteStore(List<string[]> entries)
        {
            List<string> lines = new List<string>();
            foreach (string[] entry in entries)
                lines.Add(string.Join("\t", entry));
            File.WriteAllLines(filePath, lines.ToArray());
        }

        /// <summary>
        /// Replaces the value of an existing key, keeping its flag, or appends a new entry.
        /// </summary>
        internal void SaveSetting(string key, string value)
        {
            List<string[]> entries = ReadStore();
            string[] found = entries.Find(entry => entry[1] == key);
            if (found != null)
                found[2] = value ?? "";
            else
                entries.Add(new string[] { "0", key, value ?? "" });
            WriteStore(entries);
        }

        /// <summary>
        /// The stored value, or "" when the key is not stored.
        /// </summary>
        internal string FindStoredValue(string key)
        {
            string[] found = ReadStore().Find(entry => entry[1] == key);
            return found == null ? "" : found[2];
        }

        internal List<string> ListStoredKeys()
        {
            return ReadStore().ConvertAll(entry => entry[1]);
        }

        /// <summary>
        /// Deletes the entry.
        /// </summary>
        internal void DeleteSetting(string key)
        {
            List<string[]> entries = ReadStore();
            entries.RemoveAll(entry => entry[1] == key);
            WriteStore(entries);
        }

        /// <summary>
        /// Moves the default flag to the given login; every other entry loses it.
        /// </summary>
        internal void SetDefaultLogin(string key)
        {
            List<string[]> entries = ReadStore();
            foreach (string[] entry in entries)
                entry[0] = entry[1] == key ? "1" : "0";
            WriteStore(entries);
        }

        /// <summary>
        /// The name of the default login, or "" when none is flagged.
        /// </summary>
        internal string ReadDefaultLogin()
        {
            string[] found = ReadStore().FindLast(entry => entry[0] == "1");
            return found == null ? "" : found[1];
        }
        #endregion

        /// <summary>
        /// Sends the request to the address in url; a non-empty body goes as form parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SendRequest(object b, object c, object e, object o)
        {
            return ExecuteRequest(b, c.ToString(), e, HttpUtility.ParseQueryString(o.ToString()));
        }

        /// <summary>
        /// Exchanges the stored refresh value for a new access token at the token address.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string RefreshAccessToken(string refreshToken)
        {
            NameValueCollection parameters = new NameValueCollection();
            parameters.Add("refresh_token", refreshToken);
            parameters.Add("client_id", ConfigText372);
            parameters.Add("client_secret", ConfigText201);
            parameters.Add("grant_type", "refresh_token");
            return WebRequestHelper.ExecuteRequest("POST", ConfigText93, new NameValueCollection(), parameters);
        }

        /// <summary>
        /// Turns an interaction type such as RICH_MEDIA into Rich Media.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatInteractionType(string b)
        {
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(b.Replace('_', ' ').ToLowerInvariant());
        }

        /// <summary>
        /// Objects become Hashtable, arrays ArrayList, numbers double; strings and booleans stay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ParseJson(object b)
        {
            return ToPlainValue(JsonConvert.DeserializeObject<JToken>((string)b, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));
        }

        internal static object ToPlainValue(JToken token)
        {
            if (token is JObject)
            {
                Hashtable table = new Hashtable();
                foreach (JProperty property in ((JObject)token).Properties())
                    table[property.Name] = ToPlainValue(property.Value);
                return table;
            }
            if (token is JArray)
            {
                ArrayList list = new ArrayList();
                foreach (JToken item in (JArray)token)
                    list.Add(ToPlainValue(item));
                return list;
            }
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float)
                return token.Value<double>();
            return ((JValue)token).Value;
        }

        #region helpers
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextValueEquals(object b, object c)
        {
            // Static comparison, so a null on either side gives false instead of throwing.
            return string.Equals((string)b, (string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextEquals(object b, object c)
        {
            // A null text throws NullReferenceException.
            return ((string)b).Equals((string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextNotEquals(object b, object c)
        {
            return !string.Equals((string)b, (string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextContains(object b, object c)
        {
            return ((string)b).Contains((string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextStartsWith(object b, object c)
        {
            return ((string)b).StartsWith((string)c, StringComparison.Ordinal);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEmptyText(object b)
        {
            return string.IsNullOrEmpty((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTextLength(object b)
        {
            return ((string)b).Length;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfText(object b, object c)
        {
            return ((string)b).IndexOf((string)c, StringComparison.Ordinal);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringFrom(object b, int c)
        {
            return ((string)b).Substring(c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringRange(object b, int c, int e)
        {
            return ((string)b).Substring(c, e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object b, object c, object e)
        {
            return ((string)b).Replace((string)c, (string)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitText(object b, char[] c)
        {
            return ((string)b).Split(c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatTwo(object b, object c)
        {
            return string.Concat(b, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object b, object c, object e)
        {
            return string.Concat(b, c, e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFour(object b, object c, object e, object o)
        {
            return string.Concat(b, c, e, o);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string UrlEncodeValue(object b)
        {
            return WebRequestHelper.UrlEncode(b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt(double b)
        {
            // Truncates, so 2.5 pages gives 2.
            return (int)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object b)
        {
            return ((StringBuilder)b).Length;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendObject(object b, object c)
        {
            return ((StringBuilder)b).Append(c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringListCount(object b)
        {
            return ((List<string>)b).Count;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TypesEqual(object b, object c)
        {
            return (Type)b == (Type)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTypeOfHandle(object b)
        {
            return Type.GetTypeFromHandle((RuntimeTypeHandle)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowMessage(object b, object c)
        {
            MessageBox.Show((string)b, (string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetToday()
        {
            return DateTime.Today;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppDomain()
        {
            return AppDomain.CurrentDomain;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBaseDirectory(object b)
        {
            return ((AppDomain)b).BaseDirectory;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object b)
        {
            return File.Exists((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHashValue(object b, object c)
        {
            // A missing key gives null, which the callers' casts turn into an exception for value
            // types.
            return ((Hashtable)b)[c];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArrayItem(object b, int c)
        {
            return ((ArrayList)b)[c];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetArrayListCount(object b)
        {
            return ((ArrayList)b).Count;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArrayValue(object b, int c, int e)
        {
            return ((object[,])b)[c, e];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddNameValue(object b, object c, object e)
        {
            ((NameValueCollection)b).Add((string)c, (string)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddStringColumn(object b, object c, object e)
        {
            ((ColumnTable)b).addColumn((string[])c, (string)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddNumberColumn(object b, object c, object e)
        {
            ((ColumnTable)b).addColumn((double?[])c, (string)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDateColumn(object b, object c, object e)
        {
            ((ColumnTable)b).addColumn((DateTime?[])c, (string)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetObjects(object b)
        {
            return ((ColumnTable)b).objects();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNumberColumn(object b, int c, object e)
        {
            ((ColumnTable)b).ReplaceNumericColumn(c, (double?[])e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDateColumn(object b, int c, object e)
        {
            ((ColumnTable)b).ReplaceDateColumn(c, (DateTime?[])e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNumericColumn(object b, int c)
        {
            return ((ColumnTable)b).GetNumericColumn(c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPercentColumn(object b, int c)
        {
            return ((ColumnTable)b).GetPercentColumn(c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDateColumnWithFormat(object b, int c, object e)
        {
            return ((ColumnTable)b).GetDateColumnWithFormat(c, (string)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldName(object b)
        {
            return ((HitParameters)b).Name;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldStatus(object b)
        {
            return ((HitParameters)b).Status;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowForm(object b)
        {
            ((Form)b).Show();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseForm(object b)
        {
            ((Form)b).Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageLine(object b, object c)
        {
            ((EntryList)b).PageLine.Text = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRowsLine(object b, object c)
        {
            ((EntryList)b).RowsLine.Text = (string)c;
        }
        #endregion
    }
}

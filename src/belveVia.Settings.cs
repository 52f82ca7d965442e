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
            // ConfigurationManager reads the configuration file of the running program, so these
            // keys belong in the host's .config and not in one beside this library.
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
            // With no file there are no entries: FindStoredValue gives "" and ReadDefaultLogin
            // gives "", and the first SaveSetting creates the file.
            if (!File.Exists(filePath))
                return entries;
            foreach (string line in File.ReadAllLines(filePath))
            {
                // A split limit of 3 keeps tabs inside the value, so "0\tkey\ta\tb" reads as value
                // "a\tb". A line with fewer than three fields is skipped, and the next write drops
                // it from the file.
                string[] parts = line.Split(new char[] { '\t' }, 3);
                if (parts.Length == 3)
                    entries.Add(parts);
            }
            return entries;
        }

        /// <summary>
        /// Entries are joined back with tabs and the whole file is rewritten. A key holding a tab,
        /// or a key or value holding a line break, would not read back as written.
        /// </summary>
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
            // Only the first entry with this key is replaced. SaveSetting itself never adds a
            // second entry with the same key.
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
            // A missing key and a stored empty value both give "".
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
            // Every entry with the key goes. Deleting the default login leaves none flagged, so
            // ReadDefaultLogin then gives "".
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
            // FindLast means that if several lines are flagged, the last one in the file wins.
            string[] found = ReadStore().FindLast(entry => entry[0] == "1");
            return found == null ? "" : found[1];
        }
        #endregion

        /// <summary>
        /// Sends the request to the address in url; a non-empty body goes as form parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SendRequest(object method, object url, object headers, object body)
        {
            // ParseQueryString decodes the body, so "a=1&b=x%20y" gives a=1 and b="x y". A part
            // with no '=' is stored under a null name, and an empty body gives an empty
            // collection. A null url or body throws.
            return ExecuteRequest(method, url.ToString(), headers, HttpUtility.ParseQueryString(body.ToString()));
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
            // The token address is ConfigText93, and the client id and secret come from
            // appSettings; any of them is null if its key is missing. The raw response text is
            // returned unparsed.
            return WebRequestHelper.ExecuteRequest("POST", ConfigText93, new NameValueCollection(), parameters);
        }

        /// <summary>
        /// Turns an interaction type such as RICH_MEDIA into Rich Media.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatInteractionType(string type)
        {
            // The lowering is needed because ToTitleCase leaves words that are entirely upper case
            // unchanged, so "RICH MEDIA" would stay as it is. A null type throws.
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(type.Replace('_', ' ').ToLowerInvariant());
        }

        /// <summary>
        /// Objects become Hashtable, arrays ArrayList, numbers double; strings and booleans stay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ParseJson(object json)
        {
            // DateParseHandling.None keeps date-like strings as strings, so no DateTime ever
            // reaches ToPlainValue. A json argument that is not a string throws
            // InvalidCastException.
            return ToPlainValue(JsonConvert.DeserializeObject<JToken>((string)json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));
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
            // Every number becomes a double, so integers beyond 2^53 lose precision:
            // 9007199254740993 comes back as 9007199254740992.
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float)
                return token.Value<double>();
            // JSON null gives null, and booleans and strings come back as bool and string.
            return ((JValue)token).Value;
        }

        #region helpers
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextValueEquals(object text, object other)
        {
            // Static comparison, so a null on either side gives false instead of throwing.
            return string.Equals((string)text, (string)other);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextEquals(object text, object other)
        {
            // A null text throws NullReferenceException.
            return ((string)text).Equals((string)other);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextNotEquals(object text, object other)
        {
            // Tolerates null on either side, like TextValueEquals; two nulls count as equal.
            return !string.Equals((string)text, (string)other);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextContains(object text, object value)
        {
            // string.Contains is ordinal and case-sensitive, and a null text or value throws.
            return ((string)text).Contains((string)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextStartsWith(object text, object prefix)
        {
            return ((string)text).StartsWith((string)prefix, StringComparison.Ordinal);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEmptyText(object text)
        {
            // Treats null and "" alike as empty.
            return string.IsNullOrEmpty((string)text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTextLength(object text)
        {
            return ((string)text).Length;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfText(object text, object value)
        {
            // Gives -1 when the value is absent and 0 for an empty value.
            return ((string)text).IndexOf((string)value, StringComparison.Ordinal);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringFrom(object text, int start)
        {
            // A start equal to the length gives ""; a start past the length throws.
            return ((string)text).Substring(start);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringRange(object text, int start, int length)
        {
            return ((string)text).Substring(start, length);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitText(object text, char[] separators)
        {
            // Empty entries are kept, so "a,,b" split on ',' gives three parts.
            return ((string)text).Split(separators);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatTwo(object first, object second)
        {
            // Concat turns null into "" and other objects into their ToString, which formats a
            // double in the current culture: 1.5 may come out as "1,5".
            return string.Concat(first, second);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object first, object second, object third)
        {
            return string.Concat(first, second, third);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFour(object first, object second, object third, object fourth)
        {
            return string.Concat(first, second, third, fourth);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string UrlEncodeValue(object text)
        {
            return WebRequestHelper.UrlEncode(text);
        }
        /// <summary>
        /// Casting truncates toward zero, so -2.5 gives -2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt(double value)
        {
            // Truncates, so 2.5 pages gives 2.
            return (int)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object builder)
        {
            return ((StringBuilder)builder).Length;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendObject(object builder, object value)
        {
            return ((StringBuilder)builder).Append(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringListCount(object list)
        {
            return ((List<string>)list).Count;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TypesEqual(object type, object other)
        {
            return (Type)type == (Type)other;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTypeOfHandle(object handle)
        {
            return Type.GetTypeFromHandle((RuntimeTypeHandle)handle);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowMessage(object text, object caption)
        {
            // MessageBox.Show blocks until the user closes the box.
            MessageBox.Show((string)text, (string)caption);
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
        internal static object GetBaseDirectory(object domain)
        {
            // This is the host program's folder, which need not be the folder holding this
            // library.
            return ((AppDomain)domain).BaseDirectory;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHashValue(object table, object key)
        {
            // A missing key gives null, which the callers' casts turn into an exception for value
            // types.
            return ((Hashtable)table)[key];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArrayItem(object list, int index)
        {
            return ((ArrayList)list)[index];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetArrayListCount(object list)
        {
            return ((ArrayList)list).Count;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArrayValue(object grid, int row, int column)
        {
            // Indexes are used as given, so they must lie within the array's own bounds, which
            // need not start at 0.
            return ((object[,])grid)[row, column];
        }
        /// <summary>
        /// Adding a name that is already present keeps both values, and reading that name then
        /// gives them comma-joined: "a,b".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddNameValue(object collection, object name, object value)
        {
            ((NameValueCollection)collection).Add((string)name, (string)value);
        }
        /// <summary>
        /// The cast of values picks which addColumn overload runs, so values must really be a
        /// string[] here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddStringColumn(object table, object values, object name)
        {
            ((ColumnTable)table).addColumn((string[])values, (string)name);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddNumberColumn(object table, object values, object name)
        {
            ((ColumnTable)table).addColumn((double?[])values, (string)name);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDateColumn(object table, object values, object name)
        {
            ((ColumnTable)table).addColumn((DateTime?[])values, (string)name);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetObjects(object table)
        {
            return ((ColumnTable)table).objects();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNumberColumn(object table, int column, object values)
        {
            ((ColumnTable)table).ReplaceNumericColumn(column, (double?[])values);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDateColumn(object table, int column, object values)
        {
            ((ColumnTable)table).ReplaceDateColumn(column, (DateTime?[])values);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNumericColumn(object table, int column)
        {
            return ((ColumnTable)table).GetNumericColumn(column);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPercentColumn(object table, int column)
        {
            return ((ColumnTable)table).GetPercentColumn(column);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDateColumnWithFormat(object table, int column, object format)
        {
            return ((ColumnTable)table).GetDateColumnWithFormat(column, (string)format);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldName(object field)
        {
            return ((HitParameters)field).Name;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldStatus(object field)
        {
            return ((HitParameters)field).Status;
        }
        /// <summary>
        /// Show returns at once and leaves the form open; the caller goes on while the form is
        /// still shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowForm(object form)
        {
            ((Form)form).Show();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageLine(object progress, object text)
        {
            ((EntryList)progress).PageLine.Text = (string)text;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRowsLine(object progress, object text)
        {
            ((EntryList)progress).RowsLine.Text = (string)text;
        }
        #endregion
    }
}

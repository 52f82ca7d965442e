/*
 * Part of a class that gathers worksheet data and resolves date settings. Columns of text, numbers
 * or dates are added by sheet name into ColumnTable objects kept in the columns dictionary, and a
 * sheet's table is created the first time that sheet name is used. A one-message table can also be
 * built to report an error. Settings live in a shared variable dictionary, which PruneVariables
 * can cut down to keys that start with ConfigTextAe. FormatStartDate and FormatEndDate each read
 * three variables and return a fixed value, a date computed from a relative keyword against
 * GetToday, or a fallback.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace belveVia
{
    public partial class belveVia
    {
        private const string Quote = "\"";
        private bool isInitialized;
        private bool isLoaded;
        private bool isDirty;
        internal static string ConfigText273;
        internal static string ConfigText372;
        internal static string ConfigText201;
        internal static string ConfigText191;
        internal static string ConfigText637;
        internal static string ConfigText93;
        internal static string BasePath;
        internal static string ConfigTextAe;
        /// <summary>
        /// Column tables keyed by sheet name. The AddSheet methods create an entry for a new sheet
        /// and append to the existing one afterward, so this must be assigned before they run.
        /// </summary>
        internal Dictionary<string, ColumnTable> columns;
        internal static string ConfigText206;
        internal static string ConfigText144;
        private DateTime startTime;
        private DataClient apiService;
        private static AssemblyName AssemblyIdentity;
        private static string CombinedLabel;
        public static string ribbonXmlLarge;
        public static string ribbonXmlMedium;
        public static string ribbonXml;
        public static string ribbonXmlSetup;
        private string filePath;
        internal string apiKey;
        private string cryptoIv;
        private Dictionary<string, object> variableStore;
        internal string RefreshToken;
        private string hitTypeValue;
        private string columnName;
        private string dateFormat;
        private string eventLabelValue;
        private string campaignNameValue;
        private string timeZone;
        private string format;

        /// <summary>
        /// Exposes the same dictionary as variableStore, so replacing it through the setter, as
        /// PruneVariables does, changes what every reader of either name sees.
        /// </summary>
        public Dictionary<string, object> _variables
        {
            get { return variableStore; }
            set { variableStore = value; }
        }

        internal void PruneVariables()
        {
            if (_variables == null)
                return;

            // Builds a new dictionary instead of removing in place, because removing keys while
            // enumerating Keys would throw. Any other reference to the old dictionary keeps all
            // its entries. StartsWith(string) compares using the current culture, and a null
            // ConfigTextAe throws ArgumentNullException.
            var kept = new Dictionary<string, object>();
            foreach (var key in _variables.Keys)
                if (key.StartsWith(ConfigTextAe))
                    kept.Add(key, _variables[key]);

            _variables = kept;
        }

        public void SetProMode(bool v)
        {
            proMode = v;
        }

        private bool proMode = false;

        public void AddSheetTextColumn(
            string sheetName, // sheet name 
            string columnTitle, // col name 
            string[] values
            )
        {
            ColumnTable table;

            // Get-or-create: the first column for a sheet makes its table, and later calls append
            // to that same table. A null sheetName throws from ContainsKey.
            if (!columns.ContainsKey(sheetName))
            {
                table = new ColumnTable();
                columns.Add(sheetName, table);
            }
            else
                table = columns[sheetName];

            AddStringColumn(table, values, columnTitle);
        }

        public void AddSheetNumericColumn(
            string sheetName, // sheet name 
            string columnTitle, // col name 
            double?[] values
            )
        {
            ColumnTable table;

            // Same get-or-create step as AddSheetTextColumn, ending in AddNumberColumn. The
            // nullable element type lets individual values be missing.
            if (!columns.ContainsKey(sheetName))
            {
                table = new ColumnTable();
                columns.Add(sheetName, table);
            }
            else
                table = columns[sheetName];

            AddNumberColumn(table, values, columnTitle);
        }

        public void AddSheetDateColumn(
            string sheetName, // sheet name 
            string columnTitle, // col name 
            DateTime?[] values
            )
        {
            ColumnTable table;

            // Same get-or-create step again, ending in AddDateColumn with nullable dates.
            if (!columns.ContainsKey(sheetName))
            {
                table = new ColumnTable();
                columns.Add(sheetName, table);
            }
            else
                table = columns[sheetName];

            AddDateColumn(table, values, columnTitle);
        }

        private object[] BuildErrorResult(string err)
        {
            // A fresh table that is not stored in columns. It holds one text column with a single
            // row: the error message under a header resolved from entry 610.
            var table = new ColumnTable();

            string[] messages = new string[1];
            messages[0] = err;

            AddStringColumn(table, messages, Bootstrap.NativeLoader.ResolveString(610));
            // The cast expects GetObjects to return an object array for this table; any other type
            // throws InvalidCastException.
            return (object[])GetObjects(table);
        }

        private string FormatStartDate(string pattern)
        {
            string fixedDate = GetVariableValue(Bootstrap.NativeLoader.ResolveString(628));
            string relative = GetVariableValue(Bootstrap.NativeLoader.ResolveString(650));
            string fallback = GetVariableValue(Bootstrap.NativeLoader.ResolveString(668));

            // A fixed value wins and is returned as stored, without applying pattern, and the same
            // holds for the fallback below. Only relative keywords are formatted.
            if (!string.IsNullOrEmpty(fixedDate))
                return fixedDate;

            if (string.IsNullOrEmpty(relative))
            {
                if (string.IsNullOrEmpty(fallback))
                    return "";
                return fallback;
            }

            // Every relative result is an offset from GetToday formatted with pattern. A keyword
            // that matches none of the branches yields an empty string.
            DateTime date = GetToday();
            int e;

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(682), StringComparison.Ordinal))
                return date.ToString(pattern);

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(696), StringComparison.Ordinal))
                return date.AddDays(-1).ToString(pattern);

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(718), StringComparison.Ordinal))
            {
                // DayOfWeek counts from Sunday as 0, so subtracting it lands on this week's
                // Sunday. Wednesday gives e = -3, and a Sunday stays on itself.
                e = 0 - ((int)date.DayOfWeek);
                return date.AddDays(e).ToString(pattern);
            }

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(740), StringComparison.Ordinal))
            {
                // Steps back to this week's Monday. On a Sunday e would be +1, a future date, so
                // it becomes -6 and picks the Monday before. Wednesday gives e = -2.
                e = 1 - ((int)date.DayOfWeek);
                if (e > 0)
                    e -= 7;
                return date.AddDays(e).ToString(pattern);
            }

            // A prefix match rather than equality, so any value beginning with this keyword lands
            // here, ahead of the checks below. Subtracting Day - 1 reaches the first of the month:
            // the 17th gives e = -16.
            if (relative.StartsWith(Bootstrap.NativeLoader.ResolveString(768), StringComparison.Ordinal))
            {
                e = 1 - date.Day;
                return date.AddDays(e).ToString(pattern);
            }

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(792), StringComparison.Ordinal))
            {
                // One week before this week's Sunday: Wednesday gives -3 - 7 = -10.
                e = 0 - ((int)date.DayOfWeek);
                return date.AddDays(e - 7).ToString(pattern);
            }

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(814), StringComparison.Ordinal))
            {
                // Monday of the previous week, with the same Sunday correction as above: a Sunday
                // gives -6 - 7 = -13.
                e = 1 - ((int)date.DayOfWeek);
                if (e > 0)
                    e -= 7;
                return date.AddDays(e - 7).ToString(pattern);
            }

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(842), StringComparison.Ordinal))
            {
                // Moves to day 1 before subtracting a month, so the result is always a valid date:
                // 31 March becomes 1 March, then 1 February.
                e = 1 - date.Day;
                return date.AddDays(e).AddMonths(-1).ToString(pattern);
            }

            return "";
        }

        /// <summary>
        /// Uses the same precedence as FormatStartDate: fixed date, then keyword, then fallback.
        /// </summary>
        private string FormatEndDate(string pattern)
        {
            // Reads its own three variable names, separate from the start-date ones. Like
            // FormatStartDate, it returns fixed and fallback values without formatting them.
            string fixedDate = GetVariableValue(Bootstrap.NativeLoader.ResolveString(866));
            string relative = GetVariableValue(Bootstrap.NativeLoader.ResolveString(884));
            string fallback = GetVariableValue(Bootstrap.NativeLoader.ResolveString(898));

            if (!string.IsNullOrEmpty(fixedDate))
                return fixedDate;

            if (string.IsNullOrEmpty(relative))
            {
                if (string.IsNullOrEmpty(fallback))
                    return "";
                return fallback;
            }

            DateTime date = GetToday();
            int e;

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(908), StringComparison.Ordinal))
                return date.ToString(pattern);

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(922), StringComparison.Ordinal))
                return date.AddDays(-1).ToString(pattern);

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(944), StringComparison.Ordinal))
            {
                // Forward to this week's Saturday (6): Wednesday gives e = 3, and a Saturday stays
                // on itself.
                e = 6 - ((int)date.DayOfWeek);
                if (e < 0)
                    e += 7;
                return date.AddDays(e).ToString(pattern);
            }

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(966), StringComparison.Ordinal))
            {
                // Forward to the coming Sunday: Wednesday gives -3 + 7 = 4. A Sunday keeps e = 0
                // and returns today.
                e = 0 - ((int)date.DayOfWeek);
                if (e < 0)
                    e += 7;
                return date.AddDays(e).ToString(pattern);
            }

            // A prefix match, as in FormatStartDate. Going to the first of next month and back one
            // day gives the last day of this month without knowing its length: any day in February
            // 2024 yields 29 February.
            if (relative.StartsWith(Bootstrap.NativeLoader.ResolveString(994), StringComparison.Ordinal))
            {
                DateTime nextMonth = new DateTime(date.Year, date.Month, 1).AddMonths(1);
                return nextMonth.AddDays(-1).ToString(pattern);
            }

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(1018), StringComparison.Ordinal))
            {
                // The Saturday before this week's Sunday: for a Wednesday, e is -4.
                e = -1 - ((int)date.DayOfWeek);
                if (e > 0)
                    e -= 7;
                return date.AddDays(e).ToString(pattern);
            }

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(1040), StringComparison.Ordinal))
            {
                // The Sunday before this week's Monday, so a Sunday steps back a whole week.
                e = 0 - ((int)date.DayOfWeek);
                // e is 0 only on a Sunday, which then moves back seven days to the previous
                // Sunday.
                if (e >= 0)
                    e -= 7;
                return date.AddDays(e).ToString(pattern);
            }

            if (string.Equals(relative, Bootstrap.NativeLoader.ResolveString(1068), StringComparison.Ordinal))
            {
                // The day before the first of this month is the last day of the previous month:
                // any day in March gives the last day of February.
                DateTime monthStart = new DateTime(date.Year, date.Month, 1);
                return monthStart.AddDays(-1).ToString(pattern);
            }

            return "";
        }
    }
}

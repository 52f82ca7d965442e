/*
 * Reads entries from the shared _variables dictionary, whose values are held either as a single
 * string or as a List<string>, and turns them into text. One group of methods returns a value or a
 * list, using a list's first element wherever one value is wanted. Another group appends a key and
 * its value to a StringBuilder, choosing the separator by whether the builder already holds the
 * first one, and appending nothing when the key is missing or its list is empty. ComputeDateRange
 * uses the same lookups to fill the missing end of a date range from a count and an interval.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace belveVia
{
    public partial class belveVia
    {
        /// <summary>
        /// Fills in one end of a date range in place. When startDate is given it sets endDate;
        /// otherwise it sets startDate from endDate. A non-empty start takes precedence and
        /// overwrites any end that was given. Both dates are read by position using dateFormat, so
        /// each non-empty date must be exactly as long as the format. The count and interval come
        /// from variables, and an unparsable count or an interval matching none of the three
        /// resolved names leaves both dates as they were.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ComputeDateRange(ref string startDate, ref string endDate, string dateFormat)
        {
            string countText;
            string interval;
            int count, year, month, day;
            int yearIndex;
            int monthIndex;
            int dayIndex;
            DateTime start, end;
            // Each of the three resolved markers must appear in the format, otherwise nothing is
            // computed.
            if (!TextContains(dateFormat, Bootstrap.NativeLoader.ResolveString(1092)))
                return;
            if (!TextContains(dateFormat, Bootstrap.NativeLoader.ResolveString(1104)))
                return;
            if (!TextContains(dateFormat, Bootstrap.NativeLoader.ResolveString(1112)))
                return;
            if (startDate.Length != 0 && dateFormat.Length != startDate.Length)
                return;
            if (endDate.Length != 0 && dateFormat.Length != endDate.Length)
                return;
            countText = GetVariableValue(Bootstrap.NativeLoader.ResolveString(1120));
            interval = GetVariableValue(Bootstrap.NativeLoader.ResolveString(1152));
            // The year, month and day fields are located where their markers first occur in the
            // format. The year is read as four characters, and the month and day as two each.
            yearIndex = dateFormat.IndexOf(Bootstrap.NativeLoader.ResolveString(1184));
            monthIndex = dateFormat.IndexOf(Bootstrap.NativeLoader.ResolveString(1190));
            dayIndex = dateFormat.IndexOf(Bootstrap.NativeLoader.ResolveString(1196));
            // The count is parsed before either date is read. Zero or negative counts are not
            // rejected and simply feed into the same arithmetic.
            if (!int.TryParse(countText, out count))
                return;
            if (!IsEmptyText(startDate))
            {
                int.TryParse(startDate.Substring(yearIndex, 4), out year);
                int.TryParse(startDate.Substring(monthIndex, 2), out month);
                int.TryParse(startDate.Substring(dayIndex, 2), out day);
                // A field that is no number, or no day of the calendar, leaves the dates unchanged.
                if (year < 1 || month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
                    return;
                start = new DateTime(year, month, day);
                // The range includes both ends, so the offset is one less than the span. A count
                // of 3 from the 10th gives the 12th. The weekly branch with count 2 adds 13 days,
                // taking the 1st to the 14th. The monthly branch with count 1 turns 15 January
                // into 14 February.
                if (TextValueEquals(interval, Bootstrap.NativeLoader.ResolveString(1202)))
                    endDate = start.AddDays((count - 1)).ToString(dateFormat);
                else if (TextValueEquals(interval, Bootstrap.NativeLoader.ResolveString(1214)))
                    endDate = start.AddDays((count * 7 - 1)).ToString(dateFormat);
                else if (TextValueEquals(interval, Bootstrap.NativeLoader.ResolveString(1228)))
                    endDate = start.AddMonths(count).AddDays(-1).ToString(dateFormat);
                // Returning here means a given end date is ignored whenever a start is present.
                return;
            }
            if (IsEmptyText(endDate))
                return;
            // Same parsing as for the start, applied to the end date.
            int.TryParse(endDate.Substring(yearIndex, 4), out year);
            int.TryParse(endDate.Substring(monthIndex, 2), out month);
            int.TryParse(endDate.Substring(dayIndex, 2), out day);
            if (year < 1 || month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
                return;
            end = new DateTime(year, month, day);
            // These branches mirror the forward ones: the daily branch with count 3 takes the 12th
            // back to the 10th. Adding the day before subtracting months keeps month ends
            // consistent. In a non-leap year, 28 February becomes 1 March and then 1 February, the
            // start the forward branch maps back to 28 February.
            if (TextValueEquals(interval, Bootstrap.NativeLoader.ResolveString(1244)))
                startDate = end.AddDays((-(count - 1))).ToString(dateFormat);
            else if (TextValueEquals(interval, Bootstrap.NativeLoader.ResolveString(1256)))
                startDate = end.AddDays((-(count * 7) + 1)).ToString(dateFormat);
            else if (TextValueEquals(interval, Bootstrap.NativeLoader.ResolveString(1270)))
                startDate = end.AddDays(1).AddMonths(-count).ToString(dateFormat);
        }

        /// <summary>
        /// Returns one string for a variable: a list gives its first element, a string gives
        /// itself, and any other object gives its ToString text. A missing key or an empty list
        /// both give the empty string, so callers cannot tell absent from empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetVariableValue(string name)
        {
            object b;
            if (_variables.ContainsKey(name))
            {
                b = _variables[name];
                if (b.GetType() == typeof(List<string>))
                {
                    if (((List<string>)b).Count > 0)
                    {
                        return ((List<string>)b)[0];
                    }
                    return "";
                }
                else if (b.GetType() == typeof(string))
                {
                    return (string)b;
                }
                else
                {
                    return b.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Returns every value of a variable as a list. A stored list is returned as the same
        /// object, so changes the caller makes to it change the stored variable. A single string or
        /// other object is wrapped in a new one-element list, and a missing key gives a new empty
        /// list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<string> GetVariableValues(string name)
        {
            if (_variables.ContainsKey(name))
            {
                object b = _variables[name];
                if (b.GetType() == typeof(string))
                {
                    return new List<string> { (string)b };
                }
                else if (b.GetType() == typeof(List<string>))
                {
                    return (List<string>)b;
                }
                else
                {
                    return new List<string> { b.ToString() };
                }
            }
            return new List<string>();
        }

        /// <summary>
        /// Reports presence only; a key stored with an empty list or empty string still counts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasVariable(string name)
        {
            if (_variables.ContainsKey(name))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends only the bare value, with no key or separator: the string itself or a list's
        /// first element. Unlike GetVariableValue, values of any other type add nothing. The same
        /// builder is returned for chaining.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private StringBuilder AppendVariable(StringBuilder q, string key)
        {
            if (_variables.ContainsKey(key))
            {
                if (_variables[key].GetType() == typeof(string))
                {
                    q.Append((string)_variables[key]);
                }
                else if (_variables[key].GetType() == typeof(List<string>))
                {
                    if (((List<string>)_variables[key]).Count > 0)
                    {
                        q.Append(((List<string>)_variables[key])[0]);
                    }
                }
            }
            return q;
        }

        /// <summary>
        /// Appends a separator, the given name in place of the key, a resolved joining text and the
        /// variable's value, using a list's first element. The separator is the first resolved
        /// string unless the builder already contains it, in which case the second is used, so
        /// calls after one that added the first switch to the second. Missing keys, empty lists and
        /// other value types append nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private StringBuilder AppendValueSeparated(StringBuilder q, string name, string key)
        {
            string b = Bootstrap.NativeLoader.ResolveString(1286);
            if (TextContains(q.ToString(), b))
                b = Bootstrap.NativeLoader.ResolveString(1292);
            if (_variables.ContainsKey(key))
            {
                if (_variables[key].GetType() == typeof(string))
                {
                    q.Append(b + name);
                    q.Append(Bootstrap.NativeLoader.ResolveString(1298) + (string)_variables[key]);
                }
                else if (_variables[key].GetType() == typeof(List<string>))
                {
                    if (((List<string>)_variables[key]).Count > 0)
                    {
                        q.Append(b + name);
                        q.Append(Bootstrap.NativeLoader.ResolveString(1304) + ((List<string>)_variables[key])[0]);
                    }
                }
            }
            return q;
        }

        /// <summary>
        /// Works like AppendValueSeparated, but writes the key itself as the name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private StringBuilder AppendValue(StringBuilder q, string key)
        {
            string b = Bootstrap.NativeLoader.ResolveString(1310);
            if (TextContains(q.ToString(), b))
                b = Bootstrap.NativeLoader.ResolveString(1316);
            if (_variables.ContainsKey(key))
            {
                if (_variables[key].GetType() == typeof(string))
                {
                    q.Append(b + key);
                    q.Append(Bootstrap.NativeLoader.ResolveString(1322) + (string)_variables[key]);
                }
                else if (_variables[key].GetType() == typeof(List<string>))
                {
                    if (((List<string>)_variables[key]).Count > 0)
                    {
                        q.Append(b + key);
                        q.Append(Bootstrap.NativeLoader.ResolveString(1328) + ((List<string>)_variables[key])[0]);
                    }
                }
            }
            return q;
        }

        /// <summary>
        /// For a string value this behaves like AppendValue. For a non-empty list it writes the key
        /// and a resolved text once, then every element with a resolved separator between them, so
        /// a, b, c becomes a, separator, b, separator, c.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private StringBuilder AppendJoinedValues(StringBuilder q, string key)
        {
            string b = Bootstrap.NativeLoader.ResolveString(1334);
            if (TextContains(q.ToString(), b))
                b = Bootstrap.NativeLoader.ResolveString(1340);
            if (_variables.ContainsKey(key))
            {
                if (_variables[key].GetType() == typeof(string))
                {
                    q.Append(b + key);
                    q.Append(Bootstrap.NativeLoader.ResolveString(1346) + (string)_variables[key]);
                }
                else
                {
                    if (_variables[key].GetType() == typeof(List<string>))
                    {
                        if (((List<string>)_variables[key]).Count > 0)
                        {
                            q.Append(b + key + Bootstrap.NativeLoader.ResolveString(1352));
                            StringBuilder c = new StringBuilder();
                            foreach (string e in (List<string>)_variables[key])
                            {
                                // The separator goes in only once the buffer holds text, so none
                                // precedes the first element. An empty first element also leaves
                                // the buffer empty, so the next element gets no separator before
                                // it.
                                if (c.Length > 0)
                                    c.Append(Bootstrap.NativeLoader.ResolveString(1358));
                                c.Append(e);
                            }
                            q.Append(c);
                        }
                    }
                }
            }
            return q;
        }

        /// <summary>
        /// Appends one name followed by the values of two variables, each with its own resolved
        /// prefix. Both keys must exist and hold the same kind of value: two strings, or two
        /// non-empty lists of which only the first elements are used. A string paired with a list,
        /// or any empty list, appends nothing, not even the separator.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private StringBuilder AppendValuePair(StringBuilder q, string name, string key, string secondKey)
        {
            string b = Bootstrap.NativeLoader.ResolveString(1364);
            if (TextContains(q.ToString(), b))
                b = Bootstrap.NativeLoader.ResolveString(1370);
            if (!_variables.ContainsKey(key) || !_variables.ContainsKey(secondKey))
                return q;
            if (_variables[key].GetType() == typeof(string) && _variables[secondKey].GetType() == typeof(string))
            {
                q.Append(b + name);
                q.Append(Bootstrap.NativeLoader.ResolveString(1376) + (string)_variables[key]);
                q.Append(Bootstrap.NativeLoader.ResolveString(1382) + (string)_variables[secondKey]);
            }
            else if (_variables[key].GetType() == typeof(List<string>) && _variables[secondKey].GetType() == typeof(List<string>))
            {
                if (((List<string>)_variables[key]).Count > 0 && ((List<string>)_variables[secondKey]).Count > 0)
                {
                    q.Append(b + name);
                    q.Append(Bootstrap.NativeLoader.ResolveString(1388) + ((List<string>)_variables[key])[0]);
                    q.Append(Bootstrap.NativeLoader.ResolveString(1394) + ((List<string>)_variables[secondKey])[0]);
                }
            }
            return q;
        }

        /// <summary>
        /// Appends the text unchanged and returns the same builder, so it can sit in a chain with
        /// the other append methods.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private StringBuilder AppendText(StringBuilder sb, string p)
        {
            sb.Append(p);
            return sb;
        }
    }
}

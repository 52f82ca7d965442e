/*
 * These helpers turn entries of the shared _variables dictionary into script text appended to a
 * caller's StringBuilder. Each Append method looks up its key(s), accepts a string value or a
 * List<string> value, and returns the same builder so calls can be chained. Entries are separated
 * by ",\r\n" when the builder already holds text; AppendCustomVariable uses a bare newline
 * instead. Every string that is written passes through EscapeScriptString and is then wrapped in
 * single quotes. A missing key, an unparsable number or any other stored type leaves the builder
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace belveVia
{
    public partial class belveVia
    {
        /// <summary>
        /// Writes key = 'value' for a string setting. For a list setting only the first element is
        /// written, and an empty list writes nothing. Any other stored type, or a missing key,
        /// leaves the builder unchanged.
        /// </summary>
        private StringBuilder AppendStringValue(StringBuilder builder, String key)
        {
            // The type tests below use GetType() == typeof(...), so they match only the exact
            // type; a value stored as any other type, including a subclass of List<string>, is
            // skipped without error.
            if (_variables.ContainsKey(key))
            {
                if (_variables[key].GetType() == typeof(string))
                {
                    // Length counts any text the caller put in the builder beforehand, so a
                    // builder seeded with "{" still gets a leading comma before its first entry.
                    if (builder.Length > 0)
                    {
                        builder.Append(",\r\n");
                    };
                    builder.Append("  ");
                    builder.Append(key);
                    builder.Append(" = '");
                    // A null string value reaches Append as null, which adds nothing, so the
                    // output becomes key = ''.
                    builder.Append(EscapeScriptString((string)_variables[key]));
                    builder.Append("'");
                }
                else
                {
                    if (_variables[key].GetType() == typeof(List<string>) && ((List<string>)_variables[key]).Count > 0)
                    {
                        String firstValue = ((List<string>)_variables[key])[0];
                        if (builder.Length > 0)
                        {
                            builder.Append(",\r\n");
                        };
                        builder.Append("  ");
                        builder.Append(key);
                        builder.Append(" = '");
                        builder.Append(EscapeScriptString(firstValue));
                        builder.Append("'");
                    };
                };
            };
            return builder;
        }
        /// <summary>
        /// Reads a slot from indexKey and a value from valueKey, each taken from a string or from
        /// the first list element, and writes one queue statement. For example, index "3" and value
        /// "gold" give _gaq.push(['_setCustomVar', 3, 'gold', 'visitor', 1]);.
        /// </summary>
        private StringBuilder AppendCustomVariable(StringBuilder builder, String indexKey, String valueKey)
        {
            String index = null;
            String value = null;
            if (_variables.ContainsKey(indexKey))
            {
                if (_variables[indexKey].GetType() == typeof(string))
                {
                    index = (string)_variables[indexKey];
                }
                else
                {
                    if (_variables[indexKey].GetType() == typeof(List<string>) && ((List<string>)_variables[indexKey]).Count > 0)
                    {
                        index = ((List<string>)_variables[indexKey])[0];
                    };
                };
            };
            if (_variables.ContainsKey(valueKey))
            {
                if (_variables[valueKey].GetType() == typeof(string))
                {
                    value = (string)_variables[valueKey];
                }
                else
                {
                    if (_variables[valueKey].GetType() == typeof(List<string>) && ((List<string>)_variables[valueKey]).Count > 0)
                    {
                        value = ((List<string>)_variables[valueKey])[0];
                    };
                };
            };
            // Both parts are required; an empty string or an empty first list element counts as
            // missing, and nothing is written.
            if (String.IsNullOrEmpty(index) || String.IsNullOrEmpty(value))
            {
                return builder;
            };
            int slot;
            // The parse follows the current culture and allows surrounding whitespace and a sign,
            // so " 2 " yields 2 while "2.0" fails. No range test follows, so 0 or a negative slot
            // is written as parsed.
            if (!int.TryParse(index, out slot))
            {
                return builder;
            };
            // A bare newline is used here because the output is a standalone statement rather than
            // a member of an object literal.
            if (builder.Length > 0)
            {
                builder.Append("\r\n");
            };
            builder.Append("_gaq.push(['_setCustomVar', ");
            // The parsed int is written back out, so a stored "007" appears as 7.
            builder.Append(slot.ToString());
            builder.Append(", '");
            builder.Append(EscapeScriptString(value));
            builder.Append("', 'visitor', 1]);");
            return builder;
        }
        /// <summary>
        /// Writes key : number with no quotes, but only when the value parses as an int. For
        /// example, "42" gives "  key : 42", while "4.5" or "3000000000" (beyond int range) fails
        /// the parse and nothing is written.
        /// </summary>
        private StringBuilder AppendIntegerValue(StringBuilder builder, String key)
        {
            if (_variables.ContainsKey(key))
            {
                if (_variables[key].GetType() == typeof(string))
                {
                    int parsedValue;
                    bool isNumber = (int.TryParse((string)_variables[key], out parsedValue));
                    if (isNumber)
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(",\r\n");
                        };
                        builder.Append("  ");
                        builder.Append(key);
                        builder.Append(" : ");
                        builder.Append(parsedValue.ToString());
                    };
                }
                else
                {
                    if (_variables[key].GetType() == typeof(List<string>) && ((List<string>)_variables[key]).Count > 0)
                    {
                        string firstValue;
                        firstValue = ((List<string>)_variables[key])[0];
                        int parsedFirst;
                        bool isFirstNumber = (int.TryParse(firstValue, out parsedFirst));
                        if (isFirstNumber)
                        {
                            if (builder.Length > 0)
                            {
                                builder.Append(",\r\n");
                            };
                            builder.Append("  ");
                            builder.Append(key);
                            builder.Append(" : ");
                            builder.Append(parsedFirst.ToString());
                        };
                    };
                };
            };
            return builder;
        }
        /// <summary>
        /// Same as the integer form but parses as double. The parse uses the current culture; the
        /// number is written in the invariant culture, so a script literal always has a point.
        /// </summary>
        private StringBuilder AppendNumericValue(StringBuilder builder, String key)
        {
            if (_variables.ContainsKey(key))
            {
                if (_variables[key].GetType() == typeof(string))
                {
                    double result;
                    String textValue;
                    textValue = (string)_variables[key];
                    // The default double parse accepts group separators and exponents in the
                    // current culture. Under a culture whose decimal mark is a comma, "1,5" is
                    // read as 1.5 and then written as 1.5.
                    Boolean isNumber = double.TryParse(textValue, out result);
                    if (isNumber)
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(",\r\n");
                        };
                        builder.Append("  ");
                        builder.Append(key);
                        builder.Append(" : ");
                        builder.Append(result.ToString(CultureInfo.InvariantCulture));
                    };
                }
                else
                {
                    if (_variables[key].GetType() == typeof(List<string>) && ((List<string>)_variables[key]).Count > 0)
                    {
                        String firstValue;
                        firstValue = ((List<string>)_variables[key])[0];
                        double result;
                        Boolean isFirstNumber = double.TryParse(firstValue, out result);
                        if (isFirstNumber)
                        {
                            if (builder.Length > 0)
                            {
                                builder.Append(",\r\n");
                            };
                            builder.Append("  ");
                            builder.Append(key);
                            builder.Append(" : ");
                            builder.Append(result.ToString(CultureInfo.InvariantCulture));
                        };
                    };
                };
            };
            return builder;
        }
        /// <summary>
        /// Uses the same value rules as AppendStringValue but writes key : 'value', the
        /// object-literal form, instead of key = 'value'.
        /// </summary>
        private StringBuilder AppendVariableValue(StringBuilder builder, String key)
        {
            if (_variables.ContainsKey(key))
            {
                if (_variables[key].GetType() == typeof(string))
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(",\r\n");
                    };
                    builder.Append("  ");
                    builder.Append(key);
                    builder.Append(" : '");
                    builder.Append(EscapeScriptString((string)_variables[key]));
                    builder.Append("'");
                }
                else
                {
                    if (_variables[key].GetType() == typeof(List<string>) && ((List<string>)_variables[key]).Count > 0)
                    {
                        String firstValue;
                        firstValue = ((List<string>)_variables[key])[0];
                        if (builder.Length > 0)
                        {
                            builder.Append(",\r\n");
                        };
                        builder.Append("  ");
                        builder.Append(key);
                        builder.Append(" : '");
                        builder.Append(EscapeScriptString(firstValue));
                        builder.Append("'");
                    };
                };
            };
            return builder;
        }
        /// <summary>
        /// A list is written as a script array of quoted items, and a plain string is written as a
        /// single quoted string rather than a one-element array.
        /// </summary>
        private StringBuilder AppendJoinedList(StringBuilder builder, String key)
        {
            if (_variables.ContainsKey(key))
            {
                if (_variables[key].GetType() == typeof(List<string>))
                {
                    List<String> values;
                    values = ((List<string>)_variables[key]);
                    var joined = new StringBuilder();
                    foreach (var item in values)
                    {
                        // Null or empty items are dropped. The comma test runs against joined
                        // rather than builder, so commas fall only between kept items; ["a", "",
                        // "b"] becomes ['a','b'].
                        if (String.IsNullOrEmpty(item))
                        {
                            continue;
                        };
                        if (joined.Length > 0)
                        {
                            joined.Append(',');
                        };
                        joined.Append("'");
                        joined.Append(EscapeScriptString(item));
                        joined.Append("'");
                    };
                    // Unlike the other helpers, a list is written even when it is empty or every
                    // item is dropped, which yields key : [].
                    if (builder.Length > 0)
                    {
                        builder.Append(",\r\n");
                    };
                    builder.Append("  ");
                    builder.Append(key);
                    builder.Append(" : [");
                    builder.Append(joined);
                    builder.Append("]");
                }
                else
                {
                    if (_variables[key].GetType() == typeof(string))
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(",\r\n");
                        };
                        builder.Append("  ");
                        builder.Append(key);
                        builder.Append(" : '");
                        builder.Append(EscapeScriptString((string)_variables[key]));
                        builder.Append("'");
                    };
                };
            };
            return builder;
        }
        private static string EscapeScriptString(string value)
        {
            // Null and empty strings are returned unchanged, so a null stays null for the caller.
            if (String.IsNullOrEmpty(value))
            {
                return value;
            };
            var escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\\\"); break;
                    case '\'': escaped.Append("\\'"); break;
                    case '"': escaped.Append("\\\""); break;
                    case '\r': escaped.Append("\\r"); break;
                    case '\n': escaped.Append("\\n"); break;
                    case '<': escaped.Append("\\u003c"); break;
                    case '>': escaped.Append("\\u003e"); break;
                    case '&': escaped.Append("\\u0026"); break;
                    // U+2028 and U+2029 count as line terminators in older script engines, so they
                    // are escaped just like \r and \n.
                    case '\u2028': escaped.Append("\\u2028"); break;
                    case '\u2029': escaped.Append("\\u2029"); break;
                    default:
                        if (c < ' ')
                        {
                            escaped.AppendFormat("\\u{0:x4}", (int)c);
                        }
                        else
                        {
                            escaped.Append(c);
                        };
                        break;
                };
            };
            return escaped.ToString();
        }
    }
}

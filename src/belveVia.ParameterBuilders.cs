/*
 * Turns entries of the shared _variables dictionary into text appended to StringBuilders: raw
 * text, URL query parameters, a NameValueCollection, or comma-joined JSON members. Each entry is
 * read as either a string or a List<string>; other value types are ignored because every check
 * compares GetType exactly. A list of builders stands for several parallel outputs, and list
 * values line up by index, so value i goes to builder i. The JSON methods add members without
 * braces, and WrapInBraces or AppendNamedGroup close them into objects later. Some methods can
 * return a new list, so callers should keep the returned list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using System.Web;

namespace belveVia {
public partial class belveVia {

    /// <summary>
    /// Appends the raw value of key to the builders. A single string or one-element list goes onto
    /// every builder, and a missing key or empty list leaves them unchanged.
    /// </summary>
    private List<StringBuilder> AppendKeyValues(List<StringBuilder> builders, string key) {
    if (_variables.ContainsKey(key)) {
    if (_variables[key].GetType() == typeof(string)) {
    for (int index = 0; index < builders.Count; index++) {
    builders[index].Append((string)_variables[key]);
    }
    return builders;
    }
    else if(_variables[key].GetType() == typeof(List<string>) && ((List<string>)_variables[key]).Count > 0) {
    List<string> values = (List<string>)_variables[key];
    if (values.Count == 1) {
    for (int index = 0; index < builders.Count; index++) {
    builders[index].Append(values[0]);
    }
    return builders;
    }
    else if (builders.Count == 1) {
    // One builder with several values fans out into a new list with one copy per value. For
    // example, ["a/"] with ["x","y"] gives ["a/x","a/y"], and the original builder is left
    // untouched.
    List<StringBuilder> result = new List<StringBuilder>();
    for (int index = 0; index < values.Count; index++) {
    StringBuilder builder = new StringBuilder();
    builder.Append(builders[0]);
    builder.Append(values[index]);
    result.Add(builder);
    }
    return result;
    }
    else {
    // With several builders and several values they pair by index. Values past the last builder
    // are dropped, and builders past the last value stay unchanged.
    for (int index = 0; index < values.Count; index++) {
    if (index < builders.Count) {
    builders[index].Append(values[index]);
    }
    }
    }
    return builders;
    }
    }
    return builders;
    }

    /// <summary>
    /// Same dispatch as AppendKeyValues, but each value is written as key=value, so single values,
    /// fan-out and index pairing behave the same way.
    /// </summary>
    private List<StringBuilder> AppendQueryParameters(List<StringBuilder> builders, string key) {
    if (_variables.ContainsKey(key)) {
    if (_variables[key].GetType() == typeof(string)) {
    for (int index = 0; index < builders.Count; index++) {
    string delimiter = "?";
    if (builders[index].ToString().Contains(delimiter)) {
    delimiter = "&";
    }
    builders[index].Append(delimiter).Append(key);
    builders[index].Append("=").Append((string)_variables[key]);
    }
    return builders;
    }
    else if(_variables[key].GetType() == typeof(List<string>) && ((List<string>)_variables[key]).Count > 0) {
    List<string> values = (List<string>)_variables[key];
    if (values.Count == 1) {
    for (int index = 0; index < builders.Count; index++) {
    string delimiter = "?";
    if (builders[index].ToString().Contains(delimiter)) {
    delimiter = "&";
    }
    builders[index].Append(delimiter).Append(key);
    builders[index].Append("=").Append(values[0]);
    }
    return builders;
    }
    else if (builders.Count == 1) {
    // Fan-out from one builder: each copy gets the same separator, because every check looks at
    // builders[0], which this loop never changes.
    List<StringBuilder> result = new List<StringBuilder>();
    for (int index = 0; index < values.Count; index++) {
    string delimiter = "?";
    if (builders[0].ToString().Contains(delimiter)) {
    delimiter = "&";
    }
    StringBuilder builder = new StringBuilder();
    builder.Append(builders[0]);
    builder.Append(delimiter).Append(key);
    builder.Append("=").Append(values[index]);
    result.Add(builder);
    }
    return result;
    }
    else {
    for (int index = 0; index < values.Count; index++) {
    if (index < builders.Count) {
    string delimiter = "?";
    if (builders[index].ToString().Contains(delimiter)) {
    delimiter = "&";
    }
    builders[index].Append(delimiter).Append(key);
    builders[index].Append("=").Append(values[index]);
    }
    }
    }
    return builders;
    }
    }
    return builders;
    }

    /// <summary>
    /// Appends text to every builder in place and returns the same list.
    /// </summary>
    private List<StringBuilder> AppendToAll(List<StringBuilder> builders, string text) {
    foreach (StringBuilder builder in builders) {
    builder.Append(text);
    }
    return builders;
    }

    /// <summary>
    /// Only the first list element is added, and an empty list adds nothing. NameValueCollection.Add
    /// keeps any earlier value for the same key and joins them with commas.
    /// </summary>
    private NameValueCollection FillNameValueCollection(NameValueCollection nvc, string key) {
    if (_variables.ContainsKey(key)) {
    // An exact type match is required, so a value of any other type adds nothing to the
    // collection.
    if (_variables[key].GetType() == typeof(string)) {
    string value = (string)_variables[key];
    nvc.Add(key, value);
    }
    else if(_variables[key].GetType() == typeof(List<string>) && ((List<string>)_variables[key]).Count > 0) {
    string value = ((List<string>)_variables[key])[0];
    nvc.Add(key, value);
    }
    }
    return nvc;
    }

    /// <summary>
    /// Writes "key":true into JSON-member builders. Only the exact texts "true" or "True" count;
    /// anything else is skipped and emits nothing. Either is written as the JSON literal true.
    /// </summary>
    private List<StringBuilder> AppendFlagParameters(List<StringBuilder> builders, string key) {
    // A missing key, or a value type other than string and List<string>, leaves the builders
    // unchanged.
    if (_variables.ContainsKey(key)) {
    if (_variables[key].GetType() == typeof(List<string>)) {
    List<string> values = (List<string>)_variables[key];
    // List element i targets builder i. A member is added only for elements that are "true" or
    // "True", so other elements leave their builder alone.
    for (int index = 0; index < values.Count; index++) {
    if (values[index] == "true" || values[index] == "True") {
    if (index < builders.Count) {
    // A leading comma is needed only when the builder already holds a member, which keeps output
    // such as "a":1,"b":true without a stray comma.
    if (builders[index].Length > 0) {
    builders[index].Append(",");
    }
    builders[index].Append("\"").Append(key).Append("\":").Append("true");
    }
    else {
    // Adds the new builder at the end of the list. When an earlier element was skipped, the member
    // lands at a lower position than its index.
    builders.Add(new StringBuilder("\"").Append(key).Append("\":").Append("true"));
    }
    }
    }
    }
    else if (_variables[key].GetType() == typeof(string)) {
    // A single string value targets only the first builder, and creates that builder if the list
    // is empty.
    string value = (string)_variables[key];
    if (value == "true" || value == "True") {
    if (0 < builders.Count) {
    if (builders[0].Length > 0) {
    builders[0].Append(",");
    }
    builders[0].Append("\"").Append(key).Append("\":").Append("true");
    }
    else {
    builders.Add(new StringBuilder("\"").Append(key).Append("\":").Append("true"));
    }
    }
    }
    }
    return builders;
    }

    /// <summary>
    /// Values that fail double.TryParse are skipped. Numbers are read and written in the invariant
    /// culture, as JSON has them. For example, "2.50" becomes 2.5.
    /// </summary>
    private List<StringBuilder> AppendDoubleParameters(List<StringBuilder> builders, string key) {
    // Same index alignment and comma rules as AppendFlagParameters, but a list element that fails
    // to parse is skipped.
    if (_variables.ContainsKey(key) && _variables[key].GetType() == typeof(List<string>)) {
    List<string> values = (List<string>)_variables[key];
    for (int index = 0; index < values.Count; index++) {
    double number;
    // AllowThousands together with the invariant culture lets a comma act as a group separator, so
    // "1,000.5" is written as 1000.5.
    if (double.TryParse(values[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number)) {
    if (index < builders.Count) {
    if (builders[index].Length > 0) {
    builders[index].Append(",");
    }
    builders[index].Append("\"").Append(key).Append("\":").Append(number.ToString(CultureInfo.InvariantCulture));
    }
    else {
    builders.Add(new StringBuilder("\"").Append(key).Append("\":").Append(number.ToString(CultureInfo.InvariantCulture)));
    }
    }
    }
    }
    else if (_variables.ContainsKey(key) && _variables[key].GetType() == typeof(string)) {
    string value = (string)_variables[key];
    double number;
    if (double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number)) {
    if (0 < builders.Count) {
    if (builders[0].Length > 0) {
    builders[0].Append(",");
    }
    builders[0].Append("\"").Append(key).Append("\":").Append(number.ToString(CultureInfo.InvariantCulture));
    }
    else {
    builders.Add(new StringBuilder("\"").Append(key).Append("\":").Append(number.ToString(CultureInfo.InvariantCulture)));
    }
    }
    }
    return builders;
    }

    /// <summary>
    /// Same layout as AppendDoubleParameters, but for whole numbers, with the same index alignment,
    /// skipping and comma rules.
    /// </summary>
    private List<StringBuilder> AppendIntegerParameters(List<StringBuilder> builders, string key) {
    if (_variables.ContainsKey(key) && _variables[key].GetType() == typeof(List<string>)) {
    List<string> values = (List<string>)_variables[key];
    for (int index = 0; index < values.Count; index++) {
    int number;
    // The overload without a culture uses the current culture and the default integer style. "42"
    // gives "key":42, while "3.0" or a value beyond the int range is skipped.
    if (int.TryParse(values[index], out number)) {
    if (index < builders.Count) {
    if (builders[index].Length > 0) {
    builders[index].Append(",");
    }
    builders[index].Append("\"").Append(key).Append("\":").Append(number);
    }
    else {
    builders.Add(new StringBuilder("\"").Append(key).Append("\":").Append(number));
    }
    }
    }
    }
    else if (_variables.ContainsKey(key) && _variables[key].GetType() == typeof(string)) {
    string value = (string)_variables[key];
    int number;
    if (int.TryParse(value, out number)) {
    if (0 < builders.Count) {
    if (builders[0].Length > 0) {
    builders[0].Append(",");
    }
    builders[0].Append("\"").Append(key).Append("\":").Append(number);
    }
    else {
    builders.Add(new StringBuilder("\"").Append(key).Append("\":").Append(number));
    }
    }
    }
    return builders;
    }

    /// <summary>
    /// Values are escaped as JSON string content and wrapped in quotes.
    /// </summary>
    private List<StringBuilder> AppendListParameters(List<StringBuilder> builders, string key) {
    // Every list element is written, empty strings included, as "key":"escaped". There is no parse
    // step that could skip one.
    if (_variables.ContainsKey(key) && _variables[key].GetType() == typeof(List<string>)) {
    List<string> values = (List<string>)_variables[key];
    for (int index = 0; index < values.Count; index++) {
    if (index < builders.Count) {
    if (builders[index].Length > 0) {
    builders[index].Append(",");
    }
    builders[index].Append("\"").Append(key).Append("\":\"").Append(HttpUtility.JavaScriptStringEncode(values[index])).Append("\"");
    }
    else {
    builders.Add(new StringBuilder("\"").Append(key).Append("\":\"").Append(HttpUtility.JavaScriptStringEncode(values[index])).Append("\""));
    }
    }
    }
    else if (_variables.ContainsKey(key) && _variables[key].GetType() == typeof(string)) {
    // A single string goes to the first builder only, and creates that builder when the list is
    // empty.
    string value = (string)_variables[key];
    if (0 < builders.Count) {
    if (builders[0].Length > 0) {
    builders[0].Append(",");
    }
    builders[0].Append("\"").Append(key).Append("\":\"").Append(HttpUtility.JavaScriptStringEncode(value)).Append("\"");
    }
    else {
    builders.Add(new StringBuilder("\"").Append(key).Append("\":\"").Append(HttpUtility.JavaScriptStringEncode(value)).Append("\""));
    }
    }
    return builders;
    }

    /// <summary>
    /// Builds "name":"value" members from two parallel variables. Both must be lists or both
    /// strings. A pair is skipped when either side is null or empty, and names past the last value
    /// have no pair. Both sides are escaped as JSON string content.
    /// </summary>
    private List<StringBuilder> AppendPairedParameters(List<StringBuilder> builders, string nameKey, string valueKey) {
    if (_variables.ContainsKey(nameKey) && _variables[nameKey].GetType() == typeof(List<string>) && _variables.ContainsKey(valueKey) && _variables[valueKey].GetType() == typeof(List<string>)) {
    List<string> names = (List<string>)_variables[nameKey];
    List<string> values = (List<string>)_variables[valueKey];
    // The loop stops at the shorter list, so extra values without a name are dropped as well.
    for (int index = 0; index < names.Count && index < values.Count; index++) {
    if (!String.IsNullOrEmpty(names[index]) && !String.IsNullOrEmpty(values[index])) {
    if (index < builders.Count) {
    if (builders[index].Length > 0) {
    builders[index].Append(",");
    }
    builders[index].Append("\"").Append(HttpUtility.JavaScriptStringEncode(names[index])).Append("\":\"").Append(HttpUtility.JavaScriptStringEncode(values[index])).Append("\"");
    }
    else {
    builders.Add(new StringBuilder("\"").Append(HttpUtility.JavaScriptStringEncode(names[index])).Append("\":\"").Append(HttpUtility.JavaScriptStringEncode(values[index])).Append("\""));
    }
    }
    }
    }
    else if (_variables.ContainsKey(nameKey) && _variables[nameKey].GetType() == typeof(string) && _variables.ContainsKey(valueKey) && _variables[valueKey].GetType() == typeof(string)) {
    string name = (string)_variables[nameKey];
    string value = (string)_variables[valueKey];
    if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(value)) {
    if (0 < builders.Count) {
    if (builders[0].Length > 0) {
    builders[0].Append(",");
    }
    builders[0].Append("\"").Append(HttpUtility.JavaScriptStringEncode(name)).Append("\":\"").Append(HttpUtility.JavaScriptStringEncode(value)).Append("\"");
    }
    else {
    builders.Add(new StringBuilder("\"").Append(HttpUtility.JavaScriptStringEncode(name)).Append("\":\"").Append(HttpUtility.JavaScriptStringEncode(value)).Append("\""));
    }
    }
    }
    return builders;
    }

    /// <summary>
    /// Adds groupName as a string member to each builder, taking the text of groupValues entry i
    /// for builder i. Entries whose text is empty are skipped.
    /// </summary>
    private List<StringBuilder> MergeParameterGroups(List<StringBuilder> builders, string groupName, List<StringBuilder> groupValues) {
    for (int index = 0; index < builders.Count; index++) {
    // An empty builder gets no leading comma. For example, builders ["\"a\":1"] and group values
    // ["x","y"] give "\"a\":1,\"g\":\"x\"" in the first builder.
    if (index < groupValues.Count && groupValues[index].Length > 0) {
    if (builders[index].Length > 0) {
    builders[index].Append(",\"").Append(groupName).Append("\":\"").Append(groupValues[index]).Append("\"");
    }
    else {
    builders[index].Append("\"").Append(groupName).Append("\":\"").Append(groupValues[index]).Append("\"");
    }
    }
    }
    // Group values past the last builder each get a new builder of their own. In the example
    // above, "y" becomes a new builder holding "\"g\":\"y\"".
    if (groupValues.Count > builders.Count) {
    for (int index = builders.Count; index < groupValues.Count; index++) {
    if (groupValues[index].Length > 0) {
    StringBuilder builder = new StringBuilder();
    builder.Append("\"").Append(groupName).Append("\":\"").Append(groupValues[index]).Append("\"");
    builders.Add(builder);
    }
    }
    }
    return builders;
    }

    /// <summary>
    /// Wraps each non-empty builder in braces in place, turning its members into one JSON object.
    /// Empty builders stay empty.
    /// </summary>
    private List<StringBuilder> WrapInBraces(List<StringBuilder> builders) {
    for (int index = 0; index < builders.Count; index++) {
    if (builders[index].Length > 0) {
    builders[index].Insert(0, '{').Append('}');
    }
    }
    return builders;
    }

    /// <summary>
    /// Writes "groupName":[...] into target, with one object per builder, adding a comma first when
    /// target already holds content. An empty list gives "groupName":[].
    /// </summary>
    private StringBuilder AppendNamedGroup(StringBuilder target, string groupName, List<StringBuilder> builders) {
    if (target.Length > 0) {
    target.Append(',');
    }
    target.Append("\"").Append(groupName).Append("\":[");
    for (int index = 0; index < builders.Count; index++) {
    if (index > 0) {
    target.Append(',');
    }
    // Braces are added here, so builders passed through WrapInBraces first would end up
    // double-wrapped. An empty builder becomes {}.
    target.Append('{').Append(builders[index]).Append('}');
    }
    target.Append(']');
    return target;
    }

    /// <summary>
    /// Reads a string, or the first element of a non-empty list, and adds a member only when that
    /// value equals the literal in the check.
    /// </summary>
    private StringBuilder AppendKeyParameter(StringBuilder target, string key) {
    if (_variables.ContainsKey(key)) {
    if (_variables[key].GetType() == typeof(string)) {
    string value = (string)_variables[key];
    if (value == "\\\\\"" || value == "\\\\\"") {
    if (target.Length > 0) {
    target.Append(',');
    }
    // The key is written between backslash-escaped quotes, followed by the value exactly as
    // stored.
    target.Append("\\\"").Append(key).Append("\\\":").Append(value);
    }
    }
    else if(_variables[key].GetType() == typeof(List<string>) && ((List<string>)_variables[key]).Count > 0) {
    string value = ((List<string>)_variables[key])[0];
    if (value == "\\\\\"" || value == "\\\\\"") {
    if (target.Length > 0) {
    target.Append(',');
    }
    target.Append("\\\"").Append(key).Append("\\\":").Append(value);
    }
    }
    }
    return target;
    }
}
}

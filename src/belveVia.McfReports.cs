/*
 * Builds one paged report query from stored login data and script variables, sends it to a remote
 * service page by page, and returns the gathered rows as objects. RunFunctionMCFReports first
 * resolves the login, its stored tokens and saved selection, then the profile, dates, metrics,
 * dimensions, sort fields, filters and result limit, and appends them in a fixed order to one
 * query string. It returns an error result before any request if the profile, the date range or
 * the metrics are missing. In the request loop, each pass waits, refreshes the token, rewrites the
 * token header, sends the request and parses the JSON reply into a per-page ColumnTable that is
 * merged into the result. A progress window shows paging and can cancel the run, and every return
 * after the loop starts closes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;
using Bootstrap;


namespace belveVia
{

    public partial class belveVia
    {

        /// <summary>
        /// Returns either GetObjects of the merged table or a BuildErrorResult value, so callers
        /// get an error result rather than an exception for missing input, service errors,
        /// cancelling or parse failures.
        /// </summary>
        public object RunFunctionMCFReports(string arguments)
        {
            // The same field list serves twice: below, to turn sort names into field ids, and
            // after each reply, to turn column ids back into field names.
            HitParameters[] items = BuildItems();

            // When no login name is configured, or it equals the placeholder value, the default
            // login is used instead.
            LoginName = GetVariableValue(NativeLoader.ResolveString(5738));
            if (IsEmptyText(LoginName) || TextValueEquals(LoginName, NativeLoader.ResolveString(5756)))
            {
                LoginName = ReadDefaultLogin();
            }

            // The token, expiry, refresh token and saved selection are all stored per login; the
            // last three use the login name plus a fixed suffix as their key.
            AccessToken = FindStoredValue(LoginName);
            TokenExpiry = FindStoredValue((string)ConcatTwo(LoginName, NativeLoader.ResolveString(5762)));
            RefreshToken = FindStoredValue((string)ConcatTwo(LoginName, NativeLoader.ResolveString(5782)));
            SavedSelection = FindStoredValue((string)ConcatTwo(LoginName, NativeLoader.ResolveString(5812)));
            // The saved selection is split on dots; for example "a.b.c" gives three parts, and
            // only the third part is used, as a fallback profile.
            string[] selectionParts = (string[])SplitText(SavedSelection, new char[] { '.' });

            string profileId = GetVariableValue(NativeLoader.ResolveString(5846));
            // When no profile is set, the third dot-separated part of the saved selection is
            // used, if there is one.
            if ((IsEmptyText(profileId) || TextValueEquals(profileId, NativeLoader.ResolveString(5870))) && selectionParts.Length > 2)
            {
                profileId = selectionParts[2];
            }

            string metrics = GetVariableValue(NativeLoader.ResolveString(5876));
            string dimensions = GetVariableValue(NativeLoader.ResolveString(5894));
            string maxResultsText = GetVariableValue(NativeLoader.ResolveString(5918));
            int maxResults = 0;
            // A limit that does not parse is treated as 0, meaning no limit was given; the
            // original text, not the parsed number, is what goes into the query later.
            if (!int.TryParse(maxResultsText, out maxResults))
            {
                maxResults = 0;
            }

            // Filters and sort fields are multi-valued variables, each entry handled separately
            // below.
            List<string> filterFields = GetVariableValues(NativeLoader.ResolveString(5942));
            List<string> sortFields = GetVariableValues(NativeLoader.ResolveString(5958));

            string dateRange = string.Empty;
            string period = GetVariableValue(NativeLoader.ResolveString(5974));

            // With no period, the explicit start and end are formatted and passed by reference to
            // ComputeDateRange, which may rewrite them; if either ends up empty the range stays
            // empty and the check further down returns an error.
            if (IsEmptyText(period))
            {
                string startDate = FormatStartDate(NativeLoader.ResolveString(5990));
                string endDate = FormatEndDate(NativeLoader.ResolveString(6014));
                ComputeDateRange(ref startDate, ref endDate, NativeLoader.ResolveString(6038));
                if (!IsEmptyText(startDate) && !IsEmptyText(endDate))
                {
                    dateRange = (string)ConcatFour(NativeLoader.ResolveString(6062), startDate, NativeLoader.ResolveString(6090), endDate);
                }
            }
            else
            {
                // Both ends default to today, so a period that matches none of the four options
                // below queries today alone.
                string fromDate = GetToday().ToString(NativeLoader.ResolveString(6114));
                string toDate = GetToday().ToString(NativeLoader.ResolveString(6138));

                if (TextValueEquals(period, NativeLoader.ResolveString(6162)))
                {
                    // Each recognized period ends yesterday; the second option, for example, runs
                    // from seven days before today through yesterday, and the fourth from thirty
                    // days before.
                    fromDate = GetToday().AddDays(-1d).ToString(NativeLoader.ResolveString(6184));
                    toDate = GetToday().AddDays(-1d).ToString(NativeLoader.ResolveString(6208));
                }
                else if (TextValueEquals(period, NativeLoader.ResolveString(6232)))
                {
                    fromDate = GetToday().AddDays(-7d).ToString(NativeLoader.ResolveString(6258));
                    toDate = GetToday().AddDays(-1d).ToString(NativeLoader.ResolveString(6282));
                }
                else if (TextValueEquals(period, NativeLoader.ResolveString(6306)))
                {
                    fromDate = GetToday().AddDays(-14d).ToString(NativeLoader.ResolveString(6334));
                    toDate = GetToday().AddDays(-1d).ToString(NativeLoader.ResolveString(6358));
                }
                else if (TextValueEquals(period, NativeLoader.ResolveString(6382)))
                {
                    fromDate = GetToday().AddDays(-30d).ToString(NativeLoader.ResolveString(6410));
                    toDate = GetToday().AddDays(-1d).ToString(NativeLoader.ResolveString(6434));
                }

                dateRange = (string)ConcatFour(NativeLoader.ResolveString(6458), fromDate, NativeLoader.ResolveString(6486), toDate);
            }

            NameValueCollection headers = new NameValueCollection();
            StringBuilder body = new StringBuilder();
            // This header only seeds the collection; the loop overwrites the same entry before
            // every request so a refreshed token is used.
            AddNameValue(headers, NativeLoader.ResolveString(6510), ConcatTwo(NativeLoader.ResolveString(6540), AccessToken));

            StringBuilder query = new StringBuilder();
            // The query starts from BasePath plus a fixed segment, and every parameter below is
            // appended in this order.
            AppendText(AppendText(query, BasePath), NativeLoader.ResolveString(6558));
            string method = NativeLoader.ResolveString(6580);

            // The three required parts are checked one by one, each returning its own error before
            // anything is sent.
            if (GetTextLength(profileId) == 0)
            {
                return BuildErrorResult(NativeLoader.ResolveString(6590));
            }
            AppendText(AppendText(query, NativeLoader.ResolveString(6656)), profileId);

            if (GetTextLength(dateRange) == 0)
            {
                return BuildErrorResult(NativeLoader.ResolveString(6676));
            }
            AppendText(query, dateRange);

            if (GetTextLength(metrics) == 0)
            {
                return BuildErrorResult(NativeLoader.ResolveString(6756));
            }
            AppendText(AppendText(query, NativeLoader.ResolveString(6838)), metrics);

            // Dimensions are optional and are only appended when set.
            if (!IsEmptyText(dimensions))
            {
                AppendText(AppendText(query, NativeLoader.ResolveString(6860)), dimensions);
            }

            if (GetStringListCount(sortFields) > 0)
            {
                StringBuilder sort = new StringBuilder();
                foreach (string field in sortFields)
                {
                    // The separator goes only between entries, never before the first one.
                    if (GetBuilderLength(sort) > 0)
                    {
                        AppendText(sort, NativeLoader.ResolveString(6888));
                    }

                    string name = field;
                    // Two prefixes are recognized: the first has four characters dropped, the
                    // second five, and the second also adds a marker ahead of the field id. A
                    // ten-character entry with the first prefix, for example, keeps its last six
                    // characters.
                    if (TextStartsWith(name, NativeLoader.ResolveString(6894)))
                    {
                        name = (string)SubstringFrom(name, 4);
                    }
                    else if (TextStartsWith(name, NativeLoader.ResolveString(6906)))
                    {
                        name = (string)SubstringFrom(name, 5);
                        AppendText(sort, NativeLoader.ResolveString(6920));
                    }

                    // The stripped name is matched against the field names and the first match's
                    // id is appended; a name with no match adds no id.
                    foreach (HitParameters item in items)
                    {
                        if (TextValueEquals(name, GetFieldName(item)))
                        {
                            AppendText(sort, (string)GetFieldId(item));
                            break;
                        }
                    }
                }
                // The sort parameter is appended once, after all entries are collected.
                AppendObject(AppendText(query, NativeLoader.ResolveString(6926)), sort);
            }

            if (GetStringListCount(filterFields) > 0)
            {
                AppendText(query, NativeLoader.ResolveString(6942));
                StringBuilder filter = new StringBuilder();
                foreach (string field in filterFields)
                {
                    // Each filter entry is normalized by two replacements, then cut at fixed
                    // markers into a name, an operator and a value.
                    string normalized = (string)ReplaceText(ReplaceText(field, NativeLoader.ResolveString(6964), NativeLoader.ResolveString(6976)), NativeLoader.ResolveString(6982), NativeLoader.ResolveString(6992));
                    string name = (string)SubstringRange(normalized, 0, IndexOfText(normalized, NativeLoader.ResolveString(6998)));
                    // Adding 1 to the found index starts the remainder just after the first
                    // character of the marker.
                    string rest = (string)SubstringFrom(normalized, IndexOfText(normalized, NativeLoader.ResolveString(7004)) + 1);
                    string operatorText = (string)SubstringRange(rest, 0, IndexOfText(rest, NativeLoader.ResolveString(7010)));
                    // Inside the value, one token is replaced by text built from a fixed string
                    // through two further replacements.
                    string value = (string)ReplaceText(
                        SubstringFrom(rest, IndexOfText(rest, NativeLoader.ResolveString(7016)) + 1),
                        NativeLoader.ResolveString(7022),
                        ReplaceText(ReplaceText(NativeLoader.ResolveString(7028), NativeLoader.ResolveString(7036), NativeLoader.ResolveString(7042)), NativeLoader.ResolveString(7050), NativeLoader.ResolveString(7056)));

                    // The name is appended as it is, while the operator and value are URL-encoded,
                    // in that order for each entry.
                    AppendText(filter, name);
                    AppendText(filter, UrlEncodeValue(operatorText));
                    AppendText(filter, UrlEncodeValue(value));
                }
                AppendObject(query, filter);
            }

            // Three cases: 0 appends one fixed parameter, above 10000 appends another, and
            // anything else, negatives included, appends the original text, for example "500".
            if (maxResults == 0)
            {
                AppendText(query, NativeLoader.ResolveString(7064));
            }
            else if (maxResults > 10000)
            {
                AppendText(query, NativeLoader.ResolveString(7132));
            }
            else
            {
                AppendText(AppendText(query, NativeLoader.ResolveString(7200)), maxResultsText);
            }

            // The apiKey member is appended only when it is set.
            if (!IsEmptyText(apiKey))
            {
                AppendText(AppendText(query, NativeLoader.ResolveString(7258)), apiKey);
            }
            AppendText(query, NativeLoader.ResolveString(7284));

            ColumnTable result = new ColumnTable();
            EntryList progress = new EntryList();

            try
            {
                // The first request uses the whole built query; later passes use the reply's next
                // link as it is, and the loop ends when nextRequest is left empty.
                StringBuilder nextRequest = query;
                int page = 0;
                int loadedRows = 0;

                while (GetBuilderLength(nextRequest) > 0)
                {
                    ColumnTable pageTable = new ColumnTable();
                    // Waiting and token refresh happen before every request, the first one
                    // included.
                    WaitForInterval();
                    RefreshExpiredToken();
                    // A refreshed token replaces the one the header was built with.
                    headers.Set(NativeLoader.ResolveString(6510), (string)ConcatTwo(NativeLoader.ResolveString(6540), AccessToken));

                    // If no access token is left after the refresh, the progress
                    // window is closed and the rows gathered so far are returned instead of an
                    // error.
                    if (IsEmptyText(AccessToken))
                    {
                        CloseForm(progress);
                        return GetObjects(result);
                    }

                    // The body builder is never filled, so every request goes out with an empty
                    // body.
                    string response = (string)SendRequest(method, nextRequest, headers, body);
                    DoNothing(NativeLoader.ResolveString(7350), page, 0, response);

                    // Error replies are recognized by a fixed prefix before any parsing; one known
                    // message inside them is swapped for a fixed error text, otherwise the raw
                    // reply is returned.
                    if (TextStartsWith(response, NativeLoader.ResolveString(7374)))
                    {
                        CloseForm(progress);
                        if (TextContains(response, NativeLoader.ResolveString(7380)))
                        {
                            return BuildErrorResult(NativeLoader.ResolveString(7406));
                        }
                        return BuildErrorResult(response);
                    }

                    object parsed = ParseJson(response);
                    // nextRequest is cleared before the response is read, so the loop ends unless
                    // a next link is set below. A response that is not a JSON object ends paging
                    // after this page is merged; a failure while reading it fails the report.
                    nextRequest = new StringBuilder();

                    if (parsed.GetType() == typeof(Hashtable))
                    {
                        try
                        {
                            Hashtable data = (Hashtable)parsed;
                            // These casts expect numbers as double, the link as string and lists
                            // as ArrayList; a value of another type makes a cast throw, and the
                            // outer catch turns that into an error result for the whole report.
                            double pageSize = (double)GetHashValue(data, NativeLoader.ResolveString(7468));
                            double totalResults = (double)GetHashValue(data, NativeLoader.ResolveString(7496));
                            string nextLink = (string)GetHashValue(data, NativeLoader.ResolveString(7524));
                            bool containsSampledData = (bool)GetHashValue(data, NativeLoader.ResolveString(7544));
                            ArrayList columnHeaders = (ArrayList)GetHashValue(data, NativeLoader.ResolveString(7586));
                            int columnCount = GetArrayListCount(columnHeaders);
                            ArrayList rows = (ArrayList)GetHashValue(data, NativeLoader.ResolveString(7616));
                            int rowCount = GetArrayListCount(rows);

                            // One string column per header is created up front, named by its
                            // index, filled by the row loop and renamed afterwards.
                            for (int column = 0; column < columnCount; column++)
                            {
                                string[] values = new string[rowCount];
                                AddStringColumn(pageTable, values, column.ToString());
                            }

                            for (int row = 0; row < rowCount; row++)
                            {
                                ArrayList cells = (ArrayList)GetArrayItem(rows, row);
                                for (int column = 0; column < columnCount; column++)
                                {
                                    string[] values = pageTable.StringColumns[column];
                                    // A row with fewer cells than there are columns leaves null in
                                    // the remaining slots of that row.
                                    if (GetArrayListCount(cells) > column)
                                    {
                                        Hashtable cell = (Hashtable)GetArrayItem(cells, column);
                                        string text = "";
                                        // A cell's text comes from one key directly; failing that,
                                        // it is built from a list of steps; a cell with neither
                                        // key stays an empty string.
                                        if (cell.ContainsKey(NativeLoader.ResolveString(7628)))
                                        {
                                            text = GetHashValue(cell, NativeLoader.ResolveString(7660)).ToString();
                                        }
                                        else if (cell.ContainsKey(NativeLoader.ResolveString(7692)))
                                        {
                                            ArrayList path = (ArrayList)GetHashValue(cell, NativeLoader.ResolveString(7734));
                                            foreach (Hashtable step in path)
                                            {
                                                // A separator is added before a step whenever text
                                                // already exists, so a step with neither key adds
                                                // nothing but later steps still get their separator.
                                                if (GetTextLength(text) > 0)
                                                {
                                                    text = (string)ConcatTwo(text, NativeLoader.ResolveString(7776));
                                                }
                                                if (step.ContainsKey(NativeLoader.ResolveString(7786)))
                                                {
                                                    text = (string)ConcatTwo(text, GetHashValue(step, NativeLoader.ResolveString(7808)).ToString());
                                                }
                                                if (step.ContainsKey(NativeLoader.ResolveString(7830)))
                                                {
                                                    // The formatted type is wrapped between two fixed
                                                    // strings after any value text of the same step.
                                                    text = (string)ConcatFour(text, NativeLoader.ResolveString(7864), FormatInteractionType(GetHashValue(step, NativeLoader.ResolveString(7872)).ToString()), NativeLoader.ResolveString(7906));
                                                }
                                            }
                                        }
                                        values[row] = text;
                                    }
                                }
                            }

                            for (int column = 0; column < columnCount; column++)
                            {
                                // Headers name columns by id; the id is mapped back to a field
                                // name through the field list, and an id with no match is kept as
                                // is.
                                Hashtable header = (Hashtable)GetArrayItem(columnHeaders, column);
                                string columnName = (string)GetHashValue(header, NativeLoader.ResolveString(7912));

                                foreach (HitParameters item in items)
                                {
                                    if (TextValueEquals(GetFieldId(item), columnName))
                                    {
                                        columnName = (string)GetFieldName(item);
                                        break;
                                    }
                                }

                                pageTable.ColumnNames[column] = columnName;

                                string dataType = (string)GetHashValue(header, NativeLoader.ResolveString(7924));
                                string columnType = (string)GetHashValue(header, NativeLoader.ResolveString(7944));
                                // Conversion order: one data type becomes a numeric column, any
                                // type other than two others becomes a percent column, and only
                                // those two may become a date column, parsed with a fixed format
                                // when the column type matches.
                                if (TextValueEquals(dataType, NativeLoader.ResolveString(7956)))
                                {
                                    double?[] numbers = (double?[])GetNumericColumn(pageTable, column);
                                    SetNumberColumn(pageTable, column, numbers);
                                }
                                else if (TextNotEquals(dataType, NativeLoader.ResolveString(7974)) && TextNotEquals(dataType, NativeLoader.ResolveString(7990)))
                                {
                                    double?[] numbers = (double?[])GetPercentColumn(pageTable, column);
                                    SetNumberColumn(pageTable, column, numbers);
                                }
                                else if (TextValueEquals(columnType, NativeLoader.ResolveString(8018)))
                                {
                                    DateTime?[] dates = (DateTime?[])GetDateColumnWithFormat(pageTable, column, NativeLoader.ResolveString(8058));
                                    SetDateColumn(pageTable, column, dates);
                                }
                            }

                            // loadedRows counts rows over all pages so far and is compared with
                            // both the limit and the service's total.
                            loadedRows += rowCount;
                            // Paging continues only when this page had rows, the limit is not yet
                            // reached, fewer rows than the total are loaded and a next link
                            // exists; otherwise nextRequest stays empty and the loop ends.
                            if (rowCount > 0)
                            {
                                if (maxResults == 0 || loadedRows < maxResults)
                                {
                                    if (loadedRows < totalResults && !IsEmptyText(nextLink))
                                    {
                                        nextRequest = new StringBuilder(nextLink);
                                        // pageCount is only shown in the progress window; for
                                        // example 2500 total rows at 1000 per page gives 2.5
                                        // before ToInt, and a limit below the total is divided
                                        // instead.
                                        int pageCount = ToInt(totalResults / pageSize);
                                        if (maxResults > 0 && maxResults < totalResults)
                                        {
                                            pageCount = ToInt(maxResults / pageSize);
                                        }

                                        // The counter is raised before display, so after the first
                                        // page the window reads page 1 of the expected count.
                                        page++;
                                        SetPageLine(progress, ConcatFour(NativeLoader.ResolveString(8078), page.ToString(), NativeLoader.ResolveString(8094), pageCount.ToString()));
                                        SetRowsLine(progress, ConcatTwo(loadedRows.ToString(), NativeLoader.ResolveString(8106)));
                                        // The window first appears when a further page is pending,
                                        // so a single-page report never shows it.
                                        if (!progress.IsShown)
                                        {
                                            ShowForm(progress);
                                        }

                                        // Pending window messages are processed here so the labels
                                        // update and a cancel click is seen; cancelling returns an
                                        // error and drops this page and all earlier rows.
                                        ProcessPendingMessages();
                                        if (GetDialogResult(progress) == DialogResult.Cancel)
                                        {
                                            CloseForm(progress);
                                            return BuildErrorResult(NativeLoader.ResolveString(8148));
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            throw;
                        }
                    }

                    // While the result is still empty, the page replaces it instead of being
                    // merged; a reply that is not a JSON object reaches this point with an empty
                    // page table.
                    if (GetRowCount(result) == 0)
                    {
                        result = pageTable;
                    }
                    else
                    {
                        result = (ColumnTable)MergeTables(result, pageTable);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, the per-page parsing included, closes the progress window and
                // returns the message as an error result.
                CloseForm(progress);
                return BuildErrorResult((string)ConcatTwo(NativeLoader.ResolveString(8172), ex.Message));
            }

            // Normal exit: the window is closed once no next request remains.
            CloseForm(progress);

            // The merged table is returned as objects; if no page had rows, this is the empty
            // table the loop started with or the last empty page.
            return GetObjects(result);
        }
    }
}

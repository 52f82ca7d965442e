/*
 * Builds one paged report query from host variables and stored login values, downloads every page,
 * and returns the rows as a column table through GetObjects. RunFunctionCoreReports reads the
 * login and its stored token values, then the profile, date range, metrics, dimensions, sorts,
 * segments, filters and row limit, and appends them in that order to one query. A missing profile,
 * date range or metrics list ends the call with an error result before any request is sent. The
 * download loop renews the token and header before each request, turns each parsed page into typed
 * columns, and merges it into the running result while a next link remains and the row limit and
 * total allow it.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using System.Text;
using System.Windows.Forms;

namespace belveVia {
  public partial class belveVia {
    //
    // Reports
    //
    public object RunFunctionCoreReports(string function) {
      // The lookup pairs from BuildItems map user-facing field names to query names. Sorting maps
      // them forward and column headers map them back.
      HitParameters[] hitParameters = BuildItems();

      // Stored login
      LoginName = GetVariableValue(Bootstrap.NativeLoader.ResolveString(3184));
      // An empty or placeholder login name falls back to the default login, so the stored
      // values below are all read under one login key.
      if (IsEmptyText(LoginName) || TextValueEquals(LoginName, Bootstrap.NativeLoader.ResolveString(3202))) {
        LoginName = ReadDefaultLogin();
      }
      // The access token is keyed by the bare login name. The expiry, refresh token and saved
      // selection are keyed by the login name joined to a fixed suffix, so each login keeps its
      // own set.
      AccessToken = FindStoredValue(LoginName);
      TokenExpiry = FindStoredValue((string)ConcatTwo(LoginName, Bootstrap.NativeLoader.ResolveString(3208)));
      RefreshToken = FindStoredValue((string)ConcatTwo(LoginName, Bootstrap.NativeLoader.ResolveString(3228)));
      SavedSelection = FindStoredValue((string)ConcatTwo(LoginName, Bootstrap.NativeLoader.ResolveString(3258)));
      // The split saved selection is the fallback source for the profile ID. Its third dot-separated
      // part is used only when at least three parts exist.
      string[] selectionParts = (string[])SplitText(SavedSelection, new char[] { '.' });

      // Profile/View ID
      string profileId = GetVariableValue(Bootstrap.NativeLoader.ResolveString(3292));
      // A stated profile ID wins. The saved selection is used only when the variable is empty or
      // equals the placeholder, so a selection of "a.b.c" gives "c". With fewer than three parts
      // the ID stays empty and the profile check below returns an error.
      if ((IsEmptyText(profileId) || TextValueEquals(profileId, Bootstrap.NativeLoader.ResolveString(3316))) && selectionParts.Length > 2) {
        profileId = selectionParts[2];
      }

      // Filters
      string filterExpression = GetVariableValue(Bootstrap.NativeLoader.ResolveString(3322));
      // The placeholder counts as no expression, which lets the filter-condition list below be
      // used instead.
      if (IsEmptyText(filterExpression) || TextValueEquals(filterExpression, Bootstrap.NativeLoader.ResolveString(3352))) {
        filterExpression = string.Empty;
      }
      // These conditions are read only when no filter expression was given.
      List<string> filterConditions = GetVariableValues(Bootstrap.NativeLoader.ResolveString(3358));

      // Metrics and dimensions
      string metrics = GetVariableValue(Bootstrap.NativeLoader.ResolveString(3390));
      string dimensions = GetVariableValue(Bootstrap.NativeLoader.ResolveString(3408));

      // Row limit
      string maxResultsText = GetVariableValue(Bootstrap.NativeLoader.ResolveString(3432));
      // Text that does not parse gives 0, which both the row-limit step and the paging check treat
      // as no caller limit.
      int maxResults = 0;
      if (!int.TryParse(maxResultsText, out maxResults)) {
        maxResults = 0;
      }

      // The sort names here are user-facing field names, mapped to query names through
      // hitParameters further down.
      List<string> segmentConditions = GetVariableValues(Bootstrap.NativeLoader.ResolveString(3456));
      List<string> sortList = GetVariableValues(Bootstrap.NativeLoader.ResolveString(3472));

      // Get Date Range
      string dateRange = string.Empty;
      string dateRangeName = GetVariableValue(Bootstrap.NativeLoader.ResolveString(3488));
      // Without a named range, the start and end come from their own variables and may be adjusted
      // by ComputeDateRange. If either ends up empty, dateRange stays empty and the request stops
      // at the date check below.
      if (IsEmptyText(dateRangeName)) {
        string startDate = FormatStartDate(Bootstrap.NativeLoader.ResolveString(3504));
        string endDate = FormatEndDate(Bootstrap.NativeLoader.ResolveString(3528));
        ComputeDateRange(ref startDate, ref endDate, Bootstrap.NativeLoader.ResolveString(3552));
        if (!IsEmptyText(startDate) && !IsEmptyText(endDate)) {
          dateRange = (string)ConcatFour(Bootstrap.NativeLoader.ResolveString(3576), startDate, Bootstrap.NativeLoader.ResolveString(3604), endDate);
        }
      } else {
        // An unrecognised range name keeps both ends at today.
        DateTime day = GetToday();
        string rangeStart = day.ToString(Bootstrap.NativeLoader.ResolveString(3628));
        day = GetToday();
        string rangeEnd = day.ToString(Bootstrap.NativeLoader.ResolveString(3652));
        if (TextValueEquals(dateRangeName, Bootstrap.NativeLoader.ResolveString(3676))) {
          // The first named option covers one day, with both ends one day back.
          day = GetToday().AddDays(-1d);
          rangeStart = day.ToString(Bootstrap.NativeLoader.ResolveString(3698));
          day = GetToday().AddDays(-1d);
          rangeEnd = day.ToString(Bootstrap.NativeLoader.ResolveString(3722));
        } else if (TextValueEquals(dateRangeName, Bootstrap.NativeLoader.ResolveString(3746))) {
          // The 7-, 14- and 30-day options start that many days back and all end yesterday, so
          // with today the 10th, the 7-day range runs from the 3rd to the 9th.
          day = GetToday().AddDays(-7d);
          rangeStart = day.ToString(Bootstrap.NativeLoader.ResolveString(3772));
          day = GetToday().AddDays(-1d);
          rangeEnd = day.ToString(Bootstrap.NativeLoader.ResolveString(3796));
        } else if (TextValueEquals(dateRangeName, Bootstrap.NativeLoader.ResolveString(3820))) {
          day = GetToday().AddDays(-14d);
          rangeStart = day.ToString(Bootstrap.NativeLoader.ResolveString(3848));
          day = GetToday().AddDays(-1d);
          rangeEnd = day.ToString(Bootstrap.NativeLoader.ResolveString(3872));
        } else if (TextValueEquals(dateRangeName, Bootstrap.NativeLoader.ResolveString(3896))) {
          day = GetToday().AddDays(-30d);
          rangeStart = day.ToString(Bootstrap.NativeLoader.ResolveString(3924));
          day = GetToday().AddDays(-1d);
          rangeEnd = day.ToString(Bootstrap.NativeLoader.ResolveString(3948));
        }
        // A named range always reaches this point, so only the unnamed path can leave dateRange
        // empty.
        dateRange = (string)ConcatFour(Bootstrap.NativeLoader.ResolveString(3972), rangeStart, Bootstrap.NativeLoader.ResolveString(4000), rangeEnd);
      }

      // Request
      NameValueCollection headers = new NameValueCollection();
      // responseHeaders goes to every SendRequest call and is not read anywhere else in this
      // method.
      StringBuilder responseHeaders = new StringBuilder();
      // This first header uses the token read above and is overwritten before each request in the
      // loop.
      AddNameValue(headers, Bootstrap.NativeLoader.ResolveString(4024), ConcatTwo(Bootstrap.NativeLoader.ResolveString(4054), AccessToken));
      StringBuilder query = new StringBuilder();
      AppendText(AppendText(query, BasePath), Bootstrap.NativeLoader.ResolveString(4072));
      // The same request kind is used for the first query and for every next-link page.
      string requestKind = Bootstrap.NativeLoader.ResolveString(4092);

      // The checks run in the order profile, date range, metrics, and each returns an error result
      // before anything is sent.
      if (GetTextLength(profileId) == 0) {
        return BuildErrorResult(Bootstrap.NativeLoader.ResolveString(4102));
      }
      AppendText(AppendText(query, Bootstrap.NativeLoader.ResolveString(4168)), profileId);

      if (GetTextLength(dateRange) == 0) {
        return BuildErrorResult(Bootstrap.NativeLoader.ResolveString(4188));
      }
      AppendText(query, dateRange);

      if (GetTextLength(metrics) == 0) {
        return BuildErrorResult(Bootstrap.NativeLoader.ResolveString(4268));
      }
      AppendText(AppendText(query, Bootstrap.NativeLoader.ResolveString(4350)), metrics);

      // Dimensions are optional and add nothing to the query when empty.
      if (!IsEmptyText(dimensions)) {
        AppendText(AppendText(query, Bootstrap.NativeLoader.ResolveString(4372)), dimensions);
      }

      // Sorts
      if (GetStringListCount(sortList) > 0) {
        // Each sort item after the first is preceded by a separator, so ["a","b"] becomes the
        // field ID of a, the separator, then the field ID of b.
        StringBuilder sortText = new StringBuilder();
        foreach (string sortItem in sortList) {
          if (GetBuilderLength(sortText) > 0) {
            AppendText(sortText, Bootstrap.NativeLoader.ResolveString(4400));
          }
          string sortName = sortItem;
          // One prefix is removed by SubstringFrom with 4. The other is removed by SubstringFrom
          // with 5 and adds a marker before the field ID.
          if (TextStartsWith(sortName, Bootstrap.NativeLoader.ResolveString(4406))) {
            sortName = (string)SubstringFrom(sortName, 4);
          } else if (TextStartsWith(sortName, Bootstrap.NativeLoader.ResolveString(4418))) {
            sortName = (string)SubstringFrom(sortName, 5);
            AppendText(sortText, Bootstrap.NativeLoader.ResolveString(4432));
          }
          // Only names that match a HitParameters field name add an ID. An unmatched name still
          // leaves its separator and any marker in the text.
          foreach (HitParameters parameter in hitParameters) {
            if (TextValueEquals(sortName, GetFieldName(parameter))) {
              AppendText(sortText, (string)GetFieldId(parameter));
              break;
            }
          }
        }
        AppendObject(AppendText(query, Bootstrap.NativeLoader.ResolveString(4438)), sortText);
      }

      // Segments
      if (GetStringListCount(segmentConditions) > 0) {
        AppendText(query, Bootstrap.NativeLoader.ResolveString(4454));
        StringBuilder segmentText = new StringBuilder();
        foreach (string condition in segmentConditions) {
          // Each condition is cleaned with two replacements, then split at the first separator
          // into a field name, and the rest into operator and value. The value gets one more
          // replacement.
          string cleaned = (string)ReplaceText(ReplaceText(condition, Bootstrap.NativeLoader.ResolveString(4476), Bootstrap.NativeLoader.ResolveString(4488)), Bootstrap.NativeLoader.ResolveString(4494), Bootstrap.NativeLoader.ResolveString(4504));
          string fieldName = (string)SubstringRange(cleaned, 0, IndexOfText(cleaned, Bootstrap.NativeLoader.ResolveString(4510)));
          string rest = (string)SubstringFrom(cleaned, IndexOfText(cleaned, Bootstrap.NativeLoader.ResolveString(4516)) + 1);
          string operatorText = (string)SubstringRange(rest, 0, IndexOfText(rest, Bootstrap.NativeLoader.ResolveString(4522)));
          string valueText = (string)ReplaceText(SubstringFrom(rest, IndexOfText(rest, Bootstrap.NativeLoader.ResolveString(4528)) + 1), Bootstrap.NativeLoader.ResolveString(4534), ReplaceText(ReplaceText(Bootstrap.NativeLoader.ResolveString(4540), Bootstrap.NativeLoader.ResolveString(4548), Bootstrap.NativeLoader.ResolveString(4554)), Bootstrap.NativeLoader.ResolveString(4562), Bootstrap.NativeLoader.ResolveString(4568)));
          AppendText(segmentText, fieldName);
          // Operator and value are URL-encoded, but the field name is appended as it stands.
          AppendText(segmentText, UrlEncodeValue(operatorText));
          AppendText(segmentText, UrlEncodeValue(valueText));
        }
        AppendObject(query, segmentText);
      }

      // Filters
      if (!IsEmptyText(filterExpression)) {
        // A filter expression takes priority, so the condition list is used only when no
        // expression was given.
        AppendText(AppendText(query, Bootstrap.NativeLoader.ResolveString(4576)), filterExpression);
      } else if (GetStringListCount(filterConditions) > 0) {
        AppendText(query, Bootstrap.NativeLoader.ResolveString(4610));
        StringBuilder filterText = new StringBuilder();
        foreach (string condition in filterConditions) {
          // The conditions are parsed the same way as the segment conditions above.
          string cleaned = (string)ReplaceText(ReplaceText(condition, Bootstrap.NativeLoader.ResolveString(4650), Bootstrap.NativeLoader.ResolveString(4662)), Bootstrap.NativeLoader.ResolveString(4668), Bootstrap.NativeLoader.ResolveString(4678));
          string fieldName = (string)SubstringRange(cleaned, 0, IndexOfText(cleaned, Bootstrap.NativeLoader.ResolveString(4684)));
          string rest = (string)SubstringFrom(cleaned, IndexOfText(cleaned, Bootstrap.NativeLoader.ResolveString(4690)) + 1);
          string operatorText = (string)SubstringRange(rest, 0, IndexOfText(rest, Bootstrap.NativeLoader.ResolveString(4696)));
          string valueText = (string)ReplaceText(SubstringFrom(rest, IndexOfText(rest, Bootstrap.NativeLoader.ResolveString(4702)) + 1), Bootstrap.NativeLoader.ResolveString(4708), ReplaceText(ReplaceText(Bootstrap.NativeLoader.ResolveString(4714), Bootstrap.NativeLoader.ResolveString(4722), Bootstrap.NativeLoader.ResolveString(4728)), Bootstrap.NativeLoader.ResolveString(4736), Bootstrap.NativeLoader.ResolveString(4742)));
          AppendText(filterText, fieldName);
          AppendText(filterText, UrlEncodeValue(operatorText));
          AppendText(filterText, UrlEncodeValue(valueText));
        }
        AppendObject(query, filterText);
      }

      // Row limit
      if (maxResults == 0) {
        // Zero (no limit) and anything above 10000 each append their own fixed text. Values in
        // between send the caller's original text, so "500" goes out as "500".
        AppendText(query, Bootstrap.NativeLoader.ResolveString(4750));
      } else if (maxResults > 10000) {
        AppendText(query, Bootstrap.NativeLoader.ResolveString(4818));
      } else {
        AppendText(AppendText(query, Bootstrap.NativeLoader.ResolveString(4886)), maxResultsText);
      }

      // apiKey is a class field and is appended only when it is set.
      if (!IsEmptyText(apiKey)) {
        AppendText(AppendText(query, Bootstrap.NativeLoader.ResolveString(4944)), apiKey);
      }
      AppendText(query, Bootstrap.NativeLoader.ResolveString(4970));

      // Download pages
      ColumnTable result = new ColumnTable();
      // progress serves as the progress form: it is shown, checked for cancel and closed on every
      // exit from the loop.
      EntryList progress = new EntryList();
      try {
        // The loop runs while nextQuery has text. Each page resets it to an empty builder and sets
        // it to the next link only when paging continues.
        StringBuilder nextQuery = query;
        int pageCount = 0;
        int rowsRead = 0;
        result = new ColumnTable();
        while (GetBuilderLength(nextQuery) > 0) {
          ColumnTable page = new ColumnTable();
          // The wait and token refresh happen before every request, including the first.
          WaitForInterval();
          RefreshExpiredToken();
          // A refreshed token replaces the one the header was built with.
          headers.Set(Bootstrap.NativeLoader.ResolveString(4024), (string)ConcatTwo(Bootstrap.NativeLoader.ResolveString(4054), AccessToken));
          // Without an access token after the refresh, the progress form is closed and the
          // rows gathered so far are returned as the host takes tables.
          if (IsEmptyText(AccessToken)) {
            CloseForm(progress);
            return GetObjects(result);
          }
          string response = (string)SendRequest(requestKind, nextQuery, headers, responseHeaders);
          DoNothing(Bootstrap.NativeLoader.ResolveString(5036), pageCount, 0, response);
          // A response starting with the error prefix closes the form. It returns either a fixed
          // message, when it holds a particular text, or the raw response.
          if (TextStartsWith(response, Bootstrap.NativeLoader.ResolveString(5058))) {
            CloseForm(progress);
            if (TextContains(response, Bootstrap.NativeLoader.ResolveString(5064))) {
              return BuildErrorResult(Bootstrap.NativeLoader.ResolveString(5090));
            }
            return BuildErrorResult(response);
          }
          object parsed = ParseJson(response);
          nextQuery = new StringBuilder();
          // Only a Hashtable parse is read. Any other result leaves the page empty and nextQuery
          // empty, so the loop ends after merging that empty page.
          if (TypesEqual(parsed.GetType(), GetTypeOfHandle(typeof(Hashtable).TypeHandle))) {
            try {
              Hashtable data = (Hashtable)parsed;
              // A value of another type makes these casts throw InvalidCastException, which the
              // outer catch turns into an error result.
              double itemsPerPage = (double)GetHashValue(data, Bootstrap.NativeLoader.ResolveString(5152));
              double totalResults = (double)GetHashValue(data, Bootstrap.NativeLoader.ResolveString(5180));
              string nextLink = (string)GetHashValue(data, Bootstrap.NativeLoader.ResolveString(5208));
              ArrayList columnHeaders = (ArrayList)GetHashValue(data, Bootstrap.NativeLoader.ResolveString(5228));
              bool containsSampledData = (bool)GetHashValue(data, Bootstrap.NativeLoader.ResolveString(5258));
              if (containsSampledData) {
                double sampleSize = (double)GetHashValue(data, Bootstrap.NativeLoader.ResolveString(5300));
                double sampleSpace = (double)GetHashValue(data, Bootstrap.NativeLoader.ResolveString(5324));
                // The shown figure is a percentage: a sample size of 2500 out of a sample space of
                // 10000 shows 25. It appears for every sampled page.
                ShowMessage(ConcatObjects(new object[] { Bootstrap.NativeLoader.ResolveString(5350), sampleSize / sampleSpace * 100d, Bootstrap.NativeLoader.ResolveString(5440) }), Bootstrap.NativeLoader.ResolveString(5466));
              }

              ArrayList dataRows = (ArrayList)GetHashValue(data, Bootstrap.NativeLoader.ResolveString(5498));
              // The rows arrive row-major and are turned into one string array per column header,
              // using the row count of this page.
              int rowCount = GetArrayListCount(dataRows);
              for (int column = 0; column < GetArrayListCount(columnHeaders); column++) {
                string[] columnValues = new string[rowCount];
                for (int row = 0; row < rowCount; row++) {
                  columnValues[row] = (string)GetArrayItem((ArrayList)GetArrayItem(dataRows, row), column);
                }
                Hashtable header = (Hashtable)GetArrayItem(columnHeaders, column);
                // Header names are mapped back to user-facing field names. A name with no match
                // stays as the response gave it.
                string columnName = (string)GetHashValue(header, Bootstrap.NativeLoader.ResolveString(5510));
                foreach (HitParameters parameter in hitParameters) {
                  if (TextValueEquals(GetFieldId(parameter), columnName)) {
                    columnName = (string)GetFieldName(parameter);
                    break;
                  }
                }
                string columnType = (string)GetHashValue(header, Bootstrap.NativeLoader.ResolveString(5522));
                string dataType = (string)GetHashValue(header, Bootstrap.NativeLoader.ResolveString(5542));
                // Each column is added as strings first and then retyped. A matching column type
                // gives numbers. Any column type other than the second value gives percentages.
                // Only that second value together with a matching data type gives dates with the
                // fixed format. All other columns stay as strings.
                AddStringColumn(page, columnValues, columnName);
                if (TextValueEquals(columnType, Bootstrap.NativeLoader.ResolveString(5554))) {
                  // The page starts empty and columns are added in header order, so the index
                  // column points at the column just added.
                  SetNumberColumn(page, column, (double?[])GetNumericColumn(page, column));
                } else if (TextNotEquals(columnType, Bootstrap.NativeLoader.ResolveString(5572))) {
                  SetNumberColumn(page, column, (double?[])GetPercentColumn(page, column));
                } else if (TextValueEquals(dataType, Bootstrap.NativeLoader.ResolveString(5588))) {
                  SetDateColumn(page, column, (DateTime?[])GetDateColumnWithFormat(page, column, Bootstrap.NativeLoader.ResolveString(5606)));
                }
              }

              rowsRead += rowCount;
              // Paging continues only while this page had rows, the caller limit and the total are
              // not yet reached, and a next link exists. With no limit, 2500 total and 1000 per
              // page, it stops after the third page.
              if (rowCount > 0 && (maxResults == 0 || rowsRead < maxResults) && rowsRead < totalResults && !IsEmptyText(nextLink)) {
                nextQuery = new StringBuilder(nextLink);
                // The page estimate is for display only: 3000 total at 1000 per page gives 3. A
                // smaller caller limit replaces it, such as 1500 over 1000 passed to ToInt.
                int pages = ToInt(totalResults / itemsPerPage);
                if (maxResults > 0 && maxResults < totalResults) {
                  pages = ToInt(maxResults / itemsPerPage);
                }
                pageCount++;
                SetPageLine(progress, ConcatFour(Bootstrap.NativeLoader.ResolveString(5626), pageCount.ToString(), Bootstrap.NativeLoader.ResolveString(5642), pages.ToString()));
                SetRowsLine(progress, ConcatTwo(rowsRead.ToString(), Bootstrap.NativeLoader.ResolveString(5654)));
                // The form appears at the first page that continues paging, and
                // ProcessPendingMessages lets it repaint and receive a Cancel click.
                if (!progress.IsShown) {
                  ShowForm(progress);
                }
                ProcessPendingMessages();
                if (GetDialogResult(progress) == DialogResult.Cancel) {
                  CloseForm(progress);
                  return BuildErrorResult(Bootstrap.NativeLoader.ResolveString(5696));
                }
              }
            } catch {
              // A page that cannot be read fails the report below, rather than ending it early
              // with the rows read so far.
              throw;
            }
          }

          // An empty running result is replaced by the page, so an empty first page does not block
          // later rows. Otherwise the page is merged in.
          if (GetRowCount(result) == 0) {
            result = page;
          } else {
            result = (ColumnTable)MergeTables(result, page);
          }
        }
      } catch (Exception ex) {
        // Any exception in the loop, including one rethrown from page parsing, closes the form and
        // returns its message behind a fixed prefix.
        CloseForm(progress);
        return BuildErrorResult((string)ConcatTwo(Bootstrap.NativeLoader.ResolveString(5720), GetExceptionMessage(ex)));
      }

      // After the loop, the form is closed and the merged table is returned as the host takes
      // tables.
      CloseForm(progress);
      return GetObjects(result);
    }
  }
}

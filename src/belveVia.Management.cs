/*
 * Talks to a remote management API for the stored login. Before each request it refreshes
 * AccessToken when the saved expiry has passed, then sends a request to a path under BasePath with
 * the token in a header. ListAccounts, ListProperties and ListViews walk down a hierarchy by
 * putting ids into the URL. Each one turns the decoded reply into a sorted map from one column to
 * another. ParseRows decodes a similar reply into TrackingSettings records. All four treat a reply
 * that starts with a resolved prefix as a failure, and read apiService.JsonDecode output as a grid
 * whose first row holds column names.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace belveVia {
	public partial class belveVia {

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RefreshExpiredToken() {
			//Check if we should attempt to refresh the token
			if(!string.IsNullOrEmpty(TokenExpiry))
			{
				try
				{
					// Any failure in parsing, refreshing or saving is swallowed by the empty
					// catch, so callers go on with whatever AccessToken already holds.
					DateTime expiry=DateTime.ParseExact(TokenExpiry,Bootstrap.NativeLoader.ResolveString(8190),System.Globalization.CultureInfo.InvariantCulture);
					// The parsed expiry is compared with the UTC clock, and a stored value equal
					// to the current moment already triggers a refresh.
					if( DateTime.UtcNow >= expiry)
					{
						//Need to refresh the token
						string response=RefreshAccessToken(RefreshToken);
						// The new token and its lifetime in seconds are both read from the JSON
						// reply, each by a resolved key.
						string token=(string)QueryJsonValue(Bootstrap.NativeLoader.ResolveString(8232),response);
						int expiresIn=0;
						// If the lifetime is missing or not a number, expiresIn stays 0, so the
						// new expiry is the current moment and the next call refreshes again.
						Int32.TryParse((string)QueryJsonValue(Bootstrap.NativeLoader.ResolveString(8260),response),out expiresIn);
						// A lifetime of 3600 becomes 3300 seconds after now; a lifetime of 300 or
						// less is kept unchanged, so no early margin applies.
						if(expiresIn > 300) {
							expiresIn -=300; //5 minutes before the real expiration date.
						}
						DateTime now=DateTime.UtcNow;
						DateTime newExpiry=now.AddSeconds(expiresIn);
						// With no token in the reply, nothing is saved and AccessToken keeps its
						// old value; TokenExpiry is not assigned anywhere in this method.
						if(!string.IsNullOrEmpty(token))
						{
							AccessToken=token;
							SaveSetting(LoginName,AccessToken);
							// The expiry is saved under a second key derived from LoginName, next
							// to the token it belongs to.
							SaveSetting(LoginName+Bootstrap.NativeLoader.ResolveString(8284),newExpiry.ToString(Bootstrap.NativeLoader.ResolveString(8304)));
						}
					}
				}
				catch
				{
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal SortedList<string, string> ListAccounts() {
			//No Filters
			SortedList<string, string> result = new SortedList<string, string>();
			// The refresh runs first so the header below carries the newest token; if there is
			// still no token, an empty list comes back without any request.
			RefreshExpiredToken();
			if(string.IsNullOrEmpty(AccessToken)) return result;
			NameValueCollection headers = new NameValueCollection();
			NameValueCollection parameters = new NameValueCollection();
			//Headers
			headers.Add(Bootstrap.NativeLoader.ResolveString(8346), Bootstrap.NativeLoader.ResolveString(8376) + AccessToken);
			//Query
			string query = BasePath + Bootstrap.NativeLoader.ResolveString(8394);
			// Builds the URL Request
			string response = WebRequestHelper.ExecuteRequest(Bootstrap.NativeLoader.ResolveString(8438),query,headers,parameters);
			DoNothing(Bootstrap.NativeLoader.ResolveString(8448),0,0,response);
			// A reply starting with the resolved prefix counts as a failure and leaves the list
			// empty.
			if(!response.StartsWith(Bootstrap.NativeLoader.ResolveString(8478))) {
				// Row 0 of the grid holds column names and later rows hold values, so at least two
				// rows are needed before there is any data.
				object[,] table = apiService.JsonDecode(response,Bootstrap.NativeLoader.ResolveString(8484),"");
				if(table!=null && table.GetLength(0)>1) {
					// Both columns are found by header name; if a name repeats, the later column
					// wins, and because of the else-if one column can't serve as both key and
					// value.
					int keyColumn=-1,valueColumn=-1;
					for(int column=0;column<table.GetLength(1);column++) {
						if(table[0,column]!=null) {
							if(table[0, column].ToString() == Bootstrap.NativeLoader.ResolveString(8498))
							{
								keyColumn = column;
							}
							else if(table[0, column].ToString() == Bootstrap.NativeLoader.ResolveString(8506))
							{
								valueColumn = column;
							}
						}
					}
					// If either column is missing, the list stays empty; rows with a null in
					// either cell are skipped, and a key seen twice makes SortedList.Add throw out
					// of this method.
					if(keyColumn>-1 && valueColumn>-1)
						for(int row=1;row<table.GetLength(0);row++) {
							if(table[row,keyColumn]!=null && table[row, valueColumn] != null) {
								// For data rows [b, Y] and [a, X], the result holds a→X then b→Y,
								// ordered by key with the default string comparer rather than by
								// reply order.
								result.Add(table[row,keyColumn].ToString(),table[row,valueColumn].ToString());
							}
						}
				}
			}
			return result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal SortedList<string, string> ListProperties(string accountId) {
			//Properties of one account
			SortedList<string, string> result = new SortedList<string, string>();
			RefreshExpiredToken();
			// An empty account id returns an empty list without sending a request.
			if(string.IsNullOrEmpty(AccessToken) || string.IsNullOrEmpty(accountId)) return result;
			NameValueCollection headers = new NameValueCollection();
			NameValueCollection parameters = new NameValueCollection();
			//Headers
			headers.Add(Bootstrap.NativeLoader.ResolveString(8518), Bootstrap.NativeLoader.ResolveString(8548) + AccessToken);
			//Query
			string query = BasePath + Bootstrap.NativeLoader.ResolveString(8566) + accountId + Bootstrap.NativeLoader.ResolveString(8612);
			// Builds the URL Request
			string response = WebRequestHelper.ExecuteRequest(Bootstrap.NativeLoader.ResolveString(8644),query,headers,parameters);
			// From here on, the reply is handled as in ListAccounts: a failure-prefix check,
			// decoding, column lookup by header name, and one entry per row with both cells
			// present.
			DoNothing(Bootstrap.NativeLoader.ResolveString(8654),0,0,response);
			if(!response.StartsWith(Bootstrap.NativeLoader.ResolveString(8688))) {
				object[,] table = apiService.JsonDecode(response,Bootstrap.NativeLoader.ResolveString(8694),"");
				if(table!=null && table.GetLength(0)>1) {
					int keyColumn=-1,valueColumn=-1;
					for(int column=0;column<table.GetLength(1);column++) {
						if(table[0,column]!=null) {
							if(table[0, column].ToString() == Bootstrap.NativeLoader.ResolveString(8708))
							{
								keyColumn = column;
							}
							else if(table[0, column].ToString() == Bootstrap.NativeLoader.ResolveString(8716))
							{
								valueColumn = column;
							}
						}
					}
					if(keyColumn>-1 && valueColumn>-1)
						for(int row=1;row<table.GetLength(0);row++) {
							if(table[row,keyColumn]!=null && table[row, valueColumn] != null) {
								result.Add(table[row,keyColumn].ToString(),table[row,valueColumn].ToString());
							}
						}
				}
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal SortedList<string, string> ListViews(string accountId,string propertyId) {
			//Views of one property
			SortedList<string, string> result = new SortedList<string, string>();
			RefreshExpiredToken();
			// Both ids are required; if either is empty, no request is sent.
			if(string.IsNullOrEmpty(AccessToken) || string.IsNullOrEmpty(accountId) || string.IsNullOrEmpty(propertyId)) return result;
			NameValueCollection headers = new NameValueCollection();
			NameValueCollection parameters = new NameValueCollection();
			//Headers
			headers.Add(Bootstrap.NativeLoader.ResolveString(8728), Bootstrap.NativeLoader.ResolveString(8758) + AccessToken);
			//Query
			string query = BasePath + Bootstrap.NativeLoader.ResolveString(8776) + accountId + Bootstrap.NativeLoader.ResolveString(8822) + propertyId + Bootstrap.NativeLoader.ResolveString(8856);
			// Builds the URL Request
			string response = WebRequestHelper.ExecuteRequest(Bootstrap.NativeLoader.ResolveString(8878),query,headers,parameters);
			DoNothing(Bootstrap.NativeLoader.ResolveString(8888),0,0,response);
			if(!response.StartsWith(Bootstrap.NativeLoader.ResolveString(8912))) {
				object[,] table = apiService.JsonDecode(response,Bootstrap.NativeLoader.ResolveString(8918),"");
				if(table!=null && table.GetLength(0)>1) {
					int keyColumn=-1,valueColumn=-1;
					for(int column=0;column<table.GetLength(1);column++) {
						if(table[0,column]!=null) {
							if(table[0, column].ToString() == Bootstrap.NativeLoader.ResolveString(8932))
							{
								keyColumn = column;
							}
							else if(table[0, column].ToString() == Bootstrap.NativeLoader.ResolveString(8940))
							{
								valueColumn = column;
							}
						}
					}
					if(keyColumn>-1 && valueColumn>-1)
						for(int row=1;row<table.GetLength(0);row++) {
							if(table[row,keyColumn]!=null && table[row, valueColumn] != null) {
								// As in the other list methods, a duplicate key here throws
								// instead of overwriting the earlier entry.
								result.Add(table[row,keyColumn].ToString(),table[row,valueColumn].ToString());
							}
						}
				}
			}
			return result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal TrackingSettings[] ParseRows() {
			RefreshExpiredToken();
			NameValueCollection headers = new NameValueCollection();
			NameValueCollection parameters = new NameValueCollection();
			//Headers
			headers.Add(Bootstrap.NativeLoader.ResolveString(8952), Bootstrap.NativeLoader.ResolveString(8982) + AccessToken);
			//Query
			string query = BasePath + Bootstrap.NativeLoader.ResolveString(9000);
			// Builds the URL Request
			string response = WebRequestHelper.ExecuteRequest(Bootstrap.NativeLoader.ResolveString(9044),query,headers,parameters);
			DoNothing(Bootstrap.NativeLoader.ResolveString(9054),0,0,response);
			// Unlike the list methods, a failure reply or a grid with no data rows gives null
			// rather than an empty result.
			if(response.StartsWith(Bootstrap.NativeLoader.ResolveString(9084))) return null;
			object[,] table = apiService.JsonDecode(response,Bootstrap.NativeLoader.ResolveString(9090),"");
			if(table == null || table.GetLength(0) <= 1) return null;
			int rowCount = table.GetLength(0);
			// One record is created per data row before any column is read, so the setters below
			// can fill them column by column; a grid of 4 rows gives 3 records.
			TrackingSettings[] result = new TrackingSettings[rowCount - 1];
			for(int row = 1; row < rowCount; row++) {
				result[row - 1] = new TrackingSettings();
			}
			for(int column = 0; column < table.GetLength(1); column++) {
				// Null headers and null cells become empty strings, so no setter gets null;
				// columns with other headers are skipped, and those fields stay as newly
				// constructed.
				string header = (table[0, column] ?? string.Empty).ToString();
				// If a header appears in more than one column, its setter runs again for every row
				// with the later column's values.
				if(header == Bootstrap.NativeLoader.ResolveString(9104)) {
					for(int row = 1; row < rowCount; row++) {
						SetRecordKey(result[row - 1], (table[row, column] ?? string.Empty).ToString());
					}
				} else if(header == Bootstrap.NativeLoader.ResolveString(9112)) {
					for(int row = 1; row < rowCount; row++) {
						SetRecordValue(result[row - 1], (table[row, column] ?? string.Empty).ToString());
					}
				} else if(header == Bootstrap.NativeLoader.ResolveString(9124)) {
					for(int row = 1; row < rowCount; row++) {
						SetRecordLabel(result[row - 1], (table[row, column] ?? string.Empty).ToString());
					}
				}
			}
			// Record i holds grid row i + 1, so the array keeps the reply's row order.
			return result;
		}
	}
}

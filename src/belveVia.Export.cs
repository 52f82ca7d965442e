/*
 * Downloads a table from a remote endpoint and saves it as a delimited text file next to the
 * application's base directory. The request carries AccessToken in a header, after
 * RefreshExpiredToken runs. The JSON reply is decoded into a two-dimensional array whose row 0
 * holds the column headers. The array is written to a temporary file, which then takes the place
 * of the target file. An empty string is returned on success; otherwise the caller gets a resolved
 * message, the raw reply, or an error message.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.CompilerServices;
namespace belveVia
{
	public partial class belveVia
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string ExportReport()
		{
			string targetPath = (string)ConcatTwo(GetBaseDirectory(GetAppDomain()), Bootstrap.NativeLoader.ResolveString(9614));
			string tempPath = (string)ConcatTwo(GetBaseDirectory(GetAppDomain()), Bootstrap.NativeLoader.ResolveString(9704));
			// The token is refreshed before it is checked, so a token that has expired but can be
			// renewed does not end the export early.
			RefreshExpiredToken();
			if (IsEmptyText(AccessToken))
			{
				return Bootstrap.NativeLoader.ResolveString(9788);
			}
			NameValueCollection headers = new NameValueCollection();
			NameValueCollection parameters = new NameValueCollection();
			AddNameValue(headers, Bootstrap.NativeLoader.ResolveString(9852), ConcatTwo(Bootstrap.NativeLoader.ResolveString(9882), AccessToken));
			string url = (string)ConcatTwo(BasePath, Bootstrap.NativeLoader.ResolveString(9900));
			string response = (string)ExecuteRequest(Bootstrap.NativeLoader.ResolveString(9944), url, headers, parameters);
			DoNothing(Bootstrap.NativeLoader.ResolveString(9954), 0, 0, response);
			// A reply with this prefix is passed back unchanged and is never decoded.
			if (TextStartsWith(response, Bootstrap.NativeLoader.ResolveString(9992)))
			{
				return response;
			}
			object[,] table = (object[,])DecodeJson(apiService, response, Bootstrap.NativeLoader.ResolveString(9998), "");
			string separator = Bootstrap.NativeLoader.ResolveString(10012);
			string quote = Bootstrap.NativeLoader.ResolveString(10018);
			int rowCount = GetArrayLength(table, 0);
			int columnCount = GetArrayLength(table, 1);
			string result;
			try
			{
				// Writing to a separate file first means the target is only touched once the whole
				// table has been written.
				using (StreamWriter writer = new StreamWriter(tempPath))
				{
					for (int column = 0; column < columnCount; column++)
					{
						if (column > 0)
						{
							WriteText(writer, separator);
						}
						object header = GetArrayValue(table, 0, column);
						string headerText = string.Empty;
						if (header != null)
						{
							headerText = header.ToString();
						}
						// IndexOfText gives -1 when the text is absent, so the sum reaches -2 only
						// if neither quote nor separator occurs. For example, "ab" gives -1 + -1 =
						// -2 and is written bare, while "a,b" is wrapped in quotes with any inner
						// quotes doubled.
						if (IndexOfText(headerText, quote) + IndexOfText(headerText, separator) <= -2)
						{
							WriteText(writer, headerText);
						}
						else
						{
							WriteText(writer, ConcatThree(quote, ReplaceText(headerText, quote, ConcatTwo(quote, quote)), quote));
						}
					}
					WriteNewLine(writer);
					// Data rows start at 1 because row 0 was written as the header line.
					for (int row = 1; row < rowCount; row++)
					{
						// The flag only marks the first column, so a separator goes before every
						// later cell.
						bool hasValue = false;
						for (int column = 0; column < columnCount; column++)
						{
							if (!hasValue)
							{
								hasValue = true;
							}
							else
							{
								WriteText(writer, separator);
							}
							object cell = GetArrayValue(table, row, column);
							string cellText = string.Empty;
							if (cell != null)
							{
								cellText = cell.ToString();
							}
							if (IndexOfText(cellText, quote) + IndexOfText(cellText, separator) <= -2)
							{
								WriteText(writer, cellText);
							}
							else
							{
								WriteText(writer, ConcatThree(quote, ReplaceText(cellText, quote, ConcatTwo(quote, quote)), quote));
							}
						}
						WriteNewLine(writer);
					}
				}
				// An existing target is replaced; otherwise the temporary file is moved into
				// place.
				if (FileExists(targetPath))
				{
					ReplaceFile(tempPath, targetPath, null);
				}
				else
				{
					MoveFile(tempPath, targetPath);
				}
				result = string.Empty;
			}
			catch (Exception ex)
			{
				// Failures while writing or swapping the file come back as text, not as an
				// exception.
				result = (string)ConcatTwo(Bootstrap.NativeLoader.ResolveString(10024), GetExceptionMessage(ex));
			}
			return result;
		}
	}
}

/*
 * Holds a table column by column: each column index maps to a name, a kind code (0 no values, 1
 * text, 2 number, 3 date) and, for kinds 1 to 3, an array in the matching typed dictionary.
 * Loaders fill it from a two-dimensional object grid, from the per-column string lists that
 * SplitCsvRecords or ReadCsvFile build out of delimited text, or from comma-separated and
 * bracketed lines. In the grid and string-list loaders, a column's kind is chosen by scanning its
 * values: the first non-empty value sets the kind, and any value of another kind turns the column
 * into text. rowCount tracks the longest column array, and the Set and Get methods replace or
 * convert columns by kind. BuildFromGrid and CopyTable return a new table holding this table's
 * rows followed by new ones, merging columns that share a name, while objects() and the object
 * constructor pass the dictionaries around as a five-part array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using Bootstrap;


namespace belveVia
{
	internal partial class ColumnTable
	{
		/// <summary>
		/// This is an upper row index, not a row count, for type detection in LoadGrid,
		/// BuildFromGrid and LoadRowsCapped. Rows past it are still loaded, but they are converted
		/// by the kind chosen from earlier rows, so a later cell that cannot be converted becomes
		/// null in a number or date column.
		/// </summary>
		private const int MaxTypeDetectionRows = 2000;

		/// <summary>
		/// Text columns by column index. ColumnKinds tells which typed dictionary holds a column's
		/// array: 1 means here, 2 NumericColumns, 3 DateColumns; columns of kind 0 or -1 have a
		/// name but no array.
		/// </summary>
		internal Dictionary<int, string[]> StringColumns;
		internal Dictionary<int, double?[]> NumericColumns;
		internal Dictionary<int, DateTime?[]> DateColumns;
		/// <summary>
		/// Only the six-part array read by the object constructor fills this; objects() does not
		/// write it.
		/// </summary>
		internal Dictionary<int, string> ColumnFormats;
		/// <summary>
		/// Display names by column index. BuildFromGrid and CopyTable match incoming columns to
		/// existing ones by these names, taking the first equal one.
		/// </summary>
		internal Dictionary<int, string> ColumnNames;
		internal Dictionary<int, int> ColumnKinds;
		/// <summary>
		/// The loaders and addColumn keep these counts in step with the typed dictionaries. The Set
		/// and Replace methods move columns between dictionaries without changing these counts.
		/// </summary>
		private int stringColumnCount;
		private int numericColumnCount;
		private int dateColumnCount;
		/// <summary>
		/// Next free column index: addColumn and AddEmptyColumn write at this key, and the copy and
		/// merge loops run up to it.
		/// </summary>
		private int columnCount;
		/// <summary>
		/// Length of the longest column array added so far. The Set methods only accept arrays of
		/// exactly this length.
		/// </summary>
		private int rowCount;
		/// <summary>
		/// Cached on first use by GetColumnAsStrings; being static, the converters are shared by
		/// all instances.
		/// </summary>
		private static Converter<double?, string> doubleFormatter;
		private static Converter<DateTime?, string> dateFormatter;

		/// <summary>
		/// Starts an empty table with all dictionaries created and every count at zero, ready for
		/// addColumn or a loader.
		/// </summary>
		internal ColumnTable()
		{
			InitializeInstance(this);
			StringColumns = new Dictionary<int, string[]>();
			NumericColumns = new Dictionary<int, double?[]>();
			DateColumns = new Dictionary<int, DateTime?[]>();
			ColumnFormats = new Dictionary<int, string>();
			ColumnNames = new Dictionary<int, string>();
			ColumnKinds = new Dictionary<int, int>();
			stringColumnCount = 0;
			numericColumnCount = 0;
			dateColumnCount = 0;
			columnCount = 0;
			rowCount = 0;
		}

		internal ColumnTable(object[,] grid, bool hasHeader) // construct using two dimensional object source and bool if row 0 is header
		{
			InitializeInstance(this);
			StringColumns = new Dictionary<int, string[]>();
			NumericColumns = new Dictionary<int, double?[]>();
			DateColumns = new Dictionary<int, DateTime?[]>();
			ColumnFormats = new Dictionary<int, string>();
			ColumnNames = new Dictionary<int, string>();
			ColumnKinds = new Dictionary<int, int>();
			stringColumnCount = 0;
			numericColumnCount = 0;
			dateColumnCount = 0;
			columnCount = 0;
			rowCount = 0;

			// requireHeader is false, so every row of the grid is kept, even after a row whose
			// first cell is empty.
			LoadGrid(grid, hasHeader, false);
		}

		internal ColumnTable(object o) // accept an array (in the same format as a serialized datasource)
		{
			InitializeInstance(this);
			// Anything but an object[] returns before any dictionary is created, so the table's
			// dictionaries stay null.
			if (o.GetType() != typeof(object[]))
			{
				return;
			}

			object[] parts = (object[])o;
			// Five parts is the layout objects() writes; a sixth part adds ColumnFormats, which
			// otherwise stays null.
			if (parts.Length == 6 || parts.Length == 5)
			{
				// The casts take the dictionaries by reference, so this table and whoever holds
				// the array share the same dictionaries and arrays.
				ColumnKinds = (Dictionary<int, int>)parts[0];
				ColumnNames = (Dictionary<int, string>)parts[1];
				StringColumns = (Dictionary<int, string[]>)parts[2];
				NumericColumns = (Dictionary<int, double?[]>)parts[3];
				DateColumns = (Dictionary<int, DateTime?[]>)parts[4];
				if (parts.Length == 6)
				{
					ColumnFormats = (Dictionary<int, string>)parts[5];
				}
				stringColumnCount = StringColumns.Count;
				numericColumnCount = NumericColumns.Count;
				dateColumnCount = DateColumns.Count;
				// columnCount comes from the names, so this assumes one name for each column key.
				columnCount = ColumnNames.Count;

				// The row count is read from the first column, by key from 0, whose kind is 1 to 3
				// and whose array is not empty; a kind 0 column or an empty array leaves it at 0,
				// and the next column is tried. Example: kinds {0:0, 1:2, 2:1} with a 7-long
				// numeric array at key 1 give rowCount 7 without key 2 being read. Keys 0 to
				// Count-1 are read in turn, so they must run without gaps.
				rowCount = 0;
				for (int column = 0; column < ColumnKinds.Count; column++)
				{
					if (rowCount > 0)
					{
						break; // the first column with values gives the row count
					}
					if (ColumnKinds[column] == 1)
					{
						rowCount = StringColumns[column].Length;
					}
					else if (ColumnKinds[column] == 2)
					{
						rowCount = NumericColumns[column].Length;
					}
					else if (ColumnKinds[column] == 3)
					{
						rowCount = DateColumns[column].Length;
					}
				}
			}
			else
			{
				// Any other length resets the table to empty.
				StringColumns = new Dictionary<int, string[]>();
				NumericColumns = new Dictionary<int, double?[]>();
				DateColumns = new Dictionary<int, DateTime?[]>();
				ColumnFormats = new Dictionary<int, string>();
				ColumnNames = new Dictionary<int, string>();
				ColumnKinds = new Dictionary<int, int>();
				stringColumnCount = 0;
				numericColumnCount = 0;
				dateColumnCount = 0;
				columnCount = 0;
				rowCount = 0;
			}
		}

		private static string ToString(object o)
		{
			// Null stays null instead of throwing, so empty grid cells become null text.
			if (o == null) return null;
			return o.ToString();
		}

		private static DateTime? ToNullableDate(object o) // shortform
		{
			if (o == null) return null;
			// A boxed DateTime is unboxed as is. Other values are parsed from their text with the
			// current culture, and text that is no date gives null.
			if (o.GetType() == typeof(DateTime))
			{
				return (DateTime?)o;
			}
			else
			{
				DateTime d;
				if (DateTime.TryParse(o.ToString(), out d))
				{
					return new DateTime?(d);
				}
				else
				{
					return (DateTime?)null;
				}
			}
		}

		private static DateTime? ToNullableDate(object s, object format)
		{
			// Parses with one exact format in the invariant culture. Both arguments are cast to
			// string, so a non-string throws InvalidCastException, and a value that does not fit
			// the format gives null.
			if (s == null) return null;

			DateTime d;

			if (DateTime.TryParseExact(
				(string)s,
				(string)format,
				CultureInfo.InvariantCulture,
				DateTimeStyles.None,
				out d))
			{
				return new DateTime?(d);
			}

			return (DateTime?)null;
		}

		// shortform
		private static double? ToNullableDouble(object o)
		{
			if (o == null) return null;
			if (o.GetType() == typeof(double))
			{
				return (double?)o;
			}
			else if (o.GetType() == typeof(decimal))
			{
				return new double?(Convert.ToDouble(o)); // decimal to double?
			}
			else
			{
				double d;
				if (double.TryParse(o.ToString(), out d)) // whatever else to double?
				{
					return new double?(d);
				}
				else
				{
					return (double?)null;
				}
			}
		}

		/// <summary>
		/// Parses a string argument with the current culture's default number styles. Null or
		/// unparsable text gives null, and a non-string argument throws on the cast.
		/// </summary>
		private static double? ParseDouble(object s)
		{
			if (s == null) return null;
			double d;
			if (double.TryParse((string)s, out d))
			{
				return new double?(d);
			}
			else
			{
				return (double?)null;
			}
		}

		/// <summary>
		/// NumberStyles.Any lets signs, exponents, group separators, currency symbols and
		/// parentheses through, so this parse is far looser than ParseDouble. The separators come
		/// from the NumberFormatInfo the caller built.
		/// </summary>
		private static double? ToNullableDouble(object s, object numberFormat)
		{
			if (s == null) return null;
			double d;
			if (double.TryParse((string)s, NumberStyles.Any, (NumberFormatInfo)numberFormat, out d))
			{
				return new double?(d);
			}
			else
			{
				return (double?)null;
			}
		}

		/// <summary>
		/// Null or empty text is never numeric. Otherwise the parse decides, except that text
		/// starting with '0' and worth 1 or more is kept as text, so codes with leading zeros keep
		/// them.
		/// </summary>
		private static bool IsNumeric(object s, object numberFormat)
		{
			if (string.IsNullOrEmpty((string)s))
				return false;

			// d holds 0 when the parse fails, so the leading-zero check only matters for text that
			// parsed. With "." as decimal separator, "007" gives 7 and is turned down, while "0"
			// and "0.5" are below 1 and stay numeric.
			double d;
			bool bParse = double.TryParse((string)s, NumberStyles.Any, (NumberFormatInfo)numberFormat, out d);

			if (((string)s)[0] == '0' && d >= 1)
				return false; // leading zero, keep as text

			return bParse;
		}

		/// <summary>
		/// Number is tried before date, so text that both parsers accept, such as "2020", counts as
		/// a number; both parses use the current culture. Null gives 0, and text that fits neither
		/// parser gives 1.
		/// </summary>
		private static int DetectKind(object o)
		{
			if (o == null)
			{
				return 0;
			}
			double d;
			if (double.TryParse(o.ToString(), out d))
			{
				return 2;
			}
			DateTime date;
			if (DateTime.TryParse(o.ToString(), out date))
			{
				return 3;
			}
			return 1;
		}

		/// <summary>
		/// Packs the dictionaries by reference in the five-part order that the object constructor
		/// reads back. ColumnFormats is not included, so a round trip leaves it null.
		/// </summary>
		internal object[] objects()
		{
			object[] parts = new object[5];
			parts[0] = ColumnKinds;
			parts[1] = ColumnNames;
			parts[2] = StringColumns;
			parts[3] = NumericColumns;
			parts[4] = DateColumns;
			return parts;
		}

		/// <summary>
		/// Loads string columns laid out as SplitCsvRecords returns them, each inner list one
		/// column with row 0 as an optional header, into typed columns. A column's kind is taken
		/// from columnTypes when its text matches one of the resolved type strings; otherwise it is
		/// detected from the values. The values are then converted by that kind, and the name is
		/// taken from the header or built from the column letter. Percent columns are detected here
		/// too and stored as numbers divided by 100.
		/// </summary>
		internal void LoadParsedRows(List<List<string>> columns, bool hasHeader, string dateFormat, Dictionary<int, string> columnTypes, string decimalSeparator, string groupSeparator)
		{
			// A new CultureInfo built from the current one's LCID is writable, so the separators
			// below can be changed without touching the thread's culture.
			NumberFormatInfo numberFormat = new CultureInfo(CultureInfo.CurrentCulture.LCID).NumberFormat;

			if (!(string.IsNullOrEmpty(groupSeparator))) // skips current value if empty
			{
				numberFormat.NumberGroupSeparator = groupSeparator;
			}

			if (!(string.IsNullOrEmpty(decimalSeparator))) // skips current value if empty
			{
				numberFormat.NumberDecimalSeparator = decimalSeparator;
			}

			string percentSign = NativeLoader.ResolveString(13572);
			// Only names, kinds and rowCount are reset. The typed dictionaries keep what they
			// hold, and Add throws on a key already present, so this expects them empty.
			ColumnNames = new Dictionary<int, string>();
			ColumnKinds = new Dictionary<int, int>();
			rowCount = 0;

			int target = 0;
			int offset = 0;
			// The last row index is taken from the first column. SplitCsvRecords pads every column
			// to one value a record, so on its output all columns have this length.
			int lastRow = columns[0].Count - 1;
			for (int source = 0; source <= columns.Count - 1; source++)
			{
				int kind = 0; // 0:unknown; 1:text; 2:numeric; 3 datetime; 12 numeric%
				// A columnTypes entry whose text equals, or for dates starts with, one of the
				// resolved strings fixes the kind and skips detection; other entries leave
				// detection on. Kind -1 gets a name and a kind entry but no value array here.
				if (columnTypes != null && columnTypes.ContainsKey(source))
				{
					if (columnTypes[source] == NativeLoader.ResolveString(13578)) kind = 1;
					else if (columnTypes[source] == NativeLoader.ResolveString(13590)) kind = 2;
					else if (columnTypes[source].StartsWith(NativeLoader.ResolveString(13606))) kind = 3;
					else if (columnTypes[source] == NativeLoader.ResolveString(13620)) kind = -1;
				}

				// In detection, the first non-empty value sets the kind, and a later value of
				// another kind turns the column into text and ends the scan. Example: "3", empty,
				// "4.5" give 2, and "3", "x" give 1 at "x". Values that all end in percentSign
				// with a number before it give 12.
				if (kind == 0)
				{
					int firstRow = offset;
					int endRow = lastRow;
					if (hasHeader) firstRow++;

					for (int row = firstRow; row <= endRow; row++)
					{
						string value = columns[source].ElementAtOrDefault(row);
						int valueKind = 0;

						// Values equal to the resolved marker string are skipped like empty ones,
						// so they do not sway the kind.
						if (!(string.IsNullOrEmpty(value) || value == NativeLoader.ResolveString(13632)))
						{
							valueKind = 1; // text

							// A value is tried as a date in dateFormat first, then as a number,
							// then as a number followed by percentSign. So text that fits
							// dateFormat is a date, even if it is also numeric.
							if (ToNullableDate(value, dateFormat).HasValue) valueKind = 3; // datetime
							else if (IsNumeric(value, numberFormat)) valueKind = 2; // double
							else if (value.EndsWith(percentSign) && IsNumeric(value.Substring(0, value.Length - 1), numberFormat)) valueKind = 12; // double% 

							if (valueKind != 0)
							{
								switch (kind)
								{
									case 0:
										if (valueKind == 2) kind = 2;
										else if (valueKind == 3) kind = 3;
										else if (valueKind == 12) kind = 12;
										else kind = 1;
										break;
									case 1:
										break;
									case 2:
										if (valueKind != 2) kind = 1;
										break;
									case 3:
										if (valueKind != 3) kind = 1;
										break;
									case 12:
										if (valueKind != 12) kind = 1;
										break;
								}
							}
							// Text is final, so the remaining rows need not be read.
							if (kind == 1) break;
						}
					}
				}

				// Percent columns are recorded as numeric; only the conversion below differs.
				if (kind == 12)
					ColumnKinds.Add(target, 2);
				else
					ColumnKinds.Add(target, kind);
				// Data starts after the header row when there is one: with 11 rows in total and a
				// header, beginAt is 1 and length 10.
				int beginAt = offset;
				if (hasHeader) beginAt += 1;
				int length = 1 + lastRow - beginAt;

				if (kind == 1)
				{
					string[] texts = new string[length];
					for (int row = beginAt; row <= lastRow; row++)
					{
						// Text is copied as read, so marker values and nulls pass through
						// unchanged.
						texts[row - beginAt] = columns[source][row];
					}
					StringColumns.Add(target, texts);
					stringColumnCount = StringColumns.Count;
					if (texts.Length > rowCount)
					{
						rowCount = texts.Length;
					}
				}
				else if (kind == 2)
				{
					double?[] numbers = new double?[length];
					for (int row = beginAt; row <= lastRow; row++)
					{
						string text = columns[source][row];
						// Values that do not parse with numberFormat become null.
						numbers[row - beginAt] = ToNullableDouble(text, numberFormat);
					}
					NumericColumns.Add(target, numbers);
					numericColumnCount = NumericColumns.Count;
					if (numbers.Length > rowCount)
					{
						rowCount = numbers.Length;
					}
				}
				else if (kind == 3)
				{
					DateTime?[] dates = new DateTime?[length];
					string format = dateFormat;
					// When a columnTypes entry starts with the resolved prefix, its text from the
					// sixth character on replaces dateFormat as this column's exact date format.
					// Detection above, when it ran, judged values by dateFormat.
					if (columnTypes != null && columnTypes.ContainsKey(source) && columnTypes[source].StartsWith(NativeLoader.ResolveString(13640)))
					{
						format = columnTypes[source].Substring(5);
					}
					for (int row = beginAt; row <= lastRow; row++)
					{
						string text = columns[source][row];
						dates[row - beginAt] = ToNullableDate(text, format);
					}
					DateColumns.Add(target, dates);
					dateColumnCount = DateColumns.Count;
					if (dates.Length > rowCount)
					{
						rowCount = dates.Length;
					}
				}
				else if (kind == 12) // double%
				{
					double?[] percents = new double?[length];
					for (int row = beginAt; row <= lastRow; row++)
					{
						string text = columns[source][row];
						// The last character, percentSign, is dropped and the rest divided by 100:
						// with "." as decimal separator, "12.5" followed by the sign gives 0.125.
						// A number that fails to parse stays null, as null divided by 100 is null.
						percents[row - beginAt] = text == null ? (double?)null : ToNullableDouble(text.Substring(0, text.Length - 1), numberFormat) / 100;
					}
					NumericColumns.Add(target, percents);
					numericColumnCount = NumericColumns.Count;
					if (percents.Length > rowCount)
					{
						rowCount = percents.Length;
					}
				}

				// Row 0 gives the name only when hasHeader is set and the cell is not empty.
				// Otherwise the name is a resolved prefix followed by the letter label of the
				// source index; for example, source 27 gives "AB".
				string header = columns[source][0];
				if (hasHeader && header != null && !"".Equals(header))
				{
					ColumnNames.Add(target, header.ToString().Trim());
				}
				else
				{
					ColumnNames.Add(target, NativeLoader.ResolveString(13654) + GetColumnLabel(source));
				}
				// target grows for every source column, so table indices match source indices
				// here.
				columnCount = ColumnNames.Count;
				target++;
			}
		}

		/// <summary>
		/// Works as LoadParsedRows does, without percent detection and without skipping the marker
		/// value. Kinds are text, number, date or the forced -1, and columns that are -1 or stay
		/// undetected get only a name and a kind.
		/// </summary>
		internal void LoadRowsSimple(List<List<string>> columns, bool hasHeader, string dateFormat, Dictionary<int, string> columnTypes, string decimalSeparator, string groupSeparator)
		{
			NumberFormatInfo numberFormat = new CultureInfo(CultureInfo.CurrentCulture.LCID).NumberFormat;

			if (!(string.IsNullOrEmpty(groupSeparator))) // skips current value if empty
			{
				numberFormat.NumberGroupSeparator = groupSeparator;
			}

			if (!(string.IsNullOrEmpty(decimalSeparator))) // skips current value if empty
			{
				numberFormat.NumberDecimalSeparator = decimalSeparator;
			}

			ColumnNames = new Dictionary<int, string>();
			ColumnKinds = new Dictionary<int, int>();
			rowCount = 0;

			int target = 0;
			int offset = 0;
			int lastRow = columns[0].Count - 1;
			for (int source = 0; source <= columns.Count - 1; source++)
			{
				int kind = 0;

				if (columnTypes != null && columnTypes.ContainsKey(source))
				{
					if (columnTypes[source] == NativeLoader.ResolveString(13666)) kind = 1;
					else if (columnTypes[source] == NativeLoader.ResolveString(13678)) kind = 2;
					else if (columnTypes[source].StartsWith(NativeLoader.ResolveString(13694))) kind = 3;
					else if (columnTypes[source] == NativeLoader.ResolveString(13708)) kind = -1;
				}

				if (kind == 0)
				{
					int firstRow = offset;
					int endRow = lastRow;
					if (hasHeader) firstRow++;

					for (int row = firstRow; row <= endRow; row++)
					{
						string value = columns[source].ElementAtOrDefault(row);
						int valueKind = 0; // 0:unknown; 1:text; 2:numeric; 3 datetime

						if (!(string.IsNullOrEmpty(value)))
						{
							valueKind = 1; // 1: text

							if (ToNullableDate(value, dateFormat).HasValue) valueKind = 3; // 3: datetime
							else if (IsNumeric(value, numberFormat)) valueKind = 2; // 2: double

							if (valueKind != 0)
							{
								switch (kind)
								{
									case 0:
										if (valueKind == 2) kind = 2;
										else if (valueKind == 3) kind = 3;
										else kind = 1;
										break;
									case 1:
										break;
									case 2:
										if (valueKind != 2) kind = 1;
										break;
									case 3:
										if (valueKind != 3) kind = 1;
										break;
								}
							}
							if (kind == 1) break;
						}
					}
				}

				// Every source column gets a kind entry, 0 when all its values were empty, so
				// target keeps source indices.
				ColumnKinds.Add(target, kind);
				int beginAt = offset;
				if (hasHeader) beginAt += 1;
				int length = 1 + (lastRow - beginAt);

				if (kind == 1)
				{
					string[] texts = new string[length];
					for (int row = beginAt; row <= lastRow; row++)
					{
						texts[row - beginAt] = columns[source][row];
					}
					StringColumns.Add(target, texts);
					stringColumnCount = StringColumns.Count;
					if (texts.Length > rowCount)
					{
						rowCount = texts.Length;
					}
				}
				else if (kind == 2)
				{
					double?[] numbers = new double?[length];
					for (int row = beginAt; row <= lastRow; row++)
					{
						string text = columns[source][row];
						numbers[row - beginAt] = ToNullableDouble(text, numberFormat);
					}
					NumericColumns.Add(target, numbers);
					numericColumnCount = NumericColumns.Count;
					if (numbers.Length > rowCount)
					{
						rowCount = numbers.Length;
					}
				}
				else if (kind == 3)
				{
					DateTime?[] dates = new DateTime?[length];
					string format = dateFormat;
					if (columnTypes != null && columnTypes.ContainsKey(source) && columnTypes[source].StartsWith(NativeLoader.ResolveString(13720)))
					{
						format = columnTypes[source].Substring(5);
					}
					for (int row = beginAt; row <= lastRow; row++)
					{
						string text = columns[source][row];
						dates[row - beginAt] = ToNullableDate(text, format);
					}
					DateColumns.Add(target, dates);
					dateColumnCount = DateColumns.Count;
					if (dates.Length > rowCount)
					{
						rowCount = dates.Length;
					}
				}
				
				string header = columns[source][0];
				if (hasHeader && header != null && !"".Equals(header))
				{
					ColumnNames.Add(target, header.ToString().Trim());
				}
				else
				{
					ColumnNames.Add(target, NativeLoader.ResolveString(13734) + GetColumnLabel(source));
				}
				columnCount = ColumnNames.Count;

				target++;
			}
		}

		private void LoadGrid(object[,] grid, bool hasHeader, bool requireHeader) // array, first row is header, stop at a missing header
		{
			// Reads a two-dimensional grid whose bounds may start at 0 or 1. Each column's kind
			// comes from the CLR type of its cells: string is text, DateTime is date, and any
			// other non-null type counts as a number. As in the string loaders, the typed
			// dictionaries are not cleared here.
			ColumnNames = new Dictionary<int, string>();
			ColumnKinds = new Dictionary<int, int>();
			rowCount = 0;
			int column = 0;
			int firstRow = grid.GetLowerBound(0);
			int lastRow = grid.GetUpperBound(0);
			int firstColumn = grid.GetLowerBound(1);
			int lastColumn = grid.GetUpperBound(1);

			// With requireHeader, rows are cut at the first row whose first cell is null or empty
			// text, counting from the header row itself. If the header row's first cell is empty,
			// no rows remain, and loading stops at the first column.
			if (requireHeader)
			{
				// the data ends before the first row without a value in the first column
				for (int row = firstRow; row <= lastRow; row++)
				{
					object first = GetCellValue(grid, row, firstColumn);
					if (first == null || string.IsNullOrEmpty(first.ToString()))
					{
						lastRow = row - 1;
						break;
					}
				}
			}

			for (int sourceColumn = firstColumn; sourceColumn <= lastColumn; sourceColumn++)
			{
				int kind = 0; // 0:unknown; 1:text; 2:numeric; 3 datetime

				// inspect rows for three types
				int startRow = firstRow;
				int endRow = lastRow;
				if (hasHeader) startRow++;
				// endRow is an index compared with MaxTypeDetectionRows: with a 1-based grid and a
				// header, rows 2 to 2000 are checked.
				if (endRow > MaxTypeDetectionRows) endRow = MaxTypeDetectionRows;

				for (int row = startRow; row <= endRow; row++)
				{
					// inspect cell
					object cell = GetCellValue(grid, row, sourceColumn);
					// Empty cells do not vote. With requireHeader, an empty first data cell ends
					// the scan with kind still 0, which stops the whole load below.
					if (cell == null || string.IsNullOrEmpty(cell.ToString()))
					{
						if (requireHeader && row == startRow)
							break;
						continue;
					}

					// Anything that is not a string or a DateTime counts as a number, such as
					// double, int, decimal or bool. bool cells then convert to null, as "True"
					// does not parse as a double.
					int cellKind = 2;
					if (cell.GetType() == typeof(string))
						cellKind = 1;
					else if (cell.GetType() == typeof(DateTime))
						cellKind = 3;

					switch (kind)
					{
						case 0:
							// no type assigned yet
							kind = cellKind;
							break;
						case 1:
							break;
						case 2:
							if (cellKind != 2) kind = 1;
							break;
						case 3:
							if (cellKind != 3) kind = 1;
							break;
					}
					if (kind == 1) break; // already decided that this column is text, so we are done
				}

				// With requireHeader, a column with no typed values ends loading here, so it and
				// every later column are left out.
				if (requireHeader && kind == 0)
				{
					return;
				}

				// column counts loaded columns from 0, so table indices start at 0 whatever the
				// grid's lower bound.
				ColumnKinds.Add(column, kind);

				// add data in column
				int dataStart = firstRow;
				if (hasHeader) dataStart = dataStart + 1;
				// Example: a 1-based grid with rows 1 to 11 and a header gives dataStart 2 and
				// length 10.
				int length = 1 + lastRow - dataStart;
				if (kind == 1)
				{
					string[] texts = new string[length];
					for (int row = dataStart; row <= lastRow; row++)
					{
						// Cells are converted by the chosen kind; in a text column, numbers and
						// dates become their current-culture text.
						texts[row - dataStart] = ToString(GetCellValue(grid, row, sourceColumn));
					}

					StringColumns.Add(column, texts);
					stringColumnCount = StringColumns.Count;
					if (texts.Length > rowCount)
					{
						rowCount = texts.Length;
					}
				}
				else if (kind == 2)
				{
					double?[] numbers = new double?[length];
					for (int row = dataStart; row <= lastRow; row++)
					{
						numbers[row - dataStart] = ToNullableDouble(GetCellValue(grid, row, sourceColumn));
					}
					NumericColumns.Add(column, numbers);
					numericColumnCount = NumericColumns.Count;
					if (numbers.Length > rowCount)
					{
						rowCount = numbers.Length;
					}
				}
				else if (kind == 3)
				{
					DateTime?[] dates = new DateTime?[length];
					for (int row = dataStart; row <= lastRow; row++)
					{
						dates[row - dataStart] = ToNullableDate(GetCellValue(grid, row, sourceColumn));
					}
					DateColumns.Add(column, dates);
					dateColumnCount = DateColumns.Count;
					if (dates.Length > rowCount)
					{
						rowCount = dates.Length;
					}
				}

				// Header names are trimmed, and an empty header gives an empty name rather than a
				// letter name. Without a header, a 1-based grid names column n by
				// ToColumnLetters(n) and a 0-based one by GetColumnLabel(n), so the first column
				// is "A" either way, after a resolved prefix.
				if (hasHeader) // header row has been used
				{
					object header = GetCellValue(grid, firstRow, sourceColumn);
					if (header != null && !string.IsNullOrEmpty(header.ToString()))
					{
						ColumnNames.Add(column, header.ToString().Trim());
					}
					else
					{
						ColumnNames.Add(column, string.Empty);
					}
				}
				else if (firstColumn == 1)
				{
					// top row has no colum name, build a header from column number
					ColumnNames.Add(column, NativeLoader.ResolveString(13746) + ToColumnLetters(sourceColumn));
				}
				else
				{
					// top row has no colum name, build a header from column number
					ColumnNames.Add(column, NativeLoader.ResolveString(13758) + GetColumnLabel(sourceColumn));
				}

				column++;
				columnCount = column;
			}
		}

		/// <summary>
		/// Returns rowCount, the length of the longest column array, which any one column may fall
		/// short of.
		/// </summary>
		internal int GetMaxRowCount()
		{
			return rowCount;
		}

		internal ColumnTable BuildFromGrid(object[,] grid) // copies this table and appends the rows of a two dimensional source, row 0 is header
		{
			// Returns a new table: this table's columns are copied into arrays of rowCount plus
			// the grid's data rows, then each grid column, named by its header, is written after
			// the old rows into the first same-named column or added as a new one. Row firstRow is
			// the header, so addedRows leaves it out: rows 1 to 4 add 3. With only the header row,
			// this table itself is returned, not a copy.
			ColumnTable table = new ColumnTable();
			int firstRow = grid.GetLowerBound(0);
			int lastRow = grid.GetUpperBound(0);
			int firstColumn = grid.GetLowerBound(1);
			int lastColumn = grid.GetUpperBound(1);
			int addedRows = lastRow - firstRow;
			if (addedRows == 0)
			{
				return this;
			}
			// Example: 10 existing rows and 3 added give arrays of 13, whose last 3 slots stay
			// null until filled.
			int newRowCount = rowCount + addedRows;

			// copy the existing columns, sized for the new rows
			for (int column = 0; column < columnCount; column++)
			{
				// addColumn on the new table assigns keys 0, 1, 2 and so on in the same order, so
				// each copy keeps this table's index. The merge below relies on this when it
				// writes to table by an index found in this table.
				if (ColumnKinds[column] == 1)
				{
					string[] source = StringColumns[column];
					string[] values = new string[newRowCount];
					for (int row = 0; row < rowCount; row++)
					{
						values[row] = source[row];
					}
					table.addColumn(values, ColumnNames[column]);
				}
				else if (ColumnKinds[column] == 2)
				{
					double?[] source = NumericColumns[column];
					double?[] values = new double?[newRowCount];
					for (int row = 0; row < rowCount; row++)
					{
						values[row] = source[row];
					}
					table.addColumn(values, ColumnNames[column]);
				}
				else if (ColumnKinds[column] == 3)
				{
					DateTime?[] source = DateColumns[column];
					DateTime?[] values = new DateTime?[newRowCount];
					for (int row = 0; row < rowCount; row++)
					{
						values[row] = source[row];
					}
					table.addColumn(values, ColumnNames[column]);
				}
				else
				{
					// Columns without values stay without values; the new table's rowCount comes
					// only from the typed copies.
					table.AddEmptyColumn(ColumnNames[column]);
				}
			}

			// The grid's data rows start right after the header row.
			int firstDataRow = firstRow + 1;
			for (int sourceColumn = firstColumn; sourceColumn <= lastColumn; sourceColumn++) // column loop
			{
				// Unlike LoadGrid, the header is not trimmed, and an empty header gives a letter
				// name, so a header with spaces around it matches only a column name with the same
				// spaces.
				string name = "";
				object header = GetCellValue(grid, firstRow, sourceColumn);
				if (header != null && !string.IsNullOrEmpty(header.ToString()))
				{
					name = header.ToString();
				}
				else if (firstColumn == 1)
				{
					name = NativeLoader.ResolveString(13770) + ToColumnLetters(sourceColumn);
				}
				else
				{
					name = NativeLoader.ResolveString(13782) + GetColumnLabel(sourceColumn);
				}

				// detect the type of the new values
				int kind = 0;
				int endRow = lastRow;
				if (endRow > MaxTypeDetectionRows) endRow = MaxTypeDetectionRows;
				// Kinds are detected by the CLR type of the cells, as in LoadGrid; a column whose
				// data cells are all empty keeps kind 0.
				for (int row = firstDataRow; row <= endRow; row++)
				{
					object cell = GetCellValue(grid, row, sourceColumn);
					if (cell == null || string.IsNullOrEmpty(cell.ToString()))
						continue;

					int cellKind = 2;
					if (cell.GetType() == typeof(string))
						cellKind = 1;
					else if (cell.GetType() == typeof(DateTime))
						cellKind = 3;

					switch (kind)
					{
						case 0:
							kind = cellKind;
							break;
						case 1:
							break;
						case 2:
							if (cellKind != 2) kind = 1;
							break;
						case 3:
							if (cellKind != 3) kind = 1;
							break;
					}
					if (kind == 1) break;
				}

				// find an existing column with the same name
				int target = -1;
				for (int column = 0; column < columnCount; column++)
				{
					// Only the first column with an equal name is used, unless both it and the
					// grid column have kind 0; then the search goes on to the next equal name.
					if (name != ColumnNames[column])
						continue;

					// When kinds differ and the existing column has values, both end as text: the
					// existing copy is converted by GetColumnAsStrings, where number and date
					// nulls become empty strings. This also happens when the grid column is all
					// empty. If the existing column has no values, a blank array of the grid's
					// kind replaces it. The Set methods only accept an array as long as the new
					// table's rowCount.
					if (kind != ColumnKinds[column])
					{
						if (ColumnKinds[column] > 0)
						{
							// types differ, continue as text
							kind = 1;
							// The widened copy is rewritten as text, so it fits the new row count.
							table.SetStringColumn(column, table.GetColumnAsStrings(column), name);
						}
						else if (kind == 1)
						{
							table.SetStringColumn(column, new string[newRowCount], name);
						}
						else if (kind == 2)
						{
							table.SetNumericColumn(column, new double?[newRowCount], name);
						}
						else if (kind == 3)
						{
							table.SetDateColumn(column, new DateTime?[newRowCount], name);
						}
						else
						{
							continue;
						}
					}
					target = column;
					break;
				}

				// With no match, a new column is added with the grid's values placed after the old
				// rows, so grid row firstDataRow lands at index rowCount, for example 10. A grid
				// column of kind 0 with no match is not added.
				if (target == -1)
				{
					if (kind == 1)
					{
						string[] values = new string[newRowCount];
						for (int row = firstDataRow; row <= lastRow; row++)
						{
							values[row - firstDataRow + rowCount] = ToString(GetCellValue(grid, row, sourceColumn));
						}
						table.addColumn(values, name);
					}
					else if (kind == 2)
					{
						double?[] values = new double?[newRowCount];
						for (int row = firstDataRow; row <= lastRow; row++)
						{
							values[row - firstDataRow + rowCount] = ToNullableDouble(GetCellValue(grid, row, sourceColumn));
						}
						table.addColumn(values, name);
					}
					else if (kind == 3)
					{
						DateTime?[] values = new DateTime?[newRowCount];
						for (int row = firstDataRow; row <= lastRow; row++)
						{
							values[row - firstDataRow + rowCount] = ToNullableDate(GetCellValue(grid, row, sourceColumn));
						}
						table.addColumn(values, name);
					}
				}
				else
				{
					// The arrays in table's dictionaries are written in place, so no Set call is
					// needed.
					if (kind == 1)
					{
						string[] values = table.StringColumns[target];
						for (int row = firstDataRow; row <= lastRow; row++)
						{
							values[row - firstDataRow + rowCount] = ToString(GetCellValue(grid, row, sourceColumn));
						}
					}
					else if (kind == 2)
					{
						double?[] values = table.NumericColumns[target];
						for (int row = firstDataRow; row <= lastRow; row++)
						{
							values[row - firstDataRow + rowCount] = ToNullableDouble(GetCellValue(grid, row, sourceColumn));
						}
					}
					else if (kind == 3)
					{
						DateTime?[] values = table.DateColumns[target];
						for (int row = firstDataRow; row <= lastRow; row++)
						{
							values[row - firstDataRow + rowCount] = ToNullableDate(GetCellValue(grid, row, sourceColumn));
						}
					}
				}
			}

			return table;
		}

		internal ColumnTable CopyTable(ColumnTable other) // clones this table and appends the rows of another table
		{
			// Works as BuildFromGrid does, with the rows of another table in place of grid rows.
			// Names and kinds come from other's dictionaries, and other's columns without values
			// that find no match are added as empty columns. If other has no rows, this table
			// itself is returned.
			ColumnTable table = new ColumnTable();
			int addedRows = other.rowCount;
			if (addedRows == 0)
			{
				return this;
			}
			// Example: 10 rows here and 4 in other give arrays of 14, with other's rows at indices
			// 10 to 13.
			int newRowCount = rowCount + addedRows;

			// copy the existing columns, sized for the new rows
			for (int column = 0; column < columnCount; column++)
			{
				if (ColumnKinds[column] == 1)
				{
					string[] source = StringColumns[column];
					string[] values = new string[newRowCount];
					for (int row = 0; row < rowCount; row++)
					{
						values[row] = source[row];
					}
					table.addColumn(values, ColumnNames[column]);
				}
				else if (ColumnKinds[column] == 2)
				{
					double?[] source = NumericColumns[column];
					double?[] values = new double?[newRowCount];
					for (int row = 0; row < rowCount; row++)
					{
						values[row] = source[row];
					}
					table.addColumn(values, ColumnNames[column]);
				}
				else if (ColumnKinds[column] == 3)
				{
					DateTime?[] source = DateColumns[column];
					DateTime?[] values = new DateTime?[newRowCount];
					for (int row = 0; row < rowCount; row++)
					{
						values[row] = source[row];
					}
					table.addColumn(values, ColumnNames[column]);
				}
				else
				{
					table.AddEmptyColumn(ColumnNames[column]);
				}
			}

			for (int otherColumn = 0; otherColumn < other.columnCount; otherColumn++)
			{
				string name = other.ColumnNames[otherColumn];
				int kind = other.ColumnKinds[otherColumn];

				// find an existing column with the same name
				int target = -1;
				// Matching follows the same rules as in BuildFromGrid.
				for (int column = 0; column < columnCount; column++)
				{
					if (name != ColumnNames[column])
						continue;

					if (kind != ColumnKinds[column])
					{
						if (ColumnKinds[column] > 0)
						{
							// types differ, continue as text
							kind = 1;
							table.SetStringColumn(column, table.GetColumnAsStrings(column), name);
						}
						else if (kind == 1)
						{
							table.SetStringColumn(column, new string[newRowCount], name);
						}
						else if (kind == 2)
						{
							table.SetNumericColumn(column, new double?[newRowCount], name);
						}
						else if (kind == 3)
						{
							table.SetDateColumn(column, new DateTime?[newRowCount], name);
						}
						else
						{
							continue;
						}
					}
					target = column;
					break;
				}

				if (target == -1)
				{
					if (kind == 1)
					{
						string[] values = new string[newRowCount];
						// Other's rows go to indices rowCount through rowCount + addedRows - 1, so
						// other's column array must hold at least addedRows values.
						for (int row = 0; row < addedRows; row++)
						{
							values[row + rowCount] = other.StringColumns[otherColumn][row];
						}
						table.addColumn(values, name);
					}
					else if (kind == 2)
					{
						double?[] values = new double?[newRowCount];
						for (int row = 0; row < addedRows; row++)
						{
							values[row + rowCount] = other.NumericColumns[otherColumn][row];
						}
						table.addColumn(values, name);
					}
					else if (kind == 3)
					{
						DateTime?[] values = new DateTime?[newRowCount];
						for (int row = 0; row < addedRows; row++)
						{
							values[row + rowCount] = other.DateColumns[otherColumn][row];
						}
						table.addColumn(values, name);
					}
					else
					{
						// Other's columns without values, kind 0 or below, are kept as empty
						// columns.
						table.AddEmptyColumn(name);
					}
				}
				else
				{
					if (kind == 1)
					{
						string[] values = table.StringColumns[target];
						// The other table's column is read as text without changing that table.
						string[] source = other.GetColumnAsStrings(otherColumn);
						for (int row = 0; row < addedRows; row++)
						{
							values[row + rowCount] = source[row];
						}
					}
					else if (kind == 2)
					{
						double?[] values = table.NumericColumns[target];
						for (int row = 0; row < addedRows; row++)
						{
							values[row + rowCount] = other.NumericColumns[otherColumn][row];
						}
					}
					else if (kind == 3)
					{
						DateTime?[] values = table.DateColumns[target];
						for (int row = 0; row < addedRows; row++)
						{
							values[row + rowCount] = other.DateColumns[otherColumn][row];
						}
					}
				}
			}
			return table;
		}

		internal void addColumn(string[] values, string name) // add a column
		{
			// Appends at key columnCount in the typed dictionary, ColumnNames and ColumnKinds, and
			// Add throws if that key is taken. rowCount grows to the longest array but is never
			// reduced, so shorter arrays are accepted.
			StringColumns.Add(columnCount, values);
			ColumnNames.Add(columnCount, name);
			ColumnKinds.Add(columnCount, 1);
			stringColumnCount++;

			columnCount++;
			if (values.Length > rowCount)
			{
				rowCount = values.Length;
			}
		}

		internal void addColumn(double?[] values, string name) // add a column
		{
			NumericColumns.Add(columnCount, values);
			ColumnNames.Add(columnCount, name);
			ColumnKinds.Add(columnCount, 2);
			numericColumnCount++;

			columnCount++;
			if (values.Length > rowCount)
			{
				rowCount = values.Length;
			}
		}

		internal void addColumn(DateTime?[] values, string name) // add a column
		{
			DateColumns.Add(columnCount, values);
			ColumnNames.Add(columnCount, name);
			ColumnKinds.Add(columnCount, 3);
			dateColumnCount++;

			columnCount++;
			if (values.Length > rowCount)
			{
				rowCount = values.Length;
			}
		}

		internal void AddEmptyColumn(string name) // adding a structural column but no value initially
		{
			// rowCount is left alone; the Get methods give a fresh array of nulls of rowCount for
			// such a column.
			ColumnNames.Add(columnCount, name);
			ColumnKinds.Add(columnCount, 0); // 0 is unspecified object type (column is structural only)
			columnCount++;
		}

		internal void ReplaceNumericColumn(int column, double?[] values) // remaps an existing column as numeric
		{
			// The old array is removed from whichever dictionary the kind names, then values are
			// stored as numeric. The length is not checked against rowCount, the name stays, and
			// the per-kind counts are not updated; a kind 0 column just gains an array.
			if (ColumnKinds[column] == 1)
			{
				StringColumns.Remove(column);
			}
			else if (ColumnKinds[column] == 2)
			{
				NumericColumns.Remove(column);
			}
			else if (ColumnKinds[column] == 3)
			{
				DateColumns.Remove(column);
			}
			NumericColumns.Add(column, values);
			ColumnKinds[column] = 2;
		}

		internal void ReplaceDateColumn(int column, DateTime?[] values) // remaps an existing column as datetime
		{
			// Same steps as ReplaceNumericColumn, ending as a date column.
			if (ColumnKinds[column] == 1)
			{
				StringColumns.Remove(column);
			}
			else if (ColumnKinds[column] == 2)
			{
				NumericColumns.Remove(column);
			}
			else if (ColumnKinds[column] == 3)
			{
				DateColumns.Remove(column);
			}
			DateColumns.Add(column, values);
			ColumnKinds[column] = 3;
		}

		internal DateTime?[] GetDateColumn(int column) // the result is one dimensional, but may not align with parent two dimensional
		{
			// Text is parsed with the current culture, and a number is read as an OLE Automation
			// date, where 0 is the base date and 0.5 adds twelve hours; such columns give a new
			// array. A date column gives its stored array, so writes to the result change the
			// table. A column without values gives nulls of rowCount.
			DateTime?[] values = null;
			if (ColumnKinds[column] == 1)
			{
				string[] texts = StringColumns[column];
				values = new DateTime?[texts.Length];
				for (int row = 0; row <= texts.Length - 1; row++)
				{
					string text = texts[row];
					DateTime parsed;
					// A cell that is no date stays null; the rest of the column is still read.
					if (text != null && DateTime.TryParse(text, out parsed))
					{
						values[row] = new DateTime?(parsed);
					}
				}
				return values;
			}
			else if (ColumnKinds[column] == 2)
			{
				double?[] numbers = NumericColumns[column];
				values = new DateTime?[numbers.Length];
				for (int row = 0; row <= numbers.Length - 1; row++)
				{
					double? number = numbers[row];
					if (number.HasValue)
					{
						// FromOADate throws for numbers outside the OLE Automation date range,
						// which ends the whole call.
						values[row] = new DateTime?(DateTime.FromOADate(number.Value));
					}
				}
				return values;
			}
			else if (ColumnKinds[column] == 3)
			{
				if (DateColumns.TryGetValue(column, out values))
				{
					return values;
				}
				// Reached only when the kind says date but no array is stored.
				return new DateTime?[rowCount];
			}
			else
			{
				return new DateTime?[rowCount];
			}
		}

		internal DateTime?[] GetDateColumnWithFormat(int column, string format) // the result is one dimensional, but may not align with parent two dimensional
		{
			// Works as GetDateColumn does, except that text must match format exactly in the
			// invariant culture.
			DateTime?[] values = null;
			if (ColumnKinds[column] == 1)
			{
				string[] texts = StringColumns[column];
				values = new DateTime?[texts.Length];
				for (int row = 0; row <= texts.Length - 1; row++)
				{
					string text = texts[row];
					if (text == null)
					{
						continue;
					}
					DateTime parsed;
					if (DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
					{
						values[row] = new DateTime?(parsed);
					}
				}
				return values;
			}
			else if (ColumnKinds[column] == 2)
			{
				double?[] numbers = NumericColumns[column];
				values = new DateTime?[numbers.Length];
				for (int row = 0; row <= numbers.Length - 1; row++)
				{
					double? number = numbers[row];
					if (number.HasValue)
					{
						values[row] = new DateTime?(DateTime.FromOADate(number.Value));
					}
				}
				return values;
			}
			else if (ColumnKinds[column] == 3)
			{
				if (DateColumns.TryGetValue(column, out values))
				{
					return values;
				}
				return new DateTime?[rowCount];
			}
			else
			{
				return new DateTime?[rowCount];
			}
		}

		internal double?[] GetNumericColumn(int column) // a fresh object, converts datetime to oadate
		{
			// Text and date columns give a new array. A numeric column gives the stored array
			// itself, so writes to the result reach the table.
			double?[] values = null;
			if (ColumnKinds[column] == 1)
			{
				string[] texts = StringColumns[column];
				values = new double?[texts.Length];
				for (int row = 0; row <= texts.Length - 1; row++)
				{
					string text = texts[row];
					if (text == null)
					{
						continue;
					}
					double number;
					// The first parse uses the current culture's default styles; text it rejects
					// is retried below.
					if (double.TryParse(text, out number))
					{
						values[row] = new double?(number);
					}
					else
					{
						// retry with the digits, the sign and the decimal separator only
						StringBuilder digits = new StringBuilder(text.Length);
						NumberFormatInfo numberFormat = NumberFormatInfo.CurrentInfo;
						// Each character of the negative sign or decimal separator is kept
						// wherever it stands. With "." as separator, "$1,234.50" keeps "1234.50"
						// and gives 1234.5, and "12 kg" gives 12, while "1-2" stays "1-2" and is
						// left null.
						for (int position = 0; position < text.Length; position++)
						{
							if (char.IsDigit(text, position) || numberFormat.NegativeSign.IndexOf(text[position]) >= 0 || numberFormat.NumberDecimalSeparator.IndexOf(text[position]) >= 0)
							{
								digits.Append(text[position]);
							}
						}
						if (double.TryParse(digits.ToString(), out number))
						{
							values[row] = new double?(number);
						}
					}
				}
				return values;
			}
			else if (ColumnKinds[column] == 2)
			{
				if (NumericColumns.TryGetValue(column, out values))
				{
					return values;
				}
				// A numeric kind with no stored array gives an empty array, not one of rowCount.
				return new double?[0];
			}
			else if (ColumnKinds[column] == 3) // is currently datetime, convert to double (oadate)
			{
				DateTime?[] dates = DateColumns[column];
				values = new double?[dates.Length];
				for (int row = 0; row < dates.Length; row++)
				{
					DateTime? date = dates[row];
					if (date.HasValue)
					{
						values[row] = new double?(date.Value.ToOADate()); // convert to double (oadate)
					}
				}
				return values;
			}
			else
			{
				return new double?[rowCount];
			}
		}

		internal double?[] GetPercentColumn(int column) // values divided by 100, converts datetime to oadate
		{
			// Works as GetNumericColumn does, with every number divided by 100, so "45" gives
			// 0.45. Text with a percent sign after the number fails the first parse, and the retry
			// strips the sign. Date columns are converted to OLE Automation numbers and not
			// divided.
			double?[] values = null;
			if (ColumnKinds[column] == 1)
			{
				string[] texts = StringColumns[column];
				values = new double?[texts.Length];
				for (int row = 0; row <= texts.Length - 1; row++)
				{
					string text = texts[row];
					if (text == null)
					{
						continue;
					}
					double number;
					if (double.TryParse(text, out number))
					{
						values[row] = new double?(number / 100);
					}
					else
					{
						// retry with the digits, the sign and the decimal separator only
						StringBuilder digits = new StringBuilder(text.Length);
						NumberFormatInfo numberFormat = NumberFormatInfo.CurrentInfo;
						for (int position = 0; position < text.Length; position++)
						{
							if (char.IsDigit(text, position) || numberFormat.NegativeSign.IndexOf(text[position]) >= 0 || numberFormat.NumberDecimalSeparator.IndexOf(text[position]) >= 0)
							{
								digits.Append(text[position]);
							}
						}
						if (double.TryParse(digits.ToString(), out number))
						{
							values[row] = new double?(number / 100);
						}
					}
				}
				return values;
			}
			else if (ColumnKinds[column] == 2)
			{
				if (!NumericColumns.TryGetValue(column, out values))
				{
					return new double?[rowCount];
				}
				// A copy is divided, so the stored column keeps its values.
				values = (double?[])values.Clone();
				for (int row = 0; row < values.Length; row++)
				{
					values[row] = values[row] / 100;
				}
				return values;
			}
			else if (ColumnKinds[column] == 3) // is currently datetime, convert to double (oadate)
			{
				DateTime?[] dates = DateColumns[column];
				values = new double?[dates.Length];
				for (int row = 0; row < dates.Length; row++)
				{
					DateTime? date = dates[row];
					if (date.HasValue)
					{
						values[row] = new double?(date.Value.ToOADate()); // convert to double (oadate)
					}
				}
				return values;
			}
			else
			{
				return new double?[rowCount];
			}
		}

		internal bool SetStringColumn(int column, string[] values, string name)
		{
			// Replaces a column's values as text after two checks: the index must be below
			// columnCount and the array exactly rowCount long, or false is returned with nothing
			// changed. A column that is already text keeps its old name, because the method
			// returns before the rename. Other columns move from their old dictionary and take
			// name unless it is null. Per-kind counts are not updated.
			if (column < 0 || column >= columnCount)
			{
				return false;
			}
			if (values.Length != rowCount)
			{
				return false;
			}

			if (ColumnKinds[column] == 1)
			{
				StringColumns[column] = values;
				return true;
			}
			else if (ColumnKinds[column] == 2)
			{
				StringColumns.Add(column, values);
				NumericColumns.Remove(column);
			}
			else if (ColumnKinds[column] == 3)
			{
				StringColumns.Add(column, values);
				DateColumns.Remove(column);
			}
			else
			{
				// is to be added
				StringColumns.Add(column, values);
			}

			ColumnKinds[column] = 1; // string
			if (name != null)
			{
				ColumnNames[column] = name;
			}
			return true;
		}

		internal bool SetNumericColumn(int column, double?[] values, string name)
		{
			// Same rules as SetStringColumn, ending as a numeric column.
			if (column < 0 || column >= columnCount)
			{
				return false;
			}
			if (values.Length != rowCount)
			{
				return false;
			}

			if (ColumnKinds[column] == 2)
			{
				NumericColumns[column] = values;
				return true;
			}
			else if (ColumnKinds[column] == 1)
			{
				NumericColumns.Add(column, values);
				StringColumns.Remove(column);
			}
			else if (ColumnKinds[column] == 3)
			{
				NumericColumns.Add(column, values);
				DateColumns.Remove(column);
			}
			else
			{
				// is to be added
				NumericColumns.Add(column, values);
			}

			ColumnKinds[column] = 2; // double
			if (name != null)
			{
				ColumnNames[column] = name;
			}
			return true;
		}

		internal bool SetDateColumn(int column, DateTime?[] values, string name)
		{
			// Same rules as SetStringColumn, ending as a date column.
			if (column < 0 || column >= columnCount)
			{
				return false;
			}
			if (values.Length != rowCount)
			{
				return false;
			}

			if (ColumnKinds[column] == 3)
			{
				DateColumns[column] = values;
				return true;
			}
			else if (ColumnKinds[column] == 2)
			{
				DateColumns.Add(column, values);
				NumericColumns.Remove(column);
			}
			else if (ColumnKinds[column] == 1)
			{
				DateColumns.Add(column, values);
				StringColumns.Remove(column);
			}
			else
			{
				// is to be added
				DateColumns.Add(column, values);
			}

			ColumnKinds[column] = 3; // datetime
			if (name != null)
			{
				ColumnNames[column] = name;
			}
			return true;
		}

		internal string[] GetColumnAsStrings(int column) // the result is one dimensional, but may not align with parent two dimensional
		{
			// A text column gives its stored array. Numbers and dates are formatted by the cached
			// converters into a new array, with null giving an empty string. A column without
			// values gives nulls of rowCount.
			string[] values = null;
			if (ColumnKinds[column] == 1)
			{
				if (StringColumns.TryGetValue(column, out values))
				{
					return values;
				}
				return new string[rowCount];
			}
			else if (ColumnKinds[column] == 2)
			{
				double?[] numbers = NumericColumns[column];
				if (doubleFormatter == null)
				{
					doubleFormatter = new Converter<double?, string>(FormatDouble);
				}
				// Numbers use double's default ToString in the current culture, for example 0.125
				// or 1E+20.
				values = Array.ConvertAll(numbers, doubleFormatter);
				return values;
			}
			else if (ColumnKinds[column] == 3)
			{
				DateTime?[] dates = DateColumns[column];
				if (dateFormatter == null)
				{
					dateFormatter = new Converter<DateTime?, string>(FormatDate);
				}
				values = Array.ConvertAll(dates, dateFormatter);
				return values;
			}
			else
			{
				values = new string[rowCount];
				return values;
			}
		}

		/// <summary>
		/// Reads bracketed lines; the first one holds the headers, each further one a row of values
		/// </summary>
		/// <param name="lines"></param>
		internal void ParseBracketedRows(List<string> lines)
		{
			// Lines that do not both start with "[" and end with "]" are skipped and take no row.
			// Values are split at every comma, quoted or not, so a quoted comma splits the value.
			// Arrays hold lines.Count - 1 rows, one line being the header, and column indices are
			// compared with columnCount, so this expects an empty table.
			if (lines != null && lines.Count > 0)
			{
				List<string> headers = new List<string>();
				int row = 0;
				foreach (string line in lines)
				{
					if ((line.StartsWith("[") && line.EndsWith("]")))
					{
						if (headers.Count == 0)
						{
							// header
							foreach (string value in line.Substring(1, line.Length - 2).Split(','))
							{
								if (value.StartsWith("\"") && value.EndsWith("\""))
									headers.Add(value.Substring(1, value.Length - 2));
								else
									headers.Add(value);
							}
						}
						else
						{
							int column = 0;
							// data
							foreach (string value in line.Substring(1, line.Length - 2).Split(','))
							{
								// A column is created by the first data line that reaches it: a
								// quoted value makes it text and an unquoted one numeric, named
								// from the header or "Column" plus the letter label.
								if (value.StartsWith("\"") && value.EndsWith("\""))
								{
									if (column >= columnCount)
									{
										string[] texts = new string[lines.Count - 1];
										if (headers.Count > column)
											addColumn(texts, headers[column]);
										else
											addColumn(texts, "Column" + GetColumnLabel(column));
									}
									if (ColumnKinds[column] == 1)
									{
										// Quoted values are stored with their quotes, and a quoted
										// value in a numeric column is dropped.
										StringColumns[column][row] = value;
									}
								}
								else
								{
									if (column >= columnCount)
									{
										double?[] numbers = new double?[lines.Count - 1];
										if (headers.Count > column)
											addColumn(numbers, headers[column]);
										else
											addColumn(numbers, "Column" + GetColumnLabel(column));
									}
									if (ColumnKinds[column] == 2)
									{
										double number;
										// A value that does not parse leaves the slot null.
										bool parsed = double.TryParse(value, out number);
										if (parsed)
											NumericColumns[column][row] = number;
									}
									else
									{
										// In a text column, an unquoted value is stored as is.
										StringColumns[column][row] = value;
									}
								}

								column++;
							}
							row++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Splits delimited lines into columns, each list holding one column with one value per
		/// record; a record can span lines when a quoted value holds a line break. Fields are cut
		/// at the delimiter, which may be longer than one character, only outside quotes. A field
		/// wrapped in quotes loses them and has each doubled quoteText made single, and an empty
		/// field is null. Example with ",": a,"b,c",d gives a, then b,c, then d. Any exception ends
		/// parsing and returns the columns read so far.
		/// </summary>
		internal static List<List<string>> SplitCsvRecords(List<string> csv, object delimiter)
		{
			List<List<string>> columns = new List<List<string>>(); // source array (grid)
			char quote = '"';
			string quoteText = NativeLoader.ResolveString(13854);

			char[] separator = ((string)delimiter).ToCharArray(); // object delimiter
			int separatorLength = separator.Length;
			try
			{
				int columnTotal = 0;
				int lineIndex = 0;
				int recordIndex = 0;
				bool pastFirstLine = false;
				// No lines gives an empty list.
				if (lineIndex >= csv.Count)
				{
					return columns;
				}

				string line = csv[lineIndex];
				// A null line is read as empty, which adds no field but a null in each known
				// column.
				if (line == null) line = "";
				char[] chars = line.ToCharArray();
				int length = chars.Length;
				int fieldStart = 0;
				int column = 0;
				bool outsideQuotes = true;

				while (lineIndex < csv.Count)
				{
					for (int position = 0; position < length; position++)
					{
						// Every quote character flips the state, including one inside an unquoted
						// field, so an odd count of quotes there makes the later separators on the
						// line part of the field.
						if (chars[position] == quote)
						{
							outsideQuotes = !outsideQuotes;
						}

						int matched = 0;
						// A separator only counts outside quotes. Separators longer than one
						// character are compared character by character, up to the line end.
						while (outsideQuotes && matched < separatorLength && position + matched < length && chars[position + matched] == separator[matched])
						{
							matched++;
							if (matched == separatorLength)
							{
								while (column >= columnTotal)
								{
									columns.Add(new List<string>());
									columnTotal++;
									if (pastFirstLine)
									{
										// A column first seen on a later record is padded with one
										// null for each earlier record, so its values stay aligned
										// by row; the current record's value is added next.
										for (int pad = 0; pad < recordIndex; pad++)
										{
											columns[column].Add(null);
										}
									}
								}

								// A field wrapped in quotes is unwrapped; otherwise it is kept
								// raw, quotes included. Two separators in a row give null.
								if (position > fieldStart)
								{
									if (chars[fieldStart] == quote && chars[position - 1] == quote)
									{
										string value = new string(chars, fieldStart + 1, position - fieldStart - 2).Replace(quoteText + quoteText, quoteText);
										columns[column].Add(value);
										outsideQuotes = true;
									}
									else
									{
										columns[column].Add(new string(chars, fieldStart, position - fieldStart));
									}
								}
								else
								{
									columns[column].Add(null);
								}

								column++;
								// Skips the rest of a multi-character separator; the for loop's
								// increment then steps past it.
								position = position + separatorLength - 1;
								fieldStart = position + 1;
							}
						}

						// remnant
						if (position + 1 == length)
						{
							while (column >= columnTotal)
							{
								columns.Add(new List<string>());
								columnTotal++;
								if (pastFirstLine)
								{
									for (int pad = 0; pad < recordIndex; pad++)
									{
										columns[column].Add(null);
									}
								}
							}

							// At the line's last character, the rest is closed as a field unless
							// it opens with a quote and the line does not end with one. Example
							// with ",": "a," gives a, then null, as fieldStart is past the end.
							// For an open quote, the next line is joined on below; on the last
							// line nothing is added and the padding gives null.
							if (fieldStart + 1 >= length || chars[fieldStart] != quote || (chars[fieldStart] == quote && chars[length - 1] == quote))
							{
								if (fieldStart + 1 > length)
								{
									columns[column].Add(null);
								}
								else if (chars[fieldStart] != quote)
								{
									columns[column].Add(new string(chars, fieldStart, length - fieldStart));
								}
								else
								{
									string value = new string(chars, fieldStart + 1, length - fieldStart - 2).Replace(quoteText + quoteText, quoteText);
									columns[column].Add(value);
									outsideQuotes = true;
								}

							}
							else if (lineIndex + 1 < csv.Count)
							{
								// continue on next row till pair closed
								string next = csv[++lineIndex];
								if (next == null) next = "";
								// The next source line is appended with a newline so a quoted
								// value can span lines. lineIndex moves on to it, so it is not
								// read again as a record of its own.
								line = line + System.Environment.NewLine + next;
								chars = line.ToCharArray();
								length = chars.Length;
							}
						}
					}

					// A column this record did not reach gets a null, so every column keeps one
					// value a record.
					foreach (List<string> values in columns)
					{
						if (values.Count <= recordIndex) values.Add(null);
					}
					// recordIndex counts records and lineIndex counts source lines; they differ
					// once a quoted value spans lines.
					recordIndex++;
					lineIndex++;
					if (lineIndex < csv.Count)
					{
						line = csv[lineIndex];
						if (line == null) line = "";
						chars = line.ToCharArray();
						length = chars.Length;
						fieldStart = 0;
						column = 0;
						// pastFirstLine is set from the second record on, which turns on the null
						// padding for columns first seen later.
						pastFirstLine = true;
					}
				}
			}
			catch
			{

			}
			return columns;
		}

		/// <summary>
		/// Variant of LoadRowsSimple that caps detection at MaxTypeDetectionRows and at the
		/// column's own length and needs a non-null columnTypes. Columns whose kind stays 0 or is
		/// forced to -1 are left out: they get no kind, name or index, so later columns move down.
		/// Example: if source column 1 is left out, source 2 becomes index 1, still named by its
		/// source letter "C" when no header names it.
		/// </summary>
		private void LoadRowsCapped(List<List<string>> columns, bool hasHeader, string dateFormat, Dictionary<int, string> columnTypes, string decimalSeparator, string groupSeparator)
		{
			NumberFormatInfo numberFormat = new CultureInfo(CultureInfo.CurrentCulture.LCID).NumberFormat;

			if (!(string.IsNullOrEmpty(groupSeparator))) // skips current value if empty
			{
				numberFormat.NumberGroupSeparator = groupSeparator;
			}

			if (!(string.IsNullOrEmpty(decimalSeparator))) // skips current value if empty
			{
				numberFormat.NumberDecimalSeparator = decimalSeparator;
			}

			ColumnNames = new Dictionary<int, string> { };
			ColumnKinds = new Dictionary<int, int> { };
			rowCount = 0;

			int target = 0; // index of the column in the table
			int offset = 0;
			int lastRow = columns[0].Count - 1; // index to end of row
			for (int source = 0; source <= columns.Count - 1; source++)
			{
				int kind = 0; // 0:unknown; 1:text; 2:numeric; 3 datetime
				if (columnTypes.ContainsKey(source))
				{
					if (columnTypes[source] == NativeLoader.ResolveString(13860)) kind = 1;
					else if (columnTypes[source] == NativeLoader.ResolveString(13872)) kind = 2;
					else if (columnTypes[source].StartsWith(NativeLoader.ResolveString(13888))) kind = 3;
					else if (columnTypes[source] == NativeLoader.ResolveString(13902)) kind = -1;
				}

				if (kind == 0)
				{
					int firstRow = offset;
					int endRow = lastRow;
					if (hasHeader) firstRow++;
					if (endRow > MaxTypeDetectionRows) endRow = MaxTypeDetectionRows;
					// Rows past the end read as null through ElementAtOrDefault and count as
					// empty.
					if (endRow > columns[source].Count) endRow = columns[source].Count - 1;
					for (int row = firstRow; row <= endRow; row++)
					{
						string value = columns[source].ElementAtOrDefault(row);
						int valueKind = 0; // 0:unknown; 1:text; 2:numeric; 3 datetime
						if (!(string.IsNullOrEmpty(value)))
						{
							valueKind = 1; // 1: text

							// A date in dateFormat is tried first. A number parsed with
							// NumberStyles.Any then counts only if its text does not start with
							// '0', so "0" and "0.5" are text here, unlike in IsNumeric.
							if (ToNullableDate(value, dateFormat).HasValue) valueKind = 3; // 3: datetime
							else if (ToNullableDouble(value, numberFormat).HasValue && value[0] != '0') valueKind = 2; // 2: double

							if (valueKind != 0)
							{
								switch (kind)
								{
									case 0:
										if (valueKind == 2) kind = 2;
										else if (valueKind == 3) kind = 3;
										else kind = 1;
										break;
									case 1:
										break;
									case 2:
										if (valueKind != 2) kind = 1;
										break;
									case 3:
										if (valueKind != 3) kind = 1;
										break;
								}
							}
							if (kind == 1) break;
						}
					}
				}
				
				// Columns left at 0 or forced to -1 are dropped; target only advances for kept
				// columns.
				if (kind > 0)
				{
					ColumnKinds.Add(target, kind);
					int beginAt = offset;
					if (hasHeader) beginAt += 1;
					int length = 1 + (lastRow - beginAt);

					if (kind == 1)
					{
						string[] texts = new string[length];
						for (int row = beginAt; row <= lastRow; row++)
						{
							texts[row - beginAt] = columns[source][row];
						}
						StringColumns.Add(target, texts);
						stringColumnCount = StringColumns.Count;
						if (texts.Length > rowCount)
						{
							rowCount = texts.Length;
						}
					}
					else if (kind == 2)
					{
						double?[] numbers = new double?[length];
						for (int row = beginAt; row <= lastRow; row++)
						{
							string text = columns[source][row];
							numbers[row - beginAt] = ToNullableDouble(text, numberFormat);
						}
						NumericColumns.Add(target, numbers);
						numericColumnCount = NumericColumns.Count;
						if (numbers.Length > rowCount)
						{
							rowCount = numbers.Length;
						}
					}
					else if (kind == 3)
					{
						DateTime?[] dates = new DateTime?[length];
						string format = dateFormat;
						if (columnTypes.ContainsKey(source) && columnTypes[source].StartsWith(NativeLoader.ResolveString(13914)))
						{
							format = columnTypes[source].Substring(5);
						}
						for (int row = beginAt; row <= lastRow; row++)
						{
							string text = columns[source][row];
							dates[row - beginAt] = ToNullableDate(text, format);
						}
						DateColumns.Add(target, dates);
						dateColumnCount = DateColumns.Count;
						if (dates.Length > rowCount)
						{
							rowCount = dates.Length;
						}
					}

					string header = columns[source][0];
					if (hasHeader && header != null && !"".Equals(header))
					{
						ColumnNames.Add(target, header.ToString().Trim());
					}
					else
					{
						ColumnNames.Add(target, NativeLoader.ResolveString(13928) + GetColumnLabel(source));
					}

					columnCount = ColumnNames.Count;

					target++;
				}
			}
		}

		/// <summary>
		/// Works as ParseBracketedRows does for plain lines: the first line always gives the
		/// headers and every further line a row, with values split at each comma.
		/// </summary>
		internal void ParseCsvLines(List<string> csv)
		{
			if (csv != null && csv.Count > 0)
			{
				List<string> headers = new List<string>();
				int row = 0;
				foreach (string line in csv)
				{
					if (headers.Count == 0)
					{
						// header
						foreach (string value in line.Split(','))
						{
							if (value.StartsWith("\"") && value.EndsWith("\""))
								headers.Add(value.Substring(1, value.Length - 2));
							else
								headers.Add(value);
						}
					}
					else
					{
						int column = 0;
						// data
						foreach (string value in line.Split(','))
						{
							if (value.StartsWith("\"") && value.EndsWith("\""))
							{
								if (column >= columnCount)
								{
									string[] texts = new string[csv.Count - 1];
									if (headers.Count > column)
										addColumn(texts, headers[column]);
									else
										addColumn(texts, "Column" + GetColumnLabel(column));
								}
								if (ColumnKinds[column] == 1)
								{
									StringColumns[column][row] = value;
								}
							}
							else
							{
								if (column >= columnCount)
								{
									double?[] numbers = new double?[csv.Count - 1];
									if (headers.Count > column)
										addColumn(numbers, headers[column]);
									else
										addColumn(numbers, "Column" + GetColumnLabel(column));
								}
								if (ColumnKinds[column] == 2)
								{
									double number;
									bool parsed = double.TryParse(value, out number);
									if (parsed)
										NumericColumns[column][row] = number;
								}
								else
								{
									StringColumns[column][row] = value;
								}
							}

							column++;
						}
						row++;
					}
				}
			}
		}

		internal void EnumerateLines(List<string> lines)
		{
			foreach (string line in lines)
			{
			}
		}

		/// <summary>
		/// Reads a delimited file through StreamReader and splits it as SplitCsvRecords splits a
		/// list of lines. It returns an empty list at once when the first line is empty or missing.
		/// A quoted value still open at the end of the file is kept from after its opening quote to
		/// the line's end. Exceptions, such as a missing file, are swallowed and give the columns
		/// read so far.
		/// </summary>
		internal static List<List<string>> ReadCsvFile(object path, object delimiter, object format, bool firstOption, bool secondOption)
		{
			List<List<string>> columns = new List<List<string>>(); // source array (grid)
			char quote = '"';
			string quoteText = NativeLoader.ResolveString(13988);

			char[] separator = ((string)delimiter).ToCharArray(); // object delimiter
			int separatorLength = separator.Length;
			try
			{
				int columnTotal = 0;

				// A StreamReader opened on a path detects the encoding from a byte order mark and
				// otherwise reads UTF-8.
				using (StreamReader reader = new StreamReader((string)path))
				{
					int recordIndex = 0;
					bool pastFirstRecord = false;

					string line = reader.ReadLine();
					if (string.IsNullOrEmpty(line))
					{
						return columns;
					}

					char[] chars = line.ToCharArray();
					int length = chars.Length;
					int fieldStart = 0;
					int column = 0;
					bool outsideQuotes = true;
					bool done = false;
					while (!done)
					{
						for (int position = 0; position < length; position++)
						{
							if (chars[position] == quote) outsideQuotes = !outsideQuotes;

							int matched = 0;
							while (outsideQuotes && matched < separatorLength && position + matched < length && chars[position + matched] == separator[matched])
							{
								matched++;
								if (matched == separatorLength)
								{
									while (column >= columnTotal)
									{
										columns.Add(new List<string>());
										columnTotal++;
										if (pastFirstRecord)
										{
											// Pads a column first seen in record n (counted from
											// 0) with n nulls before its value is added. Records
											// are counted by reads, not by source lines.
											for (int pad = 0; pad < recordIndex; pad++)
											{
												columns[column].Add(null);
											}
										}
									}

									if (position > fieldStart)
									{
										if (chars[fieldStart] == quote && chars[position - 1] == quote)
										{
											string value = new string(chars, fieldStart + 1, position - fieldStart - 2).Replace(quoteText + quoteText, quoteText);
											columns[column].Add(value);
											outsideQuotes = true;
										}
										else
										{
											columns[column].Add(new string(chars, fieldStart, position - fieldStart));
										}
									}
									else
									{
										columns[column].Add(null);
									}

									column++;
									position = position + separatorLength - 1;
									fieldStart = position + 1;
								}
							}

							// remnant
							if (position + 1 == length) // last of the last
							{

								while (column >= columnTotal)
								{
									columns.Add(new List<string>());
									columnTotal++;
									if (pastFirstRecord)
									{
										for (int pad = 0; pad < recordIndex; pad++)
										{
											columns[column].Add(null);
										}
									}
								}

								if (fieldStart + 1 >= length || chars[fieldStart] != quote || (chars[fieldStart] == quote && chars[length - 1] == quote))
								{
									if (fieldStart + 1 > length)
									{
										columns[column].Add(null);
									}
									else if (chars[fieldStart] != quote)
									{
										columns[column].Add(new string(chars, fieldStart, length - fieldStart));
									}
									else
									{
										string value = new string(chars, fieldStart + 1, length - fieldStart - 2).Replace(quoteText + quoteText, quoteText);
										columns[column].Add(value);
										outsideQuotes = true;
									}
								}
								else
								{
									// continue on next row till pair closed
									string next = reader.ReadLine();
									// At the end of the file a field left open ends as it stands.
									if (next == null)
									{
										columns[column].Add(new string(chars, fieldStart + 1, length - fieldStart - 1));
										// break leaves the scan of this line; the padding and the
										// Peek check then end the loop.
										break;
									}
									line = line + System.Environment.NewLine + next;
									chars = line.ToCharArray();
									length = chars.Length;
								}
							}
						}
						// A column this record did not reach gets a null, so every column keeps
						// one value a record.
						foreach (List<string> values in columns)
						{
							if (values.Count <= recordIndex) values.Add(null);
						}
						// Peek looks ahead for more input. An empty line in the middle reads as a
						// record with a null in each column.
						if (reader.Peek() >= 0) // not EOF
						{
							line = reader.ReadLine();
							if (line == null) line = "";
							chars = line.ToCharArray();
							length = chars.Length;
							fieldStart = 0;
							column = 0;
							recordIndex += 1;
							pastFirstRecord = true;
						}
						else
						{
							done = true;
						}
					}
				}
			}
			catch
			{

			}
			return columns;
		}

		internal static int ColumnLettersToIndex(object letters)
		{
			// "A" gives 0, and "AB" gives 27.
			return ColumnLettersToNumber(letters) - 1; // To make zero-based indexes
		}

		internal static int ColumnLettersToNumber(object letters)
		{
			// Reads the letters as base 26 with A as 1, from the right: "AB" is 1×26 + 2 = 28.
			// Case does not matter, more than three letters give 0, and other characters still
			// count by their code minus 64.
			int number = 0;
			string upper = ((string)letters).ToUpper();
			if (((string)letters).Length > 3)
				return 0;

			for (int position = upper.Length - 1; position >= 0; position--)
			{
				char letter = upper[position];
				int value = letter - 64;
				number += value * (int)Math.Pow(26, upper.Length - (position + 1));
			}
			return number;
		}

		internal static string GetColumnLabel(int index) //zero based
		{
			// 0 gives "A", 25 gives "Z", and 26 gives "AA".
			return ToColumnLetters(index + 1);
		}

		internal static string ToColumnLetters(int number) // gets letters for a column number
		{
			// Bijective base 26: each step takes (n-1) mod 26 as the letter and divides what is
			// left. Example 28: 27 mod 26 is 1, giving "B", which leaves (28-2)/26 = 1, giving
			// "A", so the result is "AB". Zero or less gives an empty string.
			string letters = "";
			int remaining = number;
			while (remaining > 0)
			{
				int digit = (remaining - 1) % 26; //Alphabet characters count
				char letter = (char)(digit + 65);
				letters = letter + letters;
				remaining = (remaining - (digit + 1)) / 26;
			}
			return letters;
		}

		private static string FormatDouble(double? o)
		{
			// Null formats as an empty string, and other values format with the current culture.
			return !o.HasValue ? string.Empty : o.ToString();
		}

		private static string FormatDate(DateTime? o)
		{
			return !o.HasValue ? string.Empty : o.ToString();
		}

		private static void InitializeInstance(ColumnTable table)
		{
		}

		private static object GetCellValue(object[,] grid, int row, int column)
		{
			// Indexes the grid with its own bounds, so callers pass indices between GetLowerBound
			// and GetUpperBound.
			return grid[row, column];
		}
	}
}

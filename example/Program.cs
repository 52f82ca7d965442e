// Example host: does the spreadsheet host's part and no more. It creates the connector, fills
// _variables from name=value arguments (a repeated name makes a list), calls the named method and
// prints what comes back: a function list line by line, or a result table tab separated.
// Usage: example.exe METHOD [name=value ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace example
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms wants a single-threaded apartment on the thread that shows its windows,
        /// and the connector's helpers show message boxes and forms.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // Exit code 2 means a bad command line (no method, an argument with no name, an
            // unknown method); 0 means a result was printed.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: example.exe METHOD [name=value ...]");
                return 2;
            }

            belveVia.belveVia connector = new belveVia.belveVia();
            Dictionary<string, object> variables = new Dictionary<string, object>();
            foreach (string argument in args.Skip(1))
            {
                int equals = argument.IndexOf('=');
                // This rejects both a missing '=' (-1) and an empty name ("=x" gives 0). An empty
                // value is allowed: "a=" stores "".
                if (equals <= 0)
                {
                    Console.Error.WriteLine("not name=value: " + argument);
                    return 2;
                }
                string name = argument.Substring(0, equals);
                string value = argument.Substring(equals + 1);
                object old;
                // The first value stays a plain string and a second one turns it into a list in
                // argument order, so "a=1 a=2 a=3" gives ["1", "2", "3"].
                if (!variables.TryGetValue(name, out old))
                    variables[name] = value;
                else if (old is List<string>)
                    ((List<string>)old).Add(value);
                else
                    variables[name] = new List<string> { (string)old, value };
            }
            connector._variables = variables;

            object result;
            switch (args[0])
            {
                case "RunWizardAccounts": result = connector.RunWizardAccounts(new List<string>()); break;
                case "RunWizardCoreReports": result = connector.RunWizardCoreReports(new List<string>()); break;
                case "RunWizardMCFReports": result = connector.RunWizardMCFReports(new List<string>()); break;
                case "RunFunctionAccounts": result = connector.RunFunctionAccounts(""); break;
                case "RunFunctionCoreReports": result = connector.RunFunctionCoreReports(""); break;
                case "RunFunctionMCFReports": result = connector.RunFunctionMCFReports(""); break;
                default:
                    Console.Error.WriteLine("unknown method: " + args[0]);
                    return 2;
            }
            Print(result);
            return 0;
        }

        private static void Print(object result)
        {
            if (result == null)
            {
                Console.WriteLine("(nothing came back)");
                return;
            }
            List<string> lines = result as List<string>;
            if (lines != null)
            {
                foreach (string line in lines)
                    Console.WriteLine(line);
                return;
            }
            object[] parts = result as object[];
            // Anything other than a string list or an array of at least five parts is printed
            // through its ToString.
            if (parts == null || parts.Length < 5)
            {
                Console.WriteLine(result);
                return;
            }

            // ColumnTable.objects(): kinds (1 text, 2 number, 3 date), names, text, numbers, dates.
            Dictionary<int, int> kinds = (Dictionary<int, int>)parts[0];
            Dictionary<int, string> names = (Dictionary<int, string>)parts[1];
            Dictionary<int, string[]> texts = (Dictionary<int, string[]>)parts[2];
            Dictionary<int, double?[]> numbers = (Dictionary<int, double?[]>)parts[3];
            Dictionary<int, DateTime?[]> dates = (Dictionary<int, DateTime?[]>)parts[4];
            // Columns are ordered by the keys of kinds, ascending; a column that has a name but no
            // kind is never printed.
            List<int> columns = kinds.Keys.OrderBy(c => c).ToList();

            Console.WriteLine(string.Join("\t", columns.Select(c => names.ContainsKey(c) ? names[c] : "")));
            // The row count is the longest column whose kind has matching data. With a 3-row text
            // column and a 5-row number column there are 5 rows, and the last two text cells are
            // empty.
            int rows = 0;
            foreach (int c in columns)
            {
                Array values = kinds[c] == 1 && texts.ContainsKey(c) ? (Array)texts[c]
                    : kinds[c] == 2 && numbers.ContainsKey(c) ? (Array)numbers[c]
                    : kinds[c] == 3 && dates.ContainsKey(c) ? (Array)dates[c] : null;
                if (values != null) rows = Math.Max(rows, values.Length);
            }
            for (int row = 0; row < rows; row++)
                Console.WriteLine(string.Join("\t", columns.Select(c => Cell(kinds[c], c, row, texts, numbers, dates))));
        }

        /// <summary>
        /// Gives an empty cell for an unknown kind, a column with no data, a row past the column's
        /// end, or a null value. Numbers use the invariant culture, so 1234.5 prints as "1234.5"
        /// and never "1234,5".
        /// </summary>
        private static string Cell(int kind, int column, int row, Dictionary<int, string[]> texts, Dictionary<int, double?[]> numbers, Dictionary<int, DateTime?[]> dates)
        {
            if (kind == 1 && texts.ContainsKey(column) && row < texts[column].Length)
                return texts[column][row] ?? "";
            if (kind == 2 && numbers.ContainsKey(column) && row < numbers[column].Length && numbers[column][row].HasValue)
                return numbers[column][row].Value.ToString(CultureInfo.InvariantCulture);
            if (kind == 3 && dates.ContainsKey(column) && row < dates[column].Length && dates[column][row].HasValue)
            {
                DateTime date = dates[column][row].Value;
                // A date at midnight prints as "2020-01-05"; any other time prints as "2020-01-05
                // 13:45:00".
                return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return "";
        }
    }
}

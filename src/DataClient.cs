using System;
using System.Collections;
using System.Collections.Generic;

namespace belveVia
{
    /// <summary>
    /// Turns a JSON answer into a two-dimensional table.
    /// </summary>
    class DataClient
    {
        /// <summary>
        /// The array of objects under the top-level member named path becomes a table: row 0 holds
        /// the member names in the order first met, each later row one object. Text that is no JSON
        /// object, or lacks the array, gives null.
        /// </summary>
        internal object[,] JsonDecode(string json, string path, string x)
        {
            Hashtable data;
            try
            {
                data = belveVia.ParseJson(json) as Hashtable;
            }
            catch (Exception)
            {
                return null;
            }
            ArrayList items = data == null ? null : data[path] as ArrayList;
            if (items == null)
                return null;
            List<string> names = new List<string>();
            foreach (object item in items)
                if (item is Hashtable)
                    foreach (string name in ((Hashtable)item).Keys)
                        if (!names.Contains(name))
                            names.Add(name);
            object[,] table = new object[items.Count + 1, names.Count];
            for (int column = 0; column < names.Count; column++)
            {
                table[0, column] = names[column];
                for (int row = 0; row < items.Count; row++)
                    if (items[row] is Hashtable)
                        table[row + 1, column] = ((Hashtable)items[row])[names[column]];
            }
            return table;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using System.Runtime.CompilerServices;

namespace belveVia
{
    public partial class belveVia
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal HitParameters[] BuildItems()
        {
            string text = (string)ConcatTwo(GetBaseDirectory(GetAppDomain()), Bootstrap.NativeLoader.ResolveString(10044));
            // Without the metadata file there are no fields to offer or map.
            if (!FileExists(text))
            {
                return new HitParameters[0];
            }
            // The two resolved strings are passed as the reader's separator arguments. The file is
            // read whole into rows of cells.
            List<List<string>> list = ColumnTable.ReadCsvFile(text, Bootstrap.NativeLoader.ResolveString(10140), Bootstrap.NativeLoader.ResolveString(10146), false, false);
            List<string> list2 = list[0];
            int count = list2.Count;
            List<HitParameters> list3 = new List<HitParameters>();
            // Column 0 holds the row keys, so there is one record per remaining header column.
            // The reader pads a short line with nulls, so every row has as many cells as the header.
            for (int i = 1; i < count; i++)
            {
                list3.Add(new HitParameters());
            }
            // The header row is checked too. Rows whose key matches no label are ignored, and a
            // repeated key overwrites the earlier values.
            foreach (List<string> list4 in list)
            {
                string key = list4[0];
                // This first label uses a different comparison from the others that follow.
                if (TextValueEquals(key, Bootstrap.NativeLoader.ResolveString(10166)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldId(list3[j - 1], list4[j]);
                    }
                }
                else if (TextEquals(key, Bootstrap.NativeLoader.ResolveString(10174)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldKind(list3[j - 1], list4[j]);
                    }
                }
                else if (TextEquals(key, Bootstrap.NativeLoader.ResolveString(10186)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldFourthText(list3[j - 1], list4[j]);
                    }
                }
                else if (TextEquals(key, Bootstrap.NativeLoader.ResolveString(10206)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldGroup(list3[j - 1], list4[j]);
                    }
                }
                else if (TextEquals(key, Bootstrap.NativeLoader.ResolveString(10220)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldStatus(list3[j - 1], list4[j]);
                    }
                }
                else if (TextEquals(key, Bootstrap.NativeLoader.ResolveString(10236)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldName(list3[j - 1], list4[j]);
                    }
                }
                else if (TextEquals(key, Bootstrap.NativeLoader.ResolveString(10252)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldDescription(list3[j - 1], list4[j]);
                    }
                }
                else if (TextEquals(key, Bootstrap.NativeLoader.ResolveString(10278)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldEighthText(list3[j - 1], list4[j]);
                    }
                }
                else if (TextEquals(key, Bootstrap.NativeLoader.ResolveString(10316)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldRepeatCount(list3[j - 1], list4[j]);
                    }
                }
                else if (TextEquals(key, Bootstrap.NativeLoader.ResolveString(10352)))
                {
                    for (int j = 1; j < count; j++)
                    {
                        SetFieldTenthText(list3[j - 1], list4[j]);
                    }
                }
            }
            List<string> seen = new List<string>();
            for (int i = 1; i < count; i++)
            {
                HitParameters item = list3[i - 1];
                // Tagging runs before the duplicate check, so the tagged value is what gets
                // compared and recorded.
                if (TextValueEquals(GetFieldStatus(item), Bootstrap.NativeLoader.ResolveString(10402)))
                {
                    SetFieldName(item, ConcatTwo(GetFieldName(item), Bootstrap.NativeLoader.ResolveString(10426)));
                }
                // A value seen earlier gets a suffix once, and the suffixed form is what goes into
                // the seen list.
                if (seen.Contains((string)GetFieldName(item)))
                {
                    SetFieldName(item, ConcatTwo(GetFieldName(item), Bootstrap.NativeLoader.ResolveString(10454)));
                }
                seen.Add((string)GetFieldName(item));
            }
            // Walks backwards so that RemoveAt only shifts records already handled. Copies are
            // appended past the range being walked, so a copy is never treated as a template
            // itself.
            for (int index = count - 1; index >= 1; index--)
            {
                HitParameters template = list3[index - 1];
                string repeatText = (string)GetFieldRepeatCount(template);
                if (IsEmptyText(repeatText))
                {
                    continue;
                }
                int repeatCount = 0;
                // Text that is not a number, and counts of zero or below, leave the template in
                // place unexpanded.
                if (!int.TryParse(repeatText, out repeatCount) || repeatCount <= 0)
                {
                    continue;
                }
                for (int n = 1; n <= repeatCount; n++)
                {
                    string number = n.ToString();
                    // Single-digit numbers get a prefix: 7 becomes prefix+"7", while 10 and above
                    // are used as they are.
                    if (GetTextLength(number) == 1)
                    {
                        number = (string)ConcatTwo(Bootstrap.NativeLoader.ResolveString(10460), number);
                    }
                    HitParameters copy = new HitParameters();
                    SetFieldId(copy, ReplaceText(GetFieldId(template), Bootstrap.NativeLoader.ResolveString(10466), number));
                    SetFieldKind(copy, GetFieldKind(template));
                    SetFieldFourthText(copy, GetFieldFourthText(template));
                    SetFieldGroup(copy, GetFieldGroup(template));
                    SetFieldStatus(copy, GetFieldStatus(template));
                    // Only the first placeholder found is replaced. If neither is present, a
                    // separator and the number are appended, so each copy still gets a distinct
                    // name.
                    if (TextContains(GetFieldName(template), Bootstrap.NativeLoader.ResolveString(10474)))
                    {
                        SetFieldName(copy, ReplaceText(GetFieldName(template), Bootstrap.NativeLoader.ResolveString(10482), number));
                    }
                    else if (TextContains(GetFieldName(template), Bootstrap.NativeLoader.ResolveString(10490)))
                    {
                        SetFieldName(copy, ReplaceText(GetFieldName(template), Bootstrap.NativeLoader.ResolveString(10496), number));
                    }
                    else
                    {
                        SetFieldName(copy, ConcatThree(GetFieldName(template), Bootstrap.NativeLoader.ResolveString(10502), number));
                    }
                    SetFieldDescription(copy, ReplaceText(GetFieldDescription(template), Bootstrap.NativeLoader.ResolveString(10508), number));
                    SetFieldEighthText(copy, GetFieldEighthText(template));
                    list3.Add(copy);
                }
                // The template is dropped and its copies sit at the end, so expanded records lose
                // their original column order.
                list3.RemoveAt(index - 1);
            }
            return list3.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetNullText()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WaitForInterval()
        {
            int num;
            num = 105;
            // Sleeps only for what is left of 105 ms since the last call. For example, if 40 ms
            // have passed it sleeps 65 ms, and past 105 ms it does not sleep.
            if ((num -= (int)GetNow().Subtract(this.startTime).TotalMilliseconds) > 0)
            {
                Thread.Sleep(num);
            }
            // The timestamp is taken after any sleep, so the next gap is measured from this
            // request.
            this.startTime = GetNow();
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoNothing(string value, int start, int next, string text)
        {
        }
    }
}

/*
 * Wraps single framework calls and calls into other project types in static helpers of the partial
 * class belveVia. Each helper takes its arguments as object, casts them to the concrete type, and
 * forwards exactly one call or property access, returning the result as object or as a value type.
 * The helpers keep no state and need no call order, except the enumerator trio, which must be used
 * as MoveNext then Current. A wrong argument type throws InvalidCastException at the cast, before
 * the wrapped member runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace belveVia
{
    public partial class belveVia
    {
        /// <summary>
        /// NoInlining keeps each of these wrappers as its own method and stack frame instead of
        /// letting the JIT fold it into the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessPendingMessages()
        {
            // DoEvents handles every window message queued on the calling thread before returning,
            // so event handlers can run reentrantly in the middle of the caller's loop.
            Application.DoEvents();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult GetDialogResult(object b)
        {
            // Reads None until a button or code on the form sets DialogResult.
            return ((Form)b).DialogResult;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRowCount(object b)
        {
            return ((ColumnTable)b).GetMaxRowCount();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MergeTables(object b, object c)
        {
            // b is the receiver and c the argument, so swapping them copies in the other
            // direction.
            return ((ColumnTable)b).CopyTable((ColumnTable)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object b)
        {
            return ((Exception)b).Message;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HashtableContainsKey(object b, object c)
        {
            // Hashtable.ContainsKey throws ArgumentNullException when c is null instead of
            // returning false.
            return ((Hashtable)b).ContainsKey(c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArrayListEnumerator(object b)
        {
            // The returned enumerator starts before the first element, and changing the ArrayList
            // afterwards makes its next MoveNext throw InvalidOperationException.
            return ((ArrayList)b).GetEnumerator();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnumeratorCurrent(object b)
        {
            // Reading Current before the first MoveNext, or after MoveNext has returned false,
            // throws InvalidOperationException for an ArrayList enumerator.
            return ((IEnumerator)b).Current;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object b)
        {
            // ToLower uses the current thread culture, so the same input can lower-case
            // differently under different cultures.
            return ((string)b).ToLower();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNextEnumerator(object b)
        {
            return ((IEnumerator)b).MoveNext();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentCulture()
        {
            return Thread.CurrentThread.CurrentCulture;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ParseExactDate(object b, object c, object e)
        {
            // The text must match the format exactly or FormatException is thrown; for example
            // "2012-03-05" with "yyyy-MM-dd" gives 5 March.
            return DateTime.ParseExact((string)b, (string)c, (IFormatProvider)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDateAfter(DateTime b, DateTime c)
        {
            // Strictly greater, so two equal dates give false; only ticks are compared, not
            // DateTimeKind.
            return b > c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SendEventHit(object b)
        {
            return WebRequestHelper.SendEventHit(b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryJsonValue(object b, object c)
        {
            return WebRequestHelper.QueryJsonValue(b, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExecuteRequest(object b, object c, object e, object o)
        {
            return WebRequestHelper.ExecuteRequest(b, c, e, o);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeJson(object b, object c, object e, object o)
        {
            // The three string casts run before JsonDecode, so a non-string argument fails here,
            // while null strings pass through to JsonDecode.
            return ((DataClient)b).JsonDecode((string)c, (string)e, (string)o);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetArrayLength(object b, int c)
        {
            // c selects the dimension: a 3 by 4 array gives 3 for c = 0 and 4 for c = 1, and c
            // outside 0 to Rank minus 1 throws IndexOutOfRangeException.
            return ((Array)b).GetLength(c);
        }
        /// <summary>
        /// A null c is allowed by the cast and stores null in KeyText.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordKey(object b, object c)
        {
            ((TrackingSettings)b).KeyText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordValue(object b, object c)
        {
            ((TrackingSettings)b).ValueText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordLabel(object b, object c)
        {
            ((TrackingSettings)b).LabelText = (string)c;
        }
        /// <summary>
        /// The HitParameters setters below follow the same pattern, each storing the cast string,
        /// null included, into one property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldName(object b, object c)
        {
            ((HitParameters)b).Name = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndsWithString(object b, object c)
        {
            // EndsWith(string) compares under the current culture and throws ArgumentNullException
            // when c is null.
            return ((string)b).EndsWith((string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldId(object b, object c)
        {
            ((HitParameters)b).Id = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldKind(object b, object c)
        {
            ((HitParameters)b).Kind = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldFourthText(object b, object c)
        {
            ((HitParameters)b).FourthText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldGroup(object b, object c)
        {
            ((HitParameters)b).Group = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldStatus(object b, object c)
        {
            ((HitParameters)b).Status = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldDescription(object b, object c)
        {
            ((HitParameters)b).Description = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldEighthText(object b, object c)
        {
            ((HitParameters)b).EighthText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldRepeatCount(object b, object c)
        {
            ((HitParameters)b).RepeatCount = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldTenthText(object b, object c)
        {
            ((HitParameters)b).TenthText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldGroup(object b)
        {
            return ((HitParameters)b).Group;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldId(object b)
        {
            return ((HitParameters)b).Id;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldRepeatCount(object b)
        {
            // RepeatCount is held as text, so it is returned unparsed.
            return ((HitParameters)b).RepeatCount;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldKind(object b)
        {
            return ((HitParameters)b).Kind;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldFourthText(object b)
        {
            return ((HitParameters)b).FourthText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldDescription(object b)
        {
            return ((HitParameters)b).Description;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFieldEighthText(object b)
        {
            return ((HitParameters)b).EighthText;
        }
        /// <summary>
        /// Later items shift down by one: removing index 1 from three items moves the old index 2
        /// to index 1, and c outside 0 to Count minus 1 throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveFieldAt(object b, int c)
        {
            ((List<HitParameters>)b).RemoveAt(c);
        }
        /// <summary>
        /// Write adds no line terminator; WriteNewLine below ends the line with the writer's
        /// NewLine string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteText(object b, object c)
        {
            ((TextWriter)b).Write((string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteNewLine(object b)
        {
            ((TextWriter)b).WriteLine();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReplaceFile(object b, object c, object e)
        {
            // b is the source, c the destination that must already exist, and e the backup path;
            // the source file is gone afterwards and null for e keeps no backup.
            File.Replace((string)b, (string)c, (string)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveFile(object b, object c)
        {
            // On .NET Framework this throws IOException if the destination file c already exists.
            File.Move((string)b, (string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan SubtractDates(DateTime b, DateTime c)
        {
            // The result is negative when b is earlier than c; 10:05 minus 10:00 gives five
            // minutes.
            return b - c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SleepThread(int b)
        {
            // Blocks the calling thread for b milliseconds, and on a UI thread no messages are
            // handled meanwhile; -1 waits forever and other negative values throw.
            Thread.Sleep(b);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentAssembly()
        {
            // Returns the assembly that contains this helper class.
            return Assembly.GetExecutingAssembly();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyFullName(object b)
        {
            return ((Assembly)b).FullName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyVersion(object b)
        {
            // Expects an AssemblyName, not the Assembly from GetCurrentAssembly; passing that
            // Assembly throws InvalidCastException.
            return ((AssemblyName)b).Version;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object b)
        {
            // Each element is turned into text with ToString and null elements add nothing, so {
            // "v", 1, null } gives "v1".
            return string.Concat((object[])b);
        }
    }
}

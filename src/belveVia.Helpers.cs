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
        /// Every helper takes object and casts inside, so a wrong argument type fails only at run
        /// time with InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessPendingMessages()
        {
            // Pumps the UI message queue on the calling thread, so event handlers may run again
            // before this returns.
            Application.DoEvents();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult GetDialogResult(object b)
        {
            return ((Form)b).DialogResult;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetNodeCount(object b)
        {
            return ((ColumnTable)b).GetMaxRowCount();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MergeNodes(object b, object c)
        {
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
            // A null key throws ArgumentNullException instead of returning false.
            return ((Hashtable)b).ContainsKey(c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArrayListEnumerator(object b)
        {
            return ((ArrayList)b).GetEnumerator();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnumeratorCurrent(object b)
        {
            // Current is only valid after MoveNext has returned true.
            return ((IEnumerator)b).Current;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object b)
        {
            // ToLower uses the current culture, so results can differ between machines for the
            // same input.
            return ((string)b).ToLower();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNextEnumerator(object b)
        {
            // MoveNext throws InvalidOperationException if the ArrayList changed since the
            // enumerator was taken.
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
            // The text must match the format exactly, or FormatException is thrown. A null text or
            // format throws ArgumentNullException.
            return DateTime.ParseExact((string)b, (string)c, (IFormatProvider)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDateAfter(DateTime b, DateTime c)
        {
            // Strict comparison, so equal dates give false. Only ticks are compared, and
            // DateTimeKind is ignored.
            return b > c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SerializeSingle(object b)
        {
            return WebRequestHelper.SendEventHit(b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SerializePair(object b, object c)
        {
            return WebRequestHelper.QueryJsonValue(b, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SerializeQuad(object b, object c, object e, object o)
        {
            return WebRequestHelper.ExecuteRequest(b, c, e, o);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeJson(object b, object c, object e, object o)
        {
            return ((DataClient)b).JsonDecode((string)c, (string)e, (string)o);
        }
        #region decl
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetArrayLength(object b, int c)
        {
            // The dimension must lie in 0..Rank-1, or IndexOutOfRangeException is thrown.
            return ((Array)b).GetLength(c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordTitle(object b, object c)
        {
            ((TrackingSettings)b).KeyText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordCategory(object b, object c)
        {
            ((TrackingSettings)b).ValueText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordLabel(object b, object c)
        {
            ((TrackingSettings)b).LabelText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitTitle(object b, object c)
        {
            ((HitParameters)b).PrimaryText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndsWithString(object b, object c)
        {
            // Compares with the current culture. A null suffix throws ArgumentNullException.
            return ((string)b).EndsWith((string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitUrl(object b, object c)
        {
            ((HitParameters)b).SecondaryText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitReferrer(object b, object c)
        {
            ((HitParameters)b).TertiaryText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitHostName(object b, object c)
        {
            ((HitParameters)b).FourthText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitPath(object b, object c)
        {
            ((HitParameters)b).FifthText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitQuery(object b, object c)
        {
            ((HitParameters)b).SixthText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitAgent(object b, object c)
        {
            ((HitParameters)b).SeventhText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitKey(object b, object c)
        {
            ((HitParameters)b).EighthText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitValue(object b, object c)
        {
            ((HitParameters)b).NinthText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPageHitNote(object b, object c)
        {
            ((HitParameters)b).TenthText = (string)c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPageHitPath(object b)
        {
            return ((HitParameters)b).FifthText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPageHitUrl(object b)
        {
            return ((HitParameters)b).SecondaryText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPageHitValue(object b)
        {
            return ((HitParameters)b).NinthText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPageHitReferrer(object b)
        {
            return ((HitParameters)b).TertiaryText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPageHitHostName(object b)
        {
            return ((HitParameters)b).FourthText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPageHitAgent(object b)
        {
            return ((HitParameters)b).SeventhText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPageHitKey(object b)
        {
            return ((HitParameters)b).EighthText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemovePageHitAt(object b, int c)
        {
            ((List<HitParameters>)b).RemoveAt(c);
        }
        #endregion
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
            // The destination must already exist. The source is removed, and a null backup path
            // skips the backup.
            File.Replace((string)b, (string)c, (string)e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveFile(object b, object c)
        {
            // Throws IOException if the destination file already exists.
            File.Move((string)b, (string)c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan SubtractDates(DateTime b, DateTime c)
        {
            // Negative when b is earlier, e.g. 10:00 minus 10:30 gives -00:30:00.
            return b - c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SleepThread(int b)
        {
            // Blocks the calling thread. On the UI thread the window stops responding for that
            // long. Zero yields the time slice, and -1 waits forever.
            Thread.Sleep(b);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentAssembly()
        {
            // NoInlining matters here, because GetExecutingAssembly reports the assembly whose
            // code is running. This method therefore always yields this connector's assembly,
            // whoever calls it.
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
            // Takes an AssemblyName, not an Assembly, so the result of GetCurrentAssembly must go
            // through GetName() first or the cast throws. Here it gives 1.5.1.0.
            return ((AssemblyName)b).Version;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object b)
        {
            // Null elements are treated as empty, while a null array throws.
            return string.Concat((object[])b);
        }
    }
}

/*
 * Event handlers for a Windows Forms dialog that copy entries between list controls, keep a list
 * of sort entries and show notes for a selected field. One set of handlers fills headerBox,
 * dataBox and log from the items of EntrySource and EntryCollection. The sort handlers build
 * SortList from a resolved prefix plus log's current value, and remove its selected rows. Other
 * handlers remove, from entries or headers depending on the active tab, each item whose Value
 * matches stampBox, and look up Fields by name to fill notesBox. All state lives in the form's
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace belveVia 
{
    internal partial class ConnectorForm
        : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FillFilterFieldsWithDimensions(object sender, EventArgs e)
        {
            // When leftOperand is disabled the method returns before clearing, so headerBox keeps
            // whatever it held before.
            if (!leftOperand.Enabled) { return; }
            headerBox.Items.Clear();
            // With an empty EntrySource, headerBox stays cleared and dataBox is left as it was;
            // returning here also avoids setting SelectedIndex to 0 on an empty list, which would
            // throw ArgumentOutOfRangeException.
            if (EntrySource.Items.Count <= 0) { return; }
            foreach (object item in EntrySource.Items)
            {
                headerBox.Items.Add(item);
            }
            headerBox.DisplayMember = Bootstrap.NativeLoader.ResolveString(20968);
            headerBox.ValueMember = Bootstrap.NativeLoader.ResolveString(20982);
            headerBox.SelectedIndex = 0;
            // dataBox is cleared and refilled with the same six KeyValuePair entries on each call,
            // so repeated calls do not pile up duplicates; index 0 is selected once they are in.
            dataBox.Items.Clear();
            dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(20992), Bootstrap.NativeLoader.ResolveString(21000)));
            dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(21026), Bootstrap.NativeLoader.ResolveString(21034)));
            dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(21066), Bootstrap.NativeLoader.ResolveString(21074)));
            dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(21114), Bootstrap.NativeLoader.ResolveString(21122)));
            dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(21178), Bootstrap.NativeLoader.ResolveString(21186)));
            dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(21276), Bootstrap.NativeLoader.ResolveString(21284)));
            dataBox.DisplayMember = Bootstrap.NativeLoader.ResolveString(21354);
            dataBox.ValueMember = Bootstrap.NativeLoader.ResolveString(21368);
            dataBox.SelectedIndex = 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FillSortFields(object sender, EventArgs e)
        {
            // log is rebuilt from scratch with the EntrySource items first and then the
            // EntryCollection items, so index 0 is the first EntrySource item whenever there is
            // one; an item present in both sources appears twice.
            log.Items.Clear();
            foreach (object item in EntrySource.Items)
            {
                log.Items.Add(item);
            }
            foreach (object item in EntryCollection.Items)
            {
                log.Items.Add(item);
            }
            log.DisplayMember = Bootstrap.NativeLoader.ResolveString(21378);
            log.ValueMember = Bootstrap.NativeLoader.ResolveString(21392);
            // The guard matters because EntrySource and EntryCollection may both be empty, and
            // selecting index 0 in an empty list throws.
            if (log.Items.Count > 0) { log.SelectedIndex = 0; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void LogSessionStart(object sender, EventArgs e)
        {
            // SelectedValue is null when log has no selection, and string concatenation then
            // yields just the prefix; the same entry can be appended any number of times.
            SortList.Items.Add(Bootstrap.NativeLoader.ResolveString(21402) + log.SelectedValue);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void LogSessionEnd(object sender, EventArgs e)
        {
            // Same as LogSessionStart apart from the resolved prefix.
            SortList.Items.Add(Bootstrap.NativeLoader.ResolveString(21414) + log.SelectedValue);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RemoveSorts(object sender, EventArgs e)
        {
            // Walking from the end keeps the indices still to be checked valid after RemoveAt;
            // with rows 0 to 3 and rows 1 and 3 selected, row 3 goes first and row 1 still names
            // the same item.
            for (int index = SortList.Items.Count - 1; index >= 0; index--)
            {
                if (!SortList.SelectedIndices.Contains(index)) { continue; }
                SortList.Items.RemoveAt(index);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ApplyMappings(object sender, EventArgs e)
        {
            // An empty stampBox text skips the removal below.
            string selected = stampBox.Text;
            // Resetting commentBox and calling FillDimensionList happen before any removal, and
            // RefreshControlStates runs whether or not anything was removed.
            commentBox.SelectedIndex = 0;
            FillDimensionList(null, null);
            if (!string.IsNullOrEmpty(selected))
            {
                // The conditionBox tab targets entries and any other tab targets headers; in both
                // cases every item whose Value equals the text is removed, not only the first one
                // found.
                if (activeTab.SelectedTab == conditionBox)
                {
                    for (int index = entries.Items.Count - 1; index >= 0; index--)
                    {
                        // The cast throws InvalidCastException if an item in the list is not a
                        // KeyValuePair<string, string>.
                        KeyValuePair<string, string> pair = (KeyValuePair<string, string>)entries.Items[index];
                        if (pair.Value != selected) { continue; }
                        entries.Items.RemoveAt(index);
                    }
                }
                else
                {
                    for (int index = headers.Items.Count - 1; index >= 0; index--)
                    {
                        KeyValuePair<string, string> pair = (KeyValuePair<string, string>)headers.Items[index];
                        if (pair.Value != selected) { continue; }
                        headers.Items.RemoveAt(index);
                    }
                }
            }
            RefreshControlStates();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OpenHelp(object sender, EventArgs e)
        {
            // Help.ShowHelp takes digestBox.Text as the help file path or URL to open.
            Help.ShowHelp(this, digestBox.Text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowMetricNotes(object sender, EventArgs e)
        {
            bool found = false;
            // Only the first selected item whose Value matches a field name fills notesBox; once
            // found is set, the outer loop returns, so later selections are ignored.
            foreach (KeyValuePair<string, string> pair in headers.SelectedItems)
            {
                foreach (HitParameters parameters in Fields)
                {
                    // Matching is exact, case-sensitive string equality on Name, and the first
                    // field that matches ends the inner loop.
                    if (parameters.Name != pair.Value) { continue; }
                    // notesBox shows the name on the first line and the description on the second;
                    // if no selected item matches any field, notesBox keeps its previous text.
                    notesBox.Text = parameters.Name + Environment.NewLine + parameters.Description;
                    found = true;
                    break;
                }
                if (found) { return; }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowDimensionNotes(object sender, EventArgs e)
        {
            bool found = false;
            // Same lookup as ShowMetricNotes, but driven by the selection in entries instead of
            // headers.
            foreach (KeyValuePair<string, string> pair in entries.SelectedItems)
            {
                foreach (HitParameters parameters in Fields)
                {
                    if (parameters.Name != pair.Value) { continue; }
                    notesBox.Text = parameters.Name + Environment.NewLine + parameters.Description;
                    found = true;
                    break;
                }
                if (found) { return; }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Only components is disposed here; base.Dispose still has to run afterwards.
            if (disposing) { if (components != null) { components.Dispose(); } }
            base.Dispose(disposing);
        }
    }
}

/*
 * Keeps the connector form's query options consistent and edits its field and filter lists in
 * response to control events. A named range excludes the start date, period and end date options,
 * and at most two of those three stay checked at once; each handler enables the input group for
 * its option and then calls RefreshControlStates. LoadFields fills the metric and dimension tables
 * and group boxes once from connector.BuildItems. AddFilter and RemoveFilters keep the filter list
 * so that only the first entry has no join prefix, and they show or hide the join-choice controls
 * to match.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bootstrap;

namespace belveVia
{
    internal partial class ConnectorForm : Form
    {
        /// <summary>
        /// Clears all three date options whenever the named range flag changes, checked or
        /// unchecked, then refreshes the rest of the form.
        /// </summary>
        private void OnNamedRangeChanged(object sender, EventArgs e)
        {
            StartDateEnabled.Checked = false;
            PeriodEnabled.Checked = false;
            EndDateEnabled.Checked = false;
            RefreshControlStates();
        }

        private void OnStartDateChanged(object sender, EventArgs e)
        {
            if (StartDateEnabled.Checked)
            {
                // The option checkboxes and NamedRangeEnabled exclude each other; checking any
                // option clears the flag, and SelectNamedRange sets it.
                NamedRangeEnabled.Checked = false;
                filterBox.Enabled = true;
                // Start, period and end together would over-define the range, so adding the start
                // date to an active period drops the end date.
                if (PeriodEnabled.Checked)
                    EndDateEnabled.Checked = false;
            }
            else
                filterBox.Enabled = false;

            RefreshControlStates();
        }

        private void OnPeriodChanged(object sender, EventArgs e)
        {
            if (PeriodEnabled.Checked)
            {
                NamedRangeEnabled.Checked = false;
                CountText.Enabled = true;
                IntervalList.Enabled = true;
                // With the end date already set, the period plus end date defines the range, so
                // the start date is cleared.
                if (EndDateEnabled.Checked)
                    StartDateEnabled.Checked = false;
            }
            else
            {
                CountText.Enabled = false;
                IntervalList.Enabled = false;
            }

            RefreshControlStates();
        }

        private void OnEndDateChanged(object sender, EventArgs e)
        {
            if (EndDateEnabled.Checked)
            {
                NamedRangeEnabled.Checked = false;
                advancedPanel.Enabled = true;
                // Same rule from the other side: period plus end date leaves no room for a start
                // date.
                if (PeriodEnabled.Checked)
                    StartDateEnabled.Checked = false;
            }
            else
                advancedPanel.Enabled = false;

            RefreshControlStates();
        }

        /// <summary>
        /// The six Select handlers only set the Checked flag of another control, so interacting
        /// with an input also ticks its matching option.
        /// </summary>
        private void SelectFixedStartDate(object sender, EventArgs e)
        {
            FilterEnabled.Checked = true;
        }

        private void SelectRelativeStartDate(object sender, EventArgs e)
        {
            GoalEnabled.Checked = true;
        }

        private void SelectStartDateText(object sender, EventArgs e)
        {
            SegmentEnabled.Checked = true;
        }

        private void SelectFixedEndDate(object sender, EventArgs e)
        {
            FilterSelected.Checked = true;
        }

        private void SelectRelativeEndDate(object sender, EventArgs e)
        {
            SortSelected.Checked = true;
        }

        private void SelectEndDateText(object sender, EventArgs e)
        {
            DimensionSelected.Checked = true;
        }

        /// <summary>
        /// Setting the named range flag runs OnNamedRangeChanged, which clears the date options.
        /// </summary>
        private void SelectNamedRange(object sender, EventArgs e)
        {
            NamedRangeEnabled.Checked = true;
        }

        private void AddFilter(object sender, EventArgs e)
        {
            StringBuilder text = new StringBuilder();
            // The join prefix is added only when the list already holds an entry; the first entry
            // never carries one, matching what RemoveFilters expects.
            if (FilterList.Items.Count > 0)
            {
                if (dataCheckBox.Checked)
                    text.Append(NativeLoader.ResolveString(19470));
                else
                    text.Append(NativeLoader.ResolveString(19482));
            }

            // Both headerBox and dataBox must have a selection, because each SelectedItem is
            // unboxed to a key-value pair and only its Key is written.
            KeyValuePair<string, string> header = (KeyValuePair<string, string>)headerBox.SelectedItem;
            text.Append(header.Key);
            text.Append(NativeLoader.ResolveString(19492));

            KeyValuePair<string, string> data = (KeyValuePair<string, string>)dataBox.SelectedItem;
            text.Append(data.Key);
            text.Append(NativeLoader.ResolveString(19498));
            // An entry reads as join prefix (from the second entry on), header key, separator,
            // data key, separator, then the includeEmpty text.
            text.Append(includeEmpty.Text);

            FilterList.Items.Add(text.ToString());
            FilterList.Refresh();
            // With at least one entry present, the join-choice controls become visible for the
            // next addition.
            dataCheckBox.Visible = true;
            suffixBox.Visible = true;
        }

        /// <summary>
        /// chosenMetricsPressed decides whether selected rows are removed from EntryCollection or
        /// from EntrySource.
        /// </summary>
        private void RemoveChosenFields(object sender, EventArgs e)
        {
            if (chosenMetricsPressed)
            {
                // Walking from the last index down means each RemoveAt shifts only rows already
                // checked, so selected indices still match their rows.
                for (int index = EntryCollection.Items.Count - 1; index >= 0; index--)
                {
                    if (EntryCollection.SelectedIndices.Contains(index))
                        EntryCollection.Items.RemoveAt(index);
                }
            }
            else
            {
                for (int index = EntrySource.Items.Count - 1; index >= 0; index--)
                {
                    if (EntrySource.SelectedIndices.Contains(index))
                        EntrySource.Items.RemoveAt(index);
                }
            }

            RefreshControlStates();
        }

        private void LoadFields()
        {
            // Fields acts as a cache: once set, later calls return at once and the lists built
            // below are not rebuilt or duplicated.
            if (Fields != null)
                return;

            Fields = connector.BuildItems();
            HitParameters[] parameters = Fields;
            for (int index = 0; index < parameters.Length; index++)
            {
                HitParameters parameter = parameters[index];
                // Only parameters whose Status equals the resolved string go on; the Kind check
                // then files each one as a metric or a dimension.
                if (parameter.Status != NativeLoader.ResolveString(19504))
                    continue;

                if (parameter.Kind == NativeLoader.ResolveString(19520))
                {
                    // Group names are kept once each, in the order they first appear.
                    if (!metricGroups.Contains(parameter.Group))
                        metricGroups.Add(parameter.Group);

                    // When isChecked is set, a field is listed only if its EighthText is
                    // non-empty; otherwise every field of that kind is listed.
                    if (!isChecked || !string.IsNullOrEmpty(parameter.EighthText))
                        metricFields.Add(parameter.Name, parameter.Id);
                }
                else if (parameter.Kind == NativeLoader.ResolveString(19536))
                {
                    if (!dimensionGroups.Contains(parameter.Group))
                        dimensionGroups.Add(parameter.Group);

                    if (!isChecked || !string.IsNullOrEmpty(parameter.EighthText))
                        dimensionFields.Add(parameter.Name, parameter.Id);
                }
            }

            commentBox.Items.Clear();
            // Each group box starts with one fixed leading entry, followed by the groups, and that
            // leading entry is selected.
            commentBox.Items.Add(NativeLoader.ResolveString(19558));
            foreach (string name in dimensionGroups)
                commentBox.Items.Add(name);
            commentBox.SelectedIndex = 0;

            aliasBox.Items.Clear();
            aliasBox.Items.Add(NativeLoader.ResolveString(19596));
            foreach (string key in metricGroups)
                aliasBox.Items.Add(key);
            aliasBox.SelectedIndex = 0;
        }

        private void RemoveFilters(object sender, EventArgs e)
        {
            for (int index = FilterList.Items.Count - 1; index >= 0; index--)
            {
                if (!FilterList.SelectedIndices.Contains(index))
                    continue;

                FilterList.Items.RemoveAt(index);
                // When the first entry is removed, the new first entry loses its join prefix: 4
                // characters for one prefix and 3 for the other. For example, with entries A and
                // B, where B starts with a 4-character prefix, removing A leaves B without it.
                if (index == 0 && FilterList.Items.Count > 0)
                {
                    string first = FilterList.Items[0].ToString();
                    if (first.StartsWith(NativeLoader.ResolveString(19634)))
                    {
                        FilterList.Items.RemoveAt(index);
                        FilterList.Items.Insert(0, first.Substring(4));
                    }
                    else if (first.StartsWith(NativeLoader.ResolveString(19646)))
                    {
                        FilterList.Items.RemoveAt(index);
                        FilterList.Items.Insert(0, first.Substring(3));
                    }
                }
            }

            // With no entries left there is nothing to join, so the join-choice controls are
            // hidden until AddFilter adds an entry again.
            if (FilterList.Items.Count == 0)
            {
                dataCheckBox.Visible = false;
                suffixBox.Visible = false;
            }
        }
    }
}

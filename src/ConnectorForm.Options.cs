using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bootstrap;

namespace belveVia
{
    internal partial class ConnectorForm : Form
    {
        private void UpdateButtonStates(object sender, EventArgs e)
        {
            // Clearing the three checkboxes fires their CheckedChanged handlers, which disable the
            // dependent panels before the final refresh.
            ReportEnabled.Checked = false;
            EndDateEnabled.Checked = false;
            StartDateEnabled.Checked = false;
            RefreshControlStates();
        }

        private void ApplyTrackingState(object sender, EventArgs e)
        {
            if (ReportEnabled.Checked)
            {
                // The option checkboxes and ReportEnabledFlag exclude each other; checking any
                // option clears the flag, and OnTestButtonClicked sets it.
                ReportEnabledFlag.Checked = false;
                filterBox.Enabled = true;
                // Two of the three options may be checked at once, never all three; turning one on
                // while both others are checked clears one of them.
                if (EndDateEnabled.Checked)
                    StartDateEnabled.Checked = false;
            }
            else
                filterBox.Enabled = false;

            RefreshControlStates();
        }

        private void RefreshControls(object sender, EventArgs e)
        {
            if (EndDateEnabled.Checked)
            {
                ReportEnabledFlag.Checked = false;
                SegmentText.Enabled = true;
                ViewList.Enabled = true;
                if (StartDateEnabled.Checked)
                    ReportEnabled.Checked = false;
            }
            else
            {
                SegmentText.Enabled = false;
                ViewList.Enabled = false;
            }

            RefreshControlStates();
        }

        private void UpdateAdvancedState(object sender, EventArgs e)
        {
            if (StartDateEnabled.Checked)
            {
                ReportEnabledFlag.Checked = false;
                advancedPanel.Enabled = true;
                if (EndDateEnabled.Checked)
                    ReportEnabled.Checked = false;
            }
            else
                advancedPanel.Enabled = false;

            RefreshControlStates();
        }

        private void OnOptionThreeChanged(object sender, EventArgs e)
        {
            FilterEnabled.Checked = true;
        }

        private void OnOptionTwoChanged(object sender, EventArgs e)
        {
            GoalEnabled.Checked = true;
        }

        private void OnOptionOneChanged(object sender, EventArgs e)
        {
            SegmentEnabled.Checked = true;
        }

        private void OnOptionSixChanged(object sender, EventArgs e)
        {
            FilterSelected.Checked = true;
        }

        private void OnOptionFiveChanged(object sender, EventArgs e)
        {
            SortSelected.Checked = true;
        }

        private void OnOptionFourChanged(object sender, EventArgs e)
        {
            DimensionSelected.Checked = true;
        }

        private void OnTestButtonClicked(object sender, EventArgs e)
        {
            ReportEnabledFlag.Checked = true;
        }

        private void BuildSettingsText(object sender, EventArgs e)
        {
            StringBuilder text = new StringBuilder();
            // The join prefix is added only when the list already holds an entry; the first entry
            // never carries one, matching what NormalizeValues expects.
            if (ErrorListBox.Items.Count > 0)
            {
                if (dataCheckBox.Checked)
                    text.Append(NativeLoader.ResolveString(19470));
                else
                    text.Append(NativeLoader.ResolveString(19482));
            }

            // The casts assume both boxes hold KeyValuePair items and have a selection; a null
            // SelectedItem throws here.
            KeyValuePair<string, string> header = (KeyValuePair<string, string>)headerBox.SelectedItem;
            text.Append(header.Key);
            text.Append(NativeLoader.ResolveString(19492));

            KeyValuePair<string, string> data = (KeyValuePair<string, string>)dataBox.SelectedItem;
            text.Append(data.Key);
            text.Append(NativeLoader.ResolveString(19498));
            text.Append(includeEmpty.Text);

            ErrorListBox.Items.Add(text.ToString());
            ErrorListBox.Refresh();
            dataCheckBox.Visible = true;
            suffixBox.Visible = true;
        }

        private void RemoveEmptySegments(object sender, EventArgs e)
        {
            if (isBusy)
            {
                // Reverse iteration keeps the remaining selected indices valid while items are
                // removed.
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

        private void LoadSettings()
        {
            // Metadata is fetched only once; later calls reuse the lists filled on the first load,
            // so the segment-only filter from isChecked applies as it stood then.
            if (EntryItems != null)
                return;

            EntryItems = connector.BuildItems();
            HitParameters[] parameters = (HitParameters[])EntryItems;
            for (int index = 0; index < parameters.Length; index++)
            {
                HitParameters parameter = parameters[index];
                if (parameter.Status != NativeLoader.ResolveString(19504))
                    continue;

                if (parameter.Kind == NativeLoader.ResolveString(19520))
                {
                    if (!seenKeys.Contains(parameter.Group))
                        seenKeys.Add(parameter.Group);

                    // When isChecked is set, only fields with a non-empty Segment are offered;
                    // groups are still recorded either way, so a group header may appear with no
                    // usable fields.
                    if (!isChecked || !string.IsNullOrEmpty(parameter.EighthText))
                        eventParams.Add(parameter.Name, parameter.Id);
                }
                else if (parameter.Kind == NativeLoader.ResolveString(19536))
                {
                    if (!filterNames.Contains(parameter.Group))
                        filterNames.Add(parameter.Group);

                    if (!isChecked || !string.IsNullOrEmpty(parameter.EighthText))
                        customParams.Add(parameter.Name, parameter.Id);
                }
            }

            commentBox.Items.Clear();
            // Index 0 is a fixed leading entry ahead of the group names and is selected by
            // default.
            commentBox.Items.Add(NativeLoader.ResolveString(19558));
            foreach (string name in filterNames)
                commentBox.Items.Add(name);
            commentBox.SelectedIndex = 0;

            aliasBox.Items.Clear();
            aliasBox.Items.Add(NativeLoader.ResolveString(19596));
            foreach (string key in seenKeys)
                aliasBox.Items.Add(key);
            aliasBox.SelectedIndex = 0;
        }

        private void NormalizeValues(object sender, EventArgs e)
        {
            // Walks backwards so removing an item does not shift the indices of selected items
            // still to be visited.
            for (int index = ErrorListBox.Items.Count - 1; index >= 0; index--)
            {
                if (!ErrorListBox.SelectedIndices.Contains(index))
                    continue;

                ErrorListBox.Items.RemoveAt(index);
                // Only the new head needs checking; later entries keep their joining prefix.
                if (index == 0 && ErrorListBox.Items.Count > 0)
                {
                    string first = ErrorListBox.Items[0].ToString();
                    // A joined entry carries an "AND"/"OR" style prefix; when the entry ahead of
                    // it is removed and it becomes first, the prefix is stripped (4 characters in
                    // this branch, 3 in the next) so the list never starts with a join operator.
                    if (first.StartsWith(NativeLoader.ResolveString(19634)))
                    {
                        ErrorListBox.Items.RemoveAt(index);
                        ErrorListBox.Items.Insert(0, first.Substring(4));
                    }
                    else if (first.StartsWith(NativeLoader.ResolveString(19646)))
                    {
                        ErrorListBox.Items.RemoveAt(index);
                        ErrorListBox.Items.Insert(0, first.Substring(3));
                    }
                }
            }

            // With no entries left there is nothing to join, so the join-choice controls are
            // hidden until BuildSettingsText adds an entry again.
            if (ErrorListBox.Items.Count == 0)
            {
                dataCheckBox.Visible = false;
                suffixBox.Visible = false;
            }
        }
    }
}

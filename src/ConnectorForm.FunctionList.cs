/*
 * Turns the connector form's current selections into an ordered list of text lines in
 * functionList, then sets the form's DialogResult to OK. The list begins and ends with fixed
 * resolved strings. Between them come the login, account, property and view lines, then the
 * dimension and metric id lines built by matching the two entry lists against Fields. Optional
 * lines follow for the named range, start and end values, period, filter, sort and tracking state.
 * Every literal comes from NativeLoader.ResolveString, and the AddTextParam, AddComboBoxParameter,
 * AddDatePickerParameter and AddSelectedListItems helpers append the optional parameters.
 */
using System;
using System.ComponentModel.Design;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Bootstrap;

namespace belveVia {
	internal partial class ConnectorForm : Form {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildFunctionList(string tag) {
            // Rebuilds functionList from scratch on every call, so lines from an earlier confirm
            // never carry over.
            this.functionList = new List<string>();
            this.functionList.Add(NativeLoader.ResolveString(17660));
            // Each of the four selectors works the same way: when its text equals a resolved fixed
            // value, a fixed line is added; otherwise a labelled line carries the matching
            // property, such as LoginName or AccountId.
            if (this.LoginList.Text == NativeLoader.ResolveString(17712)) {
                this.functionList.Add(NativeLoader.ResolveString(17718));
            } else {
                this.functionList.Add(NativeLoader.ResolveString(17748) + this.LoginName);
            }
            if (this.AccountList.Text == NativeLoader.ResolveString(17776)) {
                this.functionList.Add(NativeLoader.ResolveString(17782));
            } else {
                this.functionList.Add(NativeLoader.ResolveString(17824) + this.AccountId);
            }
            if (this.PropertyList.Text == NativeLoader.ResolveString(17864)) {
                this.functionList.Add(NativeLoader.ResolveString(17870));
            } else {
                this.functionList.Add(NativeLoader.ResolveString(17914) + this.PropertyId);
            }
            if (this.ViewList.Text == NativeLoader.ResolveString(17956)) {
                this.functionList.Add(NativeLoader.ResolveString(17962));
            } else {
                this.functionList.Add(NativeLoader.ResolveString(17998) + this.ViewId);
            }

            // Both builders put a resolved separator only before the second and later ids, so a
            // single match yields just that id with no separator.
            StringBuilder metricIds = new StringBuilder();
            StringBuilder dimensionIds = new StringBuilder();
            foreach (object item in this.EntrySource.Items) {
                // An item of any other type ends the whole method here, so the lines added so far
                // stay in functionList and DialogResult is not set.
                if (item.GetType() != typeof(KeyValuePair<string, string>)) {
                    return;
                }
                KeyValuePair<string, string> pair = (KeyValuePair<string, string>) item;
                HitParameters[] parameters = this.Fields;
                // The key is appended once for every field whose Id equals it and whose Kind
                // equals the resolved value, so a key that matches two such fields is appended
                // twice.
                for (int i = 0; i < parameters.Length; i++) {
                    HitParameters parameter = parameters[i];
                    if (string.Equals(parameter.Id, pair.Key) && parameter.Kind == NativeLoader.ResolveString(18032)) {
                        if (dimensionIds.Length > 0) {
                            dimensionIds.Append(NativeLoader.ResolveString(18038));
                        }
                        dimensionIds.Append(pair.Key);
                    }
                }
            }
            // The dimension line is left out entirely when no item matched.
            if (dimensionIds.Length > 0) {
                this.functionList.Add(NativeLoader.ResolveString(18044) + dimensionIds.ToString());
            }

            // Repeats the same scan over EntryCollection, matching against a different resolved
            // kind and filling metricIds; a non-pair item again ends the method early.
            foreach (object item in this.EntryCollection.Items) {
                if (item.GetType() != typeof(KeyValuePair<string, string>)) {
                    return;
                }
                KeyValuePair<string, string> pair = (KeyValuePair<string, string>) item;
                HitParameters[] parameters = this.Fields;
                for (int i = 0; i < parameters.Length; i++) {
                    HitParameters parameter = parameters[i];
                    if (string.Equals(parameter.Id, pair.Key) && parameter.Kind == NativeLoader.ResolveString(18078)) {
                        if (metricIds.Length > 0) {
                            metricIds.Append(NativeLoader.ResolveString(18084));
                        }
                        metricIds.Append(pair.Key);
                    }
                }
            }
            // Unlike the source line, this line is always added, even when metricIds is empty
            // and it holds only its label.
            this.functionList.Add(NativeLoader.ResolveString(18090) + metricIds.ToString());

            if (this.NamedRangeEnabled.Checked) {
                this.functionList.Add(NativeLoader.ResolveString(18118) + this.NamedRangeList.Text);
            }
            // Only the first checked option among FilterEnabled, GoalEnabled and SegmentEnabled
            // picks the control that supplies the start value; if none is checked, no start line
            // is added.
            if (this.StartDateEnabled.Checked) {
                if (this.FilterEnabled.Checked) {
                    this.AddDatePickerParameter(NativeLoader.ResolveString(18144), this.StartDatePicker);
                } else if (this.GoalEnabled.Checked) {
                    this.AddComboBoxParameter(NativeLoader.ResolveString(18166), this.RelativeStartList);
                } else if (this.SegmentEnabled.Checked) {
                    this.AddTextParam(NativeLoader.ResolveString(18184), this.StartDateText);
                }
            }
            // A period adds two parameters, always the count first and the interval second.
            if (this.PeriodEnabled.Checked) {
                this.AddTextParam(NativeLoader.ResolveString(18198), this.CountText);
                this.AddComboBoxParameter(NativeLoader.ResolveString(18230), this.IntervalList);
            }
            // The end value follows the same first-match order, decided by FilterSelected,
            // SortSelected and DimensionSelected.
            if (this.EndDateEnabled.Checked) {
                if (this.FilterSelected.Checked) {
                    this.AddDatePickerParameter(NativeLoader.ResolveString(18262), this.EndDatePicker);
                } else if (this.SortSelected.Checked) {
                    this.AddComboBoxParameter(NativeLoader.ResolveString(18280), this.RelativeEndList);
                } else if (this.DimensionSelected.Checked) {
                    this.AddTextParam(NativeLoader.ResolveString(18294), this.EndDateText);
                }
            }
            this.AddSelectedListItems(NativeLoader.ResolveString(18304), this.FilterList);
            this.AddSelectedListItems(NativeLoader.ResolveString(18320), this.SortList);
            // Tracking state is written only when its text differs from the resolved default.
            if (this.TrackingState.Text != NativeLoader.ResolveString(18336)) {
                this.functionList.Add(NativeLoader.ResolveString(18342) + this.TrackingState.Text);
            }
            // The closing line is added last, and OK is set only after the list is complete.
            this.functionList.Add(NativeLoader.ResolveString(18376));
            this.DialogResult = DialogResult.OK;
        }
    }
}

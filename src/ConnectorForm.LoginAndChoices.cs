using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Bootstrap;

namespace belveVia
{
	internal partial class ConnectorForm : Form
	{
		void PopulatePageCombo (List<string> pages)
		{
			ProfileState.Items.Clear ();

			foreach (string page in pages) {
				ProfileState.Items.Add (page);
			}
		}

		void LoadAccountSettings (object sender, EventArgs e)
		{
			if (ProfileState.SelectedIndex == -1) {
				return;
			}

			// Loads the login the way SettingsForm.keyListBox_SelectedIndexChanged does; the
			// suffixes are the three HandleFormLoad2 keeps out of the page list.
			string key = (string) ProfileState.SelectedItem;
			ProjectId = key;
			connector.LoginName = key;
			connector.AccessToken = connector.FindStoredValue (key);
			connector.TokenExpiry = connector.FindStoredValue (key + NativeLoader.ResolveString (17000));
			connector.RefreshToken = connector.FindStoredValue (key + NativeLoader.ResolveString (17020));
			// The saved "account.property.view" selection of this login.
			selectedPath = connector.FindStoredValue (key + NativeLoader.ResolveString (17050));

			AccountList.Items.Clear ();
			ProfileList.Items.Clear ();
			FillKeyCombo (ConnectionState, connector.ListAccounts (), 0);
		}

		void BindProfiles (object sender, EventArgs e)
		{
			if (ConnectionState.SelectedIndex == -1) {
				return;
			}

			AccountName = ((KeyValuePair<string,string>) ConnectionState.SelectedItem).Key;
			ProfileList.Items.Clear ();
			FillKeyCombo (AccountList, connector.ListProperties (AccountName), 1);
		}

		void BindDimensions (object sender, EventArgs e)
		{
			if (AccountList.SelectedIndex == -1) {
				return;
			}

			PropertyName = ((KeyValuePair<string,string>) AccountList.SelectedItem).Key;
			FillKeyCombo (ProfileList, connector.ListViews (AccountName, PropertyName), 2);
		}

		void UpdateSelectedColumn (object sender, EventArgs e)
		{
			if (ProfileList.SelectedIndex == -1) {
				return;
			}

			ViewId = ((KeyValuePair<string,string>) ProfileList.SelectedItem).Key;
		}

		void FillKeyCombo (ComboBox cb, SortedList<string,string> list, int part)
		{
			// Selects the id the login saved for this level, else the first item; the selection
			// runs the handler of the next level.
			string[] ids = selectedPath.Split ('.');
			int index = 0;

			cb.Items.Clear ();
			cb.DisplayMember = "Value";
			foreach (KeyValuePair<string,string> pair in list) {
				if (ids.Length > part && pair.Key == ids [part]) {
					index = cb.Items.Count;
				}

				cb.Items.Add (pair);
			}

			if (cb.Items.Count > 0) {
				cb.SelectedIndex = index;
			}
		}

		void HandleNoOp (object sender, EventArgs e)
		{
		}

		void OnExportClicked (object sender, EventArgs e)
		{
			// Adds the selected fields of the open tab to its chosen list: entries go to
			// EntrySource, headers to EntryCollection (the pairing CollectErrors reads).
			ListBox source = activeTab.SelectedTab == conditionBox ? entries : headers;
			ListBox target = source == entries ? EntrySource : EntryCollection;

			foreach (object item in source.SelectedItems) {
				if (!target.Items.Contains (item)) {
					target.Items.Add (item);
				}
			}

			RefreshControlStates ();
		}

		void OnRefreshClicked (object sender, EventArgs e)
		{
			// Empties both chosen lists.
			EntrySource.Items.Clear ();
			EntryCollection.Items.Clear ();
			RefreshControlStates ();
		}

		void ApplyConfiguration ()
		{
			// Reads back what CollectErrors writes. Where CollectErrors writes a fixed prefix and
			// the value, that prefix is the name.
			SelectMatchingComboItem (NativeLoader.ResolveString (17748), ProfileState);
			SelectComboItemByKey (NativeLoader.ResolveString (17824), ConnectionState);
			SelectComboItemByKey (NativeLoader.ResolveString (17914), AccountList);
			SelectComboItemByKey (NativeLoader.ResolveString (17998), ProfileList);

			LoadChosenFields (NativeLoader.ResolveString (18044), NativeLoader.ResolveString (18038), EntrySource);
			LoadChosenFields (NativeLoader.ResolveString (18090), NativeLoader.ResolveString (18084), EntryCollection);

			ApplyCheckedComboValue (NativeLoader.ResolveString (18118), ReportEnabledFlag, TrackingCode);
			ApplyCheckedDateValue (NativeLoader.ResolveString (18144), ReportEnabled, StartDatePicker);
			ApplyCheckedComboValue (NativeLoader.ResolveString (18166), ReportEnabled, MetricList);
			ApplyCheckedTextValue (NativeLoader.ResolveString (18184), ReportEnabled, DimensionText);
			ApplyCheckedTextValue (NativeLoader.ResolveString (18198), EndDateEnabled, SegmentText);
			ApplyCheckedComboValue (NativeLoader.ResolveString (18230), EndDateEnabled, ViewList);
			ApplyCheckedDateValue (NativeLoader.ResolveString (18262), StartDateEnabled, EndDatePicker);
			ApplyCheckedComboValue (NativeLoader.ResolveString (18280), StartDateEnabled, SortList);
			ApplyCheckedTextValue (NativeLoader.ResolveString (18294), StartDateEnabled, FilterText);

			LoadListItemsFromVariable (NativeLoader.ResolveString (18304), ErrorListBox);
			SelectListItemsFromVariable (NativeLoader.ResolveString (18304), ErrorListBox);
			LoadListItemsFromVariable (NativeLoader.ResolveString (18320), WarningListBox);
			SelectListItemsFromVariable (NativeLoader.ResolveString (18320), WarningListBox);
			SetTextFromVariable (NativeLoader.ResolveString (18342), TrackingState);
		}

		void LoadChosenFields (string p, string separator, ListBox lb)
		{
			// The value is the joined API names; each becomes the same item the field lists hold.
			foreach (string key in ResolveVariable (p).Split (new string[] { separator }, StringSplitOptions.RemoveEmptyEntries)) {
				foreach (HitParameters parameter in EntryItems) {
					if (parameter.Id == key) {
						lb.Items.Add (new KeyValuePair<string,string> (parameter.Id, parameter.Name));
						break;
					}
				}
			}
		}

		bool IsTextEmpty (string text)
		{
			return string.IsNullOrEmpty (text);
		}
	}
}

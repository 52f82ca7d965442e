using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Bootstrap;

namespace belveVia
{
	internal partial class ConnectorForm : Form
	{
		void FillLoginList (List<string> pages)
		{
			LoginList.Items.Clear ();

			foreach (string page in pages) {
				LoginList.Items.Add (page);
			}
		}

		void LoadLogin (object sender, EventArgs e)
		{
			if (LoginList.SelectedIndex == -1) {
				return;
			}

			// Loads the login the way SettingsForm.keyListBox_SelectedIndexChanged does; the
			// suffixes are the three HandleFormLoad keeps out of the page list.
			string key = (string) LoginList.SelectedItem;
			LoginName = key;
			connector.LoginName = key;
			connector.AccessToken = connector.FindStoredValue (key);
			connector.TokenExpiry = connector.FindStoredValue (key + NativeLoader.ResolveString (17000));
			connector.RefreshToken = connector.FindStoredValue (key + NativeLoader.ResolveString (17020));
			// The saved "account.property.view" selection of this login.
			savedSelection = connector.FindStoredValue (key + NativeLoader.ResolveString (17050));

			PropertyList.Items.Clear ();
			ViewList.Items.Clear ();
			FillKeyCombo (AccountList, connector.ListAccounts (), 0);
		}

		void LoadProperties (object sender, EventArgs e)
		{
			if (AccountList.SelectedIndex == -1) {
				return;
			}

			AccountId = ((KeyValuePair<string,string>) AccountList.SelectedItem).Key;
			ViewList.Items.Clear ();
			FillKeyCombo (PropertyList, connector.ListProperties (AccountId), 1);
		}

		void LoadViews (object sender, EventArgs e)
		{
			if (PropertyList.SelectedIndex == -1) {
				return;
			}

			PropertyId = ((KeyValuePair<string,string>) PropertyList.SelectedItem).Key;
			FillKeyCombo (ViewList, connector.ListViews (AccountId, PropertyId), 2);
		}

		void SelectView (object sender, EventArgs e)
		{
			if (ViewList.SelectedIndex == -1) {
				return;
			}

			ViewId = ((KeyValuePair<string,string>) ViewList.SelectedItem).Key;
		}

		void FillKeyCombo (ComboBox cb, SortedList<string,string> list, int part)
		{
			// Selects the id the login saved for this level, else the first item; the selection
			// runs the handler of the next level.
			string[] ids = savedSelection.Split ('.');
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

		void AddChosenFields (object sender, EventArgs e)
		{
			// Adds the selected fields of the open tab to its chosen list: entries go to
			// EntrySource, headers to EntryCollection (the pairing BuildFunctionList reads).
			ListBox source = activeTab.SelectedTab == conditionBox ? entries : headers;
			ListBox target = source == entries ? EntrySource : EntryCollection;

			foreach (object item in source.SelectedItems) {
				if (!target.Items.Contains (item)) {
					target.Items.Add (item);
				}
			}

			RefreshControlStates ();
		}

		void ClearChosenFields (object sender, EventArgs e)
		{
			// Empties both chosen lists.
			EntrySource.Items.Clear ();
			EntryCollection.Items.Clear ();
			RefreshControlStates ();
		}

		void ApplyConfiguration ()
		{
			// Reads back what BuildFunctionList writes. Where BuildFunctionList writes a fixed
			// prefix and the value, that prefix is the name.
			SelectMatchingComboItem (NativeLoader.ResolveString (17748), LoginList);
			SelectComboItemByKey (NativeLoader.ResolveString (17824), AccountList);
			SelectComboItemByKey (NativeLoader.ResolveString (17914), PropertyList);
			SelectComboItemByKey (NativeLoader.ResolveString (17998), ViewList);

			LoadChosenFields (NativeLoader.ResolveString (18044), NativeLoader.ResolveString (18038), EntrySource);
			LoadChosenFields (NativeLoader.ResolveString (18090), NativeLoader.ResolveString (18084), EntryCollection);

			ApplyCheckedComboValue (NativeLoader.ResolveString (18118), NamedRangeEnabled, NamedRangeList);
			ApplyCheckedDateValue (NativeLoader.ResolveString (18144), StartDateEnabled, StartDatePicker);
			ApplyCheckedComboValue (NativeLoader.ResolveString (18166), StartDateEnabled, RelativeStartList);
			ApplyCheckedTextValue (NativeLoader.ResolveString (18184), StartDateEnabled, StartDateText);
			ApplyCheckedTextValue (NativeLoader.ResolveString (18198), PeriodEnabled, CountText);
			ApplyCheckedComboValue (NativeLoader.ResolveString (18230), PeriodEnabled, IntervalList);
			ApplyCheckedDateValue (NativeLoader.ResolveString (18262), EndDateEnabled, EndDatePicker);
			ApplyCheckedComboValue (NativeLoader.ResolveString (18280), EndDateEnabled, RelativeEndList);
			ApplyCheckedTextValue (NativeLoader.ResolveString (18294), EndDateEnabled, EndDateText);

			LoadListItemsFromVariable (NativeLoader.ResolveString (18304), FilterList);
			SelectListItemsFromVariable (NativeLoader.ResolveString (18304), FilterList);
			LoadListItemsFromVariable (NativeLoader.ResolveString (18320), SortList);
			SelectListItemsFromVariable (NativeLoader.ResolveString (18320), SortList);
			SetTextFromVariable (NativeLoader.ResolveString (18342), TrackingState);
		}

		void LoadChosenFields (string p, string separator, ListBox lb)
		{
			// The value is the joined API names; each becomes the same item the field lists hold.
			foreach (string key in ResolveVariable (p).Split (new string[] { separator }, StringSplitOptions.RemoveEmptyEntries)) {
				foreach (HitParameters parameter in Fields) {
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

/*
 * A Windows Forms dialog that lets the user pick a stored login and report options, then records
 * the choices as strings in a list the caller reads back through GetFunction. On load it reads the
 * connector's stored keys, drops those ending in any of three suffixes, fills the login list and
 * loads fields, and applies the configuration only when a list was passed in. Button clicks are
 * routed by each control's Tag string: one tag refreshes controls, one opens a help browser for
 * the current tab, and others switch tabs or build the function list. RefreshControlStates shows
 * one of two buttons depending on the entry and date selections. Small helpers append "prefix +
 * name + separator + value" entries to functionList.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Bootstrap;

namespace belveVia
{
	internal partial class ConnectorForm : Form
	{
		belveVia connector;
		/// <summary>
		/// Holds the same list object the caller passed in, not a copy, so entries added by the
		/// Add* helpers also appear in the caller's list.
		/// </summary>
		List<string> functionList;
		/// <summary>
		/// These SortedLists keep their entries ordered by key, so enumerating them yields keys in
		/// sorted order, not insertion order.
		/// </summary>
		SortedList<string,string> pathParams = new SortedList<string,string>();
		SortedList<string,string> queryParams = new SortedList<string,string>();
		SortedList<string,string> headerParams = new SortedList<string,string>();
		List<string> dimensionNames = new List<string>();
		List<string> metricNames = new List<string>();
		List<string> dimensionGroups = new List<string>();
		List<string> metricGroups = new List<string>();
		SortedList<string,string> dimensionFields = new SortedList<string,string>();
		SortedList<string,string> metricFields = new SortedList<string,string>();
		bool chosenMetricsPressed;
		string LoginName;
		string AccountId;
		string PropertyId;
		string ViewId;
		string savedSelection;
		bool isEnabled;
		HitParameters[] Fields;
		bool isChecked;
		System.ComponentModel.IContainer components;
		TabControl stateCode;
		TabPage modeAState;
		Button cacheKey;
		Button cacheValue;
		Button cacheFlag;
		ListBox EntrySource;
		ListBox entries;
		TabPage modeBState;
		TabPage modeCState;
		Label rowCount;
		Button columnCount;
		Button proModeControl;
		Button reportBox;
		Label startDate;
		Label endDate;
		Panel accountBox;
		Button viewControl;
		ComboBox NamedRangeList;
		CheckBox EndDateEnabled;
		CheckBox PeriodEnabled;
		CheckBox StartDateEnabled;
		GroupBox filterBox;
		RadioButton SegmentEnabled;
		RadioButton GoalEnabled;
		RadioButton FilterEnabled;
		ComboBox RelativeStartList;
		TextBox StartDateText;
		DateTimePicker StartDatePicker;
		GroupBox advancedPanel;
		RadioButton DimensionSelected;
		RadioButton SortSelected;
		RadioButton FilterSelected;
		ComboBox RelativeEndList;
		TextBox EndDateText;
		DateTimePicker EndDatePicker;
		ComboBox IntervalList;
		TextBox CountText;
		CheckBox NamedRangeEnabled;
		GroupBox pageToken;
		ComboBox headerBox;
		ComboBox dataBox;
		Label includeTotals;
		TextBox includeEmpty;
		Button ignoreCase;
		Button useCache;
		ListBox FilterList;
		TabPage modeDState;
		Label retryCount;
		Label timeoutSeconds;
		ComboBox ViewList;
		Label siteLabel;
		ComboBox PropertyList;
		Label propertyLabel;
		ComboBox AccountList;
		TabPage modeEState;
		Label exportLabel;
		ComboBox LoginList;
		TabControl activeTab;
		TabPage conditionBox;
		TabPage actionBox;
		ListBox headers;
		Label notesBox;
		ComboBox commentBox;
		ComboBox aliasBox;
		Label enabledFlag;
		ListBox EntryCollection;
		RadioButton leftOperand;
		RadioButton rightOperand;
		Label prefixBox;
		RadioButton suffixBox;
		RadioButton dataCheckBox;
		Panel hostBox;
		Button portBox;
		Label userBox;
		Button passBox;
		Button certBox;
		ListBox SortList;
		ComboBox log;
		Label tokenBox;
		TextBox TrackingState;
		Label saltBox;
		TextBox stampBox;
		Button digestBox;
		Label signatureBox;

		internal ConnectorForm (belveVia ae, List<string> items)
		{
			// Each constructor resolves these five names from its own set of ids before
			// InitializeComponent runs.
			LoginName = NativeLoader.ResolveString (16782);
			AccountId = NativeLoader.ResolveString (16788);
			PropertyId = NativeLoader.ResolveString (16794);
			ViewId = NativeLoader.ResolveString (16800);
			savedSelection = NativeLoader.ResolveString (16806);
			connector = ae;

			InitializeComponent ();

			// A null items argument leaves functionList null; the Add*Parameter helpers write into
			// functionList and would then throw.
			if (items != null) {
				functionList = items;
			}
		}

		void HandleFormLoad (object sender, EventArgs e)
		{
			// With no stored keys, the load handler shows a message, refreshes controls and
			// returns, leaving the login list empty and fields unloaded.
			List<string> storedKeys = connector.ListStoredKeys ();

			if (storedKeys.Count == 0) {
				MessageBox.Show (NativeLoader.ResolveString (16820), NativeLoader.ResolveString (16956));
				RefreshControlStates ();
				return;
			}

			List<string> pages = new List<string> ();

			// A key is skipped if it ends with any of the three resolved suffixes; the rest keep
			// their original order in pages.
			foreach (string key in storedKeys) {
				if (key.EndsWith (NativeLoader.ResolveString (17000))
					|| key.EndsWith (NativeLoader.ResolveString (17020))
					|| key.EndsWith (NativeLoader.ResolveString (17050))) {
					continue;
				}

				pages.Add (key);
			}

			FillLoginList (pages);

			// Forces a selection so later reads of LoginList see an item; this assumes
			// FillLoginList added at least one entry, otherwise setting index 0 throws.
			if (LoginList.SelectedIndex == -1) {
				LoginList.SelectedIndex = 0;
			}

			LoadFields ();

			// functionList stays null when the constructor got no list, so ApplyConfiguration runs
			// only for a caller-supplied list.
			if (functionList == null) {
				return;
			}

			ApplyConfiguration ();
		}

		/// <summary>
		/// This constructor leaves connector null, so handlers that use connector are not usable
		/// from a form built this way.
		/// </summary>
		internal ConnectorForm ()
		{
			LoginName = NativeLoader.ResolveString (17084);
			AccountId = NativeLoader.ResolveString (17090);
			PropertyId = NativeLoader.ResolveString (17096);
			ViewId = NativeLoader.ResolveString (17102);
			savedSelection = NativeLoader.ResolveString (17108);

			// RefreshControlStates reads controls created by InitializeComponent, so this order is
			// required.
			InitializeComponent ();
			RefreshControlStates ();
		}

		/// <summary>
		/// Returns the shared reference itself, which is null when the form was built without a
		/// list.
		/// </summary>
		internal List<string> GetFunction ()
		{
			return functionList;
		}

		internal void SetProMode (bool enabled)
		{
		}

		/// <summary>
		/// Removes pages from the last index down so each RemoveAt leaves the lower indices valid;
		/// tp is removed with the rest and added back as the only page, then renamed.
		/// </summary>
		void ShowOnlyPage (TabControl tc, TabPage tp)
		{
			for (int i = tc.TabPages.Count - 1; i >= 0; i--) {
				tc.TabPages.RemoveAt (i);
			}

			tc.TabPages.Add (tp);
			tp.Name = NativeLoader.ResolveString (17122);
		}

		void HandleButtonClick (object sender, EventArgs e)
		{
			// The sender must be a Control whose Tag is set, because Tag.ToString() is called
			// unconditionally.
			string tag = ((Control) sender).Tag.ToString ();
			string target;
			BrowserForm browser;

			if (tag == NativeLoader.ResolveString (17146)) {
				RefreshControlStates ();
				return;
			}

			if (tag == NativeLoader.ResolveString (17162)) {
				// Picks the help target from the current tab of stateCode; any tab not listed
				// falls back to the last target.
				object selected = stateCode.SelectedTab;

				if (selected == modeDState) {
					target = NativeLoader.ResolveString (17174);
				} else if (selected == modeAState) {
					target = NativeLoader.ResolveString (17208);
				} else if (selected == modeBState) {
					target = NativeLoader.ResolveString (17238);
				} else if (selected == modeCState) {
					target = NativeLoader.ResolveString (17270);
				} else if (selected == modeEState) {
					target = NativeLoader.ResolveString (17298);
				} else {
					target = NativeLoader.ResolveString (17324);
				}

				// ShowDialog blocks until the browser window closes.
				browser = new BrowserForm (target, belveVia.ConfigTextAe);
				browser.ShowDialog ();
				return;
			}

			// Example: with entries selected and only StartDateEnabled checked, the report test
			// fails and the tab switches to modeCState; with EndDateEnabled and PeriodEnabled both
			// checked, the handler returns without changing tabs.
			if (tag.StartsWith (NativeLoader.ResolveString (17342))) {
				// With no entry selected, the user is sent back to the modeAState tab instead.
				if (EntryCollection.SelectedItems.Count == 0) {
					stateCode.SelectedTab = modeAState;
					return;
				}

				bool endDateChecked = EndDateEnabled.Checked;
				bool periodChecked = PeriodEnabled.Checked;
				bool startDateChecked = StartDateEnabled.Checked;

				// Report mode is taken when a named range is chosen or any two of the three
				// date checkboxes are checked; a single checked box is not enough. This
				// test is repeated in RefreshControlStates, so the tab chosen here and the visible
				// control there only agree while both copies match.
				if (NamedRangeEnabled.Checked
					|| (endDateChecked && periodChecked)
					|| (endDateChecked && startDateChecked)
					|| (periodChecked && startDateChecked)) {
					return;
				}

				stateCode.SelectedTab = modeCState;
				return;
			}

			// Tested after the previous prefix, so a tag matching both prefixes never reaches
			// BuildFunctionList; the whole tag is passed on.
			if (tag.StartsWith (NativeLoader.ResolveString (17354))) {
				BuildFunctionList (tag);
			}
		}

		void RefreshControlStates ()
		{
			// With nothing selected in EntryCollection the checkboxes are ignored and the plain
			// view button is shown.
			bool advanced = false;

			if (EntryCollection.SelectedItems.Count != 0) {
				bool endDateChecked = EndDateEnabled.Checked;
				bool periodChecked = PeriodEnabled.Checked;
				bool startDateChecked = StartDateEnabled.Checked;

				advanced = NamedRangeEnabled.Checked
					|| (endDateChecked && periodChecked)
					|| (endDateChecked && startDateChecked)
					|| (periodChecked && startDateChecked);
			}

			// Exactly one of the two buttons is visible afterwards, and that button gets focus.
			if (advanced) {
				viewControl.Visible = false;
				proModeControl.Visible = true;
				ActiveControl = proModeControl;
				return;
			}

			viewControl.Visible = true;
			proModeControl.Visible = false;
			ActiveControl = viewControl;
		}

		/// <summary>
		/// Returns "" for a missing name, a string value unchanged, the first element of a
		/// List&lt;string&gt;, and ToString() for anything else.
		/// </summary>
		string ResolveVariable (string name)
		{
			if (!connector._variables.ContainsKey (name)) {
				return "";
			}

			object value = connector._variables [name];

			if (value.GetType () == typeof(string)) {
				return (string) value;
			}

			// The type check is exact, so a subclass of List<string> falls through to ToString().
			if (value.GetType () == typeof(List<string>)) {
				return ((List<string>) value) [0];
			}

			return value.ToString ();
		}

		/// <summary>
		/// Drops exactly one character from each end whatever the markers' length; for a
		/// five-character match the three middle characters end up between braces.
		/// </summary>
		string WrapInBraces (string p)
		{
			if (p.StartsWith (NativeLoader.ResolveString (17370)) && p.EndsWith (NativeLoader.ResolveString (17376))) {
				return "{" + p.Substring (1, p.Length - 2) + "}";
			}

			return p;
		}

		/// <summary>
		/// Same rule as WrapInBraces, but the kept middle is wrapped in square brackets.
		/// </summary>
		string WrapInBrackets (string p)
		{
			if (p.StartsWith (NativeLoader.ResolveString (17382)) && p.EndsWith (NativeLoader.ResolveString (17388))) {
				return "[" + p.Substring (1, p.Length - 2) + "]";
			}

			return p;
		}

		void AddComboBoxParameter (string p, ComboBox cb)
		{
			// Uses cb.Text, which holds typed text as well as a selected item's text.
			functionList.Add (NativeLoader.ResolveString (17394) + p + NativeLoader.ResolveString (17406) + cb.Text);
		}

		void AddDatePickerParameter (string p, DateTimePicker tb)
		{
			// tb.Text is the picker's displayed text, so the recorded value follows the picker's
			// format setting.
			functionList.Add (NativeLoader.ResolveString (17412) + p + NativeLoader.ResolveString (17424) + tb.Text);
		}

		void AddListBoxParameters (string p, ListBox lb)
		{
			// Adds one entry per item in list order whether or not it is selected; an empty list
			// adds nothing.
			for (int i = 0; i < lb.Items.Count; i++) {
				functionList.Add (NativeLoader.ResolveString (17430) + p + NativeLoader.ResolveString (17442) + lb.Items [i].ToString ());
			}
		}

		void AddSelectedListItems (string p, ListBox lb)
		{
			// Only selected items are recorded, in SelectedItems order.
			for (int i = 0; i < lb.SelectedItems.Count; i++) {
				functionList.Add (NativeLoader.ResolveString (17448) + p + NativeLoader.ResolveString (17460) + lb.SelectedItems [i].ToString ());
			}
		}
	}
}

/*
 * Lets the user add named logins through an embedded browser, then pick a stored login and an
 * account, property and profile from three chained combo boxes, and either save that choice or
 * hand it back. All buttons share button_Click, which tells them apart by their Tag. login sends
 * webBrowser to a built address, and webBrowser_DocumentCompleted waits for the return address,
 * exchanges the value found in its query through a web request, and stores the resulting token,
 * expiry and refresh value under the entered name. Selecting a stored login loads its values into
 * ae and fills the combo boxes, while loading keeps the combo handlers quiet. Use fills
 * functionList and sets DialogResult to OK, and the caller reads the list back through
 * GetFunction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Bootstrap;

namespace belveVia
{

internal class SettingsForm : Form
{

       /// <summary>
       /// Every saved entry, the default login and every account, property and profile list on this
       /// form go through ae.
       /// </summary>
       private belveVia ae;
       /// <summary>
       /// Stays null unless the constructor received a list or Use ran setFunction, and buttonUse
       /// is only enabled when it is set.
       /// </summary>
       private List<string> functionList;
       private string accessToken;
       /// <summary>
       /// True only while keyListBox_SelectedIndexChanged is rebuilding the combo boxes.
       /// </summary>
       private bool loading;
       private System.ComponentModel.IContainer components = null;
       private TabControl tabControl;
       private TabPage settingsPage;
       private Button buttonLogin;
       private Button buttonSave;
       private ListBox keyListBox;
       private TabPage browserPage;
       private WebBrowser webBrowser;
       private Label infoLabel;
       private Panel headerPanel;
       private Label headerLabel;
       private Label titleLabel;
       private Button buttonClose;
       private Button buttonInfo;
       private Button buttonDelete;
       private GroupBox keyGroupBox;
       private GroupBox loginGroupBox;
       private Label nameLabel;
       private TextBox nameTextBox;
       private Label statusLabel;
       private Button buttonUse;
       private Label profileLabel;
       private Label propertyLabel;
       private Label accountLabel;
       private ComboBox profileComboBox;
       private ComboBox propertyComboBox;
       private ComboBox accountComboBox;
       
       /// <summary>
       /// A null flist leaves functionList null. reloadLoginList must run after InitializeComponent
       /// because it fills keyListBox, which only exists from then on.
       /// </summary>
       internal SettingsForm(belveVia ae, List<string> flist)
       {
           this.ae = ae;
           InitializeComponent();
           
           // This sets the DialogResult of the form to cancel when the form is closed.
this.DialogResult = System.Windows.Forms.DialogResult.Cancel; 

           reloadLoginList();
           
           if (flist != null) functionList = flist;
           
       }
       
       /// <summary>
       /// With this constructor functionList stays null, so keyListBox_SelectedIndexChanged never
       /// enables Use and GetFunction returns null.
       /// </summary>
       internal SettingsForm(belveVia ae)
       {
           
           this.ae = ae;
           InitializeComponent();
           
           // This sets the DialogResult of the form to cancel when the form is closed.
this.DialogResult = System.Windows.Forms.DialogResult.Cancel; 

           reloadLoginList();
       }

       
       /// <summary>
       /// Returns the list as it now stands. Each Use replaces it rather than appending to it.
       /// </summary>
       internal List<string> GetFunction() {
           return functionList;
       }
        
       internal void SetProMode(bool proMode) {
       }

       /// <summary>
       /// Removes every tab page and adds back only tp, so the control can show only one page at a
       /// time. This is how login switches between the browser and the settings views.
       /// </summary>
       private void showOnlyPage(TabControl tc, TabPage tp)
       {
           for (int i = tc.TabPages.Count - 1; i >= 0; i--)
           {
               tc.TabPages.RemoveAt(i);
           }
           tc.Controls.Add(tp);
           tp.Text = NativeLoader.ResolveString(42064);
       }

       private void button_Click(object sender, EventArgs e)
       {
           // Branches are picked by Tag, not by which button was clicked, so a new button needs a
           // Tag that matches one of these strings.
           string tag = ((Control)sender).Tag.ToString();

           if (tag.Equals(NativeLoader.ResolveString(42088)))
           {
               this.Close();
           }
           else if (tag.Equals(NativeLoader.ResolveString(42104)))
           {
               // Opens a separate, non-modal browser window with ae.apiKey; this form stays open.
               BrowserForm browser = new BrowserForm(NativeLoader.ResolveString(42116), ae.apiKey);
               browser.Show();
           }
           else if (tag.Equals(NativeLoader.ResolveString(42142)))
           {
               this.Close();
           }
           else if (tag.Equals(NativeLoader.ResolveString(42158)))
           {
               // Blank or whitespace-only names are ignored, because the trimmed name becomes the
               // storage key in webBrowser_DocumentCompleted.
               if (!string.IsNullOrEmpty(nameTextBox.Text.Trim())) login();
           }
           else if (tag.Equals(NativeLoader.ResolveString(42168)))
           {
               if (keyListBox.SelectedItem == null) return;
               string key = keyListBox.SelectedItem.ToString();
               // A listed key may carry a one-character prefix; as in Save and Use, the entries
               // are stored under the bare name.
               if (key.StartsWith(NativeLoader.ResolveString(42286))) key = key.Substring(1);
               // The bare entry and three suffixed entries are removed together, and the list is
               // then rebuilt so the deleted name no longer appears.
               ae.DeleteSetting(key);
               ae.DeleteSetting(key + NativeLoader.ResolveString(42184));
               ae.DeleteSetting(key + NativeLoader.ResolveString(42204));
               ae.DeleteSetting(key + NativeLoader.ResolveString(42234));
               reloadLoginList();
           }
           else if (tag.Equals(NativeLoader.ResolveString(42268)))
           {
               // All four selections are required. Save reports a message and stores nothing if
               // any is missing, whereas Use below just returns.
               if (keyListBox.SelectedItem == null || accountComboBox.SelectedItem == null
                   || propertyComboBox.SelectedItem == null || profileComboBox.SelectedItem == null)
               {
                   MessageBox.Show(NativeLoader.ResolveString(42338), NativeLoader.ResolveString(42400));
                   return;
               }
               string key = keyListBox.SelectedItem.ToString();
               if (key.StartsWith(NativeLoader.ResolveString(42286))) key = key.Substring(1);
               // Saving also makes this login the default before its ids are stored.
               ae.SetDefaultLogin(key);
               StringBuilder ids = new StringBuilder();
               // ids joins the keys of the selected account, property and profile pairs in that
               // order. keyListBox_SelectedIndexChanged later matches the parts back as ids[0],
               // ids[1] and ids[2].
               KeyValuePair<string, string> account = (KeyValuePair<string, string>)accountComboBox.SelectedItem;
               ids.Append(account.Key).Append(NativeLoader.ResolveString(42292));
               KeyValuePair<string, string> property = (KeyValuePair<string, string>)propertyComboBox.SelectedItem;
               ids.Append(property.Key).Append(NativeLoader.ResolveString(42298));
               KeyValuePair<string, string> profile = (KeyValuePair<string, string>)profileComboBox.SelectedItem;
               ids.Append(profile.Key);
               ae.SaveSetting(key + NativeLoader.ResolveString(42304), ids.ToString());
               reloadLoginList();
           }
           else if (tag.Equals(NativeLoader.ResolveString(42444)))
           {
               // Holding Ctrl while clicking Use skips the selection checks and the save, and
               // calls setFunction with two fixed values instead.
               if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
               {
                   setFunction(NativeLoader.ResolveString(42472), NativeLoader.ResolveString(42478));
                   return;
               }
               if (keyListBox.SelectedItem == null || accountComboBox.SelectedItem == null
                   || propertyComboBox.SelectedItem == null || profileComboBox.SelectedItem == null) return;
               // Same steps as Save: strip the prefix, set the default, build and store the ids.
               // The stored ids are then also handed to setFunction.
               string key = keyListBox.SelectedItem.ToString();
               StringBuilder ids = new StringBuilder();
               if (key.StartsWith(NativeLoader.ResolveString(42492))) key = key.Substring(1);
               ae.SetDefaultLogin(key);
               KeyValuePair<string, string> account = (KeyValuePair<string, string>)accountComboBox.SelectedItem;
               ids.Append(account.Key).Append(NativeLoader.ResolveString(42498));
               KeyValuePair<string, string> property = (KeyValuePair<string, string>)propertyComboBox.SelectedItem;
               ids.Append(property.Key).Append(NativeLoader.ResolveString(42504));
               KeyValuePair<string, string> profile = (KeyValuePair<string, string>)profileComboBox.SelectedItem;
               ids.Append(profile.Key);
               ae.SaveSetting(key + NativeLoader.ResolveString(42510), ids.ToString());
               reloadLoginList();
               // setFunction runs last because it sets DialogResult to OK, which ends a modal
               // ShowDialog session.
               setFunction(key, ids.ToString());
           }
       }

       private void reloadLoginList()
       {
           // Rebuilds the list from every stored key, skipping keys with any of three suffixes so
           // only base names appear, and sorts them with the default string order. For example,
           // keys b, a and a-with-a-suffix list as a, b.
           keyListBox.Items.Clear();
           List<string> keys = new List<string>();
           foreach (string key in ae.ListStoredKeys())
           {
               if (key.EndsWith(NativeLoader.ResolveString(42544))) continue;
               if (key.EndsWith(NativeLoader.ResolveString(42564))) continue;
               if (key.EndsWith(NativeLoader.ResolveString(42594))) continue;
               keys.Add(key);
           }
           keys.Sort();
           foreach (string key in keys)
           {
               keyListBox.Items.Add(key);
           }
       }

       /// <summary>
       /// Replaces functionList with five entries: two carry the login name and one carries the
       /// joined ids. Setting DialogResult to OK lets a modal caller close and read the list
       /// through GetFunction.
       /// </summary>
       private void setFunction(string key, string ids)
       {
           functionList = new List<string>();
           functionList.Add(NativeLoader.ResolveString(42628) + key);
           functionList.Add(NativeLoader.ResolveString(42674));
           functionList.Add(NativeLoader.ResolveString(42714) + key);
           functionList.Add(NativeLoader.ResolveString(42742) + ids);
           functionList.Add(NativeLoader.ResolveString(42770));
           this.DialogResult = System.Windows.Forms.DialogResult.OK;
       }

       private void setFunctionList(List<string> flist)
       {
       }

       /// <summary>
       /// Shows the browser page and starts navigation. The rest of the login happens in
       /// webBrowser_DocumentCompleted as pages finish loading. Two config values are URL-encoded
       /// before they are appended; the others go in as they are.
       /// </summary>
       private void login()
       {
           showOnlyPage(tabControl, browserPage);
           StringBuilder url = new StringBuilder();
           url.Append(belveVia.ConfigText191);
           url.Append(NativeLoader.ResolveString(42832));
           url.Append(belveVia.ConfigText372);
           url.Append(NativeLoader.ResolveString(42896));
           url.Append(WebRequestHelper.UrlEncode(belveVia.ConfigText273));
           url.Append(NativeLoader.ResolveString(42928));
           url.Append(WebRequestHelper.UrlEncode(belveVia.ConfigText637));
           url.Append(NativeLoader.ResolveString(42946));
           webBrowser.Url = new Uri(url.ToString());
       }

       /// <summary>
       /// Fires for every document the browser loads, so it does nothing until the address starts
       /// with ConfigText273, the same value sent encoded in the login address.
       /// </summary>
       private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
       {
           if (!webBrowser.Url.ToString().StartsWith(belveVia.ConfigText273)) return;

           string code = WebRequestHelper.ExtractRegexGroup(NativeLoader.ResolveString(43034), webBrowser.Url.Query);
           // If the query has no match for the first pattern, the second pattern's match is shown
           // in statusLabel and the browser page stays in view.
           if (string.IsNullOrEmpty(code))
           {
               string error = WebRequestHelper.ExtractRegexGroup(NativeLoader.ResolveString(43046), webBrowser.Url.Query);
               statusLabel.Text = NativeLoader.ResolveString(43060) + error;
               return;
           }
           code = WebRequestHelper.UrlDecode(code);

           NameValueCollection headers = new NameValueCollection();
           NameValueCollection parameters = new NameValueCollection();
           parameters.Add(NativeLoader.ResolveString(43078), code);
           parameters.Add(NativeLoader.ResolveString(43090), belveVia.ConfigText372);
           parameters.Add(NativeLoader.ResolveString(43112), belveVia.ConfigText201);
           parameters.Add(NativeLoader.ResolveString(43142), belveVia.ConfigText273);
           parameters.Add(NativeLoader.ResolveString(43170), NativeLoader.ResolveString(43194));

           // The decoded value is posted with three config values and a fixed pair. A response
           // starting with the marker string is shown unchanged as the status and nothing is
           // stored.
           string response = WebRequestHelper.ExecuteRequest(NativeLoader.ResolveString(43234), belveVia.ConfigText93, headers, parameters);
           if (response.StartsWith(NativeLoader.ResolveString(43246)))
           {
               statusLabel.Text = response;
               return;
           }
           statusLabel.Text = "";

           accessToken = WebRequestHelper.QueryJsonValue(NativeLoader.ResolveString(43264), response);
           int expiresIn = 0;
           // A missing or non-numeric lifetime leaves expiresIn at 0, so the expiry becomes the
           // current time.
           int.TryParse(WebRequestHelper.QueryJsonValue(NativeLoader.ResolveString(43292), response), out expiresIn);
           string refreshToken = WebRequestHelper.QueryJsonValue(NativeLoader.ResolveString(43316), response);
           // Longer lifetimes lose 300 seconds, so the stored expiry falls before the real one.
           // For example, 3600 gives 3300 seconds, while a lifetime of 300 or less is kept as it
           // is.
           if (expiresIn > 300) expiresIn -= 300;
           DateTime now = DateTime.Now;
           DateTime expires = now.AddSeconds(expiresIn);

           // Without a token nothing is saved and the settings page returns, with statusLabel
           // already cleared.
           if (string.IsNullOrEmpty(accessToken))
           {
               showOnlyPage(tabControl, settingsPage);
               return;
           }

           string name = nameTextBox.Text.Trim();
           // The token is stored under the plain name. Its expiry and refresh token use suffixed
           // names, which reloadLoginList hides from the list.
           ae.SaveSetting(name, accessToken);
           ae.SaveSetting(name + NativeLoader.ResolveString(43346), expires.ToString(NativeLoader.ResolveString(43366)));
           ae.SaveSetting(name + NativeLoader.ResolveString(43408), refreshToken);
           reloadLoginList();
           // When this is the only login in the list after the reload, it becomes the default;
           // otherwise the default is left as it was.
           if (keyListBox.Items.Count == 1)
           {
               ae.SetDefaultLogin(keyListBox.Items[0].ToString());
           }
           showOnlyPage(tabControl, settingsPage);
       }

       /// <summary>
       /// Loads the selected login's stored values into ae, then fills the account, property and
       /// profile lists in turn. Each step uses the key chosen in the step before.
       /// </summary>
       private void keyListBox_SelectedIndexChanged(object sender, EventArgs e)
       {
           if (keyListBox.SelectedItem == null)
           {
               buttonSave.Enabled = false;
               buttonDelete.Enabled = false;
               buttonUse.Enabled = false;
               return;
           }

           // Setting DataSource and SelectedIndex below raises SelectedIndexChanged on the account
           // and property combo boxes, and loading makes those handlers return at once.
           loading = true;
           try
           {
               string key = keyListBox.SelectedItem.ToString();
               if (key.StartsWith(NativeLoader.ResolveString(43438))) key = key.Substring(1);
               ae.LoginName = key;
               ae.AccessToken = ae.FindStoredValue(key);
               ae.TokenExpiry = ae.FindStoredValue(key + NativeLoader.ResolveString(43444));
               ae.RefreshToken = ae.FindStoredValue(key + NativeLoader.ResolveString(43464));
               string selection = ae.FindStoredValue(key + NativeLoader.ResolveString(43494));
               // With no stored selection, a fixed default string is split instead. A part that
               // matches no item key leaves that combo box on the selection binding gave it.
               if (string.IsNullOrEmpty(selection)) selection = NativeLoader.ResolveString(43528);
               string[] ids = selection.Split(new char[] { '.' });

               SortedList<string, string> accounts = ae.ListAccounts();
               accountComboBox.DataSource = new BindingSource(accounts, null);
               accountComboBox.DisplayMember = NativeLoader.ResolveString(43542);
               accountComboBox.ValueMember = NativeLoader.ResolveString(43556);
               for (int i = 0; i < accountComboBox.Items.Count; i++)
               {
                   if (ids[0] == ((KeyValuePair<string, string>)accountComboBox.Items[i]).Key)
                   {
                       accountComboBox.SelectedIndex = i;
                       break;
                   }
               }
               // Repaints the form and processes pending messages before the next lookup, so the
               // chosen account is visible while properties load.
               this.Refresh();
               Application.DoEvents();

               // Properties are listed for whatever account ended up selected: the matched one, or
               // the one binding selected.
               KeyValuePair<string, string> account = (KeyValuePair<string, string>)accountComboBox.SelectedItem;
               string accountId = account.Key;
               SortedList<string, string> properties = ae.ListProperties(accountId);
               propertyComboBox.DataSource = new BindingSource(properties, null);
               propertyComboBox.DisplayMember = NativeLoader.ResolveString(43566);
               propertyComboBox.ValueMember = NativeLoader.ResolveString(43580);
               for (int i = 0; i < propertyComboBox.Items.Count; i++)
               {
                   if (ids[1] == ((KeyValuePair<string, string>)propertyComboBox.Items[i]).Key)
                   {
                       propertyComboBox.SelectedIndex = i;
                       break;
                   }
               }
               this.Refresh();
               Application.DoEvents();

               KeyValuePair<string, string> property = (KeyValuePair<string, string>)propertyComboBox.SelectedItem;
               string propertyId = property.Key;
               SortedList<string, string> profiles = ae.ListViews(accountId, propertyId);
               profileComboBox.DataSource = new BindingSource(profiles, null);
               profileComboBox.DisplayMember = NativeLoader.ResolveString(43590);
               profileComboBox.ValueMember = NativeLoader.ResolveString(43604);
               for (int i = 0; i < profileComboBox.Items.Count; i++)
               {
                   if (ids[2] == ((KeyValuePair<string, string>)profileComboBox.Items[i]).Key)
                   {
                       profileComboBox.SelectedIndex = i;
                       break;
                   }
               }

               buttonDelete.Enabled = true;
               // Delete is enabled for any selection, Save only once the profile box shows text,
               // and Use only when functionList exists. None of the three is disabled again here.
               if (!string.IsNullOrEmpty(profileComboBox.Text)) buttonSave.Enabled = true;
               if (functionList != null) buttonUse.Enabled = true;
           }
           finally
           {
               // Cleared on every path, a failed query included, or the combo boxes stop reacting
               // to user changes.
               loading = false;
           }
       }

       /// <summary>
       /// Handles a user change of account: reloads the properties for it, then the profiles for
       /// whichever property is selected after that binding.
       /// </summary>
       private void accountComboBox_SelectedIndexChanged(object sender, EventArgs e)
       {
           if (loading) return;

           KeyValuePair<string, string> account = (KeyValuePair<string, string>)accountComboBox.SelectedItem;
           string accountId = account.Key;
           SortedList<string, string> properties = ae.ListProperties(accountId);
           propertyComboBox.DataSource = new BindingSource(properties, null);
           propertyComboBox.DisplayMember = NativeLoader.ResolveString(43614);
           propertyComboBox.ValueMember = NativeLoader.ResolveString(43628);
           this.Refresh();
           Application.DoEvents();

           KeyValuePair<string, string> property = (KeyValuePair<string, string>)propertyComboBox.SelectedItem;
           string propertyId = property.Key;
           SortedList<string, string> profiles = ae.ListViews(accountId, propertyId);
           profileComboBox.DataSource = new BindingSource(profiles, null);
           profileComboBox.DisplayMember = NativeLoader.ResolveString(43638);
           profileComboBox.ValueMember = NativeLoader.ResolveString(43652);
       }

       /// <summary>
       /// Handles a user change of property: reloads the profiles for the selected account and
       /// property. The account list is left unchanged.
       /// </summary>
       private void propertyComboBox_SelectedIndexChanged(object sender, EventArgs e)
       {
           if (loading) return;

           KeyValuePair<string, string> account = (KeyValuePair<string, string>)accountComboBox.SelectedItem;
           string accountId = account.Key;
           KeyValuePair<string, string> property = (KeyValuePair<string, string>)propertyComboBox.SelectedItem;
           string propertyId = property.Key;
           SortedList<string, string> profiles = ae.ListViews(accountId, propertyId);
           profileComboBox.DataSource = new BindingSource(profiles, null);
           profileComboBox.DisplayMember = NativeLoader.ResolveString(43662);
           profileComboBox.ValueMember = NativeLoader.ResolveString(43676);
       }

       /// <summary>
       /// Disposes components only on an explicit dispose, then lets the base form release its
       /// controls.
       /// </summary>
       protected override void Dispose(bool disposing)
       {
           if (disposing && (components != null))
           {
               components.Dispose();
           }
           base.Dispose(disposing);
       }

    /// <summary>
    /// Builds the settings page and the browser page inside one tab control. The tabs sit at the
    /// bottom and are only one pixel tall, and showOnlyPage does the page switching. Every button
    /// routes to button_Click with a Tag it compares, and keyListBox, the account and property
    /// combo boxes, and webBrowser get their handlers wired here.
    /// </summary>
    private void InitializeComponent()
    {
      tabControl = new TabControl();
      settingsPage = new TabPage();
      keyGroupBox = new GroupBox();
      profileLabel = new Label();
      propertyLabel = new Label();
      accountLabel = new Label();
      profileComboBox = new ComboBox();
      propertyComboBox = new ComboBox();
      accountComboBox = new ComboBox();
      buttonUse = new Button();
      statusLabel = new Label();
      buttonDelete = new Button();
      buttonSave = new Button();
      keyListBox = new ListBox();
      loginGroupBox = new GroupBox();
      nameLabel = new Label();
      nameTextBox = new TextBox();
      buttonLogin = new Button();
      infoLabel = new Label();
      headerPanel = new Panel();
      headerLabel = new Label();
      titleLabel = new Label();
      buttonInfo = new Button();
      buttonClose = new Button();
      browserPage = new TabPage();
      webBrowser = new WebBrowser();
      tabControl.SuspendLayout();
      settingsPage.SuspendLayout();
      keyGroupBox.SuspendLayout();
      loginGroupBox.SuspendLayout();
      headerPanel.SuspendLayout();
      browserPage.SuspendLayout();
      this.SuspendLayout();

      tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
      tabControl.Controls.Add(settingsPage);
      tabControl.Controls.Add(browserPage);
      tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
      tabControl.ItemSize = new System.Drawing.Size(65, 1);
      tabControl.Location = new System.Drawing.Point(0, 0);
      tabControl.Margin = new System.Windows.Forms.Padding(0);
      tabControl.Name = NativeLoader.ResolveString(43686);
      tabControl.SelectedIndex = 0;
      tabControl.Size = new System.Drawing.Size(584, 562);
      tabControl.TabIndex = 1;

      settingsPage.Controls.Add(keyGroupBox);
      settingsPage.Controls.Add(loginGroupBox);
      settingsPage.Controls.Add(infoLabel);
      settingsPage.Controls.Add(headerPanel);
      settingsPage.Controls.Add(buttonInfo);
      settingsPage.Controls.Add(buttonClose);
      settingsPage.Location = new System.Drawing.Point(4, 4);
      settingsPage.Name = NativeLoader.ResolveString(43712);
      settingsPage.Padding = new System.Windows.Forms.Padding(3);
      settingsPage.Size = new System.Drawing.Size(576, 553);
      settingsPage.TabIndex = 0;
      settingsPage.Text = NativeLoader.ResolveString(43732);
      settingsPage.UseVisualStyleBackColor = true;

      keyGroupBox.Controls.Add(profileLabel);
      keyGroupBox.Controls.Add(propertyLabel);
      keyGroupBox.Controls.Add(accountLabel);
      keyGroupBox.Controls.Add(profileComboBox);
      keyGroupBox.Controls.Add(propertyComboBox);
      keyGroupBox.Controls.Add(accountComboBox);
      keyGroupBox.Controls.Add(buttonUse);
      keyGroupBox.Controls.Add(statusLabel);
      keyGroupBox.Controls.Add(buttonDelete);
      keyGroupBox.Controls.Add(buttonSave);
      keyGroupBox.Controls.Add(keyListBox);
      keyGroupBox.Location = new System.Drawing.Point(23, 190);
      keyGroupBox.Name = NativeLoader.ResolveString(43752);
      keyGroupBox.Size = new System.Drawing.Size(533, 301);
      keyGroupBox.TabIndex = 116;
      keyGroupBox.TabStop = false;
      keyGroupBox.Text = NativeLoader.ResolveString(43774);

      profileLabel.AutoSize = true;
      profileLabel.ForeColor = System.Drawing.Color.Black;
      profileLabel.Location = new System.Drawing.Point(17, 262);
      profileLabel.Name = NativeLoader.ResolveString(43836);
      profileLabel.Size = new System.Drawing.Size(79, 15);
      profileLabel.TabIndex = 119;
      profileLabel.Text = NativeLoader.ResolveString(43852);

      propertyLabel.AutoSize = true;
      propertyLabel.ForeColor = System.Drawing.Color.Black;
      propertyLabel.Location = new System.Drawing.Point(44, 233);
      propertyLabel.Name = NativeLoader.ResolveString(43884);
      propertyLabel.Size = new System.Drawing.Size(52, 15);
      propertyLabel.TabIndex = 118;
      propertyLabel.Text = NativeLoader.ResolveString(43900);

      accountLabel.AutoSize = true;
      accountLabel.ForeColor = System.Drawing.Color.Black;
      accountLabel.Location = new System.Drawing.Point(46, 204);
      accountLabel.Name = NativeLoader.ResolveString(43920);
      accountLabel.Size = new System.Drawing.Size(50, 15);
      accountLabel.TabIndex = 117;
      accountLabel.Text = NativeLoader.ResolveString(43936);

      profileComboBox.FormattingEnabled = true;
      profileComboBox.Location = new System.Drawing.Point(102, 259);
      profileComboBox.Name = NativeLoader.ResolveString(43954);
      profileComboBox.Size = new System.Drawing.Size(272, 23);
      profileComboBox.TabIndex = 115;

      propertyComboBox.FormattingEnabled = true;
      propertyComboBox.Location = new System.Drawing.Point(102, 230);
      propertyComboBox.Name = NativeLoader.ResolveString(43976);
      propertyComboBox.Size = new System.Drawing.Size(272, 23);
      propertyComboBox.TabIndex = 114;
      propertyComboBox.SelectedIndexChanged += new System.EventHandler(this.propertyComboBox_SelectedIndexChanged);

      accountComboBox.FormattingEnabled = true;
      accountComboBox.Location = new System.Drawing.Point(102, 201);
      accountComboBox.Name = NativeLoader.ResolveString(43998);
      accountComboBox.Size = new System.Drawing.Size(272, 23);
      accountComboBox.TabIndex = 113;
      accountComboBox.SelectedIndexChanged += new System.EventHandler(this.accountComboBox_SelectedIndexChanged);

      buttonUse.Enabled = false;
      buttonUse.ForeColor = System.Drawing.Color.Black;
      buttonUse.Location = new System.Drawing.Point(400, 135);
      buttonUse.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
      buttonUse.Name = NativeLoader.ResolveString(44020);
      buttonUse.Size = new System.Drawing.Size(110, 44);
      buttonUse.TabIndex = 112;
      buttonUse.Tag = NativeLoader.ResolveString(44038);
      buttonUse.Text = NativeLoader.ResolveString(44066);
      buttonUse.UseVisualStyleBackColor = true;
      buttonUse.Click += new System.EventHandler(this.button_Click);

      statusLabel.ForeColor = System.Drawing.Color.OrangeRed;
      statusLabel.Location = new System.Drawing.Point(380, 25);
      statusLabel.Name = NativeLoader.ResolveString(44118);
      statusLabel.Size = new System.Drawing.Size(147, 77);
      statusLabel.TabIndex = 111;

      buttonDelete.Enabled = false;
      buttonDelete.ForeColor = System.Drawing.Color.Black;
      buttonDelete.Location = new System.Drawing.Point(400, 106);
      buttonDelete.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
      buttonDelete.Name = NativeLoader.ResolveString(44134);
      buttonDelete.Size = new System.Drawing.Size(110, 23);
      buttonDelete.TabIndex = 110;
      buttonDelete.Tag = NativeLoader.ResolveString(44152);
      buttonDelete.Text = NativeLoader.ResolveString(44170);
      buttonDelete.UseVisualStyleBackColor = true;
      buttonDelete.Click += new System.EventHandler(this.button_Click);

      buttonSave.Enabled = false;
      buttonSave.ForeColor = System.Drawing.Color.Black;
      buttonSave.Location = new System.Drawing.Point(400, 185);
      buttonSave.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
      buttonSave.Name = NativeLoader.ResolveString(44198);
      buttonSave.Size = new System.Drawing.Size(110, 23);
      buttonSave.TabIndex = 3;
      buttonSave.Tag = NativeLoader.ResolveString(44216);
      buttonSave.Text = NativeLoader.ResolveString(44232);
      buttonSave.UseVisualStyleBackColor = true;
      buttonSave.Click += new System.EventHandler(this.button_Click);

      keyListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      keyListBox.FormattingEnabled = true;
      keyListBox.ItemHeight = 15;
      keyListBox.Location = new System.Drawing.Point(20, 25);
      keyListBox.Name = NativeLoader.ResolveString(44264);
      keyListBox.Size = new System.Drawing.Size(354, 167);
      keyListBox.TabIndex = 1;
      keyListBox.SelectedIndexChanged += new System.EventHandler(this.keyListBox_SelectedIndexChanged);

      loginGroupBox.Controls.Add(nameLabel);
      loginGroupBox.Controls.Add(nameTextBox);
      loginGroupBox.Controls.Add(buttonLogin);
      loginGroupBox.Location = new System.Drawing.Point(23, 114);
      loginGroupBox.Name = NativeLoader.ResolveString(44284);
      loginGroupBox.Size = new System.Drawing.Size(533, 70);
      loginGroupBox.TabIndex = 115;
      loginGroupBox.TabStop = false;
      loginGroupBox.Text = NativeLoader.ResolveString(44306);

      nameLabel.AutoSize = true;
      nameLabel.ForeColor = System.Drawing.Color.Black;
      nameLabel.Location = new System.Drawing.Point(17, 31);
      nameLabel.Name = NativeLoader.ResolveString(44362);
      nameLabel.Size = new System.Drawing.Size(102, 15);
      nameLabel.TabIndex = 116;
      nameLabel.Text = NativeLoader.ResolveString(44378);

      nameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      nameTextBox.Location = new System.Drawing.Point(126, 29);
      nameTextBox.Name = NativeLoader.ResolveString(44412);
      nameTextBox.Size = new System.Drawing.Size(248, 21);
      nameTextBox.TabIndex = 115;

      buttonLogin.ForeColor = System.Drawing.Color.Black;
      buttonLogin.Location = new System.Drawing.Point(400, 27);
      buttonLogin.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
      buttonLogin.Name = NativeLoader.ResolveString(44432);
      buttonLogin.Size = new System.Drawing.Size(110, 23);
      buttonLogin.TabIndex = 2;
      buttonLogin.Tag = NativeLoader.ResolveString(44450);
      buttonLogin.Text = NativeLoader.ResolveString(44460);
      buttonLogin.UseVisualStyleBackColor = true;
      buttonLogin.Click += new System.EventHandler(this.button_Click);

      infoLabel.BackColor = System.Drawing.Color.Transparent;
      infoLabel.Font = new System.Drawing.Font(NativeLoader.ResolveString(44486), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      infoLabel.ForeColor = System.Drawing.Color.ForestGreen;
      infoLabel.Location = new System.Drawing.Point(20, 77);
      infoLabel.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
      infoLabel.Name = NativeLoader.ResolveString(44530);
      infoLabel.Size = new System.Drawing.Size(536, 34);
      infoLabel.TabIndex = 109;
      infoLabel.Text = NativeLoader.ResolveString(44556);

      headerPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
      headerPanel.Controls.Add(headerLabel);
      headerPanel.Controls.Add(titleLabel);
      headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
      headerPanel.Font = new System.Drawing.Font(NativeLoader.ResolveString(44876), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      headerPanel.Location = new System.Drawing.Point(3, 3);
      headerPanel.Margin = new System.Windows.Forms.Padding(0);
      headerPanel.Name = NativeLoader.ResolveString(44920);
      headerPanel.Padding = new System.Windows.Forms.Padding(10);
      headerPanel.Size = new System.Drawing.Size(570, 55);
      headerPanel.TabIndex = 108;

      headerLabel.BackColor = System.Drawing.Color.Transparent;
      headerLabel.Font = new System.Drawing.Font(NativeLoader.ResolveString(44942), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      headerLabel.ForeColor = System.Drawing.Color.Black;
      headerLabel.Location = new System.Drawing.Point(146, 10);
      headerLabel.Margin = new System.Windows.Forms.Padding(0);
      headerLabel.Name = NativeLoader.ResolveString(44986);
      headerLabel.Size = new System.Drawing.Size(414, 34);
      headerLabel.TabIndex = 100;
      headerLabel.Text = NativeLoader.ResolveString(45006);

      titleLabel.BackColor = System.Drawing.Color.Transparent;
      titleLabel.Font = new System.Drawing.Font(NativeLoader.ResolveString(45244), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      titleLabel.ForeColor = System.Drawing.Color.Black;
      titleLabel.Location = new System.Drawing.Point(1, 1);
      titleLabel.Margin = new System.Windows.Forms.Padding(10);
      titleLabel.Name = NativeLoader.ResolveString(45288);
      titleLabel.Size = new System.Drawing.Size(135, 53);
      titleLabel.TabIndex = 99;
      titleLabel.Text = NativeLoader.ResolveString(45310);
      titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

      buttonInfo.Font = new System.Drawing.Font(NativeLoader.ResolveString(45378), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      buttonInfo.ForeColor = System.Drawing.Color.Black;
      buttonInfo.Location = new System.Drawing.Point(10, 515);
      buttonInfo.Name = NativeLoader.ResolveString(45422);
      buttonInfo.Size = new System.Drawing.Size(75, 23);
      buttonInfo.TabIndex = 107;
      buttonInfo.Tag = NativeLoader.ResolveString(45436);
      buttonInfo.Text = NativeLoader.ResolveString(45448);
      buttonInfo.UseVisualStyleBackColor = true;
      buttonInfo.Click += new System.EventHandler(this.button_Click);

      buttonClose.Font = new System.Drawing.Font(NativeLoader.ResolveString(45460), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      buttonClose.ForeColor = System.Drawing.Color.Black;
      buttonClose.Location = new System.Drawing.Point(495, 515);
      buttonClose.Name = NativeLoader.ResolveString(45504);
      buttonClose.Size = new System.Drawing.Size(75, 23);
      buttonClose.TabIndex = 105;
      buttonClose.Tag = NativeLoader.ResolveString(45522);
      buttonClose.Text = NativeLoader.ResolveString(45538);
      buttonClose.UseVisualStyleBackColor = true;
      buttonClose.Click += new System.EventHandler(this.button_Click);

      browserPage.Controls.Add(webBrowser);
      browserPage.Location = new System.Drawing.Point(4, 4);
      browserPage.Name = NativeLoader.ResolveString(45552);
      browserPage.Padding = new System.Windows.Forms.Padding(3);
      browserPage.Size = new System.Drawing.Size(576, 553);
      browserPage.TabIndex = 1;
      browserPage.Text = NativeLoader.ResolveString(45572);
      browserPage.UseVisualStyleBackColor = true;

      webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
      webBrowser.Location = new System.Drawing.Point(3, 3);
      webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
      webBrowser.Name = NativeLoader.ResolveString(45592);
      webBrowser.Size = new System.Drawing.Size(570, 547);
      webBrowser.TabIndex = 1;
      webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);

      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.ClientSize = new System.Drawing.Size(584, 562);
      this.Controls.Add(tabControl);
      this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ForeColor = System.Drawing.Color.DimGray;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.Name = "ConfigForm";
      this.Text = "Google Analytics";
      tabControl.ResumeLayout(false);
      settingsPage.ResumeLayout(false);
      keyGroupBox.ResumeLayout(false);
      keyGroupBox.PerformLayout();
      loginGroupBox.ResumeLayout(false);
      loginGroupBox.PerformLayout();
      headerPanel.ResumeLayout(false);
      browserPage.ResumeLayout(false);
      this.ResumeLayout(false);
    }

}

}

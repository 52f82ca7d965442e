using Bootstrap;
namespace belveVia
{
    internal partial class ConnectorForm : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectorForm));
			this.stateCode = new System.Windows.Forms.TabControl();
			this.modeDState = new System.Windows.Forms.TabPage();
			this.enabledFlag = new System.Windows.Forms.Label();
			this.exportLabel = new System.Windows.Forms.Label();
			this.LoginList = new System.Windows.Forms.ComboBox();
			this.timeoutSeconds = new System.Windows.Forms.Label();
			this.ViewList = new System.Windows.Forms.ComboBox();
			this.siteLabel = new System.Windows.Forms.Label();
			this.PropertyList = new System.Windows.Forms.ComboBox();
			this.propertyLabel = new System.Windows.Forms.Label();
			this.AccountList = new System.Windows.Forms.ComboBox();
			this.modeAState = new System.Windows.Forms.TabPage();
			this.stampBox = new System.Windows.Forms.TextBox();
			this.digestBox = new System.Windows.Forms.Button();
			this.signatureBox = new System.Windows.Forms.Label();
			this.EntryCollection = new System.Windows.Forms.ListBox();
			this.notesBox = new System.Windows.Forms.Label();
			this.activeTab = new System.Windows.Forms.TabControl();
			this.conditionBox = new System.Windows.Forms.TabPage();
			this.commentBox = new System.Windows.Forms.ComboBox();
			this.entries = new System.Windows.Forms.ListBox();
			this.actionBox = new System.Windows.Forms.TabPage();
			this.aliasBox = new System.Windows.Forms.ComboBox();
			this.headers = new System.Windows.Forms.ListBox();
			this.cacheKey = new System.Windows.Forms.Button();
			this.cacheValue = new System.Windows.Forms.Button();
			this.cacheFlag = new System.Windows.Forms.Button();
			this.EntrySource = new System.Windows.Forms.ListBox();
			this.modeBState = new System.Windows.Forms.TabPage();
			this.pageToken = new System.Windows.Forms.GroupBox();
			this.hostBox = new System.Windows.Forms.Panel();
			this.suffixBox = new System.Windows.Forms.RadioButton();
			this.dataCheckBox = new System.Windows.Forms.RadioButton();
			this.prefixBox = new System.Windows.Forms.Label();
			this.leftOperand = new System.Windows.Forms.RadioButton();
			this.rightOperand = new System.Windows.Forms.RadioButton();
			this.headerBox = new System.Windows.Forms.ComboBox();
			this.dataBox = new System.Windows.Forms.ComboBox();
			this.includeTotals = new System.Windows.Forms.Label();
			this.includeEmpty = new System.Windows.Forms.TextBox();
			this.ignoreCase = new System.Windows.Forms.Button();
			this.useCache = new System.Windows.Forms.Button();
			this.FilterList = new System.Windows.Forms.ListBox();
			this.modeCState = new System.Windows.Forms.TabPage();
			this.retryCount = new System.Windows.Forms.Label();
			this.NamedRangeEnabled = new System.Windows.Forms.CheckBox();
			this.NamedRangeList = new System.Windows.Forms.ComboBox();
			this.EndDateEnabled = new System.Windows.Forms.CheckBox();
			this.PeriodEnabled = new System.Windows.Forms.CheckBox();
			this.StartDateEnabled = new System.Windows.Forms.CheckBox();
			this.filterBox = new System.Windows.Forms.GroupBox();
			this.SegmentEnabled = new System.Windows.Forms.RadioButton();
			this.GoalEnabled = new System.Windows.Forms.RadioButton();
			this.FilterEnabled = new System.Windows.Forms.RadioButton();
			this.RelativeStartList = new System.Windows.Forms.ComboBox();
			this.StartDateText = new System.Windows.Forms.TextBox();
			this.StartDatePicker = new System.Windows.Forms.DateTimePicker();
			this.advancedPanel = new System.Windows.Forms.GroupBox();
			this.DimensionSelected = new System.Windows.Forms.RadioButton();
			this.SortSelected = new System.Windows.Forms.RadioButton();
			this.FilterSelected = new System.Windows.Forms.RadioButton();
			this.RelativeEndList = new System.Windows.Forms.ComboBox();
			this.EndDateText = new System.Windows.Forms.TextBox();
			this.EndDatePicker = new System.Windows.Forms.DateTimePicker();
			this.IntervalList = new System.Windows.Forms.ComboBox();
			this.CountText = new System.Windows.Forms.TextBox();
			this.modeEState = new System.Windows.Forms.TabPage();
			this.tokenBox = new System.Windows.Forms.Label();
			this.TrackingState = new System.Windows.Forms.TextBox();
			this.saltBox = new System.Windows.Forms.Label();
			this.portBox = new System.Windows.Forms.Button();
			this.userBox = new System.Windows.Forms.Label();
			this.passBox = new System.Windows.Forms.Button();
			this.certBox = new System.Windows.Forms.Button();
			this.SortList = new System.Windows.Forms.ListBox();
			this.log = new System.Windows.Forms.ComboBox();
			this.rowCount = new System.Windows.Forms.Label();
			this.columnCount = new System.Windows.Forms.Button();
			this.proModeControl = new System.Windows.Forms.Button();
			this.reportBox = new System.Windows.Forms.Button();
			this.startDate = new System.Windows.Forms.Label();
			this.endDate = new System.Windows.Forms.Label();
			this.accountBox = new System.Windows.Forms.Panel();
			this.viewControl = new System.Windows.Forms.Button();
			this.stateCode.SuspendLayout();
			this.modeDState.SuspendLayout();
			this.modeAState.SuspendLayout();
			this.activeTab.SuspendLayout();
			this.conditionBox.SuspendLayout();
			this.actionBox.SuspendLayout();
			this.modeBState.SuspendLayout();
			this.pageToken.SuspendLayout();
			this.hostBox.SuspendLayout();
			this.modeCState.SuspendLayout();
			this.filterBox.SuspendLayout();
			this.advancedPanel.SuspendLayout();
			this.modeEState.SuspendLayout();
			this.accountBox.SuspendLayout();
			this.SuspendLayout();
			//
			// stateCode
			//
			this.stateCode.Controls.Add(this.modeDState);
			this.stateCode.Controls.Add(this.modeAState);
			this.stateCode.Controls.Add(this.modeBState);
			this.stateCode.Controls.Add(this.modeCState);
			this.stateCode.Controls.Add(this.modeEState);
			this.stateCode.ItemSize = new System.Drawing.Size(20, 20);
			this.stateCode.Location = new System.Drawing.Point(28, 120);
			this.stateCode.Multiline = true;
			this.stateCode.Name = Bootstrap.NativeLoader.ResolveString(21428);
			this.stateCode.Padding = new System.Drawing.Point(0, 0);
			this.stateCode.SelectedIndex = 0;
			this.stateCode.Size = new System.Drawing.Size(723, 397);
			this.stateCode.TabIndex = 267;
			//
			// modeDState
			//
			this.modeDState.Controls.Add(this.enabledFlag);
			this.modeDState.Controls.Add(this.exportLabel);
			this.modeDState.Controls.Add(this.LoginList);
			this.modeDState.Controls.Add(this.timeoutSeconds);
			this.modeDState.Controls.Add(this.ViewList);
			this.modeDState.Controls.Add(this.siteLabel);
			this.modeDState.Controls.Add(this.PropertyList);
			this.modeDState.Controls.Add(this.propertyLabel);
			this.modeDState.Controls.Add(this.AccountList);
			this.modeDState.Location = new System.Drawing.Point(4, 24);
			this.modeDState.Name = Bootstrap.NativeLoader.ResolveString(21454);
			this.modeDState.Padding = new System.Windows.Forms.Padding(3);
			this.modeDState.Size = new System.Drawing.Size(715, 369);
			this.modeDState.TabIndex = 3;
			this.modeDState.Text = Bootstrap.NativeLoader.ResolveString(21474);
			this.modeDState.UseVisualStyleBackColor = true;
			//
			// enabledFlag
			//
			this.enabledFlag.BackColor = System.Drawing.Color.Transparent;
			this.enabledFlag.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(21508), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.enabledFlag.ForeColor = System.Drawing.Color.DimGray;
			this.enabledFlag.Location = new System.Drawing.Point(419, 45);
			this.enabledFlag.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
			this.enabledFlag.Name = Bootstrap.NativeLoader.ResolveString(21552);
			this.enabledFlag.Size = new System.Drawing.Size(273, 223);
			this.enabledFlag.TabIndex = 279;
			this.enabledFlag.Text = resources.GetString(Bootstrap.NativeLoader.ResolveString(21570));
			//
			// exportLabel
			//
			this.exportLabel.AutoSize = true;
			this.exportLabel.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(21598), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.exportLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.exportLabel.Location = new System.Drawing.Point(64, 48);
			this.exportLabel.Name = Bootstrap.NativeLoader.ResolveString(21642);
			this.exportLabel.Size = new System.Drawing.Size(38, 15);
			this.exportLabel.TabIndex = 270;
			this.exportLabel.Text = Bootstrap.NativeLoader.ResolveString(21660);
			//
			// LoginList
			//
			this.LoginList.FormattingEnabled = true;
			this.LoginList.Location = new System.Drawing.Point(108, 45);
			this.LoginList.Name = Bootstrap.NativeLoader.ResolveString(21674);
			this.LoginList.Size = new System.Drawing.Size(238, 23);
			this.LoginList.TabIndex = 269;
			this.LoginList.SelectedIndexChanged += new System.EventHandler(this.LoadLogin);
			//
			// timeoutSeconds
			//
			this.timeoutSeconds.AutoSize = true;
			this.timeoutSeconds.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(21700), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.timeoutSeconds.ForeColor = System.Drawing.SystemColors.ControlText;
			this.timeoutSeconds.Location = new System.Drawing.Point(23, 198);
			this.timeoutSeconds.Name = Bootstrap.NativeLoader.ResolveString(21744);
			this.timeoutSeconds.Size = new System.Drawing.Size(79, 15);
			this.timeoutSeconds.TabIndex = 276;
			this.timeoutSeconds.Text = Bootstrap.NativeLoader.ResolveString(21762);
			//
			// ViewList
			//
			this.ViewList.FormattingEnabled = true;
			this.ViewList.Location = new System.Drawing.Point(108, 195);
			this.ViewList.Name = Bootstrap.NativeLoader.ResolveString(21794);
			this.ViewList.Size = new System.Drawing.Size(238, 23);
			this.ViewList.TabIndex = 275;
			this.ViewList.SelectedIndexChanged += new System.EventHandler(this.SelectView);
			//
			// siteLabel
			//
			this.siteLabel.AutoSize = true;
			this.siteLabel.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(21818), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.siteLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.siteLabel.Location = new System.Drawing.Point(52, 148);
			this.siteLabel.Name = Bootstrap.NativeLoader.ResolveString(21862);
			this.siteLabel.Size = new System.Drawing.Size(52, 15);
			this.siteLabel.TabIndex = 274;
			this.siteLabel.Text = Bootstrap.NativeLoader.ResolveString(21880);
			//
			// PropertyList
			//
			this.PropertyList.FormattingEnabled = true;
			this.PropertyList.Location = new System.Drawing.Point(108, 145);
			this.PropertyList.Name = Bootstrap.NativeLoader.ResolveString(21900);
			this.PropertyList.Size = new System.Drawing.Size(238, 23);
			this.PropertyList.TabIndex = 273;
			this.PropertyList.SelectedIndexChanged += new System.EventHandler(this.LoadViews);
			//
			// propertyLabel
			//
			this.propertyLabel.AutoSize = true;
			this.propertyLabel.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(21934), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.propertyLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.propertyLabel.Location = new System.Drawing.Point(52, 98);
			this.propertyLabel.Name = Bootstrap.NativeLoader.ResolveString(21978);
			this.propertyLabel.Size = new System.Drawing.Size(50, 15);
			this.propertyLabel.TabIndex = 272;
			this.propertyLabel.Text = Bootstrap.NativeLoader.ResolveString(21994);
			//
			// AccountList
			//
			this.AccountList.FormattingEnabled = true;
			this.AccountList.Location = new System.Drawing.Point(108, 95);
			this.AccountList.Name = Bootstrap.NativeLoader.ResolveString(22012);
			this.AccountList.Size = new System.Drawing.Size(238, 23);
			this.AccountList.TabIndex = 271;
			this.AccountList.SelectedIndexChanged += new System.EventHandler(this.LoadProperties);
			//
			// modeAState
			//
			this.modeAState.Controls.Add(this.stampBox);
			this.modeAState.Controls.Add(this.digestBox);
			this.modeAState.Controls.Add(this.signatureBox);
			this.modeAState.Controls.Add(this.EntryCollection);
			this.modeAState.Controls.Add(this.notesBox);
			this.modeAState.Controls.Add(this.activeTab);
			this.modeAState.Controls.Add(this.cacheKey);
			this.modeAState.Controls.Add(this.cacheValue);
			this.modeAState.Controls.Add(this.cacheFlag);
			this.modeAState.Controls.Add(this.EntrySource);
			this.modeAState.ForeColor = System.Drawing.SystemColors.ControlText;
			this.modeAState.Location = new System.Drawing.Point(4, 24);
			this.modeAState.Name = Bootstrap.NativeLoader.ResolveString(22042);
			this.modeAState.Padding = new System.Windows.Forms.Padding(3);
			this.modeAState.Size = new System.Drawing.Size(715, 369);
			this.modeAState.TabIndex = 0;
			this.modeAState.Text = Bootstrap.NativeLoader.ResolveString(22062);
			this.modeAState.UseVisualStyleBackColor = true;
			this.modeAState.Enter += new System.EventHandler(this.HandleNoOp);
			//
			// stampBox
			//
			this.stampBox.Location = new System.Drawing.Point(30, 340);
			this.stampBox.Name = Bootstrap.NativeLoader.ResolveString(22078);
			this.stampBox.Size = new System.Drawing.Size(192, 21);
			this.stampBox.TabIndex = 276;
			this.stampBox.TextChanged += new System.EventHandler(this.OpenHelp);
			//
			// digestBox
			//
			this.digestBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(22098), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.digestBox.Location = new System.Drawing.Point(228, 340);
			this.digestBox.Name = Bootstrap.NativeLoader.ResolveString(22142);
			this.digestBox.Size = new System.Drawing.Size(75, 23);
			this.digestBox.TabIndex = 275;
			this.digestBox.Text = Bootstrap.NativeLoader.ResolveString(22160);
			this.digestBox.UseVisualStyleBackColor = true;
			this.digestBox.Click += new System.EventHandler(this.ApplyMappings);
			//
			// signatureBox
			//
			this.signatureBox.AutoSize = true;
			this.signatureBox.BackColor = System.Drawing.Color.Transparent;
			this.signatureBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(22186), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.signatureBox.ForeColor = System.Drawing.Color.DimGray;
			this.signatureBox.Location = new System.Drawing.Point(341, 13);
			this.signatureBox.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
			this.signatureBox.Name = Bootstrap.NativeLoader.ResolveString(22230);
			this.signatureBox.Size = new System.Drawing.Size(137, 15);
			this.signatureBox.TabIndex = 273;
			this.signatureBox.Text = Bootstrap.NativeLoader.ResolveString(22248);
			//
			// EntryCollection
			//
			this.EntryCollection.ForeColor = System.Drawing.Color.DarkBlue;
			this.EntryCollection.FormattingEnabled = true;
			this.EntryCollection.ItemHeight = 15;
			this.EntryCollection.Location = new System.Drawing.Point(493, 158);
			this.EntryCollection.Name = Bootstrap.NativeLoader.ResolveString(22300);
			this.EntryCollection.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.EntryCollection.Size = new System.Drawing.Size(201, 154);
			this.EntryCollection.TabIndex = 272;
			this.EntryCollection.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListBoxDragOver);
			this.EntryCollection.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListBoxDragEnter);
			this.EntryCollection.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBoxMouseDown);
			//
			// notesBox
			//
			this.notesBox.BackColor = System.Drawing.Color.Transparent;
			this.notesBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(22320), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.notesBox.ForeColor = System.Drawing.Color.DimGray;
			this.notesBox.Location = new System.Drawing.Point(323, 137);
			this.notesBox.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
			this.notesBox.Name = Bootstrap.NativeLoader.ResolveString(22364);
			this.notesBox.Size = new System.Drawing.Size(162, 193);
			this.notesBox.TabIndex = 270;
			this.notesBox.Text = Bootstrap.NativeLoader.ResolveString(22400);
			//
			// activeTab
			//
			this.activeTab.Controls.Add(this.conditionBox);
			this.activeTab.Controls.Add(this.actionBox);
			this.activeTab.Location = new System.Drawing.Point(20, 12);
			this.activeTab.Name = Bootstrap.NativeLoader.ResolveString(22410);
			this.activeTab.SelectedIndex = 0;
			this.activeTab.Size = new System.Drawing.Size(298, 318);
			this.activeTab.TabIndex = 268;
			//
			// conditionBox
			//
			this.conditionBox.Controls.Add(this.commentBox);
			this.conditionBox.Controls.Add(this.entries);
			this.conditionBox.Location = new System.Drawing.Point(4, 24);
			this.conditionBox.Name = Bootstrap.NativeLoader.ResolveString(22436);
			this.conditionBox.Padding = new System.Windows.Forms.Padding(3);
			this.conditionBox.Size = new System.Drawing.Size(290, 290);
			this.conditionBox.TabIndex = 0;
			this.conditionBox.Text = Bootstrap.NativeLoader.ResolveString(22466);
			this.conditionBox.UseVisualStyleBackColor = true;
			//
			// commentBox
			//
			this.commentBox.FormattingEnabled = true;
			this.commentBox.ItemHeight = 15;
			this.commentBox.Location = new System.Drawing.Point(6, 7);
			this.commentBox.MaxDropDownItems = 15;
			this.commentBox.Name = Bootstrap.NativeLoader.ResolveString(22490);
			this.commentBox.Size = new System.Drawing.Size(192, 23);
			this.commentBox.TabIndex = 270;
			this.commentBox.SelectedIndexChanged += new System.EventHandler(this.FillDimensionList);
			//
			// entries
			//
			this.entries.ForeColor = System.Drawing.Color.Blue;
			this.entries.FormattingEnabled = true;
			this.entries.ItemHeight = 15;
			this.entries.Location = new System.Drawing.Point(6, 36);
			this.entries.Name = Bootstrap.NativeLoader.ResolveString(22532);
			this.entries.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.entries.Size = new System.Drawing.Size(280, 244);
			this.entries.TabIndex = 3;
			this.entries.SelectedIndexChanged += new System.EventHandler(this.ShowDimensionNotes);
			this.entries.DoubleClick += new System.EventHandler(this.AddChosenFields);
			//
			// actionBox
			//
			this.actionBox.Controls.Add(this.aliasBox);
			this.actionBox.Controls.Add(this.headers);
			this.actionBox.Location = new System.Drawing.Point(4, 22);
			this.actionBox.Name = Bootstrap.NativeLoader.ResolveString(22564);
			this.actionBox.Padding = new System.Windows.Forms.Padding(3);
			this.actionBox.Size = new System.Drawing.Size(290, 292);
			this.actionBox.TabIndex = 1;
			this.actionBox.Text = Bootstrap.NativeLoader.ResolveString(22588);
			this.actionBox.UseVisualStyleBackColor = true;
			//
			// aliasBox
			//
			this.aliasBox.FormattingEnabled = true;
			this.aliasBox.ItemHeight = 15;
			this.aliasBox.Location = new System.Drawing.Point(6, 6);
			this.aliasBox.MaxDropDownItems = 15;
			this.aliasBox.Name = Bootstrap.NativeLoader.ResolveString(22606);
			this.aliasBox.Size = new System.Drawing.Size(192, 23);
			this.aliasBox.TabIndex = 271;
			this.aliasBox.SelectedIndexChanged += new System.EventHandler(this.FillMetricList);
			//
			// headers
			//
			this.headers.ForeColor = System.Drawing.Color.DarkBlue;
			this.headers.FormattingEnabled = true;
			this.headers.ItemHeight = 15;
			this.headers.Location = new System.Drawing.Point(6, 36);
			this.headers.Name = Bootstrap.NativeLoader.ResolveString(22642);
			this.headers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.headers.Size = new System.Drawing.Size(278, 244);
			this.headers.TabIndex = 4;
			this.headers.SelectedIndexChanged += new System.EventHandler(this.ShowMetricNotes);
			this.headers.DoubleClick += new System.EventHandler(this.AddChosenFields);
			//
			// cacheKey
			//
			this.cacheKey.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(22668), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cacheKey.Location = new System.Drawing.Point(619, 8);
			this.cacheKey.Name = Bootstrap.NativeLoader.ResolveString(22712);
			this.cacheKey.Size = new System.Drawing.Size(75, 23);
			this.cacheKey.TabIndex = 8;
			this.cacheKey.Text = Bootstrap.NativeLoader.ResolveString(22730);
			this.cacheKey.UseVisualStyleBackColor = true;
			this.cacheKey.Click += new System.EventHandler(this.ClearChosenFields);
			//
			// cacheValue
			//
			this.cacheValue.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(22744), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cacheValue.Location = new System.Drawing.Point(364, 101);
			this.cacheValue.Name = Bootstrap.NativeLoader.ResolveString(22788);
			this.cacheValue.Size = new System.Drawing.Size(75, 23);
			this.cacheValue.TabIndex = 6;
			this.cacheValue.Text = Bootstrap.NativeLoader.ResolveString(22806);
			this.cacheValue.UseVisualStyleBackColor = true;
			this.cacheValue.Click += new System.EventHandler(this.RemoveChosenFields);
			//
			// cacheFlag
			//
			this.cacheFlag.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(22814), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cacheFlag.Location = new System.Drawing.Point(364, 72);
			this.cacheFlag.Name = Bootstrap.NativeLoader.ResolveString(22858);
			this.cacheFlag.Size = new System.Drawing.Size(75, 23);
			this.cacheFlag.TabIndex = 5;
			this.cacheFlag.Text = Bootstrap.NativeLoader.ResolveString(22876);
			this.cacheFlag.UseVisualStyleBackColor = true;
			this.cacheFlag.Click += new System.EventHandler(this.AddChosenFields);
			//
			// EntrySource
			//
			this.EntrySource.ForeColor = System.Drawing.Color.Blue;
			this.EntrySource.FormattingEnabled = true;
			this.EntrySource.ItemHeight = 15;
			this.EntrySource.Location = new System.Drawing.Point(493, 43);
			this.EntrySource.Name = Bootstrap.NativeLoader.ResolveString(22884);
			this.EntrySource.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.EntrySource.Size = new System.Drawing.Size(201, 109);
			this.EntrySource.TabIndex = 4;
			this.EntrySource.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListBoxDragOver);
			this.EntrySource.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListBoxDragEnter);
			this.EntrySource.DoubleClick += new System.EventHandler(this.RemoveChosenFields);
			this.EntrySource.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBoxMouseDown);
			//
			// modeBState
			//
			this.modeBState.Controls.Add(this.pageToken);
			this.modeBState.Controls.Add(this.ignoreCase);
			this.modeBState.Controls.Add(this.useCache);
			this.modeBState.Controls.Add(this.FilterList);
			this.modeBState.Location = new System.Drawing.Point(4, 24);
			this.modeBState.Name = Bootstrap.NativeLoader.ResolveString(22904);
			this.modeBState.Padding = new System.Windows.Forms.Padding(3);
			this.modeBState.Size = new System.Drawing.Size(715, 369);
			this.modeBState.TabIndex = 1;
			this.modeBState.Text = Bootstrap.NativeLoader.ResolveString(22924);
			this.modeBState.UseVisualStyleBackColor = true;
			this.modeBState.Enter += new System.EventHandler(this.HandleFiltersPageEnter);
			//
			// pageToken
			//
			this.pageToken.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pageToken.Controls.Add(this.hostBox);
			this.pageToken.Controls.Add(this.prefixBox);
			this.pageToken.Controls.Add(this.leftOperand);
			this.pageToken.Controls.Add(this.rightOperand);
			this.pageToken.Controls.Add(this.headerBox);
			this.pageToken.Controls.Add(this.dataBox);
			this.pageToken.Controls.Add(this.includeTotals);
			this.pageToken.Controls.Add(this.includeEmpty);
			this.pageToken.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(22942), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pageToken.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pageToken.Location = new System.Drawing.Point(26, 21);
			this.pageToken.Name = Bootstrap.NativeLoader.ResolveString(22986);
			this.pageToken.Size = new System.Drawing.Size(579, 117);
			this.pageToken.TabIndex = 135;
			this.pageToken.TabStop = false;
			this.pageToken.Text = Bootstrap.NativeLoader.ResolveString(23008);
			//
			// hostBox
			//
			this.hostBox.Controls.Add(this.suffixBox);
			this.hostBox.Controls.Add(this.dataCheckBox);
			this.hostBox.Location = new System.Drawing.Point(276, 18);
			this.hostBox.Name = Bootstrap.NativeLoader.ResolveString(23034);
			this.hostBox.Size = new System.Drawing.Size(140, 25);
			this.hostBox.TabIndex = 126;
			//
			// suffixBox
			//
			this.suffixBox.AutoSize = true;
			this.suffixBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(23050), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.suffixBox.Location = new System.Drawing.Point(72, 3);
			this.suffixBox.Name = Bootstrap.NativeLoader.ResolveString(23094);
			this.suffixBox.Size = new System.Drawing.Size(43, 19);
			this.suffixBox.TabIndex = 125;
			this.suffixBox.Text = Bootstrap.NativeLoader.ResolveString(23124);
			this.suffixBox.UseVisualStyleBackColor = true;
			//
			// dataCheckBox
			//
			this.dataCheckBox.AutoSize = true;
			this.dataCheckBox.Checked = true;
			this.dataCheckBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(23132), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataCheckBox.Location = new System.Drawing.Point(16, 3);
			this.dataCheckBox.Name = Bootstrap.NativeLoader.ResolveString(23176);
			this.dataCheckBox.Size = new System.Drawing.Size(50, 19);
			this.dataCheckBox.TabIndex = 124;
			this.dataCheckBox.TabStop = true;
			this.dataCheckBox.Text = Bootstrap.NativeLoader.ResolveString(23208);
			this.dataCheckBox.UseVisualStyleBackColor = true;
			//
			// prefixBox
			//
			this.prefixBox.AutoSize = true;
			this.prefixBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(23218), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.prefixBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.prefixBox.Location = new System.Drawing.Point(32, 48);
			this.prefixBox.Name = Bootstrap.NativeLoader.ResolveString(23262);
			this.prefixBox.Size = new System.Drawing.Size(34, 15);
			this.prefixBox.TabIndex = 123;
			this.prefixBox.Text = Bootstrap.NativeLoader.ResolveString(23278);
			//
			// leftOperand
			//
			this.leftOperand.AutoSize = true;
			this.leftOperand.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(23292), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.leftOperand.Location = new System.Drawing.Point(72, 21);
			this.leftOperand.Name = Bootstrap.NativeLoader.ResolveString(23336);
			this.leftOperand.Size = new System.Drawing.Size(85, 19);
			this.leftOperand.TabIndex = 122;
			this.leftOperand.Text = Bootstrap.NativeLoader.ResolveString(23364);
			this.leftOperand.UseVisualStyleBackColor = true;
			this.leftOperand.CheckedChanged += new System.EventHandler(this.FillFilterFieldsWithDimensions);
			//
			// rightOperand
			//
			this.rightOperand.AutoSize = true;
			this.rightOperand.Checked = true;
			this.rightOperand.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(23386), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rightOperand.Location = new System.Drawing.Point(163, 21);
			this.rightOperand.Name = Bootstrap.NativeLoader.ResolveString(23430);
			this.rightOperand.Size = new System.Drawing.Size(59, 19);
			this.rightOperand.TabIndex = 121;
			this.rightOperand.TabStop = true;
			this.rightOperand.Text = Bootstrap.NativeLoader.ResolveString(23458);
			this.rightOperand.UseVisualStyleBackColor = true;
			this.rightOperand.CheckedChanged += new System.EventHandler(this.FillFilterFieldsWithMetrics);
			//
			// headerBox
			//
			this.headerBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(23474), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headerBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.headerBox.FormattingEnabled = true;
			this.headerBox.Location = new System.Drawing.Point(72, 46);
			this.headerBox.Name = Bootstrap.NativeLoader.ResolveString(23488);
			this.headerBox.Size = new System.Drawing.Size(214, 23);
			this.headerBox.TabIndex = 111;
			//
			// dataBox
			//
			this.dataBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(23522), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dataBox.FormattingEnabled = true;
			this.dataBox.Items.AddRange(new object[] {
				Bootstrap.NativeLoader.ResolveString(23566),
				Bootstrap.NativeLoader.ResolveString(23572),
				Bootstrap.NativeLoader.ResolveString(23580),
				Bootstrap.NativeLoader.ResolveString(23586),
				Bootstrap.NativeLoader.ResolveString(23594),
				Bootstrap.NativeLoader.ResolveString(23600),
				Bootstrap.NativeLoader.ResolveString(23608),
				Bootstrap.NativeLoader.ResolveString(23616),
				Bootstrap.NativeLoader.ResolveString(23632),
				Bootstrap.NativeLoader.ResolveString(23658),
				Bootstrap.NativeLoader.ResolveString(23708),
				Bootstrap.NativeLoader.ResolveString(23728),
				Bootstrap.NativeLoader.ResolveString(23772),
				Bootstrap.NativeLoader.ResolveString(23808)});
			this.dataBox.Location = new System.Drawing.Point(292, 45);
			this.dataBox.Name = Bootstrap.NativeLoader.ResolveString(23868);
			this.dataBox.Size = new System.Drawing.Size(263, 23);
			this.dataBox.TabIndex = 112;
			//
			// includeTotals
			//
			this.includeTotals.AutoSize = true;
			this.includeTotals.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(23904), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.includeTotals.ForeColor = System.Drawing.SystemColors.ControlText;
			this.includeTotals.Location = new System.Drawing.Point(28, 77);
			this.includeTotals.Name = Bootstrap.NativeLoader.ResolveString(23948);
			this.includeTotals.Size = new System.Drawing.Size(38, 15);
			this.includeTotals.TabIndex = 115;
			this.includeTotals.Text = Bootstrap.NativeLoader.ResolveString(23964);
			//
			// includeEmpty
			//
			this.includeEmpty.Location = new System.Drawing.Point(72, 74);
			this.includeEmpty.Name = Bootstrap.NativeLoader.ResolveString(23978);
			this.includeEmpty.Size = new System.Drawing.Size(483, 22);
			this.includeEmpty.TabIndex = 120;
			//
			// ignoreCase
			//
			this.ignoreCase.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(24006), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ignoreCase.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ignoreCase.Location = new System.Drawing.Point(611, 183);
			this.ignoreCase.Name = Bootstrap.NativeLoader.ResolveString(24050);
			this.ignoreCase.Size = new System.Drawing.Size(75, 23);
			this.ignoreCase.TabIndex = 131;
			this.ignoreCase.Tag = Bootstrap.NativeLoader.ResolveString(24068);
			this.ignoreCase.Text = Bootstrap.NativeLoader.ResolveString(24094);
			this.ignoreCase.UseVisualStyleBackColor = true;
			this.ignoreCase.Click += new System.EventHandler(this.RemoveFilters);
			//
			// useCache
			//
			this.useCache.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(24110), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.useCache.ForeColor = System.Drawing.SystemColors.ControlText;
			this.useCache.Location = new System.Drawing.Point(611, 86);
			this.useCache.Name = Bootstrap.NativeLoader.ResolveString(24154);
			this.useCache.Size = new System.Drawing.Size(75, 23);
			this.useCache.TabIndex = 130;
			this.useCache.Tag = Bootstrap.NativeLoader.ResolveString(24174);
			this.useCache.Text = Bootstrap.NativeLoader.ResolveString(24200);
			this.useCache.UseVisualStyleBackColor = true;
			this.useCache.Click += new System.EventHandler(this.AddFilter);
			//
			// FilterList
			//
			this.FilterList.BackColor = System.Drawing.SystemColors.Control;
			this.FilterList.FormattingEnabled = true;
			this.FilterList.ItemHeight = 15;
			this.FilterList.Location = new System.Drawing.Point(26, 154);
			this.FilterList.Name = Bootstrap.NativeLoader.ResolveString(24210);
			this.FilterList.Size = new System.Drawing.Size(579, 184);
			this.FilterList.TabIndex = 129;
			//
			// modeCState
			//
			this.modeCState.Controls.Add(this.retryCount);
			this.modeCState.Controls.Add(this.NamedRangeEnabled);
			this.modeCState.Controls.Add(this.NamedRangeList);
			this.modeCState.Controls.Add(this.EndDateEnabled);
			this.modeCState.Controls.Add(this.PeriodEnabled);
			this.modeCState.Controls.Add(this.StartDateEnabled);
			this.modeCState.Controls.Add(this.filterBox);
			this.modeCState.Controls.Add(this.advancedPanel);
			this.modeCState.Controls.Add(this.IntervalList);
			this.modeCState.Controls.Add(this.CountText);
			this.modeCState.Location = new System.Drawing.Point(4, 24);
			this.modeCState.Name = Bootstrap.NativeLoader.ResolveString(24230);
			this.modeCState.Padding = new System.Windows.Forms.Padding(3);
			this.modeCState.Size = new System.Drawing.Size(715, 369);
			this.modeCState.TabIndex = 2;
			this.modeCState.Text = Bootstrap.NativeLoader.ResolveString(24250);
			this.modeCState.UseVisualStyleBackColor = true;
			//
			// retryCount
			//
			this.retryCount.BackColor = System.Drawing.Color.Transparent;
			this.retryCount.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(24264), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.retryCount.ForeColor = System.Drawing.Color.DimGray;
			this.retryCount.Location = new System.Drawing.Point(20, 41);
			this.retryCount.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
			this.retryCount.Name = Bootstrap.NativeLoader.ResolveString(24308);
			this.retryCount.Size = new System.Drawing.Size(221, 282);
			this.retryCount.TabIndex = 267;
			this.retryCount.Text = resources.GetString(Bootstrap.NativeLoader.ResolveString(24324));
			//
			// NamedRangeEnabled
			//
			this.NamedRangeEnabled.AutoSize = true;
			this.NamedRangeEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.NamedRangeEnabled.Location = new System.Drawing.Point(264, 45);
			this.NamedRangeEnabled.Name = Bootstrap.NativeLoader.ResolveString(24350);
			this.NamedRangeEnabled.Size = new System.Drawing.Size(60, 19);
			this.NamedRangeEnabled.TabIndex = 191;
			this.NamedRangeEnabled.Text = Bootstrap.NativeLoader.ResolveString(24372);
			this.NamedRangeEnabled.UseVisualStyleBackColor = true;
			this.NamedRangeEnabled.CheckedChanged += new System.EventHandler(this.OnNamedRangeChanged);
			//
			// NamedRangeList
			//
			this.NamedRangeList.FormattingEnabled = true;
			this.NamedRangeList.Items.AddRange(new object[] {
				Bootstrap.NativeLoader.ResolveString(24388),
				Bootstrap.NativeLoader.ResolveString(24402),
				Bootstrap.NativeLoader.ResolveString(24424),
				Bootstrap.NativeLoader.ResolveString(24450),
				Bootstrap.NativeLoader.ResolveString(24478)});
			this.NamedRangeList.Location = new System.Drawing.Point(330, 43);
			this.NamedRangeList.Name = Bootstrap.NativeLoader.ResolveString(24506);
			this.NamedRangeList.Size = new System.Drawing.Size(208, 23);
			this.NamedRangeList.TabIndex = 190;
			this.NamedRangeList.Text = Bootstrap.NativeLoader.ResolveString(24528);
			this.NamedRangeList.SelectedIndexChanged += new System.EventHandler(this.SelectNamedRange);
			//
			// EndDateEnabled
			//
			this.EndDateEnabled.AutoSize = true;
			this.EndDateEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.EndDateEnabled.Location = new System.Drawing.Point(264, 203);
			this.EndDateEnabled.Name = Bootstrap.NativeLoader.ResolveString(24556);
			this.EndDateEnabled.Size = new System.Drawing.Size(47, 19);
			this.EndDateEnabled.TabIndex = 189;
			this.EndDateEnabled.Text = Bootstrap.NativeLoader.ResolveString(24578);
			this.EndDateEnabled.UseVisualStyleBackColor = true;
			this.EndDateEnabled.CheckedChanged += new System.EventHandler(this.OnEndDateChanged);
			//
			// PeriodEnabled
			//
			this.PeriodEnabled.AutoSize = true;
			this.PeriodEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PeriodEnabled.Location = new System.Drawing.Point(264, 158);
			this.PeriodEnabled.Name = Bootstrap.NativeLoader.ResolveString(24588);
			this.PeriodEnabled.Size = new System.Drawing.Size(71, 19);
			this.PeriodEnabled.TabIndex = 188;
			this.PeriodEnabled.Text = Bootstrap.NativeLoader.ResolveString(24610);
			this.PeriodEnabled.UseVisualStyleBackColor = true;
			this.PeriodEnabled.CheckedChanged += new System.EventHandler(this.OnPeriodChanged);
			//
			// StartDateEnabled
			//
			this.StartDateEnabled.AutoSize = true;
			this.StartDateEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.StartDateEnabled.Location = new System.Drawing.Point(264, 90);
			this.StartDateEnabled.Name = Bootstrap.NativeLoader.ResolveString(24630);
			this.StartDateEnabled.Size = new System.Drawing.Size(49, 19);
			this.StartDateEnabled.TabIndex = 187;
			this.StartDateEnabled.Text = Bootstrap.NativeLoader.ResolveString(24652);
			this.StartDateEnabled.UseVisualStyleBackColor = true;
			this.StartDateEnabled.CheckedChanged += new System.EventHandler(this.OnStartDateChanged);
			//
			// filterBox
			//
			this.filterBox.Controls.Add(this.SegmentEnabled);
			this.filterBox.Controls.Add(this.GoalEnabled);
			this.filterBox.Controls.Add(this.FilterEnabled);
			this.filterBox.Controls.Add(this.RelativeStartList);
			this.filterBox.Controls.Add(this.StartDateText);
			this.filterBox.Controls.Add(this.StartDatePicker);
			this.filterBox.Enabled = false;
			this.filterBox.Location = new System.Drawing.Point(313, 70);
			this.filterBox.Name = Bootstrap.NativeLoader.ResolveString(24666);
			this.filterBox.Size = new System.Drawing.Size(367, 80);
			this.filterBox.TabIndex = 186;
			this.filterBox.TabStop = false;
			//
			// SegmentEnabled
			//
			this.SegmentEnabled.AutoSize = true;
			this.SegmentEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SegmentEnabled.Location = new System.Drawing.Point(255, 20);
			this.SegmentEnabled.Name = Bootstrap.NativeLoader.ResolveString(24688);
			this.SegmentEnabled.Size = new System.Drawing.Size(88, 19);
			this.SegmentEnabled.TabIndex = 170;
			this.SegmentEnabled.Text = Bootstrap.NativeLoader.ResolveString(24718);
			this.SegmentEnabled.UseVisualStyleBackColor = true;
			//
			// GoalEnabled
			//
			this.GoalEnabled.AutoSize = true;
			this.GoalEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GoalEnabled.Location = new System.Drawing.Point(137, 20);
			this.GoalEnabled.Name = Bootstrap.NativeLoader.ResolveString(24748);
			this.GoalEnabled.Size = new System.Drawing.Size(61, 19);
			this.GoalEnabled.TabIndex = 169;
			this.GoalEnabled.Text = Bootstrap.NativeLoader.ResolveString(24778);
			this.GoalEnabled.UseVisualStyleBackColor = true;
			//
			// FilterEnabled
			//
			this.FilterEnabled.AutoSize = true;
			this.FilterEnabled.Checked = true;
			this.FilterEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FilterEnabled.Location = new System.Drawing.Point(22, 20);
			this.FilterEnabled.Name = Bootstrap.NativeLoader.ResolveString(24798);
			this.FilterEnabled.Size = new System.Drawing.Size(75, 19);
			this.FilterEnabled.TabIndex = 168;
			this.FilterEnabled.TabStop = true;
			this.FilterEnabled.Text = Bootstrap.NativeLoader.ResolveString(24828);
			this.FilterEnabled.UseVisualStyleBackColor = true;
			//
			// RelativeStartList
			//
			this.RelativeStartList.FormattingEnabled = true;
			this.RelativeStartList.Items.AddRange(new object[] {
				Bootstrap.NativeLoader.ResolveString(24852),
				Bootstrap.NativeLoader.ResolveString(24866),
				Bootstrap.NativeLoader.ResolveString(24888),
				Bootstrap.NativeLoader.ResolveString(24910),
				Bootstrap.NativeLoader.ResolveString(24938),
				Bootstrap.NativeLoader.ResolveString(24962),
				Bootstrap.NativeLoader.ResolveString(24984),
				Bootstrap.NativeLoader.ResolveString(25012)});
			this.RelativeStartList.Location = new System.Drawing.Point(137, 43);
			this.RelativeStartList.Name = Bootstrap.NativeLoader.ResolveString(25036);
			this.RelativeStartList.Size = new System.Drawing.Size(109, 23);
			this.RelativeStartList.TabIndex = 79;
			this.RelativeStartList.Text = Bootstrap.NativeLoader.ResolveString(25060);
			this.RelativeStartList.SelectedIndexChanged += new System.EventHandler(this.SelectRelativeStartDate);
			//
			// StartDateText
			//
			this.StartDateText.Location = new System.Drawing.Point(252, 43);
			this.StartDateText.Name = Bootstrap.NativeLoader.ResolveString(25084);
			this.StartDateText.Size = new System.Drawing.Size(105, 21);
			this.StartDateText.TabIndex = 74;
			this.StartDateText.TextChanged += new System.EventHandler(this.SelectStartDateText);
			//
			// StartDatePicker
			//
			this.StartDatePicker.CustomFormat = Bootstrap.NativeLoader.ResolveString(25104);
			this.StartDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.StartDatePicker.Location = new System.Drawing.Point(22, 45);
			this.StartDatePicker.Name = Bootstrap.NativeLoader.ResolveString(25128);
			this.StartDatePicker.Size = new System.Drawing.Size(109, 21);
			this.StartDatePicker.TabIndex = 65;
			this.StartDatePicker.ValueChanged += new System.EventHandler(this.SelectFixedStartDate);
			//
			// advancedPanel
			//
			this.advancedPanel.Controls.Add(this.DimensionSelected);
			this.advancedPanel.Controls.Add(this.SortSelected);
			this.advancedPanel.Controls.Add(this.FilterSelected);
			this.advancedPanel.Controls.Add(this.RelativeEndList);
			this.advancedPanel.Controls.Add(this.EndDateText);
			this.advancedPanel.Controls.Add(this.EndDatePicker);
			this.advancedPanel.Location = new System.Drawing.Point(313, 183);
			this.advancedPanel.Name = Bootstrap.NativeLoader.ResolveString(25162);
			this.advancedPanel.Size = new System.Drawing.Size(367, 80);
			this.advancedPanel.TabIndex = 185;
			this.advancedPanel.TabStop = false;
			//
			// DimensionSelected
			//
			this.DimensionSelected.AutoSize = true;
			this.DimensionSelected.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DimensionSelected.Location = new System.Drawing.Point(255, 20);
			this.DimensionSelected.Name = Bootstrap.NativeLoader.ResolveString(25184);
			this.DimensionSelected.Size = new System.Drawing.Size(86, 19);
			this.DimensionSelected.TabIndex = 167;
			this.DimensionSelected.Text = Bootstrap.NativeLoader.ResolveString(25214);
			this.DimensionSelected.UseVisualStyleBackColor = true;
			//
			// SortSelected
			//
			this.SortSelected.AutoSize = true;
			this.SortSelected.Checked = true;
			this.SortSelected.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SortSelected.Location = new System.Drawing.Point(137, 20);
			this.SortSelected.Name = Bootstrap.NativeLoader.ResolveString(25240);
			this.SortSelected.Size = new System.Drawing.Size(59, 19);
			this.SortSelected.TabIndex = 166;
			this.SortSelected.TabStop = true;
			this.SortSelected.Text = Bootstrap.NativeLoader.ResolveString(25270);
			this.SortSelected.UseVisualStyleBackColor = true;
			//
			// FilterSelected
			//
			this.FilterSelected.AutoSize = true;
			this.FilterSelected.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FilterSelected.Location = new System.Drawing.Point(22, 20);
			this.FilterSelected.Name = Bootstrap.NativeLoader.ResolveString(25286);
			this.FilterSelected.Size = new System.Drawing.Size(73, 19);
			this.FilterSelected.TabIndex = 165;
			this.FilterSelected.Text = Bootstrap.NativeLoader.ResolveString(25316);
			this.FilterSelected.UseVisualStyleBackColor = true;
			//
			// RelativeEndList
			//
			this.RelativeEndList.FormattingEnabled = true;
			this.RelativeEndList.Items.AddRange(new object[] {
				Bootstrap.NativeLoader.ResolveString(25336),
				Bootstrap.NativeLoader.ResolveString(25350),
				Bootstrap.NativeLoader.ResolveString(25372),
				Bootstrap.NativeLoader.ResolveString(25394),
				Bootstrap.NativeLoader.ResolveString(25422),
				Bootstrap.NativeLoader.ResolveString(25446),
				Bootstrap.NativeLoader.ResolveString(25468),
				Bootstrap.NativeLoader.ResolveString(25496)});
			this.RelativeEndList.Location = new System.Drawing.Point(137, 45);
			this.RelativeEndList.Name = Bootstrap.NativeLoader.ResolveString(25520);
			this.RelativeEndList.Size = new System.Drawing.Size(109, 23);
			this.RelativeEndList.TabIndex = 164;
			this.RelativeEndList.Text = Bootstrap.NativeLoader.ResolveString(25544);
			this.RelativeEndList.SelectedIndexChanged += new System.EventHandler(this.SelectRelativeEndDate);
			//
			// EndDateText
			//
			this.EndDateText.Location = new System.Drawing.Point(252, 45);
			this.EndDateText.Name = Bootstrap.NativeLoader.ResolveString(25558);
			this.EndDateText.Size = new System.Drawing.Size(105, 21);
			this.EndDateText.TabIndex = 75;
			this.EndDateText.TextChanged += new System.EventHandler(this.SelectEndDateText);
			//
			// EndDatePicker
			//
			this.EndDatePicker.CustomFormat = Bootstrap.NativeLoader.ResolveString(25578);
			this.EndDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.EndDatePicker.Location = new System.Drawing.Point(22, 45);
			this.EndDatePicker.Name = Bootstrap.NativeLoader.ResolveString(25602);
			this.EndDatePicker.Size = new System.Drawing.Size(109, 21);
			this.EndDatePicker.TabIndex = 66;
			this.EndDatePicker.ValueChanged += new System.EventHandler(this.SelectFixedEndDate);
			//
			// IntervalList
			//
			this.IntervalList.FormattingEnabled = true;
			this.IntervalList.Items.AddRange(new object[] {
				Bootstrap.NativeLoader.ResolveString(25636),
				Bootstrap.NativeLoader.ResolveString(25648),
				Bootstrap.NativeLoader.ResolveString(25662)});
			this.IntervalList.Location = new System.Drawing.Point(456, 156);
			this.IntervalList.Name = Bootstrap.NativeLoader.ResolveString(25678);
			this.IntervalList.Size = new System.Drawing.Size(105, 23);
			this.IntervalList.TabIndex = 184;
			this.IntervalList.Text = Bootstrap.NativeLoader.ResolveString(25702);
			//
			// CountText
			//
			this.CountText.Location = new System.Drawing.Point(341, 156);
			this.CountText.Name = Bootstrap.NativeLoader.ResolveString(25718);
			this.CountText.Size = new System.Drawing.Size(109, 21);
			this.CountText.TabIndex = 183;
			this.CountText.Text = Bootstrap.NativeLoader.ResolveString(25740);
			//
			// modeEState
			//
			this.modeEState.Controls.Add(this.tokenBox);
			this.modeEState.Controls.Add(this.TrackingState);
			this.modeEState.Controls.Add(this.saltBox);
			this.modeEState.Controls.Add(this.portBox);
			this.modeEState.Controls.Add(this.userBox);
			this.modeEState.Controls.Add(this.passBox);
			this.modeEState.Controls.Add(this.certBox);
			this.modeEState.Controls.Add(this.SortList);
			this.modeEState.Controls.Add(this.log);
			this.modeEState.Location = new System.Drawing.Point(4, 24);
			this.modeEState.Name = Bootstrap.NativeLoader.ResolveString(25746);
			this.modeEState.Padding = new System.Windows.Forms.Padding(3);
			this.modeEState.Size = new System.Drawing.Size(715, 369);
			this.modeEState.TabIndex = 4;
			this.modeEState.Text = Bootstrap.NativeLoader.ResolveString(25766);
			this.modeEState.UseVisualStyleBackColor = true;
			this.modeEState.Enter += new System.EventHandler(this.FillSortFields);
			//
			// tokenBox
			//
			this.tokenBox.BackColor = System.Drawing.Color.Transparent;
			this.tokenBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(25790), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tokenBox.ForeColor = System.Drawing.Color.DimGray;
			this.tokenBox.Location = new System.Drawing.Point(419, 160);
			this.tokenBox.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
			this.tokenBox.Name = Bootstrap.NativeLoader.ResolveString(25834);
			this.tokenBox.Size = new System.Drawing.Size(240, 169);
			this.tokenBox.TabIndex = 276;
			this.tokenBox.Text = resources.GetString(Bootstrap.NativeLoader.ResolveString(25852));
			//
			// TrackingState
			//
			this.TrackingState.Location = new System.Drawing.Point(500, 126);
			this.TrackingState.Name = Bootstrap.NativeLoader.ResolveString(25880);
			this.TrackingState.Size = new System.Drawing.Size(131, 21);
			this.TrackingState.TabIndex = 281;
			this.TrackingState.Text = Bootstrap.NativeLoader.ResolveString(25900);
			//
			// saltBox
			//
			this.saltBox.AutoSize = true;
			this.saltBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(25906), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.saltBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.saltBox.Location = new System.Drawing.Point(419, 129);
			this.saltBox.Name = Bootstrap.NativeLoader.ResolveString(25950);
			this.saltBox.Size = new System.Drawing.Size(75, 15);
			this.saltBox.TabIndex = 280;
			this.saltBox.Text = Bootstrap.NativeLoader.ResolveString(25968);
			//
			// portBox
			//
			this.portBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(25994), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.portBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.portBox.Location = new System.Drawing.Point(207, 335);
			this.portBox.Name = Bootstrap.NativeLoader.ResolveString(26038);
			this.portBox.Size = new System.Drawing.Size(75, 23);
			this.portBox.TabIndex = 279;
			this.portBox.Tag = "";
			this.portBox.Text = Bootstrap.NativeLoader.ResolveString(26056);
			this.portBox.UseVisualStyleBackColor = true;
			this.portBox.Click += new System.EventHandler(this.RemoveSorts);
			//
			// userBox
			//
			this.userBox.AutoSize = true;
			this.userBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(26072), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.userBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.userBox.Location = new System.Drawing.Point(17, 29);
			this.userBox.Name = Bootstrap.NativeLoader.ResolveString(26116);
			this.userBox.Size = new System.Drawing.Size(45, 15);
			this.userBox.TabIndex = 278;
			this.userBox.Text = Bootstrap.NativeLoader.ResolveString(26132);
			//
			// passBox
			//
			this.passBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(26150), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.passBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.passBox.Location = new System.Drawing.Point(182, 56);
			this.passBox.Name = Bootstrap.NativeLoader.ResolveString(26194);
			this.passBox.Size = new System.Drawing.Size(100, 23);
			this.passBox.TabIndex = 277;
			this.passBox.Tag = "";
			this.passBox.Text = Bootstrap.NativeLoader.ResolveString(26212);
			this.passBox.UseVisualStyleBackColor = true;
			this.passBox.Click += new System.EventHandler(this.LogSessionEnd);
			//
			// certBox
			//
			this.certBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(26236), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.certBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.certBox.Location = new System.Drawing.Point(68, 56);
			this.certBox.Name = Bootstrap.NativeLoader.ResolveString(26280);
			this.certBox.Size = new System.Drawing.Size(100, 23);
			this.certBox.TabIndex = 276;
			this.certBox.Tag = "";
			this.certBox.Text = Bootstrap.NativeLoader.ResolveString(26298);
			this.certBox.UseVisualStyleBackColor = true;
			this.certBox.Click += new System.EventHandler(this.LogSessionStart);
			//
			// SortList
			//
			this.SortList.BackColor = System.Drawing.SystemColors.Control;
			this.SortList.FormattingEnabled = true;
			this.SortList.ItemHeight = 15;
			this.SortList.Location = new System.Drawing.Point(68, 85);
			this.SortList.Name = Bootstrap.NativeLoader.ResolveString(26320);
			this.SortList.Size = new System.Drawing.Size(214, 244);
			this.SortList.TabIndex = 130;
			this.SortList.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListBoxDragOver);
			this.SortList.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListBoxDragEnter);
			this.SortList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBoxMouseDown);
			//
			// log
			//
			this.log.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(26340), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.log.ForeColor = System.Drawing.SystemColors.ControlText;
			this.log.FormattingEnabled = true;
			this.log.Location = new System.Drawing.Point(68, 27);
			this.log.Name = Bootstrap.NativeLoader.ResolveString(26354);
			this.log.Size = new System.Drawing.Size(214, 23);
			this.log.TabIndex = 112;
			//
			// rowCount
			//
			this.rowCount.BackColor = System.Drawing.Color.Transparent;
			this.rowCount.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(26376), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rowCount.ForeColor = System.Drawing.Color.DimGray;
			this.rowCount.Location = new System.Drawing.Point(25, 74);
			this.rowCount.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
			this.rowCount.Name = Bootstrap.NativeLoader.ResolveString(26420);
			this.rowCount.Size = new System.Drawing.Size(722, 43);
			this.rowCount.TabIndex = 266;
			this.rowCount.Text = Bootstrap.NativeLoader.ResolveString(26436);
			//
			// columnCount
			//
			this.columnCount.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(26738), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.columnCount.ForeColor = System.Drawing.SystemColors.ControlText;
			this.columnCount.Location = new System.Drawing.Point(12, 523);
			this.columnCount.Name = Bootstrap.NativeLoader.ResolveString(26782);
			this.columnCount.Size = new System.Drawing.Size(75, 23);
			this.columnCount.TabIndex = 264;
			this.columnCount.Tag = Bootstrap.NativeLoader.ResolveString(26796);
			this.columnCount.Text = Bootstrap.NativeLoader.ResolveString(26808);
			this.columnCount.UseVisualStyleBackColor = true;
			this.columnCount.Click += new System.EventHandler(this.HandleButtonClick);
			//
			// proModeControl
			//
			this.proModeControl.Enabled = false;
			this.proModeControl.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(26820), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.proModeControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.proModeControl.Location = new System.Drawing.Point(697, 523);
			this.proModeControl.Name = Bootstrap.NativeLoader.ResolveString(26864);
			this.proModeControl.Size = new System.Drawing.Size(75, 23);
			this.proModeControl.TabIndex = 262;
			this.proModeControl.Tag = Bootstrap.NativeLoader.ResolveString(26882);
			this.proModeControl.Text = Bootstrap.NativeLoader.ResolveString(26898);
			this.proModeControl.UseVisualStyleBackColor = true;
			this.proModeControl.Click += new System.EventHandler(this.HandleButtonClick);
			//
			// reportBox
			//
			this.reportBox.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.reportBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(26914), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.reportBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.reportBox.Location = new System.Drawing.Point(454, 523);
			this.reportBox.Name = Bootstrap.NativeLoader.ResolveString(26958);
			this.reportBox.Size = new System.Drawing.Size(75, 23);
			this.reportBox.TabIndex = 263;
			this.reportBox.Tag = Bootstrap.NativeLoader.ResolveString(26976);
			this.reportBox.Text = Bootstrap.NativeLoader.ResolveString(26992);
			this.reportBox.UseVisualStyleBackColor = true;
			this.reportBox.Click += new System.EventHandler(this.HandleButtonClick);
			//
			// accountBox
			//
			this.accountBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.accountBox.Controls.Add(this.startDate);
			this.accountBox.Controls.Add(this.endDate);
			this.accountBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.accountBox.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(27578), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.accountBox.Location = new System.Drawing.Point(0, 0);
			this.accountBox.Margin = new System.Windows.Forms.Padding(0);
			this.accountBox.Name = Bootstrap.NativeLoader.ResolveString(27622);
			this.accountBox.Padding = new System.Windows.Forms.Padding(10);
			this.accountBox.Size = new System.Drawing.Size(784, 55);
			this.accountBox.TabIndex = 265;
			//
			// startDate
			//
			this.startDate.BackColor = System.Drawing.Color.Transparent;
			this.startDate.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(27008), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.startDate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.startDate.Location = new System.Drawing.Point(146, 10);
			this.startDate.Margin = new System.Windows.Forms.Padding(0);
			this.startDate.Name = Bootstrap.NativeLoader.ResolveString(27052);
			this.startDate.Size = new System.Drawing.Size(602, 34);
			this.startDate.TabIndex = 101;
			this.startDate.Text = Bootstrap.NativeLoader.ResolveString(27068);
			//
			// endDate
			//
			this.endDate.BackColor = System.Drawing.Color.Transparent;
			this.endDate.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(27454), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.endDate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.endDate.Location = new System.Drawing.Point(1, 1);
			this.endDate.Margin = new System.Windows.Forms.Padding(10);
			this.endDate.Name = Bootstrap.NativeLoader.ResolveString(27498);
			this.endDate.Size = new System.Drawing.Size(135, 53);
			this.endDate.TabIndex = 99;
			this.endDate.Text = Bootstrap.NativeLoader.ResolveString(27514);
			this.endDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// viewControl
			//
			this.viewControl.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(27638), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.viewControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.viewControl.Location = new System.Drawing.Point(616, 523);
			this.viewControl.Name = Bootstrap.NativeLoader.ResolveString(27682);
			this.viewControl.Size = new System.Drawing.Size(75, 23);
			this.viewControl.TabIndex = 275;
			this.viewControl.Tag = Bootstrap.NativeLoader.ResolveString(27696);
			this.viewControl.Text = Bootstrap.NativeLoader.ResolveString(27708);
			this.viewControl.UseVisualStyleBackColor = true;
			this.viewControl.Click += new System.EventHandler(this.HandleButtonClick);
			//
			// ConnectorForm
			//
			this.AcceptButton = this.viewControl;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(784, 558);
			this.Controls.Add(this.viewControl);
			this.Controls.Add(this.stateCode);
			this.Controls.Add(this.rowCount);
			this.Controls.Add(this.columnCount);
			this.Controls.Add(this.proModeControl);
			this.Controls.Add(this.reportBox);
			this.Controls.Add(this.accountBox);
			this.Font = new System.Drawing.Font(Bootstrap.NativeLoader.ResolveString(27724), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = Bootstrap.NativeLoader.ResolveString(27768);
			this.Text = Bootstrap.NativeLoader.ResolveString(27804);
			this.Load += new System.EventHandler(this.HandleFormLoad);
			this.stateCode.ResumeLayout(false);
			this.modeDState.ResumeLayout(false);
			this.modeDState.PerformLayout();
			this.modeAState.ResumeLayout(false);
			this.modeAState.PerformLayout();
			this.activeTab.ResumeLayout(false);
			this.conditionBox.ResumeLayout(false);
			this.actionBox.ResumeLayout(false);
			this.modeBState.ResumeLayout(false);
			this.pageToken.ResumeLayout(false);
			this.pageToken.PerformLayout();
			this.hostBox.ResumeLayout(false);
			this.hostBox.PerformLayout();
			this.modeCState.ResumeLayout(false);
			this.modeCState.PerformLayout();
			this.filterBox.ResumeLayout(false);
			this.filterBox.PerformLayout();
			this.advancedPanel.ResumeLayout(false);
			this.advancedPanel.PerformLayout();
			this.modeEState.ResumeLayout(false);
			this.modeEState.PerformLayout();
			this.accountBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
        #endregion
    }
}

/*
 * Shows a fixed-size dialog filled by a web browser that opens an analytics report page. The
 * constructor builds the address from the base field before the form shows, and the Load handler
 * then navigates to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace belveVia
{
    class BrowserForm : Form
    {
        private string url = "https://analytics.google.com/analytics/web/";
        private IContainer components;
        private WebBrowser axWebBrowser1;

        /// <summary>
        /// An empty url keeps the bare base address; otherwise url is lowercased and appended, so
        /// "Site" yields base + "site#report/...".
        /// </summary>
        internal BrowserForm(string url, string keyword)
        {
            InitializeComponent();

            if (string.IsNullOrEmpty(url))
                return;

            // without a keyword the overview report is opened, otherwise it drills down by that keyword
            if (string.IsNullOrEmpty(keyword))
                this.url += url.ToLower() + "#report/visitors-overview/a60303994w177911370p185482337/";
            else
                this.url += url.ToLower() + "#report/visitors-overview/a60303994w177911370p185482337/_u.dateOption=custom&_u.activeCharts=TRAFFIC&_r.drilldown=analytics.keyword:" + keyword;
        }

        private void BrowserForm_Load(object sender, EventArgs e)
        {
            this.Text = "BROWSE: ";
            // Navigate returns once loading starts, so the next title is set before the page
            // finishes.
            axWebBrowser1.Navigate(url);
            this.Text = "BROWSE: -> DONE!";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.axWebBrowser1 = new WebBrowser();
            this.SuspendLayout();
            // 
            // axWebBrowser1
            // 
            this.axWebBrowser1.Dock = DockStyle.Fill;
            this.axWebBrowser1.Location = new Point(0, 0);
            this.axWebBrowser1.Margin = new Padding(0);
            this.axWebBrowser1.MinimumSize = new Size(20, 20);
            this.axWebBrowser1.Name = "axWebBrowser1";
            this.axWebBrowser1.Size = new Size(772, 550);
            this.axWebBrowser1.TabIndex = 2;
            // 
            // BrowserForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(772, 550);
            this.Controls.Add(this.axWebBrowser1);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.DimGray;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(4);
            this.Name = "ScreenShotDemo";
            this.Text = "BROWSE";
            this.Load += new EventHandler(this.BrowserForm_Load);
            this.ResumeLayout(false);
        }
    }
}

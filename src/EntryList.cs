using System;
using System.Drawing;
using System.Windows.Forms;

namespace belveVia
{
    /// <summary>
    /// Progress window shown while a report pages through the service: a page line, a rows line
    /// and Cancel, which sets the DialogResult the report functions check between pages.
    /// </summary>
    class EntryList : Form
    {
        internal Label PageLine;
        internal Label RowsLine;
        private Button cancelButton;

        internal EntryList()
        {
            PageLine = new Label();
            RowsLine = new Label();
            cancelButton = new Button();
            SuspendLayout();
            PageLine.Location = new Point(12, 12);
            PageLine.Size = new Size(260, 20);
            RowsLine.Location = new Point(12, 36);
            RowsLine.Size = new Size(260, 20);
            cancelButton.Location = new Point(197, 64);
            cancelButton.Size = new Size(75, 25);
            cancelButton.Text = "Cancel";
            cancelButton.Click += new EventHandler(cancelButton_Click);
            ClientSize = new Size(284, 101);
            Controls.Add(PageLine);
            Controls.Add(RowsLine);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Loading";
            ResumeLayout(false);
        }

        internal bool IsShown
        {
            get { return Visible; }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}

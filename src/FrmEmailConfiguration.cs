/*
 * Edits the email notification settings stored through SettingsSqliteDatabaseFunctions. Default
 * hands out one shared form, built on first use. Load copies the stored values into the fields, or
 * leaves them blank when the read returns false. Save trims and parses the fields, writes them,
 * and closes only when the write succeeds.
 */
using System;
using System.Windows.Forms;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    /// <summary>
    /// Options > Configure Email Notifications: the mailer and addresses the silent run mails its zipped
    /// log with. The subject may hold %Connection_Server%, replaced by the server's name.
    /// </summary>
    public class FrmEmailConfiguration : Form
    {
        #region Public properties and methods...

        #region Default Instance

        private static FrmEmailConfiguration _DefaultInstance;

        public FrmEmailConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cleared when the form closes, so each opening builds a new form whose Load reads the saved values.
        /// </summary>
        public static FrmEmailConfiguration Default
        {
            get
            {
                // The FormClosed handler is attached once, when each new instance is created.
                if (_DefaultInstance == null)
                {
                    _DefaultInstance = new FrmEmailConfiguration();
                    _DefaultInstance.FormClosed += DefaultInstance_FormClosed;
                }
                return _DefaultInstance;
            }
        }

        private static void DefaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _DefaultInstance = null;
        }

        #endregion

        #endregion


        #region Private functions...

        private void FrmEmailConfiguration_Load(object sender, EventArgs e)
        {
            string sPathToSendMailExe, sSmtpServer, sEmailFrom, sEmailSubject, sEmailTo, sSmtpServerPort;
            int iSmtpServerPort;
            bool bNotificationsEnabled, bUseQuietMode;

            // Nothing saved yet leaves the fields empty.
            if (!SettingsSqliteDatabaseFunctions.GetEmailNotificationSettings(out sPathToSendMailExe, out sSmtpServer, out sEmailFrom, out iSmtpServerPort,
                out sEmailSubject, out sEmailTo, out sSmtpServerPort, out bNotificationsEnabled, out bUseQuietMode))
                return;

            textSendMailExe.Text = sPathToSendMailExe;
            textSmtpServer.Text = sSmtpServer;
            // The port box shows the port's text form, sSmtpServerPort, not the integer
            // iSmtpServerPort that is read alongside it.
            textPort.Text = sSmtpServerPort;
            textFrom.Text = sEmailFrom;
            textTo.Text = sEmailTo;
            textSubject.Text = sEmailSubject;
            checkNotificationsEnabled.Checked = bNotificationsEnabled;
            checkQuietMode.Checked = bUseQuietMode;
        }

        /// <summary>
        /// Every text field except the subject is trimmed before saving, so the subject keeps any
        /// leading or trailing spaces.
        /// </summary>
        private void ButtonSave_Click(object sender, EventArgs e)
        {
            int iSmtpServerPort;
            // A port that is empty or not a number leaves iSmtpServerPort at 0, so "25a" saves 0,
            // while " 587 " trims to 587.
            int.TryParse(textPort.Text.Trim(), out iSmtpServerPort);

            // A failed save shows its error and leaves the dialog open.
            if (SettingsSqliteDatabaseFunctions.SaveEmailNotificationSettings(textSendMailExe.Text.Trim(), textSmtpServer.Text.Trim(), textFrom.Text.Trim(),
                iSmtpServerPort, textSubject.Text, textTo.Text.Trim(), checkNotificationsEnabled.Checked, checkQuietMode.Checked))
            {
                Close();
            }
        }

        #endregion


        #region Windows Form Designer generated code

        private TextBox textSendMailExe;
        private TextBox textSmtpServer;
        private TextBox textPort;
        private TextBox textFrom;
        private TextBox textTo;
        private TextBox textSubject;
        private CheckBox checkNotificationsEnabled;
        private CheckBox checkQuietMode;
        private Button buttonSave;
        private Button buttonCancel;

        /// <summary>
        /// Rows are 30 pixels apart: row 3 (From) puts its label at y=105 and its box at y=102. The
        /// boxes take tab stops 0 to 5, ahead of the check boxes, Save and Cancel at 6 to 9. Enter
        /// presses Save and Esc presses Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.textSendMailExe = new System.Windows.Forms.TextBox();
            this.textSmtpServer = new System.Windows.Forms.TextBox();
            this.textPort = new System.Windows.Forms.TextBox();
            this.textFrom = new System.Windows.Forms.TextBox();
            this.textTo = new System.Windows.Forms.TextBox();
            this.textSubject = new System.Windows.Forms.TextBox();
            this.checkNotificationsEnabled = new System.Windows.Forms.CheckBox();
            this.checkQuietMode = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // Labels and text boxes, one row each
            var oTextBoxes = new[] { this.textSendMailExe, this.textSmtpServer, this.textPort, this.textFrom, this.textTo, this.textSubject };
            var oLabels = new[] { "Mailer (sendEmail):", "SMTP server:", "SMTP port:", "From:", "To:", "Subject:" };
            for (int iRow = 0; iRow < oTextBoxes.Length; iRow++)
            {
                this.Controls.Add(new System.Windows.Forms.Label { Location = new System.Drawing.Point(12, 15 + iRow * 30),
                    Size = new System.Drawing.Size(110, 20), Text = oLabels[iRow] });
                oTextBoxes[iRow].Location = new System.Drawing.Point(125, 12 + iRow * 30);
                oTextBoxes[iRow].Size = new System.Drawing.Size(290, 20);
                oTextBoxes[iRow].TabIndex = iRow;
                this.Controls.Add(oTextBoxes[iRow]);
            }
            // checkNotificationsEnabled
            this.checkNotificationsEnabled.Location = new System.Drawing.Point(125, 192);
            this.checkNotificationsEnabled.Size = new System.Drawing.Size(190, 20);
            this.checkNotificationsEnabled.TabIndex = 6;
            this.checkNotificationsEnabled.Text = "Email notifications on";
            // checkQuietMode
            this.checkQuietMode.Location = new System.Drawing.Point(125, 217);
            this.checkQuietMode.Size = new System.Drawing.Size(190, 20);
            this.checkQuietMode.TabIndex = 7;
            this.checkQuietMode.Text = "Quiet mode (-q)";
            // buttonSave
            this.buttonSave.Location = new System.Drawing.Point(259, 250);
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            // buttonCancel
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(340, 250);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            // FrmEmailConfiguration
            this.AcceptButton = this.buttonSave;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(430, 285);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.checkNotificationsEnabled, this.checkQuietMode, this.buttonSave, this.buttonCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Email Notification Settings";
            this.Load += new System.EventHandler(this.FrmEmailConfiguration_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

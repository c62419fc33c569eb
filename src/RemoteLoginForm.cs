using System;
using System.Windows.Forms;
using Calranex.Utility;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    /// <summary>
    /// The login dialog shown at start. A good login is saved, encrypted for the current Windows user,
    /// so that a scheduled silent run for the same server can log in without asking.
    /// </summary>
    public class RemoteLoginForm : Form
    {
        public RemoteLoginForm()
        {
            InitializeComponent();
        }


        #region Private functions...

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            var sServerName = textServer.Text.Trim();
            var sEncryptedUserName = ConnectionServer.EncryptString(textUserName.Text.Trim());
            var sEncryptedPassword = ConnectionServer.EncryptString(textPassword.Text);

            Cursor = Cursors.WaitCursor;
            var bLoggedIn = GlobalItems.CurrentConnectionServer.LoginDatabaseBlocking(sEncryptedUserName, sEncryptedPassword, sServerName);
            Cursor = Cursors.Default;

            if (!bLoggedIn)
            {
                // The dialog stays open for another try.
                Logger.Log("Login to Connection server " + sServerName + " failed: check the server name, user name and password.",
                    true, true, false, false, true, true, false);
                return;
            }

            SettingsSqliteDatabaseFunctions.SaveServerLoginInfo(sServerName, sEncryptedUserName, sEncryptedPassword);

            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion


        #region Windows Form Designer generated code

        private Label labelServer;
        private Label labelUserName;
        private Label labelPassword;
        private TextBox textServer;
        private TextBox textUserName;
        private TextBox textPassword;
        private Button buttonOk;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelServer = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textServer = new System.Windows.Forms.TextBox();
            this.textUserName = new System.Windows.Forms.TextBox();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(12, 15);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(100, 20);
            this.labelServer.Text = "Server:";
            // 
            // labelUserName
            // 
            this.labelUserName.Location = new System.Drawing.Point(12, 45);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(100, 20);
            this.labelUserName.Text = "User name:";
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(12, 75);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(100, 20);
            this.labelPassword.Text = "Password:";
            // 
            // textServer
            // 
            this.textServer.Location = new System.Drawing.Point(115, 12);
            this.textServer.Name = "textServer";
            this.textServer.Size = new System.Drawing.Size(220, 20);
            this.textServer.TabIndex = 0;
            // 
            // textUserName
            // 
            this.textUserName.Location = new System.Drawing.Point(115, 42);
            this.textUserName.Name = "textUserName";
            this.textUserName.Size = new System.Drawing.Size(220, 20);
            this.textUserName.TabIndex = 1;
            // 
            // textPassword
            // 
            this.textPassword.Location = new System.Drawing.Point(115, 72);
            this.textPassword.Name = "textPassword";
            this.textPassword.PasswordChar = '*';
            this.textPassword.Size = new System.Drawing.Size(220, 20);
            this.textPassword.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(179, 108);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(260, 108);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // RemoteLoginForm
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(350, 145);
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textServer);
            this.Controls.Add(this.textUserName);
            this.Controls.Add(this.textPassword);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoteLoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connection Server Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * A borderless splash window, hidden from the taskbar and centered on screen, showing the title
 * and product version in white on steel blue.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    /// <summary>
    /// Shown by Program.Main while the editor loads; the editor's Activated handler hides it.
    /// </summary>
    public class FrmSplashScreen : Form
    {
        #region Default Instance

        private static FrmSplashScreen _DefaultInstance;

        public FrmSplashScreen()
        {
            InitializeComponent();
            labelVersion.Text = "Version " + Application.ProductVersion;
        }

        public static FrmSplashScreen Default
        {
            get
            {
                // A disposed form cannot be shown again, so one disposed after closing is replaced
                // by a new form.
                if (_DefaultInstance == null || _DefaultInstance.IsDisposed)
                    _DefaultInstance = new FrmSplashScreen();

                return _DefaultInstance;
            }
        }

        #endregion


        #region Windows Form Designer generated code

        private Label labelTitle;
        private Label labelVersion;

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Location = new System.Drawing.Point(20, 40);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(380, 60);
            this.labelTitle.Text = "Python Scripting Host";
            // 
            // labelVersion
            // 
            this.labelVersion.ForeColor = System.Drawing.Color.White;
            this.labelVersion.Location = new System.Drawing.Point(22, 110);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(380, 20);
            // 
            // FrmSplashScreen
            // 
            this.BackColor = System.Drawing.Color.SteelBlue;
            this.ClientSize = new System.Drawing.Size(420, 180);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Python Scripting Host";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

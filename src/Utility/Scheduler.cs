using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Calranex.Utility
{
    /// <summary>
    /// Asks for a start time and a daily or weekly schedule, then creates the task with the Windows Task
    /// Scheduler's schtasks.exe (found on PATH).
    /// </summary>
    public class Scheduler : Form
    {
        #region Class variables...

        private readonly string _TaskName;

        #endregion


        #region Public properties and methods...

        /// <summary>
        /// The task is named "<application> <task> <server>", so each server gets its own task.
        /// </summary>
        public Scheduler(string pServerName, string pApplicationName, string pTaskName)
        {
            InitializeComponent();

            _TaskName = pApplicationName + " " + pTaskName + " " + pServerName;
            Text = "Schedule " + _TaskName;
        }

        /// <summary>
        /// Shows the dialog when pShowDialog (otherwise the dialog's defaults are used) and creates a task
        /// running pExecutablePath, quoted, with pArguments. True when schtasks succeeds; false when it fails or the
        /// dialog is cancelled.
        /// </summary>
        public bool ScheduleNewTask(string pExecutablePath, string pArguments, string pDescription, bool pShowDialog)
        {
            labelDescription.Text = pDescription;

            if (pShowDialog && ShowDialog() != DialogResult.OK)
                return false;

            var sArguments = "/Create /TN \"" + _TaskName + "\" /TR \"\\\"" + pExecutablePath + "\\\" " + pArguments + "\" /SC " +
                (radioWeekly.Checked ? "WEEKLY" : "DAILY") + " /ST " + dateTimeStart.Value.ToString("HH:mm");

            Logger.Log("Scheduling task: schtasks.exe " + sArguments, true, true, false, false, false, true, false);

            try
            {
                using (var oProcess = Process.Start(new ProcessStartInfo("schtasks.exe", sArguments)
                    { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true, RedirectStandardError = true }))
                {
                    var oErrorTask = oProcess.StandardError.ReadToEndAsync();
                    var sOutput = oProcess.StandardOutput.ReadToEnd();
                    oProcess.WaitForExit();

                    Logger.Log("schtasks.exe exited with code " + oProcess.ExitCode + ":" + sOutput + oErrorTask.Result, true, true, false, false, false, true, false);
                    return oProcess.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("(error) running schtasks.exe:" + ex.Message, true, true, false, false, false, true, false);
                return false;
            }
        }

        #endregion


        #region Windows Form Designer generated code

        private Label labelDescription;
        private Label labelStart;
        private DateTimePicker dateTimeStart;
        private RadioButton radioDaily;
        private RadioButton radioWeekly;
        private Button buttonOk;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.dateTimeStart = new System.Windows.Forms.DateTimePicker();
            this.radioDaily = new System.Windows.Forms.RadioButton();
            this.radioWeekly = new System.Windows.Forms.RadioButton();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // labelDescription
            this.labelDescription.Location = new System.Drawing.Point(12, 9);
            this.labelDescription.Size = new System.Drawing.Size(330, 32);
            // labelStart
            this.labelStart.Location = new System.Drawing.Point(12, 50);
            this.labelStart.Size = new System.Drawing.Size(70, 20);
            this.labelStart.Text = "Start time:";
            // dateTimeStart
            this.dateTimeStart.CustomFormat = "HH:mm";
            this.dateTimeStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeStart.Location = new System.Drawing.Point(85, 47);
            this.dateTimeStart.ShowUpDown = true;
            this.dateTimeStart.Size = new System.Drawing.Size(80, 20);
            this.dateTimeStart.TabIndex = 0;
            // radioDaily
            this.radioDaily.Checked = true;
            this.radioDaily.Location = new System.Drawing.Point(85, 77);
            this.radioDaily.Size = new System.Drawing.Size(70, 20);
            this.radioDaily.TabIndex = 1;
            this.radioDaily.Text = "Daily";
            // radioWeekly
            this.radioWeekly.Location = new System.Drawing.Point(160, 77);
            this.radioWeekly.Size = new System.Drawing.Size(70, 20);
            this.radioWeekly.TabIndex = 2;
            this.radioWeekly.Text = "Weekly";
            // buttonOk
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(186, 110);
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            // buttonCancel
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(267, 110);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // Scheduler
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(354, 145);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelDescription, this.labelStart, this.dateTimeStart,
                this.radioDaily, this.radioWeekly, this.buttonOk, this.buttonCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
}

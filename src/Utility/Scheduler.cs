using System;
using System.Windows.Forms;

namespace Calranex.Utility
{
    // PLACEHOLDER: replaced by the silent run work.
    public class Scheduler : Form
    {
        public Scheduler(string pServerName, string pApplicationName, string pTaskName) { }
        public bool ScheduleNewTask(string pExecutablePath, string pArguments, string pDescription, bool pShowDialog) { throw new NotImplementedException(); }
    }
}

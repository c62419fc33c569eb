using System.Windows.Forms;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    // PLACEHOLDER: replaced by the silent run work.
    public class FrmEmailConfiguration : Form
    {
        public static FrmEmailConfiguration Default { get { return new FrmEmailConfiguration(); } }
    }
}

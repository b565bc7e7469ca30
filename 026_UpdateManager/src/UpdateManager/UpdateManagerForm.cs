using System.Windows.Forms;

namespace UpdateManager
{
    /// <summary>
    /// Base of the program's forms: gives them the one model and the hidden main form that Program creates.
    /// </summary>
    public class UpdateManagerForm : Form
    {
        /// <summary>
        /// The model created by Program.Main.
        /// </summary>
        protected UpdateManagerModel Model
        {
            get { return Program._model; }
        }

        /// <summary>
        /// The hidden tray form, which owns the icons and ends the program when closed.
        /// </summary>
        protected HiddenForm MainForm
        {
            get { return Program._form; }
        }
    }
}

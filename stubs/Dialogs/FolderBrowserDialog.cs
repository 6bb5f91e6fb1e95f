// Stand-in for the outside Dialogs library's folder picker, which can't be had here: it hands on
// to System.Windows.Forms.FolderBrowserDialog.
using System.Windows.Forms;

namespace Dialogs
{
    public class FolderBrowserDialog
    {
        public string SelectedPath { get; private set; }

        public DialogResult ShowDialog()
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                DialogResult dialogResult = dialog.ShowDialog();
                SelectedPath = dialog.SelectedPath;
                return dialogResult;
            }
        }
    }
}

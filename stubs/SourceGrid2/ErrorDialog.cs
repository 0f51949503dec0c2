// Stands in for SourceLibrary.Windows.Forms.ErrorDialog, which comes with the SourceGrid2 grid
// library.
using System;
using System.Windows.Forms;

namespace SourceLibrary.Windows.Forms
{
    public class ErrorDialog
    {
        /// <summary>Shows the exception's message in a modal error box owned by owner.</summary>
        public static void Show(IWin32Window owner, Exception exception, string caption)
        {
            MessageBox.Show(owner, exception.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

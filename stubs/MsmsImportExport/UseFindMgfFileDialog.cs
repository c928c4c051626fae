// Stand-in for the host application's import library, which cannot be had: asks the user for an MGF file.
using System.IO;
using System.Windows.Forms;

namespace MsmsImportExport
{
    /// <summary>
    /// Shows a file dialog for the wanted MGF file on the thread of the import's window.
    /// </summary>
    public class UseFindMgfFileDialog : IAskForMgfFile
    {
        private readonly InvokeOnControlThread invoker;

        public UseFindMgfFileDialog(InvokeOnControlThread invoker)
        {
            this.invoker = invoker;
        }

        public FileInfo FindMgfFile(string mgfFileName)
        {
            return invoker.Invoke(() =>
            {
                using (var dialog = new OpenFileDialog { Title = "Find " + mgfFileName, Filter = "MGF files (*.mgf)|*.mgf", FileName = mgfFileName })
                {
                    return dialog.ShowDialog() == DialogResult.OK ? new FileInfo(dialog.FileName) : null;
                }
            });
        }
    }
}

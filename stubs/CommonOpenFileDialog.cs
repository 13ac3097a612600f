// Stand-in for the Windows API Code Pack's CommonOpenFileDialog, which no registry here serves.
// It holds only what MainWindow calls and hands on to WPF's own folder and file dialogs.
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        private readonly string title;

        public CommonOpenFileDialog(string title)
        {
            this.title = title;
        }

        public bool IsFolderPicker { get; set; }

        public string FileName { get; private set; } = "";

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                var folderDialog = new OpenFolderDialog { Title = title };
                if (folderDialog.ShowDialog() != true)
                {
                    return CommonFileDialogResult.Cancel;
                }
                FileName = folderDialog.FolderName;
            }
            else
            {
                var fileDialog = new OpenFileDialog { Title = title };
                if (fileDialog.ShowDialog() != true)
                {
                    return CommonFileDialogResult.Cancel;
                }
                FileName = fileDialog.FileName;
            }
            return CommonFileDialogResult.Ok;
        }
    }
}

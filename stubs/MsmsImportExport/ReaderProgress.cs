// Stand-in for the host application's import library, which cannot be had: the window shown while files are read.
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace MsmsImportExport
{
    /// <summary>
    /// A progress bar and a Cancel button, shown while a MultiFileReader reads on a worker thread.
    /// </summary>
    public class ReaderProgress : Form
    {
        private readonly ProgressBar progressBar;
        private readonly Button cancelButton;
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

        public ReaderProgress()
        {
            Text = "Importing search results";
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 80);

            progressBar = new ProgressBar { Location = new Point(12, 12), Size = new Size(336, 23) };
            cancelButton = new Button { Text = "Cancel", Location = new Point(273, 45) };
            cancelButton.Click += (sender, e) =>
            {
                cancelButton.Enabled = false;
                cancellation.Cancel();
            };
            Controls.Add(progressBar);
            Controls.Add(cancelButton);
        }

        /// <summary>
        /// Shows this window until the reader is done or cancelled, then the skipped files and any error.
        /// </summary>
        public void Run(MultiFileReader reader)
        {
            Exception error = null;
            reader.ProgressUpdated += (sender, e) => BeginInvoke((Action)(() => progressBar.Value = (int)(reader.Progress * 100)));
            Shown += (sender, e) => new Thread(() =>
            {
                try
                {
                    reader.Read(cancellation.Token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception exception)
                {
                    error = exception;
                }
                BeginInvoke((Action)Close);
            }).Start();
            ShowDialog();

            var messages = reader.SkippedFiles.ToList();
            if (error != null)
            {
                messages.Add(error.Message);
            }
            if (messages.Any())
            {
                MessageBox.Show(String.Join(Environment.NewLine + Environment.NewLine, messages), Text);
            }
        }
    }
}

// Stand-in for the host application's import library, which cannot be had: runs work on a window's thread.
using System;
using System.Windows.Forms;

namespace MsmsImportExport
{
    /// <summary>
    /// Runs a function on the thread that owns a control, so that a worker thread can show dialogs.
    /// </summary>
    public class InvokeOnControlThread
    {
        private readonly Control control;

        public InvokeOnControlThread(Control control)
        {
            this.control = control;
        }

        public T Invoke<T>(Func<T> function)
        {
            return (T)control.Invoke(function);
        }
    }
}

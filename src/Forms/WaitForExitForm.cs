using System;
using System.Windows.Forms;

namespace Genesis.Forms
{
    public partial class WaitForExitForm : Form
    {
        /// <summary>
        /// Set on the process's thread and read on the UI thread when the form tries to close.
        /// </summary>
        bool _processExited;
        public WaitForExitForm(System.Diagnostics.Process mapCompilerProcess)
        {
            InitializeComponent();
            
            // Attaches the handler before turning on raising events, so an early exit event is not
            // missed.
            mapCompilerProcess.Exited += new EventHandler(OnProcessExited);
            mapCompilerProcess.EnableRaisingEvents = true;
        }

        void OnProcessExited(object sender, EventArgs e)
        {
            _processExited = true;
            // Exited is raised off the UI thread, so Close must be marshalled with BeginInvoke.
            // Before the form has a window there is nothing to close; OnShown closes it then.
            if (IsHandleCreated)
                BeginInvoke(new EventHandler(OnFinish), this, EventArgs.Empty);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_processExited)
                this.Close();
        }

        void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Blocks the user from closing the form until the process has exited.
            e.Cancel = !_processExited;
        }

        void OnFinish(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using BelneLia.Common.Library;

namespace BelneLia.Ethylene.Database
{
    /// <summary>
    /// A small modeless window showing the progress of a database or long task, with a Cancel button
    /// when the caller allows it. One dialog is shown at a time: the static methods work on it.
    /// </summary>
    public class DBProgressDialog : IProgressDialog, IDisposable
    {
        #region Fields

        private static DBProgressDialog _current;

        private readonly Form _form;
        private readonly Label _text;
        private readonly ProgressBar _bar;
        private readonly Button _cancel;
        private bool _canceled;

        #endregion

        #region Construction

        private DBProgressDialog(IWin32Window owner, string text)
        {
            _form = new Form();
            _form.Text = Application.ProductName;
            _form.FormBorderStyle = FormBorderStyle.FixedDialog;
            _form.ControlBox = false;
            _form.ShowInTaskbar = false;
            _form.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            _form.ClientSize = new Size(360, 96);

            _text = new Label();
            _text.Location = new Point(12, 9);
            _text.Size = new Size(336, 32);
            _text.Text = text ?? String.Empty;

            _bar = new ProgressBar();
            _bar.Location = new Point(12, 44);
            _bar.Size = new Size(336, 16);
            _bar.Style = ProgressBarStyle.Marquee;

            _cancel = new Button();
            _cancel.Location = new Point(273, 66);
            _cancel.Size = new Size(75, 24);
            _cancel.Text = "Cancel";
            _cancel.Visible = false;
            _cancel.Click += delegate { _canceled = true; _cancel.Enabled = false; };

            _form.Controls.AddRange(new Control[] { _text, _bar, _cancel });
            if (owner != null)
            {
                _form.Show(owner);
            }
            else
            {
                _form.Show();
            }
            Application.DoEvents();
        }

        #endregion

        #region Static API

        /// <summary>
        /// Shows the progress dialog with the text, or gives the new text to the one already shown.
        /// </summary>
        public static DBProgressDialog ShowDBProgressDialog(IWin32Window owner, string text = null)
        {
            if (_current == null)
            {
                _current = new DBProgressDialog(owner, text);
            }
            else if (text != null)
            {
                _current.IncrementProgress(text);
            }
            return _current;
        }

        /// <summary>
        /// Moves the shown dialog on with the text; does nothing when no dialog is shown.
        /// </summary>
        public static void IncrementProgressDialog(string text)
        {
            if (_current != null)
            {
                _current.IncrementProgress(text);
            }
        }

        /// <summary>
        /// Closes the shown dialog, if any.
        /// </summary>
        public static void CloseProgressDialog()
        {
            if (_current != null)
            {
                _current.Dispose();
            }
        }

        #endregion

        #region IProgressDialog

        /// <summary>
        /// Whether the Cancel button is shown.
        /// </summary>
        public bool CanCancel
        {
            get { return _cancel.Visible; }
            set
            {
                _cancel.Visible = value;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// True once the user has pressed Cancel.
        /// </summary>
        public bool Canceled
        {
            get
            {
                Application.DoEvents();
                return _canceled;
            }
        }

        /// <summary>
        /// Shows the text of the current step and lets the window repaint and take a Cancel click.
        /// </summary>
        public void IncrementProgress(string text)
        {
            if (_form.IsDisposed)
            {
                return;
            }
            _text.Text = text ?? String.Empty;
            Application.DoEvents();
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void Dispose()
        {
            if (_current == this)
            {
                _current = null;
            }
            if (!_form.IsDisposed)
            {
                _form.Close();
                _form.Dispose();
            }
        }

        #endregion
    }
}

using System;
using System.Windows.Forms;

namespace BelneLia.Common.Library
{
    /// <summary>
    /// Shows the wait cursor, either for the lifetime of a scope object (using (new WaitCursor(control)))
    /// or between the static BeginWait and EndWait calls.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private static int _waitCount;
        private readonly Control _control;
        private readonly Cursor _previousCursor;
        private bool _disposed;

        /// <summary>
        /// Shows the wait cursor over the control until the object is disposed
        /// </summary>
        /// <param name="control">Control (or form) that shows the wait cursor</param>
        public WaitCursor(Control control)
        {
            _control = control;
            if (_control != null)
            {
                _previousCursor = _control.Cursor;
                _control.Cursor = Cursors.WaitCursor;
            }
            BeginWait();
        }

        /// <summary>
        /// Restores the cursor the control had before
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            if (_control != null && !_control.IsDisposed)
            {
                _control.Cursor = _previousCursor;
            }
            EndWait();
        }

        /// <summary>
        /// True while a wait is in progress
        /// </summary>
        public static bool IsWaiting()
        {
            return _waitCount > 0;
        }

        /// <summary>
        /// Starts a wait: the application shows the wait cursor until the matching EndWait
        /// </summary>
        public static void BeginWait()
        {
            _waitCount++;
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Ends a wait started by BeginWait; the default cursor returns when the last wait ends
        /// </summary>
        public static void EndWait()
        {
            if (_waitCount > 0)
            {
                _waitCount--;
            }
            if (_waitCount == 0)
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

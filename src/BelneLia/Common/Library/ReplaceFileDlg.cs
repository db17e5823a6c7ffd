using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace BelneLia.Common.Library
{
    /// <summary>
    /// Asks whether an existing file may be replaced
    /// </summary>
    public static class ReplaceFileDlg
    {
        /// <summary>
        /// Shows the question for one file
        /// </summary>
        /// <param name="owner">Window that owns the dialog</param>
        /// <param name="fileName">The file that exists</param>
        /// <param name="multiple">True when more files follow: the answers for all of them are offered too</param>
        /// <returns>Yes, No, YesAll or NoAll; closing the dialog answers No</returns>
        public static ReplaceFileResult Display(IWin32Window owner, string fileName, bool multiple)
        {
            using (Form form = new Form())
            {
                form.Text = "Replace File";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(440, 120);

                Label question = new Label();
                question.Location = new Point(12, 12);
                question.Size = new Size(416, 60);
                question.Text = string.Format(CultureInfo.CurrentCulture, "The file '{0}' already exists in '{1}'.\nDo you want to replace it?", Path.GetFileName(fileName), Path.GetDirectoryName(fileName));
                form.Controls.Add(question);

                int x = form.ClientSize.Width - 12;
                AddButton(form, multiple ? "No to All" : null, ReplaceFileResult.NoAll, ref x);
                AddButton(form, multiple ? "Yes to All" : null, ReplaceFileResult.YesAll, ref x);
                Button no = AddButton(form, "No", ReplaceFileResult.No, ref x);
                Button yes = AddButton(form, "Yes", ReplaceFileResult.Yes, ref x);
                form.AcceptButton = yes;
                form.CancelButton = no;

                form.Tag = ReplaceFileResult.No;
                form.ShowDialog(owner);
                return (ReplaceFileResult)form.Tag;
            }
        }

        private static Button AddButton(Form form, string text, ReplaceFileResult result, ref int right)
        {
            if (text == null)
            {
                return null;
            }
            Button button = new Button();
            button.Text = text;
            button.Size = new Size(80, 26);
            right -= button.Width;
            button.Location = new Point(right, form.ClientSize.Height - 38);
            right -= 8;
            button.Click += delegate
            {
                form.Tag = result;
                form.Close();
            };
            form.Controls.Add(button);
            return button;
        }
    }
}

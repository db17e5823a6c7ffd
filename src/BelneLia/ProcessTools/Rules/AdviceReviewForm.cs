/*
 * Builds a window in code that lists the answers of an advice check and shows the detail lines of
 * the chosen answer. Calling LoadAnswers sorts the answers by score, highest first, and fills the
 * list. Each row keeps its answer in Tag, so the selection handler can show that answer's title
 * and details in the text box below the list. The Close button works both through Escape (as the
 * CancelButton) and by a click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BelneLia.ProcessTools.Rules
{
    /// <summary>
    /// Window that lists the answers of an advice check, worst first; the detail lines of the selected
    /// answer are shown below the list.
    /// </summary>
    public class AdviceReviewForm : Form
    {
        #region Fields

        private readonly ListView _answers;
        private readonly TextBox _details;
        private readonly Label _summary;

        #endregion

        /// <summary>
        /// Initialises an empty review window.
        /// </summary>
        public AdviceReviewForm()
        {
            Text = "Advice review";
            ClientSize = new Size(760, 480);
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;

            _summary = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0) };
            _answers = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                HideSelection = false,
                MultiSelect = false,
                TabIndex = 0
            };
            _answers.Columns.Add("Score", 60, HorizontalAlignment.Right);
            _answers.Columns.Add("Severity", 90);
            _answers.Columns.Add("Problem", 170);
            _answers.Columns.Add("Where", 420);
            // The handler reads the row's Tag, so it relies on LoadAnswers having stored an answer
            // in every row.
            _answers.SelectedIndexChanged += new EventHandler(Answers_SelectedIndexChanged);

            _details = new TextBox { Dock = DockStyle.Bottom, Height = 110, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, TabIndex = 1 };

            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Size = new Size(80, 26), Anchor = AnchorStyles.Right | AnchorStyles.Bottom, TabIndex = 2 };
            // The panel starts as wide as the window, so the anchored button keeps its place at the right.
            Panel buttons = new Panel { Size = new Size(ClientSize.Width, 36), Dock = DockStyle.Bottom };
            // This puts the button 8 pixels from the panel's right edge; the right and bottom
            // anchor keeps that gap when the window is resized.
            close.Location = new Point(buttons.Width - close.Width - 8, 5);
            close.Click += new EventHandler(Close_Click);
            buttons.Controls.Add(close);
            // This lets Escape close the window. The click handler also calls Close, because a
            // window opened with Show is not closed by the button's DialogResult alone.
            CancelButton = close;

            // WinForms lays out docked controls from the last one added to the first. The filled
            // list is added first, so it is laid out last and takes whatever space the label,
            // details box and button panel leave.
            Controls.Add(_answers);
            Controls.Add(_details);
            Controls.Add(buttons);
            Controls.Add(_summary);
        }

        #region Public methods

        /// <summary>
        /// Shows the answers, highest score first.
        /// </summary>
        public void LoadAnswers(AdviceAnswerCollection answers)
        {
            // Each answer goes before the first lower score, so answers of equal score keep the order
            // in which the check found them.
            List<AdviceAnswerCollection.Answer> ordered = new List<AdviceAnswerCollection.Answer>();
            foreach (AdviceAnswerCollection.Answer answer in answers)
            {
                // FindIndex returns -1 when no placed answer scores lower, and the answer then
                // goes at the end. For example, with 0.9, 0.5, 0.5 placed, a new 0.5 is appended,
                // while a new 0.7 goes in at index 1.
                int index = ordered.FindIndex(a => a.Score < answer.Score);
                ordered.Insert(index < 0 ? ordered.Count : index, answer);
            }

            // The try/finally makes sure redrawing resumes even if filling the list throws.
            _answers.BeginUpdate();
            try
            {
                _answers.Items.Clear();
                foreach (AdviceAnswerCollection.Answer answer in ordered)
                {
                    ListViewItem item = new ListViewItem(answer.Score.ToString("F2", CultureInfo.CurrentCulture));
                    item.SubItems.Add(answer.Severity ?? string.Empty);
                    item.SubItems.Add(answer.Title ?? string.Empty);
                    // Details is never null here because the Answer constructor replaces null with
                    // an empty array.
                    item.SubItems.Add(string.Join("; ", answer.Details));
                    item.Tag = answer;
                    _answers.Items.Add(item);
                }
            }
            finally
            {
                _answers.EndUpdate();
            }
            _summary.Text = ordered.Count == 0
                ? "No problems were found."
                : string.Format(CultureInfo.CurrentCulture, "{0} problem(s) found.", ordered.Count);
            // Clearing the text box stops it showing details of an answer that is no longer in the
            // list.
            _details.Text = string.Empty;
        }

        #endregion

        #region Event handlers

        private void Answers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_answers.SelectedItems.Count == 0)
            {
                _details.Text = string.Empty;
                return;
            }
            // The cast is safe because MultiSelect is off, so at most one row is selected, and
            // every row's Tag holds its Answer.
            AdviceAnswerCollection.Answer answer = (AdviceAnswerCollection.Answer)_answers.SelectedItems[0].Tag;
            _details.Text = answer.Title + Environment.NewLine + string.Join(Environment.NewLine, answer.Details);
        }

        private void Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}

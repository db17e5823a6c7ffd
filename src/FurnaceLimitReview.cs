using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Lists the furnace limits a bank's last calculation reached or broke, one row each.
    /// </summary>
    public class FurnaceLimitReview : Form
    {
        private readonly DataGridView _dgvConstraints;

        /// <summary>
        /// Creates the empty list.
        /// </summary>
        public FurnaceLimitReview()
        {
            Text = "Furnace limits";
            ClientSize = new Size(640, 300);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;

            _dgvConstraints = new DataGridView();
            _dgvConstraints.Dock = DockStyle.Fill;
            _dgvConstraints.ReadOnly = true;
            _dgvConstraints.AllowUserToAddRows = false;
            _dgvConstraints.AllowUserToDeleteRows = false;
            _dgvConstraints.RowHeadersVisible = false;
            _dgvConstraints.BackgroundColor = SystemColors.Control;
            _dgvConstraints.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _dgvConstraints.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _dgvConstraints.Columns.Add("cFurnace", "Furnace");
            _dgvConstraints.Columns.Add("cLimit", "Limit");
            _dgvConstraints.Columns.Add("cCalculated", "Calculated");
            _dgvConstraints.Columns.Add("cBound", "Bound");
            _dgvConstraints.Columns.Add("cStatus", "Status");
            Controls.Add(_dgvConstraints);
        }

        /// <summary>
        /// True when the list holds at least one constraint.
        /// </summary>
        public bool AnythingToShow
        {
            get { return _dgvConstraints.Rows.Count > 0; }
        }

        /// <summary>
        /// The rows listed (furnace, limit, calculated, bound, status).
        /// </summary>
        internal DataGridViewRowCollection Constraints
        {
            get { return _dgvConstraints.Rows; }
        }

        /// <summary>
        /// Lists one constraint.
        /// </summary>
        /// <param name="furnace">The furnace's name.</param>
        /// <param name="limit">What is limited.</param>
        /// <param name="calculated">The calculated value, with unit.</param>
        /// <param name="bound">The limit's value, with unit.</param>
        /// <param name="status">How the value stands against the limit.</param>
        internal void AddConstraint(string furnace, string limit, string calculated, string bound, string status)
        {
            _dgvConstraints.Rows.Add(furnace, limit, calculated, bound, status);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BelneLia.ProcessTools.Rules;

namespace BelneLia.Common.Library
{
    /// <summary>
    /// Dialog to write an equation from numbers, + - * / ^, parentheses and the variables
    /// offered in <see cref="Variables"/> (inserted from the Variables menu). OK accepts only an
    /// empty equation or one that <see cref="Arithmetic"/> parses and that names only offered
    /// variables.
    /// </summary>
    public class EquationEditor : Form
    {
        #region Fields

        private readonly List<MenuItem> _variables = new List<MenuItem>();
        private readonly TextBox tbEquation;
        private readonly Button bVariables;
        private readonly Label lError;
        private object _helpSupport;
        private string _helpTopic;

        #endregion

        /// <summary>
        /// Creates the dialog: equation box, Variables button, OK and Cancel.
        /// </summary>
        public EquationEditor()
        {
            Text = "Equation Editor";
            ClientSize = new Size(520, 220);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;

            Label lEquation = new Label { Text = "Equation:", Location = new Point(10, 10), AutoSize = true };
            tbEquation = new TextBox
            {
                Multiline = true, ScrollBars = ScrollBars.Vertical, Location = new Point(10, 30), Size = new Size(500, 100),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom, TabIndex = 0
            };
            lError = new Label
            {
                Location = new Point(10, 136), Size = new Size(500, 32), ForeColor = Color.Red,
                Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom
            };
            bVariables = new Button { Text = "Variables...", Location = new Point(10, 180), Size = new Size(100, 28), Anchor = AnchorStyles.Left | AnchorStyles.Bottom, TabIndex = 1 };
            bVariables.Click += bVariables_Click;
            Button bOK = new Button { Text = "OK", Location = new Point(330, 180), Size = new Size(85, 28), Anchor = AnchorStyles.Right | AnchorStyles.Bottom, TabIndex = 2 };
            bOK.Click += bOK_Click;
            Button bCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(425, 180), Size = new Size(85, 28), Anchor = AnchorStyles.Right | AnchorStyles.Bottom, TabIndex = 3 };
            Controls.AddRange(new Control[] { lEquation, tbEquation, lError, bVariables, bOK, bCancel });
            AcceptButton = bOK;
            CancelButton = bCancel;
        }

        #region Properties

        /// <summary>
        /// The application's help support (a <see cref="HelpProvider"/> on its help file); F1 opens
        /// <see cref="HelpTopic"/> through it.
        /// </summary>
        public object HelpSupport
        {
            get { return _helpSupport; }
            set
            {
                _helpSupport = value;
                UpdateHelp();
            }
        }

        /// <summary>
        /// The help topic shown by F1
        /// </summary>
        public string HelpTopic
        {
            get { return _helpTopic; }
            set
            {
                _helpTopic = value;
                UpdateHelp();
            }
        }

        /// <summary>
        /// The equation text
        /// </summary>
        public string Equation
        {
            get { return tbEquation.Text.Trim(); }
            set { tbEquation.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// The variables offered; each item's Text is shown and its Tag (for example "[COT]") is
        /// inserted at the cursor.
        /// </summary>
        public List<MenuItem> Variables
        {
            get { return _variables; }
        }

        #endregion

        private void UpdateHelp()
        {
            HelpProvider provider = _helpSupport as HelpProvider;
            if (provider != null && !string.IsNullOrEmpty(_helpTopic))
            {
                provider.SetHelpNavigator(this, HelpNavigator.Topic);
                provider.SetHelpKeyword(this, _helpTopic);
                provider.SetShowHelp(this, true);
            }
        }

        private void bVariables_Click(object sender, EventArgs e)
        {
            ContextMenu menu = new ContextMenu();
            foreach (MenuItem item in _variables)
            {
                MenuItem copy = new MenuItem(item.Text, VariableItem_Click);
                copy.Tag = item.Tag;
                menu.MenuItems.Add(copy);
            }
            menu.Show(bVariables, new Point(0, bVariables.Height));
        }

        private void VariableItem_Click(object sender, EventArgs e)
        {
            tbEquation.SelectedText = Convert.ToString(((MenuItem)sender).Tag, System.Globalization.CultureInfo.InvariantCulture);
            tbEquation.Focus();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            string error = Check(Equation);
            if (error == null)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                lError.Text = error;
                tbEquation.Focus();
            }
        }

        /// <summary>
        /// Parses and evaluates the equation with every offered variable set to 1; returns the
        /// error text, or null when the equation is empty or sound.
        /// </summary>
        private string Check(string equation)
        {
            if (string.IsNullOrEmpty(equation))
            {
                return null;
            }
            Arithmetic function = new Arithmetic();
            function.OnCheck = CheckName;
            try
            {
                function.Equation = equation;
                double value = function.Value;
                return null;
            }
            catch (ArithmeticException ex)
            {
                return ex.Message;
            }
        }

        private bool CheckName(object callbackData, string name, int noParam, out object checkData)
        {
            checkData = 1.0;
            if (noParam == 0)
            {
                foreach (MenuItem item in _variables)
                {
                    if (string.Equals(Convert.ToString(item.Tag, System.Globalization.CultureInfo.InvariantCulture), "[" + name + "]", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

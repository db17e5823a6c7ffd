/*
 * Edits an existing SRFurnace or builds a new one, then adds it to a FurnaceBank. ShowDlg stores
 * the furnace, type and bank in fields, and SetUI copies their values into the controls,
 * converting temperature and duty to display units. On OK, UpdateFurnace converts the text back
 * and calls AddFurnace. The name checks and each numeric field's Validating handler set or clear
 * one ErrorProvider message per control; UpdateButtons enables OK and Add only while all five
 * messages are empty, and FormClosing blocks an OK close if any message remains.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Config.Properties;

namespace BelneLia.Ethylene.Config
{
    public partial class FurnaceDlg : Form
    {
        /// <summary>
        /// Furnace being edited; SetUI replaces it with a fresh instance whenever _newFurnace is
        /// true.
        /// </summary>
        private SRFurnace _currentFurnace;
        /// <summary>
        /// Supplies the type name and coil count for a new furnace; replaced when the combo
        /// selection changes.
        /// </summary>
        private FurnaceType _furnaceType;
        /// <summary>
        /// Receives the furnace in UpdateFurnace, and its furnace count limits the Add button.
        /// </summary>
        private FurnaceBank _furnaceBank;
        /// <summary>
        /// Set in ShowDlg when no furnace is passed, and set again by the Add button.
        /// </summary>
        private bool _newFurnace; // when true, add a furnace

        #region Constructor
        /// <summary>
        /// Registers the same help topic that bHelp_Click opens.
        /// </summary>
        public FurnaceDlg()
        {
            InitializeComponent();
            ECHelpSupport.SetSchedulerHelpTopic(this, "HIDD_Furnace_Details");
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Leaves the Add button visible, so several furnaces can be saved in one showing; the
        /// dialog is disposed after it closes.
        /// </summary>
        public static DialogResult ShowFurnaceDlg(IWin32Window parentForm, SRFurnace furnace, FurnaceType furnaceType, FurnaceBank furnaceBank)
        {
            using (var furnaceDlg = new FurnaceDlg())
            {
                return furnaceDlg.ShowDlg(parentForm, furnace, furnaceType, furnaceBank);
            }
        }

        /// <summary>
        /// Hides Add, so at most one furnace is saved per showing.
        /// </summary>
        public static DialogResult EditFurnace(IWin32Window parentForm, SRFurnace furnace, FurnaceType furnaceType, FurnaceBank furnaceBank)
        {
            using (var furnaceDlg = new FurnaceDlg())
            {
                furnaceDlg.bAdd.Visible = false;
                return furnaceDlg.ShowDlg(parentForm, furnace, furnaceType, furnaceBank);
            }
        }
        #endregion

        #region Utility methods
        /// <summary>
        /// Fills every control from _currentFurnace, first creating a new furnace with an empty
        /// name and the current type's coil count when _newFurnace is set.
        /// </summary>
        private void SetUI()
        {
            if (_newFurnace)
            {
                _currentFurnace = new SRFurnace(string.Empty, _furnaceType.Name);
                _currentFurnace.NumberOfCoils = _furnaceType.NumberOfCoils;
            }

            tbFurnaceName.Text = _currentFurnace.Name;
            // Only a new furnace's name can be typed; an existing name stays fixed.
            tbFurnaceName.ReadOnly = !_newFurnace;
            tbDescription.Text = _currentFurnace.Description;

            //bind the comboBox object and set its value
            cbFurnaceType.DataSource = ECSupport.RegressedFurnaceTypeList;
            cbFurnaceType.ValueMember = "Name";
            cbFurnaceType.DisplayMember = "Name";
            // Selecting the type can raise SelectedIndexChanged, which sets the coil count from
            // the type; the next line then restores the furnace's own count.
            cbFurnaceType.SelectedValue = _currentFurnace.TypeName;

            nudNumberCoils.Value = _currentFurnace.NumberOfCoils;

            // Stored values are in internal units and shown through Display.External;
            // UpdateFurnace reverses this with Display.Internal.
            tbMaxTMT.Text = Units.Temperature.Display.External(_currentFurnace.MaxTmt).ToString(CultureInfo.CurrentCulture);
            lMaxTMTUnit.Text = Units.Temperature.Display.ExternalUnit;

            tbMinDuty.Text = Units.Duty.Display.External(_currentFurnace.MinFiredDuty).ToString(CultureInfo.CurrentCulture);
            lMinDutyUnit.Text = Units.Duty.Display.ExternalUnit + "/furnace";

            tbMaxDuty.Text = Units.Duty.Display.External(_currentFurnace.MaxFiredDuty).ToString(CultureInfo.CurrentCulture);
            // Max duty shows the same unit text as min duty.
            lMaxDutyUnit.Text = lMinDutyUnit.Text;

            // Efficiency is shown unconverted, as a fraction that tbFiringEff_Validating limits to
            // (0, 1].
            tbFiringEff.Text = _currentFurnace.FiringEfficiency.ToString(CultureInfo.CurrentCulture);

            cbIsRecycleFurnace.Checked = _currentFurnace.IsRecycleFurnace;

            // Runs only the name check, which also refreshes the buttons; the other fields keep
            // whatever error state they had.
            IsValidName();
        }

        /// <summary>
        /// A null furnace means create a new one. A null type falls back to the first entry in
        /// ECSupport.FurnaceTypeList, and an empty list throws ArgumentException before the dialog
        /// opens.
        /// </summary>
        public DialogResult ShowDlg(IWin32Window parentForm, SRFurnace furnace, FurnaceType furnaceType, 
                                    FurnaceBank furnaceBank)
        {
            _currentFurnace = furnace;
            _furnaceType = furnaceType;
            if (_furnaceType == null)
            {
                if (ECSupport.FurnaceTypeList.Count == 0)
                {
                    throw new ArgumentException(Resources.NoFurnaceTypes);
                }
                _furnaceType = ECSupport.FurnaceTypeList[0];
            }
            _furnaceBank = furnaceBank;
            _newFurnace = _currentFurnace == null;
            SetUI();
            // Blocks until OK or Cancel closes the form; FurnaceDlg_FormClosing can keep it open
            // after OK.
            var result = ShowDialog(parentForm);
            if (result == DialogResult.OK)
            {
                UpdateFurnace();
            }
            else if (_newFurnace)
            {
                // After Cancel in new mode, clears Type on the unsaved furnace; any furnaces
                // already saved through Add stay in the bank.
                _currentFurnace.Type = null;
            }

            // Detaches the combo from the shared type list once the dialog has closed.
            cbFurnaceType.DataSource = null;

            return result;
        }

        private void UpdateFurnace()
        {
            if (cbFurnaceType.SelectedValue.ToString() != _currentFurnace.TypeName)
            {
                _currentFurnace.TypeName = cbFurnaceType.SelectedValue.ToString();
            }

            _currentFurnace.Name = tbFurnaceName.Text;
            _currentFurnace.Description = tbDescription.Text;
            _currentFurnace.NumberOfCoils = (int)nudNumberCoils.Value;
            _currentFurnace.MaxTmt = Units.Temperature.Display.Internal(Convert.ToDouble(tbMaxTMT.Text, CultureInfo.CurrentCulture));
            _currentFurnace.MinFiredDuty = Units.Duty.Display.Internal(Convert.ToDouble(tbMinDuty.Text, CultureInfo.CurrentCulture));
            _currentFurnace.MaxFiredDuty = Units.Duty.Display.Internal(Convert.ToDouble(tbMaxDuty.Text, CultureInfo.CurrentCulture));
            _currentFurnace.FiringEfficiency = Convert.ToDouble(tbFiringEff.Text, CultureInfo.CurrentCulture);
            _currentFurnace.IsRecycleFurnace = cbIsRecycleFurnace.Checked;
            _furnaceBank.AddFurnace(_currentFurnace);
        }

        /// <summary>
        /// Parses the text in display units and converts it to internal units inside the condition,
        /// so val holds the internal value afterwards. Internal values of zero or below are
        /// rejected. e.Cancel is never set, so an error does not trap focus; it only disables OK
        /// and Add.
        /// </summary>
        private void tbMaxTMT_Validating(object sender, CancelEventArgs e)
        {
            double val;
            var uc = Units.Temperature.Display;
            // Returns null when no "MaxTT" entry exists, and then the high-warning prompt is
            // skipped.
            var sip = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroOutputs, "MaxTT");

            if (!double.TryParse(tbMaxTMT.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out val) || (val = uc.Internal(val)) <= 0)
            {
                errorProvider1.SetError(tbMaxTMT, Resources.InvalidTempMustBeGTZeroK);
            }
            else
            {
                if (sip != null && val > sip.HighWarning)
                {
                    switch (Support.MessageBoxShow(this, string.Format(CultureInfo.CurrentCulture, Resources.HighWarningLimit, lMaxTMT.Text, 
                                          ECSupport.FormattedDisplayValue(val, uc),  ECSupport.FormattedDisplayValue(sip.HighWarning, uc)), 
                                    Resources.HighWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        // Yes raises the shared entry's HighWarning to this value, so later checks
                        // in any dialog compare against the new limit.
                        case DialogResult.Yes:
                            errorProvider1.SetError(tbMaxTMT, "");
                            sip.HighWarning = val;
                            break;
                        // No accepts the value and leaves the limit unchanged.
                        case DialogResult.No:
                            errorProvider1.SetError(tbMaxTMT, "");
                            break;
                        // Cancel restores the stored MaxTmt text but still sets an error, so OK
                        // stays disabled until the field is validated again.
                        default:
                            tbMaxTMT.Text = uc.External(_currentFurnace.MaxTmt).ToString(CultureInfo.CurrentCulture);
                            errorProvider1.SetError(tbMaxTMT, Resources.HighWarningCaption);
                            break;
                    }

                }
                else
                {
                    errorProvider1.SetError(tbMaxTMT, "");
                }
            }

            UpdateButtons();
        }

        /// <summary>
        /// Accepts values of zero or more that do not exceed max duty, both compared in display
        /// units; for example, min 50 with max 40 is an error. If the max text does not parse, only
        /// the lower bound is checked. Changing max later does not recheck this field.
        /// </summary>
        private void tbMinDuty_Validating(object sender, CancelEventArgs e)
        {
            double val;
            double max;
            if (!double.TryParse(tbMinDuty.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out val) ||
                val < 0 || (double.TryParse(tbMaxDuty.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out max) && val > max))
            {
                errorProvider1.SetError(tbMinDuty, Resources.InvalidValueMustBeGEZeroLEMax);
            }
            else
            {
                errorProvider1.SetError(tbMinDuty, "");
            }

            UpdateButtons();
        }

        /// <summary>
        /// Max duty only has to be at least min duty; if the min text does not parse, any number is
        /// accepted, including a negative one.
        /// </summary>
        private void tbMaxDuty_Validating(object sender, CancelEventArgs e)
        {
            double val;
            double min;
            if (!double.TryParse(tbMaxDuty.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out val) ||
                (double.TryParse(tbMinDuty.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out min) && val < min))
            {
                errorProvider1.SetError(tbMaxDuty, Resources.InvalidValueMustBeGEMin);
            }
            else
            {
                errorProvider1.SetError(tbMaxDuty, "");
            }

            UpdateButtons();
        }

        /// <summary>
        /// Accepts 0 &lt; value ≤ 1, so 0.85 passes while 85 or 0 is an error.
        /// </summary>
        private void tbFiringEff_Validating(object sender, CancelEventArgs e)
        {
            double val;
            if (!double.TryParse(tbFiringEff.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out val) ||
                val <= 0 || val > 1)
            {
                errorProvider1.SetError(tbFiringEff, Resources.InvalidValueMustBeGTZeroLEOne);
            }
            else
            {
                errorProvider1.SetError(tbFiringEff, "");
            }

            UpdateButtons();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Saves the current furnace to the bank, then resets the form to a new furnace of the
        /// currently selected type, and the dialog stays open.
        /// </summary>
        private void bAdd_Click(object sender, EventArgs e)
        {
            UpdateFurnace();
            _newFurnace = true;
            SetUI();
        }

        /// <summary>
        /// SelectedItem is null while the combo is being bound, and the handler returns early in
        /// that case.
        /// </summary>
        private void cbFurnaceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbFurnaceType.SelectedItem == null)
            {
                return;
            }
            _furnaceType = ECSupport.GetFurnaceTypeByName(cbFurnaceType.SelectedItem.ToString());
            if (_furnaceType != null)
            {
                nudNumberCoils.Value = _furnaceType.NumberOfCoils;
            }

            IsValidName();
        }

        private void tbFurnaceName_Validating(object sender, CancelEventArgs e)
        {
            IsValidName();
        }

        /// <summary>
        /// Uniqueness is decided by SRFurnace.IsValidName; the result also drives the button state
        /// through UpdateButtons.
        /// </summary>
        private bool IsValidName()
        {
            bool valid = true;
            if (!_currentFurnace.IsValidName(tbFurnaceName.Text))
            {
                errorProvider1.SetError(tbFurnaceName, Resources.FurnaceNameUnique);
                valid = false;
            }
            else
            {
                errorProvider1.SetError(tbFurnaceName, "");
            }

            UpdateButtons();
            return valid;
        }

        /// <summary>
        /// Add also requires fewer than 24 furnaces in the bank; at 24, Add is disabled while OK
        /// can stay enabled.
        /// </summary>
        private void UpdateButtons()
        {
            //bind the OK button and Add Button to the proper state
            bOK.Enabled = bAdd.Enabled =
                string.IsNullOrEmpty(errorProvider1.GetError(tbFurnaceName)) &&
                string.IsNullOrEmpty(errorProvider1.GetError(tbMaxTMT)) &&
                string.IsNullOrEmpty(errorProvider1.GetError(tbMinDuty)) &&
                string.IsNullOrEmpty(errorProvider1.GetError(tbMaxDuty)) &&
                string.IsNullOrEmpty(errorProvider1.GetError(tbFiringEff));

            bAdd.Enabled = bAdd.Enabled && _furnaceBank.Furnaces.Count < 24;
        }

        /// <summary>
        /// Enter or OK sets DialogResult to OK; closing is then cancelled while any error remains,
        /// so the dialog stays open. Cancel is never blocked.
        /// </summary>
        private void FurnaceDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                e.Cancel =
                    !string.IsNullOrEmpty(errorProvider1.GetError(tbFurnaceName)) ||
                    !string.IsNullOrEmpty(errorProvider1.GetError(tbMaxTMT)) ||
                    !string.IsNullOrEmpty(errorProvider1.GetError(tbMinDuty)) ||
                    !string.IsNullOrEmpty(errorProvider1.GetError(tbMaxDuty)) ||
                    !string.IsNullOrEmpty(errorProvider1.GetError(tbFiringEff));
            }
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            ECHelpSupport.ShowSchedulerHelpTopic(this, "HIDD_Furnace_Details");
        }

        #endregion

        /// <summary>
        /// Checks the name on every keystroke, so the buttons follow typing and do not wait for the
        /// field to lose focus.
        /// </summary>
        private void tbFurnaceName_TextChanged(object sender, EventArgs e)
        {
            IsValidName();
        }        
    }
}

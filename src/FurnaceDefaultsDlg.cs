/*
 * Modal dialog that edits one furnace type's default operating limits: hydrocarbon flowrate range
 * and end-of-life flowrate, steam:HC ratio range, outlet pressure range and default coil inlet
 * temperature. The static ShowDialog sets the furnace type, looks up four Spyro input entries,
 * fills the text boxes in display units, shows the form modally and then disposes it. Each
 * editable box has a Validating handler that parses the text, converts it to internal units and
 * checks it against its paired limit. Values past the Spyro entry's warning limit prompt
 * Yes/No/Cancel. Accepted values go straight into the furnace type, and a shared Validated handler
 * then redraws every box from it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Common;
using BelneLia.Ethylene.Config.Properties;
using System.Globalization;

namespace BelneLia.Ethylene.Config
{
	public class FurnaceDefaultsDlg : Form
	{
        /// <summary>
        /// The furnace type being edited. Handlers write accepted values into it as soon as each
        /// box validates, so changes take effect then rather than when OK is pressed.
        /// </summary>
        private FurnaceType _furnaceType;
        /// <summary>
        /// Spyro input entries looked up by key in GetSpyroParams. Their LowWarning and HighWarning
        /// act as soft limits, and a Yes answer in a warning prompt overwrites the matching limit
        /// with the entered value.
        /// </summary>
        private SpyroIOParam _spHCFlowrate;
        private SpyroIOParam _spSteamHC;
        private SpyroIOParam _spPOut;
        private SpyroIOParam _spCITemp;
        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Button bOK;
        private TextBox tbFurnaceType;
        private Label lType;
        private GroupBox gbFlowrates;
        private TextBox tbMinFlowrate;
        private TextBox tbMaxFlowrate;
        private Label lEOLFlow;
        private Label lFlowrate;
        private Label lMaxFlow;
        private TextBox tbEndOfLifeFlowrate;
        /// <summary>
        /// Shows a per-box error icon with a message. Setting an empty string clears it, which
        /// every accepting branch does.
        /// </summary>
        private ErrorProvider errorProvider1;
        private Label lMaxSteamHC;
        private TextBox tbMinStmHC;
        private TextBox tbMaxStmHC;
        private Label lSteamHC;
        private Label lMinSteamHC;
        private Label lMinFlow;
        private ToolTip toolTip1;
        private Label lCITDefault;
        private TextBox tbCITDefault;
        private Label lCITemp;
        private Label lOutletPressureMin;
        private Label lOutletPressureMax;
        private TextBox tbOutletPressureMin;
        private TextBox tbOutletPressureMax;
        private Label lOutletPressure;
        private Button bHelp;

		/// <summary>
		/// The unit names are appended once, in the constructor, so each new dialog gets exactly
		/// one suffix. The steam:HC label gets none because that ratio is never unit-converted.
		/// </summary>
		public FurnaceDefaultsDlg()
		{
			InitializeComponent();
            // Uses the same topic string as bHelp_Click, so the registered help and the Help
            // button open the same page.
            ECHelpSupport.SetConfigHelpTopic(this, "Default_Operating_Parameters_Dialog_Box");
            lFlowrate.Text = lFlowrate.Text + ", " + Units.MassFlowrate.Display.ExternalUnit;
            lCITemp.Text = lCITemp.Text + ", " + Units.Temperature.Display.ExternalUnit;
            lOutletPressure.Text = lOutletPressure.Text + ", " + Units.Pressure.Display.ExternalUnit;
        }

        /// <summary>
        /// The order matters. _furnaceType and the Spyro entries must be set before SetUIData and
        /// before any validation handler runs, because both use them. The form is disposed
        /// explicitly because a form shown modally with ShowDialog is not disposed automatically
        /// when it closes.
        /// </summary>
        public static void ShowDialog(IWin32Window parent, FurnaceType furnaceType)
        {
            FurnaceDefaultsDlg dlg = new FurnaceDefaultsDlg();
            dlg._furnaceType = furnaceType;
            dlg.GetSpyroParams();
            dlg.SetUIData();
            dlg.ShowDialog(parent);
            dlg.Dispose();
        }

        /// <summary>
        /// The keys name entries in ECSupport.SpyroInputs. The returned entries are kept so the
        /// handlers can read and, on a Yes answer, raise or lower their warning limits.
        /// </summary>
        private void GetSpyroParams()
        {
            _spHCFlowrate = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "FLOWR");
            _spSteamHC = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "STEAM");
            _spPOut = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "POUT");
            _spCITemp = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "TEMPI");
        }

        /// <summary>
        /// Converts each stored internal value to display units with the Display converter's
        /// External and writes it into its box. Steam:HC is shown unconverted. Pressures use G5,
        /// five significant digits, so 1.234567 shows as 1.2346, while the other values use the
        /// default full-precision ToString. This is also called after every successful validation,
        /// so each box is rewritten, not just the one edited.
        /// </summary>
        private void SetUIData()
        {
            tbFurnaceType.Text = _furnaceType.Name;
            UnitConverter flowrateConv = Units.MassFlowrate.Display;
            tbMaxFlowrate.Text = flowrateConv.External(_furnaceType.MaxFlowrate).ToString(CultureInfo.CurrentCulture);
            tbMinFlowrate.Text = flowrateConv.External(_furnaceType.MinFlowrate).ToString(CultureInfo.CurrentCulture);
            tbEndOfLifeFlowrate.Text = flowrateConv.External(_furnaceType.EndOfLifeFlowrate).ToString(CultureInfo.CurrentCulture);
            tbMaxStmHC.Text = _furnaceType.MaxSteamHC.ToString(CultureInfo.CurrentCulture);
            tbMinStmHC.Text = _furnaceType.MinSteamHC.ToString(CultureInfo.CurrentCulture);
            UnitConverter pConv = Units.Pressure.Display;
            tbOutletPressureMin.Text = String.Format(CultureInfo.CurrentCulture, "{0:G5}", pConv.External(_furnaceType.MinOutletPressure));
            tbOutletPressureMax.Text = String.Format(CultureInfo.CurrentCulture, "{0:G5}", pConv.External(_furnaceType.MaxOutletPressure));
            UnitConverter tempConv = Units.Temperature.Display;
            tbCITDefault.Text = tempConv.External(_furnaceType.DefaultCITemp).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// NumberStyles.Any with the current culture accepts whitespace, group separators, currency
        /// symbols, exponents and parenthesised negatives, so under a comma-decimal culture "1,5"
        /// parses as 1.5. Empty or unparsable text returns false, which every handler reports as
        /// InvalidNumber.
        /// </summary>
        private static bool IsValidDouble(string aText, out double aValue)
        {
            return Double.TryParse(aText, NumberStyles.Any, CultureInfo.CurrentCulture, out aValue);
        }

        /// <summary>
        /// Checks run in this order: parse, convert to internal units, hard check against the
        /// stored minimum (equal is allowed), then the soft check against the flowrate entry's
        /// HighWarning. Setting e.Cancel keeps focus in the box until the value is fixed.
        /// </summary>
        private void tbMaxFlowrate_Validating(object sender, CancelEventArgs e)
        {
            double d;
            // e.Cancel doubles as the parse-failure flag, so the else branch at the bottom handles
            // text that isn't a number.
            e.Cancel = !IsValidDouble(tbMaxFlowrate.Text, out d);
            if (!e.Cancel)
            {
                UnitConverter flowrateConv = Units.MassFlowrate.Display;
                // Comparisons are made in internal units because the furnace type and the Spyro
                // limits are both compared in those units. For example, a typed display value is
                // converted first and then compared with MinFlowrate.
                d = flowrateConv.Internal(d);
                if (d < _furnaceType.MinFlowrate)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(this.tbMaxFlowrate, BelneLia.Ethylene.Config.Properties.Resources.MaxFlowMustBeGTMinFLow);
                }
                else if (d > _spHCFlowrate.HighWarning)
                {
                    // The prompt shows the entered value and the current limit, both formatted in
                    // display units. Yes stores the value and moves the warning limit to it, No
                    // stores the value only, and any other answer rejects it.
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.HighWarningLimit, "maximum flowrate", ECSupport.FormattedDisplayValue(d, flowrateConv), ECSupport.FormattedDisplayValue(_spHCFlowrate.HighWarning, flowrateConv)),
                        BelneLia.Ethylene.Config.Properties.Resources.HighWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        case DialogResult.Yes:
                            errorProvider1.SetError(this.tbMaxFlowrate, "");
                            _furnaceType.MaxFlowrate = d;
                            _spHCFlowrate.HighWarning = d;
                            break;
                        case DialogResult.No:
                            errorProvider1.SetError(this.tbMaxFlowrate, "");
                            _furnaceType.MaxFlowrate = d;
                            break;
                        // This branch catches Cancel and any other dialog result. It puts the
                        // stored maximum back into the box, leaves a warning message on it and
                        // keeps focus there. Nothing is written to the furnace type.
                        default:
                            e.Cancel = true;
                            this.tbMaxFlowrate.Text = flowrateConv.External(_furnaceType.MaxFlowrate).ToString(CultureInfo.CurrentCulture);
                            errorProvider1.SetError(this.tbMaxFlowrate, BelneLia.Ethylene.Config.Properties.Resources.HighWarningCaption);
                            break;
                    }
                }
                else
                {
                    errorProvider1.SetError(this.tbMaxFlowrate, "");
                    this._furnaceType.MaxFlowrate = d;
                }
            }
            else
            {
                errorProvider1.SetError(this.tbMaxFlowrate, BelneLia.Ethylene.Config.Properties.Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// This mirrors the maximum handler but adds a hard positivity rule, and only LowWarning is
        /// checked as a soft limit. The maximum check comes first, so with a maximum of 100, an
        /// entry of 200 gets the "must be less than maximum" message, while -5 passes that check
        /// and gets the "greater than zero" message.
        /// </summary>
        private void tbMinFlowrate_Validating(object sender, CancelEventArgs e)
        {
            double d;
            e.Cancel = !IsValidDouble(tbMinFlowrate.Text, out d);
            if (!e.Cancel)
            {
                UnitConverter flowrateConv = Units.MassFlowrate.Display;
                d = flowrateConv.Internal(d);
                if (d > _furnaceType.MaxFlowrate)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(this.tbMinFlowrate, BelneLia.Ethylene.Config.Properties.Resources.MinFlowMustBeLTMaxFlow);
                }
                else if (d <= 0)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(this.tbMinFlowrate, BelneLia.Ethylene.Config.Properties.Resources.MinFLowMustBeGTZero);
                }
                else if (d < _spHCFlowrate.LowWarning)
                {
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.LowWarningLimit, "minimum flowrate", ECSupport.FormattedDisplayValue(d, flowrateConv), ECSupport.FormattedDisplayValue(_spHCFlowrate.LowWarning, flowrateConv)),
                        BelneLia.Ethylene.Config.Properties.Resources.LowWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        case DialogResult.Yes:
                            errorProvider1.SetError(this.tbMinFlowrate, "");
                            _furnaceType.MinFlowrate = d;
                            _spHCFlowrate.LowWarning = d;
                            break;
                        case DialogResult.No:
                            errorProvider1.SetError(this.tbMinFlowrate, "");
                            _furnaceType.MinFlowrate = d;
                            break;
                        default:
                            e.Cancel = true;
                            // Restores the stored minimum in display units, so the rejected value
                            // disappears from the box while focus stays on it.
                            this.tbMinFlowrate.Text = flowrateConv.External(_furnaceType.MinFlowrate).ToString(CultureInfo.CurrentCulture);
                            errorProvider1.SetError(this.tbMinFlowrate, BelneLia.Ethylene.Config.Properties.Resources.LowWarningCaption);
                            break;
                    }
                }
                else
                {
                    errorProvider1.SetError(this.tbMinFlowrate, "");
                    this._furnaceType.MinFlowrate = d;
                }
            }
            else
            {
                errorProvider1.SetError(this.tbMinFlowrate, BelneLia.Ethylene.Config.Properties.Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// The end-of-life flowrate must lie within the stored minimum and maximum, both bounds
        /// inclusive. For example, with a minimum of 50 and a maximum of 100, entries of 50 and 100
        /// are accepted and 101 is rejected. It has no Spyro warning check, and its error text is a
        /// literal rather than a resource string.
        /// </summary>
        private void tbEndOfLifeFlowrate_Validating(object sender, CancelEventArgs e)
        {
            double d;
            e.Cancel = !IsValidDouble(tbEndOfLifeFlowrate.Text, out d);
            if (!e.Cancel)
            {
                d = Units.MassFlowrate.Display.Internal(d);
                if (d < _furnaceType.MinFlowrate || d > _furnaceType.MaxFlowrate)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(this.tbEndOfLifeFlowrate, " Minimum flowrate must be <= end of life flowrate must be <= maximum flowrate.");
                }
                else
                {
                    errorProvider1.SetError(this.tbEndOfLifeFlowrate, "");
                    this._furnaceType.EndOfLifeFlowrate = d;
                }
            }
            else
            {
                errorProvider1.SetError(this.tbEndOfLifeFlowrate, BelneLia.Ethylene.Config.Properties.Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// Steam:HC is a dimensionless ratio, so no unit conversion is applied. A null converter is
        /// passed to FormattedDisplayValue when the prompt text is built. Otherwise the checks
        /// follow the flowrate maximum: a hard check against the stored minimum, then a soft check
        /// against HighWarning.
        /// </summary>
        private void tbMaxStmHC_Validating(object sender, CancelEventArgs e)
        {
            double d;
            e.Cancel = !IsValidDouble(tbMaxStmHC.Text, out d);
            if (!e.Cancel)
            {
                if (d < _furnaceType.MinSteamHC)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(this.tbMaxStmHC, BelneLia.Ethylene.Config.Properties.Resources.MaxSteamToHCMustBeGEMin);
                }
                else if (d > _spSteamHC.HighWarning)
                {
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.HighWarningLimit, "maximum steam:HC", ECSupport.FormattedDisplayValue(d, null), ECSupport.FormattedDisplayValue(_spSteamHC.HighWarning, null)),
                        BelneLia.Ethylene.Config.Properties.Resources.HighWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        case DialogResult.Yes:
                            errorProvider1.SetError(this.tbMaxStmHC, "");
                            _furnaceType.MaxSteamHC = d;
                            _spSteamHC.HighWarning = d;
                            break;
                        case DialogResult.No:
                            errorProvider1.SetError(this.tbMaxStmHC, "");
                            _furnaceType.MaxSteamHC = d;
                            break;
                        default:
                            e.Cancel = true;
                            // Restores the stored maximum ratio as plain text, since no display
                            // conversion applies to this value.
                            this.tbMaxStmHC.Text = _furnaceType.MaxSteamHC.ToString(CultureInfo.CurrentCulture);
                            errorProvider1.SetError(this.tbMaxStmHC, BelneLia.Ethylene.Config.Properties.Resources.HighWarningCaption);
                            break;
                    }
                }
                else
                {
                    errorProvider1.SetError(this.tbMaxStmHC, "");
                    this._furnaceType.MaxSteamHC = d;
                }
            }
            else
            {
                errorProvider1.SetError(this.tbMaxStmHC, BelneLia.Ethylene.Config.Properties.Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// The same pattern as the minimum flowrate: the value must not exceed the stored maximum
        /// ratio, must be above zero, and triggers a prompt below the steam entry's LowWarning. The
        /// maximum check precedes the zero check, which decides which message is shown for a
        /// negative entry.
        /// </summary>
        private void tbMinStmHC_Validating(object sender, CancelEventArgs e)
        {
            double d;
            e.Cancel = !IsValidDouble(tbMinStmHC.Text, out d);
            if (!e.Cancel)
            {
                if (d > _furnaceType.MaxSteamHC)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(this.tbMinStmHC, BelneLia.Ethylene.Config.Properties.Resources.MinSteamToHCMustBeLEMax);
                }
                else if (d <= 0)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(this.tbMinStmHC, BelneLia.Ethylene.Config.Properties.Resources.String1MinSteamToHCMustBeGTZero);
                }
                else if (d < _spSteamHC.LowWarning)
                {
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.LowWarningLimit, "minimum steam:HC", ECSupport.FormattedDisplayValue(d, null), ECSupport.FormattedDisplayValue(_spSteamHC.LowWarning, null)),
                        BelneLia.Ethylene.Config.Properties.Resources.LowWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        case DialogResult.Yes:
                            errorProvider1.SetError(this.tbMinStmHC, "");
                            _furnaceType.MinSteamHC = d;
                            _spSteamHC.LowWarning = d;
                            break;
                        case DialogResult.No:
                            errorProvider1.SetError(this.tbMinStmHC, "");
                            _furnaceType.MinSteamHC = d;
                            break;
                        default:
                            e.Cancel = true;
                            this.tbMinStmHC.Text = _furnaceType.MinSteamHC.ToString(CultureInfo.CurrentCulture);
                            errorProvider1.SetError(this.tbMinStmHC, BelneLia.Ethylene.Config.Properties.Resources.LowWarningCaption);
                            break;
                    }
                }
                else
                {
                    errorProvider1.SetError(this.tbMinStmHC, "");
                    this._furnaceType.MinSteamHC = d;
                }
            }
            else
            {
                errorProvider1.SetError(this.tbMinStmHC, BelneLia.Ethylene.Config.Properties.Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// Validated fires only after a Validating handler has finished without setting e.Cancel.
        /// Refreshing every box then shows all values as stored, in their standard formatting. For
        /// example, an entry typed with extra spaces or group separators is redrawn in its plain
        /// numeric form.
        /// </summary>
        private void tbAll_Validated(object sender, EventArgs e)
        {
            SetUIData();
        }

        /// <summary>
        /// The default coil inlet temperature has no hard bounds, only soft ones. HighWarning is
        /// tested first, and LowWarning only when the value is not above it, so a single entry
        /// raises at most one prompt.
        /// </summary>
        private void tbCITDefault_Validating(object sender, CancelEventArgs e)
        {
            double d;
            e.Cancel = !IsValidDouble(tbCITDefault.Text, out d);
            if (!e.Cancel)
            {
                UnitConverter tempConv = Units.Temperature.Display;
                d = tempConv.Internal(d);
                if (d > _spCITemp.HighWarning)
                {
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.HighWarningLimit, "default coil inlet temperature", ECSupport.FormattedDisplayValue(d, tempConv), ECSupport.FormattedDisplayValue(_spCITemp.HighWarning, tempConv)),
                        BelneLia.Ethylene.Config.Properties.Resources.HighWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        // Yes moves the temperature entry's HighWarning to the entered value, so
                        // entering the same value again later no longer prompts.
                        case DialogResult.Yes:
                            errorProvider1.SetError(tbCITDefault, "");
                            _furnaceType.DefaultCITemp = d;
                            _spCITemp.HighWarning = d;
                            break;
                        case DialogResult.No:
                            errorProvider1.SetError(tbCITDefault, "");
                            _furnaceType.DefaultCITemp = d;
                            break;
                        default:
                            e.Cancel = true;
                            this.tbCITDefault.Text = tempConv.External(_furnaceType.DefaultCITemp).ToString(CultureInfo.CurrentCulture);
                            errorProvider1.SetError(this.tbCITDefault, BelneLia.Ethylene.Config.Properties.Resources.HighWarningCaption);
                            break;
                    }
                }
                else if (d < _spCITemp.LowWarning)
                {
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.LowWarningLimit, "default coil inlet temperature", ECSupport.FormattedDisplayValue(d, tempConv), ECSupport.FormattedDisplayValue(_spCITemp.LowWarning, tempConv)),
                        BelneLia.Ethylene.Config.Properties.Resources.LowWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        // The low-side counterpart: Yes lowers LowWarning to the entered value as
                        // well as storing it as the default.
                        case DialogResult.Yes:
                            errorProvider1.SetError(tbCITDefault, "");
                            _furnaceType.DefaultCITemp = d;
                            _spCITemp.LowWarning = d;
                            break;
                        case DialogResult.No:
                            errorProvider1.SetError(tbCITDefault, "");
                            _furnaceType.DefaultCITemp = d;
                            break;
                        // Cancel puts the previously stored default back into the box, converted
                        // to display units, and keeps focus there.
                        default:
                            e.Cancel = true;
                            this.tbCITDefault.Text = tempConv.External(_furnaceType.DefaultCITemp).ToString(CultureInfo.CurrentCulture);
                            errorProvider1.SetError(this.tbCITDefault, BelneLia.Ethylene.Config.Properties.Resources.LowWarningCaption);
                            break;
                    }
                }
                else
                {
                    errorProvider1.SetError(tbCITDefault, "");
                    this._furnaceType.DefaultCITemp = d;
                }
            }
            else
            {
                errorProvider1.SetError(this.tbCITDefault, BelneLia.Ethylene.Config.Properties.Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// The minimum outlet pressure must not exceed the stored maximum. Unlike the flowrate and
        /// steam minimums there is no zero check, so zero passes the hard check and is then tested
        /// only against the pressure entry's LowWarning.
        /// </summary>
        private void tbOutletPressureMin_Validating(object sender, CancelEventArgs e)
        {
            double d;
            e.Cancel = !IsValidDouble(tbOutletPressureMin.Text, out d);
            if (!e.Cancel)
            {
                UnitConverter pConv = Units.Pressure.Display;
                d = pConv.Internal(d);
                if (d > _furnaceType.MaxOutletPressure)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(this.tbOutletPressureMin, BelneLia.Ethylene.Config.Properties.Resources.MinOutletPressureMustBeLEMax);
                }
                else if (d < _spPOut.LowWarning)
                {
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.LowWarningLimit, "minimum outlet pressure", ECSupport.FormattedDisplayValue(d, pConv), ECSupport.FormattedDisplayValue(_spPOut.LowWarning, pConv)),
                        BelneLia.Ethylene.Config.Properties.Resources.LowWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        case DialogResult.Yes:
                            errorProvider1.SetError(this.tbOutletPressureMin, "");
                            _furnaceType.MinOutletPressure = d;
                            _spPOut.LowWarning = d;
                            break;
                        case DialogResult.No:
                            errorProvider1.SetError(this.tbOutletPressureMin, "");
                            _furnaceType.MinOutletPressure = d;
                            break;
                        default:
                            e.Cancel = true;
                            // Restores the text with default ToString instead of the G5 format
                            // used in SetUIData. The box keeps this form until a later successful
                            // validation redraws all boxes.
                            this.tbOutletPressureMin.Text = pConv.External(_furnaceType.MinOutletPressure).ToString(CultureInfo.CurrentCulture);
                            errorProvider1.SetError(this.tbOutletPressureMin, BelneLia.Ethylene.Config.Properties.Resources.LowWarningCaption);
                            break;
                    }
                }
                else
                {
                    errorProvider1.SetError(this.tbOutletPressureMin, "");
                    this._furnaceType.MinOutletPressure = d;
                }
            }
            else
            {
                errorProvider1.SetError(this.tbOutletPressureMin, BelneLia.Ethylene.Config.Properties.Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// The maximum outlet pressure must be at least the stored minimum, equal allowed. A value
        /// above the pressure entry's HighWarning leads to the usual Yes/No/Cancel prompt.
        /// </summary>
        private void tbOutletPressureMax_Validating(object sender, CancelEventArgs e)
        {
            double d;
            e.Cancel = !IsValidDouble(tbOutletPressureMax.Text, out d);
            if (!e.Cancel)
            {
                UnitConverter pConv = Units.Pressure.Display;
                d = pConv.Internal(d);
                if (d < _furnaceType.MinOutletPressure)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(this.tbOutletPressureMax, BelneLia.Ethylene.Config.Properties.Resources.MaxOutletPressuerMustBeGEMin);
                }
                else if (d > _spPOut.HighWarning)
                {
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, BelneLia.Ethylene.Config.Properties.Resources.HighWarningLimit, "maximum outlet pressure", ECSupport.FormattedDisplayValue(d, pConv), ECSupport.FormattedDisplayValue(_spPOut.HighWarning, pConv)),
                        BelneLia.Ethylene.Config.Properties.Resources.HighWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        case DialogResult.Yes:
                            errorProvider1.SetError(this.tbOutletPressureMax, "");
                            _furnaceType.MaxOutletPressure = d;
                            _spPOut.HighWarning = d;
                            break;
                        case DialogResult.No:
                            errorProvider1.SetError(this.tbOutletPressureMax, "");
                            _furnaceType.MaxOutletPressure = d;
                            break;
                        default:
                            e.Cancel = true;
                            this.tbOutletPressureMax.Text = pConv.External(_furnaceType.MaxOutletPressure).ToString(CultureInfo.CurrentCulture);
                            errorProvider1.SetError(this.tbOutletPressureMax, BelneLia.Ethylene.Config.Properties.Resources.HighWarningCaption);
                            break;
                    }
                }
                else
                {
                    errorProvider1.SetError(this.tbOutletPressureMax, "");
                    this._furnaceType.MaxOutletPressure = d;
                }
            }
            else
            {
                errorProvider1.SetError(this.tbOutletPressureMax, BelneLia.Ethylene.Config.Properties.Resources.InvalidNumber);
            }
        }

        /// <summary>
        /// Opens the same help topic that the constructor registers for this form.
        /// </summary>
        private void bHelp_Click(object sender, EventArgs e)
        {
            ECHelpSupport.ShowConfigHelpTopic(this, "Default_Operating_Parameters_Dialog_Box");
        }

        /// <summary>
        /// The error provider and tooltip were created with the components container, so disposing
        /// the container releases both. The tooltip's associations are cleared and the field is
        /// nulled outside the disposing check, so a second Dispose call skips that block.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            if (toolTip1 != null)
            {
                toolTip1.RemoveAll();
                toolTip1 = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from the form's resources and wires each editable box to its own
        /// Validating handler and to the shared tbAll_Validated. The furnace type box is read-only
        /// and has no tab stop. The OK button returns DialogResult.OK and is the form's
        /// AcceptButton, and the error provider is attached to the form itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FurnaceDefaultsDlg));
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbFlowrates = new System.Windows.Forms.GroupBox();
            this.lOutletPressureMin = new System.Windows.Forms.Label();
            this.lOutletPressureMax = new System.Windows.Forms.Label();
            this.tbOutletPressureMin = new System.Windows.Forms.TextBox();
            this.tbOutletPressureMax = new System.Windows.Forms.TextBox();
            this.lOutletPressure = new System.Windows.Forms.Label();
            this.lCITDefault = new System.Windows.Forms.Label();
            this.tbCITDefault = new System.Windows.Forms.TextBox();
            this.lCITemp = new System.Windows.Forms.Label();
            this.lMinSteamHC = new System.Windows.Forms.Label();
            this.lMinFlow = new System.Windows.Forms.Label();
            this.lMaxSteamHC = new System.Windows.Forms.Label();
            this.tbMinStmHC = new System.Windows.Forms.TextBox();
            this.tbMaxStmHC = new System.Windows.Forms.TextBox();
            this.lSteamHC = new System.Windows.Forms.Label();
            this.tbEndOfLifeFlowrate = new System.Windows.Forms.TextBox();
            this.tbMinFlowrate = new System.Windows.Forms.TextBox();
            this.tbMaxFlowrate = new System.Windows.Forms.TextBox();
            this.lEOLFlow = new System.Windows.Forms.Label();
            this.lFlowrate = new System.Windows.Forms.Label();
            this.lMaxFlow = new System.Windows.Forms.Label();
            this.tbFurnaceType = new System.Windows.Forms.TextBox();
            this.lType = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bHelp = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.gbFlowrates.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.gbFlowrates);
            this.panel1.Controls.Add(this.tbFurnaceType);
            this.panel1.Controls.Add(this.lType);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // gbFlowrates
            // 
            resources.ApplyResources(this.gbFlowrates, "gbFlowrates");
            this.gbFlowrates.Controls.Add(this.lOutletPressureMin);
            this.gbFlowrates.Controls.Add(this.lOutletPressureMax);
            this.gbFlowrates.Controls.Add(this.tbOutletPressureMin);
            this.gbFlowrates.Controls.Add(this.tbOutletPressureMax);
            this.gbFlowrates.Controls.Add(this.lOutletPressure);
            this.gbFlowrates.Controls.Add(this.lCITDefault);
            this.gbFlowrates.Controls.Add(this.tbCITDefault);
            this.gbFlowrates.Controls.Add(this.lCITemp);
            this.gbFlowrates.Controls.Add(this.lMinSteamHC);
            this.gbFlowrates.Controls.Add(this.lMinFlow);
            this.gbFlowrates.Controls.Add(this.lMaxSteamHC);
            this.gbFlowrates.Controls.Add(this.tbMinStmHC);
            this.gbFlowrates.Controls.Add(this.tbMaxStmHC);
            this.gbFlowrates.Controls.Add(this.lSteamHC);
            this.gbFlowrates.Controls.Add(this.tbEndOfLifeFlowrate);
            this.gbFlowrates.Controls.Add(this.tbMinFlowrate);
            this.gbFlowrates.Controls.Add(this.tbMaxFlowrate);
            this.gbFlowrates.Controls.Add(this.lEOLFlow);
            this.gbFlowrates.Controls.Add(this.lFlowrate);
            this.gbFlowrates.Controls.Add(this.lMaxFlow);
            this.gbFlowrates.Name = "gbFlowrates";
            this.gbFlowrates.TabStop = false;
            // 
            // lOutletPressureMin
            // 
            resources.ApplyResources(this.lOutletPressureMin, "lOutletPressureMin");
            this.lOutletPressureMin.Name = "lOutletPressureMin";
            // 
            // lOutletPressureMax
            // 
            resources.ApplyResources(this.lOutletPressureMax, "lOutletPressureMax");
            this.lOutletPressureMax.Name = "lOutletPressureMax";
            // 
            // tbOutletPressureMin
            // 
            resources.ApplyResources(this.tbOutletPressureMin, "tbOutletPressureMin");
            this.tbOutletPressureMin.Name = "tbOutletPressureMin";
            this.tbOutletPressureMin.Validated += new System.EventHandler(this.tbAll_Validated);
            this.tbOutletPressureMin.Validating += new System.ComponentModel.CancelEventHandler(this.tbOutletPressureMin_Validating);
            // 
            // tbOutletPressureMax
            // 
            resources.ApplyResources(this.tbOutletPressureMax, "tbOutletPressureMax");
            this.tbOutletPressureMax.Name = "tbOutletPressureMax";
            this.tbOutletPressureMax.Validated += new System.EventHandler(this.tbAll_Validated);
            this.tbOutletPressureMax.Validating += new System.ComponentModel.CancelEventHandler(this.tbOutletPressureMax_Validating);
            // 
            // lOutletPressure
            // 
            resources.ApplyResources(this.lOutletPressure, "lOutletPressure");
            this.lOutletPressure.Name = "lOutletPressure";
            // 
            // lCITDefault
            // 
            resources.ApplyResources(this.lCITDefault, "lCITDefault");
            this.lCITDefault.Name = "lCITDefault";
            // 
            // tbCITDefault
            // 
            resources.ApplyResources(this.tbCITDefault, "tbCITDefault");
            this.tbCITDefault.Name = "tbCITDefault";
            this.toolTip1.SetToolTip(this.tbCITDefault, resources.GetString("tbCITDefault.ToolTip"));
            this.tbCITDefault.Validated += new System.EventHandler(this.tbAll_Validated);
            this.tbCITDefault.Validating += new System.ComponentModel.CancelEventHandler(this.tbCITDefault_Validating);
            // 
            // lCITemp
            // 
            resources.ApplyResources(this.lCITemp, "lCITemp");
            this.lCITemp.Name = "lCITemp";
            // 
            // lMinSteamHC
            // 
            resources.ApplyResources(this.lMinSteamHC, "lMinSteamHC");
            this.lMinSteamHC.Name = "lMinSteamHC";
            // 
            // lMinFlow
            // 
            resources.ApplyResources(this.lMinFlow, "lMinFlow");
            this.lMinFlow.Name = "lMinFlow";
            // 
            // lMaxSteamHC
            // 
            resources.ApplyResources(this.lMaxSteamHC, "lMaxSteamHC");
            this.lMaxSteamHC.Name = "lMaxSteamHC";
            // 
            // tbMinStmHC
            // 
            resources.ApplyResources(this.tbMinStmHC, "tbMinStmHC");
            this.tbMinStmHC.Name = "tbMinStmHC";
            this.tbMinStmHC.Validated += new System.EventHandler(this.tbAll_Validated);
            this.tbMinStmHC.Validating += new System.ComponentModel.CancelEventHandler(this.tbMinStmHC_Validating);
            // 
            // tbMaxStmHC
            // 
            resources.ApplyResources(this.tbMaxStmHC, "tbMaxStmHC");
            this.tbMaxStmHC.Name = "tbMaxStmHC";
            this.tbMaxStmHC.Validated += new System.EventHandler(this.tbAll_Validated);
            this.tbMaxStmHC.Validating += new System.ComponentModel.CancelEventHandler(this.tbMaxStmHC_Validating);
            // 
            // lSteamHC
            // 
            resources.ApplyResources(this.lSteamHC, "lSteamHC");
            this.lSteamHC.Name = "lSteamHC";
            // 
            // tbEndOfLifeFlowrate
            // 
            resources.ApplyResources(this.tbEndOfLifeFlowrate, "tbEndOfLifeFlowrate");
            this.tbEndOfLifeFlowrate.Name = "tbEndOfLifeFlowrate";
            this.tbEndOfLifeFlowrate.Validated += new System.EventHandler(this.tbAll_Validated);
            this.tbEndOfLifeFlowrate.Validating += new System.ComponentModel.CancelEventHandler(this.tbEndOfLifeFlowrate_Validating);
            // 
            // tbMinFlowrate
            // 
            resources.ApplyResources(this.tbMinFlowrate, "tbMinFlowrate");
            this.tbMinFlowrate.Name = "tbMinFlowrate";
            this.tbMinFlowrate.Validated += new System.EventHandler(this.tbAll_Validated);
            this.tbMinFlowrate.Validating += new System.ComponentModel.CancelEventHandler(this.tbMinFlowrate_Validating);
            // 
            // tbMaxFlowrate
            // 
            resources.ApplyResources(this.tbMaxFlowrate, "tbMaxFlowrate");
            this.tbMaxFlowrate.Name = "tbMaxFlowrate";
            this.tbMaxFlowrate.Validated += new System.EventHandler(this.tbAll_Validated);
            this.tbMaxFlowrate.Validating += new System.ComponentModel.CancelEventHandler(this.tbMaxFlowrate_Validating);
            // 
            // lEOLFlow
            // 
            resources.ApplyResources(this.lEOLFlow, "lEOLFlow");
            this.lEOLFlow.Name = "lEOLFlow";
            // 
            // lFlowrate
            // 
            resources.ApplyResources(this.lFlowrate, "lFlowrate");
            this.lFlowrate.Name = "lFlowrate";
            // 
            // lMaxFlow
            // 
            resources.ApplyResources(this.lMaxFlow, "lMaxFlow");
            this.lMaxFlow.Name = "lMaxFlow";
            // 
            // tbFurnaceType
            // 
            resources.ApplyResources(this.tbFurnaceType, "tbFurnaceType");
            this.tbFurnaceType.Name = "tbFurnaceType";
            this.tbFurnaceType.ReadOnly = true;
            this.tbFurnaceType.TabStop = false;
            // 
            // lType
            // 
            resources.ApplyResources(this.lType, "lType");
            this.lType.Name = "lType";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.bHelp);
            this.panel2.Controls.Add(this.bOK);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // bHelp
            // 
            this.bHelp.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.bHelp, "bHelp");
            this.bHelp.Name = "bHelp";
            this.bHelp.UseVisualStyleBackColor = false;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // bOK
            // 
            resources.ApplyResources(this.bOK, "bOK");
            this.bOK.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Name = "bOK";
            this.bOK.UseVisualStyleBackColor = false;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // FurnaceDefaultsDlg
            // 
            this.AcceptButton = this.bOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FurnaceDefaultsDlg";
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbFlowrates.ResumeLayout(false);
            this.gbFlowrates.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

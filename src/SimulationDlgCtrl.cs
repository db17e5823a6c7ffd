/*
 * Binds one SimulationCase to the editing controls and writes each user edit straight back into
 * that case. Assigning SimulationCase rebinds the two grid binding sources, reloads every control
 * through SetControlsFromData and passes the case on to the blends control; showing the control
 * reloads it again. UpdateButtons recomputes the status line (feeds times simulation steps) and
 * IsValid, then raises OnDataChanged; it runs after a load, after grid edits, after the perturb
 * box changes and whenever the blends control reports a change. Most handlers use _simulationCase
 * without a null check, so a case must be set before the user edits anything. A separate button is
 * floated over the user-function cell of the current grid row to open the equation editor.
 */
using System;
using System.Windows.Forms;
using BelneLia.Ethylene.Common;
using System.Globalization;
using System.ComponentModel;
using BelneLia.Common.Library;
using BelneLia.Ethylene.Config.Properties;
using System.Drawing;

namespace BelneLia.Ethylene.Config
{
	/// <summary>
	/// UI for viewing and editing a simulation case
	/// </summary>
	public partial class SimulationDlgCtrl : BaseConfigCtrl
	{
		/// <summary>
		/// Builds the designer layout, then points the save dialog at the folder kept in settings,
		/// falling back to the personal documents folder when that setting is null or empty.
		/// </summary>
		public SimulationDlgCtrl()
		{
			InitializeComponent();
			sfdSimulationCase.InitialDirectory = Settings.Default.SimulationFilesOpenFiles;
			if (string.IsNullOrEmpty(sfdSimulationCase.InitialDirectory))
				sfdSimulationCase.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The designer text of the status label is kept so UpdateButtons can use it as the
            // prefix of the status line, or restore it when the case cannot be simulated.
            defaultlSimulateText = lStatusText.Text;
            
            // Any change made in the blends control recomputes the status line and validity here,
            // because the blend count and the blend model change the feed count.
            fbcBlends.OnDataChanged = UpdateButtons;
        }

        private string defaultlSimulateText;
        /// <summary>
        /// Invoked at the end of every UpdateButtons call, so a host is told each time validity or
        /// the status line may have changed.
        /// </summary>
        private FeedstockBlendsCtrl.DataChanged _onDataChanged;

        public FeedstockBlendsCtrl.DataChanged OnDataChanged { get { return _onDataChanged; } set { _onDataChanged = value; } }
		
        /// <summary>
        /// Always taken from the assigned case, and null exactly when no case is set; UpdateButtons
        /// relies on this pairing when it reads _simulationCase.
        /// </summary>
        private FurnaceType _furnaceType;
		private SimulationCase _simulationCase;
		/// <summary>
		/// Simulation case to view or edit
		/// </summary>
		public SimulationCase SimulationCase
		{
			get { return _simulationCase; }
			set 
			{
				// Assigning the instance that is already set does nothing, so the controls are not
				// reloaded; they are reloaded again when the control becomes visible.
				if (!ReferenceEquals(_simulationCase, value))
				{
					_simulationCase = value;
					if (_simulationCase != null)
					{
						_furnaceType = _simulationCase.FurnaceType;
						// Grid rows follow list order, so row N of each grid is item N of its
						// list; the validation and positioning code indexes SimulationParameters
						// by row index on that basis.
						bsRegressionParams.DataSource = _simulationCase.SimulationParameters;
						bsAdvParams.DataSource = _simulationCase.AdjustmentParameters;
					}
					else
					{
						_furnaceType = null;
						bsRegressionParams.DataSource = null;
						bsAdvParams.DataSource = null;
					}

					// Controls are filled first, and only then is the case passed to the blends
					// control, which may call back into UpdateButtons.
					SetControlsFromData();

                    fbcBlends.SetSimulationCase(_simulationCase);
				}
			}
		}

		private void SetControlsFromData()
		{
            // In the designer there is no case to show, so the controls keep their designer
            // values.
            if (DesignMode)
                return;

			if (_simulationCase == null)
			{
				tbName.Text = "";
				tbDescription.Text = "";

				tbFurnaceType.Text = "";

				// With no case, both the parameter group and the grid are disabled, so none of the
				// handlers that dereference the case can be reached from them.
				gbParameters.Enabled = false;
				dgvParameters.Enabled = false;
			}
			else
			{
				tbName.Text = _simulationCase.Name;
				tbDescription.Text = _simulationCase.Description;

				// A non-null case is expected to carry a furnace type, because its name is read
				// here without a check.
				tbFurnaceType.Text = _furnaceType.Name;

				gbParameters.Enabled = true;
				dgvParameters.Enabled = true;

				// set parameter controls
				tbTolerance.Text = _simulationCase.Tolerance.ToString(CultureInfo.CurrentCulture);

				// Setting Checked raises CheckedChanged only when the value actually changes; that
				// handler writes the same value back into the case and refreshes the dependent
				// controls.
				cbRemoveIgnoredComponents.Checked = _simulationCase.RemoveIgnoredComponents;

				cbIgnoreFeedstocks.Checked = _simulationCase.SkipFeedstocks;
				nudIgnoreThreshold.Value = _simulationCase.SkipThreshold;
                // Called explicitly because neither checkbox raises CheckedChanged if its state
                // was already equal to the stored value, and the enabled states must still follow
                // the case.
                SetIgnoredComponentControls();

                cbPerturbFeedstocks.Checked = _simulationCase.PerturbFeedstocks;

				// Unlike the timeout, this value and the temperature and conversion-error values
				// below are not clamped, and NumericUpDown throws if Value lies outside
				// Minimum..Maximum; steps accept 10 to 1000.
				nudSteps.Value = _simulationCase.IntegrationSteps;

				// Clamped into the spinner range, which is 0 to 120 seconds, so for example a
				// stored 300 s timeout shows as 120; the ValueChanged handler then writes 120 s
				// back into the case.
				nudTimeout.Value = Math.Max(nudTimeout.Minimum, Math.Min(nudTimeout.Maximum, (decimal)_simulationCase.Timeout.TotalSeconds));

                // Stored internally and shown in the current display temperature unit; the handler
                // for this spinner ignores the change while the control is hidden.
                nudRWTFactor.Value = (decimal)Units.Temperature.Display.External(_simulationCase.InitialRadiantWallTemperature);
				lTUnits.Text = Units.Temperature.Display.ExternalUnit;

                nudMaxConvError.Value = (decimal)_simulationCase.MaximumConversionError;


				// Columns are 0 name, 1 minimum, 2 maximum, 3 step count, 4 full factorial and 5
				// user function; the row index is used directly as the parameter index.
				foreach (DataGridViewRow row in dgvParameters.Rows)
				{
                    // A parameter defined by a user function is not edited directly, so its whole
                    // row is locked and columns 1 to 4 are greyed.
                    row.ReadOnly = !string.IsNullOrEmpty(_simulationCase.SimulationParameters[row.Index].UserFunction);
					if (row.ReadOnly)
					{
						row.Cells[1].Style.ForeColor = SystemColors.GrayText;
						row.Cells[2].Style.ForeColor = SystemColors.GrayText;
						row.Cells[3].Style.ForeColor = SystemColors.GrayText;
						row.Cells[4].Style.ForeColor = SystemColors.GrayText;
					}
                    else if (!_simulationCase.SimulationParameters[row.Index].CanVary)
					{
						// For a parameter that cannot vary only the minimum stays editable;
						// maximum, step count and the full-factorial box are locked and greyed.
						row.Cells[2].ReadOnly = true; // can't do full factorial
						row.Cells[2].Style.ForeColor = SystemColors.GrayText;

						row.Cells[3].ReadOnly = true; // no user selectable values
						row.Cells[3].Style.ForeColor = SystemColors.GrayText;

						row.Cells[4].ReadOnly = true;
						row.Cells[4].Style.ForeColor = SystemColors.GrayText;
					}
					else
					{
						row.Cells[1].Style.ForeColor = SystemColors.WindowText;
						row.Cells[2].Style.ForeColor = SystemColors.WindowText;
						row.Cells[3].Style.ForeColor = SystemColors.WindowText;
						row.Cells[4].Style.ForeColor = SystemColors.WindowText;
					}
				}
			}

			dgvParameters.Refresh();

            // Recomputes the status line after every reload, so a newly assigned or re-shown case
            // is reflected at once.
            UpdateButtons();
		}

        /// <summary>
        /// Counts the simulations the case will produce; for example, feedstock types holding 3 and
        /// 2 feedstocks give 5 primary feeds, and two blends in VaryingDivided mode add 2 (7
        /// feeds), while in any other mode with 2 blend feedstock names they add 2 × (5 − 2) = 6.
        /// </summary>
        public void UpdateButtons()
        {
            _isValid = false;
            // When _furnaceType is set, _simulationCase is set as well, because the SimulationCase
            // setter always assigns both together.
            if ((_furnaceType != null) && _furnaceType.CanSimulate)
            {
                int nFeed = 0;

                // determine total number of feeds (non-dilution, 
                // including feeds not simulated for a mole fraction (considering feedstock blends and present/absent)
                int furnaceFeedstockCount = 0;
                foreach (FeedstockType ft in _furnaceType.FeedstockTypes)
                {
                    furnaceFeedstockCount += ft.Feedstocks.Count;
                }

                if (!_simulationCase.IgnorePrimaryFeedstocks)
                {
                    nFeed += furnaceFeedstockCount;
                }

                if (_simulationCase.FeedstockBlends.BlendModel == BlendModel.VaryingDivided)
                {
                    nFeed += _simulationCase.FeedstockBlends.Blends.Count;
                }
                else
                {
                    nFeed += (_simulationCase.FeedstockBlends.Blends.Count * (furnaceFeedstockCount - _simulationCase.FeedstockBlends.FeedstockNames.Count));
                }

                // Only full-factorial parameters multiply the count, each by its step count plus
                // one; steps of 4 and 2 give 5 × 3 = 15, doubled to 30 when feedstocks are
                // perturbed, so 7 feeds give 210 simulations.
                int nSimSteps = 1;		// at least there there will be 1 simulation step
                foreach (SimulationParam param in _simulationCase.SimulationParameters)
                {
                    if (param.FullFactorial)
                    {
                        nSimSteps *= (param.NumberSteps + 1);
                    }
                }

                if (_simulationCase.PerturbFeedstocks)
                {
                    nSimSteps *= 2;
                }
                // The resource format receives the default text, the feed count, the step count
                // and their product in that order.
                lStatusText.Text = String.Format(CultureInfo.CurrentCulture, Resources.SimStatus, defaultlSimulateText, nFeed, nSimSteps, nFeed * nSimSteps);
                // A case with no feeds yields a product of zero and so is invalid even when the
                // status text shows.
                _isValid = nFeed * nSimSteps > 0;
            }
            else
            {
                lStatusText.Text = defaultlSimulateText;
            }

            // The blends control can veto validity on its own, also when the furnace cannot
            // simulate.
            _isValid = _isValid && fbcBlends.IsValid;

            if (_onDataChanged != null)
                _onDataChanged();
        }

        private bool _isValid;
        public bool IsValid { get { return _isValid; } }

		/// <summary>
		/// Checks an edited cell before the grid accepts it; cancelling keeps the editor open on
		/// the cell and shows the row error text.
		/// </summary>
		private void dgvParameters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
            if (dgvParameters[e.ColumnIndex, e.RowIndex].ReadOnly)
                return;

			switch (e.ColumnIndex)
			{
				// The typed number is in display units and is converted to internal units before
				// it is compared with the warning limits of the linked input parameter; a
				// parameter without one is not checked against limits.
				case 1: // minimum value
				{
					double dValue;
					if (!double.TryParse(e.FormattedValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out dValue))
					{
						e.Cancel = true;
						dgvParameters.Rows[e.RowIndex].ErrorText = Resources.InvalidNumber;
					}
					else
					{
						SimulationParam param = _simulationCase.SimulationParameters[e.RowIndex];
						SpyroIOParam spyroParam = param.SpyroParam;

						UnitConverter uc = param.UnitSet.Display;
						// convert to internal units
						dValue = uc.Internal(dValue);
						// check for warnings
						if (spyroParam != null && dValue < spyroParam.LowWarning)
						{
							switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, Resources.LowWarningLimit, "minimum " + spyroParam.Description,
								ECSupport.FormattedDisplayValue(dValue, uc),
								ECSupport.FormattedDisplayValue(spyroParam.LowWarning,uc)),
								Resources.LowWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
							{
								// Yes accepts the value and lowers the warning limit to it, so the
								// same value no longer prompts; No accepts it once without
								// changing the limit.
								case DialogResult.Yes:
									spyroParam.LowWarning = dValue;
									break;
								case DialogResult.No:
									break;
								// Cancel, or closing the box, rejects the edit and puts the stored
								// minimum back into the cell.
								default:
									e.Cancel = true;
									dgvParameters[1, e.RowIndex].Value = param.MinDisplayValue.ToString(CultureInfo.CurrentCulture);
                                    dgvParameters.Rows[e.RowIndex].ErrorText = Resources.LowWarningCaption;
									break;
							}
						}
						else if (spyroParam != null && dValue > spyroParam.HighWarning)
						{
							switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, Resources.HighWarningLimit, "minimum " + spyroParam.Description,
								ECSupport.FormattedDisplayValue(dValue, uc),
								ECSupport.FormattedDisplayValue(spyroParam.HighWarning,uc)),
								Resources.HighWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
							{
								case DialogResult.Yes:
									spyroParam.HighWarning = dValue;
									break;
								case DialogResult.No:
									break;
								default:
									e.Cancel = true;
									dgvParameters[1, e.RowIndex].Value = param.MinDisplayValue.ToString(CultureInfo.CurrentCulture);
                                    dgvParameters.Rows[e.RowIndex].ErrorText = Resources.HighWarningCaption;
									break;
							}
						}
					}
					break;
				}
				// Same checks as the minimum, but a rejected edit restores the stored maximum into
				// column 2.
				case 2: // maximum value
				{
					double dValue;
					if (!double.TryParse(e.FormattedValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out dValue))
					{
						e.Cancel = true;
						dgvParameters.Rows[e.RowIndex].ErrorText = Resources.InvalidNumber;
					}
					else
					{
						SimulationParam param = _simulationCase.SimulationParameters[e.RowIndex];
						SpyroIOParam spyroParam = param.SpyroParam;

						UnitConverter uc = param.UnitSet.Display;
						// convert to internal units
						dValue = uc.Internal(dValue);
						// check for warnings
						if (spyroParam != null && dValue < spyroParam.LowWarning)
						{
							switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, Resources.LowWarningLimit, "maximum " + spyroParam.Description,
								ECSupport.FormattedDisplayValue(dValue, uc),
								ECSupport.FormattedDisplayValue(spyroParam.LowWarning,uc)),
								Resources.LowWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
							{
								case DialogResult.Yes:
									spyroParam.LowWarning = dValue;
									break;
								case DialogResult.No:
									break;
								default:
									e.Cancel = true;
									dgvParameters[2, e.RowIndex].Value = param.MaxDisplayValue.ToString(CultureInfo.CurrentCulture);
                                    dgvParameters.Rows[e.RowIndex].ErrorText = Resources.LowWarningCaption;
									break;
							}
						}
						else if (spyroParam != null && dValue > spyroParam.HighWarning)
						{
							switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, Resources.HighWarningLimit, "maximum " + spyroParam.Description,
								ECSupport.FormattedDisplayValue(dValue, uc),
								ECSupport.FormattedDisplayValue(spyroParam.HighWarning,uc)),
								Resources.HighWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
							{
								case DialogResult.Yes:
									spyroParam.HighWarning = dValue;
									break;
								case DialogResult.No:
									break;
								default:
									e.Cancel = true;
									dgvParameters[2, e.RowIndex].Value = param.MaxDisplayValue.ToString(CultureInfo.CurrentCulture);
                                    dgvParameters.Rows[e.RowIndex].ErrorText = Resources.HighWarningCaption;
									break;
							}
						}
					}
					break;
				}
				case 3:
				{
					if ((dgvParameters.Rows[e.RowIndex].ReadOnly == false) &&
                        (dgvParameters[e.ColumnIndex, e.RowIndex].ReadOnly == false))
                    {
						int nValue;
						// The step count must parse as a non-negative integer in the current
						// culture; 0 and 1 are accepted after a warning.
						if (!int.TryParse(e.FormattedValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out nValue) || nValue < 0)
						{
							e.Cancel = true;
							dgvParameters.Rows[e.RowIndex].ErrorText = Resources.InvalidSteps;
						}
						else if (nValue < 2)
						{
							Support.MessageBoxShow(this, Resources.LowNumberOfSteps, Resources.LowNumberOfSteps2, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					break;
				}
				case 4:
				{
					// Checking the box is never blocked; only unchecking is limited.
					if (!Convert.ToBoolean(e.FormattedValue, CultureInfo.CurrentCulture))	// Unchecking Full Factorial?
					{
						// can only un-check this if there are more full factorial parameters than the minimum required
						int nFullFactorial = 0;
						foreach (SimulationParam param in _simulationCase.SimulationParameters)
						{
							if (param.FullFactorial)
							{
								nFullFactorial++;
							}
						}
						int minFullFactorial = _simulationCase.MinFullFactorialCount;
						// For example, with a minimum of 2 and exactly two parameters checked,
						// unchecking either is refused, while unchecking a third checked parameter
						// is allowed.
						if ((nFullFactorial <= minFullFactorial) && _simulationCase.SimulationParameters[e.RowIndex].FullFactorial)
						{
							e.Cancel = true;
							dgvParameters.Rows[e.RowIndex].ErrorText = string.Format(CultureInfo.CurrentCulture, Resources.FactorialParameters, minFullFactorial);
						}
					}
					break;
				}
			}
			// Only an accepted edit refreshes the status; CellValidated calls UpdateButtons again
			// once validation has finished.
			if (!e.Cancel)
			{
				UpdateButtons();
			}

			dgvParameters.Refresh();
		}

		private void dgvParameters_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			// Clears any error text left on the row by a rejected edit.
			dgvParameters.Rows[e.RowIndex].ErrorText = String.Empty;
			UpdateButtons();
		}

		private void bRun_Click(object sender, EventArgs e)
		{
			// The case's feedstock type is cleared before the case and the parent form are passed
			// to the run dialog.
			_simulationCase.FeedstockType = null;
            
			RunSimulationDlg.RunSimulationCase(ParentForm, _simulationCase);
		}

		private void tbTolerance_Validating(object sender, CancelEventArgs e)
		{
			double dValue;
			if (!double.TryParse(tbTolerance.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out dValue))
			{
				// Cancelling keeps focus in the box until the text parses as a number in the
				// current culture; no error text is shown.
				e.Cancel = true;
			}
		}

		private void tbTolerance_Validated(object sender, EventArgs e)
		{
			// Validated runs only when Validating was not cancelled, so this parse succeeds on the
			// same text.
			_simulationCase.Tolerance = double.Parse(tbTolerance.Text, NumberStyles.Any, CultureInfo.CurrentCulture);
		}

		private void nudSteps_ValueChanged(object sender, EventArgs e)
		{
			_simulationCase.IntegrationSteps = (int)nudSteps.Value;
			// The spinner accepts 10 to 1000, so any value from 10 to 199 keeps the warning icon;
			// an empty message removes it.
			if (_simulationCase.IntegrationSteps < 200)
			{
                warningProvider.SetError(nudSteps, "Integration steps below recommended minimum of 200");
			}
			else
			{
                warningProvider.SetError(nudSteps, "");
			}
		}

        private void nudRWTFactor_ValueChanged(object sender, EventArgs e)
        {
            // SetControlsFromData also sets this spinner while the control is hidden, and skipping
            // here stops limit prompts from appearing before the control is shown.
            if (!Visible)
                return;     // ignore events that occur designtime or before initialization
            
            UnitConverter uc = Units.Temperature.Display;
            double rwt = uc.Internal((double)nudRWTFactor.Value);
            SpyroIOParam spyroParam = ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, "RadWTemp");
            if (spyroParam != null)     // should never be null
            {
                if (rwt < spyroParam.LowWarning)
                {
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, Resources.LowWarningLimit, this.lInitRWT.Text,
                        ECSupport.FormattedDisplayValue(rwt, uc),
                        ECSupport.FormattedDisplayValue(spyroParam.LowWarning, uc)),
                        Resources.LowWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Yes:
                            _simulationCase.InitialRadiantWallTemperature = rwt;
                            spyroParam.LowWarning = rwt;
                            break;
                        case DialogResult.No:
                            _simulationCase.InitialRadiantWallTemperature = rwt;
                            break;
                        default:
                            // Restoring the stored value raises ValueChanged again, so the stored
                            // temperature passes through these limit checks once more.
                            nudRWTFactor.Value = (decimal)uc.External(_simulationCase.InitialRadiantWallTemperature);
                            break;
                    }
                }
                else if (rwt > spyroParam.HighWarning)
                {
                    switch (Support.MessageBoxShow(this, String.Format(CultureInfo.CurrentCulture, Resources.HighWarningLimit, this.lInitRWT.Text,
                        ECSupport.FormattedDisplayValue(rwt, uc),
                        ECSupport.FormattedDisplayValue(spyroParam.HighWarning, uc)),
                        Resources.HighWarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Yes:
                            _simulationCase.InitialRadiantWallTemperature = rwt;
                            spyroParam.HighWarning = rwt;
                            break;
                        case DialogResult.No:
                            _simulationCase.InitialRadiantWallTemperature = rwt;
                            break;
                        default:
                            nudRWTFactor.Value = (decimal)uc.External(_simulationCase.InitialRadiantWallTemperature);
                            break;
                    }
                }
                else
                {
                    _simulationCase.InitialRadiantWallTemperature = rwt;
                }
            }
            else
            {
                // Without a warning entry the value is stored with no limit check.
                _simulationCase.InitialRadiantWallTemperature = rwt;
            }
        }

        private void nudMaxConvError_ValueChanged(object sender, EventArgs e)
        {
            // The spinner runs from 0 to 5 in steps of 0.1.
            _simulationCase.MaximumConversionError = (double)this.nudMaxConvError.Value;
        }

        private void SetIgnoredComponentControls()
        {
            // Ignoring feedstocks can be chosen only when ignored components are removed, and the
            // threshold is editable only when both boxes are checked; unchecking the remove box
            // disables both without clearing them.
            cbIgnoreFeedstocks.Enabled = cbRemoveIgnoredComponents.Checked;
            nudIgnoreThreshold.Enabled = cbIgnoreFeedstocks.Checked && cbRemoveIgnoredComponents.Checked;
        }

        private void cbRemoveIgnoredComponents_CheckedChanged(object sender, EventArgs e)
        {
            _simulationCase.RemoveIgnoredComponents = cbRemoveIgnoredComponents.Checked;
            SetIgnoredComponentControls();
        }

        private void cbIgnoreFeedstocks_CheckedChanged(object sender, EventArgs e)
        {
            _simulationCase.SkipFeedstocks = cbIgnoreFeedstocks.Checked;
            SetIgnoredComponentControls();
        }

        private void cbPerturbFeedstocks_CheckedChanged(object sender, EventArgs e)
        {
            _simulationCase.PerturbFeedstocks = cbPerturbFeedstocks.Checked;
            // Perturbing doubles the simulation count, so the status line is recomputed.
            UpdateButtons();
        }


		private void nudIgnoreThreshold_ValueChanged(object sender, EventArgs e)
		{
			// Stored as the decimal from the spinner without conversion.
			_simulationCase.SkipThreshold = this.nudIgnoreThreshold.Value;
		}

		private void nudTimeout_ValueChanged(object sender, EventArgs e)
		{
			// The spinner value is whole seconds.
			_simulationCase.Timeout = TimeSpan.FromSeconds((double)this.nudTimeout.Value);
		}

		#region Location Handling for the EditFunction Button

		/// <summary>
		/// The edit button is repositioned whenever the current cell, the grid scroll position or
		/// the control size changes.
		/// </summary>
		private void dgvParameters_CurrentCellChanged(object sender, EventArgs e)
		{
			PositionEditFunctionButton();
		}

		private void PositionEditFunctionButton()
		{
			if (dgvParameters.CurrentCell == null)
			{
				this.bEditFunction.Visible = false;
				return;
			}

			int index = dgvParameters.CurrentCell.RowIndex;
			int col = dgvParameters.CurrentCell.ColumnIndex;

			// The button appears only in the user-function column, for a parameter that can be
			// derived and is not full factorial.
			if (col == 5 && _simulationCase.SimulationParameters[index].CanDerive && !_simulationCase.SimulationParameters[index].FullFactorial)
			{
				// find the first visible row with a function, this will be the one we display since only one parameter can be derived
				int rowWithDefinedFn = index;
				// Only the lowest-index parameter holding a function gets the button; if none has
				// one, the current row qualifies. For example, when row 2 holds a function and row
				// 4 is current, the button stays hidden.
				for (int i = 0; i < _simulationCase.SimulationParameters.Count; i++)
				{
					if (!string.IsNullOrEmpty(_simulationCase.SimulationParameters[i].UserFunction))
					{
						rowWithDefinedFn = i;
						break;
					}
				}
				if (rowWithDefinedFn == index)
				{
					// The cell rectangle is relative to the grid, so the grid's Top and Left shift
					// it into the coordinates of the tab page that holds both the grid and the
					// button.
					Rectangle rect = dgvParameters.GetCellDisplayRectangle(col, index, true);
					this.bEditFunction.Top = dgvParameters.Top + rect.Top + 1;
					this.bEditFunction.Left = dgvParameters.Left + rect.Right - (this.bEditFunction.Width + 1);
					this.bEditFunction.Height = rect.Height - 2;
					// The button is placed inside the cell's right edge, 1 pixel in and 2 pixels
					// shorter than the cell, and is shown only when its left edge sits more than
					// 20 pixels right of the cell's left edge.
					this.bEditFunction.Visible = bEditFunction.Left > rect.Left + 20;
				}
				else
				{
					this.bEditFunction.Visible = false;
				}
			}
			else
			{
				this.bEditFunction.Visible = false;
			}
		}

		private void SimulationDlgCtrl_Resize(object sender, EventArgs e)
		{
			PositionEditFunctionButton();
		}

		private void bEditFunction_Click(object sender, EventArgs e)
		{
			if (dgvParameters.CurrentCell != null)
			{
				int index = dgvParameters.CurrentCell.RowIndex;
				using (EquationEditor fnDlg = new EquationEditor()) 
				{
					fnDlg.HelpSupport = ECHelpSupport.GetConfigHelpfileSupport();
					fnDlg.HelpTopic = "Equation_Editor";
					ECHelpSupport.SetConfigHelpTopic(fnDlg, fnDlg.HelpTopic);
					// The editor starts with the current function and offers every other parameter
					// as a bracketed key, plus the feed HC ratio.
					fnDlg.Equation = _simulationCase.SimulationParameters[index].UserFunction;
					foreach (SimulationParam param in _simulationCase.SimulationParameters)
					{
						if (!ReferenceEquals(param, _simulationCase.SimulationParameters[index]))
						{
							MenuItem mi = new MenuItem();
							mi.Text = param.Description + " [" + param.Key + "]";
							mi.Tag = "[" + param.Key + "]";
							fnDlg.Variables.Add(mi);
						}
					}
					MenuItem miHCRatio = new MenuItem();
					miHCRatio.Text = Resources.FeedHCRatio;
					miHCRatio.Tag = "[HCRatio]";
					fnDlg.Variables.Add(miHCRatio);
					if (fnDlg.ShowDialog(ParentForm) == DialogResult.OK)
					{
						// Only OK stores the edited equation; an empty equation removes the
						// function from the parameter.
						_simulationCase.SimulationParameters[index].UserFunction = fnDlg.Equation;
					}
				}
				// The row lock and colours are reapplied whether or not OK was chosen, using the
				// same rule as SetControlsFromData.
				dgvParameters.CurrentCell.OwningRow.ReadOnly = !string.IsNullOrEmpty(_simulationCase.SimulationParameters[index].UserFunction);
				if (dgvParameters.CurrentCell.OwningRow.ReadOnly)
				{
					dgvParameters.CurrentCell.OwningRow.Cells[1].Style.ForeColor = SystemColors.GrayText;
					dgvParameters.CurrentCell.OwningRow.Cells[2].Style.ForeColor = SystemColors.GrayText;
					dgvParameters.CurrentCell.OwningRow.Cells[3].Style.ForeColor = SystemColors.GrayText;
					dgvParameters.CurrentCell.OwningRow.Cells[4].Style.ForeColor = SystemColors.GrayText;
				}
				else
				{
					dgvParameters.CurrentCell.OwningRow.Cells[1].Style.ForeColor = SystemColors.WindowText;
					dgvParameters.CurrentCell.OwningRow.Cells[2].Style.ForeColor = SystemColors.WindowText;
					dgvParameters.CurrentCell.OwningRow.Cells[3].Style.ForeColor = SystemColors.WindowText;
					dgvParameters.CurrentCell.OwningRow.Cells[4].Style.ForeColor = SystemColors.WindowText;
				}
				dgvParameters.Refresh();
			}
		}

		private void dgvParameters_Scroll(object sender, ScrollEventArgs e)
		{
			PositionEditFunctionButton();
		}

		private void SimulationDlgCtrl_VisibleChanged(object sender, EventArgs e)
		{
			// Reloads on every show, so changes made to the case elsewhere while the control was
			// hidden appear, and the status line is recomputed.
			if (Visible && !DesignMode)
			{
				SetControlsFromData();
			}
		}

		private void dgvParameters_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete in the function column clears the function of the bound current item, then a
			// full reload unlocks the row and restores its colours; a current cell is expected
			// whenever the key is pressed.
			if ((e.KeyCode == Keys.Delete) && (dgvParameters.CurrentCell.ColumnIndex == 5))
			{
				SimulationParam param = (SimulationParam)this.bsRegressionParams.Current;
				param.UserFunction = "";
				SetControlsFromData();
				e.Handled = true;
			}
		}

		#endregion

		private void tbName_Validating(object sender, CancelEventArgs e)
		{
			if (_simulationCase != null)
			{
				// The typed name is stored before the check, so the case holds it even when the
				// check fails and focus stays in the box.
				_simulationCase.Name = tbName.Text;
				if (_simulationCase.HasValidName())
				{
					this.errorProvider1.SetError(this.tbName, "");
				}
				else
				{
					this.errorProvider1.SetError(this.tbName, Resources.InvalidSimCaseName);
					e.Cancel = true;
				}
			}
		}


		private void tbDescription_Validated(object sender, EventArgs e)
		{
			if (_simulationCase != null)
			{
				// The description has no checks and is stored when the box is left.
				_simulationCase.Description = tbDescription.Text;
			}
		}

		private void dgvAdvOptions_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Only the value column, bound to MinDisplayValue, is checked; it must parse as a
			// number in the current culture.
			if (e.ColumnIndex == 2)
			{
				double value;
				if (!double.TryParse(e.FormattedValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out value))
				{
					e.Cancel = true;
					dgvAdvOptions.Rows[e.RowIndex].ErrorText = Resources.InvalidNumber;
				}
			}
			if (!e.Cancel)
			{
				UpdateButtons();
			}
		}

		private void dgvAdvOptions_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			// Clears error text from a rejected value before the status is recomputed.
			this.dgvAdvOptions.Rows[e.RowIndex].ErrorText = "";
			UpdateButtons();
		}


	}
}

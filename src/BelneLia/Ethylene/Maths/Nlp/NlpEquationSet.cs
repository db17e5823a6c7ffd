using System;

namespace BelneLia.Ethylene.Maths.Nlp
{
    /// <summary>
    /// A model of bounded variables and linear equations with one objective to maximise, built
    /// between BeginBuild and EndBuild and handed to a solver
    /// </summary>
    public class NlpEquationSet
    {
        private readonly NlpVariables _variables = new NlpVariables();
        private readonly NlpEquations _equations = new NlpEquations();
        private bool _building;

        /// <summary>
        /// The variables by name
        /// </summary>
        public NlpVariables Variables
        {
            get
            {
                return _variables;
            }
        }

        /// <summary>
        /// The equations by name
        /// </summary>
        public NlpEquations Equations
        {
            get
            {
                return _equations;
            }
        }

        /// <summary>
        /// True between BeginBuild and EndBuild
        /// </summary>
        public bool IsBuilding
        {
            get
            {
                return _building;
            }
        }

        /// <summary>
        /// Start a new model: all variables and equations are removed
        /// </summary>
        public void BeginBuild()
        {
            _variables.Clear();
            _equations.Clear();
            _building = true;
        }

        /// <summary>
        /// Finish the model; it then needs exactly one objective
        /// </summary>
        /// <exception cref="InvalidOperationException">the model has no objective or several</exception>
        public void EndBuild()
        {
            int objectives = 0;
            foreach (NlpEquation equation in _equations.Values)
            {
                if (equation.EquationType == NlpEquationType.Objective)
                {
                    objectives++;
                }
            }
            if (objectives != 1)
            {
                throw new InvalidOperationException("The model needs exactly one objective");
            }
            _building = false;
        }

        /// <summary>
        /// Add a variable
        /// </summary>
        /// <param name="name">unique name</param>
        /// <param name="min">lower bound</param>
        /// <param name="max">upper bound</param>
        /// <param name="start">start value</param>
        public void CreateVariable(string name, double min, double max, double start)
        {
            CheckBuilding();
            _variables.Add(name, new NlpVariable(name, min, max, start, _variables.Count));
        }

        /// <summary>
        /// Add an equation (or the objective) without terms
        /// </summary>
        /// <param name="name">unique name</param>
        /// <param name="type">kind of equation</param>
        /// <param name="constant">right-hand side</param>
        /// <returns>the equation, to add terms to</returns>
        public NlpEquation CreateEquation(string name, NlpEquationType type, double constant)
        {
            CheckBuilding();
            NlpEquation equation = new NlpEquation(name, type, constant, _equations.Count);
            _equations.Add(name, equation);
            return equation;
        }

        /// <summary>
        /// Set the scale of every variable
        /// </summary>
        /// <param name="mode">scaling mode</param>
        public void SetScale(ScalingMode mode)
        {
            foreach (NlpVariable variable in _variables.Values)
            {
                if (mode == ScalingMode.StartPoint && variable.Start != 0.0)
                {
                    variable.Scale = Math.Abs(variable.Start);
                }
                else
                {
                    variable.Scale = 1.0;
                }
            }
        }

        private void CheckBuilding()
        {
            if (!_building)
            {
                throw new InvalidOperationException("Variables and equations are added between BeginBuild and EndBuild");
            }
        }
    }
}

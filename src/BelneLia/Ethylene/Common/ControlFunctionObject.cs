namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// The control function of a regression set: the equation that derives one simulation
    /// parameter, and the unit set of that parameter.
    /// </summary>
    public class ControlFunctionObject
    {
        private readonly string _equation;
        private readonly UnitSet _unitSet;

        /// <summary>
        /// Creates a control function.
        /// </summary>
        /// <param name="equation">Equation text.</param>
        /// <param name="unitSet">Unit set of the derived parameter; may be null.</param>
        public ControlFunctionObject(string equation, UnitSet unitSet)
        {
            _equation = equation;
            _unitSet = unitSet;
        }

        /// <summary>
        /// Equation text, as evaluated by Arithmetic.
        /// </summary>
        public string Equation
        {
            get { return _equation; }
        }

        /// <summary>
        /// Unit set of the derived parameter.
        /// </summary>
        public UnitSet UnitSet
        {
            get { return _unitSet; }
        }
    }
}

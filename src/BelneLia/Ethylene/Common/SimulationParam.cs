using System.Xml;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A simulator input of a simulation case: its range, the steps it is varied over, whether it
    /// takes part in the full factorial design, or the function it is derived from.
    /// </summary>
    public class SimulationParam
    {
        private readonly string _key;
        private readonly bool _canVary;
        private readonly bool _canDerive;
        private string _userFunction = string.Empty;

        /// <summary>
        /// Creates a parameter.
        /// </summary>
        /// <param name="key">Key of the simulator input (<see cref="ECSupport.SpyroInputs"/>).</param>
        /// <param name="canVary">False when only one value can be given.</param>
        /// <param name="canDerive">True when the value may come from a user function.</param>
        public SimulationParam(string key, bool canVary, bool canDerive)
        {
            _key = key;
            _canVary = canVary;
            _canDerive = canDerive;
        }

        /// <summary>
        /// Key of the simulator input.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }

        /// <summary>
        /// The simulator input with its warning limits, or null when the simulator has no such input.
        /// </summary>
        public SpyroIOParam SpyroParam
        {
            get { return ECSupport.GetSpyroIOEntryByKey(ECSupport.SpyroInputs, _key); }
        }

        /// <summary>
        /// Description of the simulator input, or the key when it has none.
        /// </summary>
        public string Description
        {
            get
            {
                SpyroIOParam param = SpyroParam;
                return param != null && !string.IsNullOrEmpty(param.Description) ? param.Description : _key;
            }
        }

        /// <summary>
        /// Unit set of the value; unity when the simulator input has none.
        /// </summary>
        public UnitSet UnitSet
        {
            get
            {
                SpyroIOParam param = SpyroParam;
                return param != null && param.UnitSet != null ? param.UnitSet : Units.Unity;
            }
        }

        /// <summary>
        /// False when the parameter takes a single value (no steps, no full factorial).
        /// </summary>
        public bool CanVary
        {
            get { return _canVary; }
        }

        /// <summary>
        /// True when the value may be derived from a user function.
        /// </summary>
        public bool CanDerive
        {
            get { return _canDerive; }
        }

        /// <summary>
        /// True when every step of this parameter is combined with every step of the other full
        /// factorial parameters.
        /// </summary>
        public bool FullFactorial { get; set; }

        /// <summary>
        /// Number of steps from minimum to maximum; N steps give N + 1 values.
        /// </summary>
        public int NumberSteps { get; set; }

        /// <summary>
        /// Lowest value, internal units.
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// Highest value, internal units.
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// Lowest value in display units.
        /// </summary>
        public double MinDisplayValue
        {
            get { return UnitSet.Display.External(MinValue); }
            set { MinValue = UnitSet.Display.Internal(value); }
        }

        /// <summary>
        /// Highest value in display units.
        /// </summary>
        public double MaxDisplayValue
        {
            get { return UnitSet.Display.External(MaxValue); }
            set { MaxValue = UnitSet.Display.Internal(value); }
        }

        /// <summary>
        /// Equation that derives the value from the other parameters; empty when the parameter is
        /// set by its range.
        /// </summary>
        public string UserFunction
        {
            get { return _userFunction; }
            set { _userFunction = value ?? string.Empty; }
        }

        /// <summary>
        /// Writes the parameter as a <c>parameter</c> element.
        /// </summary>
        /// <param name="writer">Destination.</param>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("parameter");
            writer.WriteAttributeString("key", _key);
            writer.WriteAttributeString("minValue", XmlConvert.ToString(MinValue));
            writer.WriteAttributeString("maxValue", XmlConvert.ToString(MaxValue));
            writer.WriteAttributeString("numberSteps", XmlConvert.ToString(NumberSteps));
            writer.WriteAttributeString("fullFactorial", XmlConvert.ToString(FullFactorial));
            writer.WriteAttributeString("userFunction", _userFunction);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the values of the parameter from its <c>parameter</c> element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void ReadFromXml(XmlElement element)
        {
            MinValue = XmlConvert.ToDouble(element.GetAttribute("minValue"));
            MaxValue = XmlConvert.ToDouble(element.GetAttribute("maxValue"));
            NumberSteps = XmlConvert.ToInt32(element.GetAttribute("numberSteps"));
            FullFactorial = XmlConvert.ToBoolean(element.GetAttribute("fullFactorial"));
            UserFunction = element.GetAttribute("userFunction");
        }
    }
}

using System;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Data class to store output parameter information
    /// </summary>
    public class OutputParam:ScreeningParameter
    {
        /// <summary>
        /// Set only in the constructor; the property has no setter, so the unit set stays fixed for
        /// the object's life.
        /// </summary>
        private UnitSet _unitSet;
        public UnitSet UnitSet { get { return _unitSet; } }

        /// <summary>
        /// index of the column in the output spreadsheet
        /// </summary>
        public int ColumnIndex { get { return _columnIndex; } set { _columnIndex = value; } }
        /// <summary>
        /// -1 means the parameter has no output column yet; callers must assign a zero-based or
        /// real index before writing, since -1 is not a valid column.
        /// </summary>
        private int _columnIndex = -1;

        /// <summary>
        /// construct with param name and it's unit
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="unitSet"></param>
        public OutputParam(String paramName, UnitSet unitSet)
            : base(paramName)
        {
            _unitSet = unitSet;
        }

    }
}

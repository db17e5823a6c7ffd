using System;

namespace BelneLia.ProcessTools.Maths
{
    /// <summary>
    /// Accumulates pairs of values and gives the Pearson correlation coefficient between them.
    /// </summary>
    public class Correlation
    {
        #region Fields

        // Running means and sums of (products of) deviations from them, updated one pair at a time
        // so that large values with small spread keep their precision.
        private int _count;
        private double _meanX;
        private double _meanY;
        private double _squaresX;
        private double _squaresY;
        private double _products;

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the pairs so far rise together: their covariance is above zero.
        /// </summary>
        public bool IsPositiveCorrelation
        {
            get { return _products > 0.0; }
        }

        /// <summary>
        /// Gets the Pearson coefficient r of the pairs so far, from -1 to 1: covariance over the
        /// product of the standard deviations. It is 0 when either value never varies (or fewer than
        /// two pairs were added), since no linear relation can then be seen.
        /// </summary>
        public double CorrelationCoefficient
        {
            get
            {
                if (_count < 2 || _squaresX <= 0.0 || _squaresY <= 0.0)
                {
                    return 0.0;
                }
                double r = _products / Math.Sqrt(_squaresX * _squaresY);
                // Rounding can push a perfect relation a hair past 1.
                return Math.Max(-1.0, Math.Min(1.0, r));
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds one pair of values.
        /// </summary>
        public void Add(double x, double y)
        {
            _count++;
            double dx = x - _meanX;
            double dy = y - _meanY;
            _meanX += dx / _count;
            _meanY += dy / _count;
            _squaresX += dx * (x - _meanX);
            _squaresY += dy * (y - _meanY);
            _products += dx * (y - _meanY);
        }

        #endregion
    }
}

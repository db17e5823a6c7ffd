using System;

namespace BelneLia.Ethylene.Common
{
    /// <summary>
    /// A PINA feedstock analysis: wt% of normal paraffins, iso-paraffins, naphthenes and
    /// aromatics, the specific gravity and the ASTM distillation curve (K) at IBP, 10, 30, 50,
    /// 70, 90, 95 % and FBP.
    /// </summary>
    public class PinaCharacterisation
    {
        /// <summary>Number of distillation points.</summary>
        public const int BoilingPointCount = 8;

        private readonly double[] _boilingPoints = new double[BoilingPointCount];
        private double _nParaffins;
        private double _isoParaffins;
        private double _naphthenics;
        private double _aromatics;
        private double _density;

        /// <summary>
        /// True when the four fractions are not negative and add up to 100 wt% (within 0.5), the
        /// density is positive and the IBP, 50 % and FBP points strictly rise.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (_nParaffins < 0.0 || _isoParaffins < 0.0 || _naphthenics < 0.0 || _aromatics < 0.0)
                    return false;
                if (Math.Abs(_nParaffins + _isoParaffins + _naphthenics + _aromatics - 100.0) > 0.5)
                    return false;
                return _density > 0.0 && AstmInitBP > 0.0 && AstmInitBP < Astm50BP && Astm50BP < AstmFinalBP;
            }
        }

        /// <summary>The distillation curve (K): IBP, 10, 30, 50, 70, 90, 95 %, FBP (a copy).</summary>
        public double[] BoilingPoints
        {
            get { return (double[])_boilingPoints.Clone(); }
        }

        /// <summary>Initial boiling point, K.</summary>
        public double AstmInitBP
        {
            get { return _boilingPoints[0]; }
        }

        /// <summary>50 % boiling point, K.</summary>
        public double Astm50BP
        {
            get { return _boilingPoints[3]; }
        }

        /// <summary>Final boiling point, K.</summary>
        public double AstmFinalBP
        {
            get { return _boilingPoints[7]; }
        }

        /// <summary>Specific gravity.</summary>
        public double Density
        {
            get { return _density; }
            set { _density = value; }
        }

        /// <summary>Normal paraffins, wt%.</summary>
        public double PinaNParaffins
        {
            get { return _nParaffins; }
        }

        /// <summary>Iso-paraffins, wt%.</summary>
        public double PinaIsoParaffins
        {
            get { return _isoParaffins; }
        }

        /// <summary>Naphthenes, wt%.</summary>
        public double PinaNaphthenics
        {
            get { return _naphthenics; }
        }

        /// <summary>Aromatics, wt%.</summary>
        public double PinaAromatics
        {
            get { return _aromatics; }
        }

        /// <summary>
        /// Sets the distillation curve (K) at IBP, 10, 30, 50, 70, 90, 95 % and FBP.
        /// </summary>
        public void SetBoilingPoints(double ibp, double bp10, double bp30, double bp50, double bp70, double bp90, double bp95, double fbp)
        {
            _boilingPoints[0] = ibp;
            _boilingPoints[1] = bp10;
            _boilingPoints[2] = bp30;
            _boilingPoints[3] = bp50;
            _boilingPoints[4] = bp70;
            _boilingPoints[5] = bp90;
            _boilingPoints[6] = bp95;
            _boilingPoints[7] = fbp;
        }

        /// <summary>
        /// Sets the four fractions, wt%.
        /// </summary>
        public void SetComposition(double nParaffins, double isoParaffins, double naphthenics, double aromatics)
        {
            _nParaffins = nParaffins;
            _isoParaffins = isoParaffins;
            _naphthenics = naphthenics;
            _aromatics = aromatics;
        }

        /// <summary>
        /// Makes this analysis a copy of another.
        /// </summary>
        public void CopyFrom(PinaCharacterisation other)
        {
            Array.Copy(other._boilingPoints, _boilingPoints, BoilingPointCount);
            SetComposition(other._nParaffins, other._isoParaffins, other._naphthenics, other._aromatics);
            _density = other._density;
        }
    }
}

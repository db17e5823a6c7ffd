// Stand-in for the outside LP/NLP solver library behind BelneLia.Ethylene.Maths.Xlp: its status codes.

namespace BelneLia.Ethylene.Maths.Xlp
{
    /// <summary>
    /// Status codes returned by XlpSolver.Solve
    /// </summary>
    public static class XlpStatus
    {
        /// <summary>Optimal solution found</summary>
        public const int XLP_STAT_OK = 0;

        /// <summary>The constraints cannot all be met</summary>
        public const int XLP_STAT_INFEASIBLE = 1;

        /// <summary>The objective can grow without limit</summary>
        public const int XLP_STAT_UNBOUNDED = 2;

        /// <summary>The iteration limit was reached before the optimum</summary>
        public const int XLP_STAT_ITERATION_LIMIT = 3;

        /// <summary>Solve was called without a built model</summary>
        public const int XLP_STAT_NO_MODEL = 4;
    }
}

/*
 * Holds Chebyshev IIR filter parameters; Correctness requires positive N and Epsilon and Alpha in
 * (-1, 1].
 */
using System;

namespace MelraVex.MathLib.Filters
{
    public struct ChebyshevIIRF_Params
    {
        public int Kind;
        public FilterType Type;
        public int N;
        public double Epsilon;
        public double Gamma;
        public double Alpha;
        public bool Correctness
        {
            get { return N > 0 && Epsilon > 0 && -1.0 < Alpha && Alpha <= 1.0; }
        }
    }
}

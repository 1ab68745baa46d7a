using System;
using System.Collections.Generic;

namespace MelraVex.MathLib.MatrixAlgebra
{
    /// <summary>
    /// Provides methods to organize vectors into an orthogonal basis.
    /// </summary>
    public static class Orthogonalization
    {
        private static double DotProduct(double[] vector1, double[] vector2, int  dimension )
        {
            double sum = 0;
            for (int i = 0; i < dimension; i++)
                sum += vector1[i] * vector2[i];
            return sum;
        }

        /// <summary>
        /// The Gram-Schmidt orthogonalization algorithm to apply to the columns of a matrix A.  
        /// </summary>
        /// <param name="vectors">Matrix containing the columns to be orthogonalize.</param>
        /// <param name="sqrNorms">the squared norms of the columns of result matrix.</param>
        /// <exception cref="ArgumentNullException">if <paramref name="vectors"/> is null</exception>
        /// <exception cref="ArgumentException">If <paramref name="dimension"/> is not positif.</exception>
        public static void ModifiedGramSchmidt( IReadOnlyList<double[]> vectors,
                                                int dimension, out double[] sqrNorms  )

        {
            if (vectors == null)
                throw new ArgumentNullException();

            if (dimension < 1)
                throw new ArgumentException();

            int vectorsCount = vectors.Count;
            if (vectorsCount < 1) 
                throw new ArgumentException();

            // Only the first min(count, dimension) vectors are processed; more than dimension
            // vectors cannot all be independent, and any extra ones are left unchanged.
            int count = vectorsCount <= dimension ? vectorsCount : dimension;

            sqrNorms = new double[count];

            for (int i = 0; i < count; i++)
            {
                double[] vector = vectors[i];
                if (vector == null)
                    throw new ArgumentException();

                var length = vector.Length;
                if (length < dimension)
                    throw new ArgumentException();

                // Earlier vectors are already orthogonal, so one pass over j < i suffices. Each
                // vector is validated only when reached, so a bad entry throws after earlier
                // vectors were modified.
                for (int j = 0; j < i; j++)
                {
                    var vectorJ = vectors[j];
                    // Projecting the already-updated vector rather than the original is what makes
                    // this the modified variant. A zero or dependent earlier vector gives
                    // sqrNorms[j] = 0 and yields NaN or infinity here.
                    var coef = DotProduct(vector, vectorJ, dimension) / sqrNorms[j];
                    for (int k = 0; k < dimension; k++)
                        vector[k] -= coef * vectorJ[k];
                }

                // Squared length after orthogonalization, e.g. (3, 4) gives 25; later iterations
                // divide by it.
                sqrNorms[i] = DotProduct(vector, vector, dimension);
            }
        }

        /// <summary>
        /// The Gram-Schmidt orthogonalization algorithm to apply to the columns of a matrix A.  
        /// </summary>
        /// <param name="vectors">Matrix containing the columns to be orthogonalize.</param>
        public static void ModifiedGramSchmidt_WithNormalization(IReadOnlyList<double[]> vectors,
                                                                int dimension)
        {
            double[] normSqr;

            ModifiedGramSchmidt( vectors, dimension, out normSqr);

            // Matches the number of vectors orthogonalized, so extra vectors beyond dimension are
            // not scaled.
            int count = normSqr.Length;
            for(int j = 0; j < count; j++ )
            {
                double[] vector = vectors[j];
                // Scale factor 1/sqrt(norm²), e.g. norm² = 25 gives 0.2, turning (3, 4) into (0.6,
                // 0.8).
                double coef = 1 / Math.Sqrt(normSqr[j]);
                for (int k = 0; k < dimension; k++)
                    vector[k] *= coef;
            }
        }
    }
}

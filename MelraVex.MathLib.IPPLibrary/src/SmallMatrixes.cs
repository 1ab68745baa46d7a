using System.Runtime.InteropServices;

namespace MelraVex.MathLib.IPPLibrary
{
    /// <summary>
    /// The members are implicitly numbered 0 to 4 in declaration order, and that integer is what
    /// reaches native code. Reordering or inserting members changes the meaning of values already
    /// passed across the boundary.
    /// </summary>
    public enum IppCmpOp
    {
        ippCmpLess,      // isLess
        ippCmpLessEq,    // isLessEq
        ippCmpEq,        // isEqual
        ippCmpGreaterEq, // isGreaterEq
        ippCmpGreater    // isGreater
    };

    /// <summary>
    /// The members are implicitly numbered 0 to 2, so the declaration order has to stay as it is.
    /// </summary>
    public enum IppHintAlgorithm
    {
        ippAlgHintNone,      // no special hints
        ippAlgHintFast,      // fast, but less accurate
        ippAlgHintAccurate   // slow, but more accurate
    };


    /// <summary>
    /// Each overload below binds to the native entry point named after the method, because no
    /// EntryPoint is given. Several managed signatures can therefore share one native function.
    /// With the array overloads, the marshaller pins a blittable array for the duration of the call
    /// and passes the address of its first element. With the pointer overloads, the caller must
    /// keep the memory pinned or unmanaged until the call returns.
    /// </summary>
    public static class SmallMatrixes
    {
        /// <summary>
        /// Every import in this class resolves this file name on its first call. If the file cannot
        /// be found, that call throws DllNotFoundException rather than returning a status.
        /// </summary>
        const string libIppm = "ippm-8.1.dll";
        
        /*
        ippmCopy_*  Copies values of 1D or 2D matrix.
        */

        //https://software.intel.com/en-us/ipp-dev-reference-ippmcopy-va-copies-values-of-a-vector-array
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmCopy_va_32f_SS(float* pSrc, int srcStride0, int srcStride2, float* pDst, int dstStride0, int dstStride2, int len, int count);


        /*
        ippmMul_mc_*   //Multiplication by a Constant Values
        */
        //https://software.intel.com/en-us/ipp-dev-reference-ippmmul-mc-multiplies-the-elements-of-a-matrix-by-a-constant-value
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mc_32f(float[,] pSrc, int srcStride1, int srcStride2, float val, float[,] pDst, int dstStride1, int dstStride2, int width, int height);
        /// <summary>
        /// A rectangular double[,] is stored row after row in one block, so the native side sees
        /// element [r, c] at offset r * columns + c. Example: in a 3x4 array, [1, 2] is element 6.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mc_64f(double[,] pSrc, int srcStride1, int srcStride2, double val, double[,] pDst, int dstStride1, int dstStride2, int width, int height);



        /*
        ippmMul_mv_*   //Multiplication by a Vector Values
        */

        //https://software.intel.com/en-us/ipp-dev-reference-ippmmul-mv-multiplies-elements-of-a-matrix-by-the-vector
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mv_32f(float[,] pSrc1, int src1Stride1, int src1Stride2, int src1Width, int src1Height, float[] pSrc2, int src2Stride2, int src2Len, float[] pDst, int dstStride2);
        //pDst = pSrc1 * pSrc2
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmMul_mv_32f(float* pSrc1, int src1Stride1, int src1Stride2, int src1Width, int src1Height, float* pSrc2, int src2Stride2, int src2Len, float* pDst, int dstStride2);
        /// <summary>
        /// The vector arguments are one-dimensional arrays, so their length has to cover src2Len
        /// elements at the given stride. The array itself carries no length to the native code.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mv_64f(double[,] pSrc1, int src1Stride1, int src1Stride2, int src1Width, int src1Height, double[] pSrc2, int src2Stride2, int src2Len, double[] pDst, int dstStride2);



        /*
        ippmMul_mm*  //умножает матрицу на матрицу
        */

        //https://software.intel.com/en-us/ipp-dev-reference-ippmmul-mm-multiplies-elements-of-two-matrixes
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mm_32f(float[,] src1, int src1Stride1, int src1Stride2, int src1Width, int src1Height, float[,] src2, int src2Stride1, int src2Stride2, int src2Width, int src2Height, float[,] dst, int dstStride1, int dstStride2);
        /// <summary>
        /// This overload takes the second matrix and the result as flat arrays. Their element
        /// layout must match what the strides describe, because the native code only receives a
        /// start address.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mm_32f(float[,] src1, int src1Stride1, int src1Stride2, int src1Width, int src1Height, float[] src2, int src2Stride1, int src2Stride2, int src2Width, int src2Height, float[] dst, int dstStride1, int dstStride2);
        //pDst = pSrc1 * pSrc2
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmMul_mm_32f(float* pSrc1, int src1Stride1, int src1Stride2, int src1Width, int src1Height, float* pSrc2, int src2Stride1, int src2Stride2, int src2Width, int src2Height, float* pDst, int dstStride1, int dstStride2);
        /// <summary>
        /// The result array has to be sized by the caller to hold src1Height rows by src2Width
        /// columns. Nothing here checks that the arrays fit the sizes passed.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mm_64f(double[,] src1, int src1Stride1, int src1Stride2, int src1Width, int src1Height, double[,] src2, int src2Stride1, int src2Stride2, int src2Width, int src2Height, double[,] dst, int dstStride1, int dstStride2);



        /*
        ippmMul_mt*  //умножает матрицу на транспонированную матрицу
        */

        //https://software.intel.com/en-us/ipp-dev-reference-ippmmul-mt-multiplies-a-matrix-by-a-transposed-matrix
        //pDst = pSrc1 * pSrc2^T
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mt_32f(float[,] matrix, int src1Stride1, int src1Stride2, int src1Width, int src1Height, float[,] transpMatrix, int src2Stride1, int src2Stride2, int src2Width, int src2Height, float[,] dest, int dstStride1, int dstStride2);
        /// <summary>
        /// Flat-array overload of the same native function. Rows are located only through the
        /// stride values, so a flat array works as long as those strides are correct.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mt_32f(float[] matrix, int src1Stride1, int src1Stride2, int src1Width, int src1Height, float[] transpMatrix, int src2Stride1, int src2Stride2, int src2Width, int src2Height, float[] dest, int dstStride1, int dstStride2);
        /// <summary>
        /// The sources are flat and the destination is rectangular. Both are still passed as start
        /// addresses of contiguous blocks.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mt_32f(float[] matrix, int src1Stride1, int src1Stride2, int src1Width, int src1Height, float[] transpMatrix, int src2Stride1, int src2Stride2, int src2Width, int src2Height, float[,] dest, int dstStride1, int dstStride2);
        //pDst = pSrc1 * pSrc2^T
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmMul_mt_32f(float* matrix, int src1Stride1, int src1Stride2, int src1Width, int src1Height, float* transpMatrix, int src2Stride1, int src2Stride2, int src2Width, int src2Height, float* dest, int dstStride1, int dstStride2);

        // pPtr pDstPtr[sizePtr0] = pSrc1[sizePtr0][sizePtr2] * pSrc2[sizePtr0][sizePtr2]^T
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmMul_mt_32f_P(float** ppSrc1, int src1RoiShift, int src1Width, int src1Height, float** ppSrc2, int src2RoiShift, int src2Width, int src2Height, float** ppDst, int dstRoiShift);

        /// <summary>
        /// The second operand is read as transposed, so its width must equal src1Width.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mt_64f(double[,] matrix, int src1Stride1, int src1Stride2, int src1Width, int src1Height, double[,] transpMatrix, int src2Stride1, int src2Stride2, int src2Width, int src2Height, double[,] pDst, int dstStride1, int dstStride2);
        /// <summary>
        /// Flat-array double overload. The caller must size the arrays to match the widths, heights
        /// and strides.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmMul_mt_64f(double[] matrix, int src1Stride1, int src1Stride2, int src1Width, int src1Height, double[] transpMatrix, int src2Stride1, int src2Stride2, int src2Width, int src2Height, double[] pDst, int dstStride1, int dstStride2);
        /// <summary>
        /// Pointer overload. The caller must keep all three blocks fixed in memory until the call
        /// returns.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmMul_mt_64f(double* matrix, int src1Stride1, int src1Stride2, int src1Width, int src1Height, double* transpMatrix, int src2Stride1, int src2Stride2, int src2Width, int src2Height, double* pDst, int dstStride1, int dstStride2);



        //https://software.intel.com/en-us/ipp-dev-reference-ippmadd-mm-adds-elements-of-two-matrixes
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmAdd_mm_32f(float[,] src1, int src1Stride1, int src1Stride2, float[,] src2, int src2Stride1, int src2Stride2, float[,] dst, int dstStride1, int dstStride2, int width, int height);
        /// <summary>
        /// Pointer overload. The same width and height apply to both sources and to the
        /// destination.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmAdd_mm_32f(float* src1, int src1Stride1, int src1Stride2, float* src2, int src2Stride1, int src2Stride2, float* dst, int dstStride1, int dstStride2, int width, int height);
        /// <summary>
        /// The double overload shares the argument order of the float one: both sources first, then
        /// the destination, then width and height.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmAdd_mm_64f(double[,] src1, int src1Stride1, int src1Stride2, double[,] src2, int src2Stride1, int src2Stride2, double[,] dst, int dstStride1, int dstStride2, int width, int height);




        //https://software.intel.com/en-us/ipp-dev-reference-ippmsub-mm-subtracts-elements-of-two-matrixes
        // subtracts src2 from src1, and put result to dst
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmSub_mm_32f(float[,] src1, int src1Stride1, int src1Stride2, float[,] src2, int src2Stride1, int src2Stride2, float[,] dst, int dstStride1, int dstStride2, int width, int height);
        /// <summary>
        /// Pointer overload. The result is src1 minus src2, so swapping the first two pointers
        /// changes the sign of the result.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmSub_mm_32f(float* src1, int src1Stride1, int src1Stride2, float* src2, int src2Stride1, int src2Stride2, float* dst, int dstStride1, int dstStride2, int width, int height);
        /// <summary>
        /// The double overload uses the same order, src1 minus src2.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmSub_mm_64f(double[,] src1, int src1Stride1, int src1Stride2, double[,] src2, int src2Stride1, int src2Stride2, double[,] dst, int dstStride1, int dstStride2, int width, int height);
        

        /*
        * Матричная транспозиция
        * ippmTranspose_m_*
        */

        //https://software.intel.com/en-us/ipp-dev-reference-ippmtranspose-m-transposes-a-matrix
        // transposes a matrix, pSrc^T -> pDst
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmTranspose_m_32f(float[,] pSrc, int srcStride1, int srcStride2, int width, int height, float[,] pDst, int dstStride1, int dstStride2);
        /// <summary>
        /// The destination has the swapped shape. A width by height source gives a height by width
        /// result.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmTranspose_m_64f(double[,] pSrc, int srcStride1, int srcStride2, int width, int height, double[,] pDst, int dstStride1, int dstStride2);
        /// <summary>
        /// Pointer overload. The caller must keep the source and destination pinned during the
        /// call.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmTranspose_m_64f(double* pSrc, int srcStride1, int srcStride2, int width, int height, double* pDst, int dstStride1, int dstStride2);


        // https://software.intel.com/en-us/ipp-dev-reference-ippmdet-m-calculates-a-matrix-determinant
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmDet_m_32f(float* pSrc, int srcStride1, int srcStride2, int widthHeight, float* pBuffer, float* pDst);
        /// <summary>
        /// pBuffer is caller-provided scratch memory. The determinant is written through pDst, so
        /// pDst must point at one writable double.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmDet_m_64f(double* pSrc, int srcStride1, int srcStride2, int widthHeight, double* pBuffer, double* pDst);


        //https://software.intel.com/en-us/ipp-dev-reference-ippmeigenvalues-m
        // Calculates eigenvalues of a matrix
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmEigenValues_m_32f(float* pSrc, int srcStride1, int srcStride2, float* pDstValuesRe, float* pDstValuesIm, int widthHeight, float* pBuffer);
        /// <summary>
        /// The real and imaginary parts go to two separate arrays, each with widthHeight elements.
        /// A real eigenvalue gets zero in the imaginary array.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmEigenValues_m_64f(double* pSrc, int srcStride1, int srcStride2, double* pDstValuesRe, double* pDstValuesIm, int widthHeight, double* pBuffer);


        //https://software.intel.com/en-us/ipp-dev-reference-ippmeigenvaluesvectorssym-calculates-all-eigenvalues-and-eigenvectors-of-a-real-symmetrical-matrix
        // Calculates eigenvalues and eigenvectors of a symmetrical real matrix.
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmEigenValuesVectorsSym_m_64f(double* pSrc, int srcStride1, int srcStride2, double* pBuffer, double* pDstVectors, int dstStride1, int dstStride2, double* pDstValues, int widthHeight);
        /// <summary>
        /// The array overload of the same native function. buffer and dstValues are
        /// one-dimensional, and dstValues needs widthHeight elements.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmEigenValuesVectorsSym_m_64f(
            double[,] src,
            int srcStride1,
            int srcStride2,
            double[] buffer,
            double[,] dstVectors,
            int dstStride1,
            int dstStride2,
            double[] dstValues,
            int widthHeight
        );


        /// <summary>
        /// The size is returned through the ref argument and the status gives only success or
        /// failure. The size is in bytes, so for the double[] buffer above the element count is
        /// that size divided by 8. Example: 72 bytes gives 9 doubles.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmEigenValuesVectorsGetBufSize_64f(int widthHeight, out int pSizeBytes);

        // https://software.intel.com/en-us/ipp-dev-reference-ippmeigenvaluesvectorsright-m-calculates-all-eigenvalues-and-right-eigenvectors-of-a-matrix
        // Calculates eigenvalues and right eigenvectors of a matrix
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmEigenValuesVectorsRight_m_64f(double* pSrc, int srcStride1, int srcStride2, double* pDstVectorsRight, int dstRightStride1, int dstRightStride2, double* pDstValuesRe, double* pDstValuesIm, int widthHeight, byte* pBuffer);

        // https://software.intel.com/en-us/ipp-dev-reference-ippmeigenvaluesvectorsleft-m-calculates-all-eigenvalues-and-left-eigenvectors-of-a-matrix
        // Calculates eigenvalues and left eigenvectors of a matrix
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmEigenValuesVectorsLeft_m_64f(double* pSrc, int srcStride1, int srcStride2, double* pDstVectorsRight, int dstRightStride1, int dstRightStride2, double* pDstValuesRe, double* pDstValuesIm, int widthHeight, byte* pBuffer);

        /*
        * Матричные LU разложения
        * ippmLUDecomp_m*
        * 
        */


        //https://software.intel.com/en-us/ipp-dev-reference-ippmludecomp-m
        // Computes LU decomposition of a square matrix with row pivoting
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmLUDecomp_m_32f(float[,] pSrc, int srcStride1, int srcStride2, int[] pDstIndex, float[,] pDst, int dstStride1, int dstStride2, int widthHeight);
        /// <summary>
        /// pDstIndex receives the row permutation and must hold widthHeight ints. The
        /// back-substitution calls need both that array and the factored matrix unchanged.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmLUDecomp_m_64f(double[,] pSrc, int srcStride1, int srcStride2, int[] pDstIndex, double[,] pDst, int dstStride1, int dstStride2, int widthHeight);

        /// <summary>
        /// Pointer overload. pDstIndex must point at widthHeight writable ints.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmLUDecomp_m_64f(double* pSrc, int srcStride1, int srcStride2, int* pDstIndex, double* pDst, int dstStride1, int dstStride2, int widthHeight);



        /*
        * LU обратная подстановка
        * ippmLUBackSubst_m(v,va)*
        */


        //https://software.intel.com/en-us/ipp-dev-reference-ippmlubacksubst-mv
        // For an N-by-N square matrix, uses LU decomposition of matrix A to solve a set of linear equations A*X=B for vector X.
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmLUBackSubst_mv_32f(float[,] pSrc1, int src1Stride1, int src1Stride2, int[] pSrcIndex, float[] pSrc2, int src2Stride2, float[] pDst, int dstStride2, int widthHeight);
        /// <summary>
        /// Pass the factored matrix and the index array from the LU decomposition of the same size,
        /// not the original matrix.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmLUBackSubst_mv_64f(double[,] pSrc1, int src1Stride1, int src1Stride2, int[] pSrcIndex, double[] pSrc2, int src2Stride2, double[] pDst, int dstStride2, int widthHeight);
        /// <summary>
        /// Pointer overload. The index pointer must be the permutation produced by the LU
        /// decomposition.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmLUBackSubst_mv_64f(double* pSrc1, int src1Stride1, int src1Stride2, int* pSrcIndex, double* pSrc2, int src2Stride2, double* pDst, int dstStride2, int widthHeight);


        //https://software.intel.com/en-us/ipp-dev-reference-ippmlubacksubst-mva
        // For an N-by-N square matrix, uses LU decomposition of matrix A to solve a set of multiple linear equations A*X=B for matrix X.
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static extern IppStatus ippmLUBackSubst_mva_64f(double[,] pSrc1, int src1Stride1, int src1Stride2, int[] pSrcIndex, double[,] pSrc2, int src2Stride0, int src2Stride2, double[,] pDst, int dstStride0, int dstStride2, int widthHeight, int count);




        /*
        * Матричные Холецкого разложения
        * ippmCholeskyDecomp_m*
        * 
        */

        //https://software.intel.com/en-us/ipp-dev-reference-ippmcholeskydecomp-m
        /* Finds the Cholesky decomposition of a Hermitian positive definite N-by-N matrix */
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmCholeskyDecomp_m_32f(float* pSrc, int srcStride1, int srcStride2, float* pDst, int dstStride1, int dstStride2, int widthHeight);
        /// <summary>
        /// The source must be symmetric positive definite. Otherwise the decomposition fails and
        /// the status reports it, not an exception.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmCholeskyDecomp_m_64f(double* pSrc, int srcStride1, int srcStride2, double* pDst, int dstStride1, int dstStride2, int widthHeight);


        /*
        * Матричные  Холецкого обратные подстановки
        * ippmCholeskyBackSubst_mva*
        * @param[in]  srcStride1    Stride (count of elements) between two columns of element in source matrix A.
        * @param[in]  srcStride2    Stride (count of elements) between two adjacent rows elements in source matrix A.
        * @param[in]  pSrc2 Pointer to the source right-side matrix U that consists of N-element 1D vectors.
        * @param[in]  src2Stride0   Stride (count of elements) between two columns of element in source matrix U.
        * @param[in]  src2Stride2   Stride (count of elements) between two adjacent rows elements in source matrix U .
        *              Matches length of each 1D vector in matrix U.
        * @param[out] pDst  Pointer to the destination matrix X that consists of 1D vectors of length N .
        * @param[in]  dstStride0    Stride (count of elements) between two columns of element in destination matrix X.
        * @param[in]  dstStride2    Stride (count of elements) between two adjacent rows elements in destination matrix X.
        *             Matches length of each 1D vector in matrix X.
        * @param[in]  widthHeight   Size of the matrixes ( @p widthHeight x  @p widthHeight )
        * @param[in] count    Number of 1D vector pairs. No matter for dimension that are not equal to 1.
        * 
        https://software.intel.com/en-us/ipp-dev-reference-ippmcholeskybacksubst-mva
        /* For an N-by-N square matrix, uses Cholesky decomposition of matrix A to solve a set of multiple linear equations A*X=B for matrix X. */
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmCholeskyBackSubst_mva_32f(float* pSrc1, int src1Stride1, int src1Stride2, float* pSrc2, int src2Stride0, int src2Stride2, float* pDst, int dstStride0, int dstStride2, int widthHeight, int count);
        /// <summary>
        /// Uses the factor produced by the Cholesky decomposition above. count is the number of
        /// right-hand-side vectors solved in one call.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmCholeskyBackSubst_mva_64f( double* pSrc1, int src1Stride1, int src1Stride2, double* pSrc2, int src2Stride0, int src2Stride2, double* pDst, int dstStride0, int dstStride2, int widthHeight, int count);



        /*
        ippmSaxpy_*
        */
        /*
        https://software.intel.com/en-us/ipp-dev-reference-ippmsaxpy-vv
        // Multiplies a vector by a real number and adds a real vector to the product
        */
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmSaxpy_vv_32f(float* pSrc1, int src1Stride2, float scale, float* pSrc2, int src2Stride2, float* pDst, int dstStride2, int len);

        /// <summary>
        /// The result is pSrc1 * scale + pSrc2, taken element by element over len elements.
        /// </summary>
        [DllImport(libIppm, CharSet = CharSet.Ansi)]
        public static unsafe extern IppStatus ippmSaxpy_vv_64f(double* pSrc1, int src1Stride2, double scale, double* pSrc2, int src2Stride2, double* pDst, int dstStride2, int len);



    }
}

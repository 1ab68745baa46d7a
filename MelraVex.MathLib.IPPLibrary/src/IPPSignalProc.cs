/*
 * Exposes the native ipps and ippvm signal-processing libraries to .NET as raw P/Invoke entry
 * points, with no managed logic in between. Each method binds the export of the same name and
 * returns its IppStatus, and no status is turned into an exception here, so callers must check it.
 * Data goes in as raw pointers, managed arrays or nint addresses, lengths count elements rather
 * than bytes, and the native side trusts those lengths. Filters, transforms and wavelets share one
 * lifecycle: an InitAlloc or Init call fills a nint state handle, processing calls take that
 * handle, and a matching Free call releases it.
 */
using System.Runtime.InteropServices;

#pragma warning disable CA1401 // P/Invokes should not be visible

namespace MelraVex.MathLib.IPPLibrary
{
    /// <summary>
    /// The class is static and holds only extern declarations, so thread safety depends only on
    /// whether callers share a native state or buffer.
    /// </summary>
    public static class IPPSignalProc
    {
        /// <summary>
        /// Every ipps import resolves through this name. The loader finds the file on the first
        /// call to any of these imports, so a missing file shows up as DllNotFoundException at that
        /// call rather than at startup.
        /// </summary>
        const string libIpps = "ipps-8.1.dll";
        /// <summary>
        /// Only the sine, sine-cosine and erf imports use this library, which is separate from the
        /// one above, so both files must be deployed side by side.
        /// </summary>
        const string libIppVM = "ippvm-8.1.dll";


        // Convert
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsConvert_64f32f(double* pSrc, float* pDst, int len);
        /// <summary>
        /// Widens float to double, so no value is lost. The call above narrows instead: 0.1 becomes
        /// 0.100000001 in single precision.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsConvert_32f64f(float* pSrc, double* pDst, int len);


        // Arithmetic
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMean_32f(float* pSrc, int len, out float pMean, IppHintAlgorithm hint);
        /// <summary>
        /// The double overload takes no hint, unlike the float one above. Parameter lists must
        /// match the native export exactly, because the marshaler cannot check them. Example: [1,
        /// 2, 3, 4] gives a mean of 2.5.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMean_64f(double* pSrc, int len, out double pMean);

        /// <summary>
        /// The hint is passed straight through to choose the native algorithm variant.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsStdDev_32f(float* pSrc, int len, out float pStdDev, IppHintAlgorithm hint);
        /// <summary>
        /// Returns both mean and deviation from one call, which saves the extra pass over the data
        /// that separate Mean and StdDev calls would make.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMeanStdDev_32f(float* pSrc, int len, out float pMean, out float pStdDev, IppHintAlgorithm hint);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsStdDev_64f(double* pSrc, int len, out double pStdDev);
        /// <summary>
        /// Uses ref instead of out, so C# requires both variables to be assigned before the call,
        /// even though the native results replace them.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMeanStdDev_64f(double* pSrc, int len, ref double pMean, ref double pStdDev);


        /// <summary>
        /// Sum of pairwise products over len elements: [1, 2, 3] and [4, 5, 6] give 4 + 10 + 18 =
        /// 32.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsDotProd_32f(float* pSrc1, float* pSrc2, int len, out float pDp);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsDotProd_64f(double* pSrc1, double* pSrc2, int len, out double pDp);

        /// <summary>
        /// Takes float inputs but reports the result as a double.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsDotProd_32f64f(float* pSrc1, float* pSrc2, int len, out double pDp);

        /// <summary>
        /// Euclidean length, the square root of the sum of squares: [3, 4] yields 5.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsNorm_L2_32f(float* pSrc, int len, out float pNorm);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsNorm_L2_64f(double* pSrc, int len, out double pNorm);

        /// <summary>
        /// L2 norm of the element-wise difference, i.e. the Euclidean distance between the two
        /// vectors: [3, 0] against [0, 4] yields 5.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsNormDiff_L2_32f(float* pSrc1, float* pSrc2, int len, out float pNorm);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsNormDiff_L2_64f(double* pSrc1, double* pSrc2, int len, out double pNorm);



        /// <summary>
        /// Finds the smallest and largest values and their zero-based positions in pSrc in a single
        /// call.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMinMaxIndx_8u(byte* pSrc, int len, out byte pMin, out int pMinIndx,
            out byte pMax, out int pMaxIndx);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMinMaxIndx_32f(float* pSrc, int len, out float pMin, out int pMinIndx,
            out float pMax, out int pMaxIndx);


        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMinMaxIndx_32s(int* pSrc, int len, out int pMin, out int pMinIndx,
            out int pMax, out int pMaxIndx);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMinMaxIndx_64f(double* pSrc, int len, out double pMin, out int pMinIndx,
            out double pMax, out int pMaxIndx);


        /// <summary>
        /// The Max and Min results are ref parameters, so the caller's variable must be assigned
        /// first, and the native result replaces it.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMax_32f(float* pSrc, int len, ref float pMax);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMax_32s(int* pSrc, int len, ref int pMax);


        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMax_64f(double* pSrc, int len, ref double pMax);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMin_32f(float* pSrc, int len, ref float pMin);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMin_64f(double* pSrc, int len, ref double pMin);


        /// <summary>
        /// The hint chooses the native summation variant. The double overload below takes no hint.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSum_32f(float* pSrc, int len, ref float pSum, IppHintAlgorithm hint);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSum_64f(double* pSrc, int len, ref double pSum);


        /// <summary>
        /// Writes value into each of the first len elements of pDst.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSet_32f(float value, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSet_64f(double value, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSet_8u(byte value, byte* pDst, int len);


        /// <summary>
        /// The _I suffix marks an in-place form: the sum of pSrc and pSrcDst replaces pSrcDst.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAdd_32f_I(float* pSrc, float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAdd_32f(float* pSrc1, float* pSrc2, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAdd_64f_I(double* pSrc, double* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAdd_64f(double* pSrc1, double* pSrc2, double* pDst, int len);

        /// <summary>
        /// The result is pSrc2 minus pSrc1, the reverse of the parameter order: pSrc1 = [1] and
        /// pSrc2 = [5] give [4].
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSub_32f(float* pSrc1, float* pSrc2, float* pDst, int len);
        /// <summary>
        /// In place: pSrcDst minus pSrc replaces pSrcDst.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSub_32f_I(float* pSrc, float* pSrcDst, int len);
        /// <summary>
        /// The double version keeps the reversed order, pSrc2 minus pSrc1.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSub_64f(double* pSrc1, double* pSrc2, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSub_64f_I(double* pSrc, double* pSrcDst, int len);


        /// <summary>
        /// AddC adds one scalar to every element. In this in-place form, pSrcDst = [1, 2] with val
        /// 0.5 becomes [1.5, 2.5].
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAddC_32f_I(float val, float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAddC_32f(float* pSrc, float val, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAddC_64f_I(double val, double* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAddC_64f(double* pSrc, double val, double* pDst, int len);


        /// <summary>
        /// Absolute value of each element. The _I forms below overwrite their input.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAbs_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAbs_32f_I(float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAbs_64f(double* pSrc, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsAbs_64f_I(double* pSrcDst, int len);


        /// <summary>
        /// Multiplies each element by val. The scalar comes after the source here, but first in the
        /// _I forms.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMulC_32f(float* pSrc, float val, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMulC_64f(double* pSrc, double val, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMulC_32f_I(float val, float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMulC_64f_I(double val, double* pSrcDst, int len);


        /// <summary>
        /// Element-wise e to the x. For double data only the in-place form is declared.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsExp_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsExp_32f_I(float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsExp_64f_I(double* pSrcDst, int len);

        /// <summary>
        /// Element-wise square root: 9 gives 3.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSqrt_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSqrt_64f(double* pSrc, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSqrt_32f_I(float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSqrt_64f_I(double* pSrcDst, int len);


        
        /// <summary>
        /// Element-wise product. The in-place form multiplies pSrcDst by pSrc.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMul_32f_I(float* pSrc, float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMul_32f(float* pSrc1, float* pSrc2, float*pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMul_64f_I(double* pSrc, double* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsMul_64f(double* pSrc1, double* pSrc2, double* pDst, int len);

        /// <summary>
        /// Like Sub, the operands are reversed: the result is pSrc2 divided by pSrc1, so pSrc1 =
        /// [2] and pSrc2 = [6] give [3].
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsDiv_32f(float* pSrc1, float* pSrc2, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsDiv_64f(double* pSrc1, double* pSrc2, double* pDst, int len);

        /// <summary>
        /// Element-wise arctangent in radians: an input of 1 gives about 0.785 (pi/4).
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsArctan_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsArctan_32f_I(float* pSrcDst, int len);

        /// <summary>
        /// Sqr squares each element (3 gives 9). Do not confuse it with Sqrt above.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSqr_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSqr_64f(double* pSrc, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSqr_32f_I(float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsSqr_64f_I(double* pSrcDst, int len);


        /// <summary>
        /// Natural logarithm of each element: an input of e gives 1.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsLn_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsLn_64f(double* pSrc, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsLn_32f_I(float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsLn_64f_I(double* pSrcDst, int len);

        // Vector Math
        [DllImport(libIppVM)]
        public static unsafe extern IppStatus ippsSin_32f_A24(float* pSrc, float* pDst, int len);
        /// <summary>
        /// The A24 and A53 suffixes are part of the export name and select an accuracy variant, so
        /// changing them changes which export binds.
        /// </summary>
        [DllImport(libIppVM)]
        public static unsafe extern IppStatus ippsSin_64f_A53(double* pSrc, double* pDst, int len);


        /// <summary>
        /// Fills pDst1 with sines and pDst2 with cosines of the same inputs. Both outputs need room
        /// for len elements.
        /// </summary>
        [DllImport(libIppVM)]
        public static unsafe extern IppStatus ippsSinCos_32f_A24(float* pSrc, float* pDst1, float* pDst2, int len);
        [DllImport(libIppVM)]
        public static unsafe extern IppStatus ippsSinCos_64f_A53(double* pSrc, double* pDst1, double* pDst2, int len);


        // Threshold
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsThreshold_32f(float* pSrc, float* pDst, int len, float level, IppCmpOp relOp);
        /// <summary>
        /// Values on the relOp side of level are replaced by level itself, and the IppCmpOp
        /// argument chooses the side.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsThreshold_64f(double* pSrc, double* pDst, int len, double level, IppCmpOp relOp);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsThreshold_32f_I(float* pSrcDst, int len, float level, IppCmpOp relOp);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsThreshold_64f_I(double* pSrcDst, int len, double level, IppCmpOp relOp);
        /// <summary>
        /// Clamps with separate replacement values: with levelLT 0, valueLT 0, levelGT 1 and
        /// valueGT 1, the input [-0.5, 0.3, 2] becomes [0, 0.3, 1].
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsThreshold_LTValGTVal_32f(float* pSrc, float* pDst, int len, float levelLT, float valueLT, float levelGT, float valueGT);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsThreshold_LTValGTVal_64f(double* pSrc, double* pDst, int len, double levelLT, double valueLT, double levelGT, double valueGT);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsThreshold_LTValGTVal_32f_I(float* pSrcDst, int len, float levelLT, float valueLT, float levelGT, float valueGT);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsThreshold_LTValGTVal_64f_I(double* pSrcDst, int len, double levelLT, double valueLT, double levelGT, double valueGT);


        // FIR
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRInitAlloc64f_32f(ref nint pState, double[] taps, int tapsLen, float[] dlyLine);
        /// <summary>
        /// InitAlloc creates native state with double taps for float samples, and the caller owns
        /// it until ippsFIRFree64f_32f. This overload takes the delay line as an address (unmanaged
        /// memory, pinned memory, or zero) instead of an array, which the marshaler pins only while
        /// a call runs.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRInitAlloc64f_32f(ref nint pState, double[] taps, int tapsLen, nint pDlyLine);

        /// <summary>
        /// Multi-rate form: each filtering iteration consumes downFactor inputs and yields upFactor
        /// outputs, so with up 3, down 2 and 100 iterations it reads 200 samples and writes 300.
        /// upPhase and downPhase set the starting offsets within those factors.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRMRInitAlloc64f_32f(ref nint pState, double[] taps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, float[] dlyLine);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRMRInitAlloc64f_32f(ref nint pState, double[] taps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, nint pDlyLine);


        /// <summary>
        /// Unlike InitAlloc, Init builds the state inside caller memory. The buffer must be at
        /// least the size reported by ippsFIRGetStateSize64f_32f and must stay in place for as long
        /// as the state is used. The buffer is therefore taken as a pointer: a managed byte[] must
        /// be kept pinned by the caller (a pinned GCHandle) for the state's whole life.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFIRInit64f_32f(ref nint pState, double[] taps, int tapsLen, float[] dlyLine, byte* pBuffer);
        /// <summary>
        /// The four Init overloads cover every pairing of array or address for the delay line with
        /// pointer or nint for the buffer, and all of them bind the same export.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFIRInit64f_32f(ref nint pState, double[] taps, int tapsLen, nint pDlyLine, byte* pBuffer);
        /// <summary>
        /// A nint buffer behaves like byte*. The address can come, for example, from
        /// GCHandle.AddrOfPinnedObject or Marshal.AllocHGlobal.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRInit64f_32f(ref nint pState, double[] taps, int tapsLen, float[] dlyLine, nint pBuffer);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRInit64f_32f(ref nint pState, double[] taps, int tapsLen, nint pDlyLine, nint pBuffer);


        /// <summary>
        /// This overload receives pState by ref, so the handle the native side produces is
        /// returned to the caller.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFIRMRInit64fc_32fc(ref nint pState, double[] taps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, float[] dlyLine, byte* pBuffer);
        /// <summary>
        /// These overloads follow the single-rate Init pattern: one export, with overloads that
        /// differ only in how the delay line and work buffer are passed.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFIRMRInit64fc_32fc(ref nint pState, double[] taps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, nint pDlyLine, byte* pBuffer);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRMRInit64fc_32fc(ref nint pState, double[] taps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, float[] dlyLine, nint pBuffer);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRMRInit64fc_32fc(ref nint pState, double[] taps, int tapsLen, int upFactor, int upPhase, int downFactor, int downPhase, nint pDlyLine, nint pBuffer);


        /// <summary>
        /// Reports how many bytes Init needs for tapsLen taps. Call it first, allocate at least
        /// bufferSize bytes, then pass that memory to Init. bufferSize is ref, so it must be
        /// assigned before the call.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRGetStateSize64f_32f(int tapsLen, ref int bufferSize);
        /// <summary>
        /// The size depends on tapsLen and both factors, so query it again whenever any of them
        /// changes.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRMRGetStateSize64f_32f(int tapsLen, int upFactor, int downFactor, ref int bufferSize);


        /// <summary>
        /// Copies the current taps into the caller's array, which needs room for tapsLen values.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRGetTaps64f_32f(nint pState, double[] taps);
        /// <summary>
        /// Argument order is taps first, then state, the reverse of GetTaps above.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRSetTaps64f_32f(double[] taps, nint pState);

        /// <summary>
        /// Reads the stored sample history, so a stream can be saved and later resumed with
        /// SetDlyLine.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRGetDlyLine64f_32f(nint pState, float[] dlyLine);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRGetDlyLine64f_32f(nint pState, nint pDlyLine);

        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRSetDlyLine64f_32f(nint pState, float[] dlyLine);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRSetDlyLine64f_32f(nint pState, nint pDlyLine);

        /// <summary>
        /// Filters numIters samples from src into dst. The delay line carries history across calls,
        /// so consecutive blocks of one stream must reuse the same state, in order.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIR64f_32f(float[] src, float[] dst, int numIters, nint pState);
        /// <summary>
        /// The nint and pointer overloads bind the same export, for memory that is already pinned
        /// or unmanaged.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIR64f_32f(nint pSrc, nint pDst, int numIters, nint pState);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFIR64f_32f(float* pSrc, float* pDst, int numIters, nint pState);


        /// <summary>
        /// The direct form needs no state object: the caller owns the taps, the delay line and the
        /// index into it. pDlyLineIndex is ref because the call advances it, so keep the updated
        /// value and pass it back with the same delay-line array on the next block.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIR64f_Direct_32f(float[] pSrc, float[] pDst, int numIters, double[] pTaps, int tapsLen, float[] pDlyLine, ref int pDlyLineIndex);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIR64f_Direct_32f_I(float[] pSrcDst, int numIters, double[] pTaps, int tapsLen, float[] pDlyLine, ref int pDlyLineIndex);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFIR64f_Direct_32f(float* pSrc, float* pDst, int numIters, double[] pTaps, int tapsLen, float[] pDlyLine, ref int pDlyLineIndex);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFIR64f_Direct_32f_I(float* pSrcDst, int numIters, double[] pTaps, int tapsLen, float[] pDlyLine, ref int pDlyLineIndex);


        /// <summary>
        /// Releases state made by an InitAlloc call, and the handle must not be used afterwards.
        /// Because the handle is a nint, the garbage collector never frees it, so skipping this
        /// call leaks native memory.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFIRFree64f_32f(nint pState);


        
        // IIR
        [DllImport(libIpps)]
        public static extern IppStatus ippsIIRInitAlloc64f_32f(ref nint pState, double[] taps, int order, double[] dlyLine);
        /// <summary>
        /// IIR taps hold order+1 numerator coefficients followed by order+1 denominator
        /// coefficients, so a second-order filter takes six taps and a delay line of two values.
        /// This variant filters double data, while the one above takes float samples.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsIIRInitAlloc_64f(ref nint pState, double[] taps, int order, double[] pDlyLine);


        /// <summary>
        /// Reports the byte count for an IIR state of the given order. bufferSize is ref, so it
        /// must be assigned before the call.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsIIRGetStateSize64f_32f(int order, ref int bufferSize);


        /// <summary>
        /// As with FIR, the taps come before the state handle.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsIIRSetTaps64f_32f(double[] taps, nint pState);
        /// <summary>
        /// The delay line is double, even though this state filters float samples.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsIIRGetDlyLine64f_32f(nint pState, double[] dlyLine);
        [DllImport(libIpps)]
        public static extern IppStatus ippsIIRSetDlyLine64f_32f(nint pState, double[] dlyLine);


        /// <summary>
        /// Filters len samples through the state and updates its history, so the next call
        /// continues the same stream.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsIIR64f_32f(float* pSrc, float* pDst, int len, nint pState);
        [DllImport(libIpps)]
        public static extern IppStatus ippsIIR64f_32f(float[] src, float[] dst, int len, nint pState);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsIIR64f_32f_I(float* pSrcDst, int len, nint pState);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsIIR64f(double* pSrc, double* pDst, int len, nint pState);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsIIR64f_I(double* pSrcDst, int len, nint pState);

        /// <summary>
        /// Each allocated IIR handle needs exactly one matching free call, after which it must not
        /// be used.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsIIRFree64f_32f(nint pState);
        [DllImport(libIpps)]
        public static extern IppStatus ippsIIRFree64f(nint pState);


        // Median Filter
        [DllImport(libIpps)]
        public static extern IppStatus ippsFilterMedian_32s(int[] src, int[] dst, int len, int maskSize);
        /// <summary>
        /// Sliding median over maskSize samples: each output is the middle value of its sorted
        /// window, so the window [5, 1, 3] yields 3.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFilterMedian_32s(nint pSrc, nint pDst, int len, int maskSize);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFilterMedian_32s(int* pSrc, int* pDst, int len, int maskSize);


        [DllImport(libIpps)]
        public static extern IppStatus ippsFilterMedian_32f(float[] src, float[] dst, int len, int maskSize);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFilterMedian_32f(nint pSrc, nint pDst, int len, int maskSize);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFilterMedian_32f(float* pSrc, float* pDst, int len, int maskSize);


        [DllImport(libIpps)]
        public static extern IppStatus ippsFilterMedian_64f(double[] src, double[] dst, int len, int maskSize);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFilterMedian_64f(nint pSrc, nint pDst, int len, int maskSize);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFilterMedian_64f(double* pSrc, double* pDst, int len, int maskSize);



        // Window functions
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinBartlett_32f_I(float* pSrcDst, int len);
        /// <summary>
        /// Window functions multiply the data by a tapering curve. Bartlett is triangular, rising
        /// from zero at the ends to one in the middle.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinBartlett_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinBlackmanStd_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinBlackmanStd_32f_I(float* pSrcDst, int len);
        /// <summary>
        /// Hamming stays above zero at the ends, unlike Hann below, which tapers to zero.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinHamming_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinHamming_32f_I(float* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinHann_32f(float* pSrc, float* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinHann_32f_I(float* pSrcDst, int len);

        /// <summary>
        /// Double-precision versions of the same four windows.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinBartlett_64f_I(double* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinBartlett_64f(double* pSrc, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinBlackmanStd_64f(double* pSrc, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinBlackmanStd_64f_I(double* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinHamming_64f(double* pSrc, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinHamming_64f_I(double* pSrcDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinHann_64f(double* pSrc, double* pDst, int len);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWinHann_64f_I(double* pSrcDst, int len);


        // FFT
        // DFT based interface
        [DllImport(libIpps)]
        public static extern IppStatus ippsDFTInitAlloc_R_32f(ref nint ptrDFTSpec, int length, FourierTransformFlag flag, IppHintAlgorithm hint);
        /// <summary>
        /// DFT specs take the transform length directly, so any size is allowed, while the FFT
        /// calls below take a power-of-two order instead.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsDFTInitAlloc_R_64f(ref nint ptrDFTSpec, int length, FourierTransformFlag flag, IppHintAlgorithm hint);


        /// <summary>
        /// Frees a spec from the matching DFTInitAlloc call. Leaving it out leaks native memory.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsDFTFree_R_32f(nint ptrDFTSpec);
        [DllImport(libIpps)]
        public static extern IppStatus ippsDFTFree_R_64f(nint ptrDFTSpec);


        /// <summary>
        /// Real-to-complex forward transform in CCS layout: length N gives N/2+1 complex pairs, or
        /// N+2 floats, so N = 8 needs a 10-float destination. A null pBuffer is marshaled as a null
        /// pointer.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsDFTFwd_RToCCS_32f(float* ptrSrc, float* ptrDst, nint ptrDFTSpec, [In, Out] byte[]? pBuffer);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsDFTFwd_RToCCS_64f(double* pSrc, double* pDst, nint ptrDFTSpec, [In, Out] byte[]? pBuffer);


        /// <summary>
        /// Reverses the above: it reads N+2 CCS values and writes N real samples. Any scaling
        /// follows the flag given at initialisation.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsDFTInv_CCSToR_32f(float* ptrSrc, float* ptrDst, nint ptrDFTSpec, [In, Out] byte[]? pBuffer);
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsDFTInv_CCSToR_64f(double* pSrc, double* pDst, nint ptrDFTSpec, [In, Out] byte[]? pBuffer);


        // FFT based interface
        [DllImport(libIpps)]
        public static extern IppStatus ippsFFTInitAlloc_R_32f(ref nint ppFFTSpec, int order, FourierTransformFlag flag, IppHintAlgorithm hint);


        /// <summary>
        /// Order n in the FFT init means 2 to the n points, so order 10 sets up a 1024-point
        /// transform. This call releases that spec.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFFTFree_R_32f(nint pFFTSpec);


        /// <summary>
        /// The CCS size rule from the DFT comment applies here. pBuffer lacks the nullable
        /// annotation used by the DFT calls.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFFTFwd_RToCCS_32f(float* pSrc, float* pDst, nint pFFTSpec, byte[] pBuffer);


        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsFFTInv_CCSToR_32f(float* pSrc, float* pDst, nint pFFTSpec, byte[] pBuffer);


        // Goertzel transform
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsGoertz_32f(float* pSrc, int len, float* pVal, float rFreq);
        /// <summary>
        /// Computes a single frequency bin without a full transform. rFreq is relative to the
        /// sampling rate, so 0.25 at 8000 Hz targets 2000 Hz. pVal is a pointer, so the caller
        /// supplies the storage for the result.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsGoertz_64f(double* pSrc, int len, double* pVal, double rFreq);

        // Complex FFT
        [DllImport(libIpps)]
        public static extern IppStatus ippsFFTInitAlloc_C_32f(ref nint pFFTSpec, int order, FourierTransformFlag flag, IppHintAlgorithm hint);
        /// <summary>
        /// Order of use: InitAlloc, then GetBufSize, allocate that many bytes, then Fwd or Inv, and
        /// finally this Free.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFFTFree_C_32f(nint pFFTSpec);
        /// <summary>
        /// Writes the work-buffer size in bytes for the given spec. The byte[] passed to Fwd and
        /// Inv must be at least this long.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFFTGetBufSize_C_32f(nint pFFTSpec, ref int pBufferSize);
        /// <summary>
        /// Complex data is split into separate real and imaginary arrays, each holding 2 to the
        /// order values, for input and for output.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsFFTFwd_CToC_32f(float[] srcRe, float[] srcIm, float[] dstRe, float[] dstIm, nint pFFTSpec, byte[] buffer);
        [DllImport(libIpps)]
        public static extern IppStatus ippsFFTInv_CToC_32f(float[] srcRe, float[] srcIm, float[] dstRe, float[] dstIm, nint pFFTSpec, byte[] buffer);





        // Discrete Wavelet Transform
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWTFwdInitAlloc_32f(ref nint pState,
                        float* LowFwdCoeffs, int lenOfLowFwdCoeffs, int offsetLow,
                        float* HighFwdCoeffs, int lenOfHighFwdCoeffs, int offsetHigh);

        /// <summary>
        /// Inverse counterpart of the forward init above, with its own coefficient pair, lengths
        /// and offsets.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWTInvInitAlloc_32f(ref nint pState,
                        float* LowInvCoeffs, int lenOfLowInvCoeffs, int offsetLow,
                        float* HighInvCoeffs, int lenOfHighInvCoeffs, int offsetHigh);

        /// <summary>
        /// Forward and inverse states have separate Free calls, and each handle goes only to the
        /// one matching its init.
        /// </summary>
        [DllImport(libIpps)]
        public static extern IppStatus ippsWTFwdFree_32f(nint pState);

        [DllImport(libIpps)]
        public static extern IppStatus ippsWTInvFree_32f(nint pState);

        /// <summary>
        /// Each call reads 2*dstLen samples and writes dstLen values to each band, so 512 inputs
        /// give two 256-value outputs.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWTFwd_32f(float* pSrc, float* pDstLow, float* pDstHigh, int dstLen, nint pState);

        /// <summary>
        /// Reads srcLen values from each band and writes 2*srcLen samples to pDst.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWTInv_32f(float* pSrcLow, float* pSrcHigh, int srcLen, float* pDst, nint pState);

        /// <summary>
        /// Delay lines carry edge samples between blocks. Set them before a block to continue a
        /// stream, or read them back with the Get calls to save one.
        /// </summary>
        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWTFwdSetDlyLine_32f(nint pState, float* pDlyLow, float* pDlyHigh);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWTFwdGetDlyLine_32f(nint pState, float* pDlyLow, float* pDlyHigh);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWTInvSetDlyLine_32f(nint pState, float* pDlyLow, float* pDlyHigh);

        [DllImport(libIpps)]
        public static unsafe extern IppStatus ippsWTInvGetDlyLine_32f(nint pState, float* pDlyLow, float* pDlyHigh);



        // Special
        [DllImport(libIppVM)]
        public static unsafe extern IppStatus ippsErf_64f_A53(double* src, double* dst, int len);
        /// <summary>
        /// All three overloads bind one export that computes the error function for each element: 0
        /// gives 0 and 1 gives about 0.8427. The nint form takes addresses, while the array form
        /// below lets the marshaler pin both arrays for the call.
        /// </summary>
        [DllImport(libIppVM)]
        public static extern IppStatus ippsErf_64f_A53(nint src, nint dst, int len);
        [DllImport(libIppVM)]
        public static extern IppStatus ippsErf_64f_A53(double[] src, double[] dst, int len);

    }
}
#pragma warning restore CA1401 // P/Invokes should not be visible

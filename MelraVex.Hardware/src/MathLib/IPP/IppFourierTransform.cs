/*
 * Wraps forward real-to-CCS Fourier transforms over single-precision data held in unmanaged
 * memory. Create chooses the FFT subclass when the length is a power of two and the DFT subclass
 * otherwise. Each subclass sets up its native buffers in its constructor and frees them in
 * Dispose(bool). The base class makes sure Dispose(bool) runs once, either from Dispose or from
 * the finalizer, and Calculate throws after disposal.
 */
using System;
using System.Runtime.InteropServices;

namespace MelraVex.Hardware.MathLib.IPP
{
	public abstract class IppFourierTransform : IDisposable
	{
		public readonly IPP_FFT Flag;
		public readonly ippAlgHint Hint;
		public readonly int Length;

		private bool isDisposed;

		public abstract void Calculate( IntPtr pSrc, IntPtr pDst );

		public IppFourierTransform( int length, IPP_FFT flag, ippAlgHint hint )
		{
			Flag = flag;
			Hint = hint;
			Length = length;
		}

		/// <summary>
		/// Lengths below 2 are rejected.
		/// </summary>
		public static IppFourierTransform Create( int length, IPP_FFT flag = IPP_FFT.DIV_FWD_BY_N, ippAlgHint hint = ippAlgHint.None )
		{
			if( length < 2 )
				throw new ArgumentOutOfRangeException();

			// length & (length - 1) is zero only for powers of two. For example, 1024 passes and
			// 12 goes to the DFT.
			if( ( length & ( length - 1 ) ) == 0 )
			{
				// Computes log2 of the single set bit by testing masks. For 1024 (bit 10), the
				// masks 0x00FF00FF and 0x33333333 are clear, giving 8 + 2 = 10.
				int d = 0;
				if( ( length & 0x0000FFFF ) == 0 ) d += 16;
				if( ( length & 0x00FF00FF ) == 0 ) d += 08;
				if( ( length & 0x0F0F0F0F ) == 0 ) d += 04;
				if( ( length & 0x33333333 ) == 0 ) d += 02;
				if( ( length & 0x55555555 ) == 0 ) d++;
				return new IppFastFourierTransform( d, flag, hint );
			}

			return new IppDiscreteFourierTransform( length, flag, hint );
		}

		public int FreqCount()
		{
			return SamplesCountToFreqCount( Length );
		}

		public static int SamplesCountToFreqCount( int count )
		{
			// For example, 1024 samples give 513 frequencies and 7 samples give 4.
			return ( count >> 1 ) + 1;
		}

		protected void ThrowIfDisposed()
		{
			if( isDisposed )
				throw new ObjectDisposedException( "" );
		}

		~IppFourierTransform()
		{
			// isDisposed is set before Dispose(bool) runs, so the native release runs at most once
			// across Dispose and the finalizer.
			if( isDisposed ) return;
			isDisposed = true;
			Dispose( false );
		}

		public void Dispose()
		{
			if( isDisposed ) return;
			isDisposed = true;
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool disposing )
		{

		}
	}

	public class IppDiscreteFourierTransform : IppFourierTransform
	{
		private readonly IntPtr pSpec;

		public IppDiscreteFourierTransform( int length, IPP_FFT flag, ippAlgHint hint ) : base( length, flag, hint )
		{
			// Any status other than NoErr throws IppStatusException, and the object is then not
			// constructed.
			ipps.CheckIppStatus( ipps.ippsDFTInitAlloc_R_32f( out pSpec, length, flag, hint ) );
		}

		protected override void Dispose( bool disposing )
		{
			ipps.CheckIppStatus( ipps.ippsDFTFree_R_32f( pSpec ) );
			base.Dispose( disposing );
		}

		public override void Calculate( IntPtr pSrc, IntPtr pDst )
		{
			ThrowIfDisposed();
			ipps.CheckIppStatus( ipps.ippsDFTFwd_RToCCS_32f( pSrc, pDst, pSpec, IntPtr.Zero ) );
		}
	}

	public class IppFastFourierTransform : IppFourierTransform
	{
		private readonly IntPtr pSpec;
		private readonly IntPtr pInit;
		private readonly IntPtr pBuffer;
		private readonly IntPtr pFFTSpec;

		/// <summary>
		/// Length is 1 &lt;&lt; order.
		/// </summary>
		public IppFastFourierTransform( int order, IPP_FFT flag, ippAlgHint hint ) : base( 1 << order, flag, hint )
		{
			if( order < 0 )
				throw new ArgumentOutOfRangeException();

			int sizeSpec;
			int sizeInit;
			int sizeBuf;
			ipps.CheckIppStatus( ipps.ippsFFTGetSize_R_32f( order, flag, hint, out sizeSpec, out sizeInit, out sizeBuf ) );

			// A size of zero leaves the pointer as IntPtr.Zero instead of allocating.
			pSpec = sizeSpec == 0 ? IntPtr.Zero : Marshal.AllocHGlobal( sizeSpec );
			pInit = sizeInit == 0 ? IntPtr.Zero : Marshal.AllocHGlobal( sizeInit );

			try
			{
				ipps.CheckIppStatus( ipps.ippsFFTInit_R_32f( out pFFTSpec, order, flag, hint, pSpec, pInit ) );
			}
			catch
			{
				Marshal.FreeHGlobal( pSpec );
				Marshal.FreeHGlobal( pInit );
				// Suppressing finalization keeps the finalizer from freeing these blocks a second
				// time after they are released here.
				GC.SuppressFinalize( this );
				throw;
			}

			pBuffer = sizeBuf == 0 ? IntPtr.Zero : Marshal.AllocHGlobal( sizeBuf );
		}

		/// <summary>
		/// FreeHGlobal does nothing for IntPtr.Zero, so blocks that were never allocated need no
		/// special case.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Marshal.FreeHGlobal( pSpec );
			Marshal.FreeHGlobal( pInit );
			Marshal.FreeHGlobal( pBuffer );
			base.Dispose( disposing );
		}

		public override void Calculate( IntPtr pSrc, IntPtr pDst )
		{
			ThrowIfDisposed();
			// pDst receives the packed CCS output.
			ipps.CheckIppStatus( ipps.ippsFFTFwd_RToCCS_32f( pSrc, pDst, pFFTSpec, pBuffer ) );
		}
	}
}

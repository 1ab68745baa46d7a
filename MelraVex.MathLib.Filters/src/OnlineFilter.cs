/*
 * Streams samples through a rudimentary filter across successive calls, keeping the filter state
 * between them. Only the first call after construction or Reset primes the state over a transient
 * zone, using real samples before the first block or left extrapolation; later calls simply
 * continue the stream. A running sample count gives the current index and time, where time is that
 * index minus timeDelay, and one output is produced per input.
 */
using MelraVex.MathLib.Common;

namespace MelraVex.MathLib.Filters {
	public class OnlineFilter<TSrcVal, TDstVal> : IOnlineFilter<TSrcVal, TDstVal> {
		public const int MinReadBufferLength = 100;
		private long currentScrIndex = 0;
		private double timeDelay = 0;
		private bool resetFlag = true;
		private int readBufferLength = 1000;

		private IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter;
		private ILeftExtrapolator<TSrcVal> leftExtrapolator;
		TSrcVal[] readBuffer;

		public double TimeDelay => timeDelay;

		public int LengthOfTrueSrcData_Left { get; set; }

		public double DstStep => 1;

		public double DstStartTime => -timeDelay;

		public long ScrIndex => currentScrIndex;

		public long DstIndex => currentScrIndex;

		public double DstTime => currentScrIndex - timeDelay;

		public Common.ILeftExtrapolator<TSrcVal> LeftExtrapolator {
			get { return leftExtrapolator; }
			set { leftExtrapolator = value; }
		}

		public int LengthOfTransientZone { get; set; }

		public int ReadBufferLength {
			get { return readBufferLength; }
			set {
				if (value != readBufferLength) {
					if (value <= MinReadBufferLength)
						throw new System.InvalidOperationException();
					readBufferLength = value;
					readBuffer = new TSrcVal[readBufferLength];
				}
			}
		}

		protected void Init(IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter, double timeDelay, ILeftExtrapolator<TSrcVal> leftExtrapolator) {
			this.rudimentaryFilter = rudimentaryFilter;
			this.timeDelay = timeDelay;
			this.leftExtrapolator = leftExtrapolator;
			readBuffer = new TSrcVal[readBufferLength];
		}// Init

		#region IOnlineFilter<TSrcVal,TDstVal> Members

		protected OnlineFilter() { }
		public OnlineFilter(IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter, double timeDelay, ILeftExtrapolator<TSrcVal> leftExtrapolator) {
			Init(rudimentaryFilter, timeDelay, leftExtrapolator);
		}//OnlineFilter

		/// <summary>
		/// Only marks the next call to prime again; the rudimentary filter and the sample counter
		/// are left as they are.
		/// </summary>
		public void Reset() {
			resetFlag = true;
		}

		public int DoFilter(TSrcVal[] srcData, TDstVal[] dstData) {
			return DoFilter(srcData, dstData, 0, 0, srcData.Length);
		}

		public int DoFilter(TSrcVal[] srcData, TDstVal[] dstData, int srcIndex, int count) {
			return DoFilter(srcData, dstData, srcIndex, 0, count);
		}


		public int DoFilter(TSrcVal[] srcData, TDstVal[] dstData, int srcIndex, int dstIndex, int count) {
			if (resetFlag) {
				// No real data after the block is used for priming, hence the right length of 0.
				FilteringHelper.MuteFilteringOfTransientZone(rudimentaryFilter, leftExtrapolator, LengthOfTransientZone, LengthOfTrueSrcData_Left, 0, readBuffer, srcData, srcIndex, count);
				resetFlag = false;
			}

			rudimentaryFilter.DoFilter(srcData, dstData, srcIndex, dstIndex, count);
			currentScrIndex += count;
			return count;
		}

		public int DoFilter(ReadDelegate<TSrcVal> srcData, TDstVal[] dstData, long srcIndex, int count) {
			return DoFilter(srcData, dstData, srcIndex, 0, count);
		}

		public int DoFilter(ReadDelegate<TSrcVal> srcData, TDstVal[] dstData, long srcIndex, int dstIndex, int count) {
			if (resetFlag) {
				FilteringHelper.MuteFilteringOfTransientZone(rudimentaryFilter, leftExtrapolator, LengthOfTransientZone, LengthOfTrueSrcData_Left, 0, readBuffer, srcData, srcIndex, count);
				resetFlag = false;
			}
			int resCnt = 0;
			// Reads the source in chunks of at most readBufferLength through readBuffer; with
			// count 2500 and 1000 per chunk, the reads ask for 1000, 1000 and 500.
			int cnt = readBufferLength;
			int numberForRead = count;
			while (numberForRead > 0) {
				if (cnt > numberForRead)
					cnt = numberForRead;
				int readCnt = srcData(srcIndex, readBuffer, 0, cnt);
				rudimentaryFilter.DoFilter(readBuffer, dstData, 0, dstIndex, readCnt);
				resCnt += readCnt;
				currentScrIndex += readCnt;
				srcIndex += readCnt;
				dstIndex += readCnt;
				// A short read means the source has ended, so the loop stops; if the second read
				// above returned 700, the call returns 1700.
				numberForRead = readCnt < cnt ? 0 : numberForRead - readCnt;
			}
			return resCnt;
		}

		public int GetSufficientDstLength(int srcLength) {
			return srcLength;
		}
		#endregion
	}
}

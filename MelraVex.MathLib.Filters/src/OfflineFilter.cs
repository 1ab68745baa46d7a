/*
 * Filters a finite block in one call with a rudimentary online filter, starting every call from a
 * fresh filter state. The state is first primed over a transient zone made of real samples before
 * the block, or of left extrapolation where those run out. The block is then filtered with its
 * first timeShift samples skipped, and the last timeShift outputs come from real samples after the
 * block or from right extrapolation. readBuffer is scratch for both edge steps and is allocated by
 * Init, which must run before filtering.
 */
namespace MelraVex.MathLib.Filters {
	/// <summary>
	/// <para>Класс задает интерфейс фильтра, работающего с тактовой частотой регистрации.</para>
	/// <para>
	/// В отличие от <see cref="IRudimentaryOnlineFilter&lt;TSrcVal, TDstVal>"/> имеет задержку вывода данных, зависящую от своих характеристик. Поэтому имеет смысл говорить о 
	/// входных значениях у выходных, которые вычисляются по данному алгоритму, но в общем случае сдвинуты по оси времени.
	/// </para>
	/// </summary>
	public class OfflineFilter<TSrcVal, TDstVal> : IOfflineFilter<TSrcVal, TDstVal> {
		/// <summary>
		/// ReadBufferLength must be strictly greater than this, so 100 itself is rejected.
		/// </summary>
		public const int MinReadBufferLength = 100;
		protected double timeDelay = 0;
		protected int timeShift = 0;
		protected IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter;
		protected Common.ILeftExtrapolator<TSrcVal> leftExtrapolator;
		protected Common.IRightExtrapolator<TSrcVal> rightExtrapolator;
		protected TSrcVal[] readBuffer;
		protected int readBufferLength = 1000;

		public double TimeDelay {
			get { return timeDelay; }
			set { timeDelay = value; }
		}

		public int TimeShift {
			get { return timeShift; }
			set { timeShift = value; }
		}

		public IRudimentaryOnlineFilter<TSrcVal, TDstVal> RudimentaryFilter {
			get { return rudimentaryFilter; }
			set { rudimentaryFilter = value; }
		}

		/// <summary>
		/// Number of real samples before the block that priming may use before it falls back to the
		/// left extrapolator.
		/// </summary>
		public int LengthOfTrueSrcData_Left { get; set; }

		/// <summary>
		/// Number of real samples after the block used for the last timeShift outputs before the
		/// right extrapolator takes over.
		/// </summary>
		public int LengthOfTrueSrcData_Right { get; set; }

		public double DstStep => 1;

		public double DstStartTime => -timeDelay;

		public Common.ILeftExtrapolator<TSrcVal> LeftExtrapolator {
			get { return leftExtrapolator; }
			set { leftExtrapolator = value; }
		}

		public Common.IRightExtrapolator<TSrcVal> RightExtrapolator {
			get { return rightExtrapolator; }
			set { rightExtrapolator = value; }
		}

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

		/// <summary>
		/// Number of samples fed through DoMuteFilter to prime the filter state; zero skips
		/// priming.
		/// </summary>
		public int LengthOfTransientZone { get; set; }

		protected void Init(IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter,
			double timeDelay, int timeShift, Common.ILeftExtrapolator<TSrcVal> leftExtrapolator, Common.IRightExtrapolator<TSrcVal> rightExtrapolator) {
			this.rudimentaryFilter = rudimentaryFilter;
			this.timeDelay = timeDelay;
			this.timeShift = timeShift;
			this.leftExtrapolator = leftExtrapolator;
			this.rightExtrapolator = rightExtrapolator;
			readBuffer = new TSrcVal[readBufferLength];
		}// Init

		#region IOfflineFilter<TSrcVal,TDstVal> Members

		protected OfflineFilter() { }
		public OfflineFilter(IRudimentaryOnlineFilter<TSrcVal, TDstVal> rudimentaryFilter,
			double timeDelay, int timeShift, Common.ILeftExtrapolator<TSrcVal> leftExtrapolator, Common.IRightExtrapolator<TSrcVal> rightExtrapolator) {
			Init(rudimentaryFilter, timeDelay, timeShift, leftExtrapolator, rightExtrapolator);
		}//OfflineFilter

		public int DoFilter(TSrcVal[] srcData, TDstVal[] dstData) {
			return DoFilter(srcData, dstData, 0, 0, srcData.Length);
		}

		public int DoFilter(TSrcVal[] srcData, TDstVal[] dstData, int srcIndex, int count) {
			return DoFilter(srcData, dstData, srcIndex, 0, count);
		}

		public int DoFilter(TSrcVal[] srcData, TDstVal[] dstData, int srcIndex, int dstIndex, int count) {
			rudimentaryFilter.Reset();

			// Outputs are shifted left by timeShift: with count 10 and timeShift 3, cnt is 7,
			// dst[0..6] come from src[3..9] and dst[7..9] from src[10..12] or their extrapolation,
			// so count outputs are written in all.
			int cnt = count - timeShift;

			// The skipped timeShift samples lie inside the block, so they count as extra real data
			// on the left of the shifted start.
			FilteringHelper.MuteFilteringOfTransientZone(rudimentaryFilter, leftExtrapolator, LengthOfTransientZone, LengthOfTrueSrcData_Left + timeShift, LengthOfTrueSrcData_Right, readBuffer, srcData, srcIndex + timeShift, cnt);
			rudimentaryFilter.DoFilter(srcData, dstData, srcIndex + timeShift, dstIndex, cnt);
			FilteringHelper.FilteringOfRightExtrapolation(rudimentaryFilter, rightExtrapolator, LengthOfTrueSrcData_Left, LengthOfTrueSrcData_Right, readBuffer, srcData, srcIndex, count, dstData, dstIndex + cnt, timeShift);
			return count;
		}

		public int DoFilter(Common.ReadDelegate<TSrcVal> srcData, TDstVal[] dstData, long srcIndex, int count) {
			return DoFilter(srcData, dstData, srcIndex, 0, count);
		}

		public int DoFilter(Common.ReadDelegate<TSrcVal> srcData, TDstVal[] dstData, long srcIndex, int dstIndex, int count) {
			return 0;
		}

		public int GetSufficientDstLength(int srcLength) {
			return srcLength;
		}
		#endregion
	}
}

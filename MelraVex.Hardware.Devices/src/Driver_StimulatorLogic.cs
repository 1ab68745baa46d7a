/*
 * Immutable capability descriptors for stimulators, built by composition. Each standalone
 * *StateCapabilities class carries one group of limits, and the classes under Sum items flatten
 * these groups into one object by constructor chaining. ImpulseStimulatorCapabilities copies a
 * StimulatorCapabilities and adds impulse-duration limits, CurrentStimulatorCapabilities adds
 * current limits, CurrentStimulatorExtCapabilities adds paired-pulse and train limits, and
 * PatternStimulatorCapabilities adds nothing. Each layer copies field values out of its source
 * objects at construction and keeps no reference to those objects themselves.
 */
using System;
using MelraVex.Hardware.Common;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Devices
{
	#region UsbFrameNumberPulserCapabilities

	/// <summary>
	/// Plain holder of three values set once in the constructor; nothing here checks their ranges.
	/// </summary>
	public class UsbFrameNumberPulserCapabilities
	{
		public readonly double SofToPulseDelay;

		public readonly int StimuleIndex;

		public readonly int SyncOutLineNumber;

		public UsbFrameNumberPulserCapabilities(double SofToPulseDelay, int StimuleIndex, int SyncOutLineNumber)
		{
			this.SofToPulseDelay = SofToPulseDelay;
			this.StimuleIndex = StimuleIndex;
			this.SyncOutLineNumber = SyncOutLineNumber;
		}
	}

	#endregion

	#region StimulatorCapabilities

	/// <summary>
	/// Base limits shared by every stimulator kind. All fields are readonly and are set only by one
	/// of the two constructors below.
	/// </summary>
	public class StimulatorCapabilities
	{
		public readonly int SyncOutLineNumber;

		/// <summary>
		/// Номера поддерживаемых для данного стимулятора входов синхронизации.
		/// </summary>
		public readonly ReadOnlyCollection<int> SupportedSyncInLinesNumbers;

		public readonly int StimulsCountMax;

		/// <summary>
		/// The SynchronousDelay fields form a range with a step. They are stored without checking
		/// that Min is at most Max or that Step is positive.
		/// </summary>
		public readonly double SynchronousDelayMin;

		public readonly double SynchronousDelayMax;

		public readonly double SynchronousDelayStep;

		/// <summary>
		/// Минимальный поддерживаемый интервал генерации стимула (импульса)
		/// </summary>
		public readonly double StimulationPeriodMin;

		/// <summary>
		/// Максимальный поддерживаемый интервал генерации стимула (импульса)
		/// </summary>
		public readonly double StimulationPeriodMax;

		/// <summary>
		/// Шаг, с которым можно перебирать временной интервал между двумя последовательно генерируемыми стимулами
		/// </summary>
		public readonly double StimulationPeriodStep;

		public readonly int StimuleIndex;

		/// <summary>
		/// Признак, может ли данный стимул генерироваться неограниченно долго или должно быть конкретное количество стимулов
		/// </summary>
		public readonly bool SupportEndlessStimulation;

		/// <summary>
		/// Признак, может ли данный стимул генерироваться конкретное количество стимулов
		/// </summary>
		public readonly bool SupportQuantityStimulation;

		/// <exception cref="ArgumentException">Если SupportQuantityStimulation=false и |StimulsCountMax|>0.</exception>
		public StimulatorCapabilities(int StimulsCountMax, double StimulationPeriodMin, double StimulationPeriodMax, double StimulationPeriodStep, int StimuleIndex,
			bool SupportEndlessStimulation, bool SupportQuantityStimulation,
			int SyncOutLineNumber, ReadOnlyCollection<int> SupportedSyncInLinesNumbers, double SynchronousDelayMin, double SynchronousDelayMax, double SynchronousDelayStep)
		{
			// The only validation in this file: a stimulator that cannot produce a fixed count
			// must report StimulsCountMax 0. For example, StimulsCountMax 5 with
			// SupportQuantityStimulation false throws, while 0 with false, or 5 with true, passes.
			// SupportEndlessStimulation plays no part in the check.
			if (!SupportQuantityStimulation && StimulsCountMax != 0)
				throw new ArgumentException();

			// Parameters arrive in a different order from the field declarations, so positional
			// callers must follow the constructor signature, not the field list.
			this.StimulsCountMax = StimulsCountMax;
			this.StimulationPeriodMin = StimulationPeriodMin;
			this.StimulationPeriodMax = StimulationPeriodMax;
			this.StimulationPeriodStep = StimulationPeriodStep;
			this.StimuleIndex = StimuleIndex;
			this.SupportEndlessStimulation = SupportEndlessStimulation;
			this.SupportQuantityStimulation = SupportQuantityStimulation;

			this.SyncOutLineNumber = SyncOutLineNumber;
			// The collection reference is stored as given, with no null check and no copy.
			this.SupportedSyncInLinesNumbers = SupportedSyncInLinesNumbers;
			this.SynchronousDelayMin = SynchronousDelayMin;
			this.SynchronousDelayMax = SynchronousDelayMax;
			this.SynchronousDelayStep = SynchronousDelayStep;
		}

		/// <summary>
		/// Copy constructor used by the derived classes. It copies every field and skips the check
		/// above, which still holds because the source was built through one of these two
		/// constructors. SupportedSyncInLinesNumbers is shared with the source, not cloned.
		/// </summary>
		public StimulatorCapabilities(StimulatorCapabilities stimulatorCapabilities)
		{
			StimulsCountMax = stimulatorCapabilities.StimulsCountMax;
			StimulationPeriodMin = stimulatorCapabilities.StimulationPeriodMin;
			StimulationPeriodMax = stimulatorCapabilities.StimulationPeriodMax;
			StimulationPeriodStep = stimulatorCapabilities.StimulationPeriodStep;
			StimuleIndex = stimulatorCapabilities.StimuleIndex;
			SupportEndlessStimulation = stimulatorCapabilities.SupportEndlessStimulation;
			SupportQuantityStimulation = stimulatorCapabilities.SupportQuantityStimulation;
			SyncOutLineNumber = stimulatorCapabilities.SyncOutLineNumber;
			SupportedSyncInLinesNumbers = stimulatorCapabilities.SupportedSyncInLinesNumbers;
			SynchronousDelayMin = stimulatorCapabilities.SynchronousDelayMin;
			SynchronousDelayMax = stimulatorCapabilities.SynchronousDelayMax;
			SynchronousDelayStep = stimulatorCapabilities.SynchronousDelayStep;
		}
	}

	#endregion

	#region StimulatorCapabilitiesExt items

	#region ImpulseStimulatorStateCapabilities

	/// <summary>
	/// Impulse-duration limits kept as a separate group so they can be merged into
	/// ImpulseStimulatorCapabilities and its subclasses.
	/// </summary>
	public class ImpulseStimulatorStateCapabilities
	{
		public readonly double ImpulseDurationMin;

		public readonly double ImpulseDurationMax;

		public readonly Int32 ImpulseDurationLevelsCount;

		public ImpulseStimulatorStateCapabilities(double ImpulseDurationMin, double ImpulseDurationMax, Int32 ImpulseDurationLevelsCount)
		{
			this.ImpulseDurationMin = ImpulseDurationMin;
			this.ImpulseDurationMax = ImpulseDurationMax;
			this.ImpulseDurationLevelsCount = ImpulseDurationLevelsCount;
		}
	}

	#endregion

	#region CurrentStimulatorStateCapabilities

	/// <summary>
	/// Current-output limits that are merged into CurrentStimulatorCapabilities.
	/// </summary>
	public class CurrentStimulatorStateCapabilities
	{
		/// <summary>
		/// Минимальная возможная величина тока одного выхода
		/// </summary>
		public readonly double ValueMin;

		/// <summary>
		/// Максимальная возможная величина тока одного выхода
		/// </summary>
		public readonly double ValueMax;

		public readonly Int32 ValueLevelsCount;

		public readonly double AverageCurrentMax;

		/// <summary>
		/// Максимальное количество возможных каналов с током (выходов)
		/// </summary>
		public readonly Int32 OutputCount;

		public readonly double MinIntervalBetweenPulse;

		/// <summary>
		/// Passed through unchanged; these classes never call or inspect it.
		/// </summary>
		public readonly StimulationCheckPowerLimitation CheckPowerLimitation;

		/// <summary>
		/// MinIntervalBetweenPulse comes first in the parameter list although it is declared later
		/// among the fields, so positional arguments must follow this order.
		/// </summary>
		public CurrentStimulatorStateCapabilities(double MinIntervalBetweenPulse, double ValueMin, double ValueMax, Int32 ValueLevelsCount, double AverageCurrentMax, Int32 OutputCount,
			StimulationCheckPowerLimitation CheckPowerLimitation)
		{
			this.MinIntervalBetweenPulse = MinIntervalBetweenPulse;
			this.ValueMin = ValueMin;
			this.ValueMax = ValueMax;
			this.ValueLevelsCount = ValueLevelsCount;
			this.AverageCurrentMax = AverageCurrentMax;
			this.OutputCount = OutputCount;

			this.CheckPowerLimitation = CheckPowerLimitation;
		}
	}

	#endregion

	#region CurrentStimulatorStateExtCapabilities

	/// <summary>
	/// Paired-pulse and train limits merged into CurrentStimulatorExtCapabilities. Like the other
	/// state groups, it stores its arguments unchanged.
	/// </summary>
	public class CurrentStimulatorStateExtCapabilities
	{
		public readonly double AdditionalPulseIntervalMin;

		public readonly double AdditionalPulseIntervalMax;

		public readonly Int32 AdditionalPulseIntervalLevelsCount;

		public readonly double TrainPulseIntervalMin;

		public readonly double TrainPulseIntervalMax;

		public readonly Int32 TrainPulseIntervalLevelsCount;

		public readonly Int32 TrainPulseCountMax;

		public readonly double TrainMinIntervalBetweenPulse;

		public readonly StimulationCheckPowerLimitationDoublePulsed CheckPowerLimitationDoublePulsed;

		public readonly StimulationCheckPowerLimitationTrain CheckPowerLimitationTrain;

		public readonly Int32 AdditionalStimuleIndex;

		/// <summary>
		/// Stores every argument unchanged; no ordering between the Min and Max pairs is checked.
		/// </summary>
		public CurrentStimulatorStateExtCapabilities(double AdditionalPulseIntervalMin, double AdditionalPulseIntervalMax, Int32 AdditionalPulseIntervalLevelsCount,
			double TrainPulseIntervalMin, double TrainPulseIntervalMax, Int32 TrainPulseIntervalLevelsCount,
			Int32 TrainPulseCountMax, double TrainMinIntervalBetweenPulse, StimulationCheckPowerLimitationDoublePulsed CheckPowerLimitationDoublePulsed,
			StimulationCheckPowerLimitationTrain CheckPowerLimitationTrain, Int32 AdditionalStimuleIndex)
		{
			this.AdditionalPulseIntervalMin = AdditionalPulseIntervalMin;
			this.AdditionalPulseIntervalMax = AdditionalPulseIntervalMax;
			this.AdditionalPulseIntervalLevelsCount = AdditionalPulseIntervalLevelsCount;
			this.TrainPulseIntervalMin = TrainPulseIntervalMin;
			this.TrainPulseIntervalMax = TrainPulseIntervalMax;
			this.TrainPulseIntervalLevelsCount = TrainPulseIntervalLevelsCount;
			this.TrainPulseCountMax = TrainPulseCountMax;
			this.TrainMinIntervalBetweenPulse = TrainMinIntervalBetweenPulse;

			this.CheckPowerLimitationDoublePulsed = CheckPowerLimitationDoublePulsed;
			this.CheckPowerLimitationTrain = CheckPowerLimitationTrain;
			this.AdditionalStimuleIndex = AdditionalStimuleIndex;
		}
	}

	#endregion

	#region Sum items

	/// <summary>
	/// Flattened view: the base copy constructor fills the common limits, then the three impulse
	/// fields are copied from the state object, which is not kept.
	/// </summary>
	public class ImpulseStimulatorCapabilities : StimulatorCapabilities
	{
		public readonly double ImpulseDurationMin;

		public readonly double ImpulseDurationMax;

		public readonly Int32 ImpulseDurationLevelsCount;

		/// <summary>
		/// A null for either argument fails with NullReferenceException, since both are
		/// dereferenced without a check.
		/// </summary>
		public ImpulseStimulatorCapabilities(StimulatorCapabilities stimulatorCapabilities, ImpulseStimulatorStateCapabilities impulseStimulatorStateCapabilities)
			: base(stimulatorCapabilities)
		{
			this.ImpulseDurationMin = impulseStimulatorStateCapabilities.ImpulseDurationMin;
			this.ImpulseDurationMax = impulseStimulatorStateCapabilities.ImpulseDurationMax;
			this.ImpulseDurationLevelsCount = impulseStimulatorStateCapabilities.ImpulseDurationLevelsCount;
		}
	}

	/// <summary>
	/// Extends the impulse layer: the chained base call fills the common and impulse fields before
	/// the current fields are copied here. These fields repeat those of
	/// CurrentStimulatorStateCapabilities one for one.
	/// </summary>
	public class CurrentStimulatorCapabilities : ImpulseStimulatorCapabilities
	{
		/// <summary>
		/// Минимальная возможная величина тока одного выхода
		/// </summary>
		public readonly double ValueMin;

		/// <summary>
		/// Максимальная возможная величина тока одного выхода
		/// </summary>
		public readonly double ValueMax;

		public readonly Int32 ValueLevelsCount;

		public readonly double AverageCurrentMax;

		/// <summary>
		/// Максимальное количество возможных каналов с током (выходов)
		/// </summary>
		public readonly Int32 OutputCount;

		public readonly double MinIntervalBetweenPulse;

		public readonly StimulationCheckPowerLimitation CheckPowerLimitation;

		/// <summary>
		/// All three arguments are dereferenced during construction, so none may be null.
		/// </summary>
		public CurrentStimulatorCapabilities(StimulatorCapabilities stimulatorCapabilities, ImpulseStimulatorStateCapabilities impulseStimulatorStateCapabilities,
			CurrentStimulatorStateCapabilities currentStimulatorStateCapabilities)
			: base(stimulatorCapabilities, impulseStimulatorStateCapabilities)
		{
			this.MinIntervalBetweenPulse = currentStimulatorStateCapabilities.MinIntervalBetweenPulse;
			this.ValueMin = currentStimulatorStateCapabilities.ValueMin;
			this.ValueMax = currentStimulatorStateCapabilities.ValueMax;
			this.ValueLevelsCount = currentStimulatorStateCapabilities.ValueLevelsCount;
			this.AverageCurrentMax = currentStimulatorStateCapabilities.AverageCurrentMax;
			this.OutputCount = currentStimulatorStateCapabilities.OutputCount;

			this.CheckPowerLimitation = currentStimulatorStateCapabilities.CheckPowerLimitation;
		}
	}

	/// <summary>
	/// Top of the chain: four source objects feed three base constructors in turn. The paired-pulse
	/// and train fields are then copied from the last argument, whose parameter name echoes this
	/// class but whose type is CurrentStimulatorStateExtCapabilities.
	/// </summary>
	public class CurrentStimulatorExtCapabilities : CurrentStimulatorCapabilities
	{
		public readonly double AdditionalPulseIntervalMin;

		public readonly double AdditionalPulseIntervalMax;

		public readonly Int32 AdditionalPulseIntervalLevelsCount;

		public readonly double TrainPulseIntervalMin;

		public readonly double TrainPulseIntervalMax;

		public readonly Int32 TrainPulseIntervalLevelsCount;

		public readonly Int32 TrainPulseCountMax;

		public readonly double TrainMinIntervalBetweenPulse;

		public readonly StimulationCheckPowerLimitationDoublePulsed CheckPowerLimitationDoublePulsed;

		public readonly StimulationCheckPowerLimitationTrain CheckPowerLimitationTrain;

		public readonly Int32 AdditionalStimuleIndex;

		/// <summary>
		/// Each of the four arguments must be non-null for the same reason as in the base
		/// constructors.
		/// </summary>
		public CurrentStimulatorExtCapabilities(StimulatorCapabilities stimulatorCapabilities, ImpulseStimulatorStateCapabilities impulseStimulatorStateCapabilities,
			CurrentStimulatorStateCapabilities currentStimulatorStateCapabilities,
			CurrentStimulatorStateExtCapabilities currentStimulatorExtCapabilities_)
			: base(stimulatorCapabilities, impulseStimulatorStateCapabilities, currentStimulatorStateCapabilities)
		{
			this.AdditionalPulseIntervalMin = currentStimulatorExtCapabilities_.AdditionalPulseIntervalMin;
			this.AdditionalPulseIntervalMax = currentStimulatorExtCapabilities_.AdditionalPulseIntervalMax;
			this.AdditionalPulseIntervalLevelsCount = currentStimulatorExtCapabilities_.AdditionalPulseIntervalLevelsCount;
			this.TrainPulseIntervalMin = currentStimulatorExtCapabilities_.TrainPulseIntervalMin;
			this.TrainPulseIntervalMax = currentStimulatorExtCapabilities_.TrainPulseIntervalMax;
			this.TrainPulseIntervalLevelsCount = currentStimulatorExtCapabilities_.TrainPulseIntervalLevelsCount;
			this.TrainPulseCountMax = currentStimulatorExtCapabilities_.TrainPulseCountMax;
			this.TrainMinIntervalBetweenPulse = currentStimulatorExtCapabilities_.TrainMinIntervalBetweenPulse;

			this.CheckPowerLimitationDoublePulsed = currentStimulatorExtCapabilities_.CheckPowerLimitationDoublePulsed;
			this.CheckPowerLimitationTrain = currentStimulatorExtCapabilities_.CheckPowerLimitationTrain;
			this.AdditionalStimuleIndex = currentStimulatorExtCapabilities_.AdditionalStimuleIndex;
		}
	}

	/// <summary>
	/// Adds no fields; it only gives the common limits a distinct type.
	/// </summary>
	public class PatternStimulatorCapabilities : StimulatorCapabilities
	{
		public PatternStimulatorCapabilities(StimulatorCapabilities stimulatorCapabilities)
			: base(stimulatorCapabilities)
		{
		}
	}

	#endregion

	#endregion
}

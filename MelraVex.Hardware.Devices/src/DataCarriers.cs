using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Net;
using System.Numerics;
using System.Threading;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Режим АЦП: частота опроса (Гц) и индексы опрашиваемых каналов; null - опрашиваются активные каналы.
	/// </summary>
	public class AdcModeDescription
	{
		public readonly float Frequence;
		public readonly ReadOnlyCollection<int> ChannelsIndexes;

		public AdcModeDescription(float frequence, ReadOnlyCollection<int> channelsIndexes = null)
		{
			Frequence = frequence;
			ChannelsIndexes = channelsIndexes;
		}

		public override string ToString()
		{
			return ChannelsIndexes == null ? string.Format("{0} Hz", Frequence) : string.Format("{0} Hz ({1} channels)", Frequence, ChannelsIndexes.Count);
		}
	}

	/// <summary>
	/// Отметка события (стимула) в блоке данных: индекс канала событий и смещение от начала блока в секундах.
	/// </summary>
	public struct StimulusInfo
	{
		public int Index;
		public double Offset;
	}

	/// <summary>
	/// Событие, переданное вместе с отсчётами: индекс канала событий и смещение от начала блока в секундах.
	/// </summary>
	public struct SampleEventInfo
	{
		public int Index;
		public double Offset;
	}

	public class AmplifierMonitoringData
	{
		public SamplesEventsCallbackArgs Data;
	}

	public class AmplifierMonitoringDataOld
	{
		public SamplesStimulsDataEventArgs Data;
	}

	/// <summary>
	/// Импеданс электродов (Ом); null - значение для электрода не получено.
	/// </summary>
	public class AmplifierImpedanceData
	{
		public float?[] Data;
	}

	public class AmplifierImpedanceComplexData
	{
		public Complex?[] Data;
	}

	public class AmplifierImpedanceDataDateTime
	{
		public float?[] Data;
		public DateTime MeasureDateTime;
	}

	/// <summary>
	/// Импеданс, измеренный во время мониторинга.
	/// </summary>
	public class MonitoringImpedanceData
	{
		public float?[] Data;
	}

	[Obsolete]
	public class MonitoringDateAsyncCallbackArgs : AsyncCallbackArgs
	{
		public SamplesEventsCallbackArgs Data;
		public MonitoringDateAsyncCallbackArgs(CancellationToken cancellationToken) : base(cancellationToken) { }
	}

	[Obsolete]
	public class MonitoringImpedanceAsyncCallbackArgs : AsyncCallbackArgs
	{
		public float?[] Data;
		public MonitoringImpedanceAsyncCallbackArgs(CancellationToken cancellationToken) : base(cancellationToken) { }
	}

	[Obsolete]
	public class ImpedanceDataDateTimeAsyncCallbackArgs : AsyncCallbackArgs
	{
		public float?[] Data;
		public DateTime MeasureDateTime;
		public ImpedanceDataDateTimeAsyncCallbackArgs(CancellationToken cancellationToken) : base(cancellationToken) { }
	}

	public class ControlPanelData
	{
		public readonly ControlPanelItemId ItemId;
		public readonly ControlPanelItemAction ItemAction;

		public ControlPanelData(ControlPanelItemId itemId, ControlPanelItemAction itemAction)
		{
			ItemId = itemId;
			ItemAction = itemAction;
		}
	}

	public class CurrentExamInfo
	{
		public int Number;
		public bool IsBegined;
		public DateTime? DeferredStartDateTime;
		public DateTime? AutoStopDateTime;
	}

	public class CurrentExamState
	{
	}

	/// <summary>
	/// Шаблон исследования: конфигурация регистрации и дополнительные данные пользователя (может быть null).
	/// </summary>
	public class ExamTemplate
	{
		public readonly IAmplifierMonitoringCfg AmplifierCfg;
		public readonly byte[] Payload;

		public ExamTemplate(IAmplifierMonitoringCfg amplifierCfg, byte[] payload)
		{
			AmplifierCfg = amplifierCfg;
			Payload = payload;
		}
	}

	public class RecordPortionBeginInfo
	{
		public string DbgText;
		public string DeviceSerialNumber;
		public DateTime RecStartDateTime;
	}

	public class RecordPortionEndInfo
	{
		public string DbgText;
		public RecordPortionEndCause EndCause;
	}

	public class RecordingInfo
	{
	}

	public class RecordingStopInformation
	{
	}

	public class DeferredRecordingStartParams
	{
	}

	/// <summary>
	/// Ответ сетевого устройства при перечислении (или сообщение о его пропаже).
	/// </summary>
	public class NetDeviceEnumerationHandlerArgs : EventArgs
	{
		public ushort DeviceTypeId;
		public string DeviceSerialNumber;
		public IPEndPoint DeviceIPEndPoint;
		public IPAddress LocalAddress;
		public bool DeviceIsRemoved;
		public ArraySegment<byte> Detail;
	}

	/// <summary>
	/// Размер в пикселах.
	/// </summary>
	public struct XY
	{
		public int X;
		public int Y;

		public XY(int x, int y)
		{
			X = x;
			Y = y;
		}

		public static implicit operator Size(XY xy) { return new Size(xy.X, xy.Y); }
	}

	/// <summary>
	/// Прямоугольник в пикселах.
	/// </summary>
	public struct RectXY
	{
		public int X;
		public int Y;
		public int Width;
		public int Height;

		public static implicit operator RectXY(Rectangle r) { return new RectXY { X = r.X, Y = r.Y, Width = r.Width, Height = r.Height }; }
	}

	[Obsolete("В новых разработках необходимо использовать IControlPanel")]
	public class ButtonStateChangeEventArgs : EventArgs
	{
	}

	[Obsolete("В новых разработках необходимо использовать IControlPanel")]
	public class EncoderStateChangeEventArgs : EventArgs
	{
	}

	public class DebugMsgEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Описание мониторинга для MonitoringControl: базовая частота опроса, имена, делители частоты и масштабы
	/// (единиц на мм) отображаемых каналов, число каналов событий.
	/// </summary>
	public class DbgMonitoringCfg
	{
		public readonly double SamplesRate;
		public readonly ReadOnlyCollection<string> ChannelsNames;
		public readonly ReadOnlyCollection<uint> ChannelsFreqDividers;
		public readonly ReadOnlyCollection<float> ChannelsScales;
		public readonly int EventChannelsCount;

		public DbgMonitoringCfg(double samplesRate, ReadOnlyCollection<string> channelsNames, ReadOnlyCollection<uint> channelsFreqDividers, ReadOnlyCollection<float> channelsScales, int eventChannelsCount)
		{
			SamplesRate = samplesRate;
			ChannelsNames = channelsNames;
			ChannelsFreqDividers = channelsFreqDividers;
			ChannelsScales = channelsScales;
			EventChannelsCount = eventChannelsCount;
		}
	}
}

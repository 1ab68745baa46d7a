using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelraVex.Common;
using MelraVex.Prototype.DataModel;

namespace MelraVex.Curves
{
	/// <summary>
	/// Writing mode of the online data: monitoring only shows it, writing stores it.
	/// </summary>
	public enum CurveWriteMode
	{
		Monitoring,
		Writing
	}

	/// <summary>
	/// A normal curve holds recorded samples; a virtual one is computed and takes no device data.
	/// </summary>
	public enum CurveMode
	{
		Normal,
		Virtual
	}

	/// <summary>
	/// Display properties of a curve.
	/// </summary>
	[Serializable]
	public class CurveProperties : SimpleSerializedData
	{
		[Serialize]
		public string Text = "";

		[Serialize]
		public bool Inverse;

		public CurveProperties()
		{
		}

		protected CurveProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// One signal: its kind, units, sample frequency and samples.
	/// </summary>
	[Serializable]
	public class Curve : CheckupData
	{
		[Serialize]
		private CurveType type;
		[Serialize]
		private CurveSubType subType;
		[Serialize]
		private CurveUnits units;
		[Serialize]
		private CurveProperties properties;
		[Serialize]
		private float frequency;
		[Serialize]
		private double maxTime;
		[Serialize]
		private int hardwareChannel = -1;
		[Serialize]
		private CurveMode mode = CurveMode.Normal;
		[Serialize]
		private float[] samples = new float[0];

		private int count;

		public Curve(CheckupData parent)
			: base(parent)
		{
		}

		protected Curve(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			count = samples.Length;
		}

		public CurveType Type { get { return type; } set { type = value; } }

		public CurveSubType SubType { get { return subType; } set { subType = value; } }

		public CurveUnits Units { get { return units; } set { units = value; } }

		public CurveProperties Properties { get { return properties; } set { properties = value; } }

		/// <summary>
		/// Samples per second.
		/// </summary>
		public float Frequency { get { return frequency; } set { frequency = value; } }

		/// <summary>
		/// Device channel whose data the curve takes; -1: none.
		/// </summary>
		public int HardwareChannel { get { return hardwareChannel; } set { hardwareChannel = value; } }

		public CurveMode Mode { get { return mode; } set { mode = value; } }

		/// <summary>
		/// Expected duration of the curve (seconds), as given by its source.
		/// </summary>
		public double MaxTime { get { return maxTime; } set { maxTime = value; } }

		/// <summary>
		/// Duration of the written samples (seconds).
		/// </summary>
		public double Time
		{
			get { return frequency > 0 ? count / (double)frequency : 0; }
		}

		/// <summary>
		/// True when the curve is a member of a multi-curve.
		/// </summary>
		public bool IsMultiCurveItem
		{
			get { return Parent is MultiCurve; }
		}

		public long TimeToTick(double time)
		{
			return (long)Math.Round(time * frequency);
		}

		/// <summary>
		/// Copies up to count samples from the given tick into buffer; returns the number copied.
		/// </summary>
		public int Read(long tick, float[] buffer, int count)
		{
			if (tick < 0 || tick >= this.count)
				return 0;
			int n = (int)Math.Min(Math.Min(count, buffer.Length), this.count - tick);
			Array.Copy(samples, tick, buffer, 0, n);
			return n;
		}

		/// <summary>
		/// Appends the samples.
		/// </summary>
		public void Write(float[] data)
		{
			if (data == null || data.Length == 0)
				return;
			if (count + data.Length > samples.Length)
				Array.Resize(ref samples, Math.Max(count + data.Length, samples.Length * 2));
			Array.Copy(data, 0, samples, count, data.Length);
			count += data.Length;
		}

		/// <summary>
		/// Minimum and maximum of the samples between the two times; left as they are when the
		/// range holds no sample.
		/// </summary>
		public void CalcMinMax(double startTime, double endTime, ref float min, ref float max)
		{
			long first = Math.Max(0, TimeToTick(startTime));
			long last = Math.Min(count, TimeToTick(endTime));
			if (first >= last)
				return;
			min = max = samples[first];
			for (long i = first + 1; i < last; i++)
			{
				if (samples[i] < min) min = samples[i];
				if (samples[i] > max) max = samples[i];
			}
		}

		/// <summary>
		/// Online data of the curve's channel: stored when writing, only passed on when monitoring.
		/// </summary>
		public void WriteOnline(float[] buffer, CurvePoints points, double startTime, double endTime, CurveWriteMode mode)
		{
			if (mode == CurveWriteMode.Writing && buffer != null)
				Write(buffer);
		}

		public override object Clone()
		{
			Curve copy = (Curve)base.Clone();
			copy.samples = (float[])samples.Clone();
			copy.properties = properties != null ? (CurveProperties)properties.Clone() : null;
			return copy;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only the written samples are stored: the spare capacity is dropped.
			if (samples.Length != count)
				Array.Resize(ref samples, count);
			base.GetObjectData(info, context);
		}
	}

	/// <summary>
	/// A group of curves shown as one (e.g. the runs of a multi-run record).
	/// </summary>
	[Serializable]
	public class MultiCurve : CheckupData
	{
		[Serialize]
		private List<Curve> curves = new List<Curve>();

		public MultiCurve(CheckupData parent)
			: base(parent)
		{
		}

		protected MultiCurve(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public int Count
		{
			get { return curves.Count; }
		}

		public Curve this[int index]
		{
			get { return curves[index]; }
		}

		/// <summary>
		/// Appends the curve and makes this multi-curve its parent.
		/// </summary>
		public void Add(Curve curve)
		{
			curve.Parent = this;
			curves.Add(curve);
		}

		protected override void Deserialized()
		{
			base.Deserialized();
			foreach (Curve c in curves)
				c.Parent = this;
		}

		public override object Clone()
		{
			MultiCurve copy = (MultiCurve)base.Clone();
			copy.curves = new List<Curve>(curves.Count);
			foreach (Curve c in curves)
				copy.Add((Curve)c.Clone());
			return copy;
		}
	}
}

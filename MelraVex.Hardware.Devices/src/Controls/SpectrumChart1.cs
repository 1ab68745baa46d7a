using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// График амплитудного спектра от 0 до половины частоты опроса. Массив данных задаётся ссылкой
	/// (SetData) и может переписываться на месте: Update перерисовывает график. Масштаб по вертикали -
	/// максимум спектра, пока он не закреплён RecalculateScale.
	/// </summary>
	public class SpectrumChart1 : UserControl
	{
		private float[] data;
		private double samplingRate;
		private float scale;

		public SpectrumChart1()
		{
			DoubleBuffered = true;
			BackColor = Color.White;
			Name = "SpectrumChart1";
		}

		public void SetData(float[] data, double samplingRate)
		{
			this.data = data;
			this.samplingRate = samplingRate;
			Invalidate();
		}

		/// <summary>
		/// Закрепляет масштаб по текущему максимуму спектра; withoutZeroFrequency - без составляющей 0 Гц.
		/// </summary>
		public void RecalculateScale(bool withoutZeroFrequency)
		{
			scale = max(withoutZeroFrequency ? 1 : 0);
			Invalidate();
		}

		public new void Update()
		{
			Invalidate();
			base.Update();
		}

		private float max(int from)
		{
			float m = 0;
			if (data != null)
				for (int i = from; i < data.Length; i++)
					if (data[i] > m) m = data[i];
			return m;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (data == null || data.Length < 2) return;
			float s = scale > 0 ? scale : max(0);
			if (s <= 0) s = 1;
			float w = ClientSize.Width - 1, h = ClientSize.Height - 1;
			var points = new PointF[data.Length];
			for (int i = 0; i < data.Length; i++)
				points[i] = new PointF(i * w / (data.Length - 1), h - data[i] / s * h);
			e.Graphics.DrawLines(Pens.Blue, points);
			e.Graphics.DrawString(string.Format("0 - {0:G4} Hz, max {1:G4}", samplingRate / 2, s), Font, Brushes.Black, 2, 2);
		}
	}
}

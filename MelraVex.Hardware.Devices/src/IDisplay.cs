using System.Drawing;

using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Описывает интерфейс для работы с модулем вывода изображения (TFT дисплей)
	/// </summary>
	public interface IDisplay : IModule
	{
		/// <summary>
		/// включить дисплей
		/// </summary>
		void SwitchOn();

		/// <summary>
		/// выключить дисплей
		/// </summary>
		/// <param name="notOffBacklight">выключить дисплей, но не выключать питание подсветки</param>
		void SwitchOff(bool notOffBacklight = false);

		/// <summary>
		/// Яркость подсветки
		/// </summary>
		float Brightness { get; set; }

		/// <summary>
		/// Контрастность изображения
		/// </summary>
		float Contrast { get; set; }

		/// <summary>
		/// Запомнить текущий уровень яркости и контрастности
		/// </summary>
		void StoreBrightnessAndContrast();

		/// <summary>
		/// Нарисовать изображение (растянутое или сжатое) в заданном прямоугольнике 
		/// на поверхности дисплея (т.е. в окне шириной RectWidth и высотой, не менее чем
		/// RectHeight, определяемыми при вызове метода SetWindow)
		/// </summary>
		void DrawImage(Image image, Rectangle srcRect, GraphicsUnit srcUnit);

		/// <summary>
		/// Draws the source part of the image into destRect instead of the window set by SetWindow.
		/// </summary>
		void DrawImage(Image image, Rectangle srcRect, GraphicsUnit srcUnit, RectXY destRect);
		/// <summary>
		/// Размер (в пикселах) экрана дисплея
		/// </summary>
		XY CapSizeInPixels { get; }

		/// <summary>
		/// Возможно дисплей является монохромным
		/// </summary>
		bool CapIsMonochrome { get; }

		/// <summary>
		/// Число отображаемых цветов
		/// </summary>
		int CapColorsCount { get; }

		/// <summary>
		/// Число уровней яркости подсветки
		/// </summary>
		int CapBrightnessLevelsCount { get; }

		/// <summary>
		/// Число уровней контрастности
		/// </summary>
		int CapContrastLevelsCount { get; }
	}
}

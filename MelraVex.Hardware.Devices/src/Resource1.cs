using System.Drawing;
using System.Globalization;
using System.Resources;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Ресурсы сборки: строки из Resource1.resx, изображения - встроенные файлы Resources/*.png.
	/// Каждое обращение к изображению создаёт новый Bitmap.
	/// </summary>
	internal static class Resource1
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("MelraVex.Hardware.Devices.Resource1", typeof(Resource1).Assembly);
				return resourceMan;
			}
		}

		internal static CultureInfo Culture { get; set; }

		internal static string OpenError_PowerUnitNotFound { get { return ResourceManager.GetString("OpenError_PowerUnitNotFound", Culture); } }
		internal static string MalfunctionAmplifierTimeoutPackets { get { return ResourceManager.GetString("MalfunctionAmplifierTimeoutPackets", Culture); } }
		internal static string MalfunctionAmplifierTimeoutPacketsInvalid { get { return ResourceManager.GetString("MalfunctionAmplifierTimeoutPacketsInvalid", Culture); } }

		internal static Bitmap GraphPaperBrown { get { return image("GraphPaperBrown.png"); } }
		internal static Bitmap GraphPaperBrownSelected { get { return image("GraphPaperBrownSelected.png"); } }
		internal static Bitmap TestDisplayImage { get { return image("TestDisplayImage.png"); } }

		private static Bitmap image(string name)
		{
			// Bitmap, созданный из потока, требует поток на всё время жизни; копия от потока не зависит.
			using (var stream = typeof(Resource1).Assembly.GetManifestResourceStream("MelraVex.Hardware.Devices.Resources." + name))
			using (var bitmap = new Bitmap(stream))
				return new Bitmap(bitmap);
		}
	}
}

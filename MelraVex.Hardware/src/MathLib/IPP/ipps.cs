using System;
using System.Runtime.InteropServices;

namespace MelraVex.Hardware.MathLib.IPP
{
	// Спецификация Intel:"Miscellaneous Functions and Service Routines"
	/// <summary>
	/// Содержит низкоуровневые функции для обращения к IPP.
	/// </summary>
	public static class ipps
	{
		/// <summary>
		/// Every import below binds to this library name; it has to be findable on the DLL search
		/// path at the time of the first call.
		/// </summary>
		private const string dll_name = "ipps-6.0.dll";

		#region Функции формирования весовых векторов

		/// <summary>
		/// Выполняет поэлементное преобразование вектора данных в соответствии с окном - треугольник Бартлетта.
		/// </summary>
		/// <param name="pSrcDst">Указатель на входной и выходной вектор данных.</param>
		/// <param name="len">Количество элементов вектора.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsWinBartlett_32f_I( [In, Out]IntPtr pSrcDst, Int32 len );

		/// <summary>
		/// Выполняет поэлементное преобразование вектора данных в соответствии с окном - окно Блэкмана.
		/// </summary>
		/// <param name="pSrcDst">Указатель на входной и выходной вектор данных.</param>
		/// <param name="len">Количество элементов вектора.</param>
		/// <param name="alpha">Коэффициент формирования окна.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsWinBlackman_32f_I( [In, Out]IntPtr pSrcDst, Int32 len, float alpha );

		/// <summary>
		/// Выполняет поэлементное преобразование вектора данных в соответствии с адаптивным окном Блэкмана.
		/// </summary>
		/// <param name="pSrcDst">Указатель на входной и выходной вектор данных.</param>
		/// <param name="len">Количество элементов вектора.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsWinBlackmanOpt_32f_I( [In, Out]IntPtr pSrcDst, Int32 len );

		/// <summary>
		/// Выполняет поэлементное преобразование вектора данных в соответствии с преддефинированным окном Блэкмана.
		/// </summary>
		/// <param name="pSrcDst">Указатель на входной и выходной вектор данных.</param>
		/// <param name="len">Количество элементов вектора.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsWinBlackmanStd_32f_I( [In, Out]IntPtr pSrcDst, Int32 len );

		/// <summary>
		/// Выполняет поэлементное преобразование вектора данных в соответствии с оконной функцией Хэмминга.
		/// </summary>
		/// <param name="pSrcDst">Указатель на входной и выходной вектор данных.</param>
		/// <param name="len">Количество элементов вектора.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsWinHamming_32f_I( [In, Out]IntPtr pSrcDst, Int32 len );

		/// <summary>
		/// Выполняет поэлементное преобразование вектора данных в соответствии с оконной функцией Ханна.
		/// </summary>
		/// <param name="pSrcDst">Указатель на входной и выходной вектор данных.</param>
		/// <param name="len">Количество элементов вектора.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsWinHann_32f_I( [In, Out]IntPtr pSrcDst, Int32 len );

		/// <summary>
		/// Выполняет поэлементное преобразование вектора данных в соответствии с окном Кайзера.
		/// </summary>
		/// <param name="pSrcDst">Указатель на входной и выходной вектор данных.</param>
		/// <param name="len">Количество элементов вектора.</param>
		/// <param name="alpha">Коэффициент формирования окна.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsWinKaiser_32f_I( [In, Out]IntPtr pSrcDst, Int32 len, float alpha );

		#endregion

		#region Функции манипуляции с векторами данных

		/// <summary>
		/// Выполняет поэлементное присваивание значения вектору.
		/// </summary>
		/// <param name="val">Значение, присваиваемое элементам вектора.</param>
		/// <param name="pDst">Указатель на результат выполнения операции.</param>
		/// <param name="len">Количество элементов вектора.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsSet_32f( float val, [Out]IntPtr pDst, Int32 len );

		#endregion

		#region Арифметические операции с сигналом

		/// <summary>
		/// Выполняет поэлементное умножение двух векторов.
		/// </summary>
		/// <param name="pSrc">Указатель на входной вектор.</param>
		/// <param name="pSrcDst">Указатель на входной вектор/результат выполнения операции.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsMul_32f_I( [In]IntPtr pSrc, [In, Out]IntPtr pSrcDst, Int32 len );

		/// <summary>
		/// Выполняет поэлементное умножение двух векторов.
		/// </summary>
		/// <param name="pSrc1">Указатель на входной вектор.</param>
		/// <param name="pSrc2">Указатель на входной вектор.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsMul_32f( [In]IntPtr pSrc1, [In]IntPtr pSrc2, [Out]IntPtr pDst, Int32 len );

		/// <summary>
		/// Выполняет поэлементное умножение всех элементов вектора на заданную константу.
		/// </summary>
		/// <param name="val">Константа, на которую умножаются элементы вектора.</param>
		/// <param name="pSrcDst">Указатель на входной вектор/результат выполнения операции.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsMulC_32f_I( float val, float[] pSrcDst, Int32 len );

		/// <summary>
		/// Overload for unmanaged memory, so the caller can scale a buffer it already owns without
		/// copying.
		/// </summary>
		[DllImport( dll_name )]
		public static extern IppStatus ippsMulC_32f_I( float val, IntPtr pSrcDst, Int32 len );

		#endregion

		#region Функции вычисления модулей и фаз элементов комплексного вектора

		/// <summary>
		/// Вычисляет поэлементно модули элементов комплескного вектора.
		/// </summary>
		/// <param name="pSrc">Указатель на входной комплексный вектор.</param>
		/// <param name="pDst">Указатель на результат выполнения операции.</param>
		/// <remarks>
		/// Число комплексных точек во входном векторе и результирующая длина вектора должны быть равны.
		/// </remarks>
		[DllImport( dll_name )]
		public static extern IppStatus ippsMagnitude_32fc( float[] pSrc, float[] pDst, Int32 len );

		/// <summary>
		/// Overload for native buffers; the element count len refers to complex points, each made
		/// of two floats in the source.
		/// </summary>
		[DllImport( dll_name )]
		public static extern IppStatus ippsMagnitude_32fc( [In]IntPtr pSrc, [Out]IntPtr pDst, Int32 len );

		/// <summary>
		/// Вычисляет фазу элементов комплескного вектора.
		/// </summary>
		/// <param name="pSrc">Указатель на входной комплексный вектор.</param>
		/// <param name="pDst">Указатель на результат выполнения операции.</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsPhase_32fc( [In]float[] pSrc, [Out]float[] pDst, Int32 len );

		/// <summary>
		/// Mixed overload: the source is a native buffer and the results go straight into a managed
		/// float array.
		/// </summary>
		[DllImport( dll_name )]
		public static extern IppStatus ippsPhase_32fc( [In]IntPtr pSrc, [Out] float[] pDst, Int32 len );

		#endregion

		#region Функции, реализующие быстрое преобразование Фурье для сигналов, длины которых являются степенью двойки

		/// <summary>
		/// Вычисляет размеры спецификации (в байтах), структуры инициализации и вспомогательного буфера для реализации быстрого преобразования Фурье для действительных сигналов с элементами типа float.
		/// </summary>
		/// <param name="order">Порядок FFT (для сигналов длиной N=1024 порядок равен 10).</param>
		/// <param name="flag">Флаг, устанавливаемый для получения требуемого масштабного множителя</param>
		/// <param name="hint">Параметр, определяющий алгоритм, используемый для вычисления FFT.</param>
		/// <param name="sizeSpec">Значение, возвращаемое функцией, определяющее размер спецификации для прямого и обратного FFT в байтах.</param>
		/// <param name="sizeInit">Значение, возвращаемое функцией, определяющее размер структуры для инициализации прямого и обратного FFT в байтах</param>
		/// <param name="sizeBuf">Значение, возвращаемое функцией, определяющее размер временного буфера для прямого и обратного FFT в байтах.</param>
		/// <remarks>Если временный буфер размером sizeBuf не требуется, возвращается 0.</remarks>
		[DllImport( dll_name )]
		public static extern IppStatus ippsFFTGetSize_R_32f( Int32 order, IPP_FFT flag, ippAlgHint hint, out Int32 sizeSpec, out Int32 sizeInit, out Int32 sizeBuf );

		/// <summary>
		/// Инициализирует спецификацию для реализации быстрого преобразования Фурье действительных сигналов с элементами типа IppsFFTSpec_R_32f
		/// </summary>
		/// <param name="pFFTSpec">Указатель на структуру, инициализирующую спецификацию для реализации алгоритма FFT</param>
		/// <param name="order">Порядок FFT</param>
		/// <param name="flag">Флаг, устанавливаемый для получения требуемого масштабного множителя</param>
		/// <param name="hint">Параметр, определяющий алгоритм, используемый для вычисления FFT</param>
		/// <param name="pSpec">Указатель на спецификацию для прямого и обратного FFT</param>
		/// <param name="pInit">Указатель на буфер для прямого и обратного FFT.</param>
		/// <remarks>Если буфер pSpec не выделен, следует занести NULL в его адрес</remarks>
		[DllImport( dll_name )]
		public static extern IppStatus ippsFFTInit_R_32f( out IntPtr pFFTSpec, Int32 order, IPP_FFT flag, ippAlgHint hint, IntPtr pSpec, IntPtr pInit );

		/// <summary>
		/// Частотные элементы хранятся последовательно. Порядок представления компонентов: Re[0], Re[1], Im[1], Re[2], Im[2], ..., Re[n - 1], Im[n - 1], Re[n].
		/// Выполняет прямое быстрое преобразование Фурье действительного сигнала с элементами типа float.
		/// </summary>
		/// <param name="pSrc">Указатель на вектор данных.</param>
		/// <param name="pDst">Указатель на сгенерированные результаты FFT.</param>
		/// <param name="pFFTSpec">Указатель на структуру, инициализирующую спецификацию для реализации алгоритма FFT</param>
		/// <param name="pBuffer">Указатель на вспомогательный буфер.</param>
		/// <returns>Код, возвращаемый функцией. Не отрицательное значение указывает, что функция выполнилась успешно.</returns>
		/// <remarks>Если вспомогательный буфер не требуется (BufSize=0), укажите NULL.</remarks>
		[DllImport( dll_name )]
		public static extern IppStatus ippsFFTFwd_RToCCS_32f( [In]IntPtr pSrc, [Out]IntPtr pDst, IntPtr pFFTSpec, IntPtr pBuffer );

		/// <summary>
		/// Выполняет прямое быстрое преобразование Фурье действительного сигнала с элементами типа float.
		/// </summary>
		/// <param name="pSrcDst">Указатель на вектор данных/результат FFT.</param>
		/// <param name="pFFTSpec">Указатель на структуру, инициализирующую спецификацию для реализации алгоритма FFT</param>
		/// <param name="pBuffer">Указатель на вспомогательный буфер.</param>
		/// <returns>Код, возвращаемый функцией. Не отрицательное значение указывает, что функция выполнилась успешно.</returns>
		/// <remarks>Если вспомогательный буфер не требуется (BufSize=0), укажите NULL.</remarks>
		[DllImport( dll_name )]
		public static extern IppStatus ippsFFTFwd_RToCCS_32f_I( [In]IntPtr pSrcDst, IntPtr pFFTSpec, IntPtr pBuffer );

		#endregion

		#region Discrete Fourier Transform (DFT) Init and De-Init Functions

		/// <summary>
		/// Создает и инициализирует структуру, используемую для выполнения DFT.
		/// </summary>
		/// <param name="ptrDFTSpec">Указатель на указатель структуры DFTSpec, используемой для выполнения DFT</param>
		/// <param name="length">Длина входных и выходных данных DFT (количество элементов)</param>
		/// <param name="flag">Флаг, определяющий поведение ippsDFTFwd_RToCCS</param>
		/// <param name="hint">Аппаратурный флаг, показывающий предпочтительный метод выполнения DFT</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsDFTInitAlloc_R_32f( out IntPtr ptrDFTSpec, Int32 length, IPP_FFT flag, ippAlgHint hint );

		/// <summary>
		/// Освобождает пространство, выделенное под структуру DFTSpec, перезаписанную другими данными.
		/// </summary>
		/// <param name="ptrDFTSpec">Указатель на указатель структуры DFTSpec, используемой для выполнения DFT</param>
		[DllImport( dll_name )]
		public static extern IppStatus ippsDFTFree_R_32f( IntPtr ptrDFTSpec );

		#endregion

		#region Discrete Fourier Transform (DFT) Functions

		/// <summary>
		/// Выполняет прямое дискретное преобразование Фурье действительных сигналов с элементами типа float.
		/// </summary>
		/// <param name="pSrc">Указатель на вектор данных.</param>
		/// <param name="pDst">Указатель на сгенерированные результаты FFT.</param>
		/// <param name="pDFTSpec">Указатель на структуру, инициализирующую спецификацию для реализации алгоритма FFT</param>
		/// <param name="pBuffer">Указатель на вспомогательный буфер.</param>
		/// <returns>Код, возвращаемый функцией. Не отрицательное значение указывает, что функция выполнилась успешно.</returns>
		/// <remarks>Если вспомогательный буфер не требуется (pBuffer=0), укажите NULL.</remarks>
		[DllImport( dll_name )]
		public static extern IppStatus ippsDFTFwd_RToCCS_32f( [In]IntPtr pSrc, [Out]IntPtr pDst, IntPtr pDFTSpec, IntPtr pBuffer );

		#endregion

		#region Вспомогательные процедуры

		/// <summary>
		/// Создает исключение в случае ошибки вычислений с помощью IPP.
		/// </summary>
		public static void CheckIppStatus( IppStatus arg )
		{
			// Any nonzero status, including positive warning codes, is treated as an error here.
			if( arg != IppStatus.NoErr ) throw new IppStatusException( arg );
		}

		#endregion
	}
}

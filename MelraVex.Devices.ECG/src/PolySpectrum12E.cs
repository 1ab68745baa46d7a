using MelraVex.Common;
using MelraVex.Devices.Properties;
using MelraVex.MathLib.Filters;
using System;
using System.Collections.Generic;
using Cs = MelraVex.Common.CurveSubType;

namespace MelraVex.Devices
{
	public class PolySpectrum12E : ECGDevice
	{

		/// <summary>
		/// Возвращает массив серийных номеров устройств PolySpectrumm 12e
		/// </summary>
		public static string[] GetSerialNumbers()
		{
			return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_PS12E);
		}

		/// <summary>
		/// Scale of one converter step in volts, so raw counts times Discrete give volts for every
		/// electrode channel except C7 and C8.
		/// </summary>
		static readonly float Discrete = 4.1264755e-08f;
		/// <summary>
		/// Step size for C7 and C8. Those two channels are decoded with Discrete first and rescaled
		/// once they are filtered.
		/// </summary>
		static readonly float DiscreteC7C8 = 1.2596858e-07f;
		/// <summary>
		/// Break threshold in volts, built with the same scale as the decoded samples so the two
		/// can be compared directly; C7 and C8 compare against it rescaled as their samples are.
		/// </summary>
		static readonly float PS12EBreakLimit = 0x7ffffe * Discrete;


		//fir-фильтры для электродов
		FIRFilter[] firFilters = new FIRFilter[12];
		//детектор кардиостимуляторов
		PaceDetector paceDetector;
		//уровень уже вычтенной базовой линии для 12-го канала
		float basePGLevel;

		//режим частоты дискретизации
		PS12EFrequencyMode frequencyMode = PS12EFrequencyMode.F2k;

		//коэффициенты для фильтров 2кГц режима
		static double[] FIRFilterCoeffs = new double[] { -0.008146167732775211, 0.0014857397181913257, 0.0016718183178454638, 0.0020167336333543062, 0.002475388813763857, 0.002997468924149871, 0.003530721878632903, 0.004019307903945446, 0.004408540669828653, 0.004644107073545456, 0.00467832013964653, 0.004469203297048807, 0.003987516276538372, 0.0032155155204236507, 0.0021534855477511883, 0.0008172853267751634, -0.000757293775677681, -0.0025137204211205244, -0.004383434541523457, -0.006273603066802025, -0.008082864806056023, -0.00970075000077486, -0.011009873822331429, -0.011892753653228283, -0.012237548828125, -0.011944999918341637, -0.01093157846480608, -0.009136798791587353, -0.006524988915771246, -0.0030915981624275446, 0.001137229730375111, 0.006101114675402641, 0.011708816513419151, 0.01783807761967182, 0.024339700117707253, 0.031043684110045433, 0.037763193249702454, 0.0443023145198822, 0.050464335829019547, 0.056058112531900406, 0.06090626120567322, 0.06485231965780258, 0.06776819378137589, 0.06955718249082565, 0.07016043365001678 };

		static readonly List<float> PS12EFreqs = new List<float>() { 2000, 10000 };


		#region Каналы мониторирования

		//имена каналов для экг
		CurveSubType[] ECG_SubTypes = { Cs.T1, Cs.T2, Cs.T3, Cs.T4, Cs.T5, Cs.T6, Cs.T7, Cs.T8, Cs.T10, Cs.T11, Cs.T12, Cs.T13, Cs.T14, Cs.T15, Cs.ECG_pg1 };
		//имена каналов для экг по Франку
		CurveSubType[] ECG_Frank_SubTypes = { Cs.T42, Cs.T43, Cs.T44, Cs.ECG_pg1 };
		//имена каналов для экг по Несбит-Хольц
		CurveSubType[] ECG_Nehb_SubTypes = { Cs.T45, Cs.T46, Cs.T47, Cs.ECG_pg1 };
		//имена каналов для экг по СФГ-4
		CurveSubType[] ECG_SPHG4_SubTypes = { Cs.T1, Cs.T2, Cs.T3, Cs.T4, Cs.T5, Cs.T6, Cs.T24, Cs.T25, Cs.T26, Cs.T27, Cs.ECG_pg1 };
		//имена каналов для экг по Кабрера
		CurveSubType[] ECG_Cabrera_SubTypes = { Cs.T5, Cs.T1, Cs.T48, Cs.T2, Cs.T6, Cs.T3, Cs.T7, Cs.T8, Cs.T10, Cs.T11, Cs.T12, Cs.T13, Cs.T14, Cs.T15, Cs.ECG_pg1 };
		//имена каналов для экг по Слопаку-Партилла
		CurveSubType[] ECG_SlopakPartilla_SubTypes = { Cs.T49, Cs.T50, Cs.T51, Cs.T52, Cs.ECG_pg1 };
		//имена каналов для экг по МаКу-ФиПаранго
		CurveSubType[] ECG_McFeeParungao_SubTypes = { Cs.T53, Cs.T54, Cs.T55, Cs.ECG_pg1 };
		//имена каналов для прямых каналов
		CurveSubType[] Direct_Channels_SubTypes = { Cs.T1, Cs.T2, Cs.T1B, Cs.T2B, Cs.T3B, Cs.T4B, Cs.T5B, Cs.T6B, Cs.T7B, Cs.T8B, Cs.ECG_pg1 };

		#endregion


		public PolySpectrum12E()
		{
			Initialize();
		}
		public PolySpectrum12E(string serialNo) : base(serialNo)
		{
			Initialize();
		}

		void Initialize()
		{
			PID = ECGDeviceUSBPIDs.PID_PS12E;
			MonitoringMode = ECGDeviceMonitoringMode.ECG;
			Port = ECGDevicePort.USB;
		}

		/// <summary>
		/// Возвращает имя устройства
		/// </summary>
		public override string GetName()
		{
			return Resources.str_PolySpectrum12E;
		}

		protected override string GetDeviceVersion()
		{
			return "1.0";
		}

		/// <summary>
		/// Инициализация режимов монитрования
		/// </summary>
		protected override void SetMonitoringModes()
		{
			monitoringModes = new ECGDeviceMonitoringMode[] { 
                ECGDeviceMonitoringMode.ECG,
                ECGDeviceMonitoringMode.ECG_Frank,
                ECGDeviceMonitoringMode.ECG_Nehb, 
                ECGDeviceMonitoringMode.ECG_SPHG4, 
                ECGDeviceMonitoringMode.ECG_Cabrera, 
                ECGDeviceMonitoringMode.ECG_SlopakPartilla, 
                ECGDeviceMonitoringMode.ECG_McFeeParungao, 
                ECGDeviceMonitoringMode.DirectChannels
            };
		}

		/// <summary>
		/// Перебор электродов должен быть жестко задан для корректной работы IsBreak и т.п.
		/// </summary>
		protected override void SetElectrodes()
		{
			switch (MonitoringMode)
			{
				case ECGDeviceMonitoringMode.ECG:
				case ECGDeviceMonitoringMode.ECG_Cabrera:
				case ECGDeviceMonitoringMode.DirectChannels:
					// The order of this list matters: the break handling and the
					// index-to-electrode mapping rely on it.
					electrodes = new ECGElectrode[] { 
                        ECGElectrode.N, 
                        ECGElectrode.R, 
                        ECGElectrode.L, 
                        ECGElectrode.F,
                        ECGElectrode.C1, 
                        ECGElectrode.C2, 
                        ECGElectrode.C3, 
                        ECGElectrode.C4,  
                        ECGElectrode.C5, 
                        ECGElectrode.C6, 
                        ECGElectrode.C7,  
                        ECGElectrode.C8};
					break;
				case ECGDeviceMonitoringMode.ECG_Frank:
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                    electrodes = new ECGElectrode[] { 
                        ECGElectrode.N, 
                        ECGElectrode.R, 
                        ECGElectrode.L, 
                        ECGElectrode.F,
                        ECGElectrode.C1, 
                        ECGElectrode.C2, 
                        ECGElectrode.C3, 
                        ECGElectrode.C4,  
                        ECGElectrode.C5, 
                        ECGElectrode.C6};
					break;
				case ECGDeviceMonitoringMode.ECG_Nehb:
				case ECGDeviceMonitoringMode.ECG_SPHG4:
					electrodes = new ECGElectrode[] { 
                        ECGElectrode.N, 
                        ECGElectrode.R, 
                        ECGElectrode.L, 
                        ECGElectrode.F
                        };
					break; 
                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
					electrodes = new ECGElectrode[] { 
                        ECGElectrode.N, 
                        ECGElectrode.R,
                        ECGElectrode.C2, 
                        ECGElectrode.C3, 
                        ECGElectrode.C4,  
                        ECGElectrode.C5, 
                        ECGElectrode.C6};
					break;
			}
		}

		/// <summary>
		/// Проверка порта работы (должен быть в рабочем режиме)
		/// </summary>
		protected override bool CheckPort()
		{
			return Port == ECGDevicePort.USB;
		}

		/// <summary>
		/// возвращает количество каналов для данного режима
		/// </summary>
		public override int GetChannelsCount()
		{
			switch (MonitoringMode)
			{
				case ECGDeviceMonitoringMode.ECG: return 15;
				case ECGDeviceMonitoringMode.ECG_Frank: return 4;
				case ECGDeviceMonitoringMode.ECG_Nehb: return 4;
				case ECGDeviceMonitoringMode.ECG_SPHG4: return 11;
				case ECGDeviceMonitoringMode.ECG_Cabrera: return 15;
                case ECGDeviceMonitoringMode.ECG_SlopakPartilla: return 5;
                case ECGDeviceMonitoringMode.ECG_McFeeParungao: return 4;
                case ECGDeviceMonitoringMode.DirectChannels: return 11;
			}
			// Modes that are not listed report no channels.
			return 0;
		}

		/// <summary>
		/// возвращает состояние каналов для заданного режима работы
		/// </summary>
		public override DeviceChannelState GetChannelState(int index)
		{
			switch (MonitoringMode)
			{
				case ECGDeviceMonitoringMode.ECG:
					//если ЭКГ и канал не последний, то назначаем тип/подтип канала для ЭКГ, HPF = 0.05, LPF = 0. Иначе назначаем частоту реографии. 
					if (index < ECG_SubTypes.Length - 1) return new DeviceChannelState(SamplingFrequency, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_SubTypes[index]);
                    else return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, CurveType.Rheo, ECG_SubTypes[index]);
				case ECGDeviceMonitoringMode.ECG_Frank:
					if (index < ECG_Frank_SubTypes.Length - 1) return new DeviceChannelState(SamplingFrequency, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_Frank_SubTypes[index]);
                    else return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, CurveType.Rheo, ECG_Frank_SubTypes[index]);
				case ECGDeviceMonitoringMode.ECG_Nehb:
					if (index < ECG_Nehb_SubTypes.Length - 1) return new DeviceChannelState(SamplingFrequency, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_Nehb_SubTypes[index]);
                    else return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, CurveType.Rheo, ECG_Nehb_SubTypes[index]);
				case ECGDeviceMonitoringMode.ECG_SPHG4:
					// SPHG4 layout: indices 0..5 are ECG leads, 6..9 are EMG, and the last index
					// is respiration.
					if (index < ECG_SPHG4_SubTypes.Length - 5) return new DeviceChannelState(SamplingFrequency, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_SPHG4_SubTypes[index]);
					else if (index < ECG_SPHG4_SubTypes.Length - 1)	return new DeviceChannelState(SamplingFrequency, 35, 0.05f, 0.6f, false, CurveType.EMG, ECG_SPHG4_SubTypes[index]);
                    else return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, CurveType.Rheo, ECG_SPHG4_SubTypes[index]);					
				case ECGDeviceMonitoringMode.ECG_Cabrera:
					if(index < ECG_Cabrera_SubTypes.Length - 1) return new DeviceChannelState(SamplingFrequency, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_Cabrera_SubTypes[index]);
                    else return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, CurveType.Rheo, ECG_Cabrera_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                    if (index < ECG_SlopakPartilla_SubTypes.Length - 1) return new DeviceChannelState(SamplingFrequency, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_SlopakPartilla_SubTypes[index]);
                    else return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, CurveType.Rheo, ECG_SlopakPartilla_SubTypes[index]);
                case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                    if (index < ECG_McFeeParungao_SubTypes.Length - 1) return new DeviceChannelState(SamplingFrequency, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_McFeeParungao_SubTypes[index]);
                    else return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, CurveType.Rheo, ECG_McFeeParungao_SubTypes[index]);
                case ECGDeviceMonitoringMode.DirectChannels:
                    if (index < Direct_Channels_SubTypes.Length - 1) return new DeviceChannelState(SamplingFrequency, 0, 0.05f, 0.6f, false, CurveType.ECG, Direct_Channels_SubTypes[index]);
                    else return new DeviceChannelState(SamplingFrequency, 20, 0.05f, 0.6f, false, CurveType.Rheo, Direct_Channels_SubTypes[index]);
            }
			// Modes that are not listed return null.
			return null;
		}

		/// <summary>
		/// Инициализация перед мониторированием
		/// (обязательно вызывать 1-й!!)
		/// </summary>
		protected override void Init()
		{
			// base.Init has to run first, because the loop below reads state.ChannelStates, and
			// SamplingFrequency must already reflect FrequencyMode.
			base.Init();
			VectorSize = 50;

			//для всех каналов устанавливаем fifr-фильтры в режиме 2кГц
			if (FrequencyMode == PS12EFrequencyMode.F2k)
			{
				// The filters are created only for 2 kHz mode. DoECGMode uses them only in that
				// mode too.
				for (int i = 0; i < firFilters.Length; i++)
				{
					firFilters[i] = new FIRFilter(FIRFilterCoeffs, FIRKind.Symmetric);
					// Keeps one sample in five, which turns the input rate of 10000 into the
					// reported 2000.
					firFilters[i].DownFactor = 5;
				}
			}

			//устанавливаем фильтры для двадцатки для реографии и 35-ки для ЭМГ
			for (int i = 0; i < state.ChannelsCount; i++)
			{
				CurveType ct = state.ChannelStates[i].CurveType;
				CurveSubType cs = state.ChannelStates[i].CurveSubType;
				//29.01.18 Производим явное назначение фильтров для всех каналов, тем самым избегая зависимостей от механизма наследования
				//харкдодим фильтр НЧ для ЭКГ
				AddFilter(new IIRFilterFirstOrder(0.05f, SamplingFrequency, FilterType.HF), i);


				switch (ct)
				{
                    case CurveType.EMG:
 						AddFilter(new IIRFilterButterworth(35, SamplingFrequency, 2, FilterType.LF), i); 
						break;
                    case CurveType.Rheo:
                        AddFilter(new IIRFilterButterworth(20, SamplingFrequency, 2, FilterType.LF), i);
                        break;
                }
			}

			//инициализация детектора кардиостимуляторов
			paceDetector = new PaceDetector(10 * 1000);
            // Reset so that the respiration offset is captured again for each new monitoring
            // session.
            basePGLevel = 0;
		}

		/// <summary>
		/// начинает передачу данных
		/// (обязательно вызывать 2-й!!)
		/// </summary>
		public override bool BeginTransmit()
		{
			if (!Transmitting)
			{
				// An alternate interface has to be selected before the isochronous reading starts.
				USB.SetInterface(0, MonitoringMode == ECGDeviceMonitoringMode.Impedance ? (byte)4 : (byte)1);
				this.StartUSBAsyncIsoReading();
				return base.BeginTransmit();
			}
			return false;
		}

		/// <summary>
		/// остановка передачи
		/// </summary>
		public override void StopTransmit()
		{
			if (Transmitting)
			{
				// Stops in the reverse order of BeginTransmit: the base transmit is stopped first,
				// then reading, then interface 0 is selected.
				base.StopTransmit();
				this.StopUSBAsyncIsoReading();
				USB.SetInterface(0, 0);
			}
		}

		/// <summary>
		/// обработка пакетов с данными с устройства
		/// </summary>
		/// <param name="buffer"></param>
		protected override void DataReceived(byte[] buffer, int usbBusCounter)
		{
			if (MonitoringMode == ECGDeviceMonitoringMode.Impedance) this.DoImpedanceMode(buffer, usbBusCounter);
			else this.DoECGMode(buffer, usbBusCounter);
		}

		/// <summary>
		/// обработка данных в режиме ЭКГ
		/// </summary>
		/// <param name="buffer"></param>
		private void DoECGMode(byte[] buffer, int usbBusCounter)
		{
			float[] dbl = new float[12];
			// Each vector is VectorSize (50) bytes: a 2-byte header followed by 12 four-byte
			// samples. Trailing bytes that do not fill a whole vector are ignored.
			int vectorCount = buffer.Length / VectorSize;
			//определения некоторых параметров режимов
            int outMaxLength = FrequencyMode == PS12EFrequencyMode.F2k ? vectorCount / 5 + 1 : vectorCount;
			for (int i = 0; i < OutBuffer.Length; i++) Array.Resize<float>(ref OutBuffer[i], outMaxLength);

			int n = 0;
			bool validData = false;
			float[] paceDetectorInput = new float[vectorCount];

            //08.02.18 устанавливает канал для детектирования кардиостимулятора
            //в случае, если канал F сбойный, пробуем T1.
            int paceDetectorChannel = IsBreaked(ECGElectrode.F) ? 0 : 1;

			#region Попакетный разбор входных данных, обработка и перетасовка по каналам

			for (int i = 0; i < vectorCount; i++)
			{
				//номер начала i-го вектора в массиве данных с оборудования (смещение на 2 байта)
				int ind = i * VectorSize + 2;
				//перетасовка данных и усиление
				for (int j = 0; j < 12; j++)
				{
					//значение j-го электрода, выраженное шагами АЦП, с переводом в вольты
					dbl[j] = ((((buffer[ind + j * 4 + 3] << 8) + buffer[ind + j * 4 + 2] << 8) + buffer[ind + j * 4 + 1] << 8) + buffer[ind + j * 4]) * Discrete;
                    // The pace detector gets the value before FIR filtering, at the full input
                    // rate, so it keeps one entry per vector.
                    if (j == paceDetectorChannel) paceDetectorInput[i] = dbl[j];

					//для 2кГц режима пропускаем через fir-фильтры данные
					if (FrequencyMode == PS12EFrequencyMode.F2k) validData = firFilters[j].DoFilter(dbl, dbl, j, j, 1) == 1;
					else validData = true;
				}
				//если данный прошел фильтрацию, добавляем данные в буффер для графика
				if (validData)
				{
					// Rescales C7 and C8 from the common step to their own step. This must come
					// after filtering, because the filters ran on the common-scale values.
					dbl[8] *= DiscreteC7C8 / Discrete;
					dbl[9] *= DiscreteC7C8 / Discrete;

                    //запоминаем исходный уровень базовой линии для pg11 в первом пакете
                    if (basePGLevel == 0) basePGLevel = dbl[11];
                    dbl[11] = dbl[11] - basePGLevel;

					// dbl indices 0 and 1 are the two measured limb channels and 2..9 are C1..C8.
					// Each mode builds its outputs from these as fixed linear sums. The number of
					// outputs written here must match GetChannelsCount and the subtype table for
					// that mode.
					switch (MonitoringMode)
					{
						case ECGDeviceMonitoringMode.ECG:
							{
								OutBuffer[0][n] = dbl[0];
								OutBuffer[1][n] = dbl[1];
								//биполярные отведения и замыкающий электрод
								OutBuffer[2][n] = dbl[1] - dbl[0];
								OutBuffer[3][n] = -(dbl[0] + dbl[1]) / 2;
								OutBuffer[4][n] = dbl[0] - dbl[1] / 2;
								OutBuffer[5][n] = dbl[1] - dbl[0] / 2;
								//грудные отведения по Вильсону
								for (int j = 6; j < 14; j++) OutBuffer[j][n] = dbl[j - 4] - (dbl[0] + dbl[1]) / 3;
								//добавляем данные пневмографа
								OutBuffer[14][n] = dbl[11];
							} break;
						case ECGDeviceMonitoringMode.ECG_Frank:
							{
								// The Frank X, Y and Z outputs are weighted sums of the chest and
								// limb channels. The weights have to stay in line with the
								// electrode list given for this mode in SetElectrodes.
								OutBuffer[0][n] = dbl[5] * 0.6084f + dbl[4] * 0.1716f - dbl[2] * 0.78f;
								OutBuffer[1][n] = dbl[1] * 0.65f + dbl[6] * 0.35f - dbl[7];
								OutBuffer[2][n] = dbl[5] * 0.1305f + dbl[6] * 0.7395f - dbl[2] * 0.261f - dbl[3] * 0.3741f - dbl[4] * 0.2349f;
								//добавляем данные пневмографа
								OutBuffer[3][n] = dbl[11];
							} break;
						case ECGDeviceMonitoringMode.ECG_Nehb:
							{
								OutBuffer[0][n] = dbl[0];
								OutBuffer[1][n] = dbl[1];
								OutBuffer[2][n] = dbl[1] - dbl[0];
								//добавляем данные пневмографа					
								OutBuffer[3][n] = dbl[11];
							} break;
						case ECGDeviceMonitoringMode.ECG_SPHG4:
							{
								OutBuffer[0][n] = dbl[0];
								OutBuffer[1][n] = dbl[1];
								OutBuffer[2][n] = dbl[1] - dbl[0];
								OutBuffer[3][n] = -(dbl[0] + dbl[1]) / 2;
								OutBuffer[4][n] = dbl[0] - dbl[1] / 2;
								OutBuffer[5][n] = dbl[1] - dbl[0] / 2;
								OutBuffer[6][n] = dbl[2] - dbl[7];
								OutBuffer[7][n] = dbl[3] - dbl[7];
								OutBuffer[8][n] = dbl[5] - dbl[7];
								OutBuffer[9][n] = dbl[6] - dbl[7];
								//добавляем данные пневмографа
								OutBuffer[10][n] = dbl[11];
							} break;
						case ECGDeviceMonitoringMode.ECG_Cabrera:
							{
								OutBuffer[0][n] = dbl[0] - dbl[1] / 2;
								OutBuffer[1][n] = dbl[0];
								OutBuffer[2][n] = (dbl[0] + dbl[1]) / 2;
								OutBuffer[3][n] = dbl[1];
								OutBuffer[4][n] = dbl[1] - dbl[0] / 2;
								OutBuffer[5][n] = dbl[1] - dbl[0];
								//грудные отведения по Вильсону
								for (int j = 6; j < 14; j++) OutBuffer[j][n] = dbl[j - 4] - (dbl[0] + dbl[1]) / 3;
								//добавляем данные пневмографа
								OutBuffer[14][n] = dbl[11];
							} break;
                        case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
                            {
                                OutBuffer[0][n] = dbl[7] - dbl[3];
                                OutBuffer[1][n] = dbl[7] - dbl[4];
                                OutBuffer[2][n] = dbl[7] - dbl[5];
                                OutBuffer[3][n] = dbl[7] - dbl[6];
								//добавляем данные пневмографа
								OutBuffer[4][n] = dbl[11];
							} break;
                        case ECGDeviceMonitoringMode.ECG_McFeeParungao:
                            {
                                OutBuffer[0][n] = (dbl[2] + dbl[3] + dbl[4]) / 3;
                                OutBuffer[1][n] = (dbl[5] + dbl[6]) / 2;
                                OutBuffer[2][n] = dbl[7];
								//добавляем данные пневмографа
								OutBuffer[3][n] = dbl[11];
							} break;

                        case ECGDeviceMonitoringMode.DirectChannels:
                            {
                                //8 = C7, 9 = C8
                                OutBuffer[0][n] = dbl[0];
                                OutBuffer[1][n] = dbl[1];
                                for (int j = 2; j < 10; j++) OutBuffer[j][n] = dbl[j];
								//добавляем данные пневмографа
								OutBuffer[10][n] = dbl[11];
							} break;
					}
					n++;
				}
			}


			#endregion

			#region Сообщение об отвалах электродов

			//проверка подключения электродов по пневмографу
			bool neutral_was_breaked = Math.Abs(dbl[10]) > 0;

			// Skipped when no output sample was produced, so breaks are not updated from a packet
			// that was only partly filtered.
			if (n > 0)
			{
				this.SetBreake(ECGElectrode.N, neutral_was_breaked);
				this.SetBreake(ECGElectrode.R, neutral_was_breaked);

				for (int j = 0; j < 10; j++)
				{
					// The comparison uses dbl after filtering, and after rescaling for C7 and C8,
					// so the limit applies to the filtered value and is rescaled with C7 and C8.
					bool breaked = (Math.Abs(dbl[j]) >= (j < 8 ? PS12EBreakLimit : PS12EBreakLimit * (DiscreteC7C8 / Discrete))) | neutral_was_breaked;
                    switch (j)
                    {
                        case 0: this.SetBreake(ECGElectrode.L, breaked); break;
                        case 1: this.SetBreake(ECGElectrode.F, breaked); break;
                        case 2: this.SetBreake(ECGElectrode.C1, breaked); break;
                        case 3: this.SetBreake(ECGElectrode.C2, breaked); break;
                        case 4: this.SetBreake(ECGElectrode.C3, breaked); break;
                        case 5: this.SetBreake(ECGElectrode.C4, breaked); break;
                        case 6: this.SetBreake(ECGElectrode.C5, breaked); break;
                        case 7: this.SetBreake(ECGElectrode.C6, breaked); break;
                        case 8: this.SetBreake(ECGElectrode.C7, breaked); break;
                        case 9: this.SetBreake(ECGElectrode.C8, breaked); break;
                    }
				}
			}

			#endregion 

			#region Поиск кардиостимуляторов
			CurvePoints pts = null;
			List<double> l = paceDetector.Detect(paceDetectorInput, false);
			// Spikes are reported only while the neutral electrode is attached. Otherwise the
			// detector output is dropped.
			if (l.Count > 0 && !neutral_was_breaked)
			{
				pts = new CurvePoints();
				for (int i = 0; i < l.Count; i++) pts.Add(new CurvePoint(CurvePointType.PaceAdditionalMark, l[i]));
			}
			#endregion

			//обработка данных
			if (n > 0)
			{
				// Trims the buffers to the samples actually written, so that DoFiltering and the
				// listeners never see stale tail values.
				if (n < OutBuffer[0].Length)
				{
					for (int i = 0; i < OutBuffer.Length; i++) Array.Resize<float>(ref OutBuffer[i], n);
				}
				this.DoFiltering();
			}

			//уведомляем об обработанных данных
			if (n > 0 || pts != null) OnReceiveData(new ReceiveDataArgs(OutBuffer, pts, usbBusCounter));
		}
		private void DoImpedanceMode(byte[] buffer, int usbBusCounter)
		{
		}

		/// <summary>
		/// смена частоты дискретизации в зависимости от переданного индекса
		/// </summary>
		public override void SetSamplingFrequencyIndex(int index)
		{
			FrequencyMode = (PS12EFrequencyMode)index;
		}

		/// <summary>
		/// возвращает и устанавливает частоту дискретизации
		/// </summary>
		public PS12EFrequencyMode FrequencyMode
		{
			get { return frequencyMode; }
			set
			{
				// The mode cannot change while the device is active, because the filters built in
				// Init depend on it.
				CheckNoActive();
				frequencyMode = value; 
			}
		}

		/// <summary>
		/// частота дискретизации входных данных
		/// </summary>
        public override float SamplingFrequency
		{
			// Index 0 is 2000 and index 1 is 10000. The enum value must stay within PS12EFreqs.
			get { return PS12EFreqs[(byte)FrequencyMode]; }
		}

        public override List<float> SamplingFrequencies
		{
			get { return PS12EFreqs; }
		}
	}
}

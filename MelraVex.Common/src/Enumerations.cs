using System;

namespace MelraVex.Common
{
	#region CurveType

	/// <summary>
	/// Тип кривой.
	/// </summary>
	[Serializable()]
	public enum CurveType
	{
		/// <summary>
		/// Zero is the default for an unset or newly created field, so it stays reserved for an
		/// unrecognised curve kind. These values are serialized, so never renumber an existing
		/// member; add new kinds only at the end.
		/// </summary>
		Unknown=0,
		/// <summary>
		/// ЭМГ - миограмма.
		/// </summary>
		EMG=1,
		/// <summary>
		/// ВП - вызванные потенциалы.
		/// </summary>
		EP=2,
		/// <summary>
		/// ЭРГ - электроретинограмма.
		/// </summary>
		ERG=3,
		/// <summary>
		/// ОАЭ - отоакустическая эмиссия.
		/// </summary>
		OAE=4,
		/// <summary>
		/// ЭОГ - электроокулограмма.
		/// </summary>
		EOG=5,
		/// <summary>
		/// ЭЭГ - элекроэнцефалограмма.
		/// </summary>
		EEG=6,
		/// <summary>
		/// ЭКГ - элекртрокардиограмма.
		/// </summary>
		ECG=7,
		/// <summary>
		/// ПГ - плетизмограмма.
		/// </summary>
		PG=8,
		/// <summary>
		/// Рео - реограмма.
		/// </summary>
		RHEO=9,
		/// <summary>
		/// СФГ - сфигмограмма.
		/// </summary>
		SPHG=10,
		/// <summary>
		/// Сейсмо - сейсмограмма.
		/// </summary>
		SEISMO=11,
		/// <summary>
		/// ФКГ - фонокардиограмма.
		/// </summary>
		PHONO=12,
		/// <summary>
		/// ППГ - фотоплетизмограмма.
		/// </summary>
		PPG=13,
		/// <summary>
		/// кривая ЖЕЛ
		/// </summary>
		SPIRO=14,
		/// <summary>
		/// Values 15 and 16 are fixed, like every other member, because stored data refers to them
		/// by number.
		/// </summary>
		DIFF=15,
		DIFF2=16,
		/// <summary>
		/// SpO2 - сатурация.
		/// </summary>
		SpO2=17,
		/// <summary>
		/// ACCEL - ускорение
		/// </summary>
		ACCEL=18,
		/// <summary>
		/// Активность
		/// </summary>
		ACTIVITY=19,
		/// <summary>
		/// GRAVITY - гравитация
		/// </summary>
		GRAVITY=20,

		/// <summary>
		/// Положение тела (из показаний акселерометров)
		/// </summary>
		BodyPosition = 21,

        /// <summary>
        /// Signal recorded in background mode with low sampling rate
        /// </summary>
        ContinuousSignal = 22,
		
		/// <summary>
		/// Грудная клетка
		/// </summary>
		Chest = 23,
		
		/// <summary>
		/// Abdomen
		/// </summary>
		Abdomen = 24,
		
		
		/// <summary>
		/// Snore
		/// </summary>
		Snore = 25,
		
		/// <summary>
		/// Temperature
		/// </summary>
		Temperature = 26,
		/// <summary>
		/// Values 27 to 32 run on without gaps from Temperature and continue below. Keep each
		/// number as it is.
		/// </summary>
		CPAPPressure = 27,
		CPAPLeakage = 28,
		CO2 = 29,
		PacemakerData = 30,
		UARS = 31,
		GSR = 32,

        /// <summary>
        /// Clinical ventilation parameters (IPAP)
        /// </summary>
        IPAPPressure = 33,

        /// <summary>
        /// Clinical ventilation parameters (EPAP)
        /// </summary>
        EPAPPressure = 34,


        /// <summary>
        /// Clinical ventilation parameters (Tidal volume)
        /// </summary>
        TidalVolume = 35,
		/// <summary>
		/// Частота сердечных сокращений
		/// </summary>
		HeartRate = 36,

		/// <summary>
		/// These two members fill 37 and 38 between HeartRate and Gyroscope. Removing one would not
		/// shift the rest, since every member has an explicit value.
		/// </summary>
		PulseTimeTransfer = 37,
		MMG = 38,
        /// <summary>
        /// Гироскоп
        /// </summary>
        Gyroscope = 39,
        /// <summary>
        /// Магнитометр
        /// </summary>
        Magnetometer = 40,
        /// <summary>
        /// Гониограмма
        /// </summary>
        Goniogramma = 41,
        /// <summary>
        /// PI (Plethysmography Index)
        /// </summary>
        PI = 42,
        /// <summary>
        /// Статус
        /// </summary>
        Status = 43,

        /// <summary>
        /// Channel kinds named by MelraVex.Devices.ECG that have no equivalent above.
        /// </summary>
        ECG_Augment = 44,
        ECG_SPHG = 45,
        ECG_ST = 46,
        First = 47,
        Second = 48,
        Third = 49,
        Other = 50,

        /// <summary>
        /// Other names of the kinds above, used by the EDF converter (MelraVex.Components.Converters)
        /// and the device modules (MelraVex.Devices.ECG, MelraVex.Devices.PositionSensors). Each has
        /// the value of the member it names, so ToString of such a value may give either name.
        /// </summary>
        EKG = ECG,
        Rheo = RHEO,
        SPHYGMO = SPHG,
        Sphygmogram = SPHG,
        SFG = SPHG,
        Paho = PHONO,
        Phonogram = PHONO,
        Saturation = SpO2,
        Position = BodyPosition,
        Breath = PG,                // дыхание: подтипы breathThermo/breathPneumo
        Resp = PG,
        Respiration = PG,
        Sound = Snore,
        Seismo = SEISMO,
        PulsSignal = PPG,
        CT_ACC = ACCEL,
        CT_ANGULAR_SPD = Gyroscope,
        CT_MAGNETIC = Magnetometer,
        CT_ORIENTATION = BodyPosition,
        CT_EMG = EMG,

	}

	/// <summary>
	/// Разные доп.типы кривых (из графика)
	/// </summary>
	[Serializable()]
	public enum CurveSubType
	{
		/// <summary>
		/// Subtypes are grouped in blocks that follow CurveType. The plain subtype of a kind sits
		/// at a round number, such as EP=1000, ECG=6000 or RHEO=8000, and its refinements follow,
		/// such as ECG leads at 6001 and up. Keep new members inside the block of their kind.
		/// </summary>
		Unknown=0,

		// Подтипы для ЭМГ (облегчим себе последующую обработку за счет неиспользования отрицательных значений)
		EMG=1,					// просто ЭМГ
		/// <summary>
		/// The chin EMG channels take 500 to 503 so they stay inside the EMG block below EP=1000.
		/// </summary>
		emgChin1=500,				// ЭМГ подбородка (1 канал)
		emgChin2=501,				// ЭМГ подбородка (2 канал)
		emgChin3=502,				// ЭМГ подбородка (3 канал)
		emgChinSource=503,			// ЭМГ подбородка (для сращивания трех в одну)

		// Подтипы для ВП
		EP=1000,					// просто ВП
		/// <summary>
		/// Several kinds reserve only a plain subtype, one per thousand. The numbers between them
		/// are left free for future refinements.
		/// </summary>
		ERG=2000,					// просто ЭРГ
		OAE=3000,					// просто ОАЭ
		EOG=4000,					// просто ЭОГ
		EEG=5000, 					// просто ЭЭГ

		// Подтипы для ЭКГ
		ECG=6000,					// просто ЭКГ
		/// <summary>
		/// The limb and augmented leads take 6001 to 6006, and the chest leads follow from 6007.
		/// </summary>
		ecgI=6001,
		ecgII=6002,
		ecgIII=6003,
		ecgAVR=6004,
		ecgAVL=6005,
		ecgAVF=6006,
		ecgV1=6007,
		ecgV2=6008,
		ecgV3=6009,
		ecgV4=6010,
		ecgV5=6011,
		ecgV6=6012,
		/// <summary>
		/// The ECG lead block runs without gaps from 6001 to 6067. The 8-channel group further down
		/// starts at 6500, so the leads can grow up to 6499 without overlapping it.
		/// </summary>
		ecgV7=6013,					// корригированные отведения
		ecgV8=6014,
		ecgV9=6015,
		ecgV10=6016,
		ecgV11=6017,
		ecgV12=6018,
		ecgV13=6019,
		ecgV14=6020,
		ecgV15=6021,
		ecgV16=6022,
		ecgV17=6023,
		ecgV18=6024,
		ecgV19=6025,
		ecgV20=6026,
		ecgV21=6027,
		ecgV22=6028,
        ecgV23=6029,
        ecgV24=6030,
		ecgV25=6031,
		ecgV26=6032,
		ecgV27=6033,
		ecgV28=6034,
		ecgV29=6035,
		ecgV30=6036,
		ecgV31=6037,
		ecgV32=6038,
		ecgV33=6039,
		ecgV34=6040,
		ecgV35=6041,
        /// <summary>
        /// These lead names continue the same numbering straight after ecgV35=6041.
        /// </summary>
        ecgX=6042,
        ecgY=6043,
        ecgZ=6044,
        ecgD=6045,
        ecgA=6046,
        ecgJ=6047,
        ecgMAVR=6048,
        ecgS1=6049,
        ecgS2=6050,
        ecgS3=6051,
        ecgS4=6052,
        ecgMPX=6053,
        ecgMPY=6054,
        ecgMPZ=6055,
        /// <summary>
        /// The plain numbered leads occupy 6056 to 6067.
        /// </summary>
        ecg1=6056,
        ecg2=6057,
        ecg3=6058,
        ecg4=6059,
        ecg5=6060,
        ecg6=6061,
        ecg7=6062,
        ecg8=6063,
        ecg9=6064,
        ecg10=6065,
        ecg11=6066,
        ecg12=6067,

        /// <summary>
        /// Channel n maps to 6499 + n. For example, ecgC1 is 6500 and ecgC8 is 6507.
        /// </summary>
        ecgC1=6500,					// 1 Canal
        ecgC2=6501,					// 2 Canal
        ecgC3=6502,					// 3 Canal
        ecgC4=6503,					// 4 Canal
        ecgC5=6504,					// 5 Canal
        ecgC6=6505,					// 6 Canal
        ecgC7=6506,					// 7 Canal
        ecgC8=6507,					// 8 Canal



		// Подтипы для кардиостимулятора
		PacemakerData=6900,

		
		// Подтипы для ПГ
		PG=7000,					// просто ПГ
		/// <summary>
		/// Both breathing subtypes stay inside the PG block (7000 and up).
		/// </summary>
		breathThermo=7001,			// дыхательная кривая - термистор
		breathPneumo=7002,			// дыхательная кривая - датчик пневмотахографа

		// Подтипы для реограммы
		RHEO=8000,					// просто реоплетизмография
		/// <summary>
		/// The rheogram subtypes run without gaps from 8001 to 8037. Add new ones after 8037 so
		/// they stay below SPHG=9000.
		/// </summary>
		rheoFms=8001,				// межключичесое сопротивление
		rheoFmd=8002,				// подключичное сопротивление
		rheoOms=8003,				// один межключичный сегмент
		rheoOmd=8004,				// один подключичный сегмент
		rheoTReg=8005,				// сопротивление груди (T-reg)
		rheoHipL=8006,				// бедро левое
		rheoHipR=8007,				// бедро правое
		rheoShinL=8008,				// голень левая
		rheoShinR=8009,				// голень правая
		rheoFootL=8010,				// стопа левая
		rheoFootR=8011,				// стопа правая
		rheoShldL=8012,				// плечо левое
		rheoShldR=8013,				// плечо правое
		rheoForeArmL=8014,			// предплечье левое
		rheoForeArmR=8015,			// предплечье правое
		rheoHandL=8016,				// левая кисть
		rheoHandR=8017,				// правая кисть
		/// <summary>
		/// Values 8018 to 8020 are fixed, like the rest of the block.
		/// </summary>
		rheoCGDK=8018,
		rheoCGDT=8019,
		rheoRGG=8020,				// ригидность грудной клетки
		rheoRRGs=8021,				// реоригидография систолическая
		rheoRRGd=8022,				// реоригидография диастолическая
		/// <summary>
		/// The positions of these subtypes are part of the stored numbering.
		/// </summary>
		rheoRLA=8023,
		rheoRA=8024,
		rheoROGs=8025,				// реоорганография систолическая
		rheoROGd=8026,				// реоорганография диастолическая
		/// <summary>
		/// The RPG subtypes take 8028 to 8034 in the order shown.
		/// </summary>
		rheoUTERO=8027,
		rheoRPGL1=8028,
		rheoRPGL2=8029,
		rheoRPGL3=8030,
		rheoRPGR1=8031,
		rheoRPGR2=8032,
		rheoRPGR3=8033,
		rheoRPRG=8034,
		rheoBodyComp=8035,			// состав тела

		/// <summary>
		/// The vertical shin subtypes were placed after rheoBodyComp=8035 instead of next to
		/// rheoShinL/R, so the existing numbers stayed the same.
		/// </summary>
		rheoVShinL=8036,			// голень левая вертикальная
		rheoVShinR=8037,			// голень правая вертикальная

		// Подтипы для СФГ
		SPHG=9000,					// просто СФГ
		/// <summary>
		/// The artery recording sites take 9001 to 9003, inside the SPHG block.
		/// </summary>
		sphgCarotid=9001,			// запись СФГ с сонной артерии
		sphgRadial=9002,			// запись СФГ с лучевой артерии
		sphgFemoral=9003,			// запись СФГ с бедренной артерии

		// Подтипы для фонокардиограммы
		PHONO=10000,				// просто ФКГ
		/// <summary>
		/// The phonocardiogram subtypes run without gaps from 10001 to 10012 within the PHONO
		/// block.
		/// </summary>
		phonoT=10001,
		phonoM1=10002,
		phonoM2=10003,
		phonoH=10004,
		phonoG=10005,

		/// <summary>
		/// The numbered lead variants take 10006 to 10011. Variant n maps to 10005 + n.
		/// </summary>
		phono1=10006,				// 1 вариант отведения
		phono2=10007,				// 2 вариант отведения
		phono3=10008,				// 3 вариант отведения
		phono4=10009,				// 4 вариант отведения
		phono5=10010,				// 5 вариант отведения
		phono6=10011,				// 6 вариант отведения
		/// <summary>
		/// This subtype sits at 10012 at the end of the phono block.
		/// </summary>
		phonoManH=10012,			// Manually triggered Heart Sounds Channel

		// Подтипы для ППГ
		PPG=11000,					// просто ППГ

        // Подтипы для Сейсмо
        SEISMO=12000,               // Просто канал Сейсмо

        // Подтипы ФИЗИОЛОГИЯ СНА
        SpO2 = 12100,                // просто SpO2
        /// <summary>
        /// The sleep block starts at 12200. Its numbers run without gaps up to 12221 and then
        /// continue at 12300 with Temperature.
        /// </summary>
        Abdomen = 12200,				// брюшная стенка
        Chest = 12201,				// грудная клетка
        /// <summary>
        /// The leg EMG and EOG subtypes sit in the sleep block, not in the EMG (1..999) or EOG
        /// (4000) ranges. Code that tests a subtype by range will not class them with those kinds.
        /// </summary>
        EMGLeftLeg = 12202,			// левая нога
        EMGRightLeg = 12203,			// правая нога
        EOGLeft = 12204,				// левый
        EOGRight = 12205,				// правый
        Snoring = 12206,             // храп
        /// <summary>
        /// The gravity axes X/Y/Z take 12207, 12208 and 12209 in that order.
        /// </summary>
        GravityX = 12207,            // гравитация - ось X
        GravityY = 12208,            // гравитация - ось Y
        GravityZ = 12209,            // гравитация - ось Z
        /// <summary>
        /// The acceleration axes X/Y/Z take 12210, 12211 and 12212 in that order.
        /// </summary>
        AccelerationX = 12210,       // ускорение - ось X
        AccelerationY = 12211,       // ускорение - ось Y
        AccelerationZ = 12212,       // ускорение - ось Z

        // Ускорение в расширенном диапазоне
        AccelerationX_WideRange = 12213,       // ускорение - ось X
        /// <summary>
        /// The wide-range axes keep the X/Y/Z order at 12213 to 12215, separate from the
        /// normal-range values.
        /// </summary>
        AccelerationY_WideRange = 12214,       // ускорение - ось Y
        AccelerationZ_WideRange = 12215,       // ускорение - ось Z

        /// <summary>
        /// Гироскоп - ось X
        /// </summary>
        GyroscopeX = 12216,
        /// <summary>
        /// Гироскоп - ось Y
        /// </summary>
        GyroscopeY = 12217,
        /// <summary>
        /// Гироскоп - ось Z
        /// </summary>
        GyroscopeZ = 12218,
        /// <summary>
        /// Компас - магнетометр - ось X
        /// </summary>
        MagnetometerX = 12219,
        /// <summary>
        /// Компас - магнетометр - ось Y
        /// </summary>
        MagnetometerY = 12220,
        /// <summary>
        /// Компас - магнетометр - ось Z
        /// </summary>
        MagnetometerZ = 12221,

        /// <summary>
        /// Температура
        /// </summary>
        Temperature = 12300,
        /// <summary>
        /// Подтип кривой CO2
        /// </summary>
        CO2 = 12301,

        /// <summary>
        /// Активность
        /// </summary>
        MotionActivity = 13000,
        /// <summary>
        /// Цифровая активность
        /// </summary>
        MA_EMG_1 = 13001,
        /// <summary>
        /// Цифровая активность
        /// </summary>
        MA_EMG_2 = 13002,

        /// <summary>
        /// Положение тела
        /// </summary>
        BodyPosition = 13100,
        /// <summary>
        /// Положение тела - угол поворота
        /// </summary>
		AxisAngleA = 13101,
        /// <summary>
        /// Положение тела - поворот x
        /// </summary>
		AxisAngleX = 13102,
        /// <summary>
        /// Положение тела - поворот y
        /// </summary>
		AxisAngleY = 13103,
        /// <summary>
        /// Положение тела - поворот z
        /// </summary>
		AxisAngleZ = 13104,
        /// <summary>
        /// Положение тела - кватернион q0
        /// </summary>
		Quaternion0 = 13105,
        /// <summary>
        /// Положение тела - кватернион q1
        /// </summary>
		Quaternion1 = 13106,
        /// <summary>
        /// Положение тела - кватернион q2
        /// </summary>
		Quaternion2 = 13107,
        /// <summary>
        /// Положение тела - кватернион q3
        /// </summary>
		Quaternion3 = 13108,
        /// <summary>
        /// Положение тела - сгибание/разгибание
        /// </summary>
        FlexionExtension = 13109,
        /// <summary>
        /// Положение тела - отведение/приведение
        /// </summary>
		AbductionAdduction = 13110,
        /// <summary>
        /// Положение тела - ротация
        /// </summary>
		Rotation = 13111,

        // Кривая сердечного ритма
        HeartRate = 13112,
        // Активность
        ActivityCounts = 13113,
        /// <summary>
        /// МИ (PI) - Подтип кривой МИ (PI)
        /// </summary>
        PI = 13114,

        /// <summary>
        /// Статус
        /// </summary>
        Status = 13115,

        /// <summary>
        /// Подтип кривой SpO2 (Алгоритм ББ)
        /// </summary>
        SpO2bb = 13116,

        /// <summary>
        /// SpO2 - Подтип кривой SpO2 (Быстрый алгоритм)
        /// </summary>
        SpO2fast = 13117,

        /// <summary>
        /// Battery level curve of a device.
        /// </summary>
        CurveBatt = 13118,

        /// <summary>
        /// Subtypes named by MelraVex.Devices.ECG that have no equivalent above. They keep to
        /// the blocks of their kinds: ECG leads and channels at 6068..6209 (strictly between
        /// UndefinedSimpleLead and UndefinedRespiration, which ECGDevice compares by range),
        /// sphygmogram transducer channels at 9004..9024, phono bands at 10013..10017 (PhonoLow to
        /// PhonoAudible form a range without PhonoRaw), the EMG channels 2 and 3.
        /// </summary>
        N = 6068,
        R = 6069,
        L = 6070,
        F = 6071,
        Channel1 = 6072,
        Channel2 = 6073,
        Channel3 = 6074,
        Channel4 = 6075,
        Channel5 = 6076,
        Channel6 = 6077,
        Channel7 = 6078,
        Channel8 = 6079,
        Channel9 = 6080,
        Channel10 = 6081,
        Channel11 = 6082,
        Channel12 = 6083,
        Channel42 = 6084,
        Channel43 = 6085,
        Channel44 = 6086,
        Channel45 = 6087,
        Channel46 = 6088,
        Channel47 = 6089,
        Channel48 = 6090,
        Channel49 = 6091,
        Channel50 = 6092,
        Channel51 = 6093,
        Channel52 = 6094,
        Channel53 = 6095,
        Channel54 = 6096,
        Channel55 = 6097,
        Channel500 = 6098,
        Channel501 = 6099,
        Channel502 = 6100,
        Channel503 = 6101,
        Channel504 = 6102,
        Channel505 = 6103,
        Channel_IIs = 6104,
        Channel_III = 6105,
        Channel_AVL = 6106,
        Channel_AVR = 6107,
        ChannelDirect2 = 6108,
        ChannelDirect3 = 6109,
        ChannelDirect4 = 6110,
        ChannelDirect5 = 6111,
        ChannelDirect6 = 6112,
        ChannelDirect7 = 6113,
        Direct1 = 6114,
        Direct2 = 6115,
        Direct3 = 6116,
        Direct4 = 6117,
        Direct5 = 6118,
        Direct6 = 6119,
        D1 = 6120,
        D2 = 6121,
        D3 = 6122,
        R1 = 6123,
        R2 = 6124,
        R3 = 6125,
        ECG_Nader = 6126,
        ECG_Ant2Ant4 = 6127,
        ECG_Ant4Ant3 = 6128,
        CH1 = 6129,
        CH2 = 6130,
        CH3 = 6131,
        Nehb_Sag = 6132,
        Nebh_Front = 6133,
        Nehb_Diago = 6134,
        SlopakPartilla_V1 = 6135,
        SlopakPartilla_V2 = 6136,
        SlopakPartilla_V3 = 6137,
        SlopakPartilla_V4 = 6138,
        PartillaR_V3 = 6139,
        PartillaR_V4 = 6140,
        PartillaR_V5 = 6141,
        PartillaR_V6 = 6142,
        McFeeParungao_V1 = 6143,
        McFeeParungao_V2 = 6144,
        McFeeParungao_V3 = 6145,
        McFeeParungao_V5 = 6146,
        McFeeParungao_V6 = 6147,
        CategoryIIR_Vd = 6148,
        CategoryIIR_V2d = 6149,
        CategoryIIR_V3d = 6150,
        CategoryIIR_V4d = 6151,
        CategoryIIR_V5d = 6152,
        CategoryIIR_V6d = 6153,
        CategoryIIR_V7d = 6154,
        CategoryIIR_V8d = 6155,
        DI = 6156,
        DXf = 6157,
        DYf = 6158,
        DZf = 6159,
        X_ = 6160,
        Y_ = 6161,
        Z_ = 6162,
        XN = 6163,
        YN = 6164,
        ZN = 6165,
        MC_V = 6166,
        MC_W = 6167,
        MC_Z = 6168,
        GT = 6169,
        PT = 6170,
        RT = 6171,
        T1 = 6172,
        T2 = 6173,
        T3 = 6174,
        T4 = 6175,
        T5 = 6176,
        T6 = 6177,
        T7 = 6178,
        T8 = 6179,
        T10 = 6181,
        T11 = 6182,
        T12 = 6183,
        T13 = 6184,
        T14 = 6185,
        T15 = 6186,
        T1B = 6187,
        T2B = 6188,
        T3B = 6189,
        T4B = 6190,
        T5B = 6191,
        T6B = 6192,
        T7B = 6193,
        T8B = 6194,
        T42 = 6195,
        T43 = 6196,
        T44 = 6197,
        T45 = 6198,
        T46 = 6199,
        T47 = 6200,
        T48 = 6201,
        T49 = 6202,
        T50 = 6203,
        T51 = 6204,
        T52 = 6205,
        T53 = 6206,
        T54 = 6207,
        T55 = 6208,
        C7 = 6209,
        SPHG4_C10 = 9004,
        SPHG4_C11 = 9005,
        SPHG4_C12 = 9006,
        SPHG4_C13 = 9007,
        SPHGChannel0 = 9008,
        SPHGChannel1 = 9009,
        SPHGChannel2 = 9010,
        SPHGChannel3 = 9011,
        SFGx = 9012,
        SFGy = 9013,
        SFGz = 9014,
        SFGg = 9015,
        Vx = 9016,
        PG_II = 9017,
        PG_VIII = 9018,
        PG_IX = 9019,
        PG_X = 9020,
        T24 = 9021,
        T25 = 9022,
        T26 = 9023,
        T27 = 9024,
        PhonoRaw = 10013,
        PhonoLow = 10014,
        PhonoMedium = 10015,
        PhonoHigh = 10016,
        PhonoAudible = 10017,
        EMG1 = 2,
        EMG2 = 3,
        ECG_pg1 = 7003,
        RheoPlet = 8038,
        GSR = 12302,

        /// <summary>
        /// Other names of the subtypes above, used by the EDF converter (MelraVex.Components.Converters)
        /// and MelraVex.Devices.ECG. Each has the value of the member it names, so ToString of such
        /// a value may give either name.
        /// </summary>
        None = Unknown,
        UndefinedSimpleLead = ECG,
        UndefinedRespiration = PG,
        UndefinedSphygmo = SPHG,
        I = ecgI,
        II = ecgII,
        III = ecgIII,
        AVR = ecgAVR,
        AVL = ecgAVL,
        AVF = ecgAVF,
        aVR = ecgAVR,
        aVL = ecgAVL,
        aVF = ecgAVF,
        mavR = ecgMAVR,
        V1 = ecgV1,
        V2 = ecgV2,
        V3 = ecgV3,
        V4 = ecgV4,
        V5 = ecgV5,
        V6 = ecgV6,
        V7 = ecgV7,
        V8 = ecgV8,
        X = ecgX,
        Y = ecgY,
        Z = ecgZ,
        D = ecgD,
        A = ecgA,
        J = ecgJ,
        S1 = ecgS1,
        S2 = ecgS2,
        S3 = ecgS3,
        S4 = ecgS4,
        MPX = ecgMPX,
        MPY = ecgMPY,
        MPZ = ecgMPZ,
        Lead1 = ecg1,
        Lead2 = ecg2,
        Lead3 = ecg3,
        Lead4 = ecg4,
        Lead5 = ecg5,
        Lead6 = ecg6,
        Lead7 = ecg7,
        Lead8 = ecg8,
        LeadI = ecgI,
        LeadII = ecgII,
        LeadIII = ecgIII,
        LeadAVR = ecgAVR,
        LeadAVL = ecgAVL,
        LeadAVF = ecgAVF,
        LeadMinusAVR = ecgMAVR,
        LeadV1 = ecgV1,
        LeadV2 = ecgV2,
        LeadV3 = ecgV3,
        LeadV4 = ecgV4,
        LeadV5 = ecgV5,
        LeadV6 = ecgV6,
        ECG1 = ecgI,
        ECG2 = ecgII,
        ECG3 = ecgIII,
        ECG_I = ecgI,
        ECG_II = ecgII,
        ECG_III = ecgIII,
        ECG_aVR = ecgAVR,
        ECG_aVL = ecgAVL,
        ECG_aVF = ecgAVF,
        ECG_minus_aVR = ecgMAVR,
        Invert_aVR = ecgMAVR,
        Frank_X = ecgX,
        Frank_Y = ecgY,
        Frank_Z = ecgZ,
        ChestFranklX = ecgX,
        ChestFranklY = ecgY,
        ChestFranklZ = ecgZ,
        NehbD = ecgD,
        NehbA = ecgA,
        NehbJ = ecgJ,
        EKG_I = ecgI,
        EKG_II = ecgII,
        EKG_III = ecgIII,
        EKG_avR = ecgAVR,
        EKG_avL = ecgAVL,
        EKG_avF = ecgAVF,
        EKG_maVR = ecgMAVR,
        EKG_V1 = ecgV1,
        EKG_V2 = ecgV2,
        EKG_V3 = ecgV3,
        EKG_V4 = ecgV4,
        EKG_V5 = ecgV5,
        EKG_V6 = ecgV6,
        EKG_V7 = ecgV7,
        EKG_V8 = ecgV8,
        EKG_X = ecgX,
        EKG_Y = ecgY,
        EKG_Z = ecgZ,
        EKG_A = ecgA,
        EKG_D = ecgD,
        EKG_J = ecgJ,
        EKG_S1 = ecgS1,
        EKG_S2 = ecgS2,
        EKG_S3 = ecgS3,
        EKG_S4 = ecgS4,
        EKG_MPX = ecgMPX,
        EKG_MPY = ecgMPY,
        EKG_MPZ = ecgMPZ,
        EKG_Lead1 = ecg1,
        EKG_Lead2 = ecg2,
        EKG_Lead3 = ecg3,
        EKG_Lead4 = ecg4,
        EKG_Lead5 = ecg5,
        EKG_Lead6 = ecg6,
        EKG_Lead7 = ecg7,
        EKG_Lead8 = ecg8,
        EKG_C1 = ecgC1,
        EKG_C2 = ecgC2,
        EKG_C3 = ecgC3,
        EKG_C4 = ecgC4,
        EKG_C5 = ecgC5,
        EKG_C6 = ecgC6,
        EMG_L_LEG = EMGLeftLeg,
        EMG_R_LEG = EMGRightLeg,
        EOG_Left_Eye = EOGLeft,
        EOG_Right_Eye = EOGRight,
        Carotid = sphgCarotid,
        Radial = sphgRadial,
        Femoral = sphgFemoral,
        SPHYGMO_CAROTID = sphgCarotid,
        SPHYGMO_FEMORAL = sphgFemoral,
        SPHYGMO_RADIAL = sphgRadial,
        PHONO_APEX = phonoG,
        PHONO_BASA = phonoH,
        PHONO_M1 = phonoM1,
        PHONO_M2 = phonoM2,
        PHONO_TRACHEA = phonoT,
        PulsSignal = PPG,
        Seismo = SEISMO,
        CurveHR = HeartRate,

        /// <summary>
        /// Position sensor channels (MelraVex.Devices.PositionSensors), in a block of their own:
        /// 14000 + the channel number. The emulator finds its channels by these names in EDF
        /// annotations ("N:All_CH_101"), so each must print as written and so shares its value
        /// with no other member.
        /// </summary>
        All_CH_101 = 14101,
        All_CH_102 = 14102,
        All_CH_103 = 14103,
        All_CH_104 = 14104,
        All_CH_105 = 14105,
        All_CH_106 = 14106,
        All_CH_107 = 14107,
        All_CH_108 = 14108,
        All_CH_109 = 14109,
        All_CH_110 = 14110,
        All_CH_111 = 14111,
        All_CH_112 = 14112,
        All_CH_201 = 14201,
        All_CH_202 = 14202,
        All_CH_203 = 14203,
        All_CH_204 = 14204,
        All_CH_205 = 14205,
        All_CH_206 = 14206,
        All_CH_207 = 14207,
        All_CH_208 = 14208,
        All_CH_301 = 14301,
        All_CH_302 = 14302,
    }

    /// <summary>
    /// Единицы измерения представления кривых
    /// </summary>
    [Serializable()]
	public enum CurveUnits
	{
		/// <summary>
		/// Zero is the default, so an unset units field reads as Unknown. The values are
		/// serialized, so do not renumber them.
		/// </summary>
		Unknown=0,
		/// <summary>
		/// The SI base and derived units come first, at 1 to 20. Prefixed and compound units are
		/// appended from 21 upward.
		/// </summary>
		Volt=1,
		Ohm=2,
		Ampere=3,
		CelsiusDegree=4,
		Second=5,
		Metre=6,
		Kilogram=7,
		Pascal=8,
		/// <summary>
		/// NormalUnits and the decibel variants 18 to 20 are separate members. Each must keep its
		/// own number.
		/// </summary>
		NormalUnits=9,
		DB=10,
		AngleMin=11,
		BrightLogUnits=12,
		mmHg=13,
		Tesla=14,
		Percent=15,
		AccelerationUnits=16,
		Newton=17,
		DBSPL=18,
		DBHL=19,
		DBnHL=20,

		/// <summary>
		/// Ом/c
		/// </summary>
		Ohm_s=21,

		/// <summary>
		/// Ом/с^2
		/// </summary>
		Ohm_s2=22,

		/// <summary>
		/// mA
		/// </summary>
		mAmpere=23,

		/// <summary>
		/// µV
		/// </summary>
		mcVolt=24,

        /// <summary>
        /// msec
        /// </summary>
        msec=25,

        /// <summary>
        /// µV/с^2
        /// </summary>
        mcVolt_s2 = 26,

        /// <summary>
        /// mV
        /// </summary>
        mVolt = 27,

        /// <summary>
        /// Pieces
        /// </summary>
        Pieces = 28,

        /// <summary>
        /// Steps/Min
        /// </summary>
        StepsPerMinute = 29,

        /// <summary>
        /// м/с
        /// </summary>
        MetersPerSecond = 30,

        /// <summary>
        /// cм
        /// </summary>
        Centimetre = 31,

        /// <summary>
        /// км
        /// </summary>
        Kilometers = 32,

        /// <summary>
        /// км/ч
        /// </summary>
        KilometersPerHour = 33,

        /// <summary>
        /// G
        /// </summary>
        GUnits = 34,

        /// <summary>
        /// rad/s
        /// </summary>
        RadianPerSecond = 35,

        /// <summary>
        /// °/s
        /// </summary>
        DegreePerSecond = 36,

        /// <summary>
        /// rad
        /// </summary>
        Radians = 37,

        /// <summary>
        /// °
        /// </summary>
        Degrees = 38,

        /// <summary>
        /// µA
        /// </summary>
        µA = 39,

        /// <summary>
        /// Other names of the units above (MelraVex.Devices, MelraVex.Devices.PositionSensors), with
        /// the same values.
        /// </summary>
        dB = DB,
        CU_ACC_G = GUnits,
        CU_ANGULAR_SPD_DEG = DegreePerSecond,
        CU_MF = Tesla,
        CU_D = Degrees,
        CU_NONE = Unknown,
        CU_EMG_MV = mVolt
    }

	/// <summary>
	/// This enum has no Serializable attribute and no explicit values, so M is 0 and MK is 1.
	/// Reordering the members changes those numbers.
	/// </summary>
	public enum CurveUnitsPrefix
	{
		/// <summary>
		/// M is the first member and so is also the default value.
		/// </summary>
		M,
		MK			// единица измерения*0.000001 (10^-6)
	}
	#endregion

	#region CurvePointType

	/// <summary>
	/// Типы меток на кривой.
	/// </summary>
	[Serializable()]
	public enum CurvePointType
	{
		/// <summary>
		/// Markers are grouped by range: tests 1 to 999, events from 1000, stimuli from 10000,
		/// points and blocks from 11000 upward. Zero is the default and stays Unknown. Values are
		/// stored, so do not renumber them.
		/// </summary>
		Unknown=0,
		/// <summary>
		/// The test kinds run without gaps from 1 to 35. testUser and testEnd sit at 998 and 999,
		/// leaving room for new tests below them.
		/// </summary>
		testBackground=1,				// фон
		testOrthostatic=2,				// проба ортостатическая
		testClinostatic=3,				// проба клиностатическая
		testPhoto=4,					// фотостимуляция
		testPhono=5,					// фонотестирование
		testCurrent=6,					// электростимуляция
		testHyperventilation=7,			// проба гипервентиляция
		testPsycho=8,					// психотестирование
		testSpiro=9,					// функциональные пробы со спирографом
		testTurnHeadRight=10,			// поворот головы направо
		testTurnHeadLeft=11,			// поворот головы налево
		testThrowHeadBack=12,			// запрокидывание головы
		testPharma=13,					// фармапроба
		testPattern=14,					// Стимуляция паттерном
		testMagnit=15,					// Магнитная стимуляция
		testPostural=16,				// Постуральная проба
		testHyperemia=17,				// Гиперемическая проба
		testRpgVentilation=18,			// Проба с вентиляцией
		testWarmup=19,					// Функциональная проба "разминка"
		testStress=20,					// Нагрузочная проба в режиме стресса
		testRecovery=21,				// Нагрузочная проба в режиме восстановления
		testSPHG=22,					// Ручное добавление пульсовой волны для записи СФГ
		testCognitiveEP_P300=23,		// Когнитивные потенциалы: P300
		testCognitiveEP_MMN=24,			// Когнитивные потенциалы: MMN
		testCognitiveEP_CNV=25,			// Когнитивные потенциалы: CNV
		testBereischaftPotentials=26,	//Потенциалы готовности для когнитивных ВП
        testOcclusion=27,               // Окклюзионная проба
        testHeadForward=28,             // Проба с наклоном головы вперед
        testValsalva=29,                // Проба Вальсальвы
        testIsometric=30,               // Изометрическая проба
        testDeepBreath=31,              // Глубокое дыхание
        testCognitiveEP_GoNoGo=32,     // Когнитивные потенциалы: Go/NoGo
        testCognitiveEP_AdvancedERP=33,     // Когнитивные потенциалы: Расширенный
		/// <summary>
		/// Value 34 is kept so codes stay compatible with the Presentation stimulus software.
		/// </summary>
		testPresentationStimualtion=34,	// Presentation compatible code
		testCognitiveEP_P50=35,         // Когнитивные потенциалы: P50
        /// <summary>
        /// testUser and testEnd are pinned at the top of the test range, so new tests go below 998.
        /// </summary>
        testUser=998,                   // Пользовательский тест
		testEnd=999,					// конец теста

		/// <summary>
		/// The event range starts at 1000. The existing comment says this value is not available
		/// for writing.
		/// </summary>
		eventUnknown=1000,				// сообщение - неопознанное (недоступно для записи)
		eventComment=1001,				// сообщение - комментарий оператора
		eventDeviceParams=1002,			// параметры усилителей установлены
		eventBreak=1003,				// наблюдение прервано
		eventRealTime=1004,				// обновление реального времени
		eventRheoImpedance=1005,		// смена импеданса реограммы
		eventBPValues=1006,				// артериальное давление
		eventSpO2=1007,					// сатурация
		eventBlock=1008,				// выброс (видимый, не артефакт)
		eventImpedance=1009,			// замер импедансов на канале
		eventRecordingError=1010,		// ошибка при записи (пропуск пакета, выдернули кабель, ...)
		eventButton=1011,				// ручной ввод метки
		eventPacemaker=1012,			// стимуляция кардиостимулятора
		eventResetFilters=1013,			// сброс фильтров
		eventTemperature=1014,			// температура
		eventVeloLoad=1015,				// нагрузка велоэргометра
		eventTreadmillLoad=1016,		// нагрузка тредмила
		eventSoundComment=1017,			// звуковой комментарий
		eventBorgScale=1018,			// ввод результатов по шкале Борга
		eventPrinted=1019,				// передано на печать
		eventStartPrinting=1020,		// начало синхронной печати
		eventEndPrinting=1021,			// конец синхронной печати
		/// <summary>
		/// Recording start and end are separate codes, 1022 and 1023, so a reader can pair them.
		/// </summary>
		eventRecordStart=1022,			// сообщение о начале записи
		eventRecordEnd=1023,            // сообщение о завершении записи
		/// <summary>
		/// Start and end markers come in pairs of consecutive codes, as here and for printing and
		/// coagulation.
		/// </summary>
		eventStrainingStart=1024,		// начало нагрузки
		eventStrainingEnd=1025,			// конец нагрузки
		eventCurvesSet=1026,			// смена статуса - наблюдается одновременно несколько кривых
		eventRhythm=1027,				// смена ритма с данной ЭКГ точки
		eventBaseLine=1028,				// базовая метка, метка синхронизации
		eventIOMAlarm=1029,             // выход мониторируемых параметров за сигнальные значения
		eventStimulationParams=1030,	// параметры стимуляции
		eventAlarm=1031,				// тревога
		eventDeviceError=1032,			// ошибка прибора
		eventAction=1033,				// разовое действие
		eventCoagulationStart=1034,		// начало коагуляции
		eventCoagulationEnd=1035,		// конец коагуляции
		eventManualWorkloadSet=1036,	// ручная установка нагрузки
		eventManualSpeedSet=1037,		// ручная установка скорости
		eventManualElevationSet=1038,	// ручная установка подъёма
		eventWorkloadIncrease=1039,		// инкремент нагрузки
		eventWorkloadDecrease=1040,		// декремент нагрузки
		eventWorkloadChangePercent=1041,// процентное изменение нагрузки
		eventSpeedChangePercent=1042,	// процентное изменение скорости
		eventElevationChangePercent=1043,// процентное изменение подъёма
		/// <summary>
		/// The event codes run without gaps from 1000 to 1052. Add new events after 1052.
		/// </summary>
		eventRecordFragment=1044,		// фрагмент кривой записан

		/// <summary>
		/// The values after 1044 continue the same event sequence.
		/// </summary>
		eventPacemakerForm=1045,		//Форма стимуляции кардиостимулятора
		eventStepCycle=1046,		    // точка синхронизации шагомера
        eventStepCycleParameters=1047,  // параметры шагомера
        eventPacketLoss=1048,           // потеря пакетов
        eventPacketCounter=1049,        // счетчик пакетов
        eventDeviceTimer=1050,            // таймер прибора
        /// <summary>
        /// Value 1051 has no description, but its number is fixed like the rest.
        /// </summary>
        eventPositionSensorSyncCounter = 1051,
        eventSpO2bb = 1052,             // сатурация (алгоритм ББ)


        /// <summary>
        /// Event marks named by MelraVex.Devices.ECG that have no equivalent above.
        /// </summary>
        Event11 = 1053,             // метка стимула с входа синхронизации (Escargot)
        BreakNote = 1054,           // обрыв электрода
        CSTick = 1055,              // метка входа синхронизации
        PaceAdditionalMark = 1056,  // дополнительная метка кардиостимулятора

        /// <summary>
        /// Event marks named by the EDF converter (MelraVex.Components.Converters) and the device
        /// modules (MelraVex.Devices.ECG, MelraVex.Devices). They
        /// have values of their own: the EDF converter writes a mark's type name into the file's
        /// annotations, and a name that shared its value with another could print as the other.
        /// </summary>
        Event = 1057,
        DEVICE_PARAMS = 1058,
        Event1003 = 1059,
        PatientEvent = 1060,
        PacemakerForm = 1061,


		/// <summary>
		/// The stimulus range starts at 10000. The hex figure after each code is the same number in
		/// hexadecimal, for example 10000 = $2710 and 10015 = $271F.
		/// </summary>
		stimUnknown=10000,				// Неизвестная стимуляция $2710
		stimFlash=10001,				// Вспышки $2711
		stimAudio=10002,				// Звук $2712
		stimCurrent=10003,				// Электрический ток $2713
		stimPattern=10004,				// Паттерн $2714
		stimTrigIn=10005,				// Триггер $2715
		stimTendonHammer=10006,			// Удар перкуссионного молоточка $2716
		stimMagnit=10007,				// Магнитная стимуляция $2717
		/// <summary>
		/// stimAudio2 is 10008, which is $2718 in hexadecimal.
		/// </summary>
		stimAudio2=10008,				// Последовательность щелчков ($2718)
		stimCurrent2=10009,				// Последовательность импульсов тока $2719
		stimThreshold=10010,			// Пороговая стимуляция $271A
		stimPacemaker=10011,			// Стимуляция кардиостимулятора $271B
		stimMagnit2=10012,				// Магнитная с регулировкой длительности тетануса $271C
		stimCurrent3=10013,				// Переменный ток $271D
		stimCurrent4=10014,				// Постоянный ток $271E
		stimBreathHolding=10015,		// Задержка дыхания $271F
		/// <summary>
		/// Values 10016 to 10019 continue the stimulus sequence.
		/// </summary>
		stimCurrent5=10016,
		stimCurrent6=10017,
		stimCurrent7=10018,
		stimCurrent8=10019,
		/// <summary>
		/// Value 10020 keeps stimuli compatible with Presentation codes.
		/// </summary>
		stimPresentation=10020,			//Presentation compatible stimulation code
		/// <summary>
		/// 10021 is $2725 in hexadecimal, in step with the hex figures given for the earlier
		/// stimuli.
		/// </summary>
		stimCurrentTES=10021,			// Импульсы тока для транскраниальной электростимуляции $2725
		stimMagnit3=10022,				// Магнитная стимуляция с регулировкой длительности 1 импульса
		stimMagnit4=10023,				// Магнитная стимуляция с регулировкой длительности 1 тетанического стимула
		/// <summary>
		/// This is the last stimulus code. The point range starts at 11000.
		/// </summary>
		stimEndOfStimulation=10024,		// Завершение стимуляции

		/// <summary>
		/// Each signal kind gets a base value for its points: EP 11000, MEP 12000, ECG 13000,
		/// rheogram 14000, EEG 15000 and polysomnography 16000.
		/// </summary>
		pointEP=11000,					// просто метка ВП
		pointMEP=12000,					// просто метка ЭМГ
		pointECG=13000,					// просто метка ЭКГ
		pointECGQRS=13001,				// просто метка ЭКГ на зубце R
		/// <summary>
		/// The ECG point codes run without gaps from 13001 to 13012.
		/// </summary>
		pointECGQ=13002,
		pointHRVHF=13003,				// высокочастотная составляющая PSD (в%)
		pointHRVLF=13004,				// низкочастотная составляющая PSD (в%)
		pointGasData=13005,				// метка вдоха
		pointHypoxiPower=13006,			// метка мощности
		pointHypoxiPressure=13007,		// метка давления
		pointHypoxiTemperature=13008,	// метка температуры
		pointHypoxiRPM=13009,			// метка оборотов
		pointHypoxiHeartRate=13010,		// метка ЧСС
		pointHRVAR=13011,				// метка RR-интервала для расчета моделей авторегресии RRi
		pointCheckupTags=13012,         // Метка чекапа

		/// <summary>
		/// The cardiac analysis points start at 13500 and run without gaps to 13522.
		/// </summary>
		pointCA=13500,					// Общий тип меток КА
		pointCA_PBegin=13501,			// Начало зубца Р
		pointCA_P=13502,				// Пик зубца P
		pointCA_P2=13503,				// Бифуркация (раздвоение) зубца P
		pointCA_PEnd=13504,				// Окончание зубца P
		pointCA_QBegin=13505,			// Начало зубца Q
		pointCA_Q=13506,				// Пик зубца Q
		pointCA_QRSBegin=13507,			// Начало комплекса QRS
		pointCA_R=13508,				// Пик зубца R
		pointCA_R1=13509,				// Первая бифуркация (раздвоение) зубца R
		pointCA_R2=13510,				// Вторая бифуркация (раздвоение) зубца R
		pointCA_S=13511,				// Пик зубца S
		pointCA_S1=13512,				// Первая бифуркация (раздвоение) зубца S
		pointCA_S2=13513,				// Вторая бифуркация (раздвоение) зубца S
		pointCA_QRSEnd=13514,			// Окончание комплекса QRS
		pointCA_ST=13515,				// Подъём ST интервала
		pointCA_TBegin=13516,			// Начало зубца T
		pointCA_T=13517,				// Пик зубца T
		pointCA_T2=13518,				// Бифуркация (раздвоение) зубца T
		pointCA_TEnd=13519,				// Окончание зубца T
		pointCA_UBegin=13520,			// Начало зубца U
		pointCA_U=13521,				// Пик зубца U
		pointCA_UEnd=13522,				// Окончание зубца U
		
		/// <summary>
		/// Manual measurement points start at 13700, apart from the wave points 13500 to 13522.
		/// </summary>
		pointCA_MeasureLeft=13700,		// ручные метки измерений слева (например, для элементарных комплексов)
		pointCA_MeasureRight=13701,		// ручные метки измерений справа (например, для элементарных комплексов)

		/// <summary>
		/// Value 13702 follows the manual measurement points.
		/// </summary>
		pointCA_QRST=13702,				// ручные метки измерений при построении QRST средней кардиограмм

		/// <summary>
		/// HR and RR points each have their own base, 13800 and 13900.
		/// </summary>
		pointHR=13800,					// метка значения ЧСС в определенный момент времени

		pointRR=13900,					// метка значения RR-интервала в определенный момент времени
		/// <summary>
		/// The RR statistic points take 13901 to 13904.
		/// </summary>
		pointRRMin=13901,				// метка минимального RR-интервала
		pointRRMax=13902,				// метка максимального RR-интервала
		/// <summary>
		/// Values 13903 and 13904 are fixed like the rest of the block.
		/// </summary>
		pointRR15=13903,
		pointRR30=13904,

		/// <summary>
		/// The rheogram points run without gaps from 14000 to 14010.
		/// </summary>
		pointRheo=14000,				// случайная метка
		pointRheoWaveBegin=14001,		// дифф.реограмма-начало волны
		pointRheoDiffMax=14002,			// дифф.реограмма-первый максимум
		pointRheoWaveTop=14003,			// вершина волны реограммы(реовазограммы)
		pointRheoIncizur=14004,			// появление инцизуры
		pointRheoDiastolicWave=14005,	// диастолическая волна
		pointRheoVenousWave=14006,		// "венозная волна"
		pointRheoDiffMin=14007,			// дифф.реограмма-минимум
		pointRheoDiffMax2=14008,		// дифф.реограмма-2-й максимум
		/// <summary>
		/// The occlusion wave points take 14009 and 14010.
		/// </summary>
		pointRheoOcclusionWaveBegin=14009,//реовазограмма-начало окклюзионной волны
		pointRheoOcclusionWaveTop=14010,//реовазограмма-вершина окклюзионной волны

		/// <summary>
		/// The EEG points run without gaps from 15000 upward.
		/// </summary>
		pointEEG=15000,					// стандартная метка для меток ЭЭГ
		pointEEGStartRegistration=15001,// начали регистрировать
		pointEEGStopRegistration=15002,	// закончили регистрировать
		pointEEGDeviceError=15003,		// ошибка прибора
		pointEEGMontageChanged=15004,	// смена монтажа
		pointEEGInputRangeChanged=15005,// смена входного диапазона
		pointEEGApparatureFiltersChanged=15006,// смена аппаратурного фильтра
		pointEEGProgrammFiltersChanged=15007,// смена программного фильтра
		pointEEGStartCalibrate=15008,	// начали калибровку
		pointEEGChangeScaleX=15009,		// смена масштаба по x
		pointEEGChangeScaleY=15010,		// смена масштаба по y
		pointEEGChannelSettingsChange=15011,// смена параметров канала
		pointEEGSpike=15012,			// метка спайка
		pointEEGSharpWave=15013,		// метка комплекса "острая волна-медленная волна"
		pointEEGSynchrVideo=15014,		// метка синхронизации с видео
		pointEEGOneFlashStimul=15015,	// была одиночная фотостимуляция
		pointEEGOneAudioStimul=15016,	// была одиночная звуковая стимуляция
		pointEEGOneCurrentStimul=15017,	// была одиночная эл.стимуляция
		pointEEGOnePatternStimul=15018,	// была одиночная стимуляция паттерном
		pointEEGOneMagnitStimul=15019,	// была одиночная магнитная стимуляция
		pointEEGNeuroFeedback=15020,	// Нейрофидбэк
        // NIRS INVOS 5100c
        MedtronicNIRS_INVOS_5100C_rSO2_FirstChannel = 15021,
        /// <summary>
        /// These channels take 15021 to 15024, straight after the EEG points. Channel n maps to
        /// 15020 + n.
        /// </summary>
        MedtronicNIRS_INVOS_5100C_rSO2_SecondChannel = 15022,
        MedtronicNIRS_INVOS_5100C_rSO2_ThirdChannel = 15023,
        MedtronicNIRS_INVOS_5100C_rSO2_FourthChannel = 15024,

		/// <summary>
		/// The polysomnography points run without gaps from 16000 to 16056. Add new ones after
		/// 16056 so they stay below blockUnknown=17000.
		/// </summary>
		pointPolySomnographyActivation=16000,		// Активация
		pointPolySomnographyLightOn=16001,			// Свет включили
		pointPolySomnographyLightOff=16002,			// Свет выключили
		pointPolySomnographyPatientStandUp=16003,	// Пациент встал
		pointPolySomnographyPatientLieDown=16004,	// Пациент лег
		pointPolySomnographyPatientStartMoving=16005,// Пациент ворочается
		pointPolySomnographyPatientEndMoving=16006,	// Пациент перестал ворочаться
		pointPolySomnographyHeartRate=16007,		// Частота сердечных сокращений в минуту
		pointPolySomnographyBreathRate=16008,		// Частота вдохов и выдохов в минуту
		pointBreath=16009,							// Метка на кривой "дыхание"
		pointBreathAbdomen=16010,					// Метка на кривой "экскурсия брюшной стенки"
		pointBreathChest=16011,						// Метка на кривой "экскурсия грудной стенки"
		/// <summary>
		/// Apnea markers tag both the start and the end of an episode with the same code, as their
		/// comments say.
		/// </summary>
		pointPolySomnographyCentralApnea=16012,		// Метка начала и конца ЦА
		pointPolySomnographyObstructiveApnea=16013,	// Метка начала и конца ОА
		pointPolySomnographyMixedApnea=16014,		// Метка начала и конца СА
		pointPolySomnographyHypopnea=16015,			// Метка начала и конца ГА
		pointPolySomnographySleepSpindle=16016,		// Метка начала и конца сонного веретена
		pointPolySomnographyK_complex=16017,		// Метка начала и конца К-комплекса
		/// <summary>
		/// Value 16018 is fixed like its neighbours.
		/// </summary>
		pointPolySomnographyDesaturation=16018,		
		pointPolySomnographySnore=16019,			// Храп
		pointPolySomnographyTachycardia=16020,		// Тахикардия
		pointPolySomnographyBrachycardia=16021,		// Брадикардия
		pointPolySomnographyAsystolia=16022,		// Асистолия
		pointPolySomnographyLegsMovements=16023,	// Движения конечностей
		pointPolySomnographyUserPhenomenon=16024,	// Другие феномены
		/// <summary>
		/// The body position codes take 16025 to 16028.
		/// </summary>
		pointPolySomnographyPatientLieDownSpine=16025,		//Пациент лежит на спине
		pointPolySomnographyPatientLieDownRight=16026,		//Пациент лежит на правом боку
		pointPolySomnographyPatientLieDownLeft=16027,		//Пациент лежит на левом боку
		pointPolySomnographyPatientLieDownProne=16028,		//Пациент лежит на животе
		pointPolySomnographyPeriodicalLegsMovements=16029,	// Метка начала и конца периодичного движения конечностей
		pointPolySomnographyCPAPPressureManualInput=16030,	// Ручной ввод величины положительного давления (CPAP)
		pointPolySomnographyHypoventilation=16031,			// Метка начала и конца гиповентиляции
		pointPolySomnographyRespiratoryEffort=16032,		// Метка начала и конца усилий дыхания
		pointPolySomnographyREM=16033,						// Алгоритмические метки REM
		/// <summary>
		/// This EMG trigger code sits inside the polysomnography range at 16034.
		/// </summary>
		pointEMGTrigger=16034,						// Метка классификации EMG триггера
		pointPolySomnographyCheyneStokesRespiration=16035,	// Метка начала и конца Чейн- Стокса
		/// <summary>
		/// Begin and End are consecutive codes, 16036 and 16037.
		/// </summary>
		pointBegin=16036,							// Метка Begin
		pointEnd=16037,								// Метка End
        /// <summary>
        /// The codes from 16038 onward continue the same range.
        /// </summary>
        pointIOMSynchrVideo = 16038,					// Метка синхронизации с видеозаписью
        pointActivity = 16039,                       // Метка активности
        pointVCO2 = 16040, // VCO2
        pointRespV = 16041, // Ventilation
        pointRespK = 16042, // Respiratory quotient
        pointVO2 = 16043, // VO2
        pointBodyTemperature = 16044,	// Температура тела
        pointIlluminationSensorValue = 16045,	// Значение датчика освещенности
        /// <summary>
        /// Start and end of a break in device data take consecutive codes, 16046 and 16047.
        /// </summary>
        pointDeviceDataTransmittingBreakStart = 16046, // Начало прерывания трансляции данных прибора
        pointDeviceDataTransmittingBreakEnd = 16047, // Конец прерывания трансляции данных прибора
        pointEnergy = 16048, // энергозатраты
        /// <summary>
        /// Value 16049 is fixed like its neighbours.
        /// </summary>
        pointUARS = 16049,
        pointBruxism = 16050, // Метка брюксизма
        /// <summary>
        /// The manual ventilation entries take 16051 to 16054.
        /// </summary>
        pointPolySomnographyEPAPPressureManualInput = 16051,	// Ручной ввод величины положительного давления (EPAP)
        pointPolySomnographyIPAPPressureManualInput = 16052,	// Ручной ввод величины положительного давления (IPAP)
        pointPolySomnographyTidalVolumeManualInput = 16053,	// Ручной ввод дыхательного объема (TidalVolume)
        pointPolySomnographyLeaksManualInput = 16054,	// Ручной ввод утечек
        /// <summary>
        /// This is the last polysomnography code so far, 16056.
        /// </summary>
        pointPolySomnographyCentralHypopnea = 16055,			// Метка начала и конца ЦГ
        pointPolySomnographyCyclicAlternatingPattern = 16056,   // Метка начала и конца цикл.альтернирующих комплексов

		/// <summary>
		/// The block range starts at 17000 and runs without gaps up to 17016.
		/// </summary>
		blockUnknown=17000,				// Неопознанный блок
		blockArtefact=17001,			// Артефакт
		blockEpiActivity=17002,			// Зона эпиактивности
		blockUserBlock=17003,			// Пользовательский блок
		/// <summary>
		/// The apnea blocks take 17004 to 17006.
		/// </summary>
		blockObstructiveHepopnea=17004,	// Зона обструктивной гипопноэ
		blockObstructiveApnea=17005,	// Зона обструктивного апноэ
		blockCentralApnea=17006,		// Зона центрального апноэ

		// Типы блоков ЭЭГ
		blockKWave=17007,				// комплекс "пик-медленная волна"
		/// <summary>
		/// The EEG block types run on from 17007 to 17010.
		/// </summary>
		blockVertexWave=17008,			// комплекс "вертекс-волна"
		blockSpike=17009,				// спайк
		blockSharpWave=17010,			// комплекс "острая волна-медленная волна"

		/// <summary>
		/// The two flow points sit among the block codes, at 17011 and 17012.
		/// </summary>
		pointInhal=17011,				// Точка отрицательного объемного тока
		pointExhal=17012,				// Точка положительного объемного тока

		/// <summary>
		/// Blocks continue at 17013 after the flow points.
		/// </summary>
		blockPrint=17013,				// Блок печати
		blockBurst=17014,				// Вспышка
		blockSuppression=17015,			// Подавление
		blockHighFrequencyOscillations=17016,	// Высокочастотные осцилляции

		/// <summary>
		/// These device value events start at 18000. PEtCO2 was later placed at 18009 because 18006
		/// to 18008 were already taken by the NINDEX values.
		/// </summary>
		eventO2CO2UnitBreathRate=18000,			// значение ЧД на датчике O2CO2Unit
		eventO2CO2UnitCalGas=18001,             // значение калибровочного газа на датчике O2CO2Unit
		eventO2CO2UnitCO2=18002,                // значение CO2 на датчике O2CO2Unit
		eventO2CO2UnitEtCO2=18003,              // значение EtCO2 на датчике O2CO2Unit
		eventO2CO2UnitFiCO2=18004,              // значение FiCO2 на датчике O2CO2Unit
		eventO2CO2UnitO2=18005,                 // значение O2 на датчике O2CO2Unit
		/// <summary>
		/// This value is out of order at 18009 because 18006 to 18008 were already used. Do not
		/// renumber it into sequence.
		/// </summary>
		eventO2CO2UnitPEtCO2=18009,             // значение PEtCO2 на датчике O2CO2Unit

		/// <summary>
		/// The NINDEX values take 18006 to 18008.
		/// </summary>
		eventNINDEX=18006,						// значение NINDEX
		eventNINDEXBS=18007,					// значение NINDEX-BS
		eventNINDEXSQ=18008,					// значение NINDEX-SQ

		/// <summary>
		/// The min and max points take 18010 and 18011.
		/// </summary>
		pointMin=18010,                         // метка минимального значения
		pointMax=18011,                         // метка максимального значения

		/// <summary>
		/// Start and stop of monitoring take consecutive codes, 18012 and 18013.
		/// </summary>
		eventStartMonitoring=18012,             // Начало мониторирования
		eventStopMonitoring=18013,              // Конец мониторирования

		//Для отрисовки непрерывных сигналов
		eventStimulationStart=18014,		//Начало непрерывной стимуляции

		// Значения для режима Holter
		eventHR=18015,						// Значение ЧСС
		/// <summary>
		/// The Holter values take 18015 to 18017. The highest code so far is 18017.
		/// </summary>
		eventPI=18016,						// Значение PI
		eventQRS=18017,						// Общее количество комплексов QRS
	}
	#endregion

	#region Регистрируемые действия с временной базой
	/// <summary>
	/// Various event kinds that may be generated by navigating on time domain
	/// </summary>
	[Flags]
	public enum TimeNavigateEventFlags
	{
		/// <summary>
		/// Because this is a Flags enum, members combine bitwise. None (0) means no event, so test
		/// it with equality, not with HasFlag.
		/// </summary>
		None = 0,
		Click = 0x01,
		DoubleClick = 0x02,
		Selection = 0x04,
		/// <summary>
		/// The decimal 8 is the same as 0x08, the next free bit. A new flag must use 0x10.
		/// </summary>
		CenterView = 8,
	}
	#endregion

    #region Маркировка QRS-комплексов
    /// <summary>
    /// This Flags enum combines the abnormal classes bitwise. For example, Ventricular |
    /// Extrasystole = 6.
    /// </summary>
    [Flags]
    public enum QRSType
    {
        /// <summary>
        /// Normal is 0 and means no flags are set. HasFlag(Normal) is always true, so test it with
        /// equality instead.
        /// </summary>
        Normal = 0,
        Supraventricular = 1,
        Ventricular = 2,
        Extrasystole = 4,
        VentricularTachicardia = 8
    }
    #endregion

    #region DataNotification
    /// <summary>
    /// Notification event type.
    /// </summary>
    public enum DataNotification
    {
        /// <summary>
        /// Item state was changed.
        /// </summary>
        StateChanged,

        /// <summary>
        /// The source is being deleted.
        /// </summary>
        Deleting,

        /// <summary>
        /// A new child item was added.
        /// </summary>
        ItemAdded,

        /// <summary>
        /// A child item was removed.
        /// </summary>
        ItemRemoved,

        /// <summary>
        /// Child items were reordered.
        /// </summary>
        ItemsReordered,

        /// <summary>
        /// Locking state was changed.
        /// </summary>
        UpdateLocked,
        /// <summary>
        /// The implicit values run 0 to 6, and Reset is 6. Inserting a member earlier in the list
        /// shifts the numbers after it.
        /// </summary>
        Reset,

        /// <summary>
        /// The item's data was changed (7).
        /// </summary>
        DataChanged
    }

    /// <summary>
    /// Handler of the data notification event.
    /// </summary>
    public delegate void DataNotificationHandler(object sender, DataNotificationEventArgs e);
    #endregion

    #region StreamDataType
    /// <summary>
    /// Type of the data aggregated by the IDataStream.
    /// </summary>
    public enum StreamDataType
    {
        /// <summary>
        /// Undefined type (3.6 compatible).
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Curve data.
        /// </summary>
        Curve,

        /// <summary>
        /// Video clip.
        /// </summary>
        Video,

        /// <summary>
        /// RTF document.
        /// </summary>
        ReportRtf,

        /// <summary>
        /// Binary DOCX document.
        /// </summary>
        ReportWord,
        /// <summary>
        /// Implicit numbering gives Curve=1, Video=2, ReportRtf=3, ReportWord=4, ExternalFile=5 and
        /// Audio=6. Add new types only at the end, or stored numbers change meaning.
        /// </summary>
        ExternalFile,
        /// <summary>
        /// Audio record.
        /// </summary>
        Audio,
    }
    #endregion

    /// <summary>
    /// Nearest is 0, so it is also the default value of this enum.
    /// </summary>
    public enum FindPointFlag
    {
        Nearest,
        Left,
        Right
    }
}

/*
 * Reads and writes EDF and BDF biosignal files: a fixed-width ASCII header, then data records in
 * which each channel holds a fixed number of little-endian samples (2 bytes for EDF, 3 for BDF).
 * The file-name constructor copies files from an optical drive to a temp file, opens the file and
 * parses the header and any annotation channel into Events. The other public constructors create
 * the file and fill header arrays from curves. Nothing is written until Flush, which Close calls
 * when Modified is set. Flush writes the header, then builds EDF+ annotation records and scales
 * each curve sample into the digital range.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using MelraVex.Prototype.MinoLor;
using MelraVex.Curves;
using MelraVex.Common;

using System.Windows;
using MelraVex.Components.Converters.Properties;

using System.Runtime.InteropServices;
using WSMessageBox = MelraVex.WPFComponents.ScalableWindows.NSMessageBox;

namespace MelraVex.Components.Converters
{
	public class EDF
	{
		/// <summary>
		/// Path of the file actually opened, which after an optical-drive copy is the temp copy
		/// that Close deletes.
		/// </summary>
		protected string fileName;
		/// <summary>
		/// Parsed from the first 8-byte header field; it stays 0 when that field is not a number,
		/// as with the BIOSEMI marker.
		/// </summary>
		protected byte version;
		protected int channelsCount;
		/// <summary>
		/// Samples per data record for each channel; record layout and byte offsets are all derived
		/// from this array.
		/// </summary>
		protected int[] ticksInBlock;
		protected FileStream stream;
		protected Stream annotationsStream;
		protected string[] channelReserved;
		/// <summary>
		/// One list per data record of annotation strings, built by calcAnnotations and consumed by
		/// writeAnnotations while Flush writes data.
		/// </summary>
		private  System.Collections.Generic.List<string>[] annotations;
		/// <summary>
		/// Multiplier from curve values to the header's physical units: 1000 for mV channels,
		/// 1000000 for uV, otherwise 1.
		/// </summary>
		protected double[] Kf1;
		/// <summary>
		/// Physical units per digital step, (RealMax - RealMin) / (DigitMax - DigitMin); readers
		/// multiply by it and WriteData divides by it.
		/// </summary>
		protected double[] Kf;
		protected System.Collections.Generic.List<Curve> curves = new System.Collections.Generic.List<Curve>();
		/// <summary>
		/// Time range of the curves to export; when start equals finish the whole curve is written.
		/// </summary>
		protected double start = 0, finish = 0;
		/// <summary>
		/// Uses en-US number formats so decimals use '.'; ReadDate and the writing constructor
		/// change its date and time patterns, so later parsing depends on which of them ran.
		/// </summary>
		System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US", false);
		/// <summary>
		/// Set only when the reading constructor made a temp copy, so Close never deletes a file
		/// the caller supplied.
		/// </summary>
		private bool needToRemoveFileName = false;
		/// <summary>
		/// Added to every annotation onset and to each record's time-keeping onset; calcAnnotations
		/// resets it to 0.
		/// </summary>
		private double timeKeepingPauses = 0;
		private bool isBDF = false;
		/// <summary>
		/// Bytes per sample; the IsBDF setter keeps it at 2 for EDF or 3 for BDF, and every offset
		/// and record size is multiplied by it.
		/// </summary>
		private byte bytesForTick = 2;
		public CurvePoints Events = new CurvePoints();
		/// <summary>
		/// Set by the writing constructors; Close calls Flush only when it is true.
		/// </summary>
		public bool Modified = false;
		/// <summary>
		/// When true, Load shows a message box on a malformed file instead of throwing
		/// FileFormatException.
		/// </summary>
		public static bool ShowErrorMessages = true;

		#region DLL Import
		/// <summary>
		/// Win32 call on a drive root; IsOpticalDrive compares its result with 5, which the code
		/// treats as a CD drive.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetDriveTypeA")]
		public static extern int GetDriveType(string nDrive);
		#endregion
		#region public
		#region Charset conversion
		/// <summary>
		/// Lets callers supply the annotation text for an event; without a handler getAnnotation
		/// uses the point's ToString and type.
		/// </summary>
		public delegate string CurvePointText(CurvePoint point);
		public event CurvePointText GetCurvePointText;
		#endregion
		#region fields from BHDR HEADER
		public string PacientInfo;
		public string Info;
		public DateTime Date;
		/// <summary>
		/// Header size in bytes, 256 plus 256 per channel; data records start at this offset.
		/// </summary>
		public int TitleSize;
		public int BlocksCount;
		/// <summary>
		/// Duration of one data record in seconds; GetFrequency divides ticksInBlock by it.
		/// </summary>
		public float BlockLength;
		#endregion
		#region fields from SHDR HEADER
		public string[] ChannelNames;
		public string[] ElTypes;
		public string[] ChannelUnits;
		/// <summary>
		/// RealMin and RealMax are the physical values that DigitMin and DigitMax map to, in the
		/// channel's header units.
		/// </summary>
		public double[] RealMin;
		public double[] RealMax;
		/// <summary>
		/// DigitMin and DigitMax bound the stored integers; the writer uses the full signed 16-bit
		/// range for EDF and the full signed 24-bit range for BDF.
		/// </summary>
		public int[] DigitMin;
		public int[] DigitMax;
		public string[] Filters;
		/// <summary>
		/// Reserved header field; "EDF+C" or "BDF+C" marks a continuous file with annotations, and
		/// the IsBDF setter overwrites it.
		/// </summary>
		public string Reserved;

		#endregion
		#endregion

		#region protected
		/// <summary>
		/// rus and lat are parallel 33-entry tables: a letter at index i in rus is written as the
		/// string at index i in lat.
		/// </summary>
		static char[] rus = new char[]{'А', 'Б', 'В', 'Г', 'Д', 'Е', 'Ё', 'Ж', 'З', 'И', 'Й', 'К',
									   'Л', 'М', 'Н', 'О', 'П', 'Р', 'С', 'Т', 'У', 'Ф', 'Х', 'Ц',
									   'Ч', 'Ш', 'Щ', 'Ъ', 'Ы', 'Ь', 'Э', 'Ю', 'Я'};
		/// <summary>
		/// Two entries are empty strings, so those letters vanish from output text, and convertLat
		/// skips them when mapping back.
		/// </summary>
		static string[] lat = new string[] { "A", "B", "V", "G", "D", "E", "IO", "J", "Z", "I", "Y", "K",
										     "L", "M", "N", "O", "P", "R", "S", "T", "U", "F", "H", "C",
										     "Ch", "Sh", "Sh","", "I", "","A", "Yu", "Ya"};
		
		#region methods
		/// <summary>
		/// Rebuilds Kf1 from unit text and Kf from the ranges for every channel; WriteData calls it
		/// first, so unit strings override the multipliers chosen in the constructor.
		/// </summary>
		protected void CalcKf()
		{
			for (int i = 0; i < ChannelsCount; i++)
			{
				if (ChannelUnits[i].Contains("mV")) Kf1[i] = 1000;
				else if (ChannelUnits[i].Contains("uV")) Kf1[i] = 1000000;
				else Kf1[i] = 1;
				// EDF example: RealMin -2, RealMax 2, digital range 65535 gives Kf of about
				// 0.000061 per step. A zero span falls back to 1 so later division by Kf cannot
				// divide by zero.
				Kf[i] = (RealMax[i] - RealMin[i]) / (DigitMax[i] - DigitMin[i]);
				if (Kf[i] == 0) Kf[i] = 1;
			}
		}

		/// <summary>
		/// Reads length bytes and turns each byte into the char with the same code, then trims
		/// trailing spaces, matching the space padding EDF header fields use.
		/// </summary>
		protected string ReadString(int length)
		{
			byte[] bytes = new byte[length];
			stream.Read(bytes, 0, length);
			string str = "";
			for (int i = 0; i < length; i++) str += ((char)(bytes[i])).ToString();
			str = str.TrimEnd(new char[] { ' ' });
			return str;
		}
		/// <summary>
		/// Writes exactly length bytes: longer text is cut off and shorter text is padded with
		/// spaces; null becomes two spaces. Each char is cast to one byte, which is why names pass
		/// through convertOutString first.
		/// </summary>
		protected void WriteString(string text, int length)
		{
			byte[] bytes = new byte[length];
			if (text == null) text = "  ";
			for (int i = 0; i < length; i++)
				if (i < text.Length)
					bytes[i] = (byte)(text[i]);
				else
					bytes[i] = (byte)'\u0020';
			stream.Write(bytes, 0, length);
		}
		/// <summary>
		/// Parses a numeric header field with '.' as decimal separator; a blank or malformed field
		/// throws, which Load catches.
		/// </summary>
		protected double ReadValue(int length)
		{
			string str = ReadString(length);
			return Convert.ToDouble(str, cultureInfo.NumberFormat);
		}
		/// <summary>
		/// Reads the two 8-byte header fields, date as dd.MM.yy and time as HH.mm.ss. If either
		/// fails to parse it falls back to the current time for that part, and if the combination
		/// is invalid it returns now.
		/// </summary>
		protected DateTime ReadDate()
		{
			DateTime date = DateTime.Now;
			try
			{		
				string dateStr = ReadString(8);
	
				// Mutates the shared cultureInfo, so later date parsing in this instance,
				// including ReadCheckupInfo, uses these separators.
				cultureInfo.DateTimeFormat.DateSeparator = ".";
				cultureInfo.DateTimeFormat.ShortDatePattern = "dd.MM.yy";
				date = DateTime.Parse(dateStr, cultureInfo.DateTimeFormat);
			}
			catch { };
			DateTime time = date;
			try
			{
				string timeStr = ReadString(8);
				cultureInfo.DateTimeFormat.TimeSeparator = ".";
				cultureInfo.DateTimeFormat.ShortTimePattern = "HH.mm.ss";
				time = DateTime.Parse(timeStr, cultureInfo.DateTimeFormat);
			}
			catch { };
			// Takes only the date from the first field and only the time of day from the second.
			try
			{
				return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
			}
			catch
			{
			  return DateTime.Now;
			}
		}
		/// <summary>
		/// Consumes an 8-byte field to advance the stream and returns the current time rather than
		/// the field's value.
		/// </summary>
		protected DateTime ReadTime()
		{
			ReadString(8);
			return DateTime.Now;
		}
		void initCultureInfo()
		{			
		}
		#endregion

		#endregion

		#region EDF class

		#region properties
		public string FileName
		{
			get
			{
				return fileName;
			}
		}
		public byte Version
		{
			get
			{
				return version;
			}
		}
		public int ChannelsCount
		{
			get
			{
				return channelsCount;
			}
		}
		public int[] TicksInBlock
		{
			get
			{
				return ticksInBlock;
			}
		}
		public string[] ChannelReserved
		{
			get
			{
				return channelReserved;
			}
		}
		#endregion

		#region public methods

		/// <summary>
		/// Reading constructor: opens the file read-only and runs Load at once, so all header
		/// fields are filled when construction returns.
		/// </summary>
		public EDF(string fileName)
		{
			// Setting IsBDF before Load switches bytesForTick to 3, which Load's record-size check
			// depends on; Load also sets it when the header has the BIOSEMI marker.
			if (new FileInfo(fileName).Extension.ToUpper().Contains("BDF"))
			{
				IsBDF = true;
			}
			// create a temp copy if a cd drive have been used
			if (IsOpticalDrive(fileName))
			{
				try
				{
					// Copy failures are ignored, in which case the original path is opened and
					// needToRemoveFileName stays false.
					string tempPath = Path.GetTempPath() + Path.DirectorySeparatorChar.ToString() + Path.GetFileName(fileName);
					File.Copy(fileName, tempPath, true);
					fileName = tempPath;
					needToRemoveFileName = true;
				}
				catch
				{
				}
			}

			this.fileName = fileName;
			stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			Load();
		}

		/// <summary>
		/// Returns true when the path contains a logical drive root, or the root contains the path,
		/// and that drive reports type 5. A path on no listed drive returns false.
		/// </summary>
		public static bool IsOpticalDrive(String driveName)
		{
			//get a list of all logical drives
			String[] st = Directory.GetLogicalDrives();
			if (st != null && st.Length > 0)
			{
				for (int i = 0; i < st.Length; i++)
				{
					// Plain substring match, so a path such as D:\data\x.edf matches the root D:\.
					if (driveName.Contains(st[i]) || st[i].Contains(driveName))
					{ //work on drives only
						if (GetDriveType(st[i]) == 5)
						{ //it is a CD Drive
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Flattens a CurveSet into one curve per entry: a multi-curve contributes only its first
		/// curve and is skipped when empty, other entries contribute the curve itself.
		/// </summary>
		static List<Curve> ToList(CurveSet curves)
		{
			List<Curve> res = new List<Curve>();
			for (int i = 0; i < curves.Count; i++)
			{
				if (curves.MultiCurve(i) != null)
				{
					if (curves.MultiCurve(i).Count > 0)
					{
						res.Add(curves.MultiCurve(i)[0]);
					}
				}
				else
				{
					res.Add(curves[i]);
				}
			}
			return res;
		}

		/// <summary>
		/// Delegates to the list-based writing constructor, which creates the file and builds every
		/// header array.
		/// </summary>
		public EDF(string fileName, NSExam checkupInfo, CurveSet curves, CurvePoints events, double start, double finish) : this(fileName, checkupInfo, ToList(curves), events, start, finish)
		{
			if (new FileInfo(fileName).Extension.ToUpper().Contains("BDF"))
			{
				IsBDF = true;
			}
		}

		public EDF(string fileName, NSExam checkupInfo, CurveSet curves, CurvePoints events, double start, double finish, CurvePointText curvePointText) : this(fileName, checkupInfo, ToList(curves), events, start, finish)
		{
			if (new FileInfo(fileName).Extension.ToUpper().Contains("BDF"))
			{
				IsBDF = true;
			}
			if (curvePointText != null)
			{
				    // Subscribed after the delegated constructor finishes, which is still before
				    // Flush, the only caller of getAnnotation.
				    GetCurvePointText += curvePointText;	
			}
		}

		/// <summary>
		/// Writing constructor: creates or truncates the file and fills the header arrays from the
		/// curves; data is written only when Flush or Close runs.
		/// </summary>
		public EDF(string fileName, NSExam checkupInfo, System.Collections.Generic.List<Curve> curves, CurvePoints events, double start, double finish)
		{
			if (new FileInfo(fileName).Extension.ToUpper().Contains("BDF"))
			{
				IsBDF = true;
			}			
			this.fileName = fileName;
			this.curves = curves;
			this.start = start;
			this.finish = finish;
			this.Events = events;
			stream = new FileStream(fileName, FileMode.Create);
			// One channel per curve, plus a last channel for annotations when events are given;
			// calcAnnotations relies on the annotation channel being the last index.
			channelsCount = curves.Count;
			if (Events != null)
				channelsCount++;

			createArrays();
			// For example, 3 channels give a 1024-byte header.
			TitleSize = 256 + 256 * ChannelsCount;
			Modified = true;
			// Date patterns used when formatting the birthday in PacientInfo below.
			cultureInfo.DateTimeFormat.DateSeparator = "-";
			cultureInfo.DateTimeFormat.ShortDatePattern = "dd-MMM-yyyy";
			if (checkupInfo != null)
			{
				// Builds "<guid> M|F DD-MMM-YYYY name" with spaces in the name replaced by '_', so
				// splitPacientInfo can split it back on spaces into four parts; sex 1 writes M and
				// any other value writes F.
				PacientInfo = checkupInfo.Patient.Guid.ToString();
				PacientInfo += " ";
				if (checkupInfo.Patient.Sex == 1)
					PacientInfo += "M ";
				else
					PacientInfo += "F ";
				DateTime bDay = DateTime.MinValue;
				if (checkupInfo.Patient.Birthday != null)
					bDay = checkupInfo.Patient.Birthday.Value;
				// A missing birthday is written as DateTime.MinValue.
				PacientInfo += bDay.ToString("dd-MMM-yyyy", cultureInfo.DateTimeFormat).ToUpper() + " " + convertOutString(checkupInfo.Patient.FIO);
				Info = "";
				Date = checkupInfo.ExamDateLocal;
			}
			else
			{
				PacientInfo = "";
				Info = "";
				Date = DateTime.Now;
			}
			// Placeholder; Flush computes the real record count from the curve length or the
			// start-finish range.
			BlocksCount = -1;
			// Ranges shorter than one second become a single record of that length, e.g. 0.4 s
			// gives BlockLength 0.4; otherwise records are 1 second.
			if (finish != start && finish - start < 1)
				BlockLength = (float)(finish - start);
			else
				BlockLength = 1;
			for (int i = 0; i < curves.Count; i++)
			{
				string key = "";
				ChannelUnits[i] = "";
				ElTypes[i] = "";
				Kf1[i] = 1;
				// Chooses a name prefix, unit and multiplier per curve type; for example an EEG
				// curve becomes "EEG" in uV with values multiplied by 1000000.
				switch (curves[i].Type)
				{
					case CurveType.Rheo:
						key = "REO";
						ChannelUnits[i] = "Ohm";
						break;
					case CurveType.EKG:
						key = "ECG";
						ChannelUnits[i] = "mV";
						switch (curves[i].SubType)
						{
							case CurveSubType.EKG_I: key += " I"; break;
							case CurveSubType.EKG_II: key += " II"; break;
							case CurveSubType.EKG_III: key += " III"; break;
							case CurveSubType.EKG_avF: key += " AVF"; break;
							case CurveSubType.EKG_avL: key += " AVL"; break;
							case CurveSubType.EKG_avR: key += " AVR"; break;
							case CurveSubType.EKG_maVR: key += " MAVR"; break;
							case CurveSubType.EKG_V1: key += " V1"; break;
							case CurveSubType.EKG_V2: key += " V2"; break;
							case CurveSubType.EKG_V3: key += " V3"; break;
							case CurveSubType.EKG_V4: key += " V4"; break;
							case CurveSubType.EKG_V5: key += " V5"; break;
							case CurveSubType.EKG_V6: key += " V6"; break;
							case CurveSubType.EKG_V7: key += " V7"; break;
							case CurveSubType.EKG_V8: key += " V8"; break;
							case CurveSubType.EKG_X: key += " X"; break;
							case CurveSubType.EKG_Y: key += " Y"; break;
							case CurveSubType.EKG_Z: key += " Z"; break;
							case CurveSubType.EKG_A: key += " A"; break;
							case CurveSubType.EKG_D: key += " D"; break;
							case CurveSubType.EKG_J: key += " J"; break;
							case CurveSubType.EKG_S1: key += " S1"; break;
							case CurveSubType.EKG_S2: key += " S2"; break;
							case CurveSubType.EKG_S3: key += " S3"; break;
							case CurveSubType.EKG_S4: key += " S4"; break;
							case CurveSubType.EKG_MPX: key += " MPX"; break;
							case CurveSubType.EKG_MPY: key += " MPY"; break;
							case CurveSubType.EKG_MPZ: key += " MPZ"; break;
							case CurveSubType.EKG_Lead1: key += " 1"; break;
							case CurveSubType.EKG_Lead2: key += " 2"; break;
							case CurveSubType.EKG_Lead3: key += " 3"; break;
							case CurveSubType.EKG_Lead4: key += " 4"; break;
							case CurveSubType.EKG_Lead5: key += " 5"; break;
							case CurveSubType.EKG_Lead6: key += " 6"; break;
							case CurveSubType.EKG_Lead7: key += " 7"; break;
							case CurveSubType.EKG_Lead8: key += " 8"; break;
							case CurveSubType.EKG_C1: key += " C1"; break;
							case CurveSubType.EKG_C2: key += " C2"; break;
							case CurveSubType.EKG_C3: key += " C3"; break;
							case CurveSubType.EKG_C4: key += " C4"; break;
							case CurveSubType.EKG_C5: key += " C5"; break;
							case CurveSubType.EKG_C6: key += " C6"; break;
							default:
								// Only lead names of the "ecg…" form carry a suffix (Unknown would give "nown").
								string subTypeName = curves[i].SubType.ToString();
								if (subTypeName.StartsWith("ecg", StringComparison.Ordinal)) key += " " + subTypeName.Substring(3);
								break;
						}
						// Curve values are multiplied by 1000 so an ECG channel is stored in mV.
						Kf1[i] = 1000;
						break;
					case CurveType.EEG:
						key = "EEG";
						ChannelUnits[i] = "uV";
						ElTypes[i] = "AgAgCl";
						Kf1[i] = 1000000;
						break;
					case CurveType.EMG:
						key = "EMG";
						switch (curves[i].SubType)
						{
							case CurveSubType.EMG_L_LEG: key += " LMl"; break;
							case CurveSubType.EMG_R_LEG: key += " LMr"; break;
						}
						ChannelUnits[i] = "uV";
						Kf1[i] = 1000000;
						break;
					case CurveType.EP:
						key = "EP";
						ChannelUnits[i] = "uV";
						Kf1[i] = 1000000;
						break;
					case CurveType.EOG:
						key = "EOG";
						switch (curves[i].SubType)
						{
							case CurveSubType.EOG_Left_Eye: key += " EOGl"; break;
							case CurveSubType.EOG_Right_Eye: key += " EOGr"; break;
						}
						ChannelUnits[i] = "uV";
						Kf1[i] = 1000000;
						break;
					case CurveType.ERG:
						key = "ERG";
						ChannelUnits[i] = "uV";
						Kf1[i] = 1000000;
						break;
					case CurveType.SPIRO:
						key = "SPIRO";
						break;
					case CurveType.SPHYGMO:
						key = "SPHYGMO";
						switch (curves[i].SubType)
						{
							case CurveSubType.SPHYGMO_CAROTID: key += "_CAROTID"; break;
							case CurveSubType.SPHYGMO_FEMORAL: key += "_FEMORAL"; break;
							case CurveSubType.SPHYGMO_RADIAL: key += "_RADIAL"; break;
						}
						Kf1[i] = 1000;
						ChannelUnits[i] = "mV";
						break;
					case CurveType.Breath:
						key = "RESP";
						Kf1[i] = 1000;
						ChannelUnits[i] = "mV";
						break;
					case CurveType.Saturation:
						key = "SAO2";
						Kf1[i] = 1;
						ChannelUnits[i] = "%";
						break;
					case CurveType.Position:
						key = "POSITION";
						Kf1[i] = 1000;
						ChannelUnits[i] = "mV";
						break;
					case CurveType.Sound:
						key = "SOUND";
						Kf1[i] = 1000;
						ChannelUnits[i] = "mV";
						break;
					case CurveType.Chest:
						key = "RESP CHEST";
						Kf1[i] = 1000;
						ChannelUnits[i] = "mV";
						break;
					case CurveType.Abdomen:
						key = "RESP ABDOMEN";
						Kf1[i] = 1000;
						ChannelUnits[i] = "mV";
						break;
					case CurveType.Paho:
						key = "PHONO";
						switch (curves[i].SubType)
						{
							case CurveSubType.PHONO_APEX: key += "_G"; break;
							case CurveSubType.PHONO_BASA: key += "_H"; break;
							case CurveSubType.PHONO_M1: key += "_M1"; break;
							case CurveSubType.PHONO_M2: key += "_M2"; break;
							case CurveSubType.PHONO_TRACHEA: key += "_T"; break;
						}
						Kf1[i] = 1000;
						ChannelUnits[i] = "mV";
						break;
					// Untyped curves keep their values as they are and take the unit from the
					// curve's Units.
					default:
						Kf1[i] = 1;
						switch (curves[i].Units)
						{
							case CurveUnits.Ohm:
								ChannelUnits[i] = "Ohm";
								break;
							case CurveUnits.Percent:
								ChannelUnits[i] = "%";
								break;
							case CurveUnits.Volt:
								ChannelUnits[i] = "V";
								break;
							default:
								ChannelUnits[i] = "";
								break;
						}
						break;
				}
				// The prefix is added only when the curve text lacks it, e.g. EEG with text "Fp1"
				// becomes "EEG Fp1"; names longer than 16 chars are cut when written.
				if (curves[i].Properties != null)
				{
					if (curves[i].Properties.Text.Contains(key) || key == "")
						ChannelNames[i] = convertOutString(curves[i].Properties.Text);
					else
						ChannelNames[i] = key + " " + convertOutString(curves[i].Properties.Text);
				}
				else
					ChannelNames[i] = key;
				// Full signed range of the sample width: 24-bit for BDF, 16-bit for EDF.
				if (IsBDF)
				{
					DigitMin[i] = -8388608;
					DigitMax[i] = 8388607;
				}
				else
				{
					DigitMin[i] = -32768;
					DigitMax[i] = 32767;
				}
				float min = 0, max = 0;
				// Min and max are taken over the exported range, or over the whole curve when
				// start equals finish.
				curves[i].CalcMinMax(start == finish ? 0 : start, finish == start ? curves[i].Time : finish, ref min, ref max);
				RealMin[i] = min * Kf1[i];
				RealMax[i] = max * Kf1[i];
				// For inverted curves the range is negated and swapped, e.g. -1..3 becomes -3..1,
				// matching WriteData, which negates each sample.
				if (curves[i].Properties != null && curves[i].Properties.Inverse)
				{
					double t = RealMin[i];
					RealMin[i] = -RealMax[i];
					RealMax[i] = -t;
				}
				// A flat signal would give a zero span, so the range is widened to -1..1 to keep
				// Kf nonzero.
				if (RealMin[i] == RealMax[i])
				{
					RealMin[i] = -1;
					RealMax[i] = 1;
				}
				Kf[i] = (RealMax[i] - RealMin[i]) / (DigitMax[i] - DigitMin[i]);
				if (Kf[i] == 0) Kf[i] = 1;
				Filters[i] = "";
				// Temporary value; Flush replaces it with Frequency times BlockLength once
				// BlockLength is final.
				ticksInBlock[i] = (int)curves[i].Frequency;
			}
			// Sets up the annotation channel at the last index; its samples per record are set
			// later by calcAnnotations, and it is written as text, not scaled values.
			if (Events != null)
			{
				if (IsBDF)
				{
					Reserved = "BDF+C";
					ChannelNames[curves.Count] = "BDF Annotations";
					DigitMin[curves.Count] = -8388608;
					DigitMax[curves.Count] = 8388607;
				}
				else
				{
					Reserved = "EDF+C";
					ChannelNames[curves.Count] = "EDF Annotations";
					DigitMin[curves.Count] = -32768;
					DigitMax[curves.Count] = 32767;
				}
				ElTypes[curves.Count] = "";
				ChannelUnits[curves.Count] = "";
				RealMin[curves.Count] = -1;
				RealMax[curves.Count] = 1;
				Kf[curves.Count] = 1;
				Filters[curves.Count] = "";
			}
		}

		/// <summary>
		/// Creates a file with empty arrays for channelsCount channels; the caller must fill every
		/// header array, curves stay empty, and Reserved is cleared after the IsBDF setter ran.
		/// </summary>
		public EDF(string fileName, int channelsCount)
		{
			if (new FileInfo(fileName).Extension.ToUpper().Contains("BDF"))
			{
				IsBDF = true;
			}		
			this.fileName = fileName;
			stream = new FileStream(fileName, FileMode.Create);
			this.channelsCount = channelsCount;

			createArrays();
			TitleSize = 256 + 256 * ChannelsCount;
			Modified = true;
			Reserved = "";
		}
		/// <summary>
		/// Maps one letter through rus and lat while keeping case; for a lowercase letter the whole
		/// mapped string is lowercased. Characters not in the table are returned unchanged.
		/// </summary>
		string convertRus(char rChar)
		{
			for (int i = 0; i < rus.Length; i++)
			{
				if (Char.ToUpper(rChar) == rus[i])
				{
					if (Char.IsUpper(rChar)) return lat[i];
					else return lat[i].ToLower();
				}
			}
			return new string(rChar, 1);

		}
		/// <summary>
		/// Reverse lookup by the first letter of each lat entry only, so multi-letter entries such
		/// as "Sh" match any S and the first matching index wins.
		/// </summary>
		string convertLat(char rChar)
		{
			for (int i = 0; i < lat.Length; i++)
			{
				if (lat[i] != "" && Char.ToUpper(rChar) == lat[i][0])
				{
					if (Char.IsUpper(rChar)) return new string(rus[i], 1);
					else return new string(rus[i], 1);
				}
			}
			return new string(rChar, 1);
		}
		
		/// <summary>
		/// Prepares text for the single-byte header: spaces become '_' and table letters are
		/// transliterated.
		/// </summary>
		string convertOutString(string text)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < text.Length; i++)
				if (text[i] == ' ') sb.Append('_');
				else sb.Append(convertRus(text[i]));
			return sb.ToString();
		}

		/// <summary>
		/// Reverses convertOutString approximately; spaces also become '_' here.
		/// </summary>
		public string ConvertFromTranslit(string text)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < text.Length; i++)
				if (text[i] == ' ') sb.Append('_');
				else sb.Append(convertLat(text[i]));
			return sb.ToString();
		}
		/// <summary>
		/// Restores spaces from '_' when reading names back from PacientInfo.
		/// </summary>
		string convertInString(string text)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(text);
			for (int i = 0; i < text.Length; i++)
				if (sb[i] == '_') sb[i] = ' ';
			return sb.ToString();
		}
		/// <summary>
		/// Allocates every per-channel array with ChannelsCount entries; any values from an earlier
		/// load are lost.
		/// </summary>
		private void createArrays()
		{
			ChannelNames = new string[ChannelsCount];
			ElTypes = new string[ChannelsCount];
			ChannelUnits = new string[ChannelsCount];
			RealMin = new double[ChannelsCount];
			RealMax = new double[ChannelsCount];
			DigitMin = new int[ChannelsCount];
			DigitMax = new int[ChannelsCount];
			Filters = new string[ChannelsCount];
			ticksInBlock = new int[ChannelsCount];
			Kf = new double[ChannelsCount];
			Kf1 = new double[ChannelsCount];
			channelReserved = new string[channelsCount];
		}

		/// <summary>
		/// Parses the 256-byte fixed header, then the per-channel fields, each stored field by
		/// field for all channels in turn, then reads annotations. Any exception leads to a message
		/// box or a FileFormatException, depending on ShowErrorMessages.
		/// </summary>
		protected virtual bool Load()
		{
			BinaryReader reader = new BinaryReader(stream);
			try
			{
				string str = ReadString(8);
				try
				{
					version = Convert.ToByte(str);
				}
				catch { };
				// Switching to BDF here also sets Reserved, which the Reserved read just below
				// then overwrites with the file's value.
				if (str.Contains("BIOSEMI"))
				{
					IsBDF = true;
				}
				#region BHDR HEADER
				PacientInfo = ReadString(80);
				Info = ReadString(80);
				Date = ReadDate();
				TitleSize = (int)ReadValue(8);
				Reserved = ReadString(44);
				BlocksCount = (int)ReadValue(8);
				BlockLength = (float)ReadValue(8);
				channelsCount = (int)ReadValue(4);
				// Rejects counts whose header could not fit in the file before allocating arrays
				// of that size.
				if (channelsCount < 0 || 256L + 256L * channelsCount > stream.Length)
					throw new FileFormatException(Properties.Resources.str_ReadingError);
				#endregion
				createArrays();
				#region SHDR HEADER
				for (int i = 0; i < ChannelsCount; i++) ChannelNames[i] = ReadString(16);
				for (int i = 0; i < ChannelsCount; i++) ElTypes[i] = ReadString(80);
				for (int i = 0; i < ChannelsCount; i++) ChannelUnits[i] = ReadString(8);
				for (int i = 0; i < ChannelsCount; i++) RealMin[i] = ReadValue(8);
				for (int i = 0; i < ChannelsCount; i++) RealMax[i] = ReadValue(8);
				for (int i = 0; i < ChannelsCount; i++) DigitMin[i] = (int)ReadValue(8);
				for (int i = 0; i < ChannelsCount; i++) DigitMax[i] = (int)ReadValue(8);
				for (int i = 0; i < ChannelsCount; i++) Filters[i] = ReadString(80);
				for (int i = 0; i < ChannelsCount; i++) ticksInBlock[i] = (int)ReadValue(8);
				// One data record must fit in the file; negative sample counts are rejected before
				// they can give negative offsets.
				long recordSize = 0;
				for (int i = 0; i < ChannelsCount; i++)
				{
					if (ticksInBlock[i] < 0)
						throw new FileFormatException(Properties.Resources.str_ReadingError);
					recordSize += (long)ticksInBlock[i] * bytesForTick;
				}
				if (recordSize > stream.Length)
					throw new FileFormatException(Properties.Resources.str_ReadingError);
				#endregion
				// Annotation channels get Kf 1 since their bytes are text; other channels get the
				// scale used by the ReadData overloads.
				for (int i = 0; i < ChannelsCount; i++)
					if ((ChannelNames[i].ToUpper().Contains("EDF") || ChannelNames[i].ToUpper().Contains("BDF")) || ChannelNames[i].ToUpper().Contains("ANNOTATIONS"))
					{
						Kf[i] = 1;
					}
					else
						Kf[i] = (RealMax[i] - RealMin[i]) / (DigitMax[i] - DigitMin[i]);
				// Failures while parsing annotations are ignored, so a file with a broken
				// annotation channel still loads.
				try
				{
					loadEvents();
				}
				catch { }
			}
			catch
			{
				if (ShowErrorMessages)
					WSMessageBox.Show(Properties.Resources.str_ReadingError, Properties.Resources.str_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
				else 
					throw new FileFormatException(Properties.Resources.str_ReadingError);
			}
			return true;
		}
		/// <summary>
		/// Finds the first channel whose name contains EDF, BDF or ANNOTATIONS, reads all its
		/// records into memory and parses each zero-terminated annotation into Events.
		/// </summary>
		private void loadEvents()
		{
			int index = -1;
			for (int i = 0; i < ChannelsCount; i++)
				if ((ChannelNames[i].ToUpper().Contains("EDF") || ChannelNames[i].ToUpper().Contains("BDF")) || ChannelNames[i].ToUpper().Contains("ANNOTATIONS"))
				{
					index = i;
					break;
				}
			if (index < 0) return;
			// чтение данных
			MemoryStream mStream = new MemoryStream();
			ReadData(index, mStream);
			// GetBuffer can be longer than the written data, so the loop stops at mStream.Length.
			byte[] data = mStream.GetBuffer();
			mStream.Position = 0;
			// преобразование данных в asci
			UTF8Encoding encoding = new UTF8Encoding();
			int start = -1;
			for (int i = 0; i < mStream.Length; i++)
			{
				// Each run of non-zero bytes is one annotation; consecutive zero padding bytes
				// only reset start.
				if (data[i] == 0)
				{
					if (start >= 0)
					{
						string str = encoding.GetString(data, start, i - start);

						double t = 0;
						string ev = "";
						double d = 0;
						if (parseAnnotation(str, ref t, ref ev, ref d))
						{
							if (ev != "")
								Events.Add(new EventCurvePoint(CurvePointType.Event, t, ev, null, d), false);
						}
						start = -1;
					}
				}
				else if (start < 0) start = i;
			}
		}
		private bool parseAnnotation(string text, ref double time, ref string name, ref double duration)
		{
			try
			{
				string[] parts = text.Split(new char[] { '\u0014', '\u0015' });
				if (parts != null)
				{
					time = Convert.ToDouble(parts[0], cultureInfo.NumberFormat);
					if (text.IndexOf('\x15') >= 0)
					{
						name = parts[2];
						duration = Convert.ToDouble(parts[1], cultureInfo.NumberFormat);
					}
					else
					{
						if (parts[1] != "")
							name = parts[1];
						else
							name = parts[2];
					}
				}
				return true;
			}
			catch { return false; }
		}

		
		/// <summary>
		/// Byte offset of a channel inside a record: e.g. ticks 250, 100, 60 in EDF give channel 2
		/// an offset of (250 + 100) * 2 = 700.
		/// </summary>
		protected int getChannelOffset(int index)
		{
			int offset = 0;
			for (int i = 0; i < index; i++) offset += ticksInBlock[i];
			return offset * bytesForTick;
		}
		/// <summary>
		/// Bytes in one data record, e.g. (250 + 100 + 60) * 2 = 820 for the counts above.
		/// </summary>
		protected int getBlockSizeInBytes()
		{
			int size = 0;
			for (int i = 0; i < ChannelsCount; i++) size += ticksInBlock[i] * bytesForTick;
			return size;
		}
		
		/// <summary>
		/// Expects the four space-separated parts written by the writing constructor; with three or
		/// fewer parts the whole text is treated as the name.
		/// </summary>
		void splitPacientInfo(ref string code, ref string sex, ref string birthDate, ref string FIO)
		{
			string[] parts = PacientInfo.Split(new char[] { ' ' });
			if (parts.Length > 3)
			{
				code = parts[0];
				sex = parts[1];
				birthDate = parts[2];
				FIO = parts[3];
			}
			else
			{
				FIO = PacientInfo;
			}
		}
		/// <summary>
		/// Запись данных.
		/// </summary>
		protected void WriteData()
		{
			// Writes every record channel by channel, seeking to each channel's slot first.
			CalcKf();
			int blockSize = getBlockSizeInBytes();
			BinaryWriter writer = new BinaryWriter(stream);
			for (int i = 0; i < BlocksCount; i++)
				for (int j = 0; j < ChannelsCount; j++)
				{
					// E.g. a 1024-byte header, 820-byte records, record 3, channel 2: position
					// 1024 + 2460 + 700 = 4184.
					stream.Position = TitleSize + (long)i * blockSize + getChannelOffset(j);
					// запись event каналов
					if ((ChannelNames[j].ToUpper().Contains("EDF") || ChannelNames[j].ToUpper().Contains("BDF")) || ChannelNames[j].ToUpper().Contains("ANNOTATIONS"))
					{
						writeAnnotations(writer, i);
					}
					else
					{
						// запись сигнальных каналов
						long curveTime = 0;
						// Converts the export start time to a sample index so each record reads
						// ticksInBlock samples after that offset.
						if (start != finish && j < curves.Count)
							curveTime = curves[j].TimeToTick(start);
						if (j < curves.Count)
						{
							float[] data = new float[ticksInBlock[j]];
							curves[j].Read(curveTime + i * ticksInBlock[j],
								data, ticksInBlock[j]);
							for (int k = 0; k < ticksInBlock[j]; k++)
							{
								if (curves[j].Properties != null && curves[j].Properties.Inverse)
									data[k] = -data[k];
								if (IsBDF)
								{
									// Maps physical to digital as (v * Kf1 - RealMin) / Kf +
									// DigitMin and stores the low three bytes little-endian. EDF
									// example: 1 mV on a -2..2 range gives 3 / 0.000061 - 32768,
									// about 16383.
									Int32 value = (int)((data[k] * Kf1[j] - RealMin[j]) / Kf[j] + DigitMin[j]);
									writer.Write((byte)(value & 0xff));
									writer.Write((byte)((value >> 8) & 0xff));
									writer.Write((byte)((value >> 16) & 0xff));
								}
								else
								{
								  // BinaryWriter writes the Int16 little-endian, as EDF requires.
								  writer.Write((Int16)((data[k] * Kf1[j] - RealMin[j]) / Kf[j] + DigitMin[j]));
								}
							}
						}
					}
				}
		}
		/// <summary>
		/// Вычисление событий, записываемых в файл.
		/// </summary>
		string getAnnotation(CurvePoint point)
		{
			// Onsets are relative to the export start, so the event at start gets onset +0.000.
			double time = point.Time;
			if (start != finish)
				time -= start;
		  // Three decimals with '.', e.g. 12.5 s becomes "+12.500".
		  string res = "+" + (time + timeKeepingPauses).ToString("F3", cultureInfo.NumberFormat);
			if ((point is EventCurvePoint) && ((EventCurvePoint)point).Duration > 0)
				res += "\u0015" + ((EventCurvePoint)point).Duration.ToString("F3", cultureInfo.NumberFormat);
			else
				res += "\u0014";
			UTF8Encoding encoding = new UTF8Encoding();
			res += "\u0014";

			// The text is UTF-8 encoded and each byte is appended as one char, so the (byte) cast
			// in writeAnnotations restores the exact UTF-8 bytes.
			string description = GetCurvePointText != null ? GetCurvePointText.Invoke(point) : point.ToString() + " (" + point.Type.ToString() + ")";
			byte[] descriptionBytes = encoding.GetBytes(description);
			foreach (byte b in descriptionBytes)
				res += ((char)(b)).ToString();
			res += "\u0014";
			return res;					
		}
		/// <summary>
		/// Builds one record's annotation list: a time-keeping entry first, then every event with
		/// start &lt;= time &lt; finish.
		/// </summary>
		System.Collections.Generic.List<string> getAnnotations(double start, double finish, int blockIndex)
		{
			System.Collections.Generic.List<string> res = new System.Collections.Generic.List<string>();
			// The time-keeping onset is the record index, which equals its start time only when
			// BlockLength is 1.
			res.Add("+" + (blockIndex + timeKeepingPauses).ToString("F3", cultureInfo.NumberFormat) + "\u0014\u0014");
			foreach (CurvePoint point in Events)
			{
				if (point.Time >= start && point.Time < finish)
				{
					res.Add(getAnnotation(point));
				}
			}
			return res;
		}
		/// <summary>
		/// Builds the annotation lists for all records and sizes the annotation channel to the
		/// longest record's total text plus one terminating zero per entry.
		/// </summary>
		void calcAnnotations()
		{
			annotations = new System.Collections.Generic.List<string>[BlocksCount];
			timeKeepingPauses = 0;
			int max = 0;
			for (int i = 0; i < BlocksCount; i++)
			{
				annotations[i] = getAnnotations(start + i * BlockLength, start + (i + 1) * BlockLength, i);
				int sum = 0;
				foreach (string item in annotations[i]) sum += item.Length + 1;
				if (sum > max) max = sum;
			}
			// Sets the last channel's sample count, so Flush must call this before it writes the
			// ticksInBlock header field.
			ticksInBlock[ChannelsCount - 1] = max;
		}
		/// <summary>
		/// Writes a record's annotations as zero-terminated strings into a zero-filled buffer the
		/// size of the channel slot, so the rest is zero padding.
		/// </summary>
		void writeAnnotations(BinaryWriter writer, int block)
		{
			byte[] bytes = new byte[ticksInBlock[channelsCount - 1] * bytesForTick];
			int index = 0;
			foreach (string str in annotations[block])
			{
				for (int i = 0; i < str.Length; i++)
				{
					bytes[index] = (byte)(str[i]);
					index++;
				}
				bytes[index] = 0;
				index++;
			}
			writer.Write(bytes);
		}
		/// <summary>
		/// Formats dd.MM.yyyy and removes the two century digits, giving the dd.MM.yy startdate
		/// field.
		/// </summary>
		string convertDate(DateTime date)
		{
			string res = date.ToString("dd.MM.yyyy", cultureInfo.DateTimeFormat);
			res = res.Remove(6, 2);
			return res;
		}
		/// <summary>
		/// Запись данных в файл.
		/// </summary>
		public virtual void Flush()
		{
			// Dates before 1920 are replaced by the current time before any header field is
			// written.
			if (Date.Year < 1920) Date = DateTime.Now;
			// Rewrites the whole file from offset 0: the fixed header, then the per-channel
			// fields, then all data records.
			stream.Position = 0;
			#region BHDR HEADER
			if (IsBDF)
			{
				// The first char is cast to the byte 0xFF by WriteString, giving the BDF
				// identification field.
				WriteString("ÿBIOSEMI", 8);
			}
			else
			{
			  WriteString(Version.ToString(), 8);
			}
			WriteString(PacientInfo, 80);
			// Recording field in the EDF+ form "Startdate DD-MMM-YYYY X X <text>", with Info
			// transliterated and X used when Info is empty.
			WriteString("Startdate " + Date.ToString("dd-MMM-yyyy", cultureInfo.DateTimeFormat).ToUpper()+ " X X " +
				convertOutString(Info == "" ? "X" : Info), 80);
			// The separate start time field uses HH.mm.ss through the "t" pattern set just above.
			WriteString(convertDate(Date), 8);
			cultureInfo.DateTimeFormat.ShortTimePattern = "HH.mm.ss";
			WriteString(Date.ToString("t", cultureInfo.DateTimeFormat), 8);
			WriteString(TitleSize.ToString(), 8);
			WriteString(Reserved, 44);
			// Without curves the BlocksCount already set is kept. Convert.ToInt32 rounds to nearest, so 10.4 s with 1 s
			// records gives 10 records and the remainder is not written.
			if (start == finish) { if (curves.Count > 0) BlocksCount = Convert.ToInt32(curves[0].Time / BlockLength); }
			else
				BlocksCount = Convert.ToInt32((finish - start) / BlockLength);
			WriteString(BlocksCount.ToString(), 8);
			// Fractional record lengths use '.' through cultureInfo; whole values use the default
			// formatting.
			if (BlockLength < 1)
				WriteString(BlockLength.ToString(cultureInfo.NumberFormat), 8);
			else WriteString(BlockLength.ToString(), 8);
			WriteString(ChannelsCount.ToString(), 4);
			// Signal channels get samples per record from frequency and record length, e.g. 500 Hz
			// and 0.4 s give 200.
			for (int i = 0; i < ChannelsCount; i++)
				if (!ChannelNames[i].ToUpper().Contains("ANNOTATIONS") && (i < curves.Count))
					ticksInBlock[i] = (int)(curves[i].Frequency * BlockLength);
			// Must run before the ticksInBlock header fields below, because it sets the annotation
			// channel's count.
			if (Events != null)
				calcAnnotations();
			#endregion
			#region SHDR HEADER
			for (int i = 0; i < ChannelsCount; i++) WriteString(ChannelNames[i], 16);
			for (int i = 0; i < ChannelsCount; i++) WriteString(ElTypes[i], 80);
			for (int i = 0; i < ChannelsCount; i++) WriteString(ChannelUnits[i], 8);
			// F15 yields far more than 8 characters, so WriteString keeps only the first 8.
			for (int i = 0; i < ChannelsCount; i++) WriteString(RealMin[i].ToString("F15", cultureInfo.NumberFormat), 8);
			for (int i = 0; i < ChannelsCount; i++) WriteString(RealMax[i].ToString("F15", cultureInfo.NumberFormat), 8);
			for (int i = 0; i < ChannelsCount; i++) WriteString(DigitMin[i].ToString(), 8);
			for (int i = 0; i < ChannelsCount; i++) WriteString(DigitMax[i].ToString(), 8);
			for (int i = 0; i < ChannelsCount; i++) WriteString(Filters[i].ToString(), 80);
			for (int i = 0; i < ChannelsCount; i++) WriteString(ticksInBlock[i].ToString(), 8);
			for (int i = 0; i < ChannelsCount; i++) WriteString(" ", 32);
			#endregion
			// Records are written after the header so their offsets use the final TitleSize and
			// ticksInBlock.
			WriteData();
		}
		/// <summary>
		/// Flushes pending writes, closes the stream and deletes a temp copy; any call to Flush
		/// after Close finds stream null.
		/// </summary>
		public virtual void Close()
		{
			if (stream != null)
			{
			  if (Modified) Flush();
				stream.Close();
			}
			stream = null;
			// Delete errors are ignored, so a locked temp copy is left behind.
			if (needToRemoveFileName)
			{
				try
				{
					System.IO.File.Delete(fileName);
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// True only when Reserved contains "EDF+"; BDF+ files give false.
		/// </summary>
		public bool IsEDFPlus()
		{
			return Reserved.Contains("EDF+");
		}
		/// <summary>
		/// Setting the flag also sets Reserved and bytesForTick, so it must be set before fields
		/// that depend on either are read or written.
		/// </summary>
		public bool IsBDF
		{
			get
			{
				return isBDF;
			}
			set
			{
				isBDF = value;
				if (isBDF)
				{
					Reserved = "BDF+C";
					bytesForTick = 3;
				}
				else
				{
				  Reserved = "EDF+C";
				  bytesForTick = 2;
				}
			}
		}
		/// <summary>
		/// Fills the patient from PacientInfo: name from the fourth part with '_' turned back into
		/// spaces, sex M as 1, F as 2, otherwise 0, and birthday parsed with cultureInfo or null.
		/// </summary>
		public virtual void ReadCheckupInfo(NSExam checkupInfo)
		{
			try
			{
				string code = "", sex = "", birthDate = "", FIO = "";
				splitPacientInfo(ref code, ref sex, ref birthDate, ref FIO);
				checkupInfo.Patient.LastName = convertInString(FIO);
				// Contains instead of equality, so any sex field with an M counts as male before F
				// is checked.
				if (sex.Contains("M")) checkupInfo.Patient.Sex = 1;
				else if (sex.Contains("F")) checkupInfo.Patient.Sex = 2;
				else checkupInfo.Patient.Sex = 0;
				try
				{
					checkupInfo.Patient.Birthday = Convert.ToDateTime(birthDate, cultureInfo.DateTimeFormat);
				}
				catch
				{
					checkupInfo.Patient.Birthday = null;
				}
			}
			catch
			{
				checkupInfo.Patient.LastName = PacientInfo;
			}
			checkupInfo.ExamDate = Date;
		}
		/// <summary>
		/// Чтение данных в поток
		/// </summary>
		/// <param name="channel">Индекс канала</param>
		/// <param name="outStream">Поток в который осуществляется запись данных</param>
		public virtual void ReadData(int channel, Stream outStream)
		{
			// Copies this channel's raw bytes from every record into outStream, record after
			// record, until a short read or an exception ends the loop.
			byte[] data = new byte[ticksInBlock[channel] * bytesForTick];
			int dataToRead = data.Length;
			int blockSize = getBlockSizeInBytes();
			int block = 0;
			while (dataToRead > 0)
			{
				try
				{
					stream.Position = TitleSize + (long)block * blockSize + getChannelOffset(channel);
					// A partly read final record is not copied.
					if (stream.Read(data, 0, dataToRead) != dataToRead) return;
					outStream.Write(data, 0, dataToRead);
					block++;
				}
				catch { return; }
			}
		}
		/// <summary>
		/// Чтение данных
		/// </summary>
		/// <param name="channel">Индекс канала</param>
		/// <param name="block">Номер блока</param>		
		public virtual float[] ReadData(int channel, int block)
		{
			// Returns one record of a channel in volts or unscaled units, using (digital -
			// DigitMin) * Kf + RealMin divided by the unit factor; it returns null when the record
			// is past the end or reading fails.
			float[] data = new float[ticksInBlock[channel]];
			BinaryReader reader = new BinaryReader(stream);
			int blockSize = getBlockSizeInBytes();
			
			double kU = 1;
			if (ChannelUnits[channel].ToUpper().Contains("UV")) kU = 1000000;
			else if (ChannelUnits[channel].ToUpper().Contains("MV")) kU = 1000;
			else if (ChannelUnits[channel].ToUpper().Contains("MKV")) kU = 1000000;
			else if (ChannelUnits[channel].ToUpper().Contains("Ohm")) kU = 1;
			else if (ChannelUnits[channel].ToUpper().Contains("%")) kU = 1;
			if (IsBDF)
			{
				Int24Adapter adapter = new Int24Adapter(stream);
				Int32[] values = new Int32[ticksInBlock[channel]];
				try
				{
					stream.Position = TitleSize + (long)block * blockSize + getChannelOffset(channel);
					if (adapter.Read(values, values.Length) != values.Length) return null;
					for (int i = 0; i < ticksInBlock[channel]; i++)
					{
						// E.g. digital 16383 on a -2..2 mV range gives about 1 mV, and dividing by
						// 1000 gives 0.001.
						data[i] = (float)(((values[i] - DigitMin[channel]) * Kf[channel] + RealMin[channel]) / kU);
					}
				}
				catch { return null; }
			}
			else
			{
				ShortAdapter adapter = new ShortAdapter(stream);
				Int16[] values = new Int16[ticksInBlock[channel]];
				try
				{
					stream.Position = TitleSize + (long)block * blockSize + getChannelOffset(channel);
					if (adapter.Read(values, values.Length) != values.Length) return null;
					for (int i = 0; i < ticksInBlock[channel]; i++)
					{
						data[i] = (float)(((values[i] - DigitMin[channel]) * Kf[channel] + RealMin[channel]) / kU);
					}
				}
				catch { return null; }
			}
			return data;
		}

		/// <summary>
		/// Sets the curve's frequency, length, name, units, type and subtype from the header, then
		/// appends every record of the channel to it until a short read or an exception.
		/// </summary>
		public virtual void ReadData(int channel, Curve curve)
		{
			float[] data = new float[ticksInBlock[channel]];
			BinaryReader reader = new BinaryReader(stream);
			int blockSize = getBlockSizeInBytes();
			int block = 0;
			curve.Frequency = GetFrequency(channel);
			curve.MaxTime = BlocksCount * BlockLength;
			if (curve.Properties == null) curve.Properties = new CurveProperties();
			curve.Properties.Text = ChannelNames[channel];
			double kU = 1;
			if (ChannelUnits[channel].ToUpper().Contains("UV"))
			{
				kU = 1000000;
				curve.Units = CurveUnits.Volt;
			}
			else if (ChannelUnits[channel].ToUpper().Contains("MV"))
			{
				kU = 1000;
				curve.Units = CurveUnits.Volt;
			}
			else if (ChannelUnits[channel].ToUpper().Contains("MKV"))
			{
				kU = 1000000;
				curve.Units = CurveUnits.Volt;
			}
			else if (ChannelUnits[channel].ToUpper().Contains("OHM"))
			{
				kU = 1;
				curve.Units = CurveUnits.Ohm;
			}
			else if (ChannelUnits[channel].ToUpper().Contains("%"))
			{
				kU = 1;
				curve.Units = CurveUnits.Percent;
			}
			// Checked in this order, so a name containing more than one keyword takes the first
			// match; names with no keyword leave Type and SubType unchanged.
			if (ChannelNames[channel].ToUpper().Contains("ECG"))
			{
				curve.Type = CurveType.EKG;
				curve.SubType = default(CurveSubType);
			}
			else if (ChannelNames[channel].ToUpper().Contains("EEG"))
			{
				curve.Type = CurveType.EEG;
				curve.SubType = default(CurveSubType);
			}
			else if (ChannelNames[channel].ToUpper().Contains("REO") ||
				ChannelNames[channel].ToUpper().Contains("RHEO"))
			{
				curve.Type = CurveType.Rheo;
				curve.SubType = default(CurveSubType);
			}
			else if (ChannelNames[channel].ToUpper().Contains("EMG"))
			{
				curve.Type = CurveType.EMG;
				if (ChannelNames[channel].ToUpper().Contains("LAT")) curve.SubType = CurveSubType.EMG_L_LEG;
				else if (ChannelNames[channel].ToUpper().Contains("RAT")) curve.SubType = CurveSubType.EMG_R_LEG;
				else curve.SubType = default(CurveSubType);
			}
			else if (ChannelNames[channel].ToUpper().Contains("EOG"))
			{
				curve.Type = CurveType.EOG;
				if (ChannelNames[channel].ToUpper().Contains("RIGHT")) curve.SubType = CurveSubType.EOG_Right_Eye;
				else if (ChannelNames[channel].ToUpper().Contains("LEFT")) curve.SubType = CurveSubType.EOG_Left_Eye;
				else curve.SubType = default(CurveSubType);
			}
			else if (ChannelNames[channel].ToUpper().Contains("SPO2") ||
				ChannelNames[channel].ToUpper().Contains("SAO2"))
			{
				curve.Type = CurveType.Saturation;
				curve.SubType = default(CurveSubType);
			}
			else if (ChannelNames[channel].ToUpper().Contains("SOUND"))
			{
				curve.Type = CurveType.Sound;
				curve.SubType = default(CurveSubType);
			}
			else if (ChannelNames[channel].ToUpper().Contains("POS"))
			{
				curve.Type = CurveType.Position;
				curve.SubType = default(CurveSubType);
			}
			else
				if (ChannelNames[channel].ToUpper().Contains("CHEST"))
				{
					curve.Type = CurveType.Chest;
					curve.SubType = default(CurveSubType);
				}
				else
					if (ChannelNames[channel].ToUpper().Contains("ABDOMEN"))
					{
						curve.Type = CurveType.Abdomen;
						curve.SubType = default(CurveSubType);
					}
			if (IsBDF)
			{
				Int24Adapter adapter = new Int24Adapter(stream);
				Int32[] values = new Int32[ticksInBlock[channel]];
				// A partial last record is dropped; each complete record is scaled like
				// ReadData(channel, block) and appended.
				while (true)
				{
					try
					{
						stream.Position = TitleSize + (long)block * blockSize + getChannelOffset(channel);
						if (adapter.Read(values, values.Length) != values.Length)
						{
							break;
						}
						for (int i = 0; i < ticksInBlock[channel]; i++)
						{
							data[i] = (float)(((values[i] - DigitMin[channel]) * Kf[channel] + RealMin[channel]) / kU);
						}
						curve.Write(data);
						block++;
					}
					catch
					{
						break;
					}
				}
			}
			else
			{
				ShortAdapter adapter = new ShortAdapter(stream);
				Int16[] values = new Int16[ticksInBlock[channel]];
				while (true)
				{
					try
					{
						stream.Position = TitleSize + (long)block * blockSize + getChannelOffset(channel);
						if (adapter.Read(values, values.Length) != values.Length)
						{
							break;
						}
						for (int i = 0; i < ticksInBlock[channel]; i++)
						{
							data[i] = (float)(((values[i] - DigitMin[channel]) * Kf[channel] + RealMin[channel]) / kU);
						}
						curve.Write(data);
						block++;
					}
					catch
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Samples per second, e.g. 200 samples in 0.4 s records give 500 Hz.
		/// </summary>
		public float GetFrequency(int index)
		{
			return ticksInBlock[index] / BlockLength;
		}
		#endregion
		#endregion
	}
}

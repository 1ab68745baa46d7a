using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script;
using System.Globalization;
using System.Web.Script.Serialization;

namespace MelraVex.Devices
{
    /// <summary>
    /// This class encapsulates all the calibration data for a full transducer (e.g Headphone+Headband/ Bone vibrator /Loudspeaker ...) 
    /// The data is specific to the serial number of the headphone/ speaker / bone vibrator which it was
    /// calibrated against.
    /// 
    /// The calibration data includes all the stimuli available from the NSUSB2, eventhough some senarios will 
    /// only test some and not all the stimuli (e.g. some transducers do not allow tone delivery)
    /// </summary>
    public class AudioCalibrationData : ICloneable
    {
        #region Calibration Format

        /// <summary>
        /// Our Transducer calibration data format will be defined by relative version from now on, instead of by the current computer program version (SessionCode class) <para/>
        /// type = public int Format {get;set;} <para/>
        /// 1  = the universal FORMAT, so for 6 releases back (since version 1.91 of SessionCode) <para/>
        /// 2  = Switching to JSON serialization/deserialization, added more unit's calibration
        /// </summary>
        private int format = 1; 

        /// <summary>
        /// Read and write access to current file's Format.<para/></summary>
        public int Format { get { return format; } set { format = value; } }
        
        #endregion
        /// <summary>
        /// Changes the file name returned by GeneratedFileName and the text shown by ToString.
        /// </summary>
        private bool demo = false; // temp value only, and not included in JSON serialization
        /// <summary>
        /// Temp value only, and not included in JSON serialization. <para/>
        /// However this property, when is True, causes changing the file name to what the property FileName will return (not the GeneratedFileName)
        /// </summary>
        public bool Demo { get { return demo; } set { demo = value; } }

        private Guid uid; // UID field is schema version 6
        /// <summary>
        /// Read and write access to current instance UID.<para/>
        /// </summary>
        public Guid UID { get { return uid; } set { uid = value; } }

        /// <summary>
        /// Save the Date of the calibration<para/>
        /// </summary>
        private DateTime calibrationDate = DateTime.Today; // Calibration Date field is schema version 6

        /// <summary>
        /// Read and write access to current instance calibration date.<para/>
        /// Sets as calibration date only the date part of the 
        /// value read from the NSR file; ignores the time part
        /// </summary>
        public string CalibrationDate { get { return calibrationDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); } set { DateTime date; bool success = DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date); if (success) calibrationDate = date; else calibrationDate = new DateTime(2015, 6, 1); } }

        private string calibratedBy = string.Empty;
        /// <summary>
        /// Read and write access to current instance calibration application operator name.<para/>
        /// </summary>
        public string CalibratedBy { get { return calibratedBy; } set { calibratedBy = value; } }
       
        private TransducerType transducerType = TransducerType.Headphones;
        /// <summary>
        /// Read and write access to current instance Tranducer's type.<para/>
        /// </summary>
        public TransducerType TransducerType { get { return transducerType; } set { transducerType = value; } }

        private string transducerName = string.Empty;
        /// <summary>
        /// Read and write access to current instance Tranducer's name.<para/>
        /// </summary>
        public string TransducerName { get { return transducerName; } set { transducerName = value; } }

        private float transducerSoundDelayMs = 0;
        /// <summary>
        /// Read and write access to current instance Tranducer's delay in milliseconds (4 insert phones).<para/>
        /// </summary>
        public float TransducerSoundDelayMs { get { return transducerSoundDelayMs; } set { transducerSoundDelayMs = value; } }

        private string transducerSN = string.Empty;
        /// <summary>
        /// Read and write access to current instance Tranducer's SN.<para/>
        /// </summary>
        public string TransducerSN { get { return transducerSN; } set { transducerSN = value; } }

        private string transducerSN2 = string.Empty;
        /// <summary>
        /// Read and write access to current instance Tranducer's SN2.<para/>
        /// </summary>
        public string TransducerSN2 { get { return transducerSN2; } set { transducerSN2 = value; } }

        private string deviceName = string.Empty;
        /// <summary>
        /// Read and write access to current instance Device (NSUSB2/1/Joiner) name.<para/>
        /// </summary>
        public string DeviceName { get { return deviceName; } set { deviceName = value; } }

        private string deviceSN = string.Empty;
        /// <summary>
        /// Read and write access to current instance Device (NSUSB2/1/Joiner) SN.<para/>
        /// </summary>
        public string DeviceSN { get { return deviceSN; } set { deviceSN = value; } }

        private string comment = string.Empty;
        /// <summary>
        /// Read and write access to current instance calibration comment.<para/>
        /// </summary>
        public string Comment { get { return comment; } set { comment = value; } }

        private string fileName = string.Empty;
        /// <summary>
        /// Can be both get/set (botth will auto append the extension .nac)<para/>
        /// 
        /// Get: Returns the file name (including the extension .nac), <para/>
        /// read from file, or constructed from UID if is a new calibration data<para/>
        /// 
        /// Set: when read from a file sets the file name and does not modify can be changed by this property setter 
        /// </summary>
        [ScriptIgnore]
        public string FileName { get { return string.IsNullOrEmpty(fileName) ? uid.ToString() + ".nac" : fileName; } set { fileName = value; } }

        [ScriptIgnore]
        public string GeneratedFileName
        {
            get
            {
                // In demo mode the stored file name is returned as is, even when empty.
                if (demo) 
                    return fileName;

                string nm = string.Empty;
                // All four names must be present, otherwise the UID is used, so the name stays
                // unique for incomplete records.
                if (!string.IsNullOrEmpty(deviceName) && !string.IsNullOrEmpty(transducerName) && !string.IsNullOrEmpty(deviceSN) && !string.IsNullOrEmpty(transducerSN))
                {
                    // Example: device "A", SN "1", transducer "B", SN "2" gives
                    // "A_SN_1_B_SN_2.nac".
                    nm = deviceName + "_SN_" + deviceSN + "_" + transducerName + "_SN_" + transducerSN;
                    if (!string.IsNullOrEmpty(transducerSN2)) nm = nm + "_" + transducerSN2;
                }
                else
                    nm = uid.ToString();

                nm += ".nac";
                return nm; 
            }
        } 

        public bool IsOneChannelTransducer()
        {
            if (transducerType == TransducerType.BoneVibrator || transducerType == TransducerType.BoneVibratorAmp || transducerType == TransducerType.Loudspeaker)
                return true;
            else
                return false;
        }      

        /// <summary>
        /// Callibration values for NHL specific frequencies
        /// </summary>
        public WidebandCalibration click;
        public WidebandCalibration chirp;
        public BasicCalibrationItem whiteNoise; // Transient Wideband Noise is schema version 6

        public List<TransientFrequencySpecificCalibration> toneBurst;
        public List<TransientFrequencySpecificCalibration> nbChirp;
        
        public List<ContinuousFrequencySpecificCalibration> pureTone;
        public List<ContinuousFrequencySpecificCalibration> assrChirp;
        public List<ContinuousFrequencySpecificCalibration> narrowBandNoise;

        public List<ContinuousFrequencySpecificCalibration> arStimType; // AR (Ipsi/Contra/Ipsi Masker) - Narrow is schema version 6

        /// <summary>
        /// Initialize all instance members, and populates internal structures
        /// </summary>
        public AudioCalibrationData()
        {
            // A fresh UID makes each new instance unequal to every other, since Equals and
            // GetHashCode use only the UID.
            UID = Guid.NewGuid();
            calibrationDate = DateTime.Today;
            init(this);
        }

        /// <summary>
        /// With force true every member is recreated and filled with the default frequency grid;
        /// with force false only null members are created and no frequencies are added.
        /// </summary>
        private static void init(AudioCalibrationData data, bool force = true, bool populateFreqs = true)
        {
            if (force || data.click == null)
                data.click = new WidebandCalibration();
            if (force || data.chirp == null)
                data.chirp = new WidebandCalibration();
            if (force || data.whiteNoise == null)
                data.whiteNoise = new BasicCalibrationItem();

            if (force || data.toneBurst == null)
                data.toneBurst = new List<TransientFrequencySpecificCalibration>();
            if (force || data.pureTone == null)
                data.pureTone = new List<ContinuousFrequencySpecificCalibration>();
            var frequencies = new List<int> { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
            if (force && populateFreqs)
                foreach (int f in frequencies)
                {
                    data.toneBurst.Add(new TransientFrequencySpecificCalibration { Freq = f });
                    data.pureTone.Add(new ContinuousFrequencySpecificCalibration { Freq = f });
                }

            if (force || data.nbChirp == null)
                data.nbChirp = new List<TransientFrequencySpecificCalibration>();
            if (force || data.assrChirp == null)
                data.assrChirp = new List<ContinuousFrequencySpecificCalibration>();
            if (force && populateFreqs)
            {
                frequencies = new List<int> { 500, 1000, 2000, 4000 };
                foreach (int f in frequencies)
                {
                    data.nbChirp.Add(new TransientFrequencySpecificCalibration { Freq = f });
                    data.assrChirp.Add(new ContinuousFrequencySpecificCalibration { Freq = f });
                }
            }

            if (force || data.narrowBandNoise == null)
                data.narrowBandNoise = new List<ContinuousFrequencySpecificCalibration>();
            if (force && populateFreqs)
            {
                frequencies = new List<int> { 125,160,200,250,315,400,500,630,750,800,1000,1250,1500,1600,2000,2500,3000,3150,4000,5000,6000,6300,8000,9000,10000,11200,12500,14000,16000 };
                foreach (int f in frequencies)
                    data.narrowBandNoise.Add(new ContinuousFrequencySpecificCalibration { Freq = f });
            }

            if (force || data.arStimType == null) // this frequency values are schema ver. 6 or latter
                data.arStimType = new List<ContinuousFrequencySpecificCalibration>();
            if (force && populateFreqs)
            {
                // The values 1, 2 and 3 are not frequencies but stimulus kind keys; after sorting
                // they come before 500, so a lookup below 500 lands among them.
                frequencies = new List<int> { 500, 1000, 2000, 3000, 4000, 6000, 8000, 1, 2, 3 };
                foreach (int f in frequencies)
                    data.arStimType.Add(new ContinuousFrequencySpecificCalibration { Freq = f });
            }
        }

        public DateTime GetCalibrationDate()
        {
            return calibrationDate;
        }

        public void SetCalibrationDate(DateTime newData)
        {
            calibrationDate = newData;
        }

        public static AudioCalibrationData DeserializeFromJSONFile(string filename)
        {
            string cnt = string.Empty;
            using (StreamReader re = new StreamReader(filename))
            {
                cnt = re.ReadToEnd();
            }

            // Only public properties and fields are written and read; members marked ScriptIgnore
            // are skipped, so FileName is set from the path afterwards.
            JavaScriptSerializer js = new JavaScriptSerializer();
            AudioCalibrationData data = js.Deserialize<AudioCalibrationData>(cnt);
            // Fills only lists and items the file left out, so older files missing later fields
            // still get empty lists; existing lists keep their own frequencies.
            init(data, false, true);

            // The interpolation methods walk the lists in order and stop at the first larger
            // frequency, so every list is sorted ascending here, whatever order the file held.
            data.toneBurst = data.toneBurst.OrderBy(x => x.Freq).ToList();
            data.pureTone = data.pureTone.OrderBy(x => x.Freq).ToList();
            data.nbChirp = data.nbChirp.OrderBy(x => x.Freq).ToList();
            data.assrChirp = data.assrChirp.OrderBy(x => x.Freq).ToList();
            data.narrowBandNoise = data.narrowBandNoise.OrderBy(x => x.Freq).ToList();
            data.arStimType = data.arStimType.OrderBy(x => x.Freq).ToList();
            data.FileName = Path.GetFileName(filename);

            return data;
        }

        public static void SerializeToJSONFile(AudioCalibrationData calData, string filename)
        {
            using (StreamWriter w = new StreamWriter(filename))
            {
                JavaScriptSerializer js = new JavaScriptSerializer();
                string cnt = js.Serialize(calData);                
                w.Write(cnt);
                w.Flush();
                // After a write, FileName follows the name actually used on disk.
                calData.FileName = Path.GetFileName(filename);
            }
        }

        #region Generate GeneratedFileName field

        /// <summary>
        /// Two instances are equal only when their UIDs match, whatever their calibration values.
        /// </summary>
        public override bool Equals(object obj)
        {
            AudioCalibrationData transducerCalibrationData = obj as AudioCalibrationData;
            if (transducerCalibrationData != null)
                return transducerCalibrationData.UID == UID;
            else
                return false;
        }

        public override int GetHashCode()
        {
            return UID.GetHashCode();
        }

        #endregion

        public override string ToString()
        {
            string n = string.Empty;
            string n2 = string.Empty;
            if (demo) n = "DEMO";
            else
                n = transducerSN;

            if (!string.IsNullOrEmpty(TransducerSN2) && !demo)
                n2 = ", " + TransducerSN2;

            return TransducerName + " (" + n + n2 + ")";
        }

        /// <summary>
        /// Linear interpolation of nHL between the two neighbouring frequencies; the list must be
        /// sorted ascending by Freq. Example: 1000 Hz = 10, 2000 Hz = 20, 1500 Hz gives 10 * 500 /
        /// 1000 + 10 = 15.
        /// </summary>
        public float GetnHLFreqCalibration(List<TransientFrequencySpecificCalibration> list, float freq)
        {
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Freq == freq)
                        return list[i].NHL;
                    else if (list[i].Freq > freq)
                    {
                        // Below the lowest calibrated frequency the first value is returned
                        // unchanged; there is no extrapolation.
                        if (i == 0)
                            return list[0].NHL;
                        else if (list[i].NHL == list[i - 1].NHL)
                            return list[i].NHL;
                        else if (list[i].NHL > list[i - 1].NHL)
                            return (list[i].NHL - list[i - 1].NHL) * (freq - list[i - 1].Freq) / (list[i].Freq - list[i - 1].Freq) + list[i - 1].NHL;
                        else
                            return (list[i - 1].NHL - list[i].NHL) * (list[i].Freq - freq) / (list[i].Freq - list[i - 1].Freq) + list[i].NHL;
                    }
                }
                // Above the highest calibrated frequency the last value is returned unchanged. An
                // empty or null list gives 0.
                return list[list.Count - 1].NHL;
            }
            else
                return 0;
        }

        /// <summary>
        /// Same lookup as the nHL version but on HL. Example: 500 Hz = 12, 1000 Hz = 8, 750 Hz
        /// gives (12 - 8) * 250 / 500 + 8 = 10.
        /// </summary>
        public float GetHLFreqCalibration(List<ContinuousFrequencySpecificCalibration> list, float freq)
        {
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Freq == freq)
                        return list[i].HL;
                    else if (list[i].Freq > freq)
                    {
                        if (i == 0)
                            return list[0].HL;
                        else if (list[i].HL == list[i - 1].HL)
                            return list[i].HL;
                        else if (list[i].HL > list[i - 1].HL)
                            return (list[i].HL - list[i - 1].HL) * (freq - list[i - 1].Freq) / (list[i].Freq - list[i - 1].Freq) + list[i - 1].HL;
                        else
                            return (list[i - 1].HL - list[i].HL) * (list[i].Freq - freq) / (list[i].Freq - list[i - 1].Freq) + list[i].HL;
                    }
                }
                return list[list.Count - 1].HL;
            }
            else
                return 0;
        }

        /// <summary>
        /// Same interpolation on the SPL value of the given side; for Both this is the smaller of
        /// left and right at each point.
        /// </summary>
        public float GetSPLFreqCalibration(List<TransientFrequencySpecificCalibration> list, float freq, StimulusSide side)
        {
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Freq == freq)
                        return list[i].GetSPLCalibration(side);
                    else if (list[i].Freq > freq)
                    {
                        if (i == 0)
                            return list[0].GetSPLCalibration(side);
                        else if (list[i].GetSPLCalibration(side) == list[i - 1].GetSPLCalibration(side))
                            return list[i].GetSPLCalibration(side);
                        else if (list[i].GetSPLCalibration(side) > list[i - 1].GetSPLCalibration(side))
                            return (list[i].GetSPLCalibration(side) - list[i - 1].GetSPLCalibration(side)) * (freq - list[i - 1].Freq) / (list[i].Freq - list[i - 1].Freq) + list[i - 1].GetSPLCalibration(side);
                        else
                            return (list[i - 1].GetSPLCalibration(side) - list[i].GetSPLCalibration(side)) * (list[i].Freq - freq) / (list[i].Freq - list[i - 1].Freq) + list[i].GetSPLCalibration(side);
                    }
                }
                return list[list.Count - 1].GetSPLCalibration(side);
            }
            else
                return 0;
        }

        /// <summary>
        /// Continuous stimulus counterpart of the transient SPL lookup, with the same edge rules.
        /// </summary>
        public float GetSPLFreqCalibration(List<ContinuousFrequencySpecificCalibration> list, float freq, StimulusSide side)
        {
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Freq == freq)
                        return list[i].GetSPLCalibration(side);
                    else if (list[i].Freq > freq)
                    {
                        if (i == 0)
                            return list[0].GetSPLCalibration(side);
                        else if (list[i].GetSPLCalibration(side) == list[i - 1].GetSPLCalibration(side))
                            return list[i].GetSPLCalibration(side);
                        else if (list[i].GetSPLCalibration(side) > list[i - 1].GetSPLCalibration(side))
                            return (list[i].GetSPLCalibration(side) - list[i - 1].GetSPLCalibration(side)) * (freq - list[i - 1].Freq) / (list[i].Freq - list[i - 1].Freq) + list[i - 1].GetSPLCalibration(side);
                        else
                            return (list[i - 1].GetSPLCalibration(side) - list[i].GetSPLCalibration(side)) * (list[i].Freq - freq) / (list[i].Freq - list[i - 1].Freq) + list[i].GetSPLCalibration(side);
                    }
                }
                return list[list.Count - 1].GetSPLCalibration(side);
            }
            else
                return 0;
        }

        /// <summary>
        /// Sets the SPL for specific AR stimulus type (ipsi-contra-masker)
        /// </summary>
        /// <param name="freq">500|1000|2000|3000  -  1|2|3</param>
        /// <param name="value">Value for insert phones: (in dB SPL Right) for headphones: in dB SPL Left, Right</param>

        public void SetARStimTypeSPLCalibration(float freq, float value)
        {
            // Every item with a matching key is set; an unknown key changes nothing. Only the
            // right channel SPL is written.
            foreach (ContinuousFrequencySpecificCalibration c in arStimType)
            {
                if (c.Freq == freq)
                    c.SPL_Right = value;
            }
        }

        public void SetARStimTypeHLCalibration(float freq, float value)
        {
            foreach (ContinuousFrequencySpecificCalibration c in arStimType)
            {
                if (c.Freq == freq)
                    c.HL = value;
            }
        }

        /// <summary>
        /// Destination lists are replaced by clones of the source items, so the two instances share
        /// no item objects.
        /// </summary>
        private static void cloneFrequencyCalibrationValues(AudioCalibrationData source, AudioCalibrationData destination)
        {
            destination.toneBurst.Clear();
            foreach (TransientFrequencySpecificCalibration item in source.toneBurst)
                destination.toneBurst.Add((TransientFrequencySpecificCalibration)item.Clone());

            destination.pureTone.Clear();
            foreach (ContinuousFrequencySpecificCalibration item in source.pureTone)
                destination.pureTone.Add((ContinuousFrequencySpecificCalibration)item.Clone());

            destination.nbChirp.Clear();
            foreach (TransientFrequencySpecificCalibration item in source.nbChirp)
                destination.nbChirp.Add((TransientFrequencySpecificCalibration)item.Clone());

            destination.assrChirp.Clear();
            foreach (ContinuousFrequencySpecificCalibration item in source.assrChirp)
                destination.assrChirp.Add((ContinuousFrequencySpecificCalibration)item.Clone());

            destination.narrowBandNoise.Clear();
            foreach (ContinuousFrequencySpecificCalibration item in source.narrowBandNoise)
                destination.narrowBandNoise.Add((ContinuousFrequencySpecificCalibration)item.Clone());

            destination.arStimType.Clear();
            foreach (ContinuousFrequencySpecificCalibration item in source.arStimType)
                destination.arStimType.Add((ContinuousFrequencySpecificCalibration)item.Clone());
        }

        /// <summary>
        /// Copies only the hearing-level values onto items that share a frequency; destination
        /// frequencies missing in the source keep their values, and source frequencies missing in
        /// the destination are ignored.
        /// </summary>
        private static void copyHLValuesFromSource(AudioCalibrationData source, AudioCalibrationData destination)
        {
            foreach (TransientFrequencySpecificCalibration src in source.toneBurst)
            {
                TransientFrequencySpecificCalibration dest = destination.toneBurst.Where(x => x.Freq == src.Freq).DefaultIfEmpty(null).First();
                if (dest != null)
                    dest.NHL = src.NHL;
            }

            foreach (ContinuousFrequencySpecificCalibration src in source.pureTone)
            {
                ContinuousFrequencySpecificCalibration dest = destination.pureTone.Where(x => x.Freq == src.Freq).DefaultIfEmpty(null).First();
                if (dest != null)
                    dest.HL = src.HL;
            }

            foreach (TransientFrequencySpecificCalibration src in source.nbChirp)
            {
                TransientFrequencySpecificCalibration dest = destination.nbChirp.Where(x => x.Freq == src.Freq).DefaultIfEmpty(null).First();
                if (dest != null)
                    dest.NHL = src.NHL;
            }

            foreach (ContinuousFrequencySpecificCalibration src in source.assrChirp)
            {
                ContinuousFrequencySpecificCalibration dest = destination.assrChirp.Where(x => x.Freq == src.Freq).DefaultIfEmpty(null).First();
                if (dest != null)
                    dest.HL = src.HL;
            }

            foreach (ContinuousFrequencySpecificCalibration src in source.narrowBandNoise)
            {
                ContinuousFrequencySpecificCalibration dest = destination.narrowBandNoise.Where(x => x.Freq == src.Freq).DefaultIfEmpty(null).First();
                if (dest != null)
                    dest.HL = src.HL;
            }

            foreach (ContinuousFrequencySpecificCalibration src in source.arStimType)
            {
                ContinuousFrequencySpecificCalibration dest = destination.arStimType.Where(x => x.Freq == src.Freq).DefaultIfEmpty(null).First();
                if (dest != null)
                    dest.HL = src.HL;
            }
        }

        public static void CopyCalibrationData(AudioCalibrationData source, AudioCalibrationData destination, bool copyOnlyHL = false)
        {
            if (!copyOnlyHL)
            {
                destination.click = (WidebandCalibration)source.click.Clone();
                destination.chirp = (WidebandCalibration)source.chirp.Clone();
                destination.whiteNoise = (BasicCalibrationItem)source.whiteNoise.Clone();
            }
            else
            {
                // In HL only mode the white noise item and all SPL values of the destination stay
                // as they were.
                destination.click.NHL = source.click.NHL;
                destination.chirp.NHL = source.chirp.NHL;
            }

            if (!copyOnlyHL)
                cloneFrequencyCalibrationValues(source, destination); 
            else
                copyHLValuesFromSource(source, destination);

            // The sound delay is copied only from insert phones; for other types the destination
            // keeps its own delay.
            if (source.TransducerType == TransducerType.InsertPhones)
                destination.TransducerSoundDelayMs = source.TransducerSoundDelayMs;
        }

        public object Clone()
        {
            // MemberwiseClone shares the list and item references; init gives the copy its own
            // empty lists, which CopyCalibrationData below fills with clones.
            AudioCalibrationData cl = this.MemberwiseClone() as AudioCalibrationData;
            // The copy gets a new UID, so it is not equal to its source.
            cl.uid = Guid.NewGuid();
            init(cl, true, false);
            CopyCalibrationData(this, cl);
            return cl;
        }
    }
}

/*
 * Holds a lookup table of rows, each pairing a ToneFrequency with SPL, HL and nHL amplitude
 * values, and answers amplitude queries for any frequency. InitTable builds new tables in a fixed
 * layout: a 0 row at index 0, rows marked -1 and -2 at indexes 1 and 2, then ascending tone
 * frequencies from 125 to 16000 starting at index 3. Tables read back from serialized data are
 * brought to that layout once their list finishes deserializing, by inserting any missing -1, -2
 * and 125 rows and appending the high rows. The three GetRealCoeff methods then scan the rows,
 * returning exact matches and interpolating linearly between neighbouring tone rows.
 */
using System;
using System.Runtime.Serialization;
using MelraVex.Common;
using System.Windows.Forms;

namespace MelraVex.Devices
{
    /// <summary>
    /// One table row: a frequency key and three amplitude values, all marked with the Serialize
    /// attribute. A row built without assigning HL and nHL keeps 35 for both, but every row created
    /// in this file assigns all four values explicitly.
    /// </summary>
    [Serializable]
    public class AudioAmplitudeConvertingScaleData : SimpleSerializedData
    {
        public AudioAmplitudeConvertingScaleData() : base() { }
        protected AudioAmplitudeConvertingScaleData(SerializationInfo info, StreamingContext context) : base(info, context) { }

        [Serialize]
        public float ToneFrequency { get; set; } = 0;

        [Serialize]
        public float SPLAmplitude { get; set; } = 0;

        [Serialize]
        public float HLAmplitude { get; set; } = 35;

        [Serialize]
        public float nHLAmplitude { get; set; } = 35;
    }

    /// <summary>
    /// Owns TableList, whose row order matters: lookups treat indexes below tonesStartIndex as
    /// marker rows matched only by exact frequency, and every row from there on as a tone row
    /// sorted by ascending frequency.
    /// </summary>
    [Serializable]
    public class AudioAmplitudeConvertingScaleTable : SimpleSerializedData
    {
        /// <summary>
        /// Both public constructors replace the list from the field initializer with the default
        /// table from InitTable; the deserialization constructor does not call InitTable, so
        /// TableList holds whatever was stored.
        /// </summary>
        public AudioAmplitudeConvertingScaleTable ()        {            InitTable();        }
        /// <summary>
        /// PhoneType is set before InitTable runs, but InitTable does not read it, so every phone
        /// type starts with the same all-zero rows.
        /// </summary>
        public AudioAmplitudeConvertingScaleTable (PhoneType phoneType)        {            PhoneType = phoneType;            InitTable();        }
        protected AudioAmplitudeConvertingScaleTable(SerializationInfo info, StreamingContext context) : base(info, context) { }

        [Serialize]
        public PhoneType PhoneType = PhoneType.TA01;

        [Serialize]
        public SerializedList<AudioAmplitudeConvertingScaleData> TableList = new SerializedList<AudioAmplitudeConvertingScaleData>();

        /// <summary>
        /// Not serialized. It is the index of the first tone row (125 in both InitTable and the
        /// upgrade handler) and serves as the low clamp in the lookups.
        /// </summary>
        int tonesStartIndex = 3;

        /// <summary>
        /// The handler is removed before being added so that repeated Deserialized calls leave one
        /// subscription; otherwise the upgrade would run once per subscription and insert marker
        /// rows again.
        /// </summary>
        protected override void Deserialized()        {
            base.Deserialized();
            if (TableList != null)
            {
                TableList.ListDeserializationComplete -= TableList_ListDeserializationComplete;
                TableList.ListDeserializationComplete += TableList_ListDeserializationComplete;
            }
        }

        /// <summary>
        /// Upgrades a stored table to the current layout. Inserts go in the order -1 at 1, -2 at 2,
        /// 125 at 3, so each lands after the ones before it. Example: stored rows 0, 250, 500 …
        /// 8000 become 0, -1, -2, 125, 250 …, with the 125 row copying the 250 row and 9000–16000
        /// appended as zeros. An empty or null list is left untouched and the handler stays
        /// subscribed.
        /// </summary>
        void TableList_ListDeserializationComplete()
        {
            if (TableList != null && TableList.Count > 0)
            {
                if (!IsChirpPresent())
                {
                    // The new -1 row copies all three amplitudes from row 0, while the -2 row
                    // below starts at zero.
                    var chirp = new AudioAmplitudeConvertingScaleData();
                    chirp.ToneFrequency = -1f;
                    chirp.SPLAmplitude = TableList[0].SPLAmplitude;
                    chirp.HLAmplitude = TableList[0].HLAmplitude;
                    chirp.nHLAmplitude = TableList[0].nHLAmplitude;
                    TableList.Insert(1, chirp);
                }
                if (!IsWhiteNoisePresent())
                {
                    var whiteNoise = new AudioAmplitudeConvertingScaleData();
                    whiteNoise.ToneFrequency = -2f;
                    whiteNoise.SPLAmplitude = 0f;
                    whiteNoise.HLAmplitude = 0f;
                    whiteNoise.nHLAmplitude = 0f;
                    TableList.Insert(2, whiteNoise);
                }
                if (!Is125HzPresent())
                {
                    var Is125Hz = new AudioAmplitudeConvertingScaleData();
                    Is125Hz.ToneFrequency = 125f;
                    // Takes the lowest existing tone row, at index 3 after the preceding inserts,
                    // or the row at index 2 when no tone row exists.
                    int source = TableList.Count > 3 ? 3 : 2;
                    Is125Hz.SPLAmplitude = TableList[source].SPLAmplitude;
                    Is125Hz.HLAmplitude = TableList[source].HLAmplitude;
                    Is125Hz.nHLAmplitude = TableList[source].nHLAmplitude;
                    TableList.Insert(3, Is125Hz);
                }
                // Only the 16000 row is checked; when it is absent, all six rows from 9000 up are
                // appended at the end, whatever else is already there.
                if (!AreHighFrequenciesPresent())
                {
                    var aHighFrequency = new AudioAmplitudeConvertingScaleData();
                    var anotherHighFrequency = new AudioAmplitudeConvertingScaleData();
                    aHighFrequency.ToneFrequency = 9000;
                    aHighFrequency.SPLAmplitude = 0;
                    aHighFrequency.HLAmplitude = 0;
                    aHighFrequency.nHLAmplitude = 0;
                    TableList.Add(aHighFrequency);

                    anotherHighFrequency = new AudioAmplitudeConvertingScaleData();
                    anotherHighFrequency.ToneFrequency = 10000;
                    anotherHighFrequency.SPLAmplitude = 0;
                    anotherHighFrequency.HLAmplitude = 0;
                    anotherHighFrequency.nHLAmplitude = 0;
                    TableList.Add(anotherHighFrequency);

                    anotherHighFrequency = new AudioAmplitudeConvertingScaleData();
                    anotherHighFrequency.ToneFrequency = 11200;
                    anotherHighFrequency.SPLAmplitude = 0;
                    anotherHighFrequency.HLAmplitude = 0;
                    anotherHighFrequency.nHLAmplitude = 0;
                    TableList.Add(anotherHighFrequency);

                    anotherHighFrequency = new AudioAmplitudeConvertingScaleData();
                    anotherHighFrequency.ToneFrequency = 12500;
                    anotherHighFrequency.SPLAmplitude = 0;
                    anotherHighFrequency.HLAmplitude = 0;
                    anotherHighFrequency.nHLAmplitude = 0;
                    TableList.Add(anotherHighFrequency);

                    anotherHighFrequency = new AudioAmplitudeConvertingScaleData();
                    anotherHighFrequency.ToneFrequency = 14000;
                    anotherHighFrequency.SPLAmplitude = 0;
                    anotherHighFrequency.HLAmplitude = 0;
                    anotherHighFrequency.nHLAmplitude = 0;
                    TableList.Add(anotherHighFrequency);

                    anotherHighFrequency = new AudioAmplitudeConvertingScaleData();
                    anotherHighFrequency.ToneFrequency = 16000;
                    anotherHighFrequency.SPLAmplitude = 0;
                    anotherHighFrequency.HLAmplitude = 0;
                    anotherHighFrequency.nHLAmplitude = 0;
                    TableList.Add(anotherHighFrequency);
                }
                // Unsubscribing makes the upgrade a one-time step for this list, so later
                // completions cannot insert rows again.
                TableList.ListDeserializationComplete -= TableList_ListDeserializationComplete;
            }
        }

        /// <summary>
        /// Like the three checks below, this scans every row comparing ToneFrequency to a marker
        /// value by exact float equality, and returns false for a null or empty list.
        /// </summary>
        private bool IsWhiteNoisePresent()        {
            if (TableList != null && TableList.Count > 0)            {
                for (int i = 0; i < TableList.Count; i++)                    if (TableList[i].ToneFrequency == -2) return true;            }
            return false;
        }
        private bool Is125HzPresent()        {
            if (TableList != null && TableList.Count > 0)            {
                for (int i = 0; i < TableList.Count; i++)                    if (TableList[i].ToneFrequency == 125) return true;            }
            return false;
        }
        private bool AreHighFrequenciesPresent()        {
            if (TableList != null && TableList.Count > 0)            {
                for (int i = 0; i < TableList.Count; i++)                    if (TableList[i].ToneFrequency == 16000) return true;            }
            return false;
        }
        private bool IsChirpPresent()        {
            if (TableList != null && TableList.Count > 0)            {
                for (int i = 0; i < TableList.Count; i++)                    if (TableList[i].ToneFrequency == -1) return true;            }
            return false;
        }
        /// <summary>
        /// Replaces TableList with 20 fresh rows, all amplitudes zero: 0, -1 and -2 at indexes 0–2,
        /// then 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 9000, 10000, 11200,
        /// 12500, 14000, 16000.
        /// </summary>
        private void InitTable()        {
            TableList = new SerializedList<AudioAmplitudeConvertingScaleData>();

            var firstData = new AudioAmplitudeConvertingScaleData();
            firstData.ToneFrequency = 0;
            firstData.SPLAmplitude = 0;
            firstData.HLAmplitude = 0;
            firstData.nHLAmplitude = 0;
            TableList.Add(firstData);

            var chirp = new AudioAmplitudeConvertingScaleData();
            chirp.ToneFrequency = -1;
            chirp.SPLAmplitude = 0;
            chirp.HLAmplitude = 0;
            chirp.nHLAmplitude = 0;
            TableList.Add(chirp);

            var whiteNoise = new AudioAmplitudeConvertingScaleData();
            whiteNoise.ToneFrequency = -2;
            whiteNoise.SPLAmplitude = 0;
            whiteNoise.HLAmplitude = 0;
            whiteNoise.nHLAmplitude = 0;
            TableList.Add(whiteNoise);

            var Is125Hz = new AudioAmplitudeConvertingScaleData();
            Is125Hz.ToneFrequency = 125;
            Is125Hz.SPLAmplitude = 0;
            Is125Hz.HLAmplitude = 0;
            Is125Hz.nHLAmplitude = 0;
            TableList.Add(Is125Hz);

            var data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 250;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 500;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 750;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 1000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 1500;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 2000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 3000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 4000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 6000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 8000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 9000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 10000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 11200;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 12500;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 14000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);

            data = new AudioAmplitudeConvertingScaleData();
            data.ToneFrequency = 16000;
            data.SPLAmplitude = 0;
            data.HLAmplitude = 0;
            data.nHLAmplitude = 0;
            TableList.Add(data);
        }
        /// <summary>
        /// MemberwiseClone copies fields shallowly, so TableList is rebuilt here with cloned rows
        /// to keep the copy from sharing rows with this table. Null rows are skipped, so the copy
        /// can be shorter and later rows shift to lower indexes.
        /// </summary>
        public override object Clone()        {
            var copy = MemberwiseClone() as AudioAmplitudeConvertingScaleTable;
            if (TableList != null)
            {
                copy.TableList = new SerializedList<AudioAmplitudeConvertingScaleData>();
                for (int i = 0; i < TableList.Count; i++)
                {
                    if (TableList[i] != null)
                    {
                        copy.TableList.Add(TableList[i].Clone() as AudioAmplitudeConvertingScaleData);
                    }
                }
            }
            return copy;
        }

       /// <summary>
       /// Scans rows in order; the first exact frequency match wins, otherwise the first tone row
       /// above freq decides between clamping and interpolation. Passing -1 or -2 hits the marker
       /// rows at indexes 1–2 by exact match.
       /// </summary>
       public float GetRealCoeffSPL(float freq)
        {
            if (TableList != null && TableList.Count > 0)
            {
                for (int i = 0; i < TableList.Count; i++)
                {
                    // An exact match returns at any index, including the 0, -1 and -2 rows before
                    // tonesStartIndex.
                    if (TableList[i].ToneFrequency == freq)
                    {
                        return TableList[i].SPLAmplitude;
                    }
                    else if (i >= tonesStartIndex)
                    {
                        // Since tone rows are assumed ascending, the first row above freq is its
                        // upper neighbour and row i-1 is its lower one.
                        if (TableList[i].ToneFrequency > freq)
                        {
                            // freq lies below the lowest tone row, so the 125 row's value is
                            // returned unchanged; for example 100, or -3, both yield row 3.
                            if (i == tonesStartIndex)
                            {
                                return TableList[i].SPLAmplitude;
                            }
                            else
                            {
                                // Equal neighbours give a flat segment, so no interpolation is
                                // needed.
                                if (TableList[i].SPLAmplitude == TableList[i - 1].SPLAmplitude)
                                {
                                    return TableList[i].SPLAmplitude;
                                }
                                else if (TableList[i].SPLAmplitude > TableList[i - 1].SPLAmplitude)
                                {
                                    // Rising segment: with 1000→7 and 1500→9, freq 1200 gives
                                    // (9-7)*(1200-1000)/(1500-1000)+7 = 7.8.
                                    return (TableList[i].SPLAmplitude - TableList[i - 1].SPLAmplitude) * (freq - TableList[i - 1].ToneFrequency) /
                                        (TableList[i].ToneFrequency - TableList[i - 1].ToneFrequency) + TableList[i - 1].SPLAmplitude;
                                }
                                else
                                {
                                    // Falling segment, measured down from the upper row: with
                                    // 1000→9 and 1500→7, freq 1200 gives (9-7)*(1500-1200)/500+7 =
                                    // 8.2, the same straight line as the rising formula.
                                    return (TableList[i - 1].SPLAmplitude - TableList[i].SPLAmplitude) * (TableList[i].ToneFrequency - freq) /
                                        (TableList[i].ToneFrequency - TableList[i - 1].ToneFrequency) + TableList[i].SPLAmplitude;
                                }
                            }
                        }
                    }
                }
                // No row lies above freq, so the last row clamps the result; for example 20000
                // returns the 16000 row.
                return TableList[TableList.Count - 1].SPLAmplitude;
            }
            // A null or empty table yields 0.
            return 0;
        }

        /// <summary>
        /// Same scan, clamping and interpolation as GetRealCoeffSPL, applied to the HL column.
        /// </summary>
        public float GetRealCoeffHL(float freq)
        {
            if (TableList != null && TableList.Count > 0)
            {
                for (int i = 0; i < TableList.Count; i++)
                {
                    if (TableList[i].ToneFrequency == freq)
                    {
                        return TableList[i].HLAmplitude;
                    }
                    else if (i >= tonesStartIndex)
                    {
                        if (TableList[i].ToneFrequency > freq)
                        {
                            if (i == tonesStartIndex)
                            {
                                return TableList[i].HLAmplitude;
                            }
                            else
                            {
                                if (TableList[i].HLAmplitude == TableList[i - 1].HLAmplitude)
                                {
                                    return TableList[i].HLAmplitude;
                                }
                                else if (TableList[i].HLAmplitude > TableList[i - 1].HLAmplitude)
                                {
                                    return (TableList[i].HLAmplitude - TableList[i - 1].HLAmplitude) * (freq - TableList[i - 1].ToneFrequency) /
                                        (TableList[i].ToneFrequency - TableList[i - 1].ToneFrequency) + TableList[i - 1].HLAmplitude;
                                }
                                else
                                {
                                    return (TableList[i - 1].HLAmplitude - TableList[i].HLAmplitude) * (TableList[i].ToneFrequency - freq) /
                                        (TableList[i].ToneFrequency - TableList[i - 1].ToneFrequency) + TableList[i].HLAmplitude;
                                }
                            }
                        }
                    }
                }
                // Above the highest frequency, the last row's HL value is returned.
                return TableList[TableList.Count - 1].HLAmplitude;
            }
            return 0;
        }


        /// <summary>
        /// Same scan, clamping and interpolation as GetRealCoeffSPL, applied to the nHL column.
        /// </summary>
        public float GetRealCoeffnHL(float freq)
        {
            if (TableList != null && TableList.Count > 0)
            {
                for (int i = 0; i < TableList.Count; i++)
                {
                    if (TableList[i].ToneFrequency == freq)
                    {
                        return TableList[i].nHLAmplitude;
                    }
                    else if (i >= tonesStartIndex)
                    {
                        if (TableList[i].ToneFrequency > freq)
                        {
                            if (i == tonesStartIndex)
                            {
                                return TableList[i].nHLAmplitude;
                            }
                            else
                            {
                                if (TableList[i].nHLAmplitude == TableList[i - 1].nHLAmplitude)
                                {
                                    return TableList[i].nHLAmplitude;
                                }
                                else if (TableList[i].nHLAmplitude > TableList[i - 1].nHLAmplitude)
                                {
                                    return (TableList[i].nHLAmplitude - TableList[i - 1].nHLAmplitude) * (freq - TableList[i - 1].ToneFrequency) /
                                        (TableList[i].ToneFrequency - TableList[i - 1].ToneFrequency) + TableList[i - 1].nHLAmplitude;
                                }
                                else
                                {
                                    return (TableList[i - 1].nHLAmplitude - TableList[i].nHLAmplitude) * (TableList[i].ToneFrequency - freq) /
                                        (TableList[i].ToneFrequency - TableList[i - 1].ToneFrequency) + TableList[i].nHLAmplitude;
                                }
                            }
                        }
                    }
                }
                // Above the highest frequency, the last row's nHL value is returned.
                return TableList[TableList.Count - 1].nHLAmplitude;
            }
            return 0;
        }
    }
}

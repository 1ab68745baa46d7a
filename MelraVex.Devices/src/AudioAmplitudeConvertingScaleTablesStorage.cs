/*
 * Keeps one scale table per headphone type and a process-wide cache of loaded storages keyed by
 * device type. LoadFromDepository looks in the cache first. On a miss it reads the depository,
 * then a DefaultOptions.NSConfig file in the same folder, and finally builds a fresh default; the
 * first result per device type is cached. The coefficient getters find a table through GetTable,
 * which may append a new table, and pass the frequency on to that table's own interpolation
 * method.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using MelraVex.Common;
using MelraVex.Components.Depository;

namespace MelraVex.Devices
{
    /// <summary>
    ///  ласс дл€ управлени€ перевод€щими амплитудами масштабными коэффициентами.
    /// </summary>
    [Serializable]
    public class AudioAmplitudeConvertingScaleTablesStorage : SimpleSerializedData
    {
        /// <summary>
        /// ‘лаг разрешени€ редактировани€
        /// </summary>
        [Serialize]
        public bool AllowEdit = false;
        /// <summary>
        /// —писок параметров оборудовани€ (таблицы масштабных коэффициентов)
        /// </summary>
        [Serialize]
        public SerializedList<AudioAmplitudeConvertingScaleTable> Tables = new SerializedList<AudioAmplitudeConvertingScaleTable>();

        /// <summary>
        /// The field initializer's list is replaced with twelve tables, one per listed phone type
        /// in this order, so a new storage already answers for each of them.
        /// </summary>
        public AudioAmplitudeConvertingScaleTablesStorage() : base()
        {
            this.Tables = new SerializedList<AudioAmplitudeConvertingScaleTable>();
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.TA01));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.TDH39));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.BeyerdynamicDT48));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.EAR_5A_50Ohm));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.EAR_3A_300_Ohm));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.EAR_3A_10_Ohm));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.HDA280));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.BoneVibrator));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.LoudSpeakerBinaural0));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.LoudSpeakerMonaural0));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.HDA200));
            this.Tables.Add(new AudioAmplitudeConvertingScaleTable(PhoneType.ER2));
        }

        /// <summary>
        /// The field initializer still gives Tables an empty list before the base constructor runs;
        /// this body adds none of the twelve default tables.
        /// </summary>
        protected AudioAmplitudeConvertingScaleTablesStorage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info,context)
        {
            
        }

        /// <summary>
        /// —оздать копию.
        /// </summary>
        /// <returns>Ёкземпл€р класса</returns>
        public override object Clone()
        {
            // MemberwiseClone copies AllowEdit and only the reference to Tables, so the list is
            // rebuilt below to keep the copy from sharing it with the source. If Tables is null,
            // the copy keeps a null Tables too.
            AudioAmplitudeConvertingScaleTablesStorage _return = base.MemberwiseClone() as AudioAmplitudeConvertingScaleTablesStorage;
            if (this.Tables != null)
            {
                _return.Tables = new SerializedList<AudioAmplitudeConvertingScaleTable>();
                for (int i = 0; i < this.Tables.Count;i++ )
                {
                    // Null entries are skipped, so the copy's list can be shorter than the
                    // source's and later indexes shift down.
                    if(this.Tables[i] != null)
                    {
                        _return.Tables.Add(this.Tables[i].Clone() as AudioAmplitudeConvertingScaleTable);
                    }
                }
            }
            return _return;
        }

        /// <summary>
        /// Shared by every instance and thread. It holds the very objects that LoadFromDepository
        /// returns, so changes made to a returned storage are seen by later loads of the same
        /// device type until the cache is reset.
        /// </summary>
        static ConcurrentDictionary<System.Type, AudioAmplitudeConvertingScaleTablesStorage> loadedAudioAmplitudeConvertingScaleTables = new ConcurrentDictionary<Type, AudioAmplitudeConvertingScaleTablesStorage>();
        /// <summary>
        /// Empties the cache so the next LoadFromDepository call for each device type reads the
        /// depository again; the else branch recreates the dictionary if it was ever null.
        /// </summary>
        public static void ResetLoadedAudioAmplitudeConvertingScaleTables()
        {
            if(loadedAudioAmplitudeConvertingScaleTables != null)
            {
                loadedAudioAmplitudeConvertingScaleTables.Clear();
            }
            else
            {
                loadedAudioAmplitudeConvertingScaleTables = new ConcurrentDictionary<Type, AudioAmplitudeConvertingScaleTablesStorage>();
            }
        }
        /// <summary>
        /// «агрузить таблицы масштабных коэффициентов из хранилища
        /// </summary>
        /// <param name="depository">’ранилище</param>
        /// <returns>ѕараметры конфигурации</returns>
        public static AudioAmplitudeConvertingScaleTablesStorage LoadFromDepository(Depository depository, System.Type deviceType)
        {
            // The Count check only skips the lookup when nothing is cached. A cached null value
            // falls through to a normal load.
            if(loadedAudioAmplitudeConvertingScaleTables != null && loadedAudioAmplitudeConvertingScaleTables.Count > 0)
            {
                AudioAmplitudeConvertingScaleTablesStorage result = null;
                if(loadedAudioAmplitudeConvertingScaleTables.TryGetValue(deviceType,out result))
                {
                    if(result != null)
                        return result;
                }
            }
            if (depository != null)
            {
                // The key path ends with deviceType.ToString(), so each device type gets its own
                // entry in the same depository.
                AudioAmplitudeConvertingScaleTablesStorage _return = ((AudioAmplitudeConvertingScaleTablesStorage)depository.Read("Devices/AudioAmplitudeConvertingScalesTables/" + deviceType.ToString(), "AudioAmplitudeConvertingScalesTables", null));
                if (_return == null)
                {
                    // пытаемс€ скопировать из основных настроек
                    if(System.IO.File.Exists(depository.depositoryFolder + System.IO.Path.DirectorySeparatorChar + "DefaultOptions.NSConfig"))
                    {
                        Depository defaultOptionsDepository = new Depository(depository.depositoryFolder + System.IO.Path.DirectorySeparatorChar + "DefaultOptions.NSConfig", "");
                        if(defaultOptionsDepository != null)
                        {
                            _return = ((AudioAmplitudeConvertingScaleTablesStorage)defaultOptionsDepository.Read("Devices/AudioAmplitudeConvertingScalesTables/" + deviceType.ToString(), "AudioAmplitudeConvertingScalesTables", null));
                            if(_return != null)
                            {
                                // The value found in the defaults file is written into the main
                                // depository, so the next uncached load finds it on the first
                                // read.
                                _return.SaveToDepository(depository, deviceType);
                            }
                            // The defaults depository is opened only for this one read and is
                            // closed whether or not a value was found.
                            defaultOptionsDepository.Close();
                        }
                    }
                }
                if (_return == null)
                {
                    // The new default storage with its twelve tables is cached and returned but
                    // not written to the depository.
                    _return = new AudioAmplitudeConvertingScaleTablesStorage();
                }
                if(_return != null)
                {
                    if(loadedAudioAmplitudeConvertingScaleTables != null)
                    {
                        AudioAmplitudeConvertingScaleTablesStorage curValue = null;
                        // Only the first storage added for a device type stays cached. If another
                        // thread adds one between this check and TryAdd, TryAdd fails and this
                        // call returns its own instance, which differs from the cached one.
                        loadedAudioAmplitudeConvertingScaleTables.TryGetValue(deviceType, out curValue);
                        if(curValue == null)
                        {
                            loadedAudioAmplitudeConvertingScaleTables.TryAdd(deviceType, _return);
                        }
                    }
                }
                return _return;
            }
            // Reached only when the depository is null and the cache had no entry.
            return null;
        }

        /// <summary>
        /// —охранить таблицы масштабных коэффициентов в хранилище
        /// </summary>
        /// <param name="depository">’ранилище</param>
        public void SaveToDepository(Depository depository, System.Type deviceType)
        {
            if (depository != null)
            {
                // Writes under the same key path that LoadFromDepository reads; a null depository
                // is ignored and nothing is saved.
                depository.Write("Devices/AudioAmplitudeConvertingScalesTables/" + deviceType.ToString(), "AudioAmplitudeConvertingScalesTables", this);
            }
        }

        /// <summary>
        /// ѕолучить таблицу масштабных коеффициентов дл€ заданного типа наушников
        /// </summary>
        /// <param name="phoneType">“ип наушников</param>
        /// <returns>“аблица масштабных коеффициентов</returns>
        public AudioAmplitudeConvertingScaleTable GetTable(PhoneType phoneType)
        {
            // A null or empty list returns null without adding anything, which makes the
            // coefficient getters return 0.
            if (this.Tables != null && this.Tables.Count > 0)
            {
                for (int i = 0; i < this.Tables.Count; i++)
                {
                    // A linear search where the first table with a matching PhoneType wins if the
                    // list holds duplicates.
                    if (phoneType == this.Tables[i].PhoneType)
                    {
                        return this.Tables[i];
                    }
                }
                // добавл€эм 
                this.Tables.Add(new AudioAmplitudeConvertingScaleTable(phoneType));
                // An unknown phone type gets a new table appended and returned, which changes this
                // storage, including a cached instance. For example, asking the default
                // twelve-table storage for a type not in the list makes it thirteen tables, and
                // the new one sits at index 12.
                return this.Tables[this.Tables.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// ѕолучить интерпол€цию таблицы масштабных коеффициентов для заданного типа наушников
        /// </summary>
        /// <param name="phoneType">“ип наушников</param>
        /// <param name="toneFrequency">„астота тона</param>
        /// <returns>»нтерпол€ци€ таблицы масштабных коеффициентов</returns>
        public float GetSPLCoeff(PhoneType phoneType, float toneFrequency)
        {
            AudioAmplitudeConvertingScaleTable table = this.GetTable(phoneType);
            if (table != null)
            {
                // The interpolation over frequency is done by the table's GetRealCoeffSPL method.
                return table.GetRealCoeffSPL(toneFrequency);
            }
            // 0 means no table was available, which only happens when Tables is null or empty.
            return 0;
        }

        /// <summary>
        /// ѕолучить интерпол€цию таблицы масштабных коеффициентов дл€ заданного типа наушников
        /// </summary>
        /// <param name="phoneType">“ип наушников</param>
        /// <param name="toneFrequency">„астота тона</param>
        /// <returns>»нтерпол€ци€ таблицы масштабных коеффициентов</returns>
        public float GetHLCoeff(PhoneType phoneType, float toneFrequency)
        {
            AudioAmplitudeConvertingScaleTable table = this.GetTable(phoneType);
            if (table != null)
            {
                // Same lookup as GetSPLCoeff, but it reads the table's HL coefficient.
                return table.GetRealCoeffHL(toneFrequency);
            }
            return 0;
        }

        /// <summary>
        /// ѕолучить интерпол€цию таблицы масштабных коеффициентов дл€ заданного типа наушников
        /// </summary>
        /// <param name="phoneType">“ип наушников</param>
        /// <param name="toneFrequency">„астота тона</param>
        /// <returns>»нтерпол€ци€ таблицы масштабных коеффициентов</returns>
        public float GetnHLCoeff(PhoneType phoneType, float toneFrequency)
        {
            AudioAmplitudeConvertingScaleTable table = this.GetTable(phoneType);
            if (table != null)
            {
                // Same lookup as GetSPLCoeff, but it reads the table's nHL coefficient; it also
                // returns 0 when Tables is null or empty.
                return table.GetRealCoeffnHL(toneFrequency);
            }
            return 0;
        }
    }
}

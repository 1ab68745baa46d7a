/*
 * Holds a settings object that fills its public properties from defaults, from a file and from
 * verification rules. Load first calls SetDefaults, then reads '<folder>/<ObjectName>.cfg' through
 * ConfigFile, applies the values only if the file's ObjectType entry equals ObjectName, and runs
 * VerifyValues to replace rejected values. Save writes the properties back through ConfigFile,
 * falling back to the folder remembered by the last Load. Subclasses add properties carrying
 * ConfigDataVerificator attributes, which the base class finds through TypeDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Cardio.Settings
{
    public abstract class ConfigData
    {
        /// <summary>
        /// A successful Load stamps this onto ConfigDataVersion; a file whose stored version
        /// differs is still accepted but marks IsDefaultReset.
        /// </summary>
        public const uint CurrentConfigDataVersion = 2;

        protected string ObjectName;
        /// <summary>
        /// Set by Load before the file's existence is checked, so Save can reuse the folder even
        /// when no file existed yet.
        /// </summary>
        protected string LoadFolder; // Last folder to load data

        public static string ConfigFileExt = ".cfg";

        [Browsable(false)]
        [ReadOnly(false)] 
        public uint ConfigDataVersion { get; set; }
        /// <summary>
        /// Set by SetDefaults and cleared only by a Load that reads a matching, fully valid file of
        /// the current version.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(false)]
        public bool IsDefaultReset { get; protected set; } // True, if configuration file is not loaded, and default value is assigned

        protected ConfigData(string objectName)
        {
            ObjectName = objectName;
            LoadFolder = string.Empty;
        }

        /// <summary>
        /// Properties without a verificator, or whose verificator's default is null, keep their
        /// present value; a failure on one property is logged and the rest still get their
        /// defaults.
        /// </summary>
        public virtual void SetDefaults()
        {
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(this)) // Enumerate parameters
            {
                try
                {
                    // Enumerate attributes and set
                    if (p.Attributes[typeof(ConfigDataVerificator)] is ConfigDataVerificator v && v.GetDefaultValue() != null)
                        p.SetValue(this, v.GetDefaultValue());
                }
                catch (Exception ex)
                {
                    Cardio.Logger.Logger.LogError("Error when set configuration value " + p.Name + " to default: " + ex.Message);
                }
            }

            // ConfigDataVersion is reset here too, so a file with no ConfigDataVersion entry is
            // treated as current.
            IsDefaultReset = true;
            ConfigDataVersion = CurrentConfigDataVersion;
        }

        /// <summary>
        /// Returns true when the property has no verificator or the verificator returns null for
        /// the current value; otherwise the replacement is written into the property and false
        /// reports the correction.
        /// </summary>
        protected virtual bool VerifyValue(PropertyDescriptor pd)
        {
            object newVal = (pd.Attributes[typeof(ConfigDataVerificator)] as ConfigDataVerificator)?.VerifyValue(pd.GetValue(this));
            if (newVal == null)
                return true;

            pd.SetValue(this, newVal);
            return false;
        }

        /// <summary>
        /// Counts the properties that were replaced; a property whose check throws is logged but
        /// not counted.
        /// </summary>
        public virtual int VerifyValues()
        {
            int incorrectCount = 0;
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(this)) // Enumerate parameters
            {
                try
                {
                    if (!VerifyValue(p))
                    {
                        Cardio.Logger.Logger.LogInfo("Value " + p.Name + " for " + ObjectName + " config set to default");
                        incorrectCount++;
                    }
                }
                catch (Exception ex)
                {
                    Cardio.Logger.Logger.LogError("Error when verify configuration value " + p.Name + ": " + ex.Message);
                }
            }

            return incorrectCount;
        }

        public virtual string MakeFileName(string folderName)
        {
            // Example: folder 'cfg' and ObjectName 'Display' give 'cfg/Display.cfg' (with the
            // platform separator); an empty ObjectName gives an empty string.
            return string.IsNullOrEmpty(ObjectName) ? string.Empty : Path.Combine(folderName, ObjectName + ConfigFileExt);
        }

        /// <summary>
        /// Returns true only when the file exists, names this ObjectName and every value passes
        /// verification; otherwise false, with the object holding defaults or some of the file's
        /// values, possibly corrected.
        /// </summary>
        public virtual bool Load(string folderName)
        {
            bool res = false; // Defaults
            // Defaults go in first so properties absent from the file keep their default values.
            SetDefaults();

            if (!string.IsNullOrEmpty(folderName) && !string.IsNullOrEmpty(ObjectName))
            {
                TextReader textReader = null;
                LoadFolder = folderName;
                string fileName = MakeFileName(folderName);
                if (!File.Exists(fileName))
                {
                    Cardio.Logger.Logger.LogInfo("Configuration file '" + fileName + "' is not exist. Create default");
                    return res;
                }

                try
                {
                    textReader = new StreamReader(fileName);

                    // Load properties from file
                    List<ConfigFile.ItemProperty> loadedProperties = ConfigFile.LoadPropObject(textReader);
                    // The ObjectType entry is the header SavePropObject writes; a file made for
                    // another object is ignored and the defaults stay.
                    ConfigFile.ItemProperty parsedProperties = 
                        loadedProperties
                            .FirstOrDefault(n => n.Name == "ObjectType");

                    // Set global configuration
                    if (parsedProperties != null && parsedProperties.GetValue() == ObjectName)
                    {
                        ConfigFile.SetFromProperties(this, loadedProperties); // Parse and set config
                        // Any corrected value makes the load count as failed, though the applied
                        // and corrected values remain in the object.
                        res = VerifyValues() == 0; // Count of wrong parameters
                        if (res)
                        {
                            // Example: a valid file holding ConfigDataVersion 1 loads, then
                            // ConfigDataVersion becomes 2 and IsDefaultReset is true.
                            if (ConfigDataVersion != CurrentConfigDataVersion)
                            {
                                ConfigDataVersion = CurrentConfigDataVersion;
                                IsDefaultReset = true;
                            }
                            else 
                                IsDefaultReset = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Cardio.Logger.Logger.LogError("Error! Unable read configuration file '" + fileName + "': " + ex.Message);
                }
                finally
                {
                    textReader?.Close();
                }
            }

            return res;
        }

        public virtual void Save(string folderName)
        {
            // With an empty folder, the folder from the last Load is used; if there is no
            // ObjectName or no remembered folder, nothing is written.
            if (string.IsNullOrEmpty(folderName) && !string.IsNullOrEmpty(ObjectName))
                folderName = LoadFolder;

            if (string.IsNullOrEmpty(folderName)) 
                return;

            if (!Directory.Exists(folderName))
                Directory.CreateDirectory(folderName);

            TextWriter textWriter = null;
            string fileName = MakeFileName(folderName);
            try
            {
                // StreamWriter replaces any existing file; write errors are logged, not thrown.
                textWriter = new StreamWriter(fileName);
                ConfigFile.SavePropObject(textWriter, this, ObjectName);
            }
            catch (Exception ex)
            {
                Cardio.Logger.Logger.LogError("Unable write configuration to file " + fileName + ": " + ex.Message);
            }
            finally
            {
                textWriter?.Close();
            }
        }
    }
}

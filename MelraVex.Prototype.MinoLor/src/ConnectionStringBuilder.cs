/*
 * Wraps a DbConnectionStringBuilder and exposes typed properties for server, database,
 * credentials, provider, exam-data paths and integrated security, whatever key spelling the string
 * uses. Each property first resolves its key through GetAliasKey against a fixed alias list, then
 * reads that key or returns an empty string when none is present. Setters overwrite a matched key
 * in place or add a canonical key. Optional keys are removed when cleared, while DataSource,
 * Username and Password only ever write. The constructor also accepts a bare folder path and turns
 * it into an SQLite data source inside that folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.IO;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Строитель строки подключения к БД
    /// Класс инкапсулирует в себе настройки строки подключения к БД вне зависимости от типа БД (DBKind). Класс обеспечивает доступ к настройкам строки подключения.
    /// </summary>
    public class ConnectionStringBuilder
    {
        /// <summary>
        /// Setting this replaces every key parsed earlier, so all typed properties below
        /// immediately reflect the new text.
        /// </summary>
        public string ConnectionString
        {
            get => connectionStringBuilder.ConnectionString;
            set => connectionStringBuilder.ConnectionString = value;
        }

        /// <summary>
        /// Aliases are tried in array order, so the first alias present wins: a string holding both
        /// "Server" and "Data Source" resolves to "Server" because "server" comes first.
        /// </summary>
        private static readonly string[] serverAliases = { "server", "host", "data source", "datasource", "address", "addr", "network address" };
        private static readonly string[] databaseAliases = { "database", "initial catalog" };
        private static readonly string[] usernameAliases = { "user id", "uid", "username", "user name", "user" };
        private static readonly string[] passwordAliases = { "password", "pwd" };
        private static readonly string[] integratedSecurityAliases = { "Integrated Security" };
        private static readonly string[] providerAliases = { "Provider" };

        /// <summary>
        /// Application-specific keys that are not standard provider keywords; they travel in the
        /// same string so one value carries both database and exam settings.
        /// </summary>
        private static readonly string[] examDataAliases = { "ExamData" };
        private static readonly string[] fdbCacheParentExamDataSourceAliases = { "ParentExamData" };
        private static readonly string[] examPasswordAliases = { "ExamPassword" };

        private string examDataSource;

        /// <summary>
        /// The outer loop runs over aliases and the inner one over present keys, comparing
        /// case-insensitively; the key is returned as Keys yields it, so later indexing and Remove
        /// hit the same entry.
        /// </summary>
        private string GetAliasKey(string[] aliasArray)
        {
            foreach (string alias in aliasArray)
            {
                foreach (string key in connectionStringBuilder.Keys)
                {
                    if (alias.Equals(key, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return key;
                    }
                }
            }
            // Empty rather than null; every caller tests the result with string.IsNullOrEmpty to
            // mean "absent".
            return string.Empty;
        }

        /// <summary>
        /// Адрес местонахождения БД
        /// </summary>
        public string DataSource
        {
            get
            {
                string key = GetAliasKey(serverAliases);
                if (!string.IsNullOrEmpty(key))
                    return (string)connectionStringBuilder[key];
                else
                    return string.Empty;
            }
            set
            {
                // There is no removal branch here: a blank value is written under the existing key
                // or a new "Data Source" key instead of deleting it, unlike the exam and database
                // properties.
                string key = GetAliasKey(serverAliases);
                if (string.IsNullOrEmpty(key))
                    connectionStringBuilder.Add("Data Source", value);
                else
                    connectionStringBuilder[key] = value;
            }
        }

        /// <summary>
        /// Адрес местонахождения исследований
        /// </summary>
        /// <remarks>
        /// Данное свойство будет применяться только для FDB (SQLite) и работы с исследованиями типа FDB
        /// </remarks>
        public string ExamDataSource
        {
            get
            {
                string key = GetAliasKey(examDataAliases);
                if (!string.IsNullOrEmpty(key))
                    return (string)connectionStringBuilder[key];
                else
                    return string.Empty;
            }
            set
            {
                string key = GetAliasKey(examDataAliases);
                // Null or whitespace clears the setting by removing the key, so no empty
                // "ExamData=" entry is left behind.
                if (string.IsNullOrWhiteSpace(value))
                {
                    if (!string.IsNullOrEmpty(key))
                        connectionStringBuilder.Remove(key);
                }
                else
                {
                    // A missing key is added under the first alias, "ExamData".
                    if (string.IsNullOrEmpty(key))
                        connectionStringBuilder.Add(examDataAliases.FirstOrDefault(), value);
                    else
                        connectionStringBuilder[key] = value;
                }
            }
        }

        /// <summary>
        /// Same remove-on-blank pattern as ExamDataSource, stored under "ParentExamData".
        /// </summary>
        public string FDBCacheParentExamDataSource
        {
            get
            {
                string key = GetAliasKey(fdbCacheParentExamDataSourceAliases);
                if (!string.IsNullOrEmpty(key))
                    return (string)connectionStringBuilder[key];
                else
                    return string.Empty;
            }
            set
            {
                string key = GetAliasKey(fdbCacheParentExamDataSourceAliases);
                if (string.IsNullOrWhiteSpace(value))
                {
                    if (!string.IsNullOrEmpty(key))
                        connectionStringBuilder.Remove(key);
                }
                else
                {
                    if (string.IsNullOrEmpty(key))
                        connectionStringBuilder.Add(fdbCacheParentExamDataSourceAliases.FirstOrDefault(), value);
                    else
                        connectionStringBuilder[key] = value;
                }
            }
        }

        /// <summary>
        /// Название БД
        /// </summary>
        public string DatabaseName
        {
            get
            {
                string key = GetAliasKey(databaseAliases);
                if (!string.IsNullOrEmpty(key))
                    return (string)connectionStringBuilder[key];
                else
                    return string.Empty;
            }
            set
            {
                string key = GetAliasKey(databaseAliases);
                // Blank removes the key; a new key is always added as "Database", even when the
                // string elsewhere uses "Initial Catalog" style names.
                if (string.IsNullOrWhiteSpace(value))
                {
                    if (!string.IsNullOrEmpty(key))
                        connectionStringBuilder.Remove(key);
                }
                else
                {
                    if (string.IsNullOrEmpty(key))
                        connectionStringBuilder.Add("Database", value);
                    else
                        connectionStringBuilder[key] = value;
                }
            }
        }

        /// <summary>
        /// Описание БД
        /// </summary>
        public string DBDescription
        {
            // Works on a freshly parsed copy of the current string. MySQL or MsSQL gives server
            // and database, e.g. "srv01 - clinic". FDB gives the exam data path. Any other or
            // missing provider gives the folder of DataSource, e.g. "C:\db\main.db" becomes
            // "C:\db".
            get
            {
                ConnectionStringBuilder csb = new ConnectionStringBuilder(ConnectionString);
                if (ProviderType == DBProviderType.MySQL || ProviderType == DBProviderType.MsSQL)
                    return csb.DataSource + " - " + csb.DatabaseName;
                if (ProviderType == DBProviderType.FDB)
                    return csb.ExamDataSource;

                try
                {
                    // When GetDirectoryName throws, for example on invalid path characters, the
                    // catch returns DataSource unchanged.
                    return Path.GetDirectoryName(csb.DataSource);
                }
                catch { return csb.DataSource; }
            }
        }

        /// <summary>
        /// Имя пользователя
        /// Используется при подключении к БД
        /// </summary>
        public string Username
        {
            get
            {
                string key = GetAliasKey(usernameAliases);
                if (!string.IsNullOrEmpty(key))
                    return (string)connectionStringBuilder[key];
                else
                    return string.Empty;
            }
            set
            {
                // Like DataSource, a new key is added as "User Id" and the key is never removed;
                // Password below follows the same pattern with "Password".
                string key = GetAliasKey(usernameAliases);
                if (string.IsNullOrEmpty(key))
                    connectionStringBuilder.Add("User Id", value);
                else
                    connectionStringBuilder[key] = value;
            }
        }

        /// <summary>
        /// Пароль пользователя
        /// </summary>
        public string Password
        {
            get
            {
                string key = GetAliasKey(passwordAliases);
                if (!string.IsNullOrEmpty(key))
                    return (string)connectionStringBuilder[key];
                else
                    return string.Empty;
            }
            set
            {
                string key = GetAliasKey(passwordAliases);
                if (string.IsNullOrEmpty(key))
                    connectionStringBuilder.Add("Password", value);
                else
                    connectionStringBuilder[key] = value;
            }
        }

        /// <summary>
        /// Пароль на исследования
        /// </summary>
        public string ExamPassword
        {
            get
            {
                string key = GetAliasKey(examPasswordAliases);
                if (!string.IsNullOrEmpty(key))
                    return (string)connectionStringBuilder[key];
                else
                    return string.Empty;
            }
            set
            {
                // Blank removes "ExamPassword"; otherwise the key is updated or added.
                string key = GetAliasKey(examPasswordAliases);
                if (string.IsNullOrWhiteSpace(value))
                {
                    if (!string.IsNullOrEmpty(key))
                        connectionStringBuilder.Remove(key);
                }
                else
                {
                    if (string.IsNullOrEmpty(key))
                        connectionStringBuilder.Add(examPasswordAliases.FirstOrDefault(), value);
                    else
                        connectionStringBuilder[key] = value;
                }
            }
        }

        /// <summary>
        /// Windows-аутентификация
        /// </summary>
        /// <remarks>
        /// Данное свойство используется только для подключения к БД типа MS SQL Server
        /// В случае если установлен в True, то пользователь будет подключён с Windows-аутентификацией
        /// </remarks>
        public bool WindowsAuthentication
        {
            get
            {
                string key = GetAliasKey(integratedSecurityAliases);
                // True only when the value is "SSPI" in any letter case; any other value,
                // including "true", reads as false.
                return !string.IsNullOrEmpty(key) && string.Equals(connectionStringBuilder[key] as string, "SSPI", StringComparison.OrdinalIgnoreCase);
            }
            set
            {
                string key = GetAliasKey(integratedSecurityAliases);
                // Enabling writes "SSPI" under "Integrated Security"; disabling removes the key
                // rather than writing a false value.
                if (value)
                {
                    if (string.IsNullOrEmpty(key))
                        connectionStringBuilder.Add(integratedSecurityAliases[0], "SSPI");
                    else
                        connectionStringBuilder[key] = "SSPI";
                }
                else
                {
                    if (!string.IsNullOrEmpty(key))
                        connectionStringBuilder.Remove(key);
                }
            }
        }

        /// <summary>
        /// Тип БД. Задает провайдера
        /// </summary>
        /// <remarks>
        /// Подробно о объекте типа DBProviderType смотрите здесь <see cref="DBProviderType"/>
        /// </remarks>
        public DBProviderType? ProviderType
        {
            get
            {
                // An absent key yields null. Otherwise the value is parsed case-insensitively by
                // Enum.Parse, which also accepts numeric text, and any parse failure yields null
                // instead of throwing.
                string key = GetAliasKey(providerAliases);
                if (string.IsNullOrEmpty(key))
                    return null;
                string value = (string)connectionStringBuilder[key];
                try
                {
                    return (DBProviderType)Enum.Parse(typeof(DBProviderType), value, true);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                string key = GetAliasKey(providerAliases);
                if (value.HasValue)
                {
                    // Stores the enum name, e.g. "SQLite", which the getter parses back.
                    string strValue = value.Value.ToString();
                    if (string.IsNullOrEmpty(key))
                        connectionStringBuilder.Add(providerAliases[0], strValue);
                    else
                        connectionStringBuilder[key] = strValue;
                }
                else
                {
                    if (!string.IsNullOrEmpty(key))
                        connectionStringBuilder.Remove(key);
                }
            }
        }

        /// <summary>
        /// Sole storage behind every property; although declared after them, its initializer runs
        /// before the constructor body uses it.
        /// </summary>
        DbConnectionStringBuilder connectionStringBuilder = new DbConnectionStringBuilder();

        /// <summary>
        /// Создает новый экземпляр объекта ConnectionStringBuilder
        /// </summary>
        /// <param name="connectionString">Строка подключения к БД либо путь к папке с файлом БД SQLite</param>
        public ConnectionStringBuilder(string connectionString = null)
        {
            if (connectionString != null)
            {
                // Text with no '=' that names an existing directory becomes DataSource = that
                // folder joined with MinoLorCore.SQLiteDefaultDBFileName, with Provider set to
                // SQLite. Anything else is parsed as a connection string, and null leaves the
                // builder empty.
                if (!connectionString.Contains('=') && Directory.Exists(connectionString))
                {
                    DataSource = Path.Combine(connectionString, MinoLorCore.SQLiteDefaultDBFileName);
                    ProviderType = DBProviderType.SQLite;
                }
                else
                {
                    connectionStringBuilder.ConnectionString = connectionString;
                }
            }
        }
    }
}

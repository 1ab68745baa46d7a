/*
 * Stores patient cards and their examination records in a local SQLite file through Dapper, and
 * creates the file and both tables when the file does not exist yet. Each public method opens its
 * own connection, runs its statements and disposes the connection, so calls share no connection or
 * transaction, only the database contents. Dates are kept as invariant-culture text: birthdates as
 * MM/dd/yyyy and examination dates as MM/dd/yyyy HH:mm:ss, which the sort key rearranges so that
 * examinations order by time. The update methods insert instead when the Id is not found, deleting
 * a patient first removes their examinations, and import and export convert between rows and
 * PatientHistory groups, matching patients by name and birthdate text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Cardio.Logger;
using Dapper;
using System.Data.SQLite;
using System.Linq;

namespace Cardio.Model
{
    /// <summary>
    /// Holds no mutable state; the only static values are the readonly path, the connection string
    /// and the sort expression, so the methods depend on one another only through what is already
    /// in the database.
    /// </summary>
    public static class DataManager
    {
        /// <summary>
        /// Resolves under the user's Personal folder. The relative part uses backslash separators,
        /// so the layout assumes a Windows path.
        /// </summary>
        private static readonly string DataBasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            @"PrileTra\DataBase\dbCardio.db");

        /// <summary>
        /// The path is wrapped in double quotes so that a folder name containing spaces or
        /// semicolons stays one Data Source value.
        /// </summary>
        private static readonly string ConnectionStringCardioDb = "Data Source=\"" + DataBasePath + "\"; Version=3;";

        /// <summary>
        /// Reorders the stored "MM/dd/yyyy HH:mm:ss" text as year, month, day and time, so that it
        /// sorts chronologically.
        /// </summary>
        private const string ResearchDateSortKey =
            "(substr(DateOfResearch, 7, 4) || substr(DateOfResearch, 1, 2) || substr(DateOfResearch, 4, 2) || substr(DateOfResearch, 12))";

        /// <summary>
        /// Turns null into an empty string and anything else into its ToString text. This lets the
        /// NOT NULL text columns receive "" rather than NULL when a model property is unset.
        /// </summary>
        private static string AsText(object value)
        {
            return value?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Acts only when the database file is missing. An existing file is left as it is, even if
        /// it lacks the tables, so schema changes here never reach databases that already exist.
        /// </summary>
        public static void CreateDataBase()
        {
            if (!File.Exists(DataBasePath))
            {
                // Creates the folder chain first, because SQLiteConnection.CreateFile cannot write
                // into a directory that does not exist. CreateDirectory does nothing if the folder
                // is already there.
                Directory.CreateDirectory(Path.GetDirectoryName(DataBasePath));
                // Creates an empty database file, and the tables are added on the connection
                // opened below. If table creation throws, the file stays behind empty and later
                // calls skip this whole block.
                SQLiteConnection.CreateFile(DataBasePath);

                using (var connection = new SQLiteConnection(ConnectionStringCardioDb))
                {
                    if (connection.State != System.Data.ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    // Patient rows get an AUTOINCREMENT Id. Birthdate is text in the "d" invariant
                    // format (MM/dd/yyyy) written by the add and update methods, and Nationality
                    // is the only optional column.
                    string sqlexpression1 =
                        "CREATE TABLE \"PatientCard\" (\"Id\"   INTEGER NOT NULL UNIQUE,\"Name\" TEXT NOT NULL,\"Birthdate\"    TEXT NOT NULL,\"Gender\"    TEXT NOT NULL,\"Weight\"   REAL NOT NULL,\"Height\"    REAL NOT NULL,\"Nationality\"  TEXT,PRIMARY KEY(\"Id\" AUTOINCREMENT))";

                    // Examination rows point to a patient through PatientId, but no foreign key is
                    // declared. Keeping the two tables consistent is therefore up to the delete
                    // methods, which remove examinations before their patient.
                    string sqlexpression2 =
                        "CREATE TABLE \"ResearchCard\"(\"Id\"   INTEGER NOT NULL UNIQUE,\"PatientId\"    INTEGER NOT NULL,\"DateOfResearch\"  TEXT NOT NULL,\"BadHabits\"    TEXT NOT NULL,\"ListOfBadHabits\"  TEXT,\"ChronicDiseases\"  TEXT NOT NULL,\"ListOfChronicDiseases\"   TEXT,\"Fitness\"  TEXT NOT NULL,\"FitnessInformation\"    TEXT,\"Drugs\"    TEXT NOT NULL,\"ListOfDrugs\"  TEXT,\"Tonic\"    TEXT NOT NULL,\"ProfessionalActivity\"  TEXT,\"RRD\"  TEXT NOT NULL,\"Matrix\"   TEXT,\"Weight\"   REAL,\"Height\"   REAL,\"PulseMin\"    REAL,\"PulseMax\"   REAL,\"PulseAvg\"   REAL,\"Sport\"  TEXT NOT NULL,\"SportInformation\"  TEXT,\"ExtraInformation\"    TEXT,\"ResearchDuration\"    INTEGER,PRIMARY KEY(\"Id\" AUTOINCREMENT))";

                    connection.Execute(sqlexpression1);
                    connection.Execute(sqlexpression2);
                }
            }
        }

        /// <summary>
        /// Returns every patient, ordered by name and then by birthdate text, together with the
        /// date text of their latest examination.
        /// </summary>
        public static IEnumerable<PatientData> GetPatientList()
        {
            IEnumerable<PatientData> patientList;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                // The left join keeps patients without examinations, with a null DateOfResearch.
                // The subquery picks each patient's latest date by comparing the stored text
                // reordered as year, month, day and time.
                string sqlexpression =
                    "SELECT p.*, r.DateOfResearch FROM PatientCard AS p LEFT JOIN ResearchCard AS r ON (DateOfResearch = (SELECT DateOfResearch FROM ResearchCard rc WHERE rc.PatientId = p.Id ORDER BY " + ResearchDateSortKey + " DESC LIMIT 1) AND p.Id = r.PatientId) ORDER BY Name ASC, Birthdate ASC";

                // Dapper maps columns onto PatientData by name and ignores columns with no
                // matching member. ToList reads all rows while the connection is still open.
                patientList = db.Query<PatientData>(sqlexpression).ToList();
            }

            return patientList;
        }

        /// <summary>
        /// A null id returns null without touching the database. An id with no row also yields
        /// null, through FirstOrDefault.
        /// </summary>
        public static PatientData GetPatientData(int? patientId)
        {
            if (patientId == null)
            {
                return null;
            }

            PatientData patientData;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "SELECT * FROM PatientCard WHERE Id=@Id";

                patientData = db.Query<PatientData>(sqlexpression, new { Id = patientId.Value }).FirstOrDefault();
            }

            return patientData;
        }

        /// <summary>
        /// Matches the name exactly and the birthdate as MM/dd/yyyy text, so two patients with the
        /// same name and birthdate are indistinguishable and the first row found is returned.
        /// </summary>
        public static PatientData GetPatientData(string patientName, DateTime patientBirthdate)
        {
            PatientData patientData;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "SELECT * FROM PatientCard WHERE Name=@Name AND Birthdate=@Birthdate";

                // The birthdate goes through the same "d" invariant formatting used when storing,
                // so the text comparison only works if both sides keep that format.
                patientData = db.Query<PatientData>(sqlexpression, new
                {
                    Name = AsText(patientName),
                    Birthdate = patientBirthdate.ToString("d", CultureInfo.InvariantCulture)
                }).FirstOrDefault();
            }

            return patientData;
        }

        /// <summary>
        /// Inserts the core patient columns only, so Nationality is left NULL. Returns the new
        /// row's Id from last_insert_rowid(), which runs on the same connection as the INSERT.
        /// </summary>
        public static int? AddPatientData(PatientData patientData)
        {
            int id;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "INSERT INTO PatientCard (Name, Birthdate, Gender, Weight, Height)" +
                    "VALUES(@Name, @Birthdate, @Gender, @Weight, @Height); SELECT last_insert_rowid();";

                // FirstOrDefault yields 0 if the batch returns no row. Because the int is widened
                // to int?, this method never returns null.
                id = db.Query<int>(sqlexpression, new
                {
                    Name = AsText(patientData.Name),
                    Birthdate = patientData.Birthdate.ToString("d", CultureInfo.InvariantCulture),
                    Gender = AsText(patientData.Gender),
                    patientData.Weight,
                    patientData.Height
                }).FirstOrDefault();
            }

            return id;
        }

        /// <summary>
        /// Updates the row with newPatientData.Id, or inserts a new row when that Id is not found.
        /// In the insert case the returned Id is the new one and can differ from newPatientData.Id.
        /// </summary>
        public static int? UpdatePatientData(PatientData newPatientData)
        {
            // A null Id makes GetPatientData return null, so patients that were never saved take
            // the insert path.
            if (GetPatientData(newPatientData.Id) == null)
            {
                return AddPatientData(newPatientData);
            }

            int result;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "UPDATE PatientCard SET Name=@Name, " +
                    "Birthdate=@Birthdate, Gender=@Gender, " +
                    "Weight=@Weight, Height=@Height " +
                    "WHERE Id=@Id";

                result = db.Execute(sqlexpression, new
                {
                    Name = AsText(newPatientData.Name),
                    Birthdate = newPatientData.Birthdate.ToString("d", CultureInfo.InvariantCulture),
                    Gender = AsText(newPatientData.Gender),
                    newPatientData.Weight,
                    newPatientData.Height,
                    newPatientData.Id
                });
            }

            // Returns the patient's Id when a row was changed, and null when the UPDATE matched
            // nothing. That can happen if the row is deleted between the lookup above and this
            // statement.
            return result != 0 ? newPatientData.Id : (int?) null;
        }

        /// <summary>
        /// Removes the patient's examinations and then the patient row. The result reflects only
        /// whether the patient row was deleted.
        /// </summary>
        public static bool DeletePatientData(int patientId)
        {
            bool result;

            // DeleteAllResearchDataFromPatient returns false whenever no row matched, so a patient
            // with no examinations also produces this log entry. The patient deletion goes ahead
            // either way.
            if (!DeleteAllResearchDataFromPatient(patientId))
            {
                Logger.Logger.LogError($"Не удалось удалить данные об исследованиях для пациента: {patientId}");
            }

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "DELETE FROM PatientCard WHERE Id=@Id";

                result = db.Execute(sqlexpression, new { Id = patientId }) != 0;
            }

            return result;
        }

        /// <summary>
        /// Empties the examinations table and then the patients table. Returns true only if at
        /// least one patient row was removed, so an already empty table gives false.
        /// </summary>
        public static bool DeleteAllPatientData()
        {
            DeleteAllResearchData();

            bool result;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression = "DELETE FROM PatientCard";

                result = db.Execute(sqlexpression) != 0;
            }

            return result;
        }

        /// <summary>
        /// Lists every examination, newest first by the reordered date text, with ties broken by
        /// ascending PatientId.
        /// </summary>
        public static IEnumerable<ResearchCard> GetResearchDataList()
        {
            IEnumerable<ResearchCard> researchDataList;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "SELECT * FROM ResearchCard ORDER BY " + ResearchDateSortKey + " DESC, PatientId ASC";

                researchDataList = db.Query<ResearchCard>(sqlexpression).ToList();
            }

            return researchDataList;
        }

        /// <summary>
        /// Returns one patient's examinations, newest first. A patient with none gives an empty
        /// list, not null.
        /// </summary>
        public static IEnumerable<ResearchCard> GetPatientResearchDataList(int patientId)
        {
            IEnumerable<ResearchCard> researchDataList;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "SELECT * FROM ResearchCard WHERE PatientId=@PatientId ORDER BY " + ResearchDateSortKey + " DESC";

                researchDataList = db.Query<ResearchCard>(sqlexpression, new { PatientId = patientId }).ToList();
            }

            return researchDataList;
        }

        public static ResearchCard GetLastPatientResearchData(int patientId)
        {
            ResearchCard researchCard;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                // The latest date is chosen by comparing stored date text reordered as year, month,
                // day and time. If two examinations
                // share that text, the first returned row is taken. Returns null when the patient
                // has none.
                string sqlexpression =
                    "SELECT * FROM ResearchCard WHERE DateOfResearch = (SELECT DateOfResearch FROM ResearchCard rc " +
                    "WHERE rc.PatientId = @PatientId ORDER BY " + ResearchDateSortKey + " DESC LIMIT 1) and PatientId = @PatientId";

                // The outer query matches on the date text and on PatientId, so examinations of
                // other patients with the same date text are excluded.
                researchCard = db.Query<ResearchCard>(sqlexpression, new { PatientId = patientId }).FirstOrDefault();
            }

            return researchCard;
        }

        /// <summary>
        /// Returns null when no examination has this Id.
        /// </summary>
        public static ResearchCard GetResearchData(int researchId)
        {
            ResearchCard researchCard;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "SELECT * FROM ResearchCard WHERE Id=@Id";

                researchCard = db.Query<ResearchCard>(sqlexpression, new { Id = researchId }).FirstOrDefault();
            }

            return researchCard;
        }

        /// <summary>
        /// Looks up one examination by patient and exact date text. The import relies on it to skip
        /// examinations that already exist.
        /// </summary>
        public static ResearchCard GetResearchData(int patientId, DateTime dateOfResearch)
        {
            ResearchCard researchCard;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "SELECT * FROM ResearchCard WHERE PatientId=@PatientId and DateOfResearch=@DateOfResearch";

                // Invariant-culture ToString with no format uses the "G" pattern MM/dd/yyyy
                // HH:mm:ss, which is the same text AddResearchData stores. Fractions of a second
                // are dropped on both sides, so the match is to the second.
                researchCard = db.Query<ResearchCard>(sqlexpression, new
                {
                    PatientId = patientId,
                    DateOfResearch = dateOfResearch.ToString(CultureInfo.InvariantCulture)
                }).FirstOrDefault();
            }

            return researchCard;
        }

        /// <summary>
        /// Inserts one examination and returns its new Id from last_insert_rowid(). As with
        /// patients, an empty result gives 0, never null.
        /// </summary>
        public static int? AddResearchData(ResearchCard researchCard)
        {
            int id;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "INSERT INTO ResearchCard (PatientId, DateOfResearch, BadHabits, ListOfBadHabits, ChronicDiseases, ListOfChronicDiseases, Fitness, FitnessInformation, Sport, SportInformation, Drugs, ListOfDrugs, Tonic, ProfessionalActivity, RRD, Matrix, Weight, Height, PulseMin, PulseMax, PulseAvg, ExtraInformation, ResearchDuration) " +
                    "values(@PatientId, @DateOfResearch, " +
                    "@BadHabits, @ListOfBadHabits, @ChronicDiseases, @ListOfChronicDiseases, " +
                    "@Fitness, @FitnessInformation, @Sport, @SportInformation, " +
                    "@Drugs, @ListOfDrugs, @Tonic, " +
                    "@ProfessionalActivity, @RRD, @Matrix, @Weight, @Height, @PulseMin, @PulseMax, " +
                    "@PulseAvg, @ExtraInformation, @ResearchDuration); " +
                    "SELECT last_insert_rowid();";

                // DateOfResearch is written as MM/dd/yyyy HH:mm:ss. ResearchDateSortKey reads
                // fixed character positions in that text: year at 7 to 10, month at 1 to 2, day at
                // 4 to 5, and time from 12 on. Changing the format would break both the ordering
                // and the exact-date lookup.
                id = db.Query<int>(sqlexpression, new
                {
                    researchCard.PatientId,
                    DateOfResearch = researchCard.DateOfResearch.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                    BadHabits = AsText(researchCard.BadHabits),
                    ListOfBadHabits = AsText(researchCard.ListOfBadHabits),
                    ChronicDiseases = AsText(researchCard.ChronicDiseases),
                    ListOfChronicDiseases = AsText(researchCard.ListOfChronicDiseases),
                    Fitness = AsText(researchCard.Fitness),
                    FitnessInformation = AsText(researchCard.FitnessInformation),
                    Sport = AsText(researchCard.Sport),
                    SportInformation = AsText(researchCard.SportInformation),
                    Drugs = AsText(researchCard.Drugs),
                    ListOfDrugs = AsText(researchCard.ListOfDrugs),
                    Tonic = AsText(researchCard.Tonic),
                    ProfessionalActivity = AsText(researchCard.ProfessionalActivity),
                    RRD = AsText(researchCard.RRD),
                    Matrix = AsText(researchCard.Matrix),
                    researchCard.Weight,
                    researchCard.Height,
                    researchCard.PulseMin,
                    researchCard.PulseMax,
                    researchCard.PulseAvg,
                    ExtraInformation = AsText(researchCard.ExtraInformation),
                    ResearchDuration = AsText(researchCard.ResearchDuration)
                }).FirstOrDefault();
            }

            return id;
        }

        /// <summary>
        /// Same pattern as UpdatePatientData: it inserts when the Id is unknown and then returns
        /// the new Id. Otherwise it overwrites every stored column, including PatientId, so an
        /// examination can be moved to another patient.
        /// </summary>
        public static int? UpdateResearchData(ResearchCard newResearchCard)
        {
            if (GetResearchData(newResearchCard.Id) == null)
            {
                return AddResearchData(newResearchCard);
            }

            int result;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "UPDATE ResearchCard SET PatientId = @PatientId," +
                    "DateOfResearch = @DateOfResearch," +
                    "BadHabits = @BadHabits," +
                    "ListOfBadHabits = @ListOfBadHabits," +
                    "ChronicDiseases = @ChronicDiseases," +
                    "ListOfChronicDiseases = @ListOfChronicDiseases," +
                    "Fitness = @Fitness," +
                    "FitnessInformation = @FitnessInformation," +
                    "Sport = @Sport," +
                    "SportInformation = @SportInformation," +
                    "Drugs = @Drugs," +
                    "ListOfDrugs = @ListOfDrugs," +
                    "Tonic = @Tonic," +
                    "ProfessionalActivity = @ProfessionalActivity," +
                    "RRD = @RRD," +
                    "Matrix = @Matrix," +
                    "Weight=@Weight," +
                    "Height=@Height," +
                    "PulseMin=@PulseMin," +
                    "PulseMax=@PulseMax," +
                    "PulseAvg=@PulseAvg," +
                    "ExtraInformation = @ExtraInformation," +
                    "ResearchDuration = @ResearchDuration " +
                    "WHERE Id=@Id";

                // Each field is converted exactly as in AddResearchData, so an updated row keeps
                // the date text and empty-string conventions the queries depend on.
                result = db.Execute(sqlexpression, new
                {
                    newResearchCard.PatientId,
                    DateOfResearch = newResearchCard.DateOfResearch.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                    BadHabits = AsText(newResearchCard.BadHabits),
                    ListOfBadHabits = AsText(newResearchCard.ListOfBadHabits),
                    ChronicDiseases = AsText(newResearchCard.ChronicDiseases),
                    ListOfChronicDiseases = AsText(newResearchCard.ListOfChronicDiseases),
                    Fitness = AsText(newResearchCard.Fitness),
                    FitnessInformation = AsText(newResearchCard.FitnessInformation),
                    Sport = AsText(newResearchCard.Sport),
                    SportInformation = AsText(newResearchCard.SportInformation),
                    Drugs = AsText(newResearchCard.Drugs),
                    ListOfDrugs = AsText(newResearchCard.ListOfDrugs),
                    Tonic = AsText(newResearchCard.Tonic),
                    ProfessionalActivity = AsText(newResearchCard.ProfessionalActivity),
                    RRD = AsText(newResearchCard.RRD),
                    Matrix = AsText(newResearchCard.Matrix),
                    newResearchCard.Weight,
                    newResearchCard.Height,
                    newResearchCard.PulseMin,
                    newResearchCard.PulseMax,
                    newResearchCard.PulseAvg,
                    ExtraInformation = AsText(newResearchCard.ExtraInformation),
                    ResearchDuration = AsText(newResearchCard.ResearchDuration),
                    newResearchCard.Id
                });
            }

            // Returns null only when the UPDATE changed no row.
            return result != 0 ? newResearchCard.Id : (int?) null;
        }

        /// <summary>
        /// Returns true when at least one examination was deleted. A patient with no examinations,
        /// or an unknown id, gives false.
        /// </summary>
        public static bool DeleteAllResearchDataFromPatient(int patientId)
        {
            bool result;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "DELETE FROM ResearchCard WHERE PatientId=@PatientId";

                result = db.Execute(sqlexpression, new { PatientId = patientId }) != 0;
            }

            return result;
        }

        /// <summary>
        /// Returns false when no examination has this Id.
        /// </summary>
        public static bool DeleteResearchData(int researchId)
        {
            bool result;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression =
                    "DELETE FROM ResearchCard WHERE Id=@Id";

                result = db.Execute(sqlexpression, new { Id = researchId }) != 0;
            }

            return result;
        }

        /// <summary>
        /// Returns false when the table was already empty, even though nothing failed.
        /// </summary>
        public static bool DeleteAllResearchData()
        {
            bool result;

            using (var db = new SQLiteConnection(ConnectionStringCardioDb))
            {
                if (db.State != System.Data.ConnectionState.Open)
                {
                    db.Open();
                }

                string sqlexpression = "DELETE FROM ResearchCard";

                result = db.Execute(sqlexpression) != 0;
            }

            return result;
        }

        /// <summary>
        /// Returns the number of examinations newly added, or -1 for a null array, a history
        /// without patient data, or a patient that could not be loaded after inserting. Each call
        /// commits on its own, so histories handled before a -1 stay in the database.
        /// </summary>
        public static int ImportPatientHistory(params PatientHistory[] patientHistory)
        {
            int researchCount = 0;
            if (patientHistory == null)
            {
                return -1;
            }

            foreach (var history in patientHistory)
            {
                if (history.PatientData == null)
                {
                    return -1;
                }

                // Existing patients are recognised by exact name and MM/dd/yyyy birthdate. Their
                // stored card is reused unchanged, so the imported weight and height are not
                // applied to it.
                PatientData patientData = GetPatientData(history.PatientData.Name, history.PatientData.Birthdate);

                if (patientData == null)
                {
                    // AddPatientData returns the new Id, and reading the row back gives a
                    // PatientData whose Id is the database one, ready to assign to the
                    // examinations.
                    patientData = GetPatientData(AddPatientData(history.PatientData));
                }

                if (patientData != null)
                {
                    foreach (var researchCard in history.ResearchCards)
                    {
                        // Overwrites PatientId on the caller's ResearchCard objects so that they
                        // point at the local patient row, whatever Id they carried from the
                        // exporting database.
                        researchCard.PatientId = patientData.Id;

                        // An examination whose patient already has one at the same second is
                        // treated as a duplicate and skipped. For example, importing the same file
                        // twice adds everything the first time and returns 0 the second time.
                        if (GetResearchData(researchCard.PatientId, researchCard.DateOfResearch) == null)
                        {
                            AddResearchData(researchCard);
                            researchCount++;
                        }
                    }
                }
                else
                {
                    return -1;
                }
            }

            return researchCount;
        }

        /// <summary>
        /// Builds one PatientHistory per patient, in GetPatientList order (name, then birthdate),
        /// each carrying all of that patient's examinations newest first.
        /// </summary>
        public static PatientHistory[] ExportDataBase()
        {
            var patientHistoryList = new List<PatientHistory>();

            foreach (var patientData in GetPatientList())
            {
                patientHistoryList.Add(new PatientHistory(patientData, GetPatientResearchDataList(patientData.Id)?.ToArray()));
            }

            return patientHistoryList.ToArray();
        }

        /// <summary>
        /// Returns null for a null array and an empty array for an empty one. Each patient's
        /// examinations are read fresh from the database by Id, so unsaved patients get an empty
        /// history.
        /// </summary>
        public static PatientHistory[] ExportPatientHistory(params PatientData[] patients)
        {
            if (patients == null)
            {
                return null;
            }

            var patientHistoryList = new List<PatientHistory>();

            foreach (var patientData in patients)
            {
                patientHistoryList.Add(new PatientHistory(patientData, GetPatientResearchDataList(patientData.Id)?.ToArray()));
            }

            return patientHistoryList.ToArray();
        }

        /// <summary>
        /// Groups examinations into histories by runs of consecutive cards with the same patient,
        /// so callers should pass them sorted by patient. For example, cards for patients 1, 1, 2,
        /// 1 produce three histories: patient 1 with two cards, patient 2 with one, and patient 1
        /// again with one.
        /// </summary>
        public static PatientHistory[] ExportPatientHistory(params ResearchCard[] researches)
        {
            if (researches == null)
            {
                return null;
            }

            var patientHistoryList = new List<PatientHistory>();

            PatientData currentPatientData = null;

            List<ResearchCard> researchCards = null;

            for (int i = 0; i < researches.Length; i++)
            {
                PatientData patientData = GetPatientData(researches[i].PatientId);

                // Compares Ids through null propagation. On the first card currentPatientData is
                // null, so a found patient starts the first group through the else branch.
                if (currentPatientData?.Id == patientData?.Id)
                {
                    researchCards?.Add(researches[i]);
                }
                else
                {
                    // Closes the previous run before starting a new one. The null check skips this
                    // on the first card, where there is no run yet.
                    if (currentPatientData != null)
                    {
                        patientHistoryList.Add(new PatientHistory(currentPatientData, researchCards?.ToArray()));
                    }

                    currentPatientData = patientData;
                    researchCards = new List<ResearchCard> {researches[i]};
                }

                // The last run is never followed by a patient change, so it is added here after
                // the final card. An empty array skips the loop and returns an empty array.
                if (i+1 == researches.Length)
                {
                    patientHistoryList.Add(new PatientHistory(currentPatientData, researchCards.ToArray()));
                }
            }

            return patientHistoryList.ToArray();
        }
    }
}

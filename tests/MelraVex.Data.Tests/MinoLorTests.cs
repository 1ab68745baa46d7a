/*
 * Exercises the MinoLor data helpers against the real file system and an in-memory SQLite
 * database. It covers the exam cache task manager and its settings file, the connection string
 * builder, and the cryptography helpers with DBCryptoStream. It also checks the age wording in
 * DateUtils and the registered SQLite functions. Each test that touches files gets its own
 * uniquely named temp folder from TempFolder, so no two tests share files.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using MelraVex.Prototype.MinoLor;
using MelraVex.Prototype.MinoLor.FDB;
using Xunit;

public class MinoLorTests
{
    /// <summary>
    /// Returns a folder that already exists under the system temp path; the "N" Guid format gives
    /// 32 hex digits with no dashes, so each call yields a new, path-safe name.
    /// </summary>
    static string TempFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "minolor-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// The steps build on each other: the conflict rounds only count as conflicts because the first
    /// send left a Sent history entry for the target, and the settings part runs after the manager
    /// is disposed.
    /// </summary>
    [Fact]
    public void CacheTasksCopyExamsKeepHistoryAndConflictCopies()
    {
        string root = TempFolder(), cache = Path.Combine(root, "cache"), target = Path.Combine(root, "target");
        Directory.CreateDirectory(cache);
        Directory.CreateDirectory(target);
        string exam = Path.Combine(cache, "exam.fdb"), sent = Path.Combine(target, "exam.fdb");
        File.WriteAllText(exam, "v1");

        using (var manager = new FDBCacheTaskManager(cache))
        {
            manager.AddCacheTask(new FDBCacheExamTask(exam, FDBExamCacheAction.Send));
            manager.PerformTasks(target);
            Assert.Equal("v1", File.ReadAllText(sent));
            // A successful send removes the task, so GetTask returns null; the history is looked
            // up by the target path, not by the cache path.
            Assert.Null(manager.GetTask(exam));
            Assert.Equal(FDBCacheHistoryAction.Sent, manager.GetLastHistoryItem(sent).Action);

            // the target was changed elsewhere after the last send: it is kept, the exam goes beside it
            File.WriteAllText(sent, "theirs");
            // Moving the write time a minute ahead makes sure the target is later than the send
            // recorded moments before; an equal timestamp might not count as a change.
            File.SetLastWriteTimeUtc(sent, DateTime.UtcNow.AddMinutes(1));
            // Two rounds leave two conflict copies: the first is named "(Conflict copy)", the
            // second "(Conflict copy 2)", and the target keeps "theirs" both times.
            for (int i = 0; i < 2; i++)
            {
                manager.AddCacheTask(new FDBCacheExamTask(exam, FDBExamCacheAction.Send));
                manager.PerformTasks(target);
            }
            Assert.Equal("theirs", File.ReadAllText(sent));
            string conflict = Path.Combine(target, "exam (Conflict copy).conflict.fdb");
            Assert.Equal("v1", File.ReadAllText(conflict));
            Assert.Equal("v1", File.ReadAllText(Path.Combine(target, "exam (Conflict copy 2).conflict.fdb")));
            Assert.Equal(FDBCacheHistoryAction.ConflictCopy, manager.GetLastHistoryItem(conflict).Action);

            // SendAndDelete: kept while its lifetime runs, deleted once it is over
            string second = Path.Combine(cache, "second.fdb");
            File.WriteAllText(second, "v2");
            manager.AddCacheTask(new FDBCacheExamTask(second, FDBExamCacheAction.SendAndDelete));
            // With 5 as the second argument the lifetime has not run out: the file is sent, the
            // cache copy stays and the task becomes a Delete task; with 0 the next run deletes the
            // file and drops the task.
            manager.PerformTasks(target, 5);
            Assert.Equal("v2", File.ReadAllText(Path.Combine(target, "second.fdb")));
            // GetTask returns a nullable value here, so Value reads the pending task.
            Assert.Equal(FDBExamCacheAction.Delete, manager.GetTask(second).Value.Action);
            Assert.True(File.Exists(second));
            manager.PerformTasks(target, 0);
            Assert.False(File.Exists(second));
            Assert.Null(manager.GetTask(second));
        }

        // Settings are saved with the target as parent folder and loaded back from the cache
        // folder alone; after DeleteSettings the load gives null rather than defaults.
        new FDBCacheSettings(target, cache) { DeleteAfterDays = 3 }.Save();
        FDBCacheSettings settings = FDBCacheSettings.LoadForCacheFolder(cache);
        Assert.Equal(target, settings.ParentDBFolder);
        Assert.Equal(3, settings.DeleteAfterDays);
        settings.DeleteSettings();
        Assert.Null(FDBCacheSettings.LoadForCacheFolder(cache));
    }

    [Fact]
    public void ConnectionStringBuilderReadsAliasesAndFolders()
    {
        // The alias keys server, uid and pwd fill DataSource, Username and Password, and
        // Provider=mssql selects MsSQL.
        var builder = new ConnectionStringBuilder("server=srv;uid=u;pwd=p;Provider=mssql");
        Assert.Equal("srv", builder.DataSource);
        Assert.Equal("u", builder.Username);
        Assert.Equal("p", builder.Password);
        Assert.Equal(DBProviderType.MsSQL, builder.ProviderType);

        // Turning WindowsAuthentication on writes Integrated Security=SSPI into the string;
        // turning it off removes the key entirely, not only its value.
        builder.WindowsAuthentication = true;
        Assert.True(builder.WindowsAuthentication);
        Assert.Contains("Integrated Security=SSPI", builder.ConnectionString);
        builder.WindowsAuthentication = false;
        Assert.DoesNotContain("Integrated Security", builder.ConnectionString);

        string folder = TempFolder();
        // A bare folder path instead of key/value pairs is taken as a SQLite location, and the
        // default database file name is appended to it.
        var sqlite = new ConnectionStringBuilder(folder);
        Assert.Equal(Path.Combine(folder, MinoLorCore.SQLiteDefaultDBFileName), sqlite.DataSource);
        Assert.Equal(DBProviderType.SQLite, sqlite.ProviderType);
    }

    /// <summary>
    /// Turns a CryptographicException into null, so a test can assert that a wrong password never
    /// yields the plain text, whether decryption throws or returns other bytes.
    /// </summary>
    static string Decrypt(byte[] data, string password)
    {
        try
        {
            using (var stream = CryptographyHelper.GetCryptoStream(new MemoryStream(data), CryptoStreamMode.Read, password))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
        catch (CryptographicException)
        {
            return null;
        }
    }

    [Fact]
    public void CryptographyRoundTripsNeedTheRightPassword()
    {
        // DecryptText with the wrong key must not give back the text, and VerifyMd5Hash must
        // accept the hash that GetMd5Hash made for the same input.
        string secret = CryptographyHelper.EncryptText("Пароль", "key");
        Assert.Equal("Пароль", CryptographyHelper.DecryptText(secret, "key"));
        Assert.NotEqual("Пароль", CryptographyHelper.DecryptText(secret, "other"));
        Assert.True(CryptographyHelper.VerifyMd5Hash("abc", CryptographyHelper.GetMd5Hash("abc")));

        var encrypted = new MemoryStream();
        // The write stream is disposed before the MemoryStream is read, because a crypto stream
        // writes its final block when it is disposed; ToArray still works if the MemoryStream was
        // closed along with it.
        using (var stream = CryptographyHelper.GetCryptoStream(encrypted, CryptoStreamMode.Write, "key"))
        {
            byte[] text = Encoding.UTF8.GetBytes("data");
            stream.Write(text, 0, text.Length);
        }
        Assert.Equal("data", Decrypt(encrypted.ToArray(), "key"));
        Assert.NotEqual("data", Decrypt(encrypted.ToArray(), null));

        // DBCryptoStream: plain buffer file, encrypted source written back on Close
        string folder = TempFolder(), source = Path.Combine(folder, "source.bin");
        // Both DBCryptoStreams open the same source through this factory, each with its own buffer
        // file; the first flag is false for the writer and true for the reader.
        Func<Stream> open = () => new FileStream(source, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        int changed = 0;
        var writer = new DBCryptoStream(Path.Combine(folder, "buffer1"), open, "k", false, true);
        writer.Changed += s => changed++;
        writer.Write(Encoding.ASCII.GetBytes("hello"), 0, 5);
        // Close writes the encrypted content back to the source and raises Changed exactly once,
        // so the first five bytes of the source differ from "hello".
        writer.Close();
        Assert.Equal(1, changed);
        Assert.NotEqual("hello", File.ReadAllText(source).Substring(0, 5));

        // A second stream with a new buffer file and the same key decrypts the source and reads
        // the plain bytes back.
        using (var reader = new DBCryptoStream(Path.Combine(folder, "buffer2"), open, "k", true, true))
        {
            var buffer = new byte[5];
            reader.Read(buffer, 0, 5);
            Assert.Equal("hello", Encoding.ASCII.GetString(buffer));
        }
    }

    /// <summary>
    /// Russian age words: 1 takes the singular, 2 the few form, 5 and 11 the many form (11 even
    /// though it ends in 1), and 21 gets the abbreviation.
    /// </summary>
    [Theory]
    [InlineData(1, "год")]
    [InlineData(2, "года")]
    [InlineData(5, "лет")]
    [InlineData(11, "лет")]
    [InlineData(21, "г.")]
    public void AgeWordsFollowTheNumber(long years, string word)
    {
        Assert.Equal(word, DateUtils.GetAgeWord(years));
    }

    [Fact]
    public void AgeStringShowsMonthsAndDaysForTheYoung()
    {
        // Under a year the result is months and days with a leading space: 2020-01-01 to
        // 2020-03-11 is 2 months 10 days; 1990-01-01 to 2020-06-01 is 30 full years; a birth date
        // after the reference date gives "-".
        Assert.Equal(" 2 мес. 10 дней", DateUtils.GetAgeString(new DateTime(2020, 1, 1), new DateTime(2020, 3, 11)));
        Assert.Equal("30 лет", DateUtils.GetAgeString(new DateTime(1990, 1, 1), new DateTime(2020, 6, 1)));
        Assert.Equal("-", DateUtils.GetAgeString(new DateTime(2021, 1, 1), new DateTime(2020, 1, 1)));
    }

    [Fact]
    public void SQLiteFunctionsHandleCyrillicText()
    {
        // SQLite's built-in UPPER, LOWER and NOCASE fold only ASCII letters, so these
        // registrations have to happen before the connection is opened for the Cyrillic assertions
        // to pass.
        SQLiteFunction.RegisterFunction(typeof(SQLiteCaseInsensitiveCollation));
        SQLiteFunction.RegisterFunction(typeof(UpperSQLiteFunction));
        SQLiteFunction.RegisterFunction(typeof(LowerSQLiteFunction));
        using (var connection = new SQLiteConnection("Data Source=:memory:"))
        {
            connection.Open();
            using (var command = new SQLiteCommand("SELECT UPPER('ёжик'), LOWER('ЁЖИК'), 'ЁЖИК' = 'ёжик' COLLATE NOCASE", connection))
            using (var reader = command.ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal("ЁЖИК", reader.GetString(0));
                Assert.Equal("ёжик", reader.GetString(1));
                // The collated comparison comes back as integer 1 for true, read as a long.
                Assert.Equal(1L, reader.GetInt64(2));
            }
        }
    }
}

namespace MelraVex.Prototype.MinoLor.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelraVex.Prototype.MinoLor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CantWriteToAnotherUserStreamError.
        /// </summary>
        internal static string CantWriteToAnotherUserStream {
            get {
                return ResourceManager.GetString("CantWriteToAnotherUserStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Карта.
        /// </summary>
        internal static string Card {
            get {
                return ResourceManager.GetString("Card", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ConnectionError.
        /// </summary>
        internal static string ConnectionError {
            get {
                return ResourceManager.GetString("ConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DatabaseFileNotFound.
        /// </summary>
        internal static string DatabaseFileNotFound {
            get {
                return ResourceManager.GetString("DatabaseFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DataStorageNotFoundError.
        /// </summary>
        internal static string DataStorageNotFoundError {
            get {
                return ResourceManager.GetString("DataStorageNotFoundError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DBFormatNotSupported.
        /// </summary>
        internal static string DBFormatNotSupported {
            get {
                return ResourceManager.GetString("DBFormatNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DeleteNotEmptyPatientError.
        /// </summary>
        internal static string DeleteNotEmptyPatientError {
            get {
                return ResourceManager.GetString("DeleteNotEmptyPatientError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DeleteObjectError.
        /// </summary>
        internal static string DeleteObjectError {
            get {
                return ResourceManager.GetString("DeleteObjectError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обследование.
        /// </summary>
        internal static string Exam {
            get {
                return ResourceManager.GetString("Exam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ExamHasNoPatient.
        /// </summary>
        internal static string ExamHasNoPatient {
            get {
                return ResourceManager.GetString("ExamHasNoPatient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MsSqlVersionNotSupported.
        /// </summary>
        internal static string MsSqlVersionNotSupported {
            get {
                return ResourceManager.GetString("MsSqlVersionNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] MelravexMDB {
            get {
                object obj = ResourceManager.GetObject("MelravexMDB", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на NotEnoughRights.
        /// </summary>
        internal static string NotEnoughRights {
            get {
                return ResourceManager.GetString("NotEnoughRights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на NotEnoughRightsForeignStreamError.
        /// </summary>
        internal static string NotEnoughRightsForeignStream {
            get {
                return ResourceManager.GetString("NotEnoughRightsForeignStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ObjectHasNotSynchronizedChanges.
        /// </summary>
        internal static string ObjectHasNotSynchronizedChanges {
            get {
                return ResourceManager.GetString("ObjectHasNotSynchronizedChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ObjectLockedError.
        /// </summary>
        internal static string ObjectLockedError {
            get {
                return ResourceManager.GetString("ObjectLockedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ObjectLockedErrorDetail.
        /// </summary>
        internal static string ObjectLockedErrorDetail {
            get {
                return ResourceManager.GetString("ObjectLockedErrorDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пациент.
        /// </summary>
        internal static string Patient {
            get {
                return ResourceManager.GetString("Patient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PatientSexFemale.
        /// </summary>
        internal static string PatientSexFeMale {
            get {
                return ResourceManager.GetString("PatientSexFeMale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PatientSexMale.
        /// </summary>
        internal static string PatientSexMale {
            get {
                return ResourceManager.GetString("PatientSexMale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PatientSexNone.
        /// </summary>
        internal static string PatientSexNone {
            get {
                return ResourceManager.GetString("PatientSexNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsCreateEditCard.
        /// </summary>
        internal static string PermissionsCreateEditCard {
            get {
                return ResourceManager.GetString("PermissionsCreateEditCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsCreateEditPatient.
        /// </summary>
        internal static string PermissionsCreateEditPatient {
            get {
                return ResourceManager.GetString("PermissionsCreateEditPatient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsCreateExam.
        /// </summary>
        internal static string PermissionsCreateExam {
            get {
                return ResourceManager.GetString("PermissionsCreateExam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsCreateProtocol.
        /// </summary>
        internal static string PermissionsCreateProtocol {
            get {
                return ResourceManager.GetString("PermissionsCreateProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsDelete.
        /// </summary>
        internal static string PermissionsDelete {
            get {
                return ResourceManager.GetString("PermissionsDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsDeleteEEGVideo.
        /// </summary>
        internal static string PermissionsDeleteEEGVideo {
            get {
                return ResourceManager.GetString("PermissionsDeleteEEGVideo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsDeleteForeignStreams.
        /// </summary>
        internal static string PermissionsDeleteForeignStreams {
            get {
                return ResourceManager.GetString("PermissionsDeleteForeignStreams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsEditExam.
        /// </summary>
        internal static string PermissionsEditExam {
            get {
                return ResourceManager.GetString("PermissionsEditExam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsEditProtocol.
        /// </summary>
        internal static string PermissionsEditProtocol {
            get {
                return ResourceManager.GetString("PermissionsEditProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsRead.
        /// </summary>
        internal static string PermissionsRead {
            get {
                return ResourceManager.GetString("PermissionsRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsSendToHL7.
        /// </summary>
        internal static string PermissionsSendToHL7 {
            get {
                return ResourceManager.GetString("PermissionsSendToHL7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PermissionsSync.
        /// </summary>
        internal static string PermissionsSync {
            get {
                return ResourceManager.GetString("PermissionsSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SQLiteBackupNotFound.
        /// </summary>
        internal static string SQLiteBackupNotFound {
            get {
                return ResourceManager.GetString("SQLiteBackupNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SQLiteCorrupted.
        /// </summary>
        internal static string SQLiteCorrupted {
            get {
                return ResourceManager.GetString("SQLiteCorrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SQLiteDatabaseError.
        /// </summary>
        internal static string SQLiteDatabaseError {
            get {
                return ResourceManager.GetString("SQLiteDatabaseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error during database backup.
        /// </summary>
        internal static string str_ActionBackupError {
            get {
                return ResourceManager.GetString("str_ActionBackupError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database succesfully backup.
        /// </summary>
        internal static string str_ActionBackupSuccess {
            get {
                return ResourceManager.GetString("str_ActionBackupSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The tags was changed.
        /// </summary>
        internal static string str_ActionChangeNotification {
            get {
                return ResourceManager.GetString("str_ActionChangeNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на было создано.
        /// </summary>
        internal static string str_ActionCreate {
            get {
                return ResourceManager.GetString("str_ActionCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на было удалено.
        /// </summary>
        internal static string str_ActionDelete {
            get {
                return ResourceManager.GetString("str_ActionDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на перемещено в корзину.
        /// </summary>
        internal static string str_ActionDeleteToTrashbin {
            get {
                return ResourceManager.GetString("str_ActionDeleteToTrashbin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на был закрыт.
        /// </summary>
        internal static string str_ActionExamClosed {
            get {
                return ResourceManager.GetString("str_ActionExamClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на был выгружен.
        /// </summary>
        internal static string str_ActionExamExported {
            get {
                return ResourceManager.GetString("str_ActionExamExported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на был загружен из файла.
        /// </summary>
        internal static string str_ActionExamImported {
            get {
                return ResourceManager.GetString("str_ActionExamImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на был открыт.
        /// </summary>
        internal static string str_ActionExamOpened {
            get {
                return ResourceManager.GetString("str_ActionExamOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на было изменено.
        /// </summary>
        internal static string str_ActionModify {
            get {
                return ResourceManager.GetString("str_ActionModify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на был изменен из Neuroexpert.
        /// </summary>
        internal static string str_ActionModifyExternal {
            get {
                return ResourceManager.GetString("str_ActionModifyExternal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на notification.
        /// </summary>
        internal static string str_ActionNotification {
            get {
                return ResourceManager.GetString("str_ActionNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на было скопировано.
        /// </summary>
        internal static string str_ActionObjectCopied {
            get {
                return ResourceManager.GetString("str_ActionObjectCopied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was exported for synchronization.
        /// </summary>
        internal static string str_ActionObjectExportSync {
            get {
                return ResourceManager.GetString("str_ActionObjectExportSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was pasted.
        /// </summary>
        internal static string str_ActionObjectPasted {
            get {
                return ResourceManager.GetString("str_ActionObjectPasted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на было перезаписано.
        /// </summary>
        internal static string str_ActionReplace {
            get {
                return ResourceManager.GetString("str_ActionReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на восстановлено из корзины.
        /// </summary>
        internal static string str_ActionRestoreFromTrashbin {
            get {
                return ResourceManager.GetString("str_ActionRestoreFromTrashbin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на the tags was changed.
        /// </summary>
        internal static string str_ActionTagsChanged {
            get {
                return ResourceManager.GetString("str_ActionTagsChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The user has logged on.
        /// </summary>
        internal static string str_ActionUserLogon {
            get {
                return ResourceManager.GetString("str_ActionUserLogon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The user has logged off.
        /// </summary>
        internal static string str_ActionUserLogout {
            get {
                return ResourceManager.GetString("str_ActionUserLogout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на by password.
        /// </summary>
        internal static string str_ByPassword {
            get {
                return ResourceManager.GetString("str_ByPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на From card.
        /// </summary>
        internal static string str_CardOrPatientCopied {
            get {
                return ResourceManager.GetString("str_CardOrPatientCopied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на To database.
        /// </summary>
        internal static string str_CardOrPatientCopiedToDB {
            get {
                return ResourceManager.GetString("str_CardOrPatientCopiedToDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was created.
        /// </summary>
        internal static string str_CardOrPatientCreated {
            get {
                return ResourceManager.GetString("str_CardOrPatientCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was deleted.
        /// </summary>
        internal static string str_CardOrPatientDeleted {
            get {
                return ResourceManager.GetString("str_CardOrPatientDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was delete to trashbin.
        /// </summary>
        internal static string str_CardOrPatientDeletedToTrashbin {
            get {
                return ResourceManager.GetString("str_CardOrPatientDeletedToTrashbin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was exported for synchronization.
        /// </summary>
        internal static string str_CardOrPatientExportedSync {
            get {
                return ResourceManager.GetString("str_CardOrPatientExportedSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Was exported: {0}.
        /// </summary>
        internal static string str_CardOrPatientExportedSyncDetail {
            get {
                return ResourceManager.GetString("str_CardOrPatientExportedSyncDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was modified.
        /// </summary>
        internal static string str_CardOrPatientModified {
            get {
                return ResourceManager.GetString("str_CardOrPatientModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was pasted.
        /// </summary>
        internal static string str_CardOrPatientPasted {
            get {
                return ResourceManager.GetString("str_CardOrPatientPasted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pasted from card.
        /// </summary>
        internal static string str_CardOrPatientPastedFromCard {
            get {
                return ResourceManager.GetString("str_CardOrPatientPastedFromCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pasted from database.
        /// </summary>
        internal static string str_CardOrPatientPastedFromDB {
            get {
                return ResourceManager.GetString("str_CardOrPatientPastedFromDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was replaced.
        /// </summary>
        internal static string str_CardOrPatientReplaced {
            get {
                return ResourceManager.GetString("str_CardOrPatientReplaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was restored from trashbin.
        /// </summary>
        internal static string str_CardOrPatientRestoredFromTrashbin {
            get {
                return ResourceManager.GetString("str_CardOrPatientRestoredFromTrashbin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Conflict copy.
        /// </summary>
        internal static string str_ConflictCopy {
            get {
                return ResourceManager.GetString("str_ConflictCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was closed.
        /// </summary>
        internal static string str_ExamClosed {
            get {
                return ResourceManager.GetString("str_ExamClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на From examination.
        /// </summary>
        internal static string str_ExamCopied {
            get {
                return ResourceManager.GetString("str_ExamCopied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на To database.
        /// </summary>
        internal static string str_ExamCopiedToDB {
            get {
                return ResourceManager.GetString("str_ExamCopiedToDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was created.
        /// </summary>
        internal static string str_ExamCreated {
            get {
                return ResourceManager.GetString("str_ExamCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на failed because no attached data was found.
        /// </summary>
        internal static string str_ExamDataNotFoundInFile {
            get {
                return ResourceManager.GetString("str_ExamDataNotFoundInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was deleted.
        /// </summary>
        internal static string str_ExamDeleted {
            get {
                return ResourceManager.GetString("str_ExamDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was delete to trashbin.
        /// </summary>
        internal static string str_ExamDeletedToTrashbin {
            get {
                return ResourceManager.GetString("str_ExamDeletedToTrashbin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was exported.
        /// </summary>
        internal static string str_ExamExported {
            get {
                return ResourceManager.GetString("str_ExamExported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was exported for synchronization.
        /// </summary>
        internal static string str_ExamExportedSync {
            get {
                return ResourceManager.GetString("str_ExamExportedSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Was exported: {0}.
        /// </summary>
        internal static string str_ExamExportedSyncDetail {
            get {
                return ResourceManager.GetString("str_ExamExportedSyncDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was imported.
        /// </summary>
        internal static string str_ExamImported {
            get {
                return ResourceManager.GetString("str_ExamImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was modified.
        /// </summary>
        internal static string str_ExamModified {
            get {
                return ResourceManager.GetString("str_ExamModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was modified from Neuroexpert.
        /// </summary>
        internal static string str_ExamModifiedExternal {
            get {
                return ResourceManager.GetString("str_ExamModifiedExternal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was opened.
        /// </summary>
        internal static string str_ExamOpened {
            get {
                return ResourceManager.GetString("str_ExamOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was pasted.
        /// </summary>
        internal static string str_ExamPasted {
            get {
                return ResourceManager.GetString("str_ExamPasted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на From card.
        /// </summary>
        internal static string str_ExamPastedFromCard {
            get {
                return ResourceManager.GetString("str_ExamPastedFromCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на From database.
        /// </summary>
        internal static string str_ExamPastedFromDB {
            get {
                return ResourceManager.GetString("str_ExamPastedFromDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на from patient.
        /// </summary>
        internal static string str_ExamPastedFromPatient {
            get {
                return ResourceManager.GetString("str_ExamPastedFromPatient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was replaced.
        /// </summary>
        internal static string str_ExamReplaced {
            get {
                return ResourceManager.GetString("str_ExamReplaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на was restored from trashbin.
        /// </summary>
        internal static string str_ExamRestoredFromTrashbin {
            get {
                return ResourceManager.GetString("str_ExamRestoredFromTrashbin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на FDB source file not found: {0}.
        /// </summary>
        internal static string str_FDBExamSourceNotFound {
            get {
                return ResourceManager.GetString("str_FDBExamSourceNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sync delete: {0} - {1}, {2} to {3:dd.MM.yyyy HH:mm:ss}, {4}.
        /// </summary>
        internal static string str_FDBSyncDeleteMessage {
            get {
                return ResourceManager.GetString("str_FDBSyncDeleteMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Finding changes in {0}.
        /// </summary>
        internal static string str_FDBSyncFindChanges {
            get {
                return ResourceManager.GetString("str_FDBSyncFindChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sync update: {0} - {1}, {2} ts = {3:dd.MM.yyyy HH:mm:ss}.
        /// </summary>
        internal static string str_FDBSyncUpdateMessage {
            get {
                return ResourceManager.GetString("str_FDBSyncUpdateMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid database format.
        /// </summary>
        internal static string str_InvalidDBFormat {
            get {
                return ResourceManager.GetString("str_InvalidDBFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Network database not available.
        /// </summary>
        internal static string str_NetworkDBNotAvailable {
            get {
                return ResourceManager.GetString("str_NetworkDBNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на pasted.
        /// </summary>
        internal static string str_PatientOrCardPasted {
            get {
                return ResourceManager.GetString("str_PatientOrCardPasted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В системе была перезаписана метка.
        /// </summary>
        internal static string str_TagsChangedEvent {
            get {
                return ResourceManager.GetString("str_TagsChangedEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь вышел из системы.
        /// </summary>
        internal static string str_UserLogout {
            get {
                return ResourceManager.GetString("str_UserLogout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя должно начинаться с буквы или с подчеркивания.
        /// </summary>
        internal static string str_UsernameFirstCharInvalid {
            get {
                return ResourceManager.GetString("str_UsernameFirstCharInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя содержит посторонние символы.
        /// </summary>
        internal static string str_UsernameInvalid {
            get {
                return ResourceManager.GetString("str_UsernameInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо выбрать имя пользователя.
        /// </summary>
        internal static string str_UsernameMustBeNotEmpty {
            get {
                return ResourceManager.GetString("str_UsernameMustBeNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на StreamIsLockedError.
        /// </summary>
        internal static string StreamIsLockedError {
            get {
                return ResourceManager.GetString("StreamIsLockedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на StreamNotFound.
        /// </summary>
        internal static string StreamNotFound {
            get {
                return ResourceManager.GetString("StreamNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на день.
        /// </summary>
        internal static string StringDay {
            get {
                return ResourceManager.GetString("StringDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на дня.
        /// </summary>
        internal static string StringDay2 {
            get {
                return ResourceManager.GetString("StringDay2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на d..
        /// </summary>
        internal static string StringDayAlt {
            get {
                return ResourceManager.GetString("StringDayAlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на дней.
        /// </summary>
        internal static string StringDays {
            get {
                return ResourceManager.GetString("StringDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на мес..
        /// </summary>
        internal static string StringMonth {
            get {
                return ResourceManager.GetString("StringMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на год.
        /// </summary>
        internal static string StringYear {
            get {
                return ResourceManager.GetString("StringYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на года.
        /// </summary>
        internal static string StringYear2 {
            get {
                return ResourceManager.GetString("StringYear2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на г..
        /// </summary>
        internal static string StringYearAlt {
            get {
                return ResourceManager.GetString("StringYearAlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на лет.
        /// </summary>
        internal static string StringYears {
            get {
                return ResourceManager.GetString("StringYears", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SyncPermissionsConflict.
        /// </summary>
        internal static string SyncPermissionsConflict {
            get {
                return ResourceManager.GetString("SyncPermissionsConflict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь с таким именем уже существует.
        /// </summary>
        internal static string UserAlreadyExists {
            get {
                return ResourceManager.GetString("UserAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для данного пользователя не установлены данные аутентификации.
        /// </summary>
        internal static string UserHasNoAuthData {
            get {
                return ResourceManager.GetString("UserHasNoAuthData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обратите внимание, пользователь&lt;br&gt;&lt;b&gt;{0}&lt;/b&gt;&lt;br&gt;выполнил вход в систему на вашей рабочей станции..
        /// </summary>
        internal static string UserLogonDescription {
            get {
                return ResourceManager.GetString("UserLogonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь не найден.
        /// </summary>
        internal static string UserNotFound {
            get {
                return ResourceManager.GetString("UserNotFound", resourceCulture);
            }
        }
    }
}

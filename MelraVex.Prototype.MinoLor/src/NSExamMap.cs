/*
 * Maps NSExam to the Exams table with Fluent NHibernate. Two parts depend on the provider type
 * last configured in MinoLorCore, so that type must be set before this mapping is built.
 */
using FluentNHibernate.Mapping;

namespace MelraVex.Prototype.MinoLor
{
  /// <summary>
  /// Маппинг модели NSExam.
  /// </summary>
  public class NSExamMap : ClassMap<NSExam>
  {
    public NSExamMap()
    {
      Id(x => x.Id);
      var g = Map(x => x.Guid);
      // Only under MDB is Guid stored in the ObjGuid column; other providers keep the default
      // column name.
      if (MinoLorCore.LastConfigurationProviderType == DBProviderType.MDB) g.Column("ObjGuid");
      Map(x => x.CreationDate);
      Map(x => x.LastEditDate);
      Map(x => x.CreateUserGuid);
      Map(x => x.LastEditUserGuid);
      Map(x => x.CreateUser);
      Map(x => x.LastEditUser);
      Map(x => x.ModifiedByNSSync);
      Map(x => x.Trashbin);
      Map(x => x.SyncDeleteTask);

      Map(x => x.Comment).Length(1000);
      Map(x => x.TimeZoneOffset);

      Map(x => x.ExamDate);
      Map(x => x.ExamDuration);
      Map(x => x.Height);
      Map(x => x.Weight);
      Map(x => x.Format);
      Map(x => x.FormatDescription);
      Map(x => x.FormatVersion);
      Map(x => x.Computer);
      Map(x => x.Doctor);
      Map(x => x.Assistant);
      Map(x => x.Nurse);
      Map(x => x.ExamState);
      Map(x => x.ExamOptions);
      Map(x => x.ExternalId);
      Map(x => x.Result);
      Map(x => x.Department);
      Map(x => x.Diagnosis);

      // An exam cannot be saved without a patient; the foreign key column is PatientId.
      References(x => x.Patient).
        Not.Nullable().Column("PatientId");

      // A ParentCardId with no matching row gives a null ParentCard instead of an error.
      References(x => x.ParentCard).Column("ParentCardId").NotFound.Ignore();     
      // Only under FDB is FDBInfo mapped one-to-one, matched through its Exam property, and every
      // operation cascades to it.
      if (MinoLorCore.LastConfigurationProviderType == DBProviderType.FDB) HasOne(x => x.FDBInfo).Cascade.All().PropertyRef("Exam");

      Table("Exams");
    }
  }
}

/*
 * Maps NSExamFDBInfo records to the NSExamFileInfo table through FluentNHibernate, keeping file
 * names unique.
 */
using FluentNHibernate.Mapping;

namespace MelraVex.Prototype.MinoLor
{
    public class NSExamFileInfoMap : ClassMap<NSExamFDBInfo>
    {
        public NSExamFileInfoMap()
        {
            Id(x => x.Id);
            Map(x => x.GlobalGuid);
            Map(x => x.LocalGuid).Index("ExamGuidIndex");
            Map(x => x.FileName).UniqueKey("FileNameKey");
            Map(x => x.FileLastEditDate);
            Map(x => x.Password);
            // The unique ExamId foreign key lets each exam belong to at most one file record, and
            // every operation cascades to that exam.
            References(x => x.Exam).Column("ExamId").Unique().Cascade.All();

            Table("NSExamFileInfo");
        }
    }
}

/*
 * Fluent NHibernate mappings for lock records and exam statistic items. Each constructor declares
 * the key, the mapped properties and the target table, Locks or ExamStatItems.
 */
using FluentNHibernate.Mapping;

namespace MelraVex.Prototype.MinoLor
{
    public class NSObjectLockMap : ClassMap<NSObjectLock>
    {
        public NSObjectLockMap()
        {
            Id(x => x.Id);
            Map(x => x.ObjectGuid);
            Map(x => x.EndDate);
            Map(x => x.LockLevel);
            Map(x => x.OwnerKey);
            Table("Locks");
        }
    }

    class NSExamStatItemMap : ClassMap<NSExamStatItem>
    {
        public NSExamStatItemMap()
        {
            Id(x => x.Id);
            Map(x => x.Name);
            Map(x => x.ValueType);
            Map(x => x.StringValue).Length(4001);
            Map(x => x.LongValue);
            Map(x => x.DoubleValue);
            // Stored as the foreign key column ExamId, and the column is not nullable, so each
            // statistic item must reference an exam.
            References(x => x.Exam).Column("ExamId").Not.Nullable();
            Table("ExamStatItems");
        }
    }
}

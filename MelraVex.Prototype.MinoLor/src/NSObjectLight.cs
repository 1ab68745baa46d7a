/*
 * A serializable summary of an NSObject, built either from an explicit guid, edit date and type,
 * or copied from a full object. Exam-specific fields are filled only when the source object is an
 * exam.
 */
using System;
using System.Data.SQLite;
using System.Runtime.Serialization;

namespace MelraVex.Prototype.MinoLor
{
    [DataContract]
    public class NSObjectLight
    {
        public NSObjectLight()
        {
        }

        /// <summary>
        /// Sets only the identity, edit date and type; the other fields keep their defaults, such
        /// as a null Description.
        /// </summary>
        public NSObjectLight(System.Guid guid,System.DateTime lastEditDate, NSObjectType type) 
        {
            this.Guid = guid;
            this.LastEditDate = lastEditDate;
            this.Type = type;
        }

        public NSObjectLight(NSObject nsObject)
        {
            this.Guid = nsObject.Guid;
            this.LastEditDate = nsObject.LastEditDate;
            this.Type = nsObject.ObjectType;
            // The description comes from the source object's ToString.
            this.Description = nsObject.ToString();
            this.TrashBin = nsObject.Trashbin;
            // ParentCardGuid stays null when the object has no parent card.
            this.ParentCardGuid = nsObject.ParentCard?.Guid;

            // For objects that are not exams, ParentPatientGuid and ExamState stay null.
            if (nsObject is NSExam)
            {
                this.ParentPatientGuid = (nsObject as NSExam).Patient.Guid;
                this.ExamState = (nsObject as NSExam).ExamState;
            }
        }


        /// <summary>
        /// Without a DataMember attribute, this field is left out when DataContractSerializer
        /// serializes the object.
        /// </summary>
        public int InternalId;
        [DataMember]
        public System.Guid Guid;
        [DataMember]
        public string Description;
        [DataMember]
        public System.DateTime LastEditDate;
        [DataMember]
        public NSObjectType Type;
        [DataMember]
        public System.Guid? ParentCardGuid;
        [DataMember]
        public System.Guid? ParentPatientGuid;
        [DataMember]
        public bool TrashBin;
        [DataMember]
        public ExamState? ExamState;
    }
}

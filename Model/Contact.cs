/*
 * Holds one contact record, tied to a teacher through TeacherID matching that teacher's ID.
 */
using System;

namespace Model.A
{
    public class Contact
    {
        public Guid ID { get; set; }
        public Guid TeacherID { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public DateTime CreateTime { get; set; }
    }
}

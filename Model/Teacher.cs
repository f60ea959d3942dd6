using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Model.A
{
    public class Teacher
    {
        public Guid ID { get; set; }
        public string UserName { get; set; }
        public string Pwd { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        // Filled by Teacher_S.FindAllTeacher from the join on Contact.TeacherID; not stored.
        [NotMapped]
        public Contact Contact { get; set; }
    }
}

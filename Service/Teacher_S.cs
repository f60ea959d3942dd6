/*
 * Serves teacher records. It reads every teacher paired with its contact, and adds or deletes a
 * teacher together with a contact. Each method opens its own context, which is disposed when the
 * method returns, and works on it through a DMbase wrapper. The add and delete methods stage both
 * objects and then call Commit once.
 */
using System.Collections.Generic;
using System.Linq;
using Factory;
using DBaccess.A;
using Model.A;
using DM;

namespace Service
{
    public class Teacher_S
    {
        public object FindAllTeacher()
        {
            //传服务
            using Context context = ContextFactory.GetContext();
            //模型（借助工厂得到模型）
            Teacher teacher = ModelFactory.GetTeacher();
            Contact contact = ModelFactory.GetContact();
            IList<Teacher> teacherlist = ModelListFactory.GetTeacherList();

            //数据操作
            DMbase d = new DMbase(context);
            var contacts = d.FindAll<Contact>(contact);
            var teachers = d.FindAll<Teacher>(teacher);
            // This is an inner join, so a teacher with no matching contact is left out. Rows are
            // sorted by contact email in descending order.
            var joined = (from t in teachers
                          join c in contacts
                          on t.ID equals c.TeacherID
                          select new { Teacher = t, Contact = c }).OrderByDescending(o => o.Contact.Email);
            foreach (var item in joined)
            {
                // The teacher variable is reused here. Each joined teacher gets its contact
                // attached before it is added to the list.
                teacher = item.Teacher;
                teacher.Contact = item.Contact;
                teacherlist.Add(teacher);
            }
            // If nothing matches, the list comes back empty.
            return teacherlist;
        }

        public bool AddTeacher<T, T1>(T teacher, T1 contact) where T : class,new() where T1 : class,new()
        {
            try
            {
                //传服务
                using Context context = ContextFactory.GetContext();
                //数据操作
                DMbase d = new DMbase(context);
                d.Insert(teacher);//增加任务
                d.Insert(contact);//具体任务
                d.Commit();
                return true;
            }
            catch
            {
                // Any exception from Insert or Commit becomes false, so the caller cannot tell
                // which step failed.
                return false;
            }
        }

        public bool DeleteTeacher<T, T1>(T teacher, T1 contact) where T : class,new() where T1 : class,new()
        {
            try
            {
                //传服务
                using Context context = ContextFactory.GetContext();
                //数据操作
                DMbase d = new DMbase(context);
                // Both deletes go through the same context before the single Commit.
                d.Delete(teacher);//删除任务
                d.Delete(contact);//具体任务
                d.Commit();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}

/*
 * Static methods hand out new model objects, empty lists of them and a new data context. Each call
 * builds a fresh instance, so nothing returned here is shared between callers or kept by these
 * classes.
 */
namespace Factory
{
    using System.Collections.Generic;
    using Model.A;

    public class ModelFactory
    {
        #region Запросы по предметной области OutsideTeachers
        public static Teacher GetTeacher()
        {
            return new Teacher();
        }
        public static Contact GetContact()
        {
            return new Contact();
        }
        #endregion

    }

    public class ModelListFactory
    {
        #region Запросы по предметной области OutsideTeachers
        public static IList<Teacher> GetTeacherList()
        {
            // The list starts empty and can be added to by the caller.
            return new List<Teacher>();
        }
        public static IList<Contact> GetContactList()
        {
            return new List<Contact>();
        }
        #endregion
    }

    public class ContextFactory
    {
        // геттер контекста данных
        public static DBaccess.A.Context GetContext()
        {
            // Nothing is cached, so two calls yield two separate context objects.
            return new DBaccess.A.Context();
        }
    }
}

/*
 * Entity Framework context over the SQLite file A.db that maps Teacher and Contact; passing true
 * makes the context dispose the connection it opens.
 */
using System.Data.Entity;
using System.Data.SQLite;
using Model.A;

namespace DBaccess.A
{
    public class Context : DbContext
    {
        // The data file lies in the program's base directory.
        public Context() : base(new SQLiteConnection("Data Source=|DataDirectory|A.db"), true)
        {
        }

        /// <summary>
        /// With no DbSet properties, these calls are what put both types into the model.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Teacher>();
            modelBuilder.Entity<Contact>();
        }
    }
}

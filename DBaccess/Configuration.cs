using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;

namespace DBaccess.A
{
    // Found by Entity Framework in the context's assembly: registers the SQLite provider and
    // creates the missing tables from Schema.sql on first use.
    public class Configuration : DbConfiguration
    {
        public Configuration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetDatabaseInitializer(new Schema());
        }
    }

    public class Schema : IDatabaseInitializer<Context>
    {
        public void InitializeDatabase(Context context)
        {
            using (var reader = new StreamReader(typeof(Schema).Assembly.GetManifestResourceStream("Schema.sql")))
            {
                context.Database.ExecuteSqlCommand(reader.ReadToEnd());
            }
        }
    }
}

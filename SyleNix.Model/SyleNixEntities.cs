/*
 * Entity Framework DbContext that maps the entity classes to database tables through the
 * connection string named SyleNixEntities. OnModelCreating turns off pluralized table names, so
 * each table takes its class name, and turns off cascade delete by convention for one-to-many and
 * many-to-many relationships. Each DbSet property exposes one mapped table for querying and
 * saving, and entity types not listed here stay out of the model unless a mapped type reaches
 * them.
 */
namespace SyleNix.Model
{
    using SyleNix.Model.Entity;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;

    public class SyleNixEntities : DbContext
    {
        /// <summary>
        /// Reads the connection string named SyleNixEntities from the application configuration
        /// file.
        /// </summary>
        public  SyleNixEntities()
            : base("name=SyleNixEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, User would map to a table named Users; with it, User maps to User and
            // Schools stays Schools.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
            // With these two conventions removed, deleting a principal row does not delete its
            // dependent rows automatically.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.OneToManyCascadeDeleteConvention>();
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.ManyToManyCascadeDeleteConvention>();

        }


        /// <summary>
        /// Virtual, so Entity Framework or a test can substitute the set.
        /// </summary>
        public virtual DbSet<Camera> Camera { get; set; }
        public virtual DbSet<CheckCamera> CheckCamera { get; set; }

        public virtual DbSet<User> User { get; set; }

        public virtual DbSet<PollingSet> PollingSet { get; set; }

        public virtual DbSet<Points> Points { get; set; }

        public virtual DbSet<Role> Role { get; set; }

        public virtual DbSet<FireaLert> FireaLert { get; set; }

        public virtual DbSet<Polling> Polling { get; set; }

        public virtual DbSet<PresetPoints> PresetPoints { get; set; }

        public virtual DbSet<Infrared> Infrared { get; set; }

        public virtual DbSet<Methane> Methane { get; set; }

        public virtual DbSet<InfraredLog> InfraredLog { get; set; }

        public virtual DbSet<MethaneLog> MethaneLog { get; set; }

        public virtual DbSet<Schools> Schools { get; set; }

        public virtual DbSet<Teachers> Teachers { get; set; }

        public virtual DbSet<ObrovoPoint> ObrovoPoint { get; set; }

        public virtual DbSet<PowerRobot> PowerRobot { get; set; }
        public virtual DbSet<ObrovoLog> ObrovoLog { get; set; }
    }
}

/*
 * Client-side entity for a changed occurrence of a recurring appointment, keyed by ExceptionId and
 * linked many-to-many to resources through SqlExceptionResources join rows.
 * SqlExceptionResourcesToSqlResourceSet holds those rows: rows added to it, plus context rows
 * whose SqlExceptionAppointmentId equals ExceptionId. SqlResources exposes the resource at the far
 * end of each row. Its Add builds a row through
 * SqlExceptionResources.AttachSqlResourceToSqlExceptionAppointment, and its Remove drops the row
 * that points at the given resource. Both collections are built lazily and cached.
 */
namespace ScheduleView_EF_SL.Web.AppData
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using ScheduleView_EF_SL.Web.AppData.M2M4Ria;

    /// <summary>
    /// A changed occurrence of a recurring appointment, linked to its resources through
    /// SqlExceptionResources rows.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ScheduleView_EF_SL.Web.AppData")]
    public sealed class SqlExceptionAppointment : Entity
    {
        #region Member fields

        /// <summary>
        /// Represent ExceptionId Field.
        /// </summary>
        private int _exceptionId;

        /// <summary>
        /// Represent SqlExceptionResourcesToSqlResourceSet Field.
        /// </summary>
        private EntityCollection<SqlExceptionResources> _sqlExceptionResourcesToSqlResourceSet;
        #endregion

        /// <summary>
        /// The exception's side of the many-to-many link, the mirror of
        /// SqlResource.SqlExceptionAppointments.
        /// </summary>
        private IEntityCollection<SqlResource> _SqlResources;
        /// <summary>
        /// Enumerating it maps each join row to its SqlResource, and Count is the row count. Remove
        /// looks for the first row whose resource is the given instance. If no row matches, nothing
        /// changes.
        /// </summary>
        public IEntityCollection<SqlResource> SqlResources
        {
            get
            {
                if (this._SqlResources == null)
                {
                    this._SqlResources = new EntityCollection<SqlExceptionResources, SqlResource>(this.SqlExceptionResourcesToSqlResourceSet, r => r.SqlResource, this.RemoveSqlExceptionResources, this.AddSqlExceptionResources);
                }
                return this._SqlResources;
            }
        }
        /// <summary>
        /// Each call makes a new row, and the static helper links it to this exception and to the
        /// resource.
        /// </summary>
        private void AddSqlExceptionResources(SqlResource sqlResource)
        {
            var resources = new SqlExceptionResources();
            SqlExceptionResources.AttachSqlResourceToSqlExceptionAppointment(resources, this, sqlResource);
        }
        /// <summary>
        /// A row that sits in a context set is taken out of that set. Otherwise it is taken out of
        /// the join collection, whose detach clears the row's SqlExceptionAppointment.
        /// </summary>
        private void RemoveSqlExceptionResources(SqlExceptionResources r)
        {
            if (r.EntitySet == null)
            {
                this.SqlExceptionResourcesToSqlResourceSet.Remove(r);
            }
            else
            {
                r.EntitySet.Remove(r);
            }
        }

        #region Association: SqlExceptionResourcesToSqlExceptionAppointmentSet
        /// <summary>
        /// Gets the SqlExceptionResourcesToSqlResourceSet
        /// </summary>
        [Editable(false)]
        [ReadOnly(true)]
        [Association("SqlExceptionResourcesToSqlExceptionAppointmentSet", "ExceptionId", "SqlExceptionAppointmentId")]
        public EntityCollection<SqlExceptionResources> SqlExceptionResourcesToSqlResourceSet
        {
            get
            {
                if ((this._sqlExceptionResourcesToSqlResourceSet == null))
                {
                    // The rows are matched by the filter below, which compares the row's
                    // SqlExceptionAppointmentId with this entity's ExceptionId; the key names
                    // differ on the two sides.
                    this._sqlExceptionResourcesToSqlResourceSet = new EntityCollection<SqlExceptionResources>(this, "SqlExceptionResourcesToSqlResourceSet", this.FilterSqlExceptionResourcesToSqlResourceSet, this.AttachSqlExceptionResourcesToSqlResourceSet, this.DetachSqlExceptionResourcesToSqlResourceSet);
                }
                return this._sqlExceptionResourcesToSqlResourceSet;
            }
        }

        private void AttachSqlExceptionResourcesToSqlResourceSet(SqlExceptionResources entity)
        {
            // This runs after the collection holds the row, so a setter that adds the row back is
            // ignored.
            entity.SqlExceptionAppointment = this;
        }

        private void DetachSqlExceptionResourcesToSqlResourceSet(SqlExceptionResources entity)
        {
            entity.SqlExceptionAppointment = null;
        }

        private bool FilterSqlExceptionResourcesToSqlResourceSet(SqlExceptionResources entity)
        {
            // Example: with ExceptionId 1, context rows with SqlExceptionAppointmentId 1 are
            // listed and rows with 2 are not. While ExceptionId is still 0, rows with 0 match.
            return (entity.SqlExceptionAppointmentId == this.ExceptionId);
        }

        #endregion

        /// <summary>
        /// Gets or sets the ExceptionId
        /// </summary>
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal]
        [DataMember]
        [Key()]
        public int ExceptionId
        {
            get
            {
                return this._exceptionId;
            }
            set
            {
                if ((this._exceptionId != value))
                {
                    // Validation runs before the assignment, so if ValidateProperty throws, the
                    // old key stays in place. An unchanged value raises no event.
                    this.ValidateProperty("ExceptionId", value);
                    this._exceptionId = value;
                    this.RaisePropertyChanged("ExceptionId");
                }
            }
        }

        /// <summary>
        /// Returns the identifier for this instance
        /// </summary>
        public override object GetIdentity()
        {
            // The key, boxed. It is compared against other instances that have the same
            // ExceptionId.
            return this._exceptionId;
        }
    }
}

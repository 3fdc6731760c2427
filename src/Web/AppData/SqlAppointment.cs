/*
 * Client-side appointment entity holding an id key, a start and an end, and a many-to-many link to
 * resources. The link is stored as join rows in SqlAppointmentResourcesToSqlResourceSet: the join
 * rows it has been given, plus any rows in the owning context whose SqlAppointmentId equals this
 * key. SqlResources wraps those rows and turns each one into its SqlResource. Adding to
 * SqlResources builds a new join row and hands it to
 * SqlAppointmentResources.AttachSqlResourceToSqlAppointment. Removing from SqlResources deletes
 * the matching row from its entity set or from the join collection. Both collections are built
 * lazily on first read and cached, so every caller shares the same instances.
 */
namespace ScheduleView_EF_SL.Web.AppData
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using ScheduleView_EF_SL.Web.AppData.M2M4Ria;

    /// <summary>
    /// ScheduleView appointment, linked to its resources through SqlAppointmentResources rows.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ScheduleView_EF_SL.Web.AppData")]
    public sealed class SqlAppointment : Entity
    {
        #region Member fields

        /// <summary>
        /// Represent End Field.
        /// </summary>
        private DateTime _end;

        /// <summary>
        /// Represent SqlAppointmentId Field.
        /// </summary>
        private int _sqlAppointmentId;

        /// <summary>
        /// Represent SqlAppointmentResourcesToSqlResourceSet Field.
        /// </summary>
        private EntityCollection<SqlAppointmentResources> _sqlAppointmentResourcesToSqlResourceSet;

        /// <summary>
        /// Represent Start Field.
        /// </summary>
        private DateTime _start;
        #endregion

        /// <summary>
        /// The appointment's side of the many-to-many link, the mirror of SqlResource.SqlAppointments.
        /// </summary>
        private IEntityCollection<SqlResource> _SqlResources;
        /// <summary>
        /// Count is the number of join rows, and enumerating it yields r.SqlResource for each row.
        /// Changes to the join collection are passed on as EntityAdded, EntityRemoved and
        /// CollectionChanged events with the resource in place of the row.
        /// </summary>
        public IEntityCollection<SqlResource> SqlResources
        {
            get
            {
                if (this._SqlResources == null)
                {
                    // The join collection is read here, not through its field, so that it also
                    // gets built on first use. The wrapper then subscribes to that instance's
                    // events.
                    this._SqlResources = new EntityCollection<SqlAppointmentResources, SqlResource>(this.SqlAppointmentResourcesToSqlResourceSet, r => r.SqlResource, this.RemoveSqlAppointmentResources, this.AddSqlAppointmentResources);
                }
                return this._SqlResources;
            }
        }
        /// <summary>
        /// This only makes the row. Linking it to both ends, and adding it to any set, is left to
        /// AttachSqlResourceToSqlAppointment.
        /// </summary>
        private void AddSqlAppointmentResources(SqlResource sqlResource)
        {
            var resources = new SqlAppointmentResources();
            SqlAppointmentResources.AttachSqlResourceToSqlAppointment(resources, this, sqlResource);
        }
        /// <summary>
        /// When the row belongs to a context set, it is removed from that set. Otherwise it is
        /// removed from the join collection, which runs Detach and clears the row's SqlAppointment.
        /// If the row is held by neither, the collection's Remove returns without doing anything.
        /// </summary>
        private void RemoveSqlAppointmentResources(SqlAppointmentResources r)
        {
            if (r.EntitySet == null)
            {
                this.SqlAppointmentResourcesToSqlResourceSet.Remove(r);
            }
            else
            {
                r.EntitySet.Remove(r);
            }
        }

        #region Association: SqlAppointmentResourcesToSqlAppointmentSet
        /// <summary>
        /// Gets the SqlAppointmentResourcesToSqlResourceSet
        /// </summary>
        [Editable(false)]
        [ReadOnly(true)]
        [Association("SqlAppointmentResourcesToSqlAppointmentSet", "SqlAppointmentId", "SqlAppointmentId")]
        public EntityCollection<SqlAppointmentResources> SqlAppointmentResourcesToSqlResourceSet
        {
            get
            {
                if ((this._sqlAppointmentResourcesToSqlResourceSet == null))
                {
                    // The filter, attach and detach delegates are all bound to this instance. Rows
                    // reach the collection either by Add, where they are held by reference, or by
                    // matching the filter against the parent's context set.
                    this._sqlAppointmentResourcesToSqlResourceSet = new EntityCollection<SqlAppointmentResources>(this, "SqlAppointmentResourcesToSqlResourceSet", this.FilterSqlAppointmentResourcesToSqlResourceSet, this.AttachSqlAppointmentResourcesToSqlResourceSet, this.DetachSqlAppointmentResourcesToSqlResourceSet);
                }
                return this._sqlAppointmentResourcesToSqlResourceSet;
            }
        }

        private void AttachSqlAppointmentResourcesToSqlResourceSet(SqlAppointmentResources entity)
        {
            // The collection already holds the row before this runs, so if the SqlAppointment
            // setter calls back into Add, the row is not added a second time.
            entity.SqlAppointment = this;
        }

        private void DetachSqlAppointmentResourcesToSqlResourceSet(SqlAppointmentResources entity)
        {
            entity.SqlAppointment = null;
        }

        private bool FilterSqlAppointmentResourcesToSqlResourceSet(SqlAppointmentResources entity)
        {
            // Example: if this appointment's id is 2 and the context holds rows with
            // SqlAppointmentId 2 and 3, only the row with 2 is listed. While the key is still 0,
            // rows with SqlAppointmentId 0 also match.
            return (entity.SqlAppointmentId == this.SqlAppointmentId);
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// Gets or sets the End
        /// </summary>
        [DataMember]
        public DateTime End
        {
            get
            {
                return this._end;
            }
            set
            {
                // The changing notice is raised before validation. If ValidateProperty throws,
                // _end keeps its old value and the changed notice is never raised.
                if ((this._end != value))
                {
                    this.RaiseDataMemberChanging("End");
                    this.ValidateProperty("End", value);
                    this._end = value;
                    this.RaiseDataMemberChanged("End");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SqlAppointmentId
        /// </summary>
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal]
        [DataMember]
        [Key()]
        public int SqlAppointmentId
        {
            get
            {
                return this._sqlAppointmentId;
            }
            set
            {
                // The key raises only PropertyChanged, not the data-member changing and changed
                // pair that End and Start raise. Setting the same value again does nothing.
                if ((this._sqlAppointmentId != value))
                {
                    this.ValidateProperty("SqlAppointmentId", value);
                    this._sqlAppointmentId = value;
                    this.RaisePropertyChanged("SqlAppointmentId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Start
        /// </summary>
        [DataMember]
        public DateTime Start
        {
            get
            {
                return this._start;
            }
            set
            {
                if ((this._start != value))
                {
                    this.RaiseDataMemberChanging("Start");
                    this.ValidateProperty("Start", value);
                    this._start = value;
                    this.RaiseDataMemberChanged("Start");
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the identifier for this instance
        /// </summary>
        public override object GetIdentity()
        {
            // The key, boxed. Two instances with the same SqlAppointmentId report the same
            // identity.
            return this._sqlAppointmentId;
        }
    }
}

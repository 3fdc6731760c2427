/*
 * A client-side entity for the join row that links one exception appointment to one resource,
 * keyed by the pair of their ids. Each side is reached through a reference that is built on first
 * read, and whose filter matches the related entity by the stored id. The association setters keep
 * that id, the reference and the other entity's collection in step. The two static attach helpers
 * drive those setters in a fixed order so that a new row lands in both related collections.
 * GetIdentity combines the same two ids into the entity's key.
 */
namespace ScheduleView_EF_SL.Web.AppData
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using System.Xml.Serialization;


    /// <summary>
    /// The 'SqlExceptionResources' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ScheduleView_EF_SL.Web.AppData")]
    public sealed class SqlExceptionResources : Entity
    {
        
        private EntityRef<SqlExceptionAppointment> _sqlExceptionAppointment;
        
        private int _sqlExceptionAppointmentId;
        
        private EntityRef<SqlResource> _sqlResource;
        
        private int _sqlResourceId;
        
        /// <summary>
        /// Holds whatever set is assigned through EntitySet; nothing else in this class reads it.
        /// </summary>
        private EntitySet<SqlExceptionResources> _entitySet;
        
        /// <summary>
        /// This property is only intended for use by the M2M4Ria solution.
        /// </summary>
        [Obsolete("This property is only intended for use by the M2M4Ria solution.")]
        public static void AttachSqlResourceToSqlExceptionAppointment(SqlExceptionResources r, SqlExceptionAppointment sqlExceptionAppointment, SqlResource sqlResource)
        {
            // Reading the property runs its getter, which builds the reference; the field starts
            // null and the next line writes to it directly.
            _ = r.SqlResource;
            // The resource and its id are set briefly so that both key parts are filled while the
            // appointment setter adds this row to the appointment's collection.
            r._sqlResource.Entity = sqlResource;
            r._sqlResourceId = sqlResource.SqlResourceId;
            r.SqlExceptionAppointment = sqlExceptionAppointment;
            // Cleared again so that the SqlResource setter below sees a null previous value; if
            // left in place, previous would equal the new value and the setter would skip adding
            // this row to the resource's collection.
            r._sqlResource.Entity = null;
            r._sqlResourceId = default(int);
            r.SqlResource = sqlResource;
        }
        
        /// <summary>
        /// This property is only intended for use by the M2M4Ria solution.
        /// </summary>
        [Obsolete("This property is only intended for use by the M2M4Ria solution.")]
        public static void AttachSqlExceptionAppointmentToSqlResource(SqlExceptionResources r, SqlResource sqlResource, SqlExceptionAppointment sqlExceptionAppointment)
        {
            // Same as the method above with the roles swapped: the appointment is set directly
            // first so that both key parts exist while the resource setter runs. It is then
            // cleared and set through its property so that its collection add fires.
            _ = r.SqlExceptionAppointment;
            r._sqlExceptionAppointment.Entity = sqlExceptionAppointment;
            r._sqlExceptionAppointmentId = sqlExceptionAppointment.ExceptionId;
            r.SqlResource = sqlResource;
            r._sqlExceptionAppointment.Entity = null;
            r._sqlExceptionAppointmentId = default(int);
            r.SqlExceptionAppointment = sqlExceptionAppointment;
        }
        
        /// <summary>
        /// This property is only intended for use by the M2M4Ria solution.
        /// </summary>
        [Obsolete("This property is only intended for use by the M2M4Ria solution.")]
        public EntitySet<SqlExceptionResources> EntitySet
        {
            get
            {
                return this._entitySet;
            }
            set
            {
                this._entitySet = value;
            }
        }
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SqlExceptionResources()
        {
        }
        
        /// <summary>
        /// The value of the 'SqlExceptionAppointment' association.
        /// </summary>
        [Association("SqlExceptionResourcesToSqlExceptionAppointmentSet", "SqlExceptionAppointmentId", "ExceptionId", IsForeignKey=true)]
        [XmlIgnore]
        public SqlExceptionAppointment SqlExceptionAppointment
        {
            get
            {
                if ((this._sqlExceptionAppointment == null))
                {
                    // Built on first read; the filter makes the reference resolve to the
                    // appointment whose ExceptionId equals this row's SqlExceptionAppointmentId.
                    this._sqlExceptionAppointment = new EntityRef<SqlExceptionAppointment>(this, "SqlExceptionAppointment", this.FilterSqlExceptionAppointment);
                }
                return this._sqlExceptionAppointment.Entity;
            }
            set
            {
                SqlExceptionAppointment previous = this.SqlExceptionAppointment;
                // Assigning the same instance does nothing and raises no events.
                if ((previous != value))
                {
                    this.ValidateProperty("SqlExceptionAppointment", value);
                    // Detaches from the old appointment: the reference is cleared before this row
                    // leaves that appointment's collection.
                    if ((previous != null))
                    {
                        this._sqlExceptionAppointment.Entity = null;
                        previous.SqlExceptionResourcesToSqlResourceSet.Remove(this);
                    }
                    if ((value != null))
                    {
                        // The foreign key is updated before the reference is stored and before the
                        // collection add, so the filter already matches the new appointment; a
                        // null value gives 0.
                        this.SqlExceptionAppointmentId = value.ExceptionId;
                    }
                    else
                    {
                        this.SqlExceptionAppointmentId = default(int);
                    }
                    this._sqlExceptionAppointment.Entity = value;
                    if ((value != null))
                    {
                        // Keeps the new appointment's collection in step with this reference.
                        value.SqlExceptionResourcesToSqlResourceSet.Add(this);
                    }
                    this.RaisePropertyChanged("SqlExceptionAppointment");
                }
            }
        }
        
        /// <summary>
        /// The value of the 'SqlExceptionAppointmentId' property.
        /// </summary>
        [DataMember()]
        [Key()]
        [RoundtripOriginal()]
        public int SqlExceptionAppointmentId
        {
            get
            {
                return this._sqlExceptionAppointmentId;
            }
            set
            {
                // Equal values are ignored. Otherwise the changing notice, validation, store and
                // changed notice run in that order, so if validation throws, the field keeps its
                // old value.
                if ((this._sqlExceptionAppointmentId != value))
                {
                    this.RaiseDataMemberChanging("SqlExceptionAppointmentId");
                    this.ValidateProperty("SqlExceptionAppointmentId", value);
                    this._sqlExceptionAppointmentId = value;
                    this.RaiseDataMemberChanged("SqlExceptionAppointmentId");
                }
            }
        }
        
        /// <summary>
        /// The value of the 'SqlResource' association.
        /// </summary>
        [Association("SqlExceptionResourcesToSqlResourceSet", "SqlResourceId", "SqlResourceId", IsForeignKey=true)]
        [XmlIgnore]
        public SqlResource SqlResource
        {
            get
            {
                if ((this._sqlResource == null))
                {
                    // Built on first read; the filter resolves the resource whose SqlResourceId
                    // equals this row's SqlResourceId.
                    this._sqlResource = new EntityRef<SqlResource>(this, "SqlResource", this.FilterSqlResource);
                }
                return this._sqlResource.Entity;
            }
            set
            {
                SqlResource previous = this.SqlResource;
                // Same sequence as the appointment setter: detach from the previous resource, set
                // the id (0 for null), store the reference, then join the new resource's
                // collection.
                if ((previous != value))
                {
                    this.ValidateProperty("SqlResource", value);
                    if ((previous != null))
                    {
                        this._sqlResource.Entity = null;
                        previous.SqlExceptionResourcesToSqlExceptionAppointmentSet.Remove(this);
                    }
                    if ((value != null))
                    {
                        this.SqlResourceId = value.SqlResourceId;
                    }
                    else
                    {
                        this.SqlResourceId = default(int);
                    }
                    this._sqlResource.Entity = value;
                    if ((value != null))
                    {
                        value.SqlExceptionResourcesToSqlExceptionAppointmentSet.Add(this);
                    }
                    this.RaisePropertyChanged("SqlResource");
                }
            }
        }
        
        /// <summary>
        /// The value of the 'SqlResourceId' property.
        /// </summary>
        [DataMember()]
        [Key()]
        [RoundtripOriginal()]
        public int SqlResourceId
        {
            get
            {
                return this._sqlResourceId;
            }
            set
            {
                // As with the other key part, equal values raise nothing, and validation runs
                // before the field is written.
                if ((this._sqlResourceId != value))
                {
                    this.RaiseDataMemberChanging("SqlResourceId");
                    this.ValidateProperty("SqlResourceId", value);
                    this._sqlResourceId = value;
                    this.RaiseDataMemberChanged("SqlResourceId");
                }
            }
        }
        
        /// <summary>
        /// Match test for the appointment reference; it reads the current id property rather than a
        /// stored copy.
        /// </summary>
        private bool FilterSqlExceptionAppointment(SqlExceptionAppointment entity)
        {
            return (entity.ExceptionId == this.SqlExceptionAppointmentId);
        }
        
        /// <summary>
        /// Match test for the resource reference, comparing against the current SqlResourceId.
        /// </summary>
        private bool FilterSqlResource(SqlResource entity)
        {
            return (entity.SqlResourceId == this.SqlResourceId);
        }

        public override object GetIdentity()
        {
            // Composite key read straight from the fields. For example, appointment 7 with
            // resource 3 yields the key (7, 3), and two rows with the same pair share one
            // identity.
            return EntityKey.Create(this._sqlExceptionAppointmentId, this._sqlResourceId);
        }
    }
}

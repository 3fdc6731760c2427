/*
 * Represents one row of the many-to-many link between an appointment and a resource on the client,
 * identified by the pair of their ids. The two navigation setters keep each side's collection in
 * step with the foreign key. They unhook this row from the old parent's collection, copy the new
 * parent's id into the key property and add the row to the new parent's collection. The two static
 * attach helpers call those setters in an order that fills in both ids before either collection
 * receives the row. The domain context assigns the EntitySet field when the row enters its set and
 * clears it when the row leaves.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Client;
using System.Xml.Serialization;


namespace ScheduleView_EF_SL.Web.AppData
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ScheduleView_EF_SL.Web.AppData")]
    public sealed class SqlAppointmentResources : Entity
    {
        /// <summary>
        /// Created lazily by the SqlAppointment getter, so code that writes through this field
        /// reads the property first to make sure it is not null.
        /// </summary>
        private EntityRef<SqlAppointment> _sqlAppointment;
        private int _sqlAppointmentId;
        private EntityRef<SqlResource> _sqlResource;
        private int _sqlResourceId;
        /// <summary>
        /// Back-reference to the set that holds this row; the domain context's EntityAdded handler
        /// assigns it and its EntityRemoved handler resets it to null.
        /// </summary>
        private EntitySet<SqlAppointmentResources> _entitySet;

        public SqlAppointmentResources()
        {
        }

        [Obsolete("This property is only intended for use by the M2M4Ria solution.")]
        public static void AttachSqlResourceToSqlAppointment(SqlAppointmentResources r, SqlAppointment sqlAppointment, SqlResource sqlResource)
        {
            // Reading the property creates the entity reference before it is used below.
            _ = r.SqlResource;
            // The fields are written directly, so no change events fire, and the resource side is
            // already in place when the appointment setter below adds this row to the
            // appointment's collection.
            r._sqlResource.Entity = sqlResource;
            r._sqlResourceId = sqlResource.SqlResourceId;
            r.SqlAppointment = sqlAppointment;
            r._sqlResource.Entity = null;
            // This reset to null and 0 is required because the SqlResource setter does nothing
            // when the new value equals the current one; without it, the row would never be added
            // to the resource's collection and no resource change events would be raised.
            r._sqlResourceId = 0;
            // Because the previous value is now null, the full setter path runs: it sets
            // SqlResourceId through the property, stores the reference and adds this row to the
            // resource's collection.
            r.SqlResource = sqlResource;
        }

        /// <summary>
        /// Mirrors the method above with the roles swapped: the appointment side is filled in
        /// silently while the resource setter links the row, then reset so the SqlAppointment
        /// setter performs the full link.
        /// </summary>
        [Obsolete("This property is only intended for use by the M2M4Ria solution.")]
        public static void AttachSqlAppointmentToSqlResource(SqlAppointmentResources r, SqlResource sqlResource, SqlAppointment sqlAppointment)
        {
            // Reading the property creates the entity reference before it is used below.
            _ = r.SqlAppointment;
            r._sqlAppointment.Entity = sqlAppointment;
            r._sqlAppointmentId = sqlAppointment.SqlAppointmentId;
            r.SqlResource = sqlResource;
            r._sqlAppointment.Entity = null;
            r._sqlAppointmentId = 0;
            r.SqlAppointment = sqlAppointment;
        }

        [Obsolete("This property is only intended for use by the M2M4Ria solution.")]
        public EntitySet<SqlAppointmentResources> EntitySet
        {
            get { return this._entitySet; }
            set { this._entitySet = value; }
        }

        /// <summary>
        /// The attribute ties this reference to the SqlAppointmentId key below, and XmlIgnore keeps
        /// the navigation property out of XML serialization.
        /// </summary>
        [Association("SqlAppointmentResourcesToSqlAppointmentSet", "SqlAppointmentId", "SqlAppointmentId", IsForeignKey = true)]
        [XmlIgnore]
        public SqlAppointment SqlAppointment
        {
            get
            {
                if (this._sqlAppointment == null)
                {
                    this._sqlAppointment = new EntityRef<SqlAppointment>(this, "SqlAppointment", this.FilterSqlAppointment);
                }
                return this._sqlAppointment.Entity;
            }
            set
            {
                // Reading through the getter instead of the field also makes sure the lazy
                // reference exists before it is written below.
                SqlAppointment previous = this.SqlAppointment;
                if (previous != value)
                {
                    // Validation runs before any state changes, so if it throws, the link is left
                    // as it was.
                    this.ValidateProperty("SqlAppointment", value);
                    if (previous != null)
                    {
                        // The reference is cleared before the old appointment's collection is
                        // updated, so at that point this row no longer points at it.
                        this._sqlAppointment.Entity = null;
                        previous.SqlAppointmentResourcesToSqlResourceSet.Remove(this);
                    }
                    if (value != null)
                    {
                        this.SqlAppointmentId = value.SqlAppointmentId;
                    }
                    else
                    {
                        // With no appointment, this part of the key falls back to 0; for example,
                        // setting null on a row for appointment 5 changes SqlAppointmentId from 5
                        // to 0 and raises its change events.
                        this.SqlAppointmentId = 0;
                    }
                    this._sqlAppointment.Entity = value;
                    if (value != null)
                    {
                        value.SqlAppointmentResourcesToSqlResourceSet.Add(this);
                    }
                    this.RaisePropertyChanged("SqlAppointment");
                }
            }
        }

        /// <summary>
        /// One half of the composite key; RoundtripOriginal sends the original value back with
        /// submitted changes.
        /// </summary>
        [RoundtripOriginal]
        [DataMember]
        [Key]
        public int SqlAppointmentId
        {
            get { return this._sqlAppointmentId; }
            set
            {
                // Only an actual change raises the changing and changed notifications, so setting
                // the same id again does nothing.
                if (this._sqlAppointmentId != value)
                {
                    this.RaiseDataMemberChanging("SqlAppointmentId");
                    this.ValidateProperty("SqlAppointmentId", value);
                    this._sqlAppointmentId = value;
                    this.RaiseDataMemberChanged("SqlAppointmentId");
                }
            }
        }

        [Association("SqlAppointmentResourcesToSqlResourceSet", "SqlResourceId", "SqlResourceId", IsForeignKey = true)]
        [XmlIgnore]
        public SqlResource SqlResource
        {
            get
            {
                if (this._sqlResource == null)
                {
                    this._sqlResource = new EntityRef<SqlResource>(this, "SqlResource", this.FilterSqlResource);
                }
                return this._sqlResource.Entity;
            }
            set
            {
                SqlResource previous = this.SqlResource;
                if (previous != value)
                {
                    this.ValidateProperty("SqlResource", value);
                    if (previous != null)
                    {
                        this._sqlResource.Entity = null;
                        previous.SqlAppointmentResourcesToSqlAppointmentSet.Remove(this);
                    }
                    if (value != null)
                    {
                        this.SqlResourceId = value.SqlResourceId;
                    }
                    else
                    {
                        this.SqlResourceId = 0;
                    }
                    // The order matches the appointment setter: the id first, then the reference,
                    // then the new resource's collection.
                    this._sqlResource.Entity = value;
                    if (value != null)
                    {
                        value.SqlAppointmentResourcesToSqlAppointmentSet.Add(this);
                    }
                    this.RaisePropertyChanged("SqlResource");
                }
            }
        }

        [DataMember]
        [Key]
        [RoundtripOriginal]
        public int SqlResourceId
        {
            get { return this._sqlResourceId; }
            set
            {
                if (this._sqlResourceId != value)
                {
                    this.RaiseDataMemberChanging("SqlResourceId");
                    this.ValidateProperty("SqlResourceId", value);
                    this._sqlResourceId = value;
                    this.RaiseDataMemberChanged("SqlResourceId");
                }
            }
        }

        /// <summary>
        /// Predicate passed to the EntityRef so it can find the associated appointment by id; for
        /// example, SqlAppointmentId 5 matches only the appointment whose SqlAppointmentId is 5.
        /// </summary>
        private bool FilterSqlAppointment(SqlAppointment entity)
        {
            return entity.SqlAppointmentId == this.SqlAppointmentId;
        }

        private bool FilterSqlResource(SqlResource entity)
        {
            return entity.SqlResourceId == this.SqlResourceId;
        }

        /// <summary>
        /// Builds the identity from both key fields, so two instances that link appointment 5 to
        /// resource 2 have equal identities, and the entity set tells rows apart by this pair.
        /// </summary>
        public override object GetIdentity()
        {
            return EntityKey.Create<int, int>(this._sqlAppointmentId, this._sqlResourceId);
        }
    }
}

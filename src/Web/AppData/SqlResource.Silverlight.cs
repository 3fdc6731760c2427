namespace ScheduleView_EF_SL.Web.AppData
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using System.Xml.Serialization;

    /// <summary>
    /// Describes where the appointment will show during the schedule view event. Such resources are 
    /// Room, Person, Event, etc.
    /// </summary>
    public sealed partial class SqlResource : Telerik.Windows.Controls.IResource, System.IEquatable<Telerik.Windows.Controls.IResource>
    {
        #region Member fields
    
        /// <summary>
        /// Represent DisplayName Field.
        /// </summary>
        private string _displayName;

        /// <summary>
        /// Represent ResourceName Field.
        /// </summary>
        private string _resourceName;

        /// <summary>
        /// Represent SqlAppointmentResourcesToSqlAppointmentSet Field.
        /// </summary>
        private EntityCollection<SqlAppointmentResources> _sqlAppointmentResourcesToSqlAppointmentSet;

        /// <summary>
        /// Represent SqlExceptionResourcesToSqlExceptionAppointmentSet Field.
        /// </summary>
        private EntityCollection<SqlExceptionResources> _sqlExceptionResourcesToSqlExceptionAppointmentSet;

        /// <summary>
        /// Represent SqlResourceId Field.
        /// </summary>
        private int _sqlResourceId;

        /// <summary>
        /// Represent SqlResourceType Field.
        /// </summary>
        private EntityRef<SqlResourceType> _sqlResourceType;

        /// <summary>
        /// Represent SqlResourceTypeId Field.
        /// </summary>
        private int? _sqlResourceTypeId;
        #endregion
    
        #region Association: SqlAppointmentResourcesToSqlResourceSet
        /// <summary>
        /// Gets the SqlAppointmentResourcesToSqlAppointmentSet
        /// </summary>
        [Editable(false)]
        [ReadOnly(true)]
        [Association("SqlAppointmentResourcesToSqlResourceSet", "SqlResourceId", "SqlResourceId")]
        public EntityCollection<SqlAppointmentResources> SqlAppointmentResourcesToSqlAppointmentSet
        {
            get
            {
                if ((this._sqlAppointmentResourcesToSqlAppointmentSet == null))
                {
                    // Created on first access; the filter decides which tracked join rows belong
                    // here, and attach and detach keep each row's SqlResource in step.
                    this._sqlAppointmentResourcesToSqlAppointmentSet = new EntityCollection<SqlAppointmentResources>(this, "SqlAppointmentResourcesToSqlAppointmentSet", this.FilterSqlAppointmentResourcesToSqlAppointmentSet, this.AttachSqlAppointmentResourcesToSqlAppointmentSet, this.DetachSqlAppointmentResourcesToSqlAppointmentSet);
                }
                return this._sqlAppointmentResourcesToSqlAppointmentSet;
            }
        }
    
        /// <summary>
        /// Attaches the specified SqlAppointmentResourcesToSqlAppointmentSet to this instance
        /// </summary>
        /// <param name="entity">
        /// The item to attach to SqlAppointmentResourcesToSqlAppointmentSet
        /// </param>
        private void AttachSqlAppointmentResourcesToSqlAppointmentSet(SqlAppointmentResources entity)
        {
            // Setting the back reference keeps the row's foreign key and this collection
            // consistent when a row is added from this side.
            entity.SqlResource = this;
        }
    
        /// <summary>
        /// Detaches the specified SqlAppointmentResourcesToSqlAppointmentSet from this instance
        /// </summary>
        /// <param name="entity">
        /// The item to detach from SqlAppointmentResourcesToSqlAppointmentSet
        /// </param>
        private void DetachSqlAppointmentResourcesToSqlAppointmentSet(SqlAppointmentResources entity)
        {
            entity.SqlResource = null;
        }
    
        /// <summary>
        /// Performs the actual filtering logic for the SqlAppointmentResourcesToSqlAppointmentSet EntitySet
        /// </summary>
        /// <param name="entity">
        /// The instance to evaluate
        /// </param>
        /// <returns>
        /// A value indicating whether the provided instance should be filtered through the current EntitySet
        /// </returns>
        private bool FilterSqlAppointmentResourcesToSqlAppointmentSet(SqlAppointmentResources entity)
        {
            // Membership is by key match, so a new resource whose SqlResourceId is still the
            // default shares a value with every other unsaved resource.
            return (entity.SqlResourceId == this.SqlResourceId);
        }

        #endregion
    
        #region Association: SqlExceptionResourcesToSqlResourceSet
        /// <summary>
        /// Gets the SqlExceptionResourcesToSqlExceptionAppointmentSet
        /// </summary>
        [Editable(false)]
        [ReadOnly(true)]
        [Association("SqlExceptionResourcesToSqlResourceSet", "SqlResourceId", "SqlResourceId")]
        public EntityCollection<SqlExceptionResources> SqlExceptionResourcesToSqlExceptionAppointmentSet
        {
            get
            {
                if ((this._sqlExceptionResourcesToSqlExceptionAppointmentSet == null))
                {
                    // Built on first access, like the appointment link set; attach and detach keep
                    // each exception link's SqlResource in step.
                    this._sqlExceptionResourcesToSqlExceptionAppointmentSet = new EntityCollection<SqlExceptionResources>(this, "SqlExceptionResourcesToSqlExceptionAppointmentSet", this.FilterSqlExceptionResourcesToSqlExceptionAppointmentSet, this.AttachSqlExceptionResourcesToSqlExceptionAppointmentSet, this.DetachSqlExceptionResourcesToSqlExceptionAppointmentSet);
                }
                return this._sqlExceptionResourcesToSqlExceptionAppointmentSet;
            }
        }
    
        /// <summary>
        /// Attaches the specified SqlExceptionResourcesToSqlExceptionAppointmentSet to this instance
        /// </summary>
        /// <param name="entity">
        /// The item to attach to SqlExceptionResourcesToSqlExceptionAppointmentSet
        /// </param>
        private void AttachSqlExceptionResourcesToSqlExceptionAppointmentSet(SqlExceptionResources entity)
        {
            entity.SqlResource = this;
        }
    
        /// <summary>
        /// Detaches the specified SqlExceptionResourcesToSqlExceptionAppointmentSet from this instance
        /// </summary>
        /// <param name="entity">
        /// The item to detach from SqlExceptionResourcesToSqlExceptionAppointmentSet
        /// </param>
        private void DetachSqlExceptionResourcesToSqlExceptionAppointmentSet(SqlExceptionResources entity)
        {
            entity.SqlResource = null;
        }
    
        /// <summary>
        /// Performs the actual filtering logic for the SqlExceptionResourcesToSqlExceptionAppointmentSet EntitySet
        /// </summary>
        /// <param name="entity">
        /// The instance to evaluate
        /// </param>
        /// <returns>
        /// A value indicating whether the provided instance should be filtered through the current EntitySet
        /// </returns>
        private bool FilterSqlExceptionResourcesToSqlExceptionAppointmentSet(SqlExceptionResources entity)
        {
            // Matches on key value alone, with the same default-key behaviour as the appointment
            // link filter.
            return (entity.SqlResourceId == this.SqlResourceId);
        }

        #endregion
    
        #region Association: FK_SqlResource_SqlResourceType
        /// <summary>
        /// Gets or sets the SqlResourceType
        /// </summary>
        [Association("SqlResourceType_SqlResource", "SqlResourceTypeId", "SqlResourceTypeId", IsForeignKey=true)]
        [XmlIgnore()]
        public SqlResourceType SqlResourceType
        {
            get
            {
                if ((this._sqlResourceType == null))
                {
                    // The reference resolves the type lazily by matching SqlResourceTypeId through
                    // FilterSqlResourceType.
                    this._sqlResourceType = new EntityRef<SqlResourceType>(this, "SqlResourceType", this.FilterSqlResourceType);
                }
                return this._sqlResourceType.Entity;
            }
            set
            {
                // Skips all work when the same type is assigned again, which also stops the two
                // sides from updating each other without end.
                SqlResourceType current = this.SqlResourceType;
                if ((current != value))
                {
                    ValidateProperty("SqlResourceType", value);
                    if ((current != null))
                    {
                        // Clears this side before removing from the old type's collection, so that
                        // removal sees the link already gone.
                        this._sqlResourceType.Entity = null;
                        current.SqlResources.Remove(this);
                    }
                    if ((value != null))
                    {
                        // The foreign key is copied before the reference is set, so the filter
                        // matches the new type once the entity is assigned.
                        this.SqlResourceTypeId = value.SqlResourceTypeId;
                    }
                    else
                    {
                        // A null type leaves SqlResourceTypeId null, so FilterSqlResourceType then
                        // matches no type.
                        this.SqlResourceTypeId = default(Nullable<int>);
                    }
                    this._sqlResourceType.Entity = value;
                    if ((value != null))
                    {
                        // Adds this resource to the new type's collection so both ends of the link
                        // agree.
                        value.SqlResources.Add(this);
                    }
                    this.RaisePropertyChanged("SqlResourceType");
                }
            }
        }
    
        /// <summary>
        /// Performs the actual filtering logic for the SqlResourceType EntityRef
        /// </summary>
        /// <param name="entity">
        /// The instance to evaluate
        /// </param>
        /// <returns>
        /// A value indicating whether the provided instance should be filtered through the current EntityRef
        /// </returns>
        private bool FilterSqlResourceType(SqlResourceType entity)
        {
            // A null SqlResourceTypeId matches no type, because the type key is compared as a
            // nullable int.
            return (entity.SqlResourceTypeId == this.SqlResourceTypeId);
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// Gets or sets the DisplayName
        /// </summary>
        [StringLength(100)]
        [DataMember]
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                if ((this._displayName != value))
                {
                    // Changing is raised before validation and assignment so change tracking can
                    // record the original value first.
                    this.RaiseDataMemberChanging("DisplayName");
                    this.ValidateProperty("DisplayName", value);
                    this._displayName = value;
                    this.RaiseDataMemberChanged("DisplayName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the ResourceName
        /// </summary>
        [DataMember]
        [StringLength(100)]
        public string ResourceName
        {
            get
            {
                return this._resourceName;
            }
            set
            {
                if ((this._resourceName != value))
                {
                    this.RaiseDataMemberChanging("ResourceName");
                    this.ValidateProperty("ResourceName", value);
                    this._resourceName = value;
                    this.RaiseDataMemberChanged("ResourceName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SqlResourceId
        /// </summary>
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal]
        [DataMember]
        [Key()]
        public int SqlResourceId
        {
            get
            {
                return this._sqlResourceId;
            }
            set
            {
                if ((this._sqlResourceId != value))
                {
                    // The key raises no data-member changing event; it is only settable as an
                    // initial value, per the Editable attribute.
                    this.ValidateProperty("SqlResourceId", value);
                    this._sqlResourceId = value;
                    this.RaisePropertyChanged("SqlResourceId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SqlResourceTypeId
        /// </summary>
        [DataMember]
        [RoundtripOriginal]
        public int? SqlResourceTypeId
        {
            get
            {
                return this._sqlResourceTypeId;
            }
            set
            {
                // A nullable comparison, so moving between null and a value counts as a change.
                if ((this._sqlResourceTypeId != value))
                {
                    this.RaiseDataMemberChanging("SqlResourceTypeId");
                    this.ValidateProperty("SqlResourceTypeId", value);
                    this._sqlResourceTypeId = value;
                    this.RaiseDataMemberChanged("SqlResourceTypeId");
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the identifier for this instance
        /// </summary>
        /// <returns>
        /// The Id for this instance
        /// </returns>
        public override object GetIdentity()
        {
            // Identity is the key alone, so two unsaved resources with the default key share an
            // identity.
            return this._sqlResourceId;
        }
    }
}

namespace ScheduleView_EF_SL.Web.AppData
{
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;

    /// <summary>
    /// An exception occurrence of a recurring appointment, as the context's SqlExceptionOccurrences set tracks it.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ScheduleView_EF_SL.Web.AppData")]
    public sealed class SqlExceptionOccurrence : Entity
    {
        /// <summary>
        /// Represent SqlExceptionOccurrenceId Field.
        /// </summary>
        private int _sqlExceptionOccurrenceId;

        /// <summary>
        /// Gets or sets the SqlExceptionOccurrenceId
        /// </summary>
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal]
        [DataMember]
        [Key()]
        public int SqlExceptionOccurrenceId
        {
            get
            {
                return this._sqlExceptionOccurrenceId;
            }
            set
            {
                if ((this._sqlExceptionOccurrenceId != value))
                {
                    this.ValidateProperty("SqlExceptionOccurrenceId", value);
                    this._sqlExceptionOccurrenceId = value;
                    this.RaisePropertyChanged("SqlExceptionOccurrenceId");
                }
            }
        }

        /// <summary>
        /// Returns the identifier for this instance
        /// </summary>
        public override object GetIdentity()
        {
            return this._sqlExceptionOccurrenceId;
        }
    }
}

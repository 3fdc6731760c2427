namespace ScheduleView_EF_SL.Web.AppData
{
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;

    /// <summary>
    /// A time marker for appointments, as the context's TimeMarkers set tracks it.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ScheduleView_EF_SL.Web.AppData")]
    public sealed class TimeMarker : Entity
    {
        /// <summary>
        /// Represent TimeMarkerId Field.
        /// </summary>
        private int _timeMarkerId;

        /// <summary>
        /// Gets or sets the TimeMarkerId
        /// </summary>
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal]
        [DataMember]
        [Key()]
        public int TimeMarkerId
        {
            get
            {
                return this._timeMarkerId;
            }
            set
            {
                if ((this._timeMarkerId != value))
                {
                    this.ValidateProperty("TimeMarkerId", value);
                    this._timeMarkerId = value;
                    this.RaisePropertyChanged("TimeMarkerId");
                }
            }
        }

        /// <summary>
        /// Returns the identifier for this instance
        /// </summary>
        public override object GetIdentity()
        {
            return this._timeMarkerId;
        }
    }
}

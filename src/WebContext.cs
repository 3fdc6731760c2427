namespace ScheduleView_EF_SL
{
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.Windows;

    /// <summary>
    /// WebContext class for controlling service operations.
    /// </summary>
    public sealed class WebContext : WebContextBase
    {
        /// <summary>
        /// Gets the application's WebContext instance.
        /// </summary>
        public static WebContext Current
        {
            get
            {
                // Casts the shared base instance; this fails if the app registered some other
                // WebContextBase subclass, and gives null if none was registered.
                return (WebContext)WebContextBase.Current;
            }
        }
    }
}

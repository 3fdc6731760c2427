// Stand-in for the data-services client framework's application services: the base of the
// application's WebContext.
namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        protected WebContextBase()
        {
            Current = this;
        }

        /// <summary>
        /// The context created last, or null before any.
        /// </summary>
        public static WebContextBase Current { get; private set; }
    }
}

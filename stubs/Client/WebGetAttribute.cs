// Stand-in for the web programming model's WebGet attribute, which marks a service operation as
// reachable by HTTP GET; no package serves it for .NET.
namespace System.ServiceModel.Web
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class WebGetAttribute : Attribute
    {
    }
}

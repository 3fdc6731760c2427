// Stand-in for the scheduler control's resource interface: the two members that SqlResource
// implements and compares in Equals.
namespace Telerik.Windows.Controls
{
    public interface IResource
    {
        string ResourceName { get; }

        string ResourceType { get; }
    }
}

// Stand-in for UnityEngine.UI: the scripts import the namespace and call nothing in it.
namespace UnityEngine.UI
{
    internal sealed class Marker { }
}

// Stand-in for UnityEngine.Serialization: the namespace is imported but none of its types used.
namespace UnityEngine.Serialization
{
    internal sealed class ListingNamespacePlaceholder
    {
    }
}

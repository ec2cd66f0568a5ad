// Empty namespace declarations for the `using` lines of packages nothing is used from.
namespace Cysharp.Threading.Tasks
{
}

namespace UnityEngine.Networking
{
}

namespace UnityEngine.Assertions
{
}

namespace UnityEngine.Serialization
{
}

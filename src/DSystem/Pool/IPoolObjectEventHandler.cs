/*
 * Two parameterless hooks, Initialize and Release, that objects kept in a pool implement.
 */
namespace DSystem.Pool
{
    public interface IPoolObjectEventHandler
    {
        void Initialize();
        void Release();
    }
}

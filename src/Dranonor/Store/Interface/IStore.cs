namespace Dranonor.Store.Interface
{
    /// <summary>
    /// N_StoreManagerで保持するデータの型
    /// </summary>
    public interface IStore
    {
    }
}

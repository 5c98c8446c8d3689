namespace MeldaZa.CoreAssets.Storage
{
    /// <summary>
    /// The party a storage provider reports to while it loads or saves; the product's callbacks
    /// add what they are asked.
    /// </summary>
    public interface IStorageCallback
    {
    }
}

namespace Sage.PI.Client.Interfaces
{
    /// <summary>
    /// Controllers receive JSON handling through their constructor via this interface.
    /// </summary>
    public interface IJsonSerializationWrapper
    {
        string Serialize<T>(T obj);

        T Deserialize<T>(string json);
    }
}

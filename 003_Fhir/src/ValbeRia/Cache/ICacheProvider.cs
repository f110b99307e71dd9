namespace ValbeRia.Cache
{
    /// <summary>
    /// Zwischenspeicher für Daten unter einem Schlüssel.
    /// </summary>
    public interface ICacheProvider
    {
        bool HasData<T>(object key);

        T GetData<T>(object key);

        void SetData<T>(T data, object key);
    }
}

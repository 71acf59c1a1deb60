/*
 * Stores values by string key, with typed reads that fall back to a default.
 */
namespace GALSAZA.Core.Settings
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue = default(T));
        bool AddOrUpdateValue(string key, object value);
        void Save();
    }
}

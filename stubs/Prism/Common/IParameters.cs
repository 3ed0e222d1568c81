// Stand-in for Prism.Common's IParameters: the key/value bag that dialog parameters and results carry.
namespace Prism.Common
{
    public interface IParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);
        bool ContainsKey(string key);
        /// <summary>The value under key as T; default(T) when the key is absent.</summary>
        T GetValue<T>(string key);
    }
}

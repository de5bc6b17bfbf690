// Stands in for the Windows Phone platform: the application's isolated storage settings, kept in
// memory for the life of the process.
namespace System.IO.IsolatedStorage
{
    using System.Collections.Generic;

    public sealed class IsolatedStorageSettings
    {
        private static readonly IsolatedStorageSettings _applicationSettings = new IsolatedStorageSettings();

        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return _applicationSettings; }
        }

        public object this[string key]
        {
            get { return _values[key]; }
            set { _values[key] = value; }
        }

        public bool Contains(string key)
        {
            return _values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        /// <summary>
        /// The values already live in memory, so there is nothing to write.
        /// </summary>
        public void Save()
        {
        }
    }
}

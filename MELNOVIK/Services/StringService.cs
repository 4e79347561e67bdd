using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using Xamarin.Forms;

namespace MELNOVIK.Services
{
    /// <summary>
    /// The client's strings: the embedded "&lt;StringStoreEnvironment&gt;.json" of the application's
    /// assembly, a flat object of keys and texts, read on first use.
    /// </summary>
    public class StringService
    {
        private string _environment;
        private Dictionary<string, string> _strings;

        public string StringStoreEnvironment
        {
            get => _environment;
            set
            {
                _environment = value;
                _strings = null;
            }
        }

        public string this[string key] => (_strings ?? (_strings = Load()))[key];

        private Dictionary<string, string> Load()
        {
            var serializer = new DataContractJsonSerializer(typeof(Dictionary<string, string>),
                new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });
            using (var stream = Application.Current.GetType().Assembly.GetManifestResourceStream(_environment + ".json"))
            {
                return (Dictionary<string, string>)serializer.ReadObject(stream);
            }
        }
    }
}

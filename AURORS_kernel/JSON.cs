/*
 * Wraps Newtonsoft.Json with one shared settings object. createObj must run first so that its
 * StringEnumConverter writes enums as names rather than numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AURORS_kernel {
    public static class JSON {
        static JsonSerializerSettings settings;

        public static void createObj() {
            settings = new JsonSerializerSettings();
            settings.Converters.Add(new StringEnumConverter());
        }

        public static string serialize<T>(T value) {
            return JsonConvert.SerializeObject(value, settings);
        }

        public static T deserialize<T>(string value) {
            return JsonConvert.DeserializeObject<T>(value, settings);
        }
    }
}

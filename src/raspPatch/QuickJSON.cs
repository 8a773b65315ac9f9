using Newtonsoft.Json;

namespace raspPatch
{
    public static class QuickJSON
    {
        public static string Serialize(object value)
        {
            // Indented, so the settings file stays readable and editable by hand.
            return JsonConvert.SerializeObject(value, Formatting.Indented);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

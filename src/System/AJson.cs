using System.Text.Json;
using System.Text.Json.Serialization;

namespace Server.System
{
    public static class AJson
    {
        /// <summary>
        /// Requests keep their data in public fields and name their cmd by the Protocol's name.
        /// </summary>
        static JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() }
        };
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}

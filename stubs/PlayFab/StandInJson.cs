// Stand-in for the PlayFab SDK's PlayFab.Json namespace (which the game imports): the JSON facade the
// stand-in server uses to load and save its state, over System.Text.Json.
using System.Text.Json;

namespace PlayFab.Json
{
    internal static class StandInJson
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true };

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, options);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}

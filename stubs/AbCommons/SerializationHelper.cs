// Stand-in for the maker's AbCommons library, which no registry serves: JSON files through
// Newtonsoft.Json.
using Newtonsoft.Json;
using System.IO;

namespace AbCommons.Helper
{
    public static class SerializationHelper
    {
        public static void JsonSerializeToFile<T>(T data, string filePath)
        {
            File.WriteAllText(filePath, JsonConvert.SerializeObject(data, Formatting.Indented));
        }

        public static T JsonDeserializeFromFile<T>(string filePath)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath));
        }
    }
}

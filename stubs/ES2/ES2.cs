// Stand-in for Easy Save 2 (class ES2): each tag of an identifier "file?tag=name" is kept as text in
// that file under Application.persistentDataPath, so it is there again after the program restarts.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using ES2Types;

public static class ES2
{
    public static void Save<T>(T value, string identifier)
    {
        string file = FilePath(identifier);
        Dictionary<string, string> tags = ReadTags(file);
        tags[TagOf(identifier)] = ES2Text.Write(value);
        Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
        File.WriteAllText(file, JsonSerializer.Serialize(tags));
    }

    /// <summary>
    /// Throws KeyNotFoundException when the tag was never saved, as the real one throws.
    /// </summary>
    public static T Load<T>(string identifier)
    {
        string tag = TagOf(identifier);
        Dictionary<string, string> tags = ReadTags(FilePath(identifier));
        if (!tags.ContainsKey(tag))
        {
            throw new KeyNotFoundException("ES2: no tag '" + tag + "' saved in '" + FileOf(identifier) + "'");
        }
        return ES2Text.Read<T>(tags[tag]);
    }

    public static bool Exists(string identifier)
    {
        return ReadTags(FilePath(identifier)).ContainsKey(TagOf(identifier));
    }

    private static Dictionary<string, string> ReadTags(string file)
    {
        if (!File.Exists(file))
        {
            return new Dictionary<string, string>();
        }
        return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file));
    }

    private static string FilePath(string identifier)
    {
        return Path.Combine(UnityEngine.Application.persistentDataPath, FileOf(identifier));
    }

    private static string FileOf(string identifier)
    {
        return identifier.Substring(0, identifier.IndexOf("?tag="));
    }

    private static string TagOf(string identifier)
    {
        return identifier.Substring(identifier.IndexOf("?tag=") + "?tag=".Length);
    }
}

namespace ES2Types
{
    /// <summary>
    /// The conversion ES2 uses to keep a value (bool, int, float, string) as text, in the invariant culture.
    /// </summary>
    public static class ES2Text
    {
        public static string Write(object value)
        {
            return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static T Read<T>(string text)
        {
            return (T)System.Convert.ChangeType(text, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

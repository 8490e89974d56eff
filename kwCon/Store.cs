/*
 * Reads and writes one value per JSON file, using a shared set of serializer options. Properties
 * declared as System.Enum are written with their type so they can be read back, and result
 * properties are left out of every type. Read falls back to a default factory for a missing or
 * blank file, and Write creates the directory first.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using kwBasemo;

namespace kwCon
{
    /// <summary>
    /// 本彩种的设置与缓存文件（JSON，位于每个彩种一个的数据目录）
    /// </summary>
    internal static class Store
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions()
        {
            Converters = { new EnumConverter() },
            TypeInfoResolver = new DefaultJsonTypeInfoResolver() { Modifiers = { SkipResults } },
        };

        /// <summary>
        /// 用户数据目录（设置与检测缓存；EmptySetting 整个删除）
        /// </summary>
        internal static string UserFolder
        {
            // One per game, below the game folder; EmptySetting deletes it whole.
            get { return Path.Combine(App.HelpwinPathProject.GameFolder, "User"); }
        }

        internal static string Setting(string name)
        {
            return Path.Combine(UserFolder, name + ".json");
        }

        /// <summary>
        /// 读文件；文件不存在或为空时取默认值
        /// </summary>
        internal static T Read<T>(string path, Func<T> defaults)
        {
            string text = File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            // Whitespace-only text counts as missing. Text that isn't valid JSON makes the
            // deserializer throw to the caller.
            return string.IsNullOrWhiteSpace(text) ? defaults() : JsonSerializer.Deserialize<T>(text, Options);
        }

        internal static void Write<T>(string path, T value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Replaces the whole file on each write.
            File.WriteAllText(path, JsonSerializer.Serialize(value, Options));
        }

        /// <summary>
        /// 方案的预测结果与公式搜索结果每次重算，不存
        /// </summary>
        private static void SkipResults(JsonTypeInfo info)
        {
            // Matched by name on every type these options serialize. ToList copies the matches
            // first, because removing from the list while enumerating it would throw.
            foreach (JsonPropertyInfo property in info.Properties.Where(p => p.Name is "AutoGroupResult" or "NowFormulaData" or "NowFormulaDispaly" or "SearchResult").ToList())
            {
                info.Properties.Remove(property);
            }
        }

        /// <summary>
        /// Enum 类型的值存为 “类型, 程序集:成员”，读回原枚举值
        /// </summary>
        private class EnumConverter : JsonConverter<Enum>
        {
            public override Enum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                // Example: member Two of A.B.E in assembly X is stored as "A.B.E, X:Two". The text
                // before the colon goes to Type.GetType, which throws if the type can't be loaded.
                string[] parts = reader.GetString().Split(':');
                return (Enum)Enum.Parse(Type.GetType(parts[0], true), parts[1]);
            }

            public override void Write(Utf8JsonWriter writer, Enum value, JsonSerializerOptions options)
            {
                Type type = value.GetType();
                // Used only for members declared as Enum; concrete enum types keep the
                // serializer's default number form.
                writer.WriteStringValue(type.FullName + ", " + type.Assembly.GetName().Name + ":" + value);
            }
        }
    }
}

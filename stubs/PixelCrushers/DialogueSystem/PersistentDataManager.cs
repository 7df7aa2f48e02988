// Stand-in for the Pixel Crushers Dialogue System's PersistentDataManager, not that library.
// Save data is Lua code: the whole Variable table and each quest's State and "Entry N State" fields.
using System.Text;
using System.Text.RegularExpressions;
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem
{
    public static class PersistentDataManager
    {
        /// <summary>
        /// Unlike the Dialogue System, which also saves actor, location and conversation data, this
        /// stub keeps nothing beyond what its header names, and it drops tables, functions and
        /// non-string keys.
        /// </summary>
        public static string GetSaveData()
        {
            var sb = new StringBuilder("Variable={};\n");
            foreach (var pair in Lua.Globals("Variable").Pairs)
            {
                if (pair.Key.Type == DataType.String && IsSaved(pair.Value))
                    sb.Append("Variable[").Append(Quote(pair.Key.String)).Append("]=").Append(Literal(pair.Value)).Append(";\n");
            }
            foreach (var quest in Lua.Globals("Item").Pairs)
            {
                if (quest.Key.Type != DataType.String || quest.Value.Type != DataType.Table) continue;
                var index = "Item[" + Quote(quest.Key.String) + "]";
                sb.Append(index).Append('=').Append(index).Append(" or {};\n");
                foreach (var field in quest.Value.Table.Pairs)
                {
                    if (field.Key.Type == DataType.String && IsSaved(field.Value) && Regex.IsMatch(field.Key.String, @"^(State|Entry_\d+_State)$"))
                        sb.Append(index).Append('[').Append(Quote(field.Key.String)).Append("]=").Append(Literal(field.Value)).Append(";\n");
                }
            }
            return sb.ToString();
        }

        public static void ApplySaveData(string saveData)
        {
            if (string.IsNullOrEmpty(saveData)) return;
            DialogueManager.ResetDatabase();
            Lua.Run(saveData);
        }

        private static bool IsSaved(DynValue value) => value.Type == DataType.Boolean || value.Type == DataType.Number || value.Type == DataType.String;

        private static string Literal(DynValue value) =>
            value.Type == DataType.Boolean ? (value.Boolean ? "true" : "false") :
            value.Type == DataType.Number ? value.Number.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : Quote(value.String);

        private static string Quote(string s) =>
            "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";
    }
}

// Stand-in for the Pixel Crushers Dialogue System (DialogueLua, QuestLog), not that library.
namespace PixelCrushers.DialogueSystem
{
    public static class DialogueLua
    {
        public static Lua.Result GetVariable(string variable) => new Lua.Result(Lua.ToObject(Lua.Globals("Variable").Get(Lua.StringToTableIndex(variable))));

        public static void SetVariable(string variable, object value) => Lua.Globals("Variable").Set(Lua.StringToTableIndex(variable), Lua.ToLua(value));

        internal static Lua.Result GetQuestField(string questName, string fieldName)
        {
            var quest = Lua.Record("Item", Lua.StringToTableIndex(questName), false);
            return new Lua.Result(quest == null ? null : Lua.ToObject(quest.Get(Lua.StringToTableIndex(fieldName))));
        }

        internal static void SetQuestField(string questName, string fieldName, object value) =>
            Lua.Record("Item", Lua.StringToTableIndex(questName), true).Set(Lua.StringToTableIndex(fieldName), Lua.ToLua(value));

        public static Lua.Result GetLocalizedQuestField(string questName, string fieldName)
        {
            var language = I2.Loc.LocalizationManager.CurrentLanguageCode;
            if (!string.IsNullOrEmpty(language))
            {
                var localized = GetQuestField(questName, fieldName + " " + language);
                if (!string.IsNullOrEmpty(localized.asString)) return localized;
            }
            return GetQuestField(questName, fieldName);
        }
    }

    public enum QuestState { Unassigned, Active, Success, Failure, Abandoned, Grantable, ReturnToNPC }

    public static class QuestLog
    {
        public static QuestState GetQuestState(string questName) => StringToState(CurrentQuestState(questName));

        public static string CurrentQuestState(string questName) => DialogueLua.GetQuestField(questName, "State").asString;

        public static void SetQuestState(string questName, QuestState state)
        {
            DialogueLua.SetQuestField(questName, "State", StateToString(state));
            // Only the tracker update happens here. The library also sends OnQuestStateChange with
            // the quest name, so listeners for that message never hear of the change.
            DialogueManager.SendUpdateTracker();
        }

        public static string GetQuestTitle(string questName)
        {
            var title = DialogueLua.GetLocalizedQuestField(questName, "Display Name").asString;
            if (string.IsNullOrEmpty(title)) title = DialogueLua.GetQuestField(questName, "Name").asString;
            return string.IsNullOrEmpty(title) ? questName : title;
        }

        internal static string StateToString(QuestState state) => state == QuestState.ReturnToNPC ? "returnToNPC" : state.ToString().ToLowerInvariant();

        internal static QuestState StringToState(string s)
        {
            switch (s)
            {
                case "active": return QuestState.Active;
                case "success":
                case "done": return QuestState.Success;
                case "failure": return QuestState.Failure;
                case "abandoned": return QuestState.Abandoned;
                case "grantable": return QuestState.Grantable;
                case "returnToNPC": return QuestState.ReturnToNPC;
                default: return QuestState.Unassigned;
            }
        }
    }
}

// Stand-in for the Pixel Crushers Dialogue System (DialogueManager, DialogueSystemController), not that library.
// No dialogue UI: a conversation plays the first of its entries whose Conditions (Lua) are empty or true (Lua script
// run, sequence played until its commands stop), then ends. The language set is kept in a small file under the
// persistent data path and applied again when the dialogue manager starts.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueManager
    {
        internal static DialogueSystemController _instance;

        public static DialogueSystemController instance
        {
            get
            {
                if (_instance == null) _instance = UnityEngine.Object.FindObjectOfType<DialogueSystemController>();
                return _instance;
            }
        }

        public static bool isConversationActive => instance != null && instance._conversation != null;

        public static string GetLocalizedText(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            var translation = I2.Loc.LocalizationManager.GetTermTranslation(s);
            return string.IsNullOrEmpty(translation) ? s : translation;
        }

        internal static string LanguageFile => Path.Combine(Application.persistentDataPath, "DialogueSystemLanguage.txt");

        public static void SetLanguage(string language)
        {
            I2.Loc.LocalizationManager.CurrentLanguageCode = language;
            File.WriteAllText(LanguageFile, language);
            SendUpdateTracker();
        }

        public static void SendUpdateTracker()
        {
            if (instance == null) return;
            // SendMessage with its default RequireReceiver option makes Unity log an error for
            // each active child that has no UpdateTracker method. The library sends this message
            // without requiring a receiver.
            foreach (var t in instance.GetComponentsInChildren<Transform>()) t.gameObject.SendMessage("UpdateTracker");
        }

        public static void ResetDatabase()
        {
            Lua.ResetTables();
            LoadDatabase(instance != null ? instance.initialDatabase : null);
        }

        public static void StartConversation(string title, Transform actor, Transform conversant)
        {
            if (instance == null) Debug.LogWarning("Dialogue System: No Dialogue Manager to start conversation '" + title + "'.");
            else instance.StartConversation(title, actor, conversant);
        }

        public static void StopConversation()
        {
            if (instance != null) instance.StopConversation();
        }

        public static Sequencer PlaySequence(string sequence)
        {
            if (string.IsNullOrWhiteSpace(sequence)) return null;
            var go = new GameObject("Sequencer");
            if (instance != null) go.transform.SetParent(instance.transform);
            var sequencer = go.AddComponent<Sequencer>();
            sequencer.Play(sequence);
            return sequencer;
        }

        internal static void LoadDatabase(DialogueDatabase database)
        {
            if (database == null) return;
            foreach (var variable in database.variables)
            {
                if (DialogueLua.GetVariable(variable.Name).isNil) DialogueLua.SetVariable(variable.Name, variable.InitialValue);
            }
            foreach (var item in database.items)
            {
                if (DialogueLua.GetQuestField(item.Name, "Name").isNil) DialogueLua.SetQuestField(item.Name, "Name", item.Name);
                foreach (var field in item.fields)
                {
                    if (DialogueLua.GetQuestField(item.Name, field.title).isNil) DialogueLua.SetQuestField(item.Name, field.title, field.value);
                }
            }
        }
    }

    public class DialogueSystemController : MonoBehaviour
    {
        public DialogueDatabase initialDatabase;

        public event Action initializationComplete;

        internal Conversation _conversation;
        private Transform _actor;
        private Transform _conversant;
        private Sequencer _sequencer;

        protected virtual void Awake()
        {
            if (DialogueManager._instance != null && DialogueManager._instance != this)
            {
                Destroy(gameObject);
                return;
            }
            DialogueManager._instance = this;
            DontDestroyOnLoad(gameObject);
            if (File.Exists(DialogueManager.LanguageFile)) I2.Loc.LocalizationManager.CurrentLanguageCode = File.ReadAllText(DialogueManager.LanguageFile);
            Lua.ResetTables();
        }

        protected virtual void Start()
        {
            if (DialogueManager._instance != this) return;
            DialogueManager.LoadDatabase(initialDatabase);
            initializationComplete?.Invoke();
        }

        protected virtual void OnDestroy()
        {
            if (DialogueManager._instance == this) DialogueManager._instance = null;
        }

        internal void StartConversation(string title, Transform actor, Transform conversant)
        {
            var conversation = initialDatabase != null ? initialDatabase.conversations.Find(c => c.Title == title) : null;
            if (conversation == null)
            {
                Debug.LogWarning("Dialogue System: Conversation '" + title + "' not found in database.");
                return;
            }
            if (_conversation != null) return;
            _conversation = conversation;
            _actor = actor;
            _conversant = conversant;
            SendToParticipants("OnConversationStart");
            StartCoroutine(Play(conversation));
        }

        private IEnumerator Play(Conversation conversation)
        {
            var entry = conversation.dialogueEntries.Find(e =>
                string.IsNullOrWhiteSpace(e.conditionsString) || Lua.Run("return " + e.conditionsString).asBool);
            if (entry != null)
            {
                Lua.Run(entry.userScript);
                _sequencer = DialogueManager.PlaySequence(entry.Sequence);
                while (_sequencer != null) yield return null;
            }
            if (_conversation == conversation) StopConversation();
        }

        internal void StopConversation()
        {
            if (_conversation == null) return;
            _conversation = null;
            if (_sequencer != null) Destroy(_sequencer.gameObject);
            _sequencer = null;
            SendToParticipants("OnConversationEnd");
        }

        private void SendToParticipants(string message)
        {
            var actorObject = _actor != null ? _actor.gameObject : null;
            var conversantObject = _conversant != null ? _conversant.gameObject : null;
            // With the default RequireReceiver option, Unity logs an error whenever one of these
            // objects has no method of that name. The library sends these messages without
            // requiring a receiver.
            gameObject.SendMessage(message, _actor);
            if (actorObject != null && actorObject != gameObject) actorObject.SendMessage(message, _actor);
            if (conversantObject != null && conversantObject != gameObject && conversantObject != actorObject) conversantObject.SendMessage(message, _actor);
        }
    }
}

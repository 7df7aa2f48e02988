// Stand-in for the Pixel Crushers Dialogue System's sequencer, not that library.
// A sequence is "Command(arg, arg); Command2()"; each command runs as the component SequencerCommand<Command>.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class Sequencer : MonoBehaviour
    {
        private static readonly Dictionary<string, Type> _commandTypes = new Dictionary<string, Type>();
        private readonly List<SequencerCommand> _commands = new List<SequencerCommand>();

        public bool isPlaying => _commands.Exists(c => c != null);

        internal void Play(string sequence)
        {
            foreach (Match match in Regex.Matches(sequence, @"(\w+)\s*\(([^)]*)\)"))
            {
                var name = match.Groups[1].Value;
                var type = FindCommandType(name);
                if (type == null)
                {
                    Debug.LogWarning("Dialogue System: Can't find a sequencer command named " + name + "().");
                    continue;
                }
                var args = match.Groups[2].Value.Trim();
                var parameters = args.Length == 0 ? new string[0] : args.Split(',');
                for (int i = 0; i < parameters.Length; i++) parameters[i] = parameters[i].Trim().Trim('"');
                var command = (SequencerCommand)gameObject.AddComponent(type);
                if (command == null) continue;
                command.parameters = parameters;
                _commands.Add(command);
            }
        }

        protected virtual void Update()
        {
            if (!isPlaying) Destroy(gameObject);
        }

        private static Type FindCommandType(string name)
        {
            if (_commandTypes.TryGetValue(name, out var found)) return found;
            var typeName = "SequencerCommand" + name;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var type in types)
                {
                    if (type != null && type.Name == typeName && typeof(SequencerCommand).IsAssignableFrom(type) && !type.IsAbstract)
                        return _commandTypes[name] = type;
                }
            }
            return null;
        }
    }

    public class SequencerCommand : MonoBehaviour
    {
        protected internal string[] parameters = new string[0];

        protected string GetParameter(int i, string defaultValue = null) =>
            parameters != null && i >= 0 && i < parameters.Length ? parameters[i] : defaultValue;

        protected void Stop()
        {
            Destroy(this);
        }
    }

    // SendMessage(method, arg, subject): the built-in command; sends method (with arg, if any) to the object named subject.
    public class SequencerCommandSendMessage : SequencerCommand
    {
        /// <summary>
        /// In the Dialogue System, the subject defaults to the speaker when it is omitted; here a
        /// missing subject only logs a warning and sends nothing.
        /// </summary>
        protected virtual void Start()
        {
            var subject = GameObject.Find(GetParameter(2, ""));
            if (subject == null) Debug.LogWarning("Dialogue System: SendMessage can't find subject '" + GetParameter(2) + "'.");
            else if (string.IsNullOrEmpty(GetParameter(1))) subject.SendMessage(GetParameter(0));
            else subject.SendMessage(GetParameter(0), GetParameter(1));
            Stop();
        }
    }
}

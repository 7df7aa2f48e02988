// Stand-in for the Pixel Crushers Dialogue System's database asset, not that library.
// The host fills it: variables with initial values, quests (items) with their fields, conversations whose entries all
// follow their start, each with its Lua conditions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class DialogueDatabase : ScriptableObject
    {
        public List<Variable> variables = new List<Variable>();
        public List<Item> items = new List<Item>();
        public List<Conversation> conversations = new List<Conversation>();
    }

    [Serializable]
    public class Variable
    {
        public string Name;
        public object InitialValue;
    }

    [Serializable]
    public class Item
    {
        public string Name;
        public List<Field> fields = new List<Field>();
    }

    [Serializable]
    public class Field
    {
        public string title;
        public string value;

        public Field() { }
        public Field(string title, string value) { this.title = title; this.value = value; }
    }

    [Serializable]
    public class Conversation
    {
        public string Title;
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();
    }

    [Serializable]
    public class DialogueEntry
    {
        public string conditionsString;
        public string userScript;
        public string Sequence;
    }
}

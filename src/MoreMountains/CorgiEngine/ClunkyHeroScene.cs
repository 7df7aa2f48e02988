using System;

namespace MoreMountains.CorgiEngine
{   
    /// <summary>
    /// A serializable class used to store all the progress of a given scene
    /// </summary>
    [Serializable]
    public class ClunkyHeroScene
    {
        /// <summary>
        /// Scene this progress belongs to; pickers compare it with the active scene name.
        /// </summary>
        public string SceneName;
        /// <summary>
        /// Each array is indexed by the ID set on the matching object in the scene; true means
        /// collected or defeated. Pickers treat an index past the end as not collected.
        /// </summary>
        public bool[] Coins;
        public bool[] Keys;
        public bool[] GenericItems;
        public bool[] QuestItems;
        public bool[] NonRespawningEnemies;
        public bool[] Chests;
        public bool[] Doors;
    }
}

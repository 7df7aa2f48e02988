// Stand-in for Pixel Crushers' common library (TagMask, TagMaskEvent), not that library.
using System;
using UnityEngine;

namespace PixelCrushers
{
    [Serializable]
    public class TagMask
    {
        public string[] tags = new string[0];

        public bool IsInTagMask(string tag) => tags == null || tags.Length == 0 || Array.IndexOf(tags, tag) >= 0;
    }

    public class TagMaskEvent : MonoBehaviour
    {
        public TagMask tagMask = new TagMask();

        protected bool IsInTagMask(string tag) => tagMask == null || tagMask.IsInTagMask(tag);
    }
}

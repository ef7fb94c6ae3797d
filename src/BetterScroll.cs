using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    /// <summary>
    /// ScrollRect that keeps a list of the items in its Content.
    /// </summary>
    public class BetterScroll : ScrollRect
    {
        private readonly List<Transform> mChildren = new List<Transform>();

        public void ChacheChildren()
        {
            mChildren.Clear();
            Transform container = content != null ? content : transform.Find("Content");
            for (int i = 0; i < container.childCount; i++)
            {
                mChildren.Add(container.GetChild(i));
            }
        }
    }
}

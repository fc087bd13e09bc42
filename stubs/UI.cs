// Stand-in for Unity's UI (UnityEngine.UI): texts, images and buttons with their click listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override Component Clone()
        {
            Button copy = (Button)base.Clone();
            // The copy drops every listener; Unity keeps inspector-set ones.
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> Calls = new List<Action>();

            public void AddListener(Action call) => Calls.Add(call);

            public void RemoveAllListeners() => Calls.Clear();

            public void Invoke()
            {
                foreach (Action call in Calls.ToArray())
                    call();
            }
        }
    }
}

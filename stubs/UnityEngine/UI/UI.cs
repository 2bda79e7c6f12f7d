// Stand-in for the Unity engine's UI: texts and buttons. A button is clicked by its host, which
// calls onClick.Invoke. It is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void RemoveAllListeners()
            {
                listeners.Clear();
            }

            // The listeners are taken before the first is called, so a change that one makes
            // counts from the next click.
            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                    call();
            }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

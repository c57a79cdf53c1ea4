// Stand-ins for the Unity plug-ins the scripts use: Animancer (states only, no clip sampling; the host
// sends clip events with SendMessage), TextMeshPro, Cinemachine, FIMSpace TailAnimator, and Unity UI's Button and EventSystems.
using System.Collections.Generic;
using UnityEngine;

namespace Animancer
{
    public enum FadeMode { FromStart }

    public class AnimancerState
    {
        public ClipTransition Transition;
        public float Parameter;
    }

    public class ClipTransition : Object
    {
        // The state made from this transition most recently.
        public AnimancerState State;
    }

    public class LinearMixerTransition : ClipTransition
    {
        public LinearMixerTransition Transition => this;
    }

    public class AnimancerComponent : MonoBehaviour
    {
        Dictionary<ClipTransition, AnimancerState> states;
        public AnimancerState CurrentState;

        // The layer's collection of states is kept on the component itself.
        public AnimancerComponent States => this;

        public AnimancerState GetOrCreate(ClipTransition transition)
        {
            states ??= new Dictionary<ClipTransition, AnimancerState>();
            if (!states.TryGetValue(transition, out var state))
                states[transition] = transition.State = state = new AnimancerState { Transition = transition };
            return state;
        }

        public AnimancerState Play(ClipTransition transition, float fadeDuration = 0, FadeMode mode = FadeMode.FromStart) =>
            CurrentState = GetOrCreate(transition);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Component
    {
        public Transform m_Follow, m_LookAt;
    }
}

namespace FIMSpace.FTail
{
    public class TailAnimator2 : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem { }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            System.Action listeners;
            public void AddListener(System.Action call) => listeners += call;
            // The host clicks the button through this.
            public void Invoke() => listeners?.Invoke();
        }
    }
}

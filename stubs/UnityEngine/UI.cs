// Stand-in for Unity's UI, event system and events: components that hold what the scripts set.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
    }

    public struct ColorBlock
    {
        public Color pressedColor;
        public override string ToString() { return "pressedColor " + pressedColor; }
    }

    public class Text : Behaviour
    {
        public Color color = new Color(0.2f, 0.2f, 0.2f);
    }

    public class Shadow : Behaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public GameObject firstSelectedGameObject;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

// Stand-in for Unity's UI button: the host invokes its click.
namespace UnityEngine.UI;

public class Button : Component
{
    public ButtonClickedEvent onClick = new();

    public class ButtonClickedEvent
    {
        event Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

// Stand-in for Unity's UI event system (UnityEngine.EventSystems: UIBehaviour, EventSystem,
// BaseEventData); own code, written from the game scripts' calls. There is no pointer raycasting:
// the host calls a script's pointer callbacks itself (EngineHost.Call(script, "OnPointerEnter",
// new object[] { null })) and clicks a Button with button.onClick.Invoke().
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components (Graphic, Selectable, EventSystem).</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>The scene's UI input dispatcher; the scripts only switch it on and off.</summary>
    public class EventSystem : UIBehaviour
    {
    }

    /// <summary>Data handed to an event callback (MainMenuEventTriggerCtrl.OnPointerEnter/Click/Exit).</summary>
    public class BaseEventData
    {
    }
}

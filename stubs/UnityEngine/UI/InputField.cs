// Stand-in for Unity's UnityEngine.UI.InputField: a text entry control (the game only keeps a reference to one).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
    }
}

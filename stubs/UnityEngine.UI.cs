// Stand-in for Unity's UI: a text on the screen is a plain field.
namespace UnityEngine.UI;

public class Text : Behaviour {
    public string text;
    public Color color;
}

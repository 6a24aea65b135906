// Stand-in for Unity's UI text.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    /// <summary>
    /// Starts null and keeps null here; Unity's Text starts and stays empty instead.
    /// </summary>
    string value;
    System.Action dirty;

    public string text
    {
        get => value;
        set
        {
            if (this.value == value) return;
            this.value = value;
            dirty?.Invoke();
        }
    }

    public void RegisterDirtyVerticesCallback(System.Action action) => dirty += action;
}

using UnityEngine;

/// <summary>
/// The notice popup. Its OK button hides it and, when a target was given, sends the method to it.
/// </summary>
public class ThongBao : MonoBehaviour
{
    public static ThongBao Instance;
    public tk2dTextMesh textInfo;
    private GameObject target;
    private string method;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowInfo(string text)
    {
        this.ShowInfo(text, null, null);
    }

    public void ShowInfo(string text, GameObject target, string method)
    {
        this.target = target;
        this.method = method;
        this.textInfo.text = text;
        this.gameObject.SetActive(true);
    }

    private void OK()
    {
        this.gameObject.SetActive(false);
        if (this.target != null)
        {
            this.target.SendMessage(this.method);
        }
    }
}

/*
 * Opens the url field in the platform browser whenever the UIButton on the same object is clicked;
 * the handler is registered in Start.
 */
using UnityEngine;

public class UIButtonClickURL : MonoBehaviour
{
    public string url;

    private UIButton uIButton;

    public void Start()
    {
        uIButton = GetComponent<UIButton>();
        EventDelegate.Add(uIButton.onClick, OnGoToURL);
    }

    private void OnGoToURL()
    {
        Application.OpenURL(url);
    }
}

/*
 * Keeps one GameUI as the shared Instance and lazily finds and caches its child "Camera" for UI
 * use.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{

	public static GameUI Instance { get; private set; }

    public Camera currentCamera;

    private void Awake()
    {
        if (Instance != null)
        {
            // Later copies destroy themselves, so Instance keeps pointing at the first one.
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
    }


    public Camera GetUiCamera
    {
        get
        {
            if (currentCamera == null)
            {
                // The lookup runs only while currentCamera is null.
                currentCamera = Instance.transform.Find("Camera").GetComponent<Camera>();
            }
            return currentCamera;
        }
    }

}

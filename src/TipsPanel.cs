/*
 * A UI tip panel is created under a canvas by GetPanel and shown with ShowPanel. Any key press or
 * touch closes it, which hides it, runs the optional callback and destroys it.
 */
using UnityEngine;
using System;

public class TipsPanel : MonoBehaviour
{
    Action closeCallback;

    void Update()
    {
        if (Input.anyKeyDown || Input.touchCount > 0)
        {
            ClosePanel();
        }
    }

    void ClosePanel()
    {
        gameObject.SetActive(false);
        if (closeCallback != null)
        {
            closeCallback();
        }
        // Destroy takes effect at the end of the frame, so the callback can still use the panel.
        Destroy(gameObject);
    }

    public void ShowPanel(Action closeCallback = null)
    {
        this.closeCallback = closeCallback;
        gameObject.SetActive(true);
    }

    public static TipsPanel GetPanel(GameObject tipsPanelPrefab, Canvas canvas)
    {
        return Instantiate(tipsPanelPrefab, canvas.transform).GetComponent<TipsPanel>();
    }
}

/*
 * Shows itself with a callback that ClosePanel runs after hiding. A new ShowPanel replaces the
 * callback, and it is never cleared, so closing twice runs it twice.
 */
using UnityEngine;

public class SkinPanel : MonoBehaviour
{
    [SerializeField] private SkinItem[] ballSkins;
    [SerializeField] private SkinItem[] stageSkins;

    private System.Action closeCallback;

    public SkinItem[] BallSkins { get { return ballSkins; } }
    public SkinItem[] StageSkins { get { return stageSkins; } }

    public void ShowPanel(System.Action closeCallback)
    {
        this.closeCallback = closeCallback;
        gameObject.SetActive(true);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
        if (closeCallback != null)
        {
            closeCallback();
        }
    }
}

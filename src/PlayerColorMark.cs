/*
 * Applies the chosen MarkInfo's material to the player renderer on Awake and on every ColorMark
 * assignment. MarkInfo also exposes that material's colour for effects to reuse.
 */
using UnityEngine;

public class PlayerColorMark : MonoBehaviour
{
    [SerializeField]
    Renderer playerRenderer;

    [SerializeField]
    MarkInfo colorMark;

    void Awake()
    {
        UpdatePlayerColor();
    }

    public MarkInfo ColorMark
    {
        get { return colorMark; }
        set
        {
            colorMark = value;
            UpdatePlayerColor();
        }
    }

    void UpdatePlayerColor()
    {
        playerRenderer.material = colorMark.playerMat;
    }

    [System.Serializable]
    public class MarkInfo
    {
        [SerializeField]
        public string colorMark;

        [SerializeField]
        public Material playerMat;

        [SerializeField]
        string playerMatColorName = "_EmissionColor";

        /// <summary>
        /// Reads the colour from the material on each access, using the _EmissionColor property by
        /// default.
        /// </summary>
        public Color PlayerMatColor { get { return playerMat.GetColor(playerMatColorName); } }
        
    }
}

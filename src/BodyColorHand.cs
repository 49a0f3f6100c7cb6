/*
 * Sets _BaseColor on one material slot of the body renderer, either from a Color or from an
 * HTML-style color string that is parsed first.
 */
using UnityEngine;

public class BodyColorHand : MonoBehaviour
{

    [SerializeField] MeshRenderer bodyRenderer;
    [SerializeField] int materialIndex = 0;

    public void ChangeColor(Color color)
    {
        if (bodyRenderer)
        {
            bodyRenderer.sharedMaterials[materialIndex].SetColor("_BaseColor", color);
        }
    }

    public void ChangeColor(string hexColor)
    {
        // For example, "#FF0000" parses to red; text that fails to parse logs an error and leaves
        // the material unchanged.
        if (!ColorUtility.TryParseHtmlString(hexColor, out Color color))
        {
            Debug.LogError("颜色转换失败:" + hexColor);
            return;
        }
        ChangeColor(color);
    }


}

/*
 * Passes mouse enter and exit on this object's collider to the shared TooltipController, showing
 * tooltipMessage or, if that is empty, the object's tag.
 */
using UnityEngine;

public class TooltipObject : MonoBehaviour
{
    [Header("Texto a mostrar")]
    public string tooltipMessage = "";

    private void OnMouseEnter()
    {
        if (TooltipController.Instance != null)
        {
            string mensaje = string.IsNullOrEmpty(tooltipMessage)
                ? gameObject.tag
                : tooltipMessage;

            TooltipController.Instance.ShowTooltip(mensaje, transform);
        }
    }

    private void OnMouseExit()
    {
        if (TooltipController.Instance != null)
            TooltipController.Instance.HideTooltip();
    }
}

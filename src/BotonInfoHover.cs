/*
 * Shows an info panel while the pointer hovers this element and hides it when the pointer leaves,
 * choosing among the panel controller's three texts by a string.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BotonInfoHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public PanelInfoController panelController;
    public string tipoSimulador;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Any other value, including a different letter case, shows nothing, but leaving still
        // calls OcultarInfo.
        switch (tipoSimulador)
        {
            case "Densidad": panelController.MostrarInfoDensidad(); break;
            case "Viscosidad": panelController.MostrarInfoViscosidad(); break;
            case "Seguridad": panelController.MostrarInfoSeguridad(); break;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        panelController.OcultarInfo();
    }
}

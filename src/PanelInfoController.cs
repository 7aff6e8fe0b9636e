/*
 * Drives one shared info panel that hover buttons fill with a simulator description. Each Mostrar
 * method clears the title, sets a fixed description, moves the panel by its anchored position and
 * then activates it. OcultarInfo hides it, and it starts hidden at Start.
 */
using UnityEngine;
using TMPro;

public class PanelInfoController : MonoBehaviour
{
    [Header("Referencias UI")]
    public GameObject panelInfo;
    public TextMeshProUGUI tituloText;
    public TextMeshProUGUI descripcionText;

    private void Start()
    {
        // panelInfo must be assigned here, as every method dereferences it without a check.
        panelInfo.SetActive(false);
    }

    public void MostrarInfoDensidad()
    {
        tituloText.text = "";
        descripcionText.text = "Explora cómo distintos objetos se comportan en líquidos según su densidad. Observa por qué algunos flotan y otros se hunden.";
        // The three methods share y 119 and differ only in x: -258, -62 and 137.
        panelInfo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-258, 119);
        panelInfo.SetActive(true);
    }

    public void MostrarInfoViscosidad()
    {
        tituloText.text = "";
        descripcionText.text = "Experimenta cómo diferentes líquidos frenan el movimiento de una esfera al caer. Entendé la resistencia interna de los fluidos.";
        panelInfo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-62, 119);
        panelInfo.SetActive(true);
    }

    public void MostrarInfoSeguridad()
    {
        tituloText.text = "";
        descripcionText.text = "Aprende las reglas básicas para trabajar en un laboratorio de forma segura y prevenir accidentes.";
        panelInfo.GetComponent<RectTransform>().anchoredPosition = new Vector2(137, 119);
        panelInfo.SetActive(true);
    }

    public void OcultarInfo()
    {
        panelInfo.SetActive(false);
    }
}

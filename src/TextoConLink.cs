/*
 * Opens the ID of a clicked TextMeshPro link as a URL, hit-testing the click with the main camera
 * cached in Awake.
 */
using UnityEngine;
using TMPro;

public class TextoConLink : MonoBehaviour
{
    private TextMeshProUGUI texto;
    private Camera camara; // se inicializa en Awake()

    void Awake()
    {
        texto = GetComponent<TextMeshProUGUI>();
        camara = Camera.main;

        if (texto == null)
            Debug.LogError("⚠️ No se encontró TextMeshProUGUI en el objeto " + gameObject.name);
    }

    void Update()
    {
        if (texto == null || camara == null)
            return; // Evita error si no está listo

        if (Input.GetMouseButtonDown(0))
        {
            // Returns -1 when the click misses every link, otherwise an index into
            // textInfo.linkInfo.
            int linkIndex = TMP_TextUtilities.FindIntersectingLink(texto, Input.mousePosition, camara);

            if (linkIndex != -1)
            {
                TMP_LinkInfo linkInfo = texto.textInfo.linkInfo[linkIndex];
                Application.OpenURL(linkInfo.GetLinkID());
            }
        }
    }
}

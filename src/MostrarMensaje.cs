/*
 * Shows a message on a background object for a set time, then hides it. Mostrar writes the text,
 * shows the background and restarts one timer coroutine whose end calls CerrarMensaje. A newer
 * message therefore replaces the older one's countdown. When the background carries a Button,
 * clicking it also closes the message.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class MostrarMensaje : MonoBehaviour
{
    public GameObject fondoMensaje;
    public TextMeshProUGUI textoUI;

    private Coroutine mensajeCoroutine;

    private void Start()
    {
        ConectarBoton();
        // Hiding is skipped when another script already called Mostrar before Start ran.
        if (mensajeCoroutine == null) fondoMensaje.SetActive(false);
    }

    public void Mostrar(string mensaje, float duracion = 5f)
    {
        if (textoUI != null) textoUI.text = mensaje;

        if (fondoMensaje != null)
        {
            ConectarBoton();
            fondoMensaje.SetActive(true);
        }

        // Stopping the previous timer gives each message its full duration; otherwise an older
        // timer could close the new message early.
        if (mensajeCoroutine != null) StopCoroutine(mensajeCoroutine);
        mensajeCoroutine = StartCoroutine(EsconderDespuesDeTiempo(duracion));
    }

    private IEnumerator EsconderDespuesDeTiempo(float segundos)
    {
        yield return new WaitForSeconds(segundos);
        CerrarMensaje();
    }

    public void CerrarMensaje()
    {
        // A null reference is skipped, and the background is hidden either way.
        if (mensajeCoroutine != null) StopCoroutine(mensajeCoroutine);
        if (fondoMensaje != null) fondoMensaje.SetActive(false);
    }

    private void ConectarBoton()
    {
        if (fondoMensaje != null)
        {
            Button boton = fondoMensaje.GetComponent<Button>();
            // A single runtime listener is kept only when the Inspector gave the button no persistent
            // listeners.
            if (boton != null && boton.onClick.GetPersistentEventCount() == 0)
            {
                boton.onClick.RemoveListener(CerrarMensaje);
                boton.onClick.AddListener(CerrarMensaje);
            }
        }
    }
}

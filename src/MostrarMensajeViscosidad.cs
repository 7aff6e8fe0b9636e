/*
 * Shows a message on a background object and hides it after a chosen number of seconds, or earlier
 * when its Button is clicked. Each Mostrar call sets the text, activates the background and starts
 * a fresh timer that ends in CerrarMensaje, cancelling any timer still running.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class MostrarMensajeViscosidad : MonoBehaviour
{
    public GameObject fondoMensaje;
    public TextMeshProUGUI textoUI;

    private Coroutine mensajeCoroutine;

    private void Start()
    {
        ConectarBoton();
        // The background starts hidden, unless Mostrar already ran, and appears only through Mostrar.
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

        // Without this stop, a message shown 3 seconds into a 5-second timer would close after 2
        // seconds.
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
        if (mensajeCoroutine != null) StopCoroutine(mensajeCoroutine);
        if (fondoMensaje != null) fondoMensaje.SetActive(false);
    }

    private void ConectarBoton()
    {
        if (fondoMensaje != null)
        {
            Button boton = fondoMensaje.GetComponent<Button>();
            if (boton != null && boton.onClick.GetPersistentEventCount() == 0)
            {
                // Removing before adding keeps one CerrarMensaje listener, even though this runs
                // at Start and on every Mostrar; buttons with Inspector listeners are left
                // untouched.
                boton.onClick.RemoveListener(CerrarMensaje);
                boton.onClick.AddListener(CerrarMensaje);
            }
        }
    }
}

/*
 * Controls a draggable object that stops inside liquid triggers and shows an explanation for each
 * liquid. Pressing on it makes its Rigidbody2D dynamic. Entering an Aceite, Agua or Miel trigger
 * records the liquid, zeroes velocity, switches to kinematic and makes that liquid's floor
 * collider solid. Leaving the liquid, or the matching subsoil trigger, turns the floor back into a
 * trigger or solid again as shown below. Descongelar lets a dragging component make it dynamic.
 */
using UnityEngine;

public class corcho : MonoBehaviour, IDescongelable
{
    public GameObject pisoAceite;
    public GameObject pisoAgua;
    public GameObject pisoMiel;

    public MostrarMensaje mensajeController;

    private Rigidbody2D rb;
    private bool arrastrando = false;

    /// <summary>
    /// Tag of the liquid the object is inside, or empty outside any; OnMouseUp uses it to decide
    /// whether to hold the object still.
    /// </summary>
    private string liquidoActual = "";

    private bool mensajeAceiteMostrado = false;
    private bool mensajeAguaMostrado = false;
    private bool mensajeMielMostrado = false;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        // The check is case-sensitive on the GameObject's name.
        if (gameObject.name.Contains("Corcho"))
        {
            rb.freezeRotation = true;
        }
    }

    void Update()
    {
        // While held, this forces the body back to dynamic, since entering a liquid mid-drag
        // switches it to kinematic.
        if (arrastrando && rb.bodyType != RigidbodyType2D.Dynamic)
        {
            rb.bodyType = RigidbodyType2D.Dynamic;
        }
    }

    void OnMouseDown()
    {
        arrastrando = true;
        rb.bodyType = RigidbodyType2D.Dynamic;
    }

    void OnMouseUp()
    {
        arrastrando = false;

        // Released inside a liquid, the object is stopped and made kinematic so it stays where
        // dropped; released outside, it stays dynamic and falls.
        if (!string.IsNullOrEmpty(liquidoActual))
        {
            rb.linearVelocity = Vector2.zero;
            rb.bodyType = RigidbodyType2D.Kinematic;
        }
        else
        {
            rb.bodyType = RigidbodyType2D.Dynamic;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Aceite") || other.CompareTag("Agua") || other.CompareTag("Miel"))
        {
            liquidoActual = other.tag;
            // Passing false sets isTrigger off, turning that liquid's floor into a solid collider.
            ActivarPiso(liquidoActual, false);

            rb.linearVelocity = Vector2.zero;
            rb.bodyType = RigidbodyType2D.Kinematic;

            if (mensajeController != null)
            {
                if (other.CompareTag("Aceite"))
                {
                    mensajeController.Mostrar("Flota ya que el aceite también es más denso que el corcho, ejerciendo suficiente empuje.", 5f);
                    mensajeAceiteMostrado = true;
                }
                else if (other.CompareTag("Agua"))
                {
                    mensajeController.Mostrar("Flota porque su densidad es menor a la del agua, generando un empuje mayor que su peso.", 5f);
                    mensajeAguaMostrado = true;
                }
                else if (other.CompareTag("Miel"))
                {
                    mensajeController.Mostrar("Flota más en la miel porque su densidad es mucho mayor, aumentando mucho la resistencia a hundirse.", 5f);
                    mensajeMielMostrado = true;
                }
            }
        }

        // Entering a subsoil trigger sets its floor back to a trigger so the floor can be passed.
        if (other.CompareTag("Subsuelo") || other.CompareTag("SubsueloAgua") || other.CompareTag("SubsueloMiel"))
        {
            ActivarPisoDesdeSubsuelo(other.tag, true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Aceite") || other.CompareTag("Agua") || other.CompareTag("Miel"))
        {
            ActivarPiso(other.tag, true);
            liquidoActual = "";
        }

        // The floor turns solid again only when the exited subsoil matches the current liquid;
        // leaving SubsueloAgua with liquidoActual Agua sets pisoAgua solid, but with liquidoActual
        // empty nothing changes.
        if ((other.CompareTag("Subsuelo") && liquidoActual == "Aceite") ||
            (other.CompareTag("SubsueloAgua") && liquidoActual == "Agua") ||
            (other.CompareTag("SubsueloMiel") && liquidoActual == "Miel"))
        {
            ActivarPisoDesdeSubsuelo(other.tag, false);
        }
    }

    private void ActivarPiso(string tag, bool activar)
    {
        switch (tag)
        {
            // A null floor is skipped, but an assigned floor must carry a Collider2D.
            case "Aceite": if (pisoAceite != null) pisoAceite.GetComponent<Collider2D>().isTrigger = activar; break;
            case "Agua": if (pisoAgua != null) pisoAgua.GetComponent<Collider2D>().isTrigger = activar; break;
            case "Miel": if (pisoMiel != null) pisoMiel.GetComponent<Collider2D>().isTrigger = activar; break;
        }
    }

    private void ActivarPisoDesdeSubsuelo(string tagSubsuelo, bool activar)
    {
        switch (tagSubsuelo)
        {
            // The unsuffixed Subsuelo tag pairs with the Aceite floor.
            case "Subsuelo": if (pisoAceite != null) pisoAceite.GetComponent<Collider2D>().isTrigger = activar; break;
            case "SubsueloAgua": if (pisoAgua != null) pisoAgua.GetComponent<Collider2D>().isTrigger = activar; break;
            case "SubsueloMiel": if (pisoMiel != null) pisoMiel.GetComponent<Collider2D>().isTrigger = activar; break;
        }
    }

    /// <summary>
    /// Has effect only after Start has cached rb.
    /// </summary>
    public void Descongelar()
    {
        if (rb != null)
            rb.bodyType = RigidbodyType2D.Dynamic;
    }
}

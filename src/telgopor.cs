/*
 * Controls a 2D body that stops on touching a liquid trigger tagged Aceite, Agua or Miel, shows a
 * matching message, and switches that liquid's floor collider between solid and trigger. Entering
 * a liquid makes the body kinematic and the floor solid, and leaving sets the floor back to
 * trigger and the body to dynamic. Subsuelo triggers turn the matching floor into a trigger on
 * entry, and back to solid on exit only while the body is still in that liquid.
 */
using UnityEngine;

public class telgopor : MonoBehaviour, IDescongelable
{
    public GameObject pisoAceite;
    public GameObject pisoAgua;
    public GameObject pisoMiel;

    public MostrarMensaje mensajeController;

    private Rigidbody2D rb;
    private bool arrastrando = false;
    /// <summary>
    /// Tag of the liquid currently entered, or empty when none. OnMouseUp and the subsuelo exit
    /// check read it.
    /// </summary>
    private string liquidoActual = "";

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.freezeRotation = true;
    }

    void Update()
    {
        // Mientras se arrastra → dinámico
        if (arrastrando)
        {
            // Forced every frame while the mouse is held, so a kinematic switch from entering a
            // liquid mid-drag lasts only until this runs.
            rb.bodyType = RigidbodyType2D.Dynamic;
        }
    }

    // --- Eventos de arrastre ---
    void OnMouseDown()
    {
        arrastrando = true;
        rb.bodyType = RigidbodyType2D.Dynamic;
    }

    void OnMouseUp()
    {
        arrastrando = false;
        if (!string.IsNullOrEmpty(liquidoActual))
        {
            // Inside a liquid, velocity is cleared on release so no drag momentum carries over,
            // and the body is still left dynamic.
            rb.linearVelocity = Vector2.zero;
            rb.bodyType = RigidbodyType2D.Dynamic;
        }
        else
        {
            rb.bodyType = RigidbodyType2D.Dynamic; // cae libremente
        }
    }

    // --- Detección de líquidos ---
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Aceite") || other.CompareTag("Agua") || other.CompareTag("Miel"))
        {
            // Only one liquid is tracked, so entering a second one overwrites the first.
            liquidoActual = other.tag;
            // Passing false makes the floor collider solid, so the body rests on it.
            ActivarPiso(liquidoActual, false);

            // Detener la caída y hacerlo cinemático
            rb.linearVelocity = Vector2.zero;
            // A kinematic body ignores gravity and stays where it met the liquid.
            rb.bodyType = RigidbodyType2D.Kinematic;

            if (mensajeController != null)
            {
                if (other.CompareTag("Aceite"))
                    mensajeController.Mostrar("El telgopor flota con facilidad en el aceite, ya que su densidad es mucho menor.", 5f);
                else if (other.CompareTag("Agua"))
                    mensajeController.Mostrar("El telgopor flota en el agua porque es extremadamente liviano comparado con este líquido.", 5f);
                else if (other.CompareTag("Miel"))
                    mensajeController.Mostrar("El telgopor queda sostenido casi en la superficie de la miel debido a la enorme diferencia de densidad.", 5f);
            }
        }

        // Checked separately from the liquid branch. Subsuelo opens the Aceite floor, SubsueloAgua
        // the Agua floor and SubsueloMiel the Miel floor.
        if (other.CompareTag("Subsuelo"))
        {
            ActivarPisoDesdeSubsuelo("Subsuelo", true);
        }
        else if (other.CompareTag("SubsueloAgua"))
        {
            ActivarPisoDesdeSubsuelo("SubsueloAgua", true);
        }
        else if (other.CompareTag("SubsueloMiel"))
        {
            ActivarPisoDesdeSubsuelo("SubsueloMiel", true);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Aceite") || other.CompareTag("Agua") || other.CompareTag("Miel"))
        {
            ActivarPiso(other.tag, true);
            liquidoActual = "";
            rb.bodyType = RigidbodyType2D.Dynamic; // vuelve a caer
        }

        // Runs after liquidoActual may have been cleared above. For example, leaving SubsueloAgua
        // while liquidoActual is Agua makes pisoAgua solid again.
        if ((other.CompareTag("Subsuelo") && liquidoActual == "Aceite") ||
            (other.CompareTag("SubsueloAgua") && liquidoActual == "Agua") ||
            (other.CompareTag("SubsueloMiel") && liquidoActual == "Miel"))
        {
            ActivarPisoDesdeSubsuelo(other.tag, false);
        }
    }

    // --- Activar o desactivar piso correspondiente ---
    void ActivarPiso(string tag, bool activar)
    {
        // Unmatched tags do nothing, and each assigned floor object must carry a Collider2D.
        switch (tag)
        {
            case "Aceite":
                if (pisoAceite != null) pisoAceite.GetComponent<Collider2D>().isTrigger = activar;
                break;
            case "Agua":
                if (pisoAgua != null) pisoAgua.GetComponent<Collider2D>().isTrigger = activar;
                break;
            case "Miel":
                if (pisoMiel != null) pisoMiel.GetComponent<Collider2D>().isTrigger = activar;
                break;
        }
    }

    // --- Activar piso desde subsuelo ---
    void ActivarPisoDesdeSubsuelo(string tagSubsuelo, bool activar)
    {
        switch (tagSubsuelo)
        {
            case "Subsuelo":
                if (pisoAceite != null) pisoAceite.GetComponent<Collider2D>().isTrigger = activar;
                break;
            case "SubsueloAgua":
                if (pisoAgua != null) pisoAgua.GetComponent<Collider2D>().isTrigger = activar;
                break;
            case "SubsueloMiel":
                if (pisoMiel != null) pisoMiel.GetComponent<Collider2D>().isTrigger = activar;
                break;
        }
    }

    public void Descongelar()
    {
        // rb is null before Start, so a call before then is ignored.
        if (rb != null)
        {
            rb.bodyType = RigidbodyType2D.Dynamic;
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

public class VidaUI : MonoBehaviour
{
    public Image[] corazones; // Asignar los 5 corazones desde la escena
    public Sprite corazonLleno;
    public Sprite corazonVacio;

    void Start()
    {
        // Asegurarnos de que GameManager ya esté inicializado
        if (GameManagerVida.instance != null)
        {
            // Fills hearts right away when the manager already exists.
            ActualizarUI(GameManagerVida.instance.vidas);
        }
        else
        {
            // Si aún no existe, usar un pequeño retraso con Coroutine
            StartCoroutine(EsperarGameManager());
        }
    }

    System.Collections.IEnumerator EsperarGameManager()
    {
        // Esperar hasta que GameManager esté listo
        yield return new WaitUntil(() => GameManagerVida.instance != null);
        ActualizarUI(GameManagerVida.instance.vidas);
    }

    public void ActualizarUI(int vidas)
    {
        if (corazones == null || corazones.Length == 0)
        {
            return;
        }

        for (int i = 0; i < corazones.Length; i++)
        {
            if (corazones[i] != null) // Evitar referencias nulas
            {
                // Hearts with index below vidas are full; with 3 lives and 5 hearts, 0-2 are full
                // and 3-4 empty. Negative lives empty all.
                corazones[i].sprite = (i < vidas) ? corazonLleno : corazonVacio;
            }
        }
    }
}

/*
 * Drives the game from text commands. Iniciar clears the engine, hooks Escenas.Construir to the
 * scene-loaded event and loads Menu. Ejecutar turns each line into a scene load, a pointer move, a
 * button press or release, some waiting frames, a UI event or a dump of the active objects. Down,
 * up and wait advance frames themselves, and load does so through Construir.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: it starts the game and passes a player's commands to it.
/// </summary>
public static class Juego
{
    static readonly string[] escenas = { "Menu", "Densidad", "Viscosidad", "Seguridad" };

    /// <summary>Starts the game anew in the scene "Menu".</summary>
    public static void Iniciar()
    {
        Engine.Reset();
        // Removing first keeps a second Iniciar from hooking Construir twice, which would build
        // every scene twice.
        SceneManager.sceneLoaded -= Escenas.Construir;
        SceneManager.sceneLoaded += Escenas.Construir;
        SceneManager.LoadScene("Menu");
    }

    /// <summary>Runs one command: load, mouse, down, up, wait, click, enter, exit or show.</summary>
    public static void Ejecutar(string linea)
    {
        string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return;
        // Only two-word commands name an object, and Find sees active objects only.
        GameObject objeto = p.Length == 2 ? GameObject.Find(p[1]) : null;
        switch (p[0], p.Length)
        {
            case ("load", 2) when escenas.Contains(p[1]):
                SceneManager.LoadScene(p[1]);
                break;
            // World units become screen pixels through the main camera; with it at the origin,
            // mouse 1 2 gives (1060, 740).
            case ("mouse", 3) when Numero(p[1], out float x) && Numero(p[2], out float y):
                Engine.PointAt(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
                break;
            case ("down", 1):
                // The press comes before the frame, so that frame sees it and clears it at its
                // end.
                Engine.Press();
                Engine.Frame();
                break;
            case ("up", 1):
                Engine.Release();
                Engine.Frame();
                break;
            case ("wait", 2) when Numero(p[1], out float segundos):
                // For example, wait 1 runs 1 / 0.02 = 50 frames, and a negative time runs none.
                for (int i = (int)Math.Round(segundos / Engine.FrameStep); i > 0; i--) Engine.Frame();
                break;
            // A missing object, or one without the component, fails the guard and falls through to
            // default.
            case ("click", 2) when objeto?.GetComponent<Button>() is Button boton:
                boton.onClick.Invoke();
                break;
            case ("enter", 2) when objeto?.GetComponent<IPointerEnterHandler>() is IPointerEnterHandler entrada:
                entrada.OnPointerEnter(new PointerEventData());
                break;
            case ("exit", 2) when objeto?.GetComponent<IPointerExitHandler>() is IPointerExitHandler salida:
                salida.OnPointerExit(new PointerEventData());
                break;
            case ("show", 1):
                foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) Console.WriteLine(Describir(t));
                break;
            default:
                // A two-word load, click, enter or exit whose guard failed reports its missing
                // target, as load Foo does; any other line is called unknown.
                Console.WriteLine(p.Length == 2 && p[0] is "load" or "click" or "enter" or "exit"
                    ? $"No hay {p[1]} para '{p[0]}' aquí" : $"Comando desconocido: {linea}");
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes 1.5 parse the same on any locale.
    /// </summary>
    static bool Numero(string texto, out float valor) =>
        float.TryParse(texto, NumberStyles.Float, CultureInfo.InvariantCulture, out valor);

    /// <summary>
    /// One line per object: name, position and scale, then one part for each listed component it
    /// has.
    /// </summary>
    static string Describir(Transform t)
    {
        GameObject g = t.gameObject;
        string s = $"{g.name} pos {t.position} escala {t.localScale}";
        if (t is RectTransform rect) s += $" | anclado {rect.anchoredPosition}";
        if (g.GetComponent<TMP_Text>() is TMP_Text texto) s += $" | texto \"{texto.text}\"";
        if (g.GetComponent<Image>() is Image imagen) s += $" | sprite {imagen.sprite?.name}";
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sr) s += $" | color {sr.color}";
        if (g.GetComponent<Rigidbody2D>() is Rigidbody2D rb) s += $" | {rb.bodyType} vel {rb.linearVelocity}";
        if (g.GetComponent<Collider2D>() is Collider2D c) s += c.isTrigger ? " | trigger" : " | sólido";
        if (g.GetComponent<CanvasGroup>() is CanvasGroup grupo) s += $" | alpha {grupo.alpha:F2}";
        if (g.GetComponent<Animator>() is Animator animador) s += $" | Abierto {animador.GetBool("Abierto")}";
        return s;
    }
}

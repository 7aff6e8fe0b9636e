/*
 * Turns a loaded scene's name into its objects and wires their components to each other through
 * public fields. Construir is hooked to the scene-loaded event. It makes the camera and canvas,
 * then calls the builder named after the scene. Every object comes from Objeto, so it starts
 * inactive and, unless asked otherwise, joins the porActivar queue. Construir switches that queue
 * on in creation order and runs one frame. The smaller helpers all build on Objeto, adding
 * colliders, bodies, rect transforms, texts or buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects and joins their fields, as the editor's scene files would: every
/// object is built inactive and switched on at the end, so Awake sees its fields set.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Order matters: index i names, tags and places a liquid at x = -4 + 4i, so Aceite is at -4,
    /// Agua at 0 and Miel at 4, and the floors in pisos follow the same order.
    /// </summary>
    static readonly string[] liquidos = { "Aceite", "Agua", "Miel" };
    /// <summary>
    /// Objects still to be switched on; made anew by each Construir, filled by Objeto and walked
    /// once at the end of Construir.
    /// </summary>
    static List<GameObject> porActivar;

    public static void Construir(Scene escena, LoadSceneMode modo)
    {
        porActivar = new List<GameObject>();
        // Tagged MainCamera so that Camera.main finds it; Juego uses that camera to turn world
        // points into screen points, and x and y at 0 centre the view on the origin.
        Objeto("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Transform canvas = UI("Canvas", null, 0, 0).transform;
        canvas.gameObject.AddComponent<Canvas>();
        // A scene name with no case here gets only the camera and the canvas.
        switch (escena.name)
        {
            case "Menu": Menu(canvas); break;
            case "Densidad": Densidad(canvas); break;
            case "Viscosidad": Viscosidad(canvas); break;
            case "Seguridad": Seguridad(canvas); break;
        }
        // Activation follows creation order, so each object's Awake runs after every field in the
        // scene is set and after the objects built before it. Objects made with activo false stay
        // off.
        foreach (GameObject go in porActivar) go.SetActive(true);
        Console.WriteLine("== Escena " + escena.name + " ==");
        Engine.Frame(); // el primer cuadro: Start antes de que el jugador actúe
    }

    static void Menu(Transform canvas)
    {
        GameObject panel = UI("PanelInfo", canvas, 0, 119);
        var info = Objeto("ControladorInfo", 0, 0).AddComponent<PanelInfoController>();
        info.panelInfo = panel;
        info.tituloText = Texto("TituloInfo", panel.transform, "Laboratorio virtual");
        info.descripcionText = Texto("DescripcionInfo", panel.transform, "");
        for (int i = 0; i < 3; i++)
        {
            string modulo = new[] { "Densidad", "Viscosidad", "Seguridad" }[i];
            // The buttons sit at x = -258, -58 and 142; each loads its module's scene on a click
            // and gives the same module name to the info panel on hover.
            var hover = BotonEscena("Boton" + modulo, canvas, -258 + 200 * i, 0, modulo).AddComponent<BotonInfoHover>();
            hover.panelController = info;
            hover.tipoSimulador = modulo;
        }
        // Placed in the world at (-3, -4), not under the canvas.
        GameObject creditos = Objeto("TextoCreditos", -3, -4);
        creditos.AddComponent<TextMeshProUGUI>().text =
            "Más sobre densidad en <link=\"https://es.wikipedia.org/wiki/Densidad\">Wikipedia</link>";
        creditos.AddComponent<TextoConLink>();
        GameObject musica = Objeto("Musica", 0, 0);
        musica.AddComponent<PersistentSingleton>();
        musica.AddComponent<audio>();
    }

    static void Densidad(Transform canvas)
    {
        var mensaje = Objeto("ControladorMensaje", 0, 0).AddComponent<MostrarMensaje>();
        // Panel writes its text straight into the controller's textoUI through out, and the
        // returned panel becomes fondoMensaje.
        mensaje.fondoMensaje = Panel(canvas, out mensaje.textoUI);
        // A solid floor from y = -5.4 to -5.0 and x = -9.6 to 9.6; the subsoils, Hierro and Bola
        // rest on its top at -5.0.
        Caja("Suelo", 0, -5.2f, 19.2f, 0.4f, false);
        var pisos = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            float x = -4 + 4 * i;
            // Each liquid is a trigger 3 wide, from y = -4.5 to -0.5, tagged with its own name.
            var tooltipLiquido = Caja(liquidos[i], x, -2.5f, 3, 4, true, liquidos[i]).AddComponent<TooltipObject>();
            if (i == 2) tooltipLiquido.tooltipMessage = "Miel: 1,42 g/cm³"; // los otros muestran su tag
            // A thin trigger near the top of each liquid, from y = -1.3 to -1.2, on the layer
            // Pisos that the arrastrar masks below ask for by the same name.
            pisos[i] = Caja("Piso" + liquidos[i], x, -1.25f, 3, 0.1f, true);
            pisos[i].layer = LayerMask.NameToLayer("Pisos");
            string subsuelo = new[] { "Subsuelo", "SubsueloAgua", "SubsueloMiel" }[i];
            // Subsoils fill y = -5.0 to -4.5, between the floor's top and the liquid's bottom; the
            // one under Aceite has the plain name Subsuelo.
            Caja(subsuelo, x, -4.75f, 3, 0.5f, true, subsuelo);
        }

        // Kinematic, so gravity leaves it where it is put, at (-7, 2) left of the liquids.
        GameObject objCorcho = Cuerpo("Corcho", -7, 2, 0.5f, RigidbodyType2D.Kinematic);
        objCorcho.AddComponent<arrastrar>().layerPisos = LayerMask.GetMask("Pisos");
        var scriptCorcho = objCorcho.AddComponent<corcho>();
        (scriptCorcho.pisoAceite, scriptCorcho.pisoAgua, scriptCorcho.pisoMiel) = (pisos[0], pisos[1], pisos[2]);
        scriptCorcho.mensajeController = mensaje;
        GameObject objTelgopor = Cuerpo("Telgopor", -7, 0.5f, 0.5f, RigidbodyType2D.Kinematic);
        objTelgopor.AddComponent<arrastrar>().layerPisos = LayerMask.GetMask("Pisos");
        var scriptTelgopor = objTelgopor.AddComponent<telgopor>();
        (scriptTelgopor.pisoAceite, scriptTelgopor.pisoAgua, scriptTelgopor.pisoMiel) = (pisos[0], pisos[1], pisos[2]);
        scriptTelgopor.mensajeController = mensaje;

        // Side 0.6 at y = -4.7 puts its bottom at -5.0, on the floor, so it starts at rest.
        GameObject hierro = Cuerpo("Hierro", 7, -4.7f, 0.6f, RigidbodyType2D.Dynamic, "Hierro");
        hierro.AddComponent<Densidad>();
        hierro.AddComponent<ArrastrarObjeto>();
        // Side 0.5 at y = -4.75 also puts its bottom at -5.0.
        GameObject bola = Cuerpo("Bola", 8.5f, -4.75f, 0.5f, RigidbodyType2D.Dynamic);
        bola.AddComponent<arrastrar>().layerPisos = LayerMask.GetMask("Pisos");
        bola.AddComponent<Densidad>().densidadObjeto = 1.2f; // entre el agua y la miel
        // A solid block tagged Aceite from y = -3.5 to -2.5; CorchoFlotante starts with its bottom
        // at -2.25 and, being dynamic, falls 0.25 onto it.
        Caja("BloqueAceite", -8, -3, 1.5f, 1, false, "Aceite");
        GameObject flotante = Cuerpo("CorchoFlotante", -8, -2, 0.5f, RigidbodyType2D.Dynamic);
        flotante.AddComponent<CorchoFlotante>();
        flotante.AddComponent<ArrastrarObjeto>();

        GameObject tooltip = UI("Tooltip", canvas, 0, 0);
        var controlador = Objeto("ControladorTooltip", 0, 0).AddComponent<TooltipController>();
        controlador.tooltipUI = tooltip;
        controlador.tooltipText = Texto("TextoTooltip", tooltip.transform, "");

        var menu = Objeto("Inventario", 0, 0).AddComponent<MenuDesplegable>();
        menu.animador = menu.gameObject.AddComponent<Animator>();
        // Fixed at the top left, (-800, 450); each click calls ToggleMenu.
        Boton("BotonInventario", canvas, -800, 450, menu.ToggleMenu);
        // The background and the three item buttons are built with activo false, so Construir
        // never switches them on and they start hidden.
        menu.fondoInventario = UI("FondoInventario", canvas, -800, 200, false);
        menu.fondoInventario.AddComponent<Image>();
        menu.botonCorcho = Boton("BotonCorcho", canvas, -800, 300, menu.ToggleCorcho, false);
        menu.botonBola = Boton("BotonBola", canvas, -800, 200, menu.ToggleBola, false);
        menu.botonHierro = Boton("BotonHierro", canvas, -800, 100, menu.ToggleHierro, false);
        (menu.corcho, menu.bola, menu.hierro) = (objCorcho, bola, hierro);
        foreach (GameObject go in new[] { objCorcho, bola, hierro }) go.AddComponent<EfectoActivacion>();
        BotonEscena("BotonVolver", canvas, 800, 450, "Menu");
    }

    static void Viscosidad(Transform canvas)
    {
        var mensaje = Objeto("ControladorMensaje", 0, 0).AddComponent<MostrarMensajeViscosidad>();
        mensaje.fondoMensaje = Panel(canvas, out mensaje.textoUI);
        // Here the liquids are 5 tall, from y = -4.0 to 1.0, so they reach down to the floor's
        // top.
        for (int i = 0; i < 3; i++) Caja(liquidos[i], -4 + 4 * i, -1.5f, 3, 5, true, liquidos[i]);
        // Floor from y = -4.5 to -4.0 on the layer Piso, a different name from the Pisos of
        // Densidad; the square's capaObstaculos asks for this one.
        Caja("Piso", 0, -4.25f, 19.2f, 0.5f, false).layer = LayerMask.NameToLayer("Piso");
        // The shelf's top is at 1.9, and the Bola with side 0.5 at y = 2.15 starts with its bottom
        // on it.
        Caja("Estante", -8, 1.8f, 1.5f, 0.2f, false);
        Cuerpo("Bola", -8, 2.15f, 0.5f, RigidbodyType2D.Dynamic).AddComponent<ViscosidadBola>().mensajeController = mensaje;
        // Side 0.6 at y = -3.7: bottom at -4.0, on the floor.
        Cuerpo("Bloque", 7, -3.7f, 0.6f, RigidbodyType2D.Dynamic).AddComponent<ArrastrarViscosidad>();
        // A null body type adds no Rigidbody2D at all, so this square has only its collider and
        // sprite.
        Cuerpo("Cuadrado", 7, 2, 0.5f, null).AddComponent<arrastrarCuadrado>().capaObstaculos = LayerMask.GetMask("Piso");
        BotonEscena("BotonVolver", canvas, 800, 450, "Menu");
    }

    static void Seguridad(Transform canvas)
    {
        // Built before Vidas, so it is switched on first and its Awake sets
        // GameManagerVida.instance before VidaUI wakes.
        Objeto("GameManager", 0, 0).AddComponent<GameManagerVida>();
        var vida = Objeto("Vidas", 0, 0).AddComponent<VidaUI>();
        vida.corazonLleno = new Sprite { name = "CorazonLleno" }; // imágenes en blanco
        vida.corazonVacio = new Sprite { name = "CorazonVacio" };
        // Five hearts, one for each of the five starting lives, at x = -600, -500, -400, -300 and
        // -200 along y = 450.
        vida.corazones = Enumerable.Range(1, 5)
            .Select(i => UI("Corazon" + i, canvas, -700 + 100 * i, 450).AddComponent<Image>()).ToArray();
        BotonEscena("BotonVolver", canvas, 800, 450, "Menu");
    }

    static GameObject Objeto(string nombre, float x, float y, string tag = "Untagged", bool activo = true)
    {
        // Switched off before any component is added, so no behaviour wakes while the caller is
        // still setting its fields; activo false keeps it out of porActivar for good.
        var go = new GameObject(nombre) { tag = tag };
        go.SetActive(false);
        go.transform.position = new Vector3(x, y, 0);
        if (activo) porActivar.Add(go);
        return go;
    }

    /// <summary>A still box, behind the objects that are dragged (z = 1).</summary>
    static GameObject Caja(string nombre, float x, float y, float ancho, float alto, bool trigger, string tag = "Untagged")
    {
        GameObject go = Objeto(nombre, x, y, tag);
        // With the camera at z = -10, the draggable objects at z = 0 are nearer to it than these
        // boxes, so the pointer picks them first.
        go.transform.position = new Vector3(x, y, 1);
        var caja = go.AddComponent<BoxCollider2D>();
        caja.size = new Vector2(ancho, alto);
        caja.isTrigger = trigger;
        return go;
    }

    /// <summary>A square object that can be dragged, with a body of that type where one is given.</summary>
    static GameObject Cuerpo(string nombre, float x, float y, float lado, RigidbodyType2D? tipo, string tag = "Untagged")
    {
        GameObject go = Objeto(nombre, x, y, tag);
        if (tipo is RigidbodyType2D t) go.AddComponent<Rigidbody2D>().bodyType = t;
        go.AddComponent<BoxCollider2D>().size = new Vector2(lado, lado);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject UI(string nombre, Transform padre, float x, float y, bool activo = true)
    {
        // Built at the origin and then given a RectTransform, which takes the Transform's place;
        // its anchoredPosition then places it relative to padre.
        GameObject go = Objeto(nombre, 0, 0, activo: activo);
        var rect = go.AddComponent<RectTransform>();
        rect.parent = padre;
        rect.anchoredPosition = new Vector2(x, y);
        return go;
    }

    static TextMeshProUGUI Texto(string nombre, Transform padre, string texto)
    {
        var t = UI(nombre, padre, 0, 0).AddComponent<TextMeshProUGUI>();
        t.text = texto;
        return t;
    }

    static GameObject Boton(string nombre, Transform canvas, float x, float y, UnityAction alClic, bool activo = true)
    {
        GameObject go = UI(nombre, canvas, x, y, activo);
        go.AddComponent<Button>().onClick.AddListener(alClic);
        return go;
    }

    static GameObject BotonEscena(string nombre, Transform canvas, float x, float y, string escena)
    {
        GameObject go = UI(nombre, canvas, x, y);
        var cambiar = go.AddComponent<CambiarEscena>();
        // The lambda keeps this button's scene name, so each button loads its own scene through
        // its CambiarEscena.
        go.AddComponent<Button>().onClick.AddListener(() => cambiar.IrAEscena(escena));
        return go;
    }

    /// <summary>The message panel: a button that hides it on a click, with its text.</summary>
    static GameObject Panel(Transform canvas, out TextMeshProUGUI texto)
    {
        // Shown at (0, 300) on the canvas, with the text as its child.
        GameObject fondo = UI("FondoMensaje", canvas, 0, 300);
        fondo.AddComponent<Button>();
        texto = Texto("TextoMensaje", fondo.transform, "");
        return fondo;
    }
}

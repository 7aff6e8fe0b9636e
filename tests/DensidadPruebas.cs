/*
 * Plays the Densidad scene through pointer commands and checks the results. It covers whether
 * objects float, sink or rest on a liquid's floor, how that floor's trigger flag follows them, and
 * how the message, tooltip and inventory react. Each test starts from a freshly loaded scene given
 * half a second to settle.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class DensidadPruebas : Partida
{
    public DensidadPruebas() => Jugar("load Densidad", "wait 0.5");

    [Fact]
    public void ElCorchoArrastradoAlAguaQuedaQuietoConSuPisoSolidoYSuMensaje()
    {
        // Dropped at (0, -0.7) in the water, the corcho must turn kinematic and stay put, PisoAgua
        // must become solid and the message must show; the message is gone four seconds later, and
        // lifting the corcho out reopens the floor.
        Arrastrar("-7 2", "0 -0.7");
        Jugar("wait 1");
        var rb = De<Rigidbody2D>("Corcho");
        Assert.Equal(RigidbodyType2D.Kinematic, rb.bodyType);
        Assert.Equal(-0.7f, rb.position.y, 3);
        Assert.False(De<Collider2D>("PisoAgua").isTrigger);
        Assert.Contains("densidad es menor a la del agua", De<TextMeshProUGUI>("TextoMensaje").text);
        Jugar("wait 4");
        Assert.False(Visible("FondoMensaje"));
        Arrastrar("0 -0.7", "0 2");
        Assert.True(De<Collider2D>("PisoAgua").isTrigger);
    }

    [Fact]
    public void ElCorchoSueltoFueraDeUnLiquidoCae()
    {
        // Released at y = 3 outside any liquid, it stays dynamic and falls below 2.9 within 0.2 s.
        Arrastrar("-7 2", "-7 3");
        Jugar("wait 0.2");
        var rb = De<Rigidbody2D>("Corcho");
        Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType);
        Assert.True(rb.position.y < 2.9f);
    }

    [Fact]
    public void SalirDeUnSubsueloCierraSoloElPisoDeSuLiquido()
    {
        // SendMessage calls the trigger handlers directly, so the enter and exit order is exact
        // and needs no physics step. Entering and leaving the collider held as subsueloAceite
        // opens PisoAceite but leaves PisoAgua open; PisoAgua closes only when SubsueloAgua is
        // left.
        GameObject corcho = GameObject.Find("Corcho");
        Collider2D subsueloAgua = De<Collider2D>("SubsueloAgua"), subsueloAceite = De<Collider2D>("Subsuelo");
        corcho.SendMessage("OnTriggerEnter2D", De<Collider2D>("Agua"));
        corcho.SendMessage("OnTriggerEnter2D", subsueloAgua);
        Assert.True(De<Collider2D>("PisoAgua").isTrigger);
        corcho.SendMessage("OnTriggerEnter2D", subsueloAceite);
        corcho.SendMessage("OnTriggerExit2D", subsueloAceite);
        Assert.True(De<Collider2D>("PisoAceite").isTrigger);
        corcho.SendMessage("OnTriggerExit2D", subsueloAgua);
        Assert.False(De<Collider2D>("PisoAgua").isTrigger);
    }

    [Fact]
    public void ElUltimoMensajeDecideCuandoSeOcultaYUnClicLoOculta()
    {
        var mensaje = De<MostrarMensaje>("ControladorMensaje");
        // The second message arrives 0.5 s into the first one's 1 s; at 1.2 s the text is still
        // the second, and a click on its background hides it at once.
        mensaje.Mostrar("primero", 1f);
        Jugar("wait 0.5");
        mensaje.Mostrar("segundo", 1f);
        Jugar("wait 0.7");
        Assert.Equal("segundo", De<TextMeshProUGUI>("TextoMensaje").text);
        Jugar("click FondoMensaje");
        Assert.False(Visible("FondoMensaje"));
    }

    [Fact]
    public void ElTelgoporSueltoEnLaMielQuedaDinamicoSobreSuPisoYAlSalirCae()
    {
        // In the miel the telgopor gets its message at once but stays dynamic, settling at -0.95
        // on PisoMiel rather than at the drop height of -0.7; carried out, the floor reopens and
        // it falls.
        Arrastrar("-7 0.5", "4 -0.7");
        Assert.Contains("telgopor queda sostenido", De<TextMeshProUGUI>("TextoMensaje").text);
        Jugar("wait 1");
        var rb = De<Rigidbody2D>("Telgopor");
        Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType);
        Assert.Equal(-0.95f, rb.position.y, 2);
        Arrastrar("4 -0.95", "7 1");
        Assert.True(De<Collider2D>("PisoMiel").isTrigger);
        Jugar("wait 0.3");
        Assert.True(rb.position.y < 0.8f);
    }

    [Fact]
    public void LaBolaSubeEnLaMielYSeHundeEnElAgua()
    {
        var rb = De<Rigidbody2D>("Bola");
        // The liquid sets the bola's gravity scale: -0.5 in the miel makes it rise, 1.5 in the
        // water makes it sink.
        Arrastrar("8.5 -4.75", "4 -3");
        Assert.Equal(-0.5f, rb.gravityScale);
        Arrastrar("4 -3", "0 -3");
        Assert.Equal(1.5f, rb.gravityScale);
    }

    [Fact]
    public void DensidadIgualSeHundeYUnTagDesconocidoCuentaComoAgua()
    {
        var rb = De<Rigidbody2D>("Bola");
        // A density of exactly 1 in water gives 1.5, so equal density sinks; at 0.95 the test
        // expects the spot at (0, -4.75) to act as water and give -0.5.
        De<Densidad>("Bola").densidadObjeto = 1f;
        Arrastrar("8.5 -4.75", "0 -3");
        Assert.Equal(1.5f, rb.gravityScale);
        De<Densidad>("Bola").densidadObjeto = 0.95f;
        Arrastrar("0 -3", "0 -4.75");
        Assert.Equal(-0.5f, rb.gravityScale);
    }

    [Fact]
    public void ElCorchoSobreAceiteSolidoSeCongelaYAlSepararseCae()
    {
        // Lifting the frozen corcho flotante clears every constraint and restores gravity 1, so it
        // drops below -0.1 within 0.1 s.
        var rb = De<Rigidbody2D>("CorchoFlotante");
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, rb.constraints);
        Assert.Equal(-2.25f, rb.position.y, 3);
        Arrastrar("-8 -2.25", "-8 0");
        Assert.Equal(RigidbodyConstraints2D.None, rb.constraints);
        Assert.Equal(1f, rb.gravityScale);
        Jugar("wait 0.1");
        Assert.True(rb.position.y < -0.1f);
    }

    [Fact]
    public void ArrastrarObjetoConservaElPuntoTomado()
    {
        // The hierro ends at (5, 2.3), not at the pointer's (5.2, 2.4): the gap between the
        // grabbed point and the object's position is kept through the drag.
        Jugar("mouse 7.2 -4.6", "down", "mouse 5.2 2.4", "wait 0.1");
        Assert.Equal(5f, GameObject.Find("Hierro").transform.position.x, 3);
        Assert.Equal(2.3f, GameObject.Find("Hierro").transform.position.y, 3);
    }

    [Fact]
    public void ArrastrarDescongelaYSeDetieneAntesDeUnPiso()
    {
        var rb = De<Rigidbody2D>("Corcho");
        Arrastrar("-7 2", "0 -0.7");
        // Pressing on the kinematic corcho makes it dynamic again; dragged toward (0, -3) it halts
        // at -0.93 before the floor.
        Jugar("down");
        Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType);
        Jugar("mouse 0 -3", "wait 0.1");
        Assert.Equal(-0.93f, rb.position.y, 3); // su borde, no su centro, queda antes del piso
        Jugar("mouse 1 -3", "wait 0.1");
        Assert.InRange(rb.position.y - 0.25f, -1.2f, -1.18f);
    }

    [Fact]
    public void ElInventarioAbreTrasLaAnimacionYCadaBotonAlternaSuObjeto()
    {
        // The Abierto flag is set on the click, but the buttons appear only between 0.4 and 0.5 s
        // later; each click on BotonCorcho then toggles the corcho.
        Jugar("click BotonInventario");
        Assert.True(De<Animator>("Inventario").GetBool("Abierto"));
        Jugar("wait 0.4");
        Assert.False(Visible("BotonCorcho"));
        Jugar("wait 0.1");
        Assert.True(Visible("BotonBola") && Visible("BotonHierro") && Visible("FondoInventario"));
        Jugar("click BotonCorcho");
        Assert.False(Visible("Corcho"));
        Jugar("click BotonCorcho");
        Assert.True(Visible("Corcho"));
    }

    [Fact]
    public void AlActivarseCreceYBrillaYLuegoVuelveASuEscalaYColor()
    {
        // The two clicks turn the hierro off and on; reactivation shows it at scale 1.2 and
        // yellow, and within 0.2 s it is back to 1 and white.
        Jugar("click BotonInventario", "wait 0.5", "click BotonHierro", "click BotonHierro");
        GameObject hierro = GameObject.Find("Hierro");
        Assert.Equal(1.2f, hierro.transform.localScale.x, 3);
        Assert.Equal(Color.yellow, hierro.GetComponent<SpriteRenderer>().color);
        Jugar("wait 0.2");
        Assert.Equal(1f, hierro.transform.localScale.x, 3);
        Assert.Equal(Color.white, hierro.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ElTooltipApareceConElTagDelLiquidoLoSigueYSeOcultaAlSalir()
    {
        // The tooltip stays transparent for 0.2 s and is opaque by 0.7 s. Moving the Agua object
        // while the pointer stays still shifts it from y -152 to -102, so it tracks the liquid.
        // After the pointer leaves, it lingers 0.5 s.
        Jugar("mouse 0 -3", "wait 0.2");
        Assert.Equal(0f, De<CanvasGroup>("Tooltip").alpha);
        Jugar("wait 0.5");
        Assert.Equal(1f, De<CanvasGroup>("Tooltip").alpha);
        Assert.Equal("Agua", De<TextMeshProUGUI>("TextoTooltip").text);
        Assert.Equal(new Vector2(20, -152), De<RectTransform>("Tooltip").anchoredPosition);
        GameObject.Find("Agua").transform.position = new Vector3(0, -2, 1);
        Jugar("wait 0.02");
        Assert.Equal(new Vector2(20, -102), De<RectTransform>("Tooltip").anchoredPosition);
        Jugar("mouse 0 3", "wait 0.5");
        Assert.True(Visible("Tooltip"));
        Jugar("wait 0.02");
        Assert.False(Visible("Tooltip"));
    }

    [Fact]
    public void ElTooltipSeDesplazaSegunElTagYPrefiereElMensajePropio()
    {
        // The miel shows its density while the water shows only its tag. With TooltipObject added,
        // the hovered telgopor shows "Untagged", Unity's default tag.
        Jugar("mouse 4 -3", "wait 0.1");
        Assert.Equal("Miel: 1,42 g/cm³", De<TextMeshProUGUI>("TextoTooltip").text);
        GameObject.Find("Hierro").AddComponent<TooltipObject>();
        Jugar("mouse 7 -4.7", "wait 0.1");
        Assert.Equal(722f, De<RectTransform>("Tooltip").anchoredPosition.x, 2);
        Assert.Equal(-450f, De<RectTransform>("Tooltip").anchoredPosition.y, 2);
        GameObject.Find("Telgopor").AddComponent<TooltipObject>();
        Jugar("mouse -7 0.5", "wait 0.1");
        Assert.Equal("Untagged", De<TextMeshProUGUI>("TextoTooltip").text);
        Assert.Equal(new Vector2(-680, 70), De<RectTransform>("Tooltip").anchoredPosition);
    }
}

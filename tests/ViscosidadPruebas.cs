/*
 * Drags the bola, cuadrado and bloque of the Viscosidad scene and checks where they stop, how fast
 * they move in water and their body type while held.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class ViscosidadPruebas : Partida
{
    public ViscosidadPruebas() => Jugar("load Viscosidad");

    [Fact]
    public void LaBolaSeDetieneAntesDelPisoYEnElAguaBajaComoMuchoASuVelocidad()
    {
        var rb = De<Rigidbody2D>("Bola");
        // Pulled toward y = -6 the bola stops at -3.73, short of the floor; dropped in the water,
        // after 1.5 s it falls at between 1.99 and 2.2.
        Jugar("mouse -8 2.15", "down", "mouse -8 -6", "wait 0.1");
        Assert.Equal(-3.73f, rb.position.y, 2); // su borde, no su centro, queda antes del piso
        Jugar("mouse 0 3", "wait 0.1", "up", "wait 1.5");
        Assert.InRange(rb.linearVelocity.y, -2.2f, -1.99f);
        Assert.Contains("hierro se hunde rápidamente en el agua", De<TextMeshProUGUI>("TextoMensaje").text);
    }

    [Fact]
    public void EnUnLiquidoLaSubidaNoSeFrena()
    {
        var rb = De<Rigidbody2D>("Bola");
        Arrastrar("-8 2.15", "0 -2");
        // An upward speed of 3 set by hand still exceeds 2.7 after 0.02 s in the liquid.
        rb.linearVelocity = new Vector2(0, 3);
        Jugar("wait 0.02");
        Assert.True(rb.linearVelocity.y > 2.7f);
    }

    [Fact]
    public void ArrastrarCuadradoDescartaElMovimientoQueCruzaUnObstaculo()
    {
        // A move to (7.1, -6) is dropped, leaving y at 2; the move to (5.1, 3) is taken, ending at
        // (5, 3) with the 0.1 grab offset kept.
        Jugar("mouse 7.1 2", "down", "mouse 7.1 -6", "wait 0.1");
        Assert.Equal(2f, GameObject.Find("Cuadrado").transform.position.y);
        Jugar("mouse 5.1 3", "wait 0.1", "up");
        Assert.Equal(new Vector2(5, 3), (Vector2)GameObject.Find("Cuadrado").transform.position);
    }

    [Fact]
    public void ArrastrarViscosidadEsCinematicoMientrasSeSostiene()
    {
        var rb = De<Rigidbody2D>("Bloque");
        Jugar("mouse 7 -3.7", "down");
        Assert.Equal(RigidbodyType2D.Kinematic, rb.bodyType);
        Jugar("up");
        Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType);
    }
}

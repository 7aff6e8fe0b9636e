/*
 * Checks the Seguridad scene's hearts; Corazones reads the sprite names of Corazon1 to Corazon5 in
 * order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SeguridadPruebas : Partida
{
    public SeguridadPruebas() => Jugar("load Seguridad");

    static string[] Corazones() =>
        Enumerable.Range(1, 5).Select(i => De<Image>("Corazon" + i).sprite.name).ToArray();

    [Fact]
    public void CadaVidaEsUnCorazonLleno()
    {
        Assert.All(Corazones(), c => Assert.Equal("CorazonLleno", c));
    }

    [Fact]
    public void ConElGestorQueLlegaDespuesLasVidasQueFaltanQuedanVacias()
    {
        // The copied VidaUI runs 0.1 s before a gestor with 2 lives appears, yet must still follow
        // it: two full hearts and three empty ones.
        UnityEngine.Object.Destroy(GameObject.Find("GameManager"));
        VidaUI escena = De<VidaUI>("Vidas");
        var vida = new GameObject("OtrasVidas").AddComponent<VidaUI>();
        (vida.corazones, vida.corazonLleno, vida.corazonVacio) = (escena.corazones, escena.corazonLleno, escena.corazonVacio);
        Jugar("wait 0.1");
        new GameObject("OtroGestor").AddComponent<GameManagerVida>().vidas = 2;
        Jugar("wait 0.02");
        Assert.Equal(new[] { "CorazonLleno", "CorazonLleno", "CorazonVacio", "CorazonVacio", "CorazonVacio" }, Corazones());
    }
}

/*
 * Drives the main menu and checks three things: hover descriptions on module buttons, a scene
 * round trip that keeps a single music object, and a text link whose click is seen in console
 * output.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

public class MenuPruebas : Partida
{
    [Fact]
    public void ElPunteroSobreUnModuloMuestraSuDescripcionEnSuLugar()
    {
        Jugar("enter BotonViscosidad");
        Assert.Contains("esfera", De<TextMeshProUGUI>("DescripcionInfo").text);
        Assert.Equal(new Vector2(-62, 119), De<RectTransform>("PanelInfo").anchoredPosition);
        Jugar("exit BotonViscosidad");
        Assert.False(Visible("PanelInfo"));
    }

    [Fact]
    public void UnTipoDeSimuladorQueNoCoincideNoMuestraNada()
    {
        // A tipoSimulador that matches no description shows no panel at all.
        De<BotonInfoHover>("BotonSeguridad").tipoSimulador = "seguridad";
        Jugar("enter BotonSeguridad");
        Assert.False(Visible("PanelInfo"));
    }

    [Fact]
    public void UnBotonCargaSuEscenaYLaMusicaSigueSinDuplicarse()
    {
        GameObject musica = GameObject.Find("Musica");
        Jugar("click BotonDensidad");
        Assert.True(Visible("Corcho"));
        Assert.False(Visible("BotonViscosidad"));
        Jugar("click BotonVolver");
        Assert.True(Visible("BotonViscosidad"));
        // After the round trip exactly one PersistentSingleton must exist, on the Musica object
        // found before leaving.
        Assert.Same(musica, Assert.Single(UnityEngine.Object.FindObjectsOfType<PersistentSingleton>()).gameObject);
    }

    [Fact]
    public void UnClicEnElLinkAbreSuUrlYFueraDeTodoLinkNada()
    {
        // Console output is captured to detect OpenURL, and the finally block restores it so later
        // tests still write to the real console.
        TextWriter consola = Console.Out;
        var salida = new StringWriter();
        Console.SetOut(salida);
        try
        {
            Jugar("mouse -2 -4", "down", "up");
            Assert.DoesNotContain("OpenURL", salida.ToString());
            Jugar("mouse -0.5 -4", "down", "up");
            Assert.Contains("OpenURL: https://es.wikipedia.org/wiki/Densidad", salida.ToString());
        }
        finally
        {
            Console.SetOut(consola);
        }
    }
}

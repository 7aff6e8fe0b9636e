using UnityEngine;
using Xunit;

// The engine's stand-in holds one world: the tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new game, as the start builds it, with a player's commands.
/// </summary>
public abstract class Partida
{
    protected Partida() => Juego.Iniciar();

    protected static void Jugar(params string[] comandos)
    {
        foreach (string comando in comandos) Juego.Ejecutar(comando);
    }

    /// <summary>Grabs at one world point ("x y"), moves to another and lets go.</summary>
    protected static void Arrastrar(string desde, string hasta) =>
        Jugar("mouse " + desde, "down", "mouse " + hasta, "wait 0.1", "up");

    /// <summary>The component of the active object of that name.</summary>
    protected static T De<T>(string nombre) => GameObject.Find(nombre).GetComponent<T>();

    protected static bool Visible(string nombre) => GameObject.Find(nombre) != null;
}

// Plays the moves read from standard input, one command a line, from the scene "Menu" on.
Juego.Iniciar();
for (string linea; (linea = System.Console.ReadLine()) != null;)
    Juego.Ejecutar(linea);

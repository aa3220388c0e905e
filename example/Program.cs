using System;

// Reads the input one line at a time and hands each on to the engine's part, until the input ends or the game quits.
var moteur = new Moteur();
// fini is tested before reading, so no line is read once the game has quit.
string ligne;
while (!moteur.fini && (ligne = Console.ReadLine()) != null) moteur.Lire(ligne);

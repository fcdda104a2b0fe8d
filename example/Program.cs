// The start: builds the game's scene, runs its frames and takes the player's taps as typed commands,
// one a line, printing after each what the screen shows.
using System;
using UnityEngine;

Scene scene = new Scene();
bool quit = false;
Application.quitting += () => quit = true;
scene.Load();
Console.WriteLine(scene.Status());

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    scene.Do(line);
    Console.WriteLine(scene.Status());
}
if (!quit)
{
    scene.menu.QuitGame();
}

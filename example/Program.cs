// Starts the game at the main menu and plays the commands typed on standard input, one a line.
using System;

Scenes.Start();
for (string line; (line = Console.ReadLine()) != null;)
{
    Commands.Run(line);
}

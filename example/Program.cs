// The start: level 0, then one pad line at a time from standard input, the screen after each.
using System;

Console.Write(Game.Start());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.Write(Game.Run(line));
}

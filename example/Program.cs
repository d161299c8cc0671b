using System;

// Runs the game as this client (the room's master, on Android): one command a line from standard
// input, the screen after each; stops at the end of input or when the game quits.
var commands = new Commands();
Console.Write(commands.Screen());
string line;
while (!UnityEngine.Application.quitRequested && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        commands.Run(line);
    }
    catch (ArgumentException e)
    {
        Console.WriteLine("? " + e.Message);
    }
    catch (Exception e)
    {
        // The game's own exception in a UI event: logged, and the game goes on, as in Unity.
        Console.WriteLine("Exception: " + e);
    }
    Console.Write(commands.Screen());
}

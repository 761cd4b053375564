using System;
using System.Linq;
using UnityEngine;

// Each line of standard input is an optional count and the names of the keys held ("30 D"); it
// runs that many fixed steps, one without a count, and prints the player and the tiles.
var level = Level.Build();
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    bool counted = words.Length > 0 && int.TryParse(words[0], out _);
    int count = counted ? int.Parse(words[0]) : 1;
    var names = words.Skip(counted ? 1 : 0).ToArray();
    var unknown = names.FirstOrDefault(name => !Enum.GetNames<KeyCode>().Contains(name));
    if (unknown != null)
    {
        Console.Error.WriteLine($"unknown key {unknown}; line skipped");
        continue;
    }
    level.Run(count, names.Select(Enum.Parse<KeyCode>).ToArray());
    Console.WriteLine(level.PlayerLine());
    Console.WriteLine(level.TilesLine());
}

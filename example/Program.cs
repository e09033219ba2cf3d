using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Generates an area (optional arguments: WIDTH HEIGHT) and prints it in place of Unity's renderer.
var scene = new Scene();
var generator = scene.generator;
if (args.Length >= 2)
{
    generator.areaWidth = int.Parse(args[0]);
    generator.areaHeight = int.Parse(args[1]);
}
generator.GenerateGround();

var symbols = new Dictionary<string, char>
{
    { "grass", '.' }, { "wall", '#' }, { "fence", '+' }, { "road", '=' }, { "water", '~' }, { "slope", '^' },
    { "tree", 'T' }, { "treeRoot", 't' }, { "woodenPile", 'w' }, { "flower", '*' }, { "mushroom", 'm' },
    { "player", '@' }, { "pleasure", '$' }, { "shilamu", 's' }, { "pig", 'p' }
};
var groundTilemap = scene.tilemapVisualizer.groundTilemap;
var baseTilemap = scene.tilemapVisualizer.baseTilemap;
var objects = new[] { "Player", "Treasure", "Enemy" }.SelectMany(GameObject.FindGameObjectsWithTag)
    .ToDictionary(obj => groundTilemap.WorldToCell(obj.transform.position), obj => obj.name);

// One character a cell, top row first, from the wall ring just outside the area: a spawned object
// over the ground tile over the base tile.
for (int y = generator.areaHeight + 1; y >= -1; y--)
{
    var row = new char[generator.areaWidth + 3];
    for (int x = -1; x <= generator.areaWidth + 1; x++)
    {
        var cell = new Vector3Int(x, y, 0);
        var name = objects.GetValueOrDefault(cell) ?? groundTilemap.GetTile(cell)?.name ?? baseTilemap.GetTile(cell)?.name;
        row[x + 1] = name == null ? ' ' : symbols[name];
    }
    System.Console.WriteLine(new string(row));
}
System.Console.WriteLine(string.Join("  ", symbols.Select(pair => $"{pair.Value} {pair.Key}")));

string Where(Vector3 position) => $"({position.x}, {position.y})";
var player = GameObject.FindGameObjectsWithTag("Player").Single();
System.Console.WriteLine($"player at {Where(player.transform.position)}; camera follows {Where(scene.virtualCamera.Follow.position)}");
// A single room is reached first and last, so it gets no reward.
var reward = GameObject.FindGameObjectsWithTag("Treasure").SingleOrDefault();
System.Console.WriteLine(reward == null ? "reward: none" : $"reward at {Where(reward.transform.position)}");
System.Console.WriteLine($"creatures: {GameObject.FindGameObjectsWithTag("Enemy").Length}");

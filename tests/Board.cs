using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Reads the board as the player's board command shows it, and finds drags on it.</summary>
public static class Board
{
	public static Vector3 Centre(int col, int row) { return new Vector3(Scenes.CellX0 + Scenes.CellW * col, Scenes.CellY0 + Scenes.CellH * row, 0); }

	public static bool Full() { return Cells().All(c => Screenshot.Cell(c.Item1, c.Item2) != '.'); }

	static IEnumerable<(int, int)> Cells()
	{
		for (int col = 0; col < 7; col++)
			for (int row = 0; row < 8; row++) yield return (col, row);
	}

	/// <summary>A path of orthogonal neighbours of one plain colour out of the given ones, as drag points, or null.</summary>
	public static float[] Chain(int length, string colours = "RGBYP")
	{
		foreach (var start in Cells().Where(c => colours.Contains(Screenshot.Cell(c.Item1, c.Item2))))
		{
			var path = Extend(new List<(int, int)> { start }, length);
			if (path != null) return path.SelectMany(c => new[] { Centre(c.Item1, c.Item2).x, Centre(c.Item1, c.Item2).y }).ToArray();
		}
		return null;
	}

	static List<(int, int)> Extend(List<(int, int)> path, int length)
	{
		char colour = Screenshot.Cell(path[0].Item1, path[0].Item2);
		if (!"RGBYP".Contains(colour)) return null;
		if (path.Count == length) return path;
		var last = path[path.Count - 1];
		foreach (var (dc, dr) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
		{
			var next = (last.Item1 + dc, last.Item2 + dr);
			if (next.Item1 < 0 || next.Item1 > 6 || next.Item2 < 0 || next.Item2 > 7 || path.Contains(next)) continue;
			if (Screenshot.Cell(next.Item1, next.Item2) != colour) continue;
			var longer = Extend(new List<(int, int)>(path) { next }, length);
			if (longer != null) return longer;
		}
		return null;
	}
}

/*
 * Builds a fixed level at startup from two tables: each map entry becomes a tile of floor, ceiling
 * and lettered walls in a grid cell, each pillars entry puts a pillar in a slot of a cell, and
 * then one player is spawned in cell (0, 5). Every spawned object is parented to this object.
 * Tiles are parented before BuildMine moves this object, so they shift with it, while pillars and
 * the player are placed afterwards at world positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MineGenerating : MonoBehaviour
{
    [SerializeField] private GameObject tilePrefab;
    [SerializeField] private GameObject wallPrefab;
    [SerializeField] private GameObject groundAndCeilingPrefab;
    [SerializeField] private GameObject playerPrefab;
    [SerializeField] private GameObject pillarPrefab;
    [SerializeField] private Vector3 startingPosition;
    [SerializeField] private float startingAngle;
    private const float wallScale = 1.6f;

    /// <summary>
    /// Offsets of a wall from a tile at the origin, keyed by the same N, E, S, W letters as
    /// wallDirections and the map's wall strings.
    /// </summary>
    private readonly Dictionary<char, Vector3> wallLocations = new()
    {
        {'N', new Vector3(0, 0.5f * wallScale * wallScale, 0)},
        {'E', new Vector3(-3.5f * wallScale, 0.5f * wallScale * wallScale, -3.5f * wallScale - wallScale * wallScale)},
        {'S', new Vector3(0, 0.5f * wallScale * wallScale, -wallScale)},
        {'W', new Vector3(-wallScale, 0.5f * wallScale * wallScale, 0)},
    };

    /// <summary>
    /// Yaw for each wall letter, in steps of 90 degrees from 0 for W to -270 for N.
    /// </summary>
    private readonly Dictionary<char, Quaternion> wallDirections = new()
    {
        {'N', Quaternion.Euler(0, -90 * 3, 0)},
        {'E', Quaternion.Euler(0, -90 * 2, 0)},
        {'S', Quaternion.Euler(0, -90 * 1, 0)},
        {'W', Quaternion.Euler(0, -90 * 0, 0)},
    };

    /// <summary>
    /// Each entry is row, column, wall letters and tile yaw in degrees; an empty string gives a
    /// tile with floor and ceiling only, and the yaw turns the walls along with the tile.
    /// </summary>
    private readonly Tuple<int, int, string, float>[] map = new Tuple<int, int, string, float>[]
    {
        new(0, 5, "NW", 0),
        new(0, 6, "NW", 90),
        new(1, 5, "N", 270),
        new(1, 6, "N", 90),
        new(2, 5, "N", 270),
        new(2, 6, "N", 90),
        new(3, 0, "NWS", 0),
        new(3, 1, "NS", 0),
        new(3, 2, "NS", 0),
        new(3, 3, "NS", 0),
        new(3, 4, "N", 0),
        new(3, 5, "", 0),
        new(3, 6, "N", 90),
        new(3, 10, "NWS", 90),
        new(4, 4, "N", 270),
        new(4, 5, "", 0),
        new(4, 6, "", 0),
        new(4, 7, "NS", 0),
        new(4, 8, "NS", 0),
        new(4, 9, "NS", 0),
        new(4, 10, "NW", 180),
        new(5, 4, "N", 270),
        new(5, 5, "", 0),
        new(5, 6, "N", 90),
        new(6, 4, "N", 270),
        new(6, 5, "", 0),
        new(6, 6, "N", 90),
        new(7, 1, "NW", 0),
        new(7, 2, "NS", 0),
        new(7, 3, "N", 0),
        new(7, 4, "", 0),
        new(7, 5, "", 0),
        new(7, 6, "N", 90),
        new(8, 1, "NS", 90),
        new(8, 3, "NW", 270),
        new(8, 4, "N", 180),
        new(8, 5, "N", 180),
        new(8, 6, "N", 90),
        new(9, 1, "NS", 90),
        new(9, 6, "NS", 90),
        new(10, 1, "NWS", 270),
        new(10, 6, "NS", 90),
        new(11, 3, "NWS", 0),
        new(11, 4, "NS", 0),
        new(11, 5, "NS", 0),
        new(11, 6, "NW", 180),
    };

    /// <summary>
    /// Each entry is row, column and a slot within that cell; for example (4, 5, 12) lands at (22,
    /// 0, -18) plus (-1.5, 1.5, -1.5), giving (20.5, 1.5, -19.5).
    /// </summary>
    private readonly Tuple<int, int, int>[] pillars = new Tuple<int, int, int>[]
    {
        new(3, 3, 3),
        new(3, 3, 15),
        new(4, 5, 12),
        new(4, 6, 12),
        new(4, 7, 3),
        new(4, 7, 15),
        new(4, 9, 3),
        new(4, 9, 15),
        new(5, 5, 12),
        new(5, 6, 12),
        new(6, 5, 12),
        new(6, 6, 12),
        new(7, 5, 12),
        new(7, 6, 12),
        new(8, 1, 12),
        new(8, 1, 15),
        new(11, 4, 3),
        new(11, 4, 15),
    };

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        // Tiles go in first; BuildMine then moves and turns this object, carrying the already
        // parented tiles up by 1.5.
        this.BuildMine(new Vector3(0, 1.5f, 0), 0);

        foreach (var pillar in pillars)
        {
            PlacePillar(getCellPosition(pillar.Item1, pillar.Item2) + getPillarPosition(pillar.Item3));
        }

        // With the mine at (0, 1.5, 0), cell (0, 5) plus Vector3.up gives a spawn point of (22,
        // 2.5, -2).
        PlacePlayer(this.transform.position + getCellPosition(0, 5) + Vector3.up, startingAngle);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void PlacePlayer(Vector3 position, float angle)
    {
        var player = Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
        player.transform.parent = this.transform;
        player.transform.position = position;
        player.transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);
    }

    void PlacePillar(Vector3 position)
    {
        var pillar = Instantiate(pillarPrefab, Vector3.zero, Quaternion.identity);
        pillar.transform.parent = this.transform;
        pillar.transform.position = position;
    }

    void BuildMine(Vector3 position, float angle)
    {
        foreach (var block in this.map)
        {
            var tile = this.BuildTile(block.Item3, getCellPosition(block.Item1, block.Item2), block.Item4);
            tile.transform.parent = this.transform;
        }

        this.transform.position = position;
        this.transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);
    }

    GameObject BuildTile(string walls, Vector3 position, float angle)
    {
        // The tile starts at the origin with no rotation, so wall positions and rotations from the
        // tables act as offsets from the tile; moving and turning the tile afterwards carries its
        // children along.
        var tile = Instantiate(this.tilePrefab, Vector3.zero, Quaternion.identity);

        var groundAndCeiling = Instantiate(this.groundAndCeilingPrefab, Vector3.zero, Quaternion.identity);
        groundAndCeiling.transform.parent = tile.transform;

        foreach (var wall in walls)
        {
            // A letter other than N, E, S or W throws KeyNotFoundException from the dictionary
            // lookup.
            var wallObject = Instantiate(this.wallPrefab, this.wallLocations[wall], this.wallDirections[wall]);
            wallObject.transform.parent = tile.transform;
        }

        tile.transform.position = position;
        tile.transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);

        return tile;
    }

    /// <summary>
    /// Cells are 4 units square, column j along +x and row i along -z, with the +2 giving the cell
    /// center; cell (3, 10) is (42, 0, -14).
    /// </summary>
    static Vector3 getCellPosition(int i, int j) => new(j * 4 + 2, 0, -(i * 4 + 2));
    /// <summary>
    /// The slot splits into column slot % 4 and row slot / 4. Slot 12 gives (-1.5, 1.5, -1.5)
    /// and slot 3 gives (1.5, 1.5, 1.5).
    /// </summary>
    static Vector3 getPillarPosition(int slot) => new(-1.5f + slot % 4, 1.5f, 1.5f - slot / 4);
}

/*
 * Builds an N by N floor of scaled plane primitives spaced N * scale apart, tints the outer ring
 * red, places the character on the first inner tile and spawns groups of apple copies on chosen
 * tiles. Start runs BuildGrid once, and Update then shows or hides every floor tile each frame
 * according to ShowGrid. SetApple lays out one to nine copies of the Tree2 prefab around a tile
 * centre, each at most 0.5 off it on x and z and tagged "Apple". Button_Functions reads N for its
 * bounds check and relies on that layout when it snaps apple positions back to tile centres.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Grid : MonoBehaviour {
    /// <summary>
    /// Texture put on the material of every floor tile.
    /// </summary>
    public Texture myTexture;
    /// <summary>
    /// Prefab copied for each apple; SetApple scales every copy to scale * 400, which is 80 with
    /// the default scale.
    /// </summary>
    public GameObject Tree2;
    /// <summary>
    /// Moved onto the first inner tile at the end of BuildGrid, so it must be assigned before Start
    /// runs.
    /// </summary>
    public GameObject Char;
    /// <summary>
    /// Read every frame, so changing it at run time shows or hides the tiles at once; apples are
    /// not in the list and stay as they are.
    /// </summary>
    public bool ShowGrid = true;
    /// <summary>
    /// Floor tiles made by BuildGrid, added with x in the outer loop and z in the inner loop.
    /// </summary>
    private List<GameObject> objects;
    /// <summary>
    /// Tiles per side. It also sets the spacing N * scale, so with the default 10 and 0.2 the tiles
    /// sit 2 units apart, at 0 to 18 on each axis.
    /// </summary>
    public int N = 10;
    /// <summary>
    /// The plane primitive is 10 units wide, so a tile is 10 * scale across; tiles meet edge to
    /// edge only when that equals the spacing N * scale, which holds for N = 10.
    /// </summary>
    public float scale = 0.2f;
    // Use this for initialization
    void Start () {
        // Both lists must exist before BuildGrid, which adds to them.
        objects = new List<GameObject> ();
        Trees = new List<UnityEngine.Object>();
        BuildGrid();
		
	}

    /// <summary>
    /// Every apple that SetApple spawns is added here.
    /// </summary>
    private List<UnityEngine.Object> Trees;
	
	// Update is called once per frame
	void Update () {
        foreach (GameObject o in objects)
        {
            // Only the tiles change state; the Grid object itself stays active, so Update keeps
            // running and can show them again.
            o.SetActive (ShowGrid);
        }
	}

    void BuildGrid()
    {
        // x and z are tile indices, each from 0 to N - 1.
        for (int x = 0; x < N; x++)
        {
            for (int z = 0; z < N; z++)
            {
                // CreatePrimitive gives the plane a mesh, a renderer and a mesh collider, so each
                // tile is also a collider.
                GameObject plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
                // Index times N * scale: with the defaults, tile (3, 4) lands at (6, 0, 8).
                plane.transform.position = new Vector3(x * N * scale, 0, z * N * scale);
               
                // Reading .material gives this renderer its own material instance, so the red tint
                // below changes this tile only.
                plane.GetComponent<Renderer>().material.mainTexture = myTexture;
                // An index of 0 or N - 1 on either axis marks the outer ring; with N = 10 these
                // are the tiles at 0 and 18, which Walk's strict bounds check never steps onto.
                if(x == 0 || z == 0 || x == N - 1 || z == N - 1){
                    plane.GetComponent<Renderer>().material.color = Color.red;
                }
                
                // Uniform scale; with 0.2 the 10-unit plane becomes 2 units wide.
                plane.transform.localScale = new Vector3(scale, scale, scale);
                // Assigning parent keeps the world position set above, so the tile stays at its
                // computed spot under the Grid object.
                plane.transform.parent = transform;
                plane.SetActive(true);
                objects.Add(plane);
            }

        }
        // Tile index 1 on both axes, the first tile inside the red ring: (2, 1, 2) with the
        // defaults.
        Char.transform.position = new Vector3(N * scale, 1f, N * scale);
        //apple positions
        SetApple(1, 2, 4);
        // Arguments are the apple count and then the tile indices along x and z. With the defaults
        // this call places two apples around (6, 0.5, 8).
        SetApple(2, 3, 4);
        SetApple(3, 4, 4);
        SetApple(4, 5, 4);
        SetApple(5, 6, 4);
        SetApple(6, 7, 4);
        SetApple(7, 8, 4);
        // The last two calls move to tile row 5 at x indices 6 and 5. Counts 1 to 9 across the
        // nine calls spawn 45 apples in all.
        SetApple(8, 6, 5);
        SetApple(9, 5, 5);
    }

    /// <summary>
    /// Places count copies of Tree2 at height 0.5 around the centre of tile (x, y), where y is the
    /// index along z. Each offset is -0.5, 0 or +0.5 per axis, which gives nine spots in a 3 by 3
    /// pattern inside the 2-unit tile. Names restart at "Apple 1" in every call, so they repeat
    /// across tiles; GetApple finds apples by tag and position, not by name.
    /// </summary>
    private void SetApple(int count, int x, int y)
    {
        switch (count)
        {
            // Count 1: the tile centre only.
            case 1:
                var Apple1 = Instantiate(Tree2, new Vector3(x * N * scale, 0.5f, y * N * scale), Quaternion.identity);
                Apple1.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1.name = "Apple 1";
                // GetApple searches for the "Apple" tag, so apples without it are never picked up.
                Apple1.tag = "Apple";
                Trees.Add(Apple1);
                break;
            // Count 2: the (+0.5, +0.5) and (-0.5, -0.5) corners, one diagonal.
            case 2:
                var Apple1_2 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_2.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_2.name = "Apple 1";
                Apple1_2.tag = "Apple";
                Trees.Add(Apple1_2);

                Apple1_2 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_2.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_2.name = "Apple 2";
                Apple1_2.tag = "Apple";
                Trees.Add(Apple1_2);
                break;
            // Count 3: the same diagonal plus the centre.
            case 3:
                var Apple1_3 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_3.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_3.name = "Apple 1";
                Apple1_3.tag = "Apple";
                Trees.Add(Apple1_3);

                Apple1_3 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_3.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_3.name = "Apple 2";
                Apple1_3.tag = "Apple";
                Trees.Add(Apple1_3);

                Apple1_3 = Instantiate(Tree2, new Vector3(x * N * scale, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_3.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_3.name = "Apple 3";
                Apple1_3.tag = "Apple";
                Trees.Add(Apple1_3);
                break;
            // Count 4: all four corners and no centre.
            case 4:
                var Apple1_4 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_4.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_4.name = "Apple 1";
                Apple1_4.tag = "Apple";
                Trees.Add(Apple1_4);

                Apple1_4 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_4.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_4.name = "Apple 2";
                Apple1_4.tag = "Apple";
                Trees.Add(Apple1_4);

                Apple1_4 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_4.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_4.name = "Apple 3";
                Apple1_4.tag = "Apple";
                Trees.Add(Apple1_4);

                Apple1_4 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_4.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_4.name = "Apple 4";
                Apple1_4.tag = "Apple";
                Trees.Add(Apple1_4);
                break;
            // Count 5: the four corners and the centre.
            case 5:
                var Apple1_5 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_5.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_5.name = "Apple 1";
                Apple1_5.tag = "Apple";
                Trees.Add(Apple1_5);

                Apple1_5 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_5.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_5.name = "Apple 2";
                Apple1_5.tag = "Apple";
                Trees.Add(Apple1_5);

                Apple1_5 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_5.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_5.name = "Apple 3";
                Apple1_5.tag = "Apple";
                Trees.Add(Apple1_5);

                Apple1_5 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_5.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_5.name = "Apple 4";
                Apple1_5.tag = "Apple";
                Trees.Add(Apple1_5);

                Apple1_5 = Instantiate(Tree2, new Vector3(x * N * scale, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_5.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_5.name = "Apple 5";
                Apple1_5.tag = "Apple";
                Trees.Add(Apple1_5);
                break;

            // Count 6: the four corners plus the midpoints of the -x and +x edges, which makes two
            // columns of three.
            case 6:
                var Apple1_6 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_6.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_6.name = "Apple 1";
                Apple1_6.tag = "Apple";
                Trees.Add(Apple1_6);

                Apple1_6 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_6.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_6.name = "Apple 2";
                Apple1_6.tag = "Apple";
                Trees.Add(Apple1_6);

                Apple1_6 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_6.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_6.name = "Apple 3";
                Apple1_6.tag = "Apple";
                Trees.Add(Apple1_6);

                Apple1_6 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_6.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_6.name = "Apple 4";
                Apple1_6.tag = "Apple";
                Trees.Add(Apple1_6);

                // Offset on x only: these two fill the middle of the left and right columns.
                Apple1_6 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_6.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_6.name = "Apple 5";
                Apple1_6.tag = "Apple";
                Trees.Add(Apple1_6);

                Apple1_6 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_6.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_6.name = "Apple 6";
                Apple1_6.tag = "Apple";
                Trees.Add(Apple1_6);
                break;

            // Count 7: the six spots of count 6 plus the centre.
            case 7:
                var Apple1_7 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_7.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_7.name = "Apple 1";
                Apple1_7.tag = "Apple";
                Trees.Add(Apple1_7);

                Apple1_7 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_7.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_7.name = "Apple 2";
                Apple1_7.tag = "Apple";
                Trees.Add(Apple1_7);

                Apple1_7 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_7.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_7.name = "Apple 3";
                Apple1_7.tag = "Apple";
                Trees.Add(Apple1_7);

                Apple1_7 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_7.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_7.name = "Apple 4";
                Apple1_7.tag = "Apple";
                Trees.Add(Apple1_7);

                Apple1_7 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_7.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_7.name = "Apple 5";
                Apple1_7.tag = "Apple";
                Trees.Add(Apple1_7);

                Apple1_7 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_7.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_7.name = "Apple 6";
                Apple1_7.tag = "Apple";
                Trees.Add(Apple1_7);

                Apple1_7 = Instantiate(Tree2, new Vector3(x * N * scale, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_7.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_7.name = "Apple 7";
                Apple1_7.tag = "Apple";
                Trees.Add(Apple1_7);
                break;

            // Count 8: every spot of the 3 by 3 pattern except the centre.
            case 8:
                var Apple1_8 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_8.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_8.name = "Apple 1";
                Apple1_8.tag = "Apple";
                Trees.Add(Apple1_8);

                Apple1_8 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_8.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_8.name = "Apple 2";
                Apple1_8.tag = "Apple";
                Trees.Add(Apple1_8);

                Apple1_8 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_8.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_8.name = "Apple 3";
                Apple1_8.tag = "Apple";
                Trees.Add(Apple1_8);

                Apple1_8 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_8.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_8.name = "Apple 4";
                Apple1_8.tag = "Apple";
                Trees.Add(Apple1_8);

                Apple1_8 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_8.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_8.name = "Apple 5";
                Apple1_8.tag = "Apple";
                Trees.Add(Apple1_8);

                Apple1_8 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_8.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_8.name = "Apple 6";
                Apple1_8.tag = "Apple";
                Trees.Add(Apple1_8);

                // Offset on z only: these two midpoints of the +z and -z edges close the ring.
                Apple1_8 = Instantiate(Tree2, new Vector3(x * N * scale, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_8.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_8.name = "Apple 7";
                Apple1_8.tag = "Apple";
                Trees.Add(Apple1_8);

                Apple1_8 = Instantiate(Tree2, new Vector3(x * N * scale, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_8.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_8.name = "Apple 8";
                Apple1_8.tag = "Apple";
                Trees.Add(Apple1_8);
                break;

            // Count 9: the full 3 by 3 pattern, with the centre placed last.
            case 9:

                var Apple1_9 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_9.name = "Apple 1";
                Apple1_9.tag = "Apple";
                Trees.Add(Apple1_9);

                Apple1_9 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_9.name = "Apple 2";
                Apple1_9.tag = "Apple";
                Trees.Add(Apple1_9);

                Apple1_9 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_9.name = "Apple 3";
                Apple1_9.tag = "Apple";
                Trees.Add(Apple1_9);

                Apple1_9 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_9.name = "Apple 4";
                Apple1_9.tag = "Apple";
                Trees.Add(Apple1_9);

                Apple1_9 = Instantiate(Tree2, new Vector3(x * N * scale - 0.5f, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_9.name = "Apple 5";
                Apple1_9.tag = "Apple";
                Trees.Add(Apple1_9);

                Apple1_9 = Instantiate(Tree2, new Vector3(x * N * scale + 0.5f, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_9.name = "Apple 6";
                Apple1_9.tag = "Apple";
                Trees.Add(Apple1_9);

                Apple1_9 = Instantiate(Tree2, new Vector3(x * N * scale, 0.5f, y * N * scale + 0.5f), Quaternion.identity);
                Apple1_9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_9.name = "Apple 7";
                Apple1_9.tag = "Apple";
                Trees.Add(Apple1_9);

                Apple1_9 = Instantiate(Tree2, new Vector3(x * N * scale, 0.5f, y * N * scale - 0.5f), Quaternion.identity);
                Apple1_9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_9.name = "Apple 8";
                Apple1_9.tag = "Apple";
                Trees.Add(Apple1_9);

                Apple1_9 = Instantiate(Tree2, new Vector3(x * N * scale, 0.5f, y * N * scale), Quaternion.identity);
                Apple1_9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                Apple1_9.name = "Apple 9";
                Apple1_9.tag = "Apple";
                Trees.Add(Apple1_9);
                break;
            // Any other count, such as 0 or 10, spawns nothing and logs nothing.
            default:
                break;
        }
    }
}

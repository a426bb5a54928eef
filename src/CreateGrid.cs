/*
 * Builds a square floor of SizeGrid by SizeGrid copies of Plane_Template at startup, spaced 10
 * units apart at height 21.5 around a fixed point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreateGrid : MonoBehaviour {

    public GameObject Plane_Template;
    public int SizeGrid = 10;

    void Start () {

        
        int Start_Position_X = 110;
        int Start_Position_Z = 284;
        // Integer halving: SizeGrid 10 starts at x 60, z 334 and ends at x 150, z 244, while an
        // odd size such as 5 halves to 2.
        int Start_X = Start_Position_X - (SizeGrid / 2) * 10;
        int Start_Z = Start_Position_Z + (SizeGrid / 2) * 10;

        for(int i=0; i < SizeGrid; i++)
        {
            for(int j=0; j < SizeGrid; j++)
            {
                Instantiate(Plane_Template, new Vector3(Start_X + (j*10), 21.5f, Start_Z - (i*10)), Quaternion.identity);
            }

        }



        
        
    }
	
	// Update is called once per frame
	void Update () {
		


	}


}

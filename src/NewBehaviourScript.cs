using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class NewBehaviourScript : MonoBehaviour
{
    public GameObject Plane_Template;

    // Use this for initialization
    void Start()
    {
        for (var x = 0; x < 5; x++)
        {
            for (var z = 0; z < 5; z++)
            {
                // This places a 5 by 5 block of template copies 1 unit apart in the XY plane: x
                // comes from the inner index z, y comes from the outer index x, and z is always 0.
                GameObject Plane = Instantiate(Plane_Template, new Vector3(z, x), Quaternion.identity);
            }

        }

    }
    // Update is called once per frame
    void Update()
    {
    }
}

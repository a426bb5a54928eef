using UnityEngine;

public class Spin : MonoBehaviour {
    private Transform t;
    // Use this for initialization

    void Start () {
        t = this.GetComponent<Transform>();
    }
	
	// Update is called once per frame
	void Update () {
        // Rotates at 120 degrees per second around Y, independent of frame rate.
        t.localEulerAngles += new Vector3(0, Time.deltaTime * 120, 0);
    }
}

/*
 * Drives a character on a tile grid through public action methods. Right and Left turn it by 90
 * degrees and track the facing in side. Walk moves it one tile forward through the movePlayer
 * coroutine, and GetApple hides tagged apples on the tile ahead. Every action except Exit needs
 * completed: Start sets it only when the character is found, and movePlayer clears it for the
 * whole walk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Cameras;

public class Button_Functions : MonoBehaviour {

	private GameObject hand;
	private GameObject handCamera;
	private GameObject handGrid;
	private ThirdPersonCharacter thirdPersonScript;

	private Transform playerTransform;
	public Grid gridPlane{ get; private set; }
	public ThirdPersonCharacter character { get; private set; }
	public AutoCam cameraMulti { get; private set; }

	/// <summary>
	/// Facing index 0 to 3: 0 looks toward +z, 1 toward +x, 2 toward -z and 3 toward -x. Right and
	/// Left change it together with the rotation, so the two stay in step.
	/// </summary>
	int side;
	/// <summary>
	/// Keeps its default false if Start finds no character, so every action then does nothing.
	/// </summary>
	bool completed;

	// Use this for initialization
	void Start () {
		hand = GameObject.Find ("ThirdPersonController(Clone)");
		if (hand != null) {
			completed = true;
			side = 0;
			thirdPersonScript = hand.GetComponent<ThirdPersonCharacter> ();
			playerTransform = hand.GetComponent<Transform> ();
			handCamera = GameObject.Find ("MultipurposeCameraRig");
			cameraMulti = handCamera.GetComponent<AutoCam> ();
			cameraMulti.SetTarget (hand.transform);
		}
	}

	// Update is called once per frame
	void Update () {
	}

	IEnumerator movePlayer(Vector3 dest, Vector3 move){
		completed = false;
		float journeyLength = Vector3.Distance (playerTransform.position, dest);
		Vector3 start = playerTransform.position;
		float posx = 0, posz = 0;
		// If x differs from dest the motion is along x, so z is saved; otherwise x is saved. The
		// loop pins the saved coordinate and y = 0 each frame.
		if (playerTransform.position.x != dest.x) {
			posz = playerTransform.position.z;				
		} else {
			posx = playerTransform.position.x;
		}

		// The loop stops once the character is within 0.09 units of the target, or has come as far
		// from start as dest lies (a fast frame can jump past that window). The position is
		// then snapped exactly onto dest, so rounding errors do not build up over many steps.
		while (journeyLength > 0.09f && Vector3.Distance (start, playerTransform.position) < Vector3.Distance (start, dest)) {
			journeyLength = Vector3.Distance (playerTransform.position, dest);
			if (posx != 0) {
				thirdPersonScript.transform.position = new Vector3 (posx, 0, playerTransform.position.z);
			} else {
				thirdPersonScript.transform.position = new Vector3 (playerTransform.position.x, 0, posz);
			}
			thirdPersonScript.Move (move, false, false);
			Debug.Log (journeyLength);
			yield return null;
		}

		Debug.Log ("Done!");
		// The flag is reset only after the final snap onto dest, so any presses during the walk
		// are ignored.
		for (int i = 0; i < 1000; i++) {
			thirdPersonScript.Move (Vector3.zero, false, false);
		}
		thirdPersonScript.transform.position = dest;
		completed = true;

	}

	public void Walk(){
		if (completed) {
			Vector3 move = new Vector3 ();
			Vector3 dest = new Vector3 ();

			if (side == 0) {
				// dest is two units ahead in the facing direction, which is the tile spacing with
				// the default Grid values (N 10, scale 0.2).
				dest = new Vector3 (hand.transform.position.x, 0, hand.transform.position.z + 2);
				move = new Vector3 (800, 0, 800);
			}
			if (side == 1) {
				dest = new Vector3 (hand.transform.position.x + 2, 0, hand.transform.position.z);
				move = new Vector3 (800, 0, 800);
			}
			if (side == 2) {
				dest = new Vector3 (hand.transform.position.x, 0, hand.transform.position.z - 2);
				move = new Vector3 (800, 0, -800);
			}
			if (side == 3) {
				dest = new Vector3 (hand.transform.position.x - 2, 0, hand.transform.position.z);
				move = new Vector3 (-800, 0, 800);
			}

			handGrid = GameObject.Find ("Plane");
			gridPlane = handGrid.GetComponent<Grid> ();
			// The strict limits keep dest off the red outer ring. With N = 10 the upper limit is
			// 18, and from the start tile (2, 2) facing side 3 the dest x of 0 fails, so only
			// "ERROR" is logged.
			if (dest.x < (gridPlane.N - 1) * 2 && dest.x > 0 && dest.z > 0 && dest.z < (gridPlane.N - 1) * 2) {
				StartCoroutine (movePlayer (dest, move));
			}else{
				Debug.Log ("ERROR");
			}
		}
	}

	public void Right(){
		if (completed) {

			hand = GameObject.Find ("ThirdPersonController(Clone)");
			character = hand.GetComponent<ThirdPersonCharacter> ();

			character.transform.Rotate (0, 90, 0);

			// Wraps 3 back to 0.
			side++;
			if (side == 4) {
				side = 0;
			}

		}
	}

	public void Left(){
		if (completed) {
			hand = GameObject.Find ("ThirdPersonController(Clone)");
			character = hand.GetComponent<ThirdPersonCharacter> ();
			character.transform.Rotate (0, -90, 0);
			side--;
			if (side == -1) {
				side = 3;
			}
		}
	}

	public void GetApple(){
		if (completed) {
			hand = GameObject.Find ("ThirdPersonController(Clone)");
			Vector3 target = new Vector3 ();

			if (side == 0) {
				target = new Vector3 (hand.transform.position.x, 0, hand.transform.position.z + 2);
			}
			if (side == 1) {
				target = new Vector3 (hand.transform.position.x + 2, 0, hand.transform.position.z);
			}
			if (side == 2) {
				target = new Vector3 (hand.transform.position.x, 0, hand.transform.position.z - 2);
			}
			if (side == 3) {
				target = new Vector3 (hand.transform.position.x - 2, 0, hand.transform.position.z);
			}

			// target is the centre of the tile in front of the character. Absolute values are used
			// for both the target and the apples, so the comparison below works on magnitudes.
			float targetX = Mathf.Abs (target.x);
			float targetZ = Mathf.Abs (target.z);
			List<GameObject> apples = new List<GameObject> ();
			foreach (GameObject apple in GameObject.FindGameObjectsWithTag ("Apple")) {
				float appleX = Mathf.Abs (apple.transform.position.x);
				// Apples sit at a tile centre or 0.5 off it, and this maps them back to the
				// centre: 8.5 becomes 9 and then 8, 7.5 becomes 8, and 8 stays.
				if (appleX % 2 != 0) {
					appleX += 0.5f;
					if (appleX % 2 != 0) {
						appleX -= 1;
					}
				}
				float appleZ = Mathf.Abs (apple.transform.position.z);
				if (appleZ % 2 != 0) {
					appleZ += 0.5f;
					if (appleZ % 2 != 0) {
						appleZ -= 1;
					}
				}
				// Snapped values are tile centres, so this picks the apples of the target tile
				// only.
				if (Mathf.Abs (appleX - targetX) < 2 && Mathf.Abs (appleZ - targetZ) < 2) {
					apples.Add (apple);
				}
			}
			for (int i = 0; i < apples.Count; i++) {
				Debug.Log (apples [i].name);
				// FindGameObjectsWithTag returns active objects only, so a second call on this
				// tile finds nothing.
				apples [i].SetActive (false);
			}
		}
	}

	public void Exit(){
		Application.Quit ();
	}
}

/*
 * Drives a camera from mouse input and UI sliders. Each frame, unless blocked, the scroll wheel
 * changes the field of view, and a middle-button drag moves this object across the X/Z plane.
 * Which drag directions are allowed depends on how the camera's x and z compare to its height and
 * to zero. Slider callbacks set one camera coordinate directly and update a label, while Blocker
 * and UnBlocker switch the per-frame input off and on.
 */
using UnityEngine;
using UnityEngine.UI;


public class CameraScript : MonoBehaviour {

    public Camera cam;

    public Slider sliderZ;
    public Slider sliderX;
    public Slider sliderY;

    public Text textSliderZ;
    public Text textSliderX;
    public Text textSliderY;

    /// <summary>
    /// Bounds for the zoom value, which is written to fieldOfView, so these act as degrees from 5
    /// to 70.
    /// </summary>
    float cameraDistanceMax = 70;
    float cameraDistanceMin = 5;

    //Zoomovanie v MaterialStreet hre
    float cameraDistance = 10f;
    private float scrollSpeed = 0.5f;

    private Vector3 dragOrigin;
    public float dragSpeed = 1;

    /// <summary>
    /// When true, Update skips all scroll and drag handling; Blocker sets it, and UnBlocker and
    /// Start clear it.
    /// </summary>
    private bool block;

    private void Start() {
        block = false;
    }

    void Update()
    {
        if (!block)
        {
            //Posuvanie iba na rovine X a Z

            //Zoomovanie v MaterialStreet hre
            cameraDistance -= Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;
            // A wheel delta of 1 lowers the value by 0.5, which narrows the view; clamping keeps
            // it within 5..70 however far the wheel turns.
            cameraDistance = Mathf.Clamp(cameraDistance, cameraDistanceMin, cameraDistanceMax);
            cam.fieldOfView = cameraDistance;

            if (Input.GetMouseButtonDown(2))
            {
                // The press frame only records the anchor point, so no movement happens on the
                // first frame of a drag.
                dragOrigin = Input.mousePosition;
                return;
            }

            if (!Input.GetMouseButton(2)) return;

            // Offset from the anchor in viewport units (fractions of screen size). Because
            // dragOrigin is not reset while the button is held, the same offset is applied again
            // every frame, so holding the mouse still keeps the camera moving at a steady rate.
            Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);

            float updatedPos = cam.transform.position.y;

            float updatedPosXMax = 0;
            // The camera height is the boundary for the first two regions and zero for the last
            // two; the checks run in order, so only one region's rules apply per frame.
            float updatedPosXMin = updatedPos;

            //1. stvrtina
            if (cam.transform.position.x > updatedPosXMin)
            {
                // While x exceeds the height, only leftward drags move along X, and Z moves
                // forward only while z is below the height.
                if (pos.x < 0)
                {
                    Vector3 move = new Vector3(pos.x * dragSpeed, 0, 0);
                    transform.Translate(move, Space.World);
                }
                if (cam.transform.position.z < updatedPosXMin && pos.y > 0)
                {
                    Vector3 move1 = new Vector3(0, 0, pos.y * dragSpeed);
                    transform.Translate(move1, Space.World);
                }
            }
            //2. stvrtina
            else if (cam.transform.position.z > updatedPosXMin)
            {
                if (pos.y < 0)
                {
                    Vector3 move2 = new Vector3(0, 0, pos.y * dragSpeed);
                    transform.Translate(move2, Space.World);
                }
                if (cam.transform.position.x < updatedPosXMin && pos.x > 0)
                {
                    Vector3 move3 = new Vector3(pos.x * dragSpeed, 0, 0);
                    transform.Translate(move3, Space.World);
                }
            }
            //3. stvrtina
            else if (cam.transform.position.x < updatedPosXMax)
            {
                // While x is below zero, only rightward drags move along X, and Z moves back only
                // while z is above zero.
                if (pos.x > 0)
                {
                    Vector3 move = new Vector3(pos.x * dragSpeed, 0, 0);
                    transform.Translate(move, Space.World);
                }
                if (cam.transform.position.z > updatedPosXMax && pos.y < 0)
                {
                    Vector3 move1 = new Vector3(0, 0, pos.y * dragSpeed);
                    transform.Translate(move1, Space.World);
                }
            }
            //4. stvrtina
            else if (cam.transform.position.z < updatedPosXMax)
            {
                if (pos.y > 0)
                {
                    Vector3 move2 = new Vector3(0, 0, pos.y * dragSpeed);
                    transform.Translate(move2, Space.World);
                }
                if (cam.transform.position.x > updatedPosXMax && pos.x < 0)
                {
                    Vector3 move3 = new Vector3(pos.x * dragSpeed, 0, 0);
                    transform.Translate(move3, Space.World);
                }
            }
            //Kde splyvaju 4 stvrtiny
            else
            {
                // Inside all four bounds, a drag moves freely on both X and Z.
                Vector3 move4 = new Vector3(pos.x * dragSpeed, 0, pos.y * dragSpeed);
                transform.Translate(move4, Space.World);
            }
        }

    }

    public void MoveSliderZ()
    {
        // Doubling the slider value gives z, so a value of 10 gives z = 20; x and y are kept.
        cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y,
            sliderZ.value*2);

        // The label shows the raw slider value, not the scaled position.
        textSliderZ.text = "Veľkosť: " + sliderZ.value;
    }

    public void MoveSliderX()
    {
        cam.transform.position = new Vector3(sliderX.value * 2, cam.transform.position.y,
            cam.transform.position.z);

        textSliderX.text = "Veľkosť: " + sliderX.value;
    }

    public void MoveSliderY()
    {
        // Height uses a factor of 18, so a value of 2 puts the camera at y = 36; this also shifts
        // the drag boundaries used in Update.
        cam.transform.position = new Vector3(cam.transform.position.x, sliderY.value*18,
            cam.transform.position.z);

        textSliderY.text = "Veľkosť: " + sliderY.value;
    }

    public void Blocker()
    {
        block = true;
    }

    public void UnBlocker()
    {
        block = false;
    }
}

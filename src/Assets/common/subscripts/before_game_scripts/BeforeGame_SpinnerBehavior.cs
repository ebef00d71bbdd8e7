/*
 * Spins the attached UI element clockwise every frame at a rate that does not depend on the frame
 * rate.
 */
using UnityEngine;
using UnityEngine.UI;


public class BeforeGame_SpinnerBehavior : MonoBehaviour
{
    private float rotateSpeed = 200f;
    private RectTransform rectComponent;

    void Start()
    {
        rectComponent = GetComponent<RectTransform>();
    }

    void Update()
    {
        // A negative z angle turns clockwise, and 200 × 1.2 gives 240 degrees per second.
        rectComponent.Rotate(0f, 0f, -rotateSpeed * Time.deltaTime * 1.2f);
    }
}

using UnityEngine;

/// <summary>
/// Moves the sprite by parallaxVal times the camera x. At 0 the layer stays fixed in the world, and
/// at 1 it moves with the camera.
/// </summary>
public class Parallax : MonoBehaviour
{
    private float length;
    private float startPos;
    [SerializeField] private  GameObject cam;
    [SerializeField] private float parallaxVal;
    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Shows how far the camera has passed the layer. For example, camera x 20 with parallaxVal
        // 0.25 moves the layer 5 and gives a distance of 15.
        float distance = cam.transform.position.x * (1-parallaxVal);
        float displace = cam.transform.position.x * parallaxVal;

        transform.position = new Vector3(startPos + displace, transform.position.y, transform.position.z); //We have to move the object somehow

        //Below we will implement looping backgrounds:

        if (distance > startPos + length) {
            startPos += length;
        }
        else if (distance < startPos - length) {
            startPos -= length;
        }
    }
}

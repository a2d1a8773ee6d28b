/*
 * Pushes the Rigidbody toward an attractor on every physics step, but recomputes the direction
 * only every gravityUpdateTime seconds. For the main attractor it raycasts up to 10 units toward
 * its center and follows the surface normal. For other attractors it pulls straight at the
 * target's position. Touching a Path object makes that path the attractor.
 */
using UnityEngine;

public class Gravity : MonoBehaviour
{
    public float strengthOfAttraction = 9.6f;
    public Transform attractedTo;
    public Transform mainAttracton;
    Rigidbody rb;
    public Vector3 direction = Vector3.zero;
    
    public LayerMask lm;
    public float repeat;
    public float gravityUpdateTime;


    void Awake()
    {
        mainAttracton = GameObject.FindGameObjectWithTag("Planet").transform;
        attractedTo = mainAttracton;
        rb = gameObject.GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (repeat <= 0)
        {
            if (attractedTo == mainAttracton)
            {
                Vector3 dir = attractedTo.position - transform.position;
                RaycastHit hit;
                if (Physics.Raycast(transform.position, dir, out hit, 10, lm))
                {
                    // The reversed normal has length 1, while the fallback vectors keep the full
                    // distance. For example, at 5 units with no hit the force is 9.6 × 5 = 48
                    // rather than 9.6.
                    direction = -hit.normal;
                }
                else
                {
                    direction = attractedTo.position - transform.position;
                }
            }
            else
            {
                direction = attractedTo.position - transform.position;
            }
            repeat = gravityUpdateTime;
        }
        else
        {
            repeat -= Time.deltaTime;
        }
        rb.AddForce(strengthOfAttraction * direction, ForceMode.Force);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Path")
        {
            mainAttracton = col.transform;
            attractedTo = col.transform;
        }
    }




}

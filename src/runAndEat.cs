/*
 * Runs a dog toward MoveTowards after StartEating, stops it and sets the Eating animation when it
 * enters a trigger tagged "Bowl", and after Caught turns it toward LookAT on every physics step
 * and fires the Attack trigger.
 */
using UnityEngine;

public class runAndEat : MonoBehaviour
{
    public Transform MoveTowards;
    public Transform LookAT;
    [HideInInspector]
    public bool shouldRun;

    private bool look;
    private Animator Dog_anim;

    public float speed = 1f;

    // Start is called before the first frame update
    void Start()
    {
        Dog_anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (look)
            transform.LookAt(LookAT);

        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        if (shouldRun)
            transform.position = Vector3.MoveTowards(transform.position, MoveTowards.position, speed * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bowl")
        {
            shouldRun = false;
            Dog_anim.SetBool("Eating", true);
        }

    }

   

    public void Caught()
    {
        look = true;
        Dog_anim.SetTrigger("Attack");

    }

    public void StartEating()
    {
        // Faces the target once here, because per-step turning only starts after Caught.
        transform.LookAt(MoveTowards);
        Dog_anim.SetBool("Wallk", true);
        shouldRun = true;
    }
}

using UnityEngine;

public class Petroling : MonoBehaviour
{
    public Transform moveTowards;
    public float speed = 1f;
    private Animator m_anim;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Moves at most speed units per second and stops on the target without overshooting.
        transform.position = Vector3.MoveTowards(transform.position, moveTowards.position, speed * Time.deltaTime);
    }
}

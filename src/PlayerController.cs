using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The falling player: passes the current trigger to build the next level and stops on a wall.
/// </summary>
public class PlayerController : NetworkBehaviour
{
    public float Speed = 5f;
    private Rigidbody Body;
    private bool IsFalling = false;

    private void Awake()
    {
        Body = GetComponent<Rigidbody>();
    }

    public void StartGame()
    {
        IsFalling = true;
        Body.useGravity = true;
    }

    private void Update()
    {
        // Only the local player is steered, and only while it falls.
        if(isLocalPlayer && IsFalling)
            transform.position += new Vector3(Input.GetAxis("Horizontal") * Speed * Time.deltaTime, 0, 0);
    }

    private void OnTriggerEnter(Collider other)
    {
        // A player stopped on a wall passes no gap, even one it touches in the same step.
        if(IsFalling && other.gameObject == GeneratorLevels.Instance.Trigger)
            GeneratorLevels.Instance.GenerateLevel();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(IsFalling && collision.gameObject.tag == "Wall")
        {
            IsFalling = false;
            Body.useGravity = false;
            Body.velocity = Vector3.zero;
            GeneratorLevels.Instance.StopGame();
        }
    }
}

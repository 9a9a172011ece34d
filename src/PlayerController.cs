using UnityEngine;


/// <summary>
/// Drives the player from raw input through the Rigidbody and reports deaths and wins to
/// GameCommunicator.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;

    [SerializeField] private Rigidbody _rb;
    [SerializeField] private Animator _animator;

    [SerializeField] private float _speed = 1f;

    [SerializeField] private float _rotationSpeed = 100f; 

    private GameManager _GM;
    private UIManager _UI;


    private void Awake()
    {
        Instance = this;
    }

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {

        // Fetched in Start because both singletons are assigned in Awake.
        _GM = GameManager.Instance;
        _UI = UIManager.Instance;
    }

    // FIxedUpdate is called a fixed number of times per second
    void FixedUpdate()
    {

        // For the top down to make forward of player the same as camera's just inverse the Horizontal and Vertical inputs)
        Vector3 moveDir = new Vector3(-Input.GetAxisRaw("Vertical"), 0,Input.GetAxisRaw("Horizontal"));
       

        // Keeping the current y velocity leaves falling to gravity.
        _rb.linearVelocity = new Vector3(moveDir.x * _speed, _rb.linearVelocity.y, moveDir.z * _speed);

        // Sum of the absolute axes: 0 when idle, 1 on one key, 2 on a diagonal with keyboard
        // input.
        _animator.SetFloat("Speed", Mathf.Abs(moveDir.x) + Mathf.Abs(moveDir.z));

        // If we are moving, then we will rotate to face the direction we are moving in.
        if(moveDir != Vector3.zero)
        {
            Quaternion targetRot = Quaternion.LookRotation(moveDir);
            // _rotationSpeed is degrees per second. 100 gives 2° per step at a 0.02 s fixed step.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRot, _rotationSpeed * Time.fixedDeltaTime);
        }

    }

    /// <summary>
    /// A collision callback, so spikes and the victory object need non-trigger colliders.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {

        // When Player Dies When Touching Death The Death Sequence Begins
        if (other.gameObject.CompareTag("spikes"))
        {
            /*
            We Call The Instance of GameCommunicator To Call The Death 
            Function In the Script. We Use GameCommunicator Instance Because 
            We Need To Call Functions Independently of The GameObject Its 
            Attached To
            */
            GameCommunicator.Instance.Death();

        }
        else if (other.gameObject.CompareTag("Victory"))
        {
            GameCommunicator.Instance.PlayerWon();
        }

    }
}

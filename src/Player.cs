/*
 * Moves a Rigidbody2D sideways from the Movement input action by setting its velocity directly on
 * each physics step.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField]
    private float _speed;
    private PlayerActions _playerActions;
    private Rigidbody2D _playerRB;
    private Vector2 _moveInput;




    private void Awake()
    {
        _playerActions = new PlayerActions();
        _playerRB = GetComponent<Rigidbody2D>();
        if(_playerRB == null)
        {
            Debug.LogError("Rigidbody 2D is NULL!");
        }
    }
    private void OnEnable()
    {       
        _playerActions.Player_Map.Enable();
    }
    private void OnDisable()
    {
        _playerActions.Player_Map.Disable();
    }
    
    private void FixedUpdate()
    {
        _moveInput = _playerActions.Player_Map.Movement.ReadValue<Vector2>();
        // Vertical input is dropped, so the body's y velocity is set to zero on every step,
        // overriding gravity and any other vertical forces.
        _moveInput.y = 0;
        _playerRB.velocity = _moveInput * _speed;
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

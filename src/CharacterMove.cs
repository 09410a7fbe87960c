/*
 * Moves a character round the planet: OnMovement stores the latest input, and each Update while
 * canMove holds adds x times speed times frame time to position and rotates to match.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CharacterMove : MonoBehaviour
{
    public RotationCenter center;
    // Turns per second at full input.
    public float speed = 0.1f;
    // In turns around the planet, as Placeable.progress.
    public float position;
    public int dir = 1;
    public Vector2 movement;
    public bool canMove = true;
    public bool canJump = true;

    public void OnMovement(InputAction.CallbackContext context)
    {
        movement = context.ReadValue<Vector2>();
    }

    void Update()
    {
        if (!canMove)
            return;
        // With x at zero dir keeps its last value.
        if (movement.x > 0) dir = 1;
        if (movement.x < 0) dir = -1;
        position += movement.x * speed * Time.deltaTime;
        transform.rotation = Quaternion.Euler(0, 0, position * 360);
    }
}

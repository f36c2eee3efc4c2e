using UnityEngine;

/// <summary>
/// Moves back and forth across the pile, along x for left and along z for right, or falls once
/// dropped.
/// </summary>
public class Block : MonoBehaviour {
    public enum Direction { left, right }

    public Direction direction;
    public bool enableMovement;

    public float speed = 4;
    public float moveRange = 5;
    public float increment = 0.2f;
    public float fallSpeed = 10;
    public float destroyDepth = 30;

    private Vector3 startPosition;
    private float moved;
    private bool falling;

    void Start()
    {
        startPosition = transform.position;
        moved = 0;
    }

    void Update()
    {
        if (falling)
        {
            Vector3 pos = transform.position;
            pos.y -= fallSpeed * Time.deltaTime;
            transform.position = pos;
            if (pos.y < startPosition.y - destroyDepth)
            {
                Destroy(gameObject);
            }
        }
        else if (enableMovement)
        {
            // One trip is two moveRanges, from one end of the pile to the other, then back.
            moved += speed * Time.deltaTime;
            float path = moved % (moveRange * 4);
            if (path > moveRange * 2)
            {
                path = moveRange * 4 - path;
            }

            Vector3 pos = startPosition;
            if (direction == Direction.left)
            {
                pos.x += path;
            }
            else
            {
                pos.z += path;
            }
            transform.position = pos;
        }
    }

    public void RevertDirection()
    {
        direction = direction == Direction.left ? Direction.right : Direction.left;
    }

    public void SetFallingBlock()
    {
        enableMovement = false;
        falling = true;
    }

    public void TriggerIncrement()
    {
        Vector3 scale = transform.localScale;
        scale.x += increment;
        scale.z += increment;
        transform.localScale = scale;
    }
}

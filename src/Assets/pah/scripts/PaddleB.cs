/*
 * Moves the paddle up or down while an arrow key is held, one step per physics tick, with no
 * position limit.
 */
using System;
using UnityEngine;

[Serializable]
public class PaddleB : MonoBehaviour
{
    public float paddleSpeed = 0.5f;

    public virtual void FixedUpdate()
    {
        if (Input.GetKey("up"))
        {
            Vector3 position = transform.position;
            position.y = position.y + paddleSpeed;
            transform.position = position;
        }
        // This is a separate check, not an else, so holding both keys adds and then subtracts
        // paddleSpeed, leaving the paddle in place.
        if (Input.GetKey("down"))
        {
            Vector3 position = transform.position;
            position.y = position.y - paddleSpeed;
            transform.position = position;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
    }

    public virtual void Main()
    {
    }
}

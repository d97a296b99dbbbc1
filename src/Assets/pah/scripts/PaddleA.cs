/*
 * Moves its paddle on y each physics step from the keyboard: W raises it, and S lowers it, or G
 * when specialBlackFlags is set. Ball writes paddleSpeedFactor, randomFlag and specialBlackFlags
 * on paddle B's instance by property name.
 */
using System;
using UnityEngine;
		
[Serializable]
public class PaddleA : UnityEngine.MonoBehaviour
{
	public float paddleSpeed;

	public float paddleSpeedFactor;

	public bool randomFlag;

	public bool specialBlackFlags;

	public PaddleA()
	{
		this.paddleSpeed = 0.5f;
		this.paddleSpeedFactor = 1f;
	}

	public virtual void FixedUpdate()
	{
		if (UnityEngine.Input.GetKey("w"))
		{
			// With randomFlag set, a held key moves the paddle on only about a quarter of steps.
			if (!this.randomFlag || (this.randomFlag && UnityEngine.Random.Range(0, 1f) < 0.25f))
			{
				UnityEngine.Vector3 position = this.transform.position;
				// Step size is paddleSpeed * paddleSpeedFactor, 0.5 units by default.
				position.y += this.paddleSpeed * this.paddleSpeedFactor;
				this.transform.position = position;
			}
		}
		if (!this.specialBlackFlags && UnityEngine.Input.GetKey("s") || this.specialBlackFlags && UnityEngine.Input.GetKey("g"))
		{
			if (!this.randomFlag || (this.randomFlag && UnityEngine.Random.Range(0, 1f) < 0.25f))
			{
				UnityEngine.Vector3 position = this.transform.position;
				position.y -= this.paddleSpeed * this.paddleSpeedFactor;
				this.transform.position = position;
			}
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
	}
}

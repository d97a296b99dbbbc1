/*
 * Unity menu component that declares update, mouse-click and Main hooks, each with an empty body.
 */
using System;
using UnityEngine;

[Serializable]
public class IxvotecPongMenu : MonoBehaviour
{
    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
    }

    public virtual void Main()
    {
    }
}

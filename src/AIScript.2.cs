using UnityEngine;

/// <summary>
/// Computer-controlled fighter. It only fetches its components and defines no Update of its own.
/// </summary>
public class AIScript : IFighter {

    Rigidbody2D rb;
    protected override void Awake()
    {
        base.Awake();
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }
}

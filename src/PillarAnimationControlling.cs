using UnityEngine;

public class PillarAnimationControlling : MonoBehaviour
{
    Animator animator;
    SpriteRenderer spriteRenderer;
    Repairable repairable;
    Sprite[] sprites;
    [SerializeField] private AnimationClip breakingAnimationClip;
    [SerializeField] private AnimationClip collapsingAnimationClip;

    void Awake()
    {
    }

    void Start()
    {
        this.animator = this.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
        // Kept off so the pillar stays still until it collapses.
        this.animator.enabled = false;
        this.spriteRenderer = this.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        this.repairable = this.gameObject.GetComponent<Repairable>();
    }

    // Update is called once per frame
    void Update()
    {
        // Exact zero is reached because Repairable clamps health at 0. Playing the clip every
        // frame while the pillar is dead lets it go on.
        if (this.repairable.HealthPercentage == 0) { this.animator.enabled = true; this.animator.Play(this.collapsingAnimationClip.name); }

        if (this.repairable.HealthPercentage == 0)
        {
            // Destroys the pillar once the clip reaches its end; a looping clip passes 1 as well.
            if (this.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) { Destroy(this.gameObject); }
        }
    }
}

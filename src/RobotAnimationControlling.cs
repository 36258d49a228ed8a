/*
 * Each frame picks the robot's clip from its Repairable health fraction and, once the exploding
 * clip has played through, destroys the robot.
 */
using UnityEngine;

public class RobotAnimationControlling : MonoBehaviour
{
    Animator animator;
    Repairable repairable;
    [SerializeField] private AnimationClip healthyAnimationClip;
    [SerializeField] private AnimationClip breakingAnimationClip;
    [SerializeField] private AnimationClip explodingAnimationClip;

    void Awake()
    {
    }

    void Start()
    {
        this.animator = this.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
        this.repairable = this.gameObject.GetComponent<Repairable>();
    }

    // Update is called once per frame
    void Update()
    {
        string animationName = null;

        // Exactly 0 is reachable because Repairable floors health at 0; a fraction of exactly 0.5
        // counts as breaking, while 0.51 counts as healthy.
        if (this.repairable.HealthPercentage == 0) { animationName = this.explodingAnimationClip.name; }
        else if (this.repairable.HealthPercentage > 0.5) { animationName = this.healthyAnimationClip.name; }
        else if (this.repairable.HealthPercentage <= 0.5) { animationName = this.breakingAnimationClip.name; }

        this.animator.Play(animationName);

        if (this.repairable.HealthPercentage == 0)
        {
            // A normalizedTime of 1 means the current state on layer 0 has played through once.
            if (this.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) { Destroy(this.gameObject); }
        }
    }
}

using UnityEngine;

public class Repairing : MonoBehaviour
{
    [SerializeField] private float repairRate = 1;
    /// <summary>
    /// Set every frame by Controllable from the E key.
    /// </summary>
    private bool now;
    private Animator animator;
    [SerializeField] private AnimationClip repairingAnimationClip;

    /// <summary>
    /// Read by Repairable.repair and multiplied by its own rate multiplier.
    /// </summary>
    public float RepairRate { get { return this.repairRate; } set { this.repairRate = value; } }
    public bool Now { get { return this.now; } set { this.now = value; } }

    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// This method is empty.
    /// </summary>
    private void repair()
    {
    }
}

using UnityEngine;

public class Repairing : MonoBehaviour
{
    [SerializeField] private float repairRate = 1;
    /// <summary>
    /// How near a Repairable must be to be repaired; 3 covers a pillar from the middle of its cell.
    /// </summary>
    [SerializeField] private float reach = 3;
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
        this.animator = this.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.now) { this.repair(); }
    }

    /// <summary>
    /// Repairs the nearest Repairable within reach and plays the repairing clip; with none in reach, does nothing.
    /// </summary>
    private void repair()
    {
        Repairable nearest = null;
        float nearestDistance = this.reach;
        foreach (var repairable in FindObjectsOfType<Repairable>())
        {
            float distance = Vector3.Distance(repairable.transform.position, this.transform.position);
            if (distance <= nearestDistance) { nearest = repairable; nearestDistance = distance; }
        }

        if (nearest == null) { return; }
        nearest.repair(this);
        this.animator.Play(this.repairingAnimationClip.name);
    }
}

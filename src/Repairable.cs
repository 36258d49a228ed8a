/*
 * Keeps a health value that drains continuously and is topped up by repair calls, reporting it as
 * a fraction of maximum health.
 */
using UnityEngine;

public class Repairable : MonoBehaviour
{
    [Header("Health Attributes")] [Range(0.0f, 1000.0f)] [SerializeField] private int startingMaxHealth = 1000;
    [Space]
    [Range(0.0f, 1000.0f)] [SerializeField] private int healthDecreaseRatePerSecond;
    [Range(0.0f, 10.0f)] [SerializeField] private double repairRateMultiplier = 1;
    [Range(0.0f, 1000.0f)] [SerializeField] private int maxHealth;
    [Range(0.0f, 1000.0f)] [SerializeField] private float health;

    void Awake()
    {
        // Both values are reset from startingMaxHealth here, so inspector values for health and
        // maxHealth are overwritten.
        this.health = this.maxHealth = this.startingMaxHealth;
    }

    void Start()
    {
    }

    void Update()
    {
        this.health -= this.healthDecreaseRatePerSecond * Time.deltaTime;
        this.health = Mathf.Max(this.health, 0);
    }

    public void repair(Repairing repairer)
    {
        // A fully drained object can no longer be repaired, and each call adds a fixed amount
        // rather than one scaled by frame time.
        if (health > 0) { this.health += (float)(this.repairRateMultiplier * repairer.RepairRate); }
        this.health = Mathf.Clamp(this.health, 0, this.maxHealth);
    }

    public float HealthPercentage
    {
        get { return this.health / this.maxHealth; }
    }
}

/*
 * Each frame, turns this object about the vertical axis toward the object at the path
 * Mine/Player(Clone), easing at a rate scaled by damp.
 */
using UnityEngine;

public class FacingPlayer : MonoBehaviour
{
    [SerializeField] private int damp;
    void Update()
    {
        Quaternion rotationToPlayer = Quaternion.LookRotation(GameObject.Find("Mine/Player(Clone)").transform.position - this.transform.position);
        float eulerY = rotationToPlayer.eulerAngles.y;
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.AngleAxis(eulerY, Vector3.up), Time.deltaTime * this.damp);
    }
}

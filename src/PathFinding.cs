using UnityEngine;

/// <summary>
/// Has no behaviour yet; all three Unity callbacks are empty.
/// </summary>
public class PathFinding : MonoBehaviour
{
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
}

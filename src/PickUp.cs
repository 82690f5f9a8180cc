using UnityEngine;

/// <summary>
/// An item the player can carry; DeathPlane puts a fallen ice item back at startPosition.
/// </summary>
public class PickUp : MonoBehaviour
{
    public pickUpType type;
    public Vector3 startPosition;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = gameObject.transform.position;
    }
}

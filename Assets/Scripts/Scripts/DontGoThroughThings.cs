using UnityEngine;

public class DontGoThroughThings : MonoBehaviour
{
    // Small value to avoid floating point errors
    public float skinWidth = 0.1f;

    // What layer(s) to perform collisions against
    public LayerMask layerMask;
    
    // Stores our minimum distance we check against
    private float minimumExtent;
    
    // Stores how much we should actually move each step
    private float partialExtent;
    
    // Stores the square of the minimum distance to avoid calculating the square root
    private float sqrMinimumExtent;
    
    // Stores the vector to our previous position
    private Vector3 previousPosition; 
    
    // Cache a reference to the rigidbody, just so we can manipulate the object and not the fixed update called script
    private Rigidbody myRigidbody;

    /// <summary>
    /// Ignored layer pairs are global physics state and affect every object on those layers.
    /// </summary>
    void Awake()
    {
		//Arrows Do not collide with PlayerVoodoo so that the arrow can pass through buildings when 'unfrozen'
		Physics.IgnoreLayerCollision(10,16); 
		Physics.IgnoreLayerCollision(10,11);
		Physics.IgnoreLayerCollision(10,18); 
        // Cache the rigidbody
        myRigidbody = rigidbody;

        // Updates our position
        previousPosition = myRigidbody.position;

        // Get the size of the minimum extent (X Y or Z)
        minimumExtent = Mathf.Min(Mathf.Min(collider.bounds.extents.x, collider.bounds.extents.y), collider.bounds.extents.z);

        // Get our actual movement distance
        partialExtent = minimumExtent * (1.0f - skinWidth);

        // Get our squared minimum distance
        sqrMinimumExtent = minimumExtent * minimumExtent;
    }

    /// <summary>
    /// Catches steps longer than the smallest collider extent, which could skip past thin
    /// colliders. Example: extents 0.05, 0.2, 0.5 give min 0.05 and partial 0.045; a 0.1 step is
    /// raycast and, on a hit, the body is placed 0.045 short of the hit point.
    /// </summary>
    void FixedUpdate()
    {
        // How much moved since last frame.
        Vector3 movementThisStep = myRigidbody.position - previousPosition;

        // Get the squared magnitude of the  movement this step
        float movementSqrMagnitude = movementThisStep.sqrMagnitude;
        
        // If the magnitude was larger than the distance we need to move
        if (movementSqrMagnitude > sqrMinimumExtent)
        {
            // Get the actual distance
            float movementMagnitude = Mathf.Sqrt(movementSqrMagnitude);
            
            // Needs to be hit later
            RaycastHit hitInfo;

            // Check for a lateral obstruction
            if (Physics.Raycast(previousPosition, movementThisStep, out hitInfo, movementMagnitude, layerMask.value))
            {
                // Set current position to hit position - partial extent.
                myRigidbody.position = hitInfo.point - (movementThisStep / movementMagnitude) * partialExtent;
            }
        }
        
        // Stored after any correction, so the next step is measured from the corrected position.
        previousPosition = myRigidbody.position;
    }

    /// <summary>
    /// A hit on layer 9, 14 or 19 switches this check off; nothing here turns it back on.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        // If the layer is a destructable
        if (collision.gameObject.layer == 9)
        {
            DontGoThroughThings dontGoThroughThings = GetComponent<DontGoThroughThings>();
            dontGoThroughThings.enabled = false;
        }

        //If the layer is a leaf
        if (collision.gameObject.layer == 14)
        {
            DontGoThroughThings dontGoThroughThings = GetComponent<DontGoThroughThings>();
            dontGoThroughThings.enabled = false;
        }
        //If the layer is a box
        if (collision.gameObject.layer == 19)
        {
            DontGoThroughThings dontGoThroughThings = GetComponent<DontGoThroughThings>();
            dontGoThroughThings.enabled = false;
        }
    }
}

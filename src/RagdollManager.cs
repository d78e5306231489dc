using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds an enemy's ragdoll bones and drags one of them with a single spring joint.
/// </summary>
public class RagdollManager : MonoBehaviour
{
    [SerializeField]
    private EnemyTriggerAction triggerAction;
    public GameObject[] list;
    List<Rigidbody> rb = new List<Rigidbody>();
    // Передвижения тела

    public bool attachToCenterOfMass;
    public float maxDistance = 100f;

    public float spring = 50f;			// Spring value that determines how easy the object can be dragged.
    public float damper = 5f;			// Damper for movement. 
    public float drag = 10f;			// Drag value of the selected rigidbody.
    public float angularDrag = 5f;		// Angular drag on the rigidbody while selected. 
    public float distance = 0.2f; // Target distance between the dragged object and the spring's end position.

    SpringJoint springJoint;            // The spring joint object.

    /// <summary>
    /// All listed bones start kinematic until StartRagdoll releases them.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < list.Length; i++) 
        {
            rb.Add(list[i].GetComponent<Rigidbody>());
        }
        for (int i = 0; i < rb.Count; i++) 
        {
            rb[i].isKinematic = true;
        }
    }

    public void StartRagdoll()
    {
        for (int i = 0; i < rb.Count; i++)
        {
            rb[i].isKinematic = false;
        }
    }

    /// <summary>
    /// Called every frame while a body is dragged. One dragger object is created lazily and reused,
    /// moved to pos, and connected to _rb each call.
    /// </summary>
    public void DragBody(Transform pos, Rigidbody _rb)
    {

        // Check if we have a spring joint, if not, create one.
        if (!springJoint)
        {
            GameObject go = new GameObject("Rigidbody dragger");                    // Create our game object.
            Rigidbody body = go.AddComponent<Rigidbody>();                          // Add a rigidbody component.
            body.isKinematic = true;                                                // Set kinematic to true.
            springJoint = go.AddComponent<SpringJoint>();                           // Add a spring joint component.
        }

        // Set the position of our spring joint.
        springJoint.transform.position = pos.position;

        if (attachToCenterOfMass)
        {
        }
        else
        {
            springJoint.anchor = Vector3.zero;
        }

        springJoint.spring = spring;                    // Set the spring value.
        springJoint.damper = damper;                    // Set the damper value.
        springJoint.maxDistance = distance;             // Set the maximal distance the spring can be stretched.
        springJoint.connectedBody = _rb;                // Connect the selected rigidbody to our object.

        StartCoroutine(DragObject());                                                   // Enter the drag object coroutine.
    }
    /// <summary>
    /// Raises drag and angular drag on the connected body so it trails the spring instead of
    /// swinging.
    /// </summary>
    IEnumerator DragObject()
    {
        // Store the old drag and angular drag values of the selected rigidbody.
        float oldDrag = springJoint.connectedBody.drag;
        float oldAngularDrag = springJoint.connectedBody.angularDrag;

        // Set the rigidbodies drag and angular drag values.
        springJoint.connectedBody.drag = drag;
        springJoint.connectedBody.angularDrag = angularDrag;

        yield return null;      // Wait until next frame.
    }

    /// <summary>
    /// Force goes to the first listed bone only; list must be non-empty and Start must already have
    /// run.
    /// </summary>
    public void AddForce(Vector3 _vector)
    {
        rb[0].AddForce(_vector);
    }
}

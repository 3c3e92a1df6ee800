/*
 * Keeps a world-space path from the parent's position through each pathNode to this object's
 * position. The path is rebuilt in Awake and on every gizmo draw, which shows it in red and this
 * object's forward in yellow.
 */
using UnityEngine;

public class ElementPath : MonoBehaviour {

    public Vector3[] path;
    public GameObject[] pathNode;

    void Awake()
    {
        UpdatePath();
        Camera cam = GetComponent<Camera>();
        if (cam != null)
            Destroy(cam);
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;

        UpdatePath();
        if (path.Length > 1)
            for (int a = 1; a < path.Length; a++)
            {
                Gizmos.DrawLine(path[a - 1], path[a]);
                Gizmos.DrawSphere(path[a], 5f);
            }
        Gizmos.DrawSphere(transform.position, 10f);

        Gizmos.color = Color.yellow;
        Gizmos.DrawRay(transform.position, transform.forward * 100);
    }

    void UpdatePath()
    {
        // The array is reallocated only when the node count changes; three nodes give five points:
        // parent, the three nodes, then self.
        if (path == null || path.Length != 2 + pathNode.Length)
            path = new Vector3[2 + pathNode.Length];
        // Needs a parent transform, so a root object throws here.
        path[0] = transform.parent.position;
        path[path.Length - 1] = transform.position;
        for (int a = 0; a < pathNode.Length; a++)
            path[a + 1] = pathNode[a].transform.position;
    }
}

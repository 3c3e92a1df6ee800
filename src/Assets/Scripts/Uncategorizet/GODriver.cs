/*
 * Moves a target transform from the current ElementPath node to another along a path. A Bezier
 * position interpolator and a rotation interpolator are driven by a LateTimer's rate. GetPath sets
 * nextNode, which the rotation Init needs. When time is up, node becomes nextNode and MoveStoped
 * fires.
 */
using UnityEngine;

public class GODriver : MonoBehaviour
{
    public event System.Action<GODriver> MoveStoped;

    public IMoveInterp move, rot;
    public Transform target;
    public Transform currentNode { get { return node.transform; } }

    public ElementPath node;
    private ElementPath nextNode;

    void Awake()
    {
        target.position = node.transform.position;
        target.forward = node.transform.forward;
        move = new BezierCurvesInterp();
        rot = new TargetRotInterp(target);
    }

    public void MoveToPointImmediately(ElementPath path)
    {
        target.transform.position = path.transform.position;
        target.transform.rotation = path.transform.rotation;
    }

    public void MoveToPoint(ElementPath path, float time)
    {
        Vector3[] p = GetPath(path);
        if (p == null || p.Length == 0)
            p = new Vector3[1];
        // The first point is replaced with the target's current position, so the curve starts
        // where the target is. An empty path becomes this single point.
        p[0] = target.position;
        if (move.Init(p) && rot.Init(new Vector3[] { nextNode.transform.forward }))
        {
            LateTimer timer = Timer.Create<LateTimer>(gameObject);
            timer.SetTime(time);
            timer.OnTick += OnTimerTick;
            timer.OnTimeIsUp += ((t) =>
            {
                node = nextNode;
                if (MoveStoped != null)
                    MoveStoped(this);
                t.Stop();
            });
        }
    }

    private void OnTimerTick(Timer lt, float deltaTime)
    {
        float u = lt.rate;
        target.position = move.PathInterpolation(u);
        target.forward = rot.PathInterpolation(u);
    }

    private Vector3 CalcForward(Vector3 p)
    {
        Vector3 tmp = p - transform.position;
        tmp.y = 0;
        return Vector3.Normalize(tmp);
    }

    private Vector3[] GetPath(ElementPath ePath)
    {
        // If the destination is the current node's parent, the current path is reversed (self back
        // to parent). Otherwise the destination's path is used forward. Both are copies, so
        // overwriting point 0 leaves the node paths intact.
        if (currentNode.parent.name == ePath.name)
        {
            nextNode = ePath;
            Vector3[] r = new Vector3[node.path.Length];

            System.Array.Copy(node.path, r, node.path.Length);
            System.Array.Reverse(r);
            return r;
        }
        else
        {
            nextNode = ePath;
            return (Vector3[])nextNode.path.Clone();
        }
    }

}

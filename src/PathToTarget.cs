/*
 * Tests whether a NavMesh walk exists from the teleport to the control console's path point, using
 * a temporary agent made for the test. When the static draw flag is set, the computed path is
 * drawn as a yellow line.
 */
using UnityEngine;
using UnityEngine.AI;

public class PathToTarget : MonoBehaviour
{
    public static PathToTarget instance;
    GameObject objLine;
    public static bool draw = false;

    void Awake()
    {
        instance = this;
    }

    public bool CheckPath()
    {
        // False when either the teleport or the console is missing.
        bool _complite = false;
        if (ControlGame.instance.teleport != null)
        {
            // A throwaway GameObject at the teleport holds an agent sized 0.35 radius and 1.81
            // height, and it is destroyed once the path is computed.
            GameObject ObjWay = new GameObject("PathAgent");
            ObjWay.transform.position = ControlGame.instance.teleport.transform.position;
            NavMeshAgent _agent = ObjWay.AddComponent<NavMeshAgent>();
            _agent.radius = 0.35f;
            _agent.height = 1.81f;
            NavMeshPath _path = new NavMeshPath();
            if (ControlGame.instance.controlConsole != null)
            {
                _complite = CalculateNewPath(ControlGame.instance.controlConsole.pointPath.position, _path, _agent);
            }
            else _complite = false;
            Destroy(ObjWay);
        }
        else _complite = false;
        Debug.Log("Path complite: " + _complite);
        return _complite;
    }

    public bool CalculateNewPath(Vector3 pos, NavMeshPath _path, NavMeshAgent agent)
    {
        bool _status = false;
        bool _samplePosition = false;

        // The path is drawn before its status is checked, so partial or invalid paths are shown
        // too.
        agent.CalculatePath(pos, _path);
        DrawLine(_path);
        if (_path.status != NavMeshPathStatus.PathComplete) _status = false;
        else _status = true;

        NavMeshHit _navHit;
        // The target must also lie within 0.25 of the NavMesh on any area (mask -1); a complete
        // path to a point farther off still returns false.
        if (NavMesh.SamplePosition(pos, out _navHit, 0.25f, -1))
        {
            _samplePosition = true;
        }
        else
            _samplePosition = false;

        if (_status && _samplePosition) return true;
        else return false;
    }

    /// <summary>
    /// Draws only while the static draw flag is set. The previous line and its material are
    /// destroyed first, so only the latest path stays visible.
    /// </summary>
    void DrawLine(NavMeshPath path)
    {
        if (draw)
        {
            if (objLine != null)
            {
                Destroy(objLine.GetComponent<LineRenderer>().sharedMaterial);
                Destroy(objLine);
            }
            objLine = new GameObject("Obj Line");
            LineRenderer lineRenderer = objLine.AddComponent<LineRenderer>();
            lineRenderer.material = new Material(Shader.Find("Sprites/Default")) { color = Color.yellow };
            lineRenderer.startWidth = 0.1f;
            lineRenderer.endWidth = 0.1f;
            lineRenderer.startColor = Color.yellow;
            lineRenderer.endColor = Color.yellow;

            lineRenderer.positionCount = path.corners.Length;
            for (int i = 0; i < path.corners.Length; i++)
            {
                lineRenderer.SetPosition(i, path.corners[i]);
            }
        }
    }
}

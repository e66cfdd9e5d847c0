/*
 * Places a decal where a left click's camera ray hits a collider. The object moves to the hit
 * point, faces along the ray, and passes that pose to the decal manager. When cutter is set, its
 * mesh cut runs once on a separate thread, and the decal is built after that thread has ended.
 */
using UnityEngine;
using SolvoTix;
using System.Threading;

public class ObtariaTesting : MonoBehaviour
{
    public float size = 1;
    private CDecalMeshCutter cutter;

    public Material m;
    public Transform target;

    private Thread thread;
    public CDecalManager dm;
    private bool threadStarted;

    void Start()
    {

    }
    void Update()
    {

        RaycastHit hit;
        Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(r, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Turning this transform to face along the ray first lets its rotation serve as
                // the decal's orientation.
                transform.forward = r.direction;
                transform.position = hit.point;
                dm.AddDecal(hit.transform, hit.point, transform.rotation, m, size);
            }
        }

        if (cutter != null)
        {
            if(!threadStarted)
            {
                thread = new Thread(cutter.GetDecalRenderer);
            thread.Start();
                threadStarted = true;
        }

            if(!thread.IsAlive)
        cutter.CreateDecal();
    }
    }


    void OnDrawGizmos()
{
}
}

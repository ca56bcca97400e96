/*
 * Each frame casts a forward ray up to DistanceCheck; cacheHud keeps the bl_Hud currently shown so
 * it can be hidden once the ray leaves it or hits nothing.
 */
using UnityEngine;

public class bl_RayHelper : MonoBehaviour
{
    private bl_Hud cacheHud;
    public float DistanceCheck = 50;

    void Start()
    {
       
    }

    void Update()
    {
        RaycastHit hit;
        Vector3 fwd = transform.forward;
        Debug.DrawRay(transform.position, fwd, Color.green);
        if (Physics.Raycast(transform.position, fwd, out hit, DistanceCheck))
        {
            // Runs before the show step, so switching targets hides the old hud first; staying on
            // the same hud skips the hide.
            if (cacheHud != null && cacheHud != hit.transform.GetComponent<bl_Hud>())
            {
                cacheHud.Hide();
                cacheHud = null;
            }
            // Show is repeated every frame the ray stays on a dynamic hud.
            if (hit.transform.GetComponent<bl_Hud>() != null && hit.transform.GetComponent<bl_Hud>().HudInfo.ShowDynamically)
            {
                cacheHud = hit.transform.GetComponent<bl_Hud>();
                cacheHud.Show();
            }
        }
        else
        {
            if (cacheHud != null)
            {
                cacheHud.Hide();
                cacheHud = null;
            }
        }
    }
}

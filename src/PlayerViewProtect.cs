/*
 * Keeps this object visible. Each frame it casts a ray from the main camera toward this object,
 * and the first object on LayerMask within 50 units gets ProtectMaterial. The object's saved
 * materials are restored when the ray hits something else or nothing.
 */
using UnityEngine;

public class PlayerViewProtect : MonoBehaviour
{
    public LayerMask LayerMask;
    public Material ProtectMaterial;
    Material[] originMaterials;
    GameObject hitObj;

    private void Update()
    {
        var ray = new Ray(Camera.main.transform.position, directionTo(Camera.main.transform.position, transform.position));
        Debug.DrawRay(ray.origin, ray.direction);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 50, LayerMask))
        {
            // Swaps only when the hit object changes, so originMaterials is not overwritten with
            // ProtectMaterial.
            if (hitObj == null || hitObj != hit.collider.gameObject)
            {
                Renderer render;
                //rest pre obj
                if (hitObj != null)
                {
                    render = hitObj.GetComponent<Renderer>();
                    render.materials = originMaterials;
                }

                hitObj = hit.collider.gameObject;

                render = hit.collider.gameObject.GetComponent<Renderer>();
                // Objects without a Renderer are not tracked.
                if (render == null)
                {
                    hitObj = null;
                }
                else
                {
                    originMaterials = render.materials;
                    // The material setter replaces only the first slot, and any other slots stay
                    // as they were.
                    render.material = ProtectMaterial;
                }
            }
        }
        else if (hitObj != null)
        {
            Renderer render = hitObj.GetComponent<Renderer>();
            render.materials = originMaterials;
            hitObj = null;
            originMaterials = null;
        }
    }

    private Vector3 directionTo(Vector3 rFrom, Vector3 rTo)
    {
        return (rTo - rFrom).normalized;
    }
}

/*
 * Casts a ray straight down from the ball each frame and places the shadow object 5 units above
 * the hit point, hiding the shadow when nothing lies below.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour
{
    public GameObject ShadowObj;
    public RaycastHit GroundHit;

    void Start()
    {
        // Detaching the shadow means it no longer moves or rotates with the ball's transform;
        // Update sets its world position directly.
        ShadowObj.transform.parent = null;
    }

    void Update()
    {
        // The ray has no length limit, so the shadow stays visible at any height above a collider.
        if (Physics.Raycast(transform.position, Vector3.down, out GroundHit))//重力のベクトル方向に向かってRay飛ばす
        {
            ShadowObj.SetActive(true);
            Vector3 HitRayObj = GroundHit.point;
            ShadowObj.transform.position = new Vector3(HitRayObj.x,
                                                      HitRayObj.y + 5,
                                                      HitRayObj.z                                                       
                                                      );//よくわからない無の誤差
            
        }
        else
        {
            ShadowObj.SetActive(false);
        }

    }
}

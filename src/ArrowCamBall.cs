/*
 * Keeps this object on the arrow's position each frame and shows its mesh only while the arrow
 * sprite is enabled.
 */
using UnityEngine;

public class ArrowCamBall : MonoBehaviour {

    public SpriteRenderer Arrow;
    public MeshRenderer ThisMesh;

    void Update()
    {
            transform.position = Arrow.gameObject.transform.position;
        if (Arrow.enabled)
        {
            ThisMesh.enabled = true;
        }
        else
        {
            ThisMesh.enabled = false;
        }


    }
}

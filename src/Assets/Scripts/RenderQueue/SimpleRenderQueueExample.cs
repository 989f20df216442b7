/*
 * On start, sets the render queue of this object's MeshRenderer material to 0, ahead of the usual
 * queues.
 */
using UnityEngine;

namespace Assets.Scripts.RenderQueue
{
    public class SimpleRenderQueueExample : MonoBehaviour
    {
        // Use this for initialization
        void Start() 
        {
            Material material = gameObject.GetComponent<MeshRenderer>().material;
            material.renderQueue = 0;
        }
    }
}

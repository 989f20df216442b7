/*
 * Animates a reflection rotation on a car's body and glass materials. It turns that rotation, and
 * the car's wheel spinning, off while the car is far from the main camera. StartLogic and
 * StopLogic gate the rotation, and SetBodyColor tints the body materials.
 */
using UnityEngine;

public class SetRotation : MonoBehaviour 
{
	private float currentDistance;
	private float timer;
	private Vector3 direction = new Vector3(1, 0, 0);

    public bool AutoDisableAnimOverDistance = true;
	public float maxAnimDistance = 100;
	
	public bool rotateReflections;
	public Car carScript;
	public Transform bodyLodGroup;
	public Transform glassLodGroup;
	public Renderer[] bodyLodRenderers;
	public Renderer[] glassLodRenderers;
	
	protected bool logicEnabled;
	
	public void StopLogic()
    {
		// Update keeps running the distance check after this, which can set rotateReflections back
		// to true; logicEnabled still blocks the rotation itself.
		logicEnabled = false;
		rotateReflections = false;
	}
	
	public void StartLogic()
    {
		rotateReflections = true;
		logicEnabled = true;
	}
	
	void Start () 
	{
		timer = 0;
		
		if (carScript == null) 
		{
			carScript = GetComponent<Car>
                ();
		}
		
	}
	
	// Update is called once per frame
	void Update ()
    {

        // Runs before the logicEnabled check, so wheel spinning follows camera distance even while
        // the logic is stopped.
        if (AutoDisableAnimOverDistance)
		    checkAnimDistance ();
		
		if (!logicEnabled)
			return;
		
		
		if (rotateReflections)
			calculateRotation ();
		else {
			return;
		}
	}

	private void checkAnimDistance ()
    {

		currentDistance = Vector3.Distance (MainCam.GetCamera ().transform.position, transform.position);
		
		if (currentDistance < maxAnimDistance)
        {
			rotateReflections = true;
			if (carScript)
				carScript.rotateWeels = true;
		}
		else
        {
			rotateReflections = false;
			if (carScript)
				carScript.rotateWeels = false;
		}
	}
	
	private void calculateRotation ()
    {
		// The angle grows by 150 degrees per second about the X axis; after 2 seconds of frames
		// timer is 300.
		timer += Time.deltaTime * 150;

		Quaternion q = Quaternion.Euler (timer * direction);
		Matrix4x4 m = new Matrix4x4 ();
		// Builds a pure rotation matrix with no translation and unit scale.
		m.SetTRS (Vector3.zero, q, new Vector3 (1, 1, 1));

		rotateAllLods (m);
	}
	
	private void rotateAllLods (Matrix4x4 m)
    {
        if (bodyLodRenderers != null)
        {
            for (int i = 0; i < bodyLodRenderers.Length; i++)
            {
                // Only visible renderers get the matrix; reading Renderer.material gives each
                // renderer its own material instance.
                if(bodyLodRenderers[i] != null && bodyLodRenderers[i].isVisible == true)
                    bodyLodRenderers[i].material.SetMatrix("_Rotation", m);
            }
        }

        if (glassLodRenderers != null)
        {
            for (int i = 0; i < glassLodRenderers.Length; i++)
            {
                if (glassLodRenderers[i] != null && glassLodRenderers[i].isVisible == true)
                    glassLodRenderers[i].material.SetMatrix("_Rotation", m);
            }
        }
    }

    internal void SetBodyColor(Color color)
    {
        if (bodyLodRenderers != null)
        {
            for (int i = 0; i < bodyLodRenderers.Length; i++)
            {
                // The color is applied whether or not the renderer is visible.
                if (bodyLodRenderers[i] != null)
                    bodyLodRenderers[i].material.SetColor("_Color", color);
            }
        }
    }
}

[global::System.Serializable]
public partial class Orbit1 : global::UnityEngine.MonoBehaviour
{
	public bool orbit = true;
	public global::UnityEngine.Vector3 point;
	public float speed = 10f;
	public global::UnityEngine.Transform ThisTransform;
	public virtual void Start()
	{
		// Overwrites any inspector-assigned value with this object's own transform, which Update
		// then uses every frame.
		ThisTransform = this.transform;
	}
	public virtual void Update()
	{
		if(orbit)
		{
			// Circles around point on an axis along the object's current up direction, turning
			// speed degrees per second.
			ThisTransform.RotateAround(point,ThisTransform.up,speed * global::UnityEngine.Time.smoothDeltaTime);
		}
		else
		{
			// When not orbiting, moves along the object's facing direction at speed units per
			// second.
			ThisTransform.position = ThisTransform.position + ThisTransform.forward * speed * global::UnityEngine.Time.smoothDeltaTime;
		}
	}
	#region Script Methods
	
	public virtual void Main()
	{
	}
	
	#endregion
}

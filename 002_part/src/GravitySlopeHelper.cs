/// <summary>
/// On start, replaces the global physics gravity with a fixed downward pull of 150.
/// </summary>
[global::System.Serializable]
public class GravitySlopeHelper : global::UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		global::UnityEngine.Physics.gravity = new global::UnityEngine.Vector3(0,-150,0);
	}
	#region Script Methods
	
	public virtual void Main()
	{
	}
	
	#endregion
}

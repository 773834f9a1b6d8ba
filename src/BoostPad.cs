using UnityEngine;

[ExecuteInEditMode]
public class BoostPad : MonoBehaviour
{
	/// <summary>
	/// Set by BoostPad_Parent; RePosition_Offset writes it to local z, not x.
	/// </summary>
	[HideInInspector]
	public float xOffSet;
	public void RePosition_Offset()
	{

		Vector3 temp = transform.localPosition;
		temp.z = xOffSet;
		transform.localPosition = temp;
	}


	


}

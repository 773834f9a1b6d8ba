using UnityEngine;

[ExecuteInEditMode]
public class BoostPad : MonoBehaviour
{
	/// <summary>
	/// The pad's lane offset, set by BoostPad_Parent.
	/// </summary>
	[HideInInspector]
	public float zOffSet;
	public void RePosition_Offset()
	{

		Vector3 temp = transform.localPosition;
		temp.z = zOffSet;
		transform.localPosition = temp;
	}


	


}

/*
 * Lays out this object's BoostPad children as lanes when the Odin button is pressed. Each pad,
 * inactive ones included, gets a z offset and a numbered name, and is then moved. Every pad except
 * the first loses its BoxCollider2D. Afterwards only as many pads as Path_Manager.NUMBER_OF_LANES
 * stay active.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[ExecuteInEditMode]
public class BoostPad_Parent : MonoBehaviour {

	public BoostPad[] boostpads;

	[Button("Reposition Boosters", ButtonSizes.Medium)]
	public void Reposition_Booster ( )
	{

		boostpads = GetComponentsInChildren<BoostPad> (true);

		for (int i = 0; i < boostpads.Length; i++) 
		{

			if (i > 1) 
			{
				// Indices 0 to 4 get offsets of 0, -1, +1, +2 and +3 times AI_PATH_OFFSET.
				boostpads [i].zOffSet = (i - 1) * Path_Manager.AI_PATH_OFFSET;
			} else 
			{
				boostpads [i].zOffSet = -i * Path_Manager.AI_PATH_OFFSET;
			}
			boostpads [i].gameObject.name = "BoostPad_" + i.ToString ();

			if (i != 0) 
			{
				BoxCollider2D bc = boostpads [i].GetComponent<BoxCollider2D> ();

				if (bc != null) 
				{
					DestroyImmediate (bc);
				}
			}

			boostpads [i].RePosition_Offset ();

			Update_Lanes_Count ();
		}
	}

	public void Update_Lanes_Count ( )
	{
		for (int i = 0; i < boostpads.Length; i++) 
		{
			// With 3 lanes, indices 0 to 2 stay active and the rest are hidden.
			if ((i + 1 ) > Path_Manager.NUMBER_OF_LANES)
			{
				boostpads[i].gameObject.SetActive(false);

			}
			else
			{
				boostpads[i].gameObject.SetActive(true);
			}
		}
	}

}

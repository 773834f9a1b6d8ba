/*
 * Caches the world rotation at Awake and reapplies it each LateUpdate, so parent rotation never
 * turns this object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;

public class fixedRotation : MonoBehaviour {

	private Transform objTransform;
	private Quaternion initialRotation;

	private void Awake()
	{
		objTransform = transform;
		initialRotation = transform.rotation;
	}

	void LateUpdate ()
	{
		objTransform.rotation = initialRotation;
	}
}

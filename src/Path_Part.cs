using UnityEngine;
using Dreamteck.Splines;

/// <summary>
/// One track piece: the track of each path type, its boost pads and fire rings, and the spline
/// meshes the editor tools of Android_Optimizer work on.
/// </summary>
public class Path_Part : MonoBehaviour
{
    [System.Serializable]
    public class HOVERSET
    {
        public GameObject[] sm_hoverMeshes;
    }

    public HOVERSET[] hoverSet;    // Assigned in editor
    public GameObject[] rollerMeshObj;    // Assigned in editor

    public GameObject roadTrack;    // Assigned in editor
    public GameObject rollerTrack;    // Assigned in editor
    public GameObject hoverTrack;    // Assigned in editor

    public BoostPad_Parent boostPad_Parent;    // Assigned in editor
    public FireRing[] fireRings;    // Assigned in editor

    /// <summary>
    /// Shows the track of the given type and hides the other two.
    /// </summary>
    public void ChangePathType(Path_Manager.PATH_TYPE type)
    {
        roadTrack.SetActive(type == Path_Manager.PATH_TYPE.ROAD);
        rollerTrack.SetActive(type == Path_Manager.PATH_TYPE.ROLLER);
        hoverTrack.SetActive(type == Path_Manager.PATH_TYPE.HOVER);
    }

    public void DestroySpline_Component()
    {
        SplineMesh[] meshes = GetComponentsInChildren<SplineMesh>(true);
        for (int i = 0; i < meshes.Length; i++)
        {
            DestroyImmediate(meshes[i]);
        }
    }

    public void Enable_Spline_Scripts_Editor()
    {
        SplineMesh[] meshes = GetComponentsInChildren<SplineMesh>(true);
        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].enabled = true;
        }
    }
}

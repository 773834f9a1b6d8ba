/*
 * Scene tools for the Unity editor, shown as Odin Inspector buttons. Each one finds the object
 * named Path_Manager and reworks each entry in its parts array: it strips spline components, swaps
 * hover meshes, or thins out spline-generated roller meshes. Every button looks the object up
 * again and stores it in the shared field, so the buttons can be pressed in any order, but the
 * open scene must contain that object.
 */
using UnityEngine;
using Dreamteck.Splines;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;

[ExecuteInEditMode]
public class Android_Optimizer : MonoBehaviour {

    Path_Manager path_Manager;




    [Button("Final Optimization", ButtonSizes.Medium)]
    public void Optimize_Scene()
    {
        // Nothing happens while the active scene is named GamePlay; in any other scene the spline
        // components are destroyed on each part.
        if(SceneManager.GetActiveScene().name == "GamePlay")
        {
            return;
        }
        path_Manager = GameObject.Find("Path_Manager").GetComponent<Path_Manager>();
        for (int i = 0; i < path_Manager.parts.Length; i++)
        {
            path_Manager.parts[i].DestroySpline_Component();
        }
    }

    [Button("Replace first Hover",ButtonSizes.Medium)]
    public void Replace_First_Hover ( )
    {
        path_Manager = GameObject.Find("Path_Manager").GetComponent<Path_Manager>();
        for (int i = 0; i < path_Manager.parts.Length; i++)
        {
            for (int j = 0; j < path_Manager.parts[i].hoverSet.Length; j++)
            {
                // For each hover set, the first child of the first hover mesh takes the shared
                // mesh of the first child of the second hover mesh, and then the first hover
                // mesh's second child is destroyed at once. Each set needs at least two meshes,
                // and the first needs two children.
                path_Manager.parts[i].hoverSet[j].sm_hoverMeshes[0].transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh = path_Manager.parts[i].hoverSet[j].sm_hoverMeshes[1].transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh;
                DestroyImmediate(path_Manager.parts[i].hoverSet[j].sm_hoverMeshes[0].transform.GetChild(1).gameObject);
                
            }
        }
    }

    [Button("Reduce Roller Resolution", ButtonSizes.Medium)]
    public void Reduce_Roller_Resolution ( )
    {
        path_Manager = GameObject.Find("Path_Manager").GetComponent<Path_Manager>();

        for (int i = 0; i < path_Manager.parts.Length; i++)
        {
            // Spline scripts on each part are enabled before any SplineMesh is gathered below.
            path_Manager.parts[i].Enable_Spline_Scripts_Editor();
        }

       

        for (int i = 0; i < path_Manager.parts.Length; i++)
        {

          for (int j = 0; j < path_Manager.parts[i].rollerMeshObj.Length; j++) 
          {
            
            SplineMesh[] splim = path_Manager.parts[i].rollerMeshObj[j].GetComponentsInChildren<SplineMesh>();
            
            
            foreach (SplineMesh item in splim)
            {

              for (int k = 0; k < item.GetChannelCount(); k++)
              {
                 // Integer division halves each channel's count and rounds down, so 7 becomes 3
                 // and 1 becomes 0.
                 int ComponentCount = item.GetChannel(k).count;
                 item.GetChannel(k).count = ComponentCount / 2;
              }

              item.resolution = 0.5;
              
            }
        
          }
        }

        // Asks Unity to release assets left without references after the changes above.
        Resources.UnloadUnusedAssets();
    }
	
}

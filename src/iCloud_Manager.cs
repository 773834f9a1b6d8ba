/*
 * Acts as the cloud save point: every write method does nothing, and every read returns 0 for any
 * key. The load routine asks the characters, then the inventory, then the mode selector to merge
 * cloud progress, waiting for the end of a frame between each.
 */
using System.Collections;
using UnityEngine;
public class iCloud_Manager : MonoBehaviour
{
    public static iCloud_Manager instance;

    private void Awake()
	{
        instance = this;
    }

    public void LoadProgress()
    {
    }

    IEnumerator LoadProgressRoutine()
    {
        Characters_cls.instance.Load_iCloud_Progress();
        yield return new WaitForEndOfFrame();

        Inventory_Manager.instance.Load_iCloud_Progress();
        yield return new WaitForEndOfFrame();

        ModeSelector.instance.Load_iCloud_Progress();
        yield return new WaitForEndOfFrame();
        yield return 0;
    }

    public void Write_iCloud_Key(string keyname, string value)
	{
    }

    public void Write_iCloud_Character_Key(string keyname, string value)
    {
    }

    public int ReadCharacterKey(string keyname)
    {
        return 0;
    }

    public float ReadKey_Float(string keyname)
    {
        return 0;
    }

    public int ReadKey_Integer(string keyname)
    {
        return 0;
    }
}

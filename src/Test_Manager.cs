using UnityEngine;

/// <summary>
/// The build's test switches. Every switch defaults to its first value, which leaves the game as
/// it ships.
/// </summary>
public class Test_Manager : MonoBehaviour
{
    public static Test_Manager instance;

    public enum _BANNER { NO, YES }
    public enum BUILDTYPE { NORMAL, VIDEO_BUILD }
    public enum TESTMODE { NONE, GLOBAL }
    public enum OFFLINE_TESTMODE { NONE, MOBILE_FORCED_ON, MOBILE_FORCED_OFF }

    public _BANNER _BOTTOM_BANNER = _BANNER.NO;
    public BUILDTYPE _BUILD_TYPE = BUILDTYPE.NORMAL;
    public TESTMODE _CHARACTER_UNLOCK_TEST = TESTMODE.NONE;
    public OFFLINE_TESTMODE _OFFLINE_BONUSE_TEST = OFFLINE_TESTMODE.NONE;

    void Awake()
    {
        instance = this;
    }
}

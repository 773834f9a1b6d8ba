// Stand-in for the game's ad-service wrapper: rewarded videos play to the end at once, unless env ADS_NO_FILL=1 leaves no video; banners are a flag.
using System;
using UnityEngine;

public class Custom_Advertisment : MonoBehaviour
{
    public static Custom_Advertisment instance;

    public enum REWARD_TYPE { CHARACTER_EARN, GAMEOVER_COIN_EARN, OFFLINE_EARN, CONTINUE }
    public enum BANNER_POSITION { BOTTOM, TOP }

    public REWARD_TYPE rewardType;
    public bool bannerShown;

    // How long the game waits for a video to arrive before telling the player there is none.
    public static float RewardWaitDuration = 3f;

    public static event Action a_onRewardVideoComplete;
    public static event Action a_onRewardVideoInComplete;

    void Awake()
    {
        instance = this;
    }

    static bool HasFill()
    {
        return Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1";
    }

    // Whether a rewarded video is ready; requestIfMissing would ask the network for one, and the
    // inventory here is either always full or always empty.
    public bool isRewardVideoAvailable(bool requestIfMissing)
    {
        return HasFill();
    }

    public void Show_Reward_Video(REWARD_TYPE type)
    {
        rewardType = type;
        if (!HasFill())
        {
            Debug.Log("[ads] rewarded video (" + type + "): none available");
            if (a_onRewardVideoInComplete != null) a_onRewardVideoInComplete();
            return;
        }
        Debug.Log("[ads] rewarded video (" + type + ") watched to the end");
        if (a_onRewardVideoComplete != null) a_onRewardVideoComplete();
    }

    public void Load_Banner(BANNER_POSITION position)
    {
        bannerShown = true;
        Debug.Log("[ads] banner shown at " + position);
    }

    public void Hide_Banner()
    {
        if (bannerShown) Debug.Log("[ads] banner hidden");
        bannerShown = false;
    }
}

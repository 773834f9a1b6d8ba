/*
 * Checks visual and track components: camera following, hover-board squeeze, the building ring,
 * scrolling backgrounds, boost pads and fire rings, rival vehicle choice, ground detectors and the
 * level-end trigger. Message calls non-public Unity message methods by reflection, so physics
 * callbacks can be fed directly without a physics step. Ground builds a tagged BoxCollider2D to
 * serve as the contact.
 */
using System.Reflection;
using Dreamteck.Splines;
using UnityEngine;
using Xunit;

public class SceneryTests
{
    static void Message(Component target, string name, object arg)
    {
        // Only non-public instance methods are found. A public one makes GetMethod return null,
        // and the Invoke call then throws a NullReferenceException.
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new[] { arg });
    }

    static Collider2D Ground(string tag)
    {
        GameObject go = new GameObject("Ground");
        go.tag = tag;
        return go.AddComponent<BoxCollider2D>();
    }

    [Fact]
    public void Scenery_CameraFollowsAHoverCarAndItsBoardsSqueeze()
    {
        TestGame.Launch();
        Player.Run(1f);
        // Item 65 is set as the current choice before the countdown, so the run uses that vehicle
        // and its boards.
        Characters_cls.instance.current_Ch_Item = Characters_cls.instance.ch_Items[65];
        Transform board = HoverBoards.instance.objects[0];
        Transform cam = Doozy_Manager.instance.cameras.mainCam.transform;
        TestGame.Find<Countdown_Timer>("Countdown_Timer").StartInitial_Timer_SinglePlayer(true);
        Player.Run(1f);

        Doozy_Manager.instance.OnTouchDetect(true);
        Player.Run(3f);
        // Holding the touch squeezes the board's z scale to 0.36; releasing it returns the scale
        // to 0.46.
        Assert.Equal(0.36f, board.localScale.z, 3);

        Doozy_Manager.instance.OnTouchDetect(false);
        Player.Run(2f);
        Assert.Equal(0.46f, board.localScale.z, 3);
        float carX = Car.instance.transform.position.x;
        Assert.True(carX > 10f);
        // The camera trails the car by 10 on x and stays at height 5.
        Assert.Equal(carX - 10f, cam.position.x, 0.1f);
        Assert.Equal(5f, cam.position.y);

        // Tilting the car 40 degrees must leave the fixedRotation object at a z angle of 0 after
        // one frame.
        Car.instance.transform.rotation = Quaternion.Euler(0, 0, 40);
        Player.Frame();
        Assert.Equal(0f, TestGame.Find<fixedRotation>("fixedRotation").transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void CameraFollow_LocalModeKeepsItsOffsetUnderAnOffsetParent()
    {
        // Reset without a launch gives an empty world, so only the objects built here take part.
        Player.Reset();
        GameObject world = new GameObject("World");
        world.transform.position = new Vector3(100, 50, 0);
        Transform car = new GameObject("Car").transform;
        car.SetParent(world.transform, false);
        GameObject cam = new GameObject("Camera");
        // The camera stays inactive while its fields are filled in, so the follower starts with
        // isLocal and its target already set.
        cam.SetActive(false);
        cam.transform.SetParent(world.transform, false);
        cam.transform.localPosition = new Vector3(-10, 5, -20);
        camFollow follow = cam.AddComponent<camFollow>();
        follow.isLocal = true;
        follow.Player = car;
        follow.XFollow = true;
        follow.YFollow = true;
        cam.SetActive(true);

        car.localPosition = new Vector3(30, 0, 0);
        Player.Run(5f);
        // The car's local x is 30 and the camera's starting local offset is -10, so the camera
        // ends at local x 20. The parent's position (100, 50) must not leak in, and local y stays
        // 5.
        Assert.Equal(20f, cam.transform.localPosition.x, 0.1f);
        Assert.Equal(5f, cam.transform.localPosition.y, 0.1f);
    }

    [Fact]
    public void HoverBoards_BounceBlocksSqueezesUntilItEnds()
    {
        TestGame.Launch();
        HoverBoards boards = HoverBoards.instance;
        // While a bounce runs, the first squeeze is blocked and the scale reads 0.46 at 0.5 s.
        // Once the bounce ends, a second squeeze reaches 0.36 within 0.3 s.
        boards.MakeBounce();
        boards.MakeSqueeze_Normal();
        Player.Run(0.5f);
        Assert.Equal(0.46f, boards.objects[1].localScale.z, 3);
        boards.MakeSqueeze_Normal();
        Player.Run(0.3f);
        Assert.Equal(0.36f, boards.objects[1].localScale.z, 3);
    }

    [Fact]
    public void Buildings_AreLaidOutOneBlockApartAndReusedInARing()
    {
        TestGame.Launch();
        BuildingGenerator city = BuildingGenerator.instance;
        for (int i = 0; i < 4; i++)
        {
            // Four blocks sit at x 0, 100, 200 and 300, each with its collider offset at 125.
            Assert.Equal(i * 100f, city.blockParent[i].transform.localPosition.x);
            Assert.Equal(125f, city.blockCollider[i].offset.x);
        }
        // Place_Building moves the first block to 400, one block past the last one. ResetBuilding
        // puts it back at 0.
        city.Place_Building();
        Assert.Equal(400f, city.blockParent[0].transform.localPosition.x);
        city.ResetBuilding();
        Assert.Equal(0f, city.blockParent[0].transform.localPosition.x);
    }

    [Fact]
    public void Scrollers_WrapAround()
    {
        TestGame.Launch();
        BG_Shapes shape = TestGame.Find<BG_Shapes>("BG_Shapes");
        shape.transform.localPosition = new Vector3(5, 0, 0);
        // Starting from x 5, one offset call leaves the shape at y 600, which holds through a
        // frame. A second call plus a frame takes it to (0, -1030, 0).
        shape.PefromOffset(1000f);
        Assert.Equal(600f, shape.transform.localPosition.y);
        Player.Frame();
        Assert.Equal(600f, shape.transform.localPosition.y);
        shape.PefromOffset(1000f);
        Player.Frame();
        Assert.Equal(new Vector3(0, -1030, 0), shape.transform.localPosition);

        Material material = TestGame.Find<Material_Animation>("Material_Animation").GetComponent<MeshRenderer>().sharedMaterial;
        // After 300 frames the texture offset reads about 0.5. After 660 frames in all it reads
        // about 0.1, lower than before, so the offset wrapped back instead of growing past 1.
        for (int i = 0; i < 300; i++)
            Player.Frame();
        Assert.InRange(material.mainTextureOffset.y, 0.49f, 0.51f);
        for (int i = 0; i < 360; i++)
            Player.Frame();
        Assert.InRange(material.mainTextureOffset.y, 0.09f, 0.11f);
    }

    [Fact]
    public void Track_BoostPadsFireRingsAndOptimizer()
    {
        TestGame.Launch();
        Path_Part part = Path_Manager.instance.parts[0];
        BoostPad_Parent pads = part.boostPad_Parent;
        // A collider is added to pad 1 only to show that Reposition_Booster strips it.
        pads.boostpads[1].gameObject.AddComponent<BoxCollider2D>();
        pads.Reposition_Booster();
        float offset = Path_Manager.AI_PATH_OFFSET;
        // Pads are shifted on z by multiples of AI_PATH_OFFSET: pad 1 by minus one, pad 3 by two.
        Assert.Equal(-offset, pads.boostpads[1].transform.localPosition.z);
        Assert.Equal(2 * offset, pads.boostpads[3].transform.localPosition.z);
        Assert.Null(pads.boostpads[1].GetComponent<BoxCollider2D>());
        Assert.True(pads.boostpads[0].gameObject.activeSelf);
        Assert.False(pads.boostpads[1].gameObject.activeSelf);
        // In multiplayer, ChangeLaneType(false) activates pad 7 as well.
        Game_Manager.instance.mode_game = Game_Manager._GAMEMODE.MULTI_PLAYER;
        Path_Manager.instance.ChangeLaneType(false);
        Assert.True(pads.boostpads[7].gameObject.activeSelf);

        FireRing ring = part.fireRings[0];
        // FadeAway turns off the ring's collider and speeds its particles to 7. ResetPath restores
        // the collider and looping and clears LevelEndTrigger.isPlaced.
        ring.FadeAway();
        Assert.False(ring.bc.enabled);
        Assert.Equal(7f, ring.ps.playbackSpeed);
        LevelEndTrigger.isPlaced = true;
        Path_Manager.instance.ResetPath();
        Assert.True(ring.bc.enabled);
        Assert.True(ring.ps.loop);
        Assert.False(LevelEndTrigger.isPlaced);

        // A spline with 7 points on channel 0 is attached as the part's roller mesh.
        SplineMesh spline = new GameObject("Roller").AddComponent<SplineMesh>();
        spline.transform.SetParent(part.transform);
        spline.GetChannel(0).count = 7;
        part.rollerMeshObj = new[] { spline.gameObject };
        Android_Optimizer optimizer = TestGame.Find<Android_Optimizer>("Android_Optimizer");
        optimizer.Optimize_Scene();
        // The comparison uses Unity's overloaded null check, so a destroyed spline would fail it.
        // Optimize_Scene must leave the spline in place.
        Assert.True(spline != null);
        optimizer.Reduce_Roller_Resolution();
        // Reducing the roller resolution sets the channel to 3 points and the resolution to 0.5.
        Assert.Equal(3, spline.GetChannel(0).count);
        Assert.Equal(0.5, spline.resolution);
    }

    [Fact]
    public void Rivals_GetACarOrAPersonToMatchThePlayer()
    {
        TestGame.Launch();
        AI_Vehicles vehicles = AI_Manager.instance._AI_cars[0].vehicles;
        Assert.Equal(38, vehicles.vehicles.Length);
        // Across 20 rolls with the default vehicle, exactly one vehicle is shown each time, and it
        // always comes from indices 0 to 35.
        for (int i = 0; i < 20; i++)
        {
            vehicles.Randomize_Vehicles(0);
            int shown = System.Array.FindIndex(vehicles.vehicles, v => v.activeSelf);
            Assert.InRange(shown, 0, 35);
            Assert.Single(vehicles.vehicles, v => v.activeSelf);
        }
        // After the player picks item 68, the rival shows one of indices 36 or 37 and takes the
        // PERSON type.
        Characters_cls.instance.current_Ch_Item = Characters_cls.instance.ch_Items[68];
        vehicles.Randomize_Vehicles(0);
        Assert.InRange(System.Array.FindIndex(vehicles.vehicles, v => v.activeSelf), 36, 37);
        Assert.Equal(Character_Item.CHARTYPE.PERSON, vehicles.ai_Char_Type);
    }

    [Fact]
    public void Physics_GroundDetectorsAndLevelEnd()
    {
        TestGame.Launch();
        Car car = Car.instance;
        Ground_Detector front = TestGame.Find<Ground_Detector>("Ground_Detector_Front");
        Ground_Detector back = TestGame.Find<Ground_Detector>("Ground_Detector_Back");
        // Untagged ground does not count. Base ground under both detectors grounds the car, and
        // the car stays grounded while either detector still touches.
        Message(front, "OnTriggerStay2D", Ground("Untagged"));
        Assert.False(car.isGrounded);
        Message(front, "OnTriggerStay2D", Ground("Base"));
        Message(back, "OnTriggerStay2D", Ground("Base"));
        Assert.True(car.gDetector_isFront && car.isGrounded);
        Message(front, "OnTriggerExit2D", Ground("Base"));
        Assert.True(car.isGrounded);
        Message(back, "OnTriggerExit2D", Ground("Base"));
        Assert.False(car.isGrounded || car.gDetector_isBack);

        LevelEndTrigger trigger = TestGame.Find<LevelEndTrigger>("LevelEndTrigger");
        Collision2D hit = new Collision2D { contacts = new[] { new ContactPoint2D { point = new Vector2(300, 4) } } };
        // The first contact at (300, 4) is kept and the later one at x 999 is ignored. The trigger
        // itself moves out to x -5000.
        Message(trigger, "OnCollisionEnter2D", hit);
        hit.contacts[0].point = new Vector2(999, 0);
        Message(trigger, "OnCollisionEnter2D", hit);
        Assert.Equal(-5000f, trigger.transform.position.x);
        // At 4.8 s the level-end object is at x 150. By 0.3 s later it has reached the first
        // contact point.
        Player.Run(4.8f);
        Assert.Equal(150f, car._levelEndObject.transform.position.x);
        Player.Run(0.3f);
        Assert.Equal(new Vector3(300, 4, 0), car._levelEndObject.transform.position);
    }
}

/*
 * Drives the main camera rig and the orbit rig of the Gameplay scene through simulated frames and
 * input, then checks where they end up. The constructor loads the scene and keeps the main rig, so
 * every test starts from its default pose and offset. The tests cover four behaviours: easing
 * toward a new follow target, turning only while the middle mouse button is held, pulling the
 * camera in when a collider sits behind the pivot, and the orbit rig following the player over
 * several frames.
 */
using FENRARA;
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    readonly CameraHandler rig;

    public CameraTests()
    {
        Load("Gameplay");
        rig = CameraManager.Instance.MainCamera;
    }

    [Fact]
    public void The_rig_eases_toward_its_target_and_moves_to_a_new_one()
    {
        var target = new GameObject("Target").transform;
        target.position = new Vector3(10, 0, 0);
        // The rig starts at the origin, so the x position it reaches after one frame shows how far
        // it eases per frame toward x = 10.
        rig.ChangeCameraTarget(target);
        Engine.Step();
        // Easing, not a jump: one frame covers only about a tenth to a fifth of the 10 units.
        Assert.InRange(rig.transform.position.x, 1, 2);
        Engine.Run(3);
        // Checked to two decimal places, so the easing has to settle on the target within the
        // extra run rather than merely get close to it.
        Assert.Equal(10, rig.transform.position.x, 2);
    }

    [Fact]
    public void Only_a_middle_mouse_drag_turns_the_rig_and_the_tilt_stays_within_its_limits()
    {
        // No button is held here, so these ten frames of mouse movement must leave the yaw at 0.
        for (int frame = 0; frame < 10; frame++)
        {
            Input.SetAxis("Mouse X", 1);
            Input.SetAxis("Mouse Y", -1);
            Engine.Step();
        }
        Assert.Equal(0, rig.transform.eulerAngles.y, 2);

        // Button index 2 is the middle mouse button in Unity's numbering.
        Input.SetMouseButton(2, true);
        for (int frame = 0; frame < 10; frame++)
        {
            Input.SetAxis("Mouse X", 1);
            Input.SetAxis("Mouse Y", -1);
            Engine.Step();
        }
        // Ten frames at Mouse X = 1 give 80 degrees of yaw, which is 8 degrees per frame for each
        // unit of axis input.
        Assert.Equal(80, rig.transform.eulerAngles.y, 2);
        // The pitch ends at 35 after ten frames of Mouse Y = -1, the tilt limit that the test name
        // refers to.
        Assert.Equal(35, rig.pivot.localEulerAngles.x, 2);

        // Releasing the button stops the turn.
        Input.SetMouseButton(2, false);
        Engine.Run(1);
        Assert.Equal(80, rig.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void A_collider_behind_the_pivot_pulls_the_camera_in()
    {
        // The camera's default local offset is 3 units behind the pivot along z.
        Assert.Equal(-3, rig.camTrans.localPosition.z, 3);
        var wall = new GameObject("Wall");
        wall.AddComponent<Collider>();
        wall.transform.position = rig.pivot.position + new Vector3(0, 0, -2);
        Engine.Step();
        // With a wall 2 units behind the pivot, the camera moves in to -1.5 / 1.6 = -0.9375, which
        // is closer than the default -3.
        Assert.Equal(-1.5f / 1.6f, rig.camTrans.localPosition.z, 3);
    }

    [Fact]
    public void The_orbit_rig_moves_toward_its_target_over_frames()
    {
        var orbit = CameraManager.Instance.orbitCamera;
        GameManager.Instance.Player.transform.position = new Vector3(0, 0, 10);
        Engine.Step();
        float first = orbit.transform.position.z;
        // A first frame that moves the orbit rig only 0.1 to 0.2 of the 10 units shows that it
        // follows gradually.
        Assert.InRange(first, 0.1f, 0.2f);
        Engine.Run(5);
        Assert.InRange(orbit.transform.position.z, 9.5f, 10);
    }
}

/*
 * Each test loads the "Gameplay" scene, finds one component, calls its public methods, advances a
 * simulated clock with Engine.Run or Engine.Step, and checks the resulting positions, animator
 * parameters, materials, light and skybox values. Input and platform values are assigned before
 * the calls that read them, so setup order matters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void The_guard_walks_to_its_post_at_its_speed_without_overshooting()
    {
        Load("Gameplay");
        var guard = Object.FindObjectOfType<Petroling>();
        guard.speed = 3;
        var start = guard.transform.position;
        // With speed 3, one second of simulated time should cover 3 units, checked to two decimal
        // places.
        Engine.Run(1);
        Assert.Equal(3, Vector3.Distance(start, guard.transform.position), 2);
        // Five more seconds exceed the remaining distance, so exact equality shows the guard stops
        // at moveTowards instead of passing it.
        Engine.Run(5);
        Assert.Equal(guard.moveTowards.position, guard.transform.position);
    }

    [Fact]
    public void The_dog_runs_to_its_bowl_eats_and_turns_to_attack_when_caught()
    {
        Load("Gameplay");
        var dog = Object.FindObjectOfType<runAndEat>();
        var animator = dog.GetComponent<Animator>();
        dog.StartEating();
        // The walk flag must be set by StartEating itself, before any time has passed; parameter
        // names must match the animator exactly.
        Assert.True(animator.GetBool("Wallk"));
        Engine.Run(5);
        Assert.False(dog.shouldRun);
        Assert.True(animator.GetBool("Eating"));
        // The dog ends about one unit short of its target, checked to one decimal place.
        Assert.Equal(1, Vector3.Distance(dog.transform.position, dog.MoveTowards.position), 1);

        dog.Caught();
        Engine.Run(0.1f);
        Assert.True(animator.GetBool("Attack"));
        // After a tenth of a second the dog must face LookAT, so forward equals the normalized
        // direction towards it.
        Assert.Equal((dog.LookAT.position - dog.transform.position).normalized, dog.transform.forward);
    }

    [Fact]
    public void An_action_trigger_walks_its_NPC_through_its_actions_and_positions()
    {
        Load("Gameplay");
        var trigger = Object.FindObjectOfType<NPCActionTrigger>();
        var npc = trigger.state.Actor;
        var animator = npc.GetComponent<Animator>();
        // Checks that Action is on, that ActionType equals the enum cast to int, and that the NPC
        // stands on the indexed position.
        void Playing(Actions action, int position)
        {
            Assert.True(animator.GetBool("Action"));
            Assert.Equal((int)action, animator.GetInteger("ActionType"));
            Assert.Equal(trigger.state.ActionPosition[position].position, npc.transform.position);
        }
        Playing(Actions.Walk, 0);
        trigger.TriggerAction();
        Playing(Actions.Sit, 1);
        trigger.TriggerAction();
        // A second trigger past the last action keeps the NPC sitting at position 1 instead of
        // advancing.
        Playing(Actions.Sit, 1);
        trigger.EndState();
        Assert.False(animator.GetBool("Action"));

        // With repeatLastState off, the repeat starts at Sit on position 1 and the next trigger
        // clears Action.
        trigger.state.repeatLastState = false;
        trigger.TriggerActionRepeat();
        Playing(Actions.Sit, 1);
        trigger.TriggerAction();
        Assert.False(animator.GetBool("Action"));
    }

    [Fact]
    public void A_tap_on_a_wardrobe_with_selection_on_dresses_its_materials()
    {
        Load("Gameplay");
        var wardrobe = Object.FindObjectOfType<Wardrobe>();
        // The button is held for exactly one Engine.Step, so only a single frame sees the press.
        void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.SetMouseButton(0, true);
            Engine.Step();
            Input.SetMouseButton(0, false);
        }
        Tap(960, 540);
        // A centre tap before WardrobeSelect(true) must not assign any texture.
        Assert.Null(wardrobe.CharacterMaterials[0].mainTexture);

        WardrobeManager.Instance.WardrobeSelect(true);
        // A corner tap misses the wardrobe even with selection on.
        Tap(0, 0);
        Assert.Null(wardrobe.CharacterMaterials[0].mainTexture);
        Tap(960, 540);
        // Textures go onto materials by index, texture i onto material i.
        Assert.Same(wardrobe.CharactersTextures[0], wardrobe.CharacterMaterials[0].mainTexture);
        Assert.Same(wardrobe.CharactersTextures[1], wardrobe.CharacterMaterials[1].mainTexture);
    }

    [Fact]
    public void A_wardrobe_with_unlike_counts_is_left_alone()
    {
        Load("Gameplay");
        var wardrobe = Object.FindObjectOfType<Wardrobe>();
        // One texture against the scene's materials makes the counts differ, so ChangeCloths must
        // log the error and assign nothing.
        wardrobe.CharactersTextures = new[] { new Texture() };
        wardrobe.ChangeCloths();
        Assert.Contains("Materials and Textures Size are Not Same", Log);
        Assert.Null(wardrobe.CharacterMaterials[0].mainTexture);
    }

    [Fact]
    public void On_desktop_a_left_click_taps_once_at_the_mouse_position()
    {
        Load("Gameplay");
        var taps = new List<Vector3>();
        Input.mousePosition = new Vector3(100, 200, 0);
        Input.SetMouseButton(0, true);
        TapManager.Instance.Tap(taps.Add);
        Engine.Step();
        // The button is still held, yet the second call adds no tap, so a held click taps once.
        TapManager.Instance.Tap(taps.Add);
        Assert.Equal(new[] { new Vector3(100, 200, 0) }, taps);
    }

    [Fact]
    public void On_mobile_a_touch_that_begins_taps_unless_it_is_over_the_UI()
    {
        // The platform is set before Load, so the scene starts under the mobile platform.
        Application.platform = RuntimePlatform.Android;
        Load("Gameplay");
        var taps = new List<Vector3>();
        Input.touches = new[]
        {
            new Touch { fingerId = 1, phase = TouchPhase.Began, position = new Vector2(5, 6) },
            new Touch { fingerId = 2, phase = TouchPhase.Began, position = new Vector2(7, 8) },
            new Touch { fingerId = 3, phase = TouchPhase.Moved, position = new Vector2(9, 9) },
        };
        // Finger 2 is over the UI and finger 3 has Moved, so only finger 1 taps, its 2D position
        // widened with z 0.
        EventSystem.current.SetPointerOverGameObject(2, true);
        TapManager.Instance.Tap(taps.Add);
        Assert.Equal(new[] { new Vector3(5, 6, 0) }, taps);
    }

    [Fact]
    public void SetTime_applies_a_preset_to_the_light_and_the_skybox()
    {
        Load("Gameplay");
        var light = TimeManager.Instance.MainLight;
        TimeManager.Instance.SetTime(new TimeSettings
        {
            SunAngle = new Vector3(30, 60, 0),
            Exposure = 0.5f,
            AtmosphereThicness = 2,
            LightColor = Color.red,
            Lightintensity = 0.3f,
        });
        // The light's euler angles come straight from SunAngle.
        Assert.Equal(new Vector3(30, 60, 0), light.transform.eulerAngles);
        Assert.Equal(Color.red, light.color);
        Assert.Equal(0.3f, light.intensity);
        Assert.Equal(0.5f, RenderSettings.skybox.GetFloat("_Exposure"));
        // AtmosphereThicness is written to the skybox's "_AtmosphereThickness" float.
        Assert.Equal(2, RenderSettings.skybox.GetFloat("_AtmosphereThickness"));
    }
}

/*
 * Drives the example level through key-and-frame commands and checks what the game does in
 * response: movement, jumping, sanity and crazy mode, damage and healing, death and respawn, the
 * enemy, the lever and platform, the camera, the HUD bars, the saw and the finish. Each command
 * runs a key for a number of 0.02 s frames, so 50 frames make one second; most expected values
 * below are worked from that. Every test starts from a fresh Level held in a field, and some tests
 * replace it part-way to begin again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's level from keys and frames: one thing the game does, or a rule it rests on.
public class LevelTests
{
    // From the start: to the lever and pull it, wait at the gap for the platform, ride it across to Floor B.
    static readonly string[] ToFloorB = { "D 31", "E 1", "D 20", "- 180", "D 12", "- 88", "D 15" };
    // From the start: into the Damage block, over it and down onto the Floor Damage pit.
    static readonly string[] IntoThePit = { "A 40", "A+Space 1", "A 60" };

    /// <summary>
    /// xUnit builds a new LevelTests for each test, so each test gets its own level. Tests that
    /// reassign this field start over from the level's opening state.
    /// </summary>
    Level level = new Level();

    /// <summary>
    /// Fails the test at the first command that Level.Play refuses, so a bad command cannot pass
    /// silently.
    /// </summary>
    void Play(params string[] commands)
    {
        foreach (var command in commands)
            Assert.True(level.Play(command));
    }

    /// <summary>
    /// These helpers read state from the player object and the enemy on every call rather than
    /// caching it, so the values reflect the latest frame.
    /// </summary>
    T Player<T>() => level.player.GetComponent<T>();
    Vector3 Velocity => Player<Rigidbody>().velocity;
    float Life => Player<Take_damage>().life;
    PlayerDuality Duality => Player<PlayerDuality>();
    EnemyScript Enemy => level.enemy.GetComponent<EnemyScript>();
    static bool Flag(GameObject animated, string name) => animated.GetComponent<Animator>().GetBool(name);

    [Fact]
    public void Run_sets_the_speed_the_facing_and_the_move_animations()
    {
        Play("D 10");
        // Running right gives 8 units a second. Facing is read from the sign of the form's local z
        // scale.
        Assert.Equal(8, Velocity.x);
        Assert.True(level.sane_form.transform.localScale.z > 0);
        Assert.True(Flag(level.sane_form, "Move") && Flag(level.crazy_form, "Movment_Psycho"));
        Play("LeftArrow 10");
        Assert.Equal(-8, Velocity.x);
        Assert.True(level.sane_form.transform.localScale.z < 0 && level.crazy_form.transform.localScale.z < 0);
        Play("- 1");
        Assert.Equal(0, Velocity.x);
        Assert.False(Flag(level.sane_form, "Move"));
    }

    [Fact]
    public void Jump_launches_from_the_ground_is_cut_on_release_and_refused_in_the_air()
    {
        Play("Space 1");
        // Take-off speed is sqrt(2 × 5 × 9.81) ≈ 9.905, the speed that rises 5 units against
        // gravity 9.81.
        Assert.Equal(Mathf.Sqrt(2 * 5 * 9.81f), Velocity.y, 3);
        // Jump is still held for 5 more frames and then released, so the next frame shows the cut.
        Play("Space 5", "- 1");
        Assert.True(Flag(level.sane_form, "Jump") && Flag(level.crazy_form, "Jump_Psycho"));
        float before = Velocity.y;
        Play("- 1");
        // Gravity and the cancelling push of 20 over one 0.02 s step.
        Assert.Equal(before - 0.02 * (9.81 + 20), Velocity.y, 3);
        Play("Space 1");
        // Pressing Space again while in the air adds no lift. It only costs a second step of 0.02
        // × 29.81, so the drop is 1.1924 in all.
        Assert.Equal(before - 0.04 * (9.81 + 20), Velocity.y, 3);
    }

    [Fact]
    public void Jump_is_cut_after_half_a_second_held_and_refused_at_zero_life()
    {
        // 30 frames is 0.6 s, past the half-second limit, so the next frame is cut even though
        // Space is still held.
        Play("Space 30");
        float before = Velocity.y;
        Play("Space 1");
        Assert.Equal(before - 0.02 * (9.81 + 20), Velocity.y, 3);

        level = new Level();
        Play(IntoThePit);
        Play("- 5", "Space 1");
        Assert.True(Life <= 0 && Velocity.y <= 0);
    }

    [Fact]
    public void Sanity_falls_a_point_a_second_and_at_zero_the_player_turns_crazy()
    {
        Play("- 50");
        // 50 frames make one second, so sanity sits one point below its start.
        Assert.Equal(4, Duality.sanity_, 2);
        Assert.False(level.crazy_thing.activeInHierarchy || Duality.crazy_mode_);
        // After 260 frames (5.2 s) in all, sanity has passed zero.
        Play("- 210");
        Assert.True(Duality.crazy_mode_);
        Assert.True(level.crazy_form.activeInHierarchy && level.crazy_thing.activeInHierarchy);
        Assert.False(level.sane_form.activeInHierarchy || level.sane_thing.activeInHierarchy);
        // Crazy mode raises the run speed from 8 to 12.
        Assert.Equal(12, Player<PlayerMovement>().speed);
    }

    [Fact]
    public void A_pill_refills_sanity_ends_crazy_mode_and_hides()
    {
        Play("- 260", "A 15");
        Assert.False(Duality.crazy_mode_ || level.pill.activeInHierarchy || level.crazy_form.activeInHierarchy);
        // The refill reaches 20, the full scale of the mind bar. At one point a second it loses at
        // most 0.3 over the 15 frames.
        Assert.InRange(Duality.sanity_, 19.5f, 20);
    }

    [Fact]
    public void Crazy_mode_drains_life()
    {
        Play("- 260");
        float before = Life;
        Play("- 50");
        // 50 frames is one second, so crazy mode drains 2.75 life a second.
        Assert.Equal(before - 2.75, Life, 3);
    }

    [Fact]
    public void Healing_waits_three_seconds_after_damage_then_runs()
    {
        // The Damage block costs 20 during the first 40 frames. The next 2.6 s stay inside the
        // three-second wait, so life stays at 80.
        Play("A 40", "- 130");
        Assert.True(Player<Take_damage>().damaged);
        Assert.Equal(80, Life);
        Play("- 20");
        Assert.False(Player<Take_damage>().damaged);
        float before = Life;
        Play("- 50");
        // One second of healing adds 2.25.
        Assert.Equal(before + 2.25, Life, 3);
    }

    [Fact]
    public void Damage_costs_20_and_Floor_Damage_all_life()
    {
        Play("A 40");
        Assert.Equal(80, Life);
        Assert.True(Player<Take_damage>().damaged);
        Play("A+Space 1", "A 60");
        Assert.Equal(0, Life);
    }

    [Fact]
    public void At_zero_life_the_player_dies_and_respawns_at_the_checkpoint()
    {
        // 2090 frames is 41.8 s. Long enough for sanity to run out and crazy mode to drain all 100
        // life.
        Play("D 15", "- 2075");
        Assert.True(Life <= 0 && Duality.crazy_mode_);
        Assert.True(Flag(level.sane_form, "Death") && Flag(level.crazy_form, "Death_Psycho"));
        // Two more seconds and the player is still dead; the respawn comes within the 30 frames
        // that follow.
        Play("- 100");
        Assert.True(Life <= 0);
        Play("- 30");
        Assert.Equal(new Vector3(2, 0.5f, 0), level.player.transform.position);
        Assert.Equal(100, Life);
        // Respawn puts sanity back at 5, and the next frames drain it slightly, hence the range.
        Assert.InRange(Duality.sanity_, 4, 5);
        Assert.False(Duality.crazy_mode_ || Flag(level.sane_form, "Death"));
    }

    [Fact]
    public void The_reset_zone_zeroes_life_shows_pills_and_sets_sanity_5()
    {
        // A 15 picks up the pill, so it is hidden; D 110 then walks to the reset zone.
        Play("A 15", "D 110");
        Assert.False(level.pill.activeInHierarchy);
        Play("- 40");
        Assert.Equal(0, Life);
        Assert.True(level.pill.activeInHierarchy);
        Assert.InRange(Duality.sanity_, 4.5f, 5);
    }

    [Fact]
    public void A_crazy_attack_hurts_the_enemy_every_1_5_seconds_until_it_is_disabled()
    {
        Play(ToFloorB);
        Play("D 30", "D+Mouse0 1");
        Assert.True(Flag(level.crazy_form, "First_Attack"));
        // Reads the enemy's life_ field through Level.Field.
        Assert.Equal(50f, Level.Field(Enemy, "life_").GetValue(Enemy));
        Play("D 30", "D+Mouse0 1");
        // This second swing comes 31 frames (0.62 s) after the first, inside the 1.5 s wait, so
        // life stays at 50.
        Assert.Equal(50f, Level.Field(Enemy, "life_").GetValue(Enemy));
        // 121 frames (2.42 s) later the wait is over, and this hit disables the enemy.
        Play("D 120", "D+Mouse0 1");
        Assert.False(level.enemy.activeInHierarchy);
    }

    [Fact]
    public void No_attack_while_sane()
    {
        Play("Mouse0 1");
        Assert.False(Flag(level.crazy_form, "First_Attack"));
    }

    [Fact]
    public void The_enemy_walks_once_it_sees_the_player_and_hits_every_4_seconds()
    {
        Play(ToFloorB);
        Assert.False(Enemy.move_);
        Assert.Equal(26, level.enemy.transform.position.x);
        Play("D 5");
        // Within raycastDistance of the enemy's forward ray, still outside its trigger.
        Assert.True(Enemy.move_);
        float before = Life;
        Play("D 40");
        // ToFloorB lasts 347 frames (6.94 s), so the player is already crazy. 40 frames drain 40 ×
        // 0.02 × 2.75 = 2.2, plus one hit of 10.
        Assert.Equal(before - 40 * 0.02 * 2.75 - 10, Life, 2);
        Play("D 150");
        // 190 frames is 3.8 s, still under 4 s, so there is only one hit so far.
        Assert.Equal(before - 190 * 0.02 * 2.75 - 10, Life, 2);
        Play("D 60");
        // At 250 frames (5 s) the second hit has landed.
        Assert.Equal(before - 250 * 0.02 * 2.75 - 20, Life, 2);
    }

    [Fact]
    public void The_lever_turns_on_its_target_only_from_inside_its_trigger()
    {
        // Pressing E at the start is outside the lever's trigger, so nothing happens. D 31 walks
        // into it first.
        Play("E 1", "- 2");
        Assert.False(level.platform.activeInHierarchy || Flag(level.lever, "turn_on"));
        Play("D 31", "E 1", "- 2");
        Assert.True(Flag(level.lever, "turn_on"));
        Assert.True(level.platform.activeInHierarchy);
        Assert.False(level.door_block.activeInHierarchy);
    }

    [Fact]
    public void The_platform_goes_back_and_forth_over_its_range()
    {
        Play("D 31", "E 1", "- 2");
        // Samples the platform's x once per frame for 450 frames, which covers several trips.
        var xs = Enumerable.Range(0, 450).Select(_ => { Play("- 1"); return level.platform.transform.position.x; }).ToList();
        Assert.InRange(xs.Max(), 16.4f, 16.6f);
        Assert.InRange(xs.Min(), 10.4f, 10.6f);
        // Each frame moves it exactly 0.06 (3 units a second). Across the 6-unit range from 10.5
        // to 16.5, that makes 100 frames per leg.
        Assert.All(xs.Zip(xs.Skip(1), (a, b) => System.Math.Abs(b - a)), step => Assert.Equal(0.06, step, 3));
        Assert.True(xs.Last() > xs[xs.Count - 2]);
    }

    [Fact]
    public void The_player_rides_the_platform_and_leaves_it()
    {
        // Standing on the platform makes it the player's parent, so the player moves with it.
        Play("D 31", "E 1", "D 20", "- 180", "D 12");
        Assert.Same(level.platform.transform, level.player.transform.parent);
        float offset = level.player.transform.position.x - level.platform.transform.position.x;
        Play("- 50");
        Assert.Equal(offset, level.player.transform.position.x - level.platform.transform.position.x, 3);
        // Walking off onto Floor B clears the parent.
        Play("- 38", "D 15");
        Assert.Null(level.player.transform.parent);
        Assert.True(level.player.transform.position.x > 18);
    }

    [Fact]
    public void The_camera_follows_the_player_inside_the_boundary_and_stays_put_without_it()
    {
        Play("D 20");
        // The camera keeps the player's x with a fixed y of 6.15 and z of -10. The box width 25.47
        // matches the default 16:9 aspect.
        Assert.Equal(new Vector3(level.player.transform.position.x, 6.15f, -10), level.main_camera.transform.position);
        Assert.Equal(25.47f, level.main_camera.GetComponent<BoxCollider2D>().size.x);
        Play("A 30");
        var kept = level.main_camera.transform.position;
        // Once the player leaves the boundary, the camera holds its last position while the player
        // keeps walking left.
        Play("A 10");
        Assert.Equal(kept, level.main_camera.transform.position);
        Assert.True(kept.x > level.player.transform.position.x);
    }

    [Theory]
    [InlineData(1.25f, 18f)]
    [InlineData(4f / 3, 19.13f)]
    [InlineData(1.5f, 21.6f)]
    [InlineData(1.6f, 23f)]
    [InlineData(16f / 9, 25.47f)]
    public void The_camera_box_follows_the_aspect_and_keeps_it_outside_the_ranges(float aspect, float width)
    {
        // Builds the level with the given camera aspect, so the box width is set from it on the
        // first frame.
        level = new Level(aspect);
        Play("- 1");
        Assert.Equal(width, level.main_camera.GetComponent<BoxCollider2D>().size.x);
        // Changing the aspect to 1.45 afterwards leaves the width as it was first set.
        level.main_camera.GetComponent<Camera>().aspect = 1.45f;
        Play("- 1");
        Assert.Equal(width, level.main_camera.GetComponent<BoxCollider2D>().size.x);
    }

    [Fact]
    public void The_boundary_is_on_only_while_the_player_is_strictly_inside_its_zone()
    {
        Play("- 1");
        // The player starts on the zone's left edge.
        Assert.False(level.boundary.activeInHierarchy);
        // One step right puts the player strictly inside, and the boundary switches on.
        Play("D 1");
        Assert.True(level.boundary.activeInHierarchy);
        Play("A 10");
        Assert.False(level.boundary.activeInHierarchy);
    }

    [Fact]
    public void The_bars_show_life_and_sanity()
    {
        Play("A 40");
        Assert.Equal(0.8f, level.life_bar.GetComponent<Image>().fillAmount);
        Assert.Equal(Duality.sanity_ / 20, level.mind_bar.GetComponent<Image>().fillAmount);
        level = new Level();
        Play("- 260");
        Assert.True(Duality.sanity_ < 0);
        Assert.Equal(0, level.mind_bar.GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void The_weapon_snaps_to_the_side_of_the_input()
    {
        Play("A 1");
        // Pressing A puts the weapon 0.7 to the left of the player.
        Assert.Equal(level.player.transform.position.x - 0.7f, level.weapon.transform.position.x, 4);
        // After D, the weapon stays on the right even once the key is released.
        Play("D 1", "- 1");
        Assert.Equal(level.player.transform.position.x + 0.7f, level.weapon.transform.position.x, 4);
    }

    [Fact]
    public void The_saw_turns_faster_each_frame()
    {
        Play("- 10");
        var turn = level.saw.transform.rotation;
        // 0.02 + 0.04 + ... + 0.2 degrees about z.
        Assert.Equal(1.1 * System.Math.PI / 360, System.Math.Atan2(turn.z, turn.w), 4);
        Play("- 10");
        turn = level.saw.transform.rotation;
        // Frames 11 to 20 add 0.22 up to 0.4, for 0.02 × (1 + … + 20) = 4.2 degrees in all. Atan2
        // of the quaternion's z and w gives half the angle in radians, hence π/360.
        Assert.Equal(4.2 * System.Math.PI / 360, System.Math.Atan2(turn.z, turn.w), 4);
    }

    [Fact]
    public void Reaching_the_finish_shows_the_end_screen_and_stops_time()
    {
        Play(ToFloorB);
        // Two swings 151 frames apart disable the enemy, and D 90 then reaches the finish.
        Play("D 30", "D+Mouse0 1", "D 150", "D+Mouse0 1", "D 90");
        Assert.True(level.finish.GetComponent<FinalScript>().end);
        Assert.True(level.end_screen.activeInHierarchy);
        Assert.Equal(0, Time.timeScale);
        var stopped = level.player.transform.position;
        // With timeScale at 0, holding D no longer moves the player.
        Play("D 10");
        Assert.Equal(stopped, level.player.transform.position);
    }
}

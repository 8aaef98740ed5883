/*
 * Builds one test level in code and plays it frame by frame. The constructor first resets the
 * engine, then creates every object through Box and Child. It wires each script's references by
 * hand, and reaches private fields through Field. A driver builds one Level, then calls Play once
 * per text command. Play turns a command into a set of held keys and runs Engine.Frame that many
 * times. Because the constructor resets the global scene, creating a second Level removes every
 * object of the first.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// One small level built in code, as a scene would build it: each object with its tag, colliders and scripts,
// each field set as the Inspector would. Floors have their top at y = 0; README says where each thing stands.
public class Level
{
    /// <summary>
    /// Kept as fields so a driver can read the level back after frames run. sane_thing and
    /// crazy_thing carry only their Sane and Crazy tags, with no collider or script.
    /// </summary>
    public readonly GameObject player, sane_form, crazy_form, weapon, pill, enemy, lever, platform, door_block,
        saw, main_camera, boundary, life_bar, mind_bar, finish, end_screen, sane_thing, crazy_thing;

    public Level(float aspect = 16f / 9)
    {
        // Reset must come before the first Box. It empties the global object list and contact set
        // and restores timeScale and input, so nothing from an earlier Level stays in the scene.
        Engine.Reset();
        // Floor spans x -9 to 9 and Floor B spans x 18 to 50, both with their top at y 0, which
        // leaves a gap from x 9 to 18.
        Box("Floor", "Untagged", 0, -0.5f, 18, 1);
        Box("Floor B", "Untagged", 34, -0.5f, 32, 1);
        // The pit's top is at y -4, and it spans x -31 to -9, left of the start floor.
        Box("Pit", "Floor Damage", -20, -4.5f, 22, 1);
        Box("Block", "Damage", -6, 0.5f, 1, 1);
        pill = Box("Pill", "Pill", -3, 0.5f, 1, 1, true);
        Box("Checkpoint", "Checkpoint", 2, 0.5f, 1, 2, true);
        saw = Box("Saw", "Damage", 13.5f, 6, 1, 1);
        saw.AddComponent<SawRotation>();
        sane_thing = new GameObject("Sane sign") { tag = "Sane" };
        crazy_thing = new GameObject("Crazy sign") { tag = "Crazy" };

        // A 1 by 1 box at y 0.5 rests its bottom on the floor top. The Rigidbody added next is
        // what gravity and push-out in Physics.Step act on.
        player = Box("Player", "Player", 0, 0.5f, 1, 1);
        player.AddComponent<Rigidbody>();
        var take_damage = player.AddComponent<Take_damage>();
        var movement = player.AddComponent<PlayerMovement>();
        var jump = player.AddComponent<PlayerJump>();
        var duality = player.AddComponent<PlayerDuality>();
        var crazy = player.AddComponent<CrazyMode>();
        var attack = player.AddComponent<PlayerAttack>();
        // Both forms sit at the player's centre and, as children, move with it. The report reads
        // facing from the sane form's localScale.z.
        sane_form = Child("Sane form", player, 0);
        crazy_form = Child("Crazy form", player, 0);
        var anim = sane_form.AddComponent<Animator>();
        var anim_psycho = crazy_form.AddComponent<Animator>();
        // The weapon and its right and left points sit 0.7 to either side of the player, at its
        // height. WeaponScript receives both point transforms.
        weapon = Child("Weapon", player, 0.7f);
        var weapon_script = weapon.AddComponent<WeaponScript>();
        weapon_script.right_pos_ = Child("Right point", player, 0.7f).transform;
        weapon_script.left_pos_ = Child("Left point", player, -0.7f).transform;
        movement.anim = anim;
        movement.anim_psycho = anim_psycho;
        movement.duality = duality;
        movement.take_damage = take_damage;
        movement.player_jump = jump;
        movement.sane_tr_ = sane_form.transform;
        movement.crazy_tr_ = crazy_form.transform;
        jump.movement = movement;
        duality.sane_go_ = sane_form;
        duality.crazy_go_ = crazy_form;
        // These fields are private, so they are set through reflection as the serializer would. A
        // misspelt name makes Field return null, and SetValue on it then throws.
        Field(duality, "player_mov_").SetValue(duality, movement);
        Field(duality, "player_jump_").SetValue(duality, jump);
        crazy.duality = duality;
        crazy.take_Damage = take_damage;
        attack.duality = duality;
        attack.anim_psycho = anim_psycho;
        Field(attack, "hit_controller_").SetValue(attack, Child("Hit point", weapon, 0).transform);
        Field(attack, "radius_").SetValue(attack, 1.5f);
        Field(attack, "damage_").SetValue(attack, 50f);

        // This trigger spans x 9 to 50 and y -14 to -10, so it lies under the gap and Floor B but
        // not under the pit.
        var reset = Box("Reset zone", "Untagged", 29.5f, -12, 41, 4, true).AddComponent<ResetScript>();
        reset.take_Damage = take_damage;
        reset.movement = movement;

        // The lever trigger spans x 4 to 6 and y 0 to 2, so a player walking right from x 0
        // reaches it.
        lever = Box("Lever", "Untagged", 5, 1, 2, 2, true);
        var lever_script = lever.AddComponent<LeverScript>();
        lever_script.animator = lever.AddComponent<Animator>();
        lever_script.target = new GameObject("Lever target");
        var gate = lever_script.target.AddComponent<LeverInteract>();
        gate.is_active = false;
        // The platform spans x 9 to 12 with its top at y 0, level with the floors, at the near
        // edge of the gap.
        platform = Box("Platform", "Untagged", 10.5f, -0.25f, 3, 0.5f);
        // A second, trigger box on the same object. At 2.5 high about y -0.25 it reaches y 1, so
        // it overlaps a player standing on the platform.
        var ride = platform.AddComponent<BoxCollider>();
        ride.size = new Vector3(3, 2.5f, 2);
        ride.isTrigger = true;
        platform.AddComponent<PlayerAttachment>();
        var mover = platform.AddComponent<MovmentPlatform>();
        mover.horizontal = true;
        mover.right_ = 6;
        mover.speed_ = 3;
        mover.interact_ = gate;
        // Inactive objects get no Start or Update calls and their colliders join no physics, so
        // the platform neither moves nor blocks until it is shown.
        platform.SetActive(false);
        // The door shows with the platform; its own LeverInteract then hides the door block.
        door_block = Box("Door block", "Untagged", 30, 4, 1, 8);
        var door = new GameObject("Door");
        var door_interact = door.AddComponent<LeverInteract>();
        door_interact.is_door = true;
        door_interact.platforms_ = new[] { door_block };
        door.SetActive(false);
        // gate lists both objects, so the one lever shows the platform and the door together.
        gate.platforms_ = new[] { platform, door };

        enemy = Box("Enemy", "Enemy", 26, 0.5f, 1, 1);
        // A trigger 3 wide around the enemy, reaching 1 unit past its solid 1 by 1 box on each
        // side.
        var notice = enemy.AddComponent<BoxCollider>();
        notice.size = new Vector3(3, 2, 2);
        notice.isTrigger = true;
        // Turning -90 degrees about y makes transform.forward (-1, 0, 0), toward the start. The
        // colliders stay axis-aligned, since Physics ignores rotation.
        enemy.transform.Rotate(0, -90, 0);
        var enemy_script = enemy.AddComponent<EnemyScript>();
        enemy_script.yraycast_ = 0;
        enemy_script.raycastDistance = 6;
        enemy_script.can_attack = true;
        enemy_script.damage = take_damage;
        enemy_script.speed = -0.02f;

        // The finish trigger spans x 35.5 to 36.5, past the door block.
        finish = Box("Finish", "Untagged", 36, 0.5f, 1, 2, true);
        var final = finish.AddComponent<FinalScript>();
        finish.AddComponent<Final>().final = final;
        end_screen = new GameObject("End screen");
        end_screen.SetActive(false);
        final.end_screen = end_screen;

        // The MainCamera tag is what lets Camera.main find this object.
        main_camera = new GameObject("Main Camera") { tag = "MainCamera" };
        main_camera.transform.position = new Vector3(0, 5, -10);
        main_camera.AddComponent<Camera>().aspect = aspect;
        main_camera.AddComponent<BoxCollider2D>();
        main_camera.AddComponent<CameraScript>();
        boundary = new GameObject("Boundary");
        boundary.transform.position = new Vector3(15, 7, 0);
        // The boundary box spans x -20 to 50 and y -1 to 15. The zone below it spans x 0 to 50 and
        // y -2 to 20.
        boundary.AddComponent<BoxCollider2D>().size = new Vector2(70, 16);
        var zone = new GameObject("Boundary zone");
        zone.transform.position = new Vector3(25, 9, 0);
        zone.AddComponent<BoxCollider2D>().size = new Vector2(50, 22);
        zone.AddComponent<BoundaryManager>().boundary = boundary;

        life_bar = new GameObject("Life bar");
        var life = life_bar.AddComponent<LifeBarScript>();
        life.take_Damage = take_damage;
        life.lifeBar = life_bar.AddComponent<Image>();
        mind_bar = new GameObject("Mind bar");
        var mind = mind_bar.AddComponent<MindBarScript>();
        mind.duality = duality;
        mind.mindBar = mind_bar.AddComponent<Image>();
    }

    // A private [SerializeField] field, as the serializer reaches it.
    public static FieldInfo Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    /// <summary>
    /// Every box is 2 deep and centred at z 0, so boxes always overlap on z and only x and y decide
    /// contact. The tag is set before any script runs.
    /// </summary>
    static GameObject Box(string name, string tag, float x, float y, float width, float height, bool trigger = false)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 2);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Position is set before parenting. The parent setter keeps the world position, so the child's
    /// local offset becomes (x, 0, 0).
    /// </summary>
    static GameObject Child(string name, GameObject parent, float x)
    {
        var go = new GameObject(name);
        go.transform.position = parent.transform.position + new Vector3(x, 0, 0);
        go.transform.parent = parent.transform;
        return go;
    }

    // Runs one command: keys joined by '+' ('-' for none) and a count of frames, such as "D+Space 1".
    // Returns false, running nothing, where the command can't be read.
    public bool Play(string command)
    {
        // "D+Space 1" splits into "D+Space" and a frame count of 1. Repeated spaces are dropped,
        // while a third word or a negative count fails.
        var parts = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 2 || !int.TryParse(parts[1], out int frames) || frames < 0)
            return false;
        var keys = new List<KeyCode>();
        // "-" stands for no keys, so "- 30" lets 30 frames pass with nothing held.
        if (parts[0] != "-")
            foreach (var name in parts[0].Split('+'))
            {
                // IsDefined rejects numeric names such as "3", which TryParse would accept.
                // Matching ignores case, so "space" works. Any bad key returns false before a
                // single frame runs.
                if (!Enum.TryParse(name, true, out KeyCode key) || !Enum.IsDefined(key))
                    return false;
                keys.Add(key);
            }
        // The same keys are held on every frame, so GetKeyDown fires only on the command's first
        // frame, and only if the previous command did not hold that key. A count of 0 runs nothing
        // yet returns true.
        for (int i = 0; i < frames; i++)
            Engine.Frame(keys.ToArray());
        return true;
    }
}

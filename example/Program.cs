/*
 * Drives the level from standard input. Each non-blank line goes to Level.Play: an unreadable line
 * gets an error message, and a good one is followed by a report of the level's state. Reading
 * stops at the end of input. An optional first argument sets the camera aspect and is parsed in
 * the invariant culture, so "1.5" reads the same under any locale.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Plays the example level from standard input, a command a line (see Level.Play), and prints after each
// command the state of the level.
var level = new Level(args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 16f / 9);
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "")
        continue;
    if (!level.Play(line))
    {
        Console.WriteLine($"can't read '{line}': give keys joined by '+', or '-' for none, and a frame count, such as 'D+Space 1'");
        continue;
    }
    // The report runs after all of a command's frames, so it shows the state at the end of the
    // command.
    Console.WriteLine(Report());
}

string Report()
{
    var player = level.player;
    var body = player.GetComponent<Rigidbody>();
    var duality = player.GetComponent<PlayerDuality>();
    var movement = player.GetComponent<PlayerMovement>();
    var anim = level.sane_form.GetComponent<Animator>();
    var psycho = level.crazy_form.GetComponent<Animator>();
    var enemy = level.enemy.GetComponent<EnemyScript>();
    var saw = level.saw.transform.rotation;
    var box = level.main_camera.GetComponent<BoxCollider2D>().size;
    var flags = "";
    // Collects the names among these seven that are set on the sane or crazy animator. When none
    // are set, the report prints " -" instead.
    foreach (var (animator, name) in new[] { (anim, "Move"), (anim, "Jump"), (anim, "Death"), (psycho, "Movment_Psycho"),
        (psycho, "Jump_Psycho"), (psycho, "Death_Psycho"), (psycho, "First_Attack") })
        if (animator.GetBool(name))
            flags += " " + name;
    // The saw angle is 2·atan2(z, w) in degrees, which for a rotation about z alone is its angle.
    // Adding 720 keeps the value positive before % 360, so -90 becomes 630 % 360 = 270.
    return FormattableString.Invariant(
        $@"player   {player.transform.position} velocity {body.velocity} life {player.GetComponent<Take_damage>().life:0.##} sanity {duality.sanity_:0.##} crazy {duality.crazy_mode_}
         grounded {player.GetComponent<PlayerJump>().Available_jump} facing {(level.sane_form.transform.localScale.z > 0 ? "right" : "left")} speed {movement.speed} checkpoint {movement.checkpoint_position} parent {player.transform.parent?.gameObject.name ?? "none"} pill shown {level.pill.activeInHierarchy}
         animator{(flags == "" ? " -" : flags)}
enemy    life {Level.Field(enemy, "life_").GetValue(enemy)} active {level.enemy.activeInHierarchy} {level.enemy.transform.position} walking {enemy.move_}
lever    turn_on {level.lever.GetComponent<Animator>().GetBool("turn_on")} platform shown {level.platform.activeInHierarchy} {level.platform.transform.position} door shown {level.door_block.activeInHierarchy}
camera   {level.main_camera.transform.position} box {box.x} x {box.y} Boundary active {level.boundary.activeInHierarchy}
bars     life {level.life_bar.GetComponent<Image>().fillAmount:0.###} mind {level.mind_bar.GetComponent<Image>().fillAmount:0.###}
weapon   {level.weapon.transform.position}  saw {(720 + 2 * Math.Atan2(saw.z, saw.w) * 180 / Math.PI) % 360:0.##} deg  end {level.finish.GetComponent<FinalScript>().end} end screen {level.end_screen.activeInHierarchy} timeScale {Time.timeScale}");
}

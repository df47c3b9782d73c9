/// <summary>
/// Holds fixed display texts: a note on the weapon keys and four weapon descriptions, in the order
/// missile, bomb, gun, grenade.
/// </summary>
public static class Strings
{
    public static string animNote = "Number keys choose a weapon, left click fires, Escape returns to the menu";

    public static string[] weaponDesc =
    {
        "Missile: a rocket that flies at the target and explodes on impact",
        "Bomb: a heavy charge that explodes after a short fuse",
        "Gun: fast bullets that leave a mark where they hit",
        "Grenade: a small charge that bounces before it explodes"
    };
}

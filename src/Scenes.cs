/// <summary>
/// Scene names as read-only static properties, so callers load scenes through a member instead of a
/// literal string; each value must match a scene name in the build.
/// </summary>
public struct Scenes
{
    public static string loader { get { return "Loader"; } }
    public static string mainMenu { get { return "MainMenu"; } }
    public static string map { get { return "Map"; } }
    public static string level { get { return "Gameplay"; } }
    public static string dialogue { get { return "Comics"; } }
    public static string miniGame { get { return "MiniGame"; } }
    public static string tutorial { get { return "Tutorial"; } }
    public static string trophies { get { return "Trophies"; } }
    public static string receipts { get { return "Receipts"; } }
}

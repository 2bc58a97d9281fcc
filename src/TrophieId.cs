/*
 * The trophies, numbered as TrophiesController counts them; the translation keys are built from the number.
 */
public enum TrophieId
{
    World1 = 0,
    World2 = 1,
    World3 = 2,
    World4 = 3,
    World5 = 4,
    Stars1 = 5,
    Speed = 6,
    Student = 7,
    Collector = 8,
    Hints1 = 9,
    Hints2 = 10,
    Stars2 = 11,
    Receipts = 12,
    CleanWorld = 13,
    NoHints = 14,
    MiniGame1 = 15,
    MiniGame2 = 16,
    Stars3 = 17,
    Money = 18
}

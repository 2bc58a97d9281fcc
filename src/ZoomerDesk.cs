/*
 * The two number desks that slide out on mobile: the row clues on the left and the column clues above.
 */
public enum ZoomerDesk
{
    LEFT,
    UP
}

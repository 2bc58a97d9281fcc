/*
 * What a cell of the cells board holds, and what a stroke does; saved as its number.
 */
public enum DrawingType
{
    None = 0,
    Paint = 1,
    Cross = 2
}

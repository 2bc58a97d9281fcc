/*
 * A Line of the cells board is a row or a column.
 */
public enum LineType
{
    Line,
    Column
}

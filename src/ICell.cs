/*
 * What a Griddle cell's painter does; GriddleCell holds the PC or the mobile one.
 */
public interface ICell
{
    void fLoadProgress();
    void OnMouseOver();
    void fLetsPaint(float timeout);
    void fLetsPaintToltip(float timeout);
    void fCheck();
}

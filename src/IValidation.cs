/*
 * Marks the finished clue numbers of the Griddle board; GriddleValidation holds the PC or the mobile one.
 */
public interface IValidation
{
    void fValidate();
}

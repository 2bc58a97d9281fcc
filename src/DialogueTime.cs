/*
 * Where a dialogue is shown: before the given level of the given pack.
 */
[System.Serializable]
public class DialogueTime
{
    public int pack;
    public int level;
}

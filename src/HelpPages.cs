/*
 * Paging state for one help section: the content RectTransform that slides, the number of pages
 * and the current page index.
 */
using UnityEngine;

[System.Serializable]
public class HelpPages
{
    public RectTransform pages;
    public int maxPage;
    public int page;
}

/*
 * On Start, finds the top-level window whose title equals Application.productName through the
 * Windows user32 API and replaces its title with a translated string.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

// изменение названия окна, только для Premium windows версии
public class WindowTitle : MonoBehaviour
{
    [DllImportAttribute("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
    private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

    [DllImportAttribute("user32.dll", EntryPoint = "SetWindowText", CharSet = CharSet.Unicode)]
    private static extern bool SetWindowText(IntPtr hwnd, String lpString);

    void Start()
    {
        IntPtr windowPtr = FindWindow(null, Application.productName);
        SetWindowText(windowPtr, Localizator.GetText("windowname_txt_premium"));
    }
}

// Stand-ins for two device plugins: the native dialog plugin (MobileNativeDialog: a dialog box that the host
// answers) and the Android permission plugin (UniAndroidPermission: a request is logged and granted).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MNDialogResult { YES, NO }

public class MobileNativeDialog
{
    /// <summary>The dialog on screen, until it is answered.</summary>
    public static MobileNativeDialog current;

    public event Action<MNDialogResult> OnComplete;

    public MobileNativeDialog(string title, string message)
    {
        Debug.Log("Dialog: " + title + " / " + message);
        current = this;
    }

    public void Answer(MNDialogResult result)
    {
        current = null;
        OnComplete?.Invoke(result);
    }
}

public enum AndroidPermission { WRITE_EXTERNAL_STORAGE }

public static class UniAndroidPermission
{
    internal static readonly HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();

    public static bool IsPermitted(AndroidPermission permission)
    {
        return granted.Contains(permission);
    }

    public static void RequestPremission(AndroidPermission permission, Action onAllow = null, Action onDeny = null)
    {
        Debug.Log("Permission asked: " + permission + ", granted");
        granted.Add(permission);
        onAllow?.Invoke();
    }
}

// Stand-in for UniAndroidPermission: a device that grants each permission it is asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE
}

/// <summary>Permissions start not granted; a request grants one until Engine.Reset.</summary>
public static class UniAndroidPermission
{
    static readonly HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();

    static UniAndroidPermission()
    {
        Engine.resetting += granted.Clear;
    }

    public static bool IsPermitted(AndroidPermission _permission)
    {
        return granted.Contains(_permission);
    }

    public static void RequestPermission(AndroidPermission _permission, Action _onAllow, Action _onDeny,
        Action _onDenyAndNeverAskAgain)
    {
        granted.Add(_permission);
        Debug.Log("Permission granted: " + _permission);
        _onAllow();
    }
}

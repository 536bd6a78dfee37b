using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Each test plays a fresh install of the game through the start (Game), on its own prefs file:
/// the game's statics are set back as a new process would have them.
/// </summary>
public abstract class GameTest
{
    /// <summary>The game's static fields as the process started with them.</summary>
    static readonly Dictionary<FieldInfo, object> initial = typeof(UiManager).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition && !t.IsDefined(typeof(CompilerGeneratedAttribute)))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => Copy(f.GetValue(null)));

    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        if (value is IList list && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), list);
        return value;
    }

    protected GameTest()
    {
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        foreach (var field in initial) field.Key.SetValue(null, Copy(field.Value));
        AndroidJavaObject.Calls.Clear();
    }

    /// <summary>A player who has already entered a name and finished the tutorial.</summary>
    protected void StartReturningPlayer()
    {
        DataStorage.SetIsPlayerNameSet(true);
        DataStorage.SetPlayerName("Ace");
        Game.Start();
    }

    /// <summary>Carries out the player's commands and returns what they printed.</summary>
    protected static string Run(params string[] commands)
    {
        return string.Concat(commands.Select(Game.Run));
    }

    protected static string Screen { get { return Game.ScreenText(); } }

    protected static string[] Errors { get { return Runtime.Errors.ToArray(); } }

    /// <summary>The text the screen shows on the active object of that name, or on "Parent/Child".</summary>
    protected static string TextOf(string path)
    {
        return Find(path)?.GetComponent<UnityEngine.UI.Text>()?.text;
    }

    protected static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        var go = GameObject.Find(names[0]);
        foreach (var name in names.Skip(1)) go = go == null ? null : Child(go, name);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
            if (child.gameObject.activeSelf && (child.name == name ? child.gameObject : Child(child.gameObject, name)) is GameObject found) return found;
        return null;
    }

    protected static bool Shown(string path) { return Find(path) != null; }

    /// <summary>A saved game whose first car is bought and delivered.</summary>
    protected static void OwnFirstCar()
    {
        DataStorage.SetCarPurchased(true, 0);
        DataStorage.SetCarDeliverd(true, 0);
    }

    /// <summary>A saved game whose car races have worn to 0 %, taking the stats that the damage effect takes.</summary>
    protected static void WornOut(int carId)
    {
        DataStorage.SetCarServicePer(carId, 0f);
        DataStorage.SetCarServiceDamageFixed(carId, 1);
        DataStorage.SetCarMaxSpeed(carId, DataStorage.GetCarMaxSpeed(carId) - Constants.serviceCarMaxSpeedDiffrence[carId]);
        DataStorage.SetCarMaxDistance(carId, DataStorage.GetCarMaxDistance(carId) - Constants.serviceCarDistance[carId]);
        DataStorage.SetCarMaxTime(carId, DataStorage.GetCarMaxTime(carId) - Constants.serviceCarTime[carId]);
        DataStorage.SetCarMaxwheelGrip(carId, DataStorage.GetCarMaxwheelGrip(carId) - Constants.serviceCarWheelGrip[carId]);
    }

    /// <summary>From the menu to car selection, through the first cup level.</summary>
    protected void OpenCarSelection()
    {
        StartReturningPlayer();
        Run("press Play", "wait 1", "press Mumbai", "wait 1", "press UnlockPopupContinue", "press Level1", "wait 1");
    }
}

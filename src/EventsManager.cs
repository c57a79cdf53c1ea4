/*
 * Global static level events: handlers subscribe to them, and raisers use ?.Invoke because an
 * event with no subscribers is null.
 */
using System;
using UnityEngine;

public class EventsManager : MonoBehaviour
{
    public static Action LevelFail;
    public static Action LevelStarted;
    public static Action LevelLoaded;
    public static Action LevelComplete;
}

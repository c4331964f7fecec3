/*
 * An empty subclass of Unity's TouchInputModule that is marked obsolete.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;

[Obsolete]
public class TouchTest : TouchInputModule {
}

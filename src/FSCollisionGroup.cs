/*
 * Keeps a Farseer collision filter as a Unity asset: the category a body belongs to (Cat1 by
 * default) and the categories it collides with (All by default).
 */
using System;
using FarseerPhysics.Dynamics;
using UnityEngine;

[Serializable]
public class FSCollisionGroup : ScriptableObject
{

    public Category BelongsTo = Category.Cat1;
    [HideInInspector]
    public bool BelongsToFold = true;
    public Category CollidesWith = Category.All;
    [HideInInspector]
    public bool CollidesWithFold = true;
}

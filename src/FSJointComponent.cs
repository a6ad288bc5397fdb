/*
 * Base component that names two body components to be joined and whether they collide with each
 * other. Start waits until the end of the first frame and then calls InitJoint once. InitJoint,
 * Update and OnDrawGizmos are empty virtual hooks here.
 */
using System.Collections;
using System.Collections.Generic;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using UnityEngine;

public class FSJointComponent : MonoBehaviour
{

    public FSBodyComponent BodyA;
    public FSBodyComponent BodyB;
    public bool CollideConnected;

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so InitJoint is called after the first frame
    /// has finished rendering rather than during Start itself.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        InitJoint();
    }

    public virtual void InitJoint()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void OnDrawGizmos()
    {
    }
}

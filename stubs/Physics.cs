// Stand-in for Unity's physics (UnityEngine): box colliders centred on their transforms, a character
// controller that stands on solid boxes, bodies that move by their velocity, and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);

    internal bool Overlaps(Collider other)
    {
        var d = transform.position - other.transform.position;
        var s = (size + other.size) / 2;
        return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
    }
}

public class CharacterController : Collider
{
    public bool isGrounded;

    // Moves, then stands on top of any solid collider it sank into.
    public void Move(Vector3 motion)
    {
        transform.position += motion;
        isGrounded = false;
        foreach (var c in Physics.Active<Collider>())
            if (!c.isTrigger && c != this && Overlaps(c))
            {
                var p = transform.position;
                // The controller is lifted onto the top of any solid box it overlaps, even one met
                // from the side, where Unity's controller would slide along it.
                p.y = c.transform.position.y + (c.size.y + size.y) / 2;
                transform.position = p;
                isGrounded = true;
            }
    }
}

public enum ForceMode { Acceleration }

public class Rigidbody : Component
{
    public bool isKinematic;
    public Vector3 velocity;

    public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.deltaTime;
}

public static class Physics
{
    static HashSet<(Collider, Collider)> touching = new();

    internal static List<T> Active<T>() =>
        GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

    public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
        Active<Collider>().Any(c =>
        {
            var d = position - c.transform.position;
            var gap = new Vector3(Math.Max(Math.Abs(d.x) - c.size.x / 2, 0), Math.Max(Math.Abs(d.y) - c.size.y / 2, 0),
                Math.Max(Math.Abs(d.z) - c.size.z / 2, 0));
            return (layerMask >> c.gameObject.layer & 1) != 0 && gap.magnitude <= radius;
        });

    internal static void Step(float deltaTime)
    {
        foreach (var body in Active<Rigidbody>())
            if (!body.isKinematic) body.transform.position += body.velocity * deltaTime;
        var colliders = Active<Collider>();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
                if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                    now.Add((colliders[i], colliders[j]));
        Send(now.Except(touching), "OnTriggerEnter");
        Send(touching.Except(now), "OnTriggerExit");
        touching = now;
    }

    static void Send(IEnumerable<(Collider, Collider)> pairs, string message)
    {
        foreach (var (a, b) in pairs.ToList())
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }
    }
}

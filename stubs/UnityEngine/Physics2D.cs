// A plain stand-in for the Unity engine's 2D physics: axis-aligned box colliders and the two
// overlap queries that the scripts make.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public static class Physics2D
    {
        /// <summary>A box turned a quarter of a turn, as the scripts' 90, has its sides swapped.</summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            if (Math.Abs(angle % 180) == 90)
            {
                size = new Vector2(size.y, size.x);
            }
            return First(layerMask, collider => Overlap(point, size, collider));
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            First(layerMask, collider =>
            {
                Vector2 centre = collider.transform.position;
                float dx = Math.Max(Math.Abs(point.x - centre.x) - collider.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - centre.y) - collider.size.y / 2, 0);
                return dx * dx + dy * dy < radius * radius;
            });

        internal static bool Overlap(Vector2 point, Vector2 size, BoxCollider2D collider)
        {
            Vector2 centre = collider.transform.position;
            return Math.Abs(point.x - centre.x) < (size.x + collider.size.x) / 2
                && Math.Abs(point.y - centre.y) < (size.y + collider.size.y) / 2;
        }

        static Collider2D First(int layerMask, Func<BoxCollider2D, bool> overlaps) =>
            EngineLoop.Components<BoxCollider2D>().Where(collider => (layerMask & 1 << collider.gameObject.layer) != 0).FirstOrDefault(overlaps);
    }
}

// Stand-in for Unity's 2D physics triggers: each frame, enabled colliders on active objects are tested for
// overlap of their world axis-aligned boxes (rotation ignored); OnTriggerEnter2D/Stay2D/Exit2D go to both objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Engine
    {
        struct Box
        {
            public Collider2D Collider;
            public GameObject Go;
            public float MinX, MaxX, MinY, MaxY;
            public bool Receiver;
        }

        struct Pair
        {
            public Collider2D A, B;
        }

        static Dictionary<long, Pair> s_pairs = new Dictionary<long, Pair>();
        static Box[] s_boxes = new Box[64];
        static readonly Comparison<Box> s_byMinX = (a, b) => a.MinX.CompareTo(b.MinX);

        static void RunTriggers()
        {
            int n = 0;
            foreach (Collider2D c in s_colliders)
            {
                if (c.m_destroyed || !c.m_enabled || !c.m_gameObject.IsActiveInScene) continue;
                Transform t = c.m_gameObject.m_transform;
                Vector3 p = t.position, s = t.lossyScale;
                Vector2 half = c.HalfSize();
                float hx = Math.Abs(half.x * s.x), hy = Math.Abs(half.y * s.y);
                if (n == s_boxes.Length) Array.Resize(ref s_boxes, n * 2);
                s_boxes[n++] = new Box { Collider = c, Go = c.m_gameObject, MinX = p.x - hx, MaxX = p.x + hx, MinY = p.y - hy, MaxY = p.y + hy, Receiver = HasTriggerReceiver(c.m_gameObject) };
            }
            Array.Sort(s_boxes, 0, n, Comparer<Box>.Create(s_byMinX));

            // Sweep on x: only boxes starting before this one ends can overlap it.
            List<KeyValuePair<long, Pair>> found = new List<KeyValuePair<long, Pair>>();
            for (int i = 0; i < n; i++)
            {
                Box a = s_boxes[i];
                for (int j = i + 1; j < n && s_boxes[j].MinX < a.MaxX; j++)
                {
                    Box b = s_boxes[j];
                    // A pair is kept only when one of the two objects has a script with a trigger
                    // message, and no isTrigger flag or Rigidbody2D is checked, unlike Unity,
                    // which needs a trigger collider and a Rigidbody2D on one side.
                    if (ReferenceEquals(a.Go, b.Go) || !(a.Receiver || b.Receiver)) continue;
                    if (b.MinY >= a.MaxY || a.MinY >= b.MaxY) continue;
                    bool aFirst = a.Collider.m_id < b.Collider.m_id;
                    Pair pair = aFirst ? new Pair { A = a.Collider, B = b.Collider } : new Pair { A = b.Collider, B = a.Collider };
                    found.Add(new KeyValuePair<long, Pair>(((long)pair.A.m_id << 32) | (uint)pair.B.m_id, pair));
                }
            }
            for (int i = 0; i < n; i++) s_boxes[i] = default(Box);

            Dictionary<long, Pair> now = new Dictionary<long, Pair>();
            foreach (KeyValuePair<long, Pair> kv in found)
            {
                Pair pair = kv.Value;
                // An earlier callback of this frame may have switched one of them off.
                if (!StillColliding(pair.A) || !StillColliding(pair.B)) continue;
                now[kv.Key] = pair;
                bool stay = s_pairs.ContainsKey(kv.Key);
                SendTrigger(pair.A.m_gameObject, pair.B, stay ? 1 : 0);
                SendTrigger(pair.B.m_gameObject, pair.A, stay ? 1 : 0);
            }
            foreach (KeyValuePair<long, Pair> kv in s_pairs)
            {
                if (now.ContainsKey(kv.Key)) continue;
                Pair pair = kv.Value;
                if (pair.A.m_destroyed || pair.B.m_destroyed) continue;
                SendTrigger(pair.A.m_gameObject, pair.B, 2);
                SendTrigger(pair.B.m_gameObject, pair.A, 2);
            }
            s_pairs = now;
        }

        static bool StillColliding(Collider2D c)
        {
            return !c.m_destroyed && c.m_enabled && c.m_gameObject.IsActiveInScene;
        }

        static bool HasTriggerReceiver(GameObject go)
        {
            foreach (Component c in go.m_components)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.m_info.HasTrigger) return true;
            }
            return false;
        }

        // kind: 0 enter, 1 stay, 2 exit. Disabled behaviours receive trigger messages too, as in Unity.
        static void SendTrigger(GameObject go, Collider2D other, int kind)
        {
            if (go.m_destroyed) return;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_destroyed) continue;
                Action<MonoBehaviour, Collider2D> m = kind == 0 ? b.m_info.TriggerEnter : kind == 1 ? b.m_info.TriggerStay : b.m_info.TriggerExit;
                if (m == null) continue;
                try { m(b, other); }
                catch (Exception e) { Report(e, b, kind == 0 ? "OnTriggerEnter2D" : kind == 1 ? "OnTriggerStay2D" : "OnTriggerExit2D"); }
            }
        }
    }
}

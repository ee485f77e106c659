// Stand-in for Unity's Transform: a local pose under a parent, with world position and rotation
// worked out from it.
namespace UnityEngine
{
    public class Transform : Component
    {
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get { return _parent; }
            // Only position and rotation are kept; the local scale is left as it is, whereas Unity
            // also adjusts it so the world scale stays the same.
            set { var p = position; var r = rotation; _parent = value; position = p; rotation = r; }
        }

        // A position that is not a number is ignored.
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set
            {
                if (float.IsNaN(value.x) || float.IsNaN(value.y) || float.IsNaN(value.z)) return;
                localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
            }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var world = localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z) + localPosition;
            return _parent == null ? world : _parent.TransformPoint(world);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            var local = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        // Turns the forward axis toward the point, with the world's up as up.
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.magnitude == 0) return;
            rotation = Quaternion.Euler(new Vector3(-Mathf.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0));
        }
    }
}

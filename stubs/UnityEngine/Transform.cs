// Stands in for the Unity engine's Transform: world position and rotation, and a parent whose moves carry its children.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 worldPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => worldPosition;
			set
			{
				Vector3 shift = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children)
					child.position += shift;
			}
		}

		public Vector3 localEulerAngles
		{
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Vector3 right => rotation * new Vector3(1, 0, 0);

		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);

		// Moves in the object's own space unless told otherwise
		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}
	}
}

// Stand-in for UnityEngine.Transform: the parent/child tree and local and world position,
// rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Offers only the tree, positions, rotations and scales, without the engine's eulerAngles,
	/// Translate, Rotate, TransformPoint and the rest.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform()
		{
		}

		internal void CopyLocal(Transform source, Transform parent)
		{
			localPosition = source.localPosition;
			localRotation = source.localRotation;
			localScale = source.localScale;
			SetParent(parent, false);
		}

		/// <summary>
		/// Setting the parent keeps the world position and rotation, as in the engine.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform value, bool worldPositionStays)
		{
			if (value == parentTransform)
				return;
			var worldPosition = position;
			var worldRotation = rotation;
			var worldScale = lossyScale;
			var wasActive = gameObject.activeInHierarchy;

			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);

			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				var parentScale = value != null ? value.lossyScale : Vector3.one;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}

			if (wasActive != gameObject.activeInHierarchy)
			{
				if (wasActive)
					Host.Deactivate(gameObject);
				else
					Host.Activate(gameObject);
			}
		}

		private static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>The child of that name, or null.</summary>
		public Transform Find(string name)
		{
			// Matches only a direct child's name, while the engine's Transform.Find also follows a
			// path such as "Head/Eye" down the tree.
			return children.Find(child => child.name == name);
		}

		/// <summary>
		/// Walks a copy of the children, so a loop may reparent or destroy them.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null)
					return localPosition;
				return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			}
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				var local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				var scale = parentTransform.lossyScale;
				localPosition = new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
	}
}

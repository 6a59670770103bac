// Stand-in for UnityEngine.Transform and RectTransform. Every object's transform is a
// RectTransform; world position and scale go through the parents (rotation is kept but not applied).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		/// <summary>Re-parents while keeping the world position and scale, as Unity does.</summary>
		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position, worldScale = lossyScale;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			position = worldPosition;
			Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
			localScale = new Vector3(Divide(worldScale.x, parentScale.x, localScale.x), Divide(worldScale.y, parentScale.y, localScale.y), Divide(worldScale.z, parentScale.z, localScale.z));
		}

		static float Divide(float value, float by, float otherwise) { return by == 0f ? otherwise : value / by; }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 origin = parentTransform.position, scale = parentTransform.lossyScale;
				localPosition = new Vector3(Divide(value.x - origin.x, scale.x, localPosition.x), Divide(value.y - origin.y, scale.y, localPosition.y), Divide(value.z - origin.z, scale.z, localPosition.z));
			}
		}

		public void Translate(Vector3 translation) { position = position + translation; }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Finds a child by name, or a descendant by a path such as "Stars/Star1".</summary>
		public Transform FindChild(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				current = current.children.Find(c => c.name == part);
				if (current == null)
					return null;
			}
			return current;
		}

		/// <summary>
		/// Walks a copy of the child list, so children added, removed or re-parented inside a
		/// foreach leave the loop unchanged; Unity's enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		/// <summary>The point of the parent's rect (0..1 on each axis) that anchoredPosition is measured from.</summary>
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);

		Vector2 AnchorPoint
		{
			get
			{
				RectTransform p = parent as RectTransform;
				return p == null ? Vector2.zero : new Vector2((anchorMin.x - p.pivot.x) * p.sizeDelta.x, (anchorMin.y - p.pivot.y) * p.sizeDelta.y);
			}
		}

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x - AnchorPoint.x, localPosition.y - AnchorPoint.y); }
			set { localPosition = new Vector3(value.x + AnchorPoint.x, value.y + AnchorPoint.y, localPosition.z); }
		}

		/// <summary>
		/// The size comes from sizeDelta alone, which matches Unity only while the anchors do not
		/// stretch; Unity adds the anchors' span of the parent's size.
		/// </summary>
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
	}
}

/*
 * Each call to SetFDebugCollider first clears the markers of an earlier call and then builds new
 * ones from the collider on this object. Colliders other than a box or a capsule get no markers.
 * Markers are children of this object, so they move and scale with it.
 */
using UnityEngine;

/// <summary>
/// Debug view of an object's collider ("show_all_colliders"): marker objects placed and scaled as
/// the collider - a box, or a capsule as its cylinder part and its sphere (cap) part. clean
/// removes the markers and this component.
/// </summary>
public class ColliderFDebugger : MonoBehaviour
{
	public GameObject FDebugBoxCollider;
	public GameObject FDebugCylinderCapsuleColliderPart;
	public GameObject FDebugSphereCapsuleColliderPart;

	public void SetFDebugCollider()
	{
		// Clears old markers but keeps this component, so repeated calls do not pile up markers.
		clean(false);

		Collider lCollider = gameObject.collider;
		if (lCollider is CapsuleCollider)
		{
			CapsuleCollider lCapsule = (CapsuleCollider)lCollider;
			float lDiameter = lCapsule.radius * 2f;
			// The caps are left out: radius 0.5 and height 2 give diameter 1 and cylinder height
			// 1. A capsule no taller than its diameter gives 0.
			float lCylinderHeight = Mathf.Max(0f, lCapsule.height - lDiameter);

			// The Y scale is half the cylinder height, so that capsule gives (1, 0.5, 1).
			FDebugCylinderCapsuleColliderPart = createMarker("FDebugCylinderCapsuleColliderPart", lCapsule.center,
				new Vector3(lDiameter, lCylinderHeight * 0.5f, lDiameter));
			FDebugSphereCapsuleColliderPart = createMarker("FDebugSphereCapsuleColliderPart", lCapsule.center,
				new Vector3(lDiameter, lDiameter, lDiameter));
		}
		else if (lCollider is BoxCollider)
		{
			BoxCollider lBox = (BoxCollider)lCollider;
			FDebugBoxCollider = createMarker("FDebugBoxCollider", lBox.center, lBox.size);
		}
	}

	public void clean()
	{
		clean(true);
	}

	private void clean(bool pRemoveComponent)
	{
		if (FDebugBoxCollider != null)
			Destroy(FDebugBoxCollider);
		if (FDebugCylinderCapsuleColliderPart != null)
			Destroy(FDebugCylinderCapsuleColliderPart);
		if (FDebugSphereCapsuleColliderPart != null)
			Destroy(FDebugSphereCapsuleColliderPart);
		FDebugBoxCollider = null;
		FDebugCylinderCapsuleColliderPart = null;
		FDebugSphereCapsuleColliderPart = null;

		if (pRemoveComponent)
			Destroy(this);
	}

	private GameObject createMarker(string pName, Vector3 pLocalPosition, Vector3 pLocalScale)
	{
		// The markers are empty objects. Their local position and scale copy the collider's center
		// and size.
		GameObject lMarker = new GameObject(pName);
		lMarker.transform.parent = transform;
		lMarker.transform.localPosition = pLocalPosition;
		lMarker.transform.localRotation = Quaternion.identity;
		lMarker.transform.localScale = pLocalScale;
		return lMarker;
	}
}

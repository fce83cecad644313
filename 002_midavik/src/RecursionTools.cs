/*
 * Provides depth-first helpers over a GameObject's transform hierarchy that remove components and
 * find children by type or name. In the recursive methods, withRoot decides whether the starting
 * object itself is checked. The recursion always passes true, so by default every descendant is
 * checked but the root is not. GetAllChildren and GetAllChilderWithComponent look only at direct
 * children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RecursionTools
{
	/// <summary>
	/// Removes every component of type T with DestroyImmediate, with asset destruction allowed, so
	/// each removal takes effect at once instead of at frame end.
	/// </summary>
	public static void removeComponent<T>(GameObject gameObjectToBeCleaned, bool withRoot=false) where T: Component
	{
		if(withRoot && gameObjectToBeCleaned.transform != null)
		{
			Component[] alComponentArray = gameObjectToBeCleaned.GetComponents<Component>();
			foreach(Component alComponent in alComponentArray)
			{
				if(alComponent is T)
				{
					GameObject.DestroyImmediate(alComponent, true);
				}
			}
		}
		
		foreach(Transform alChild in gameObjectToBeCleaned.transform)
		{
			removeComponent<T>(alChild.gameObject, true);
		}
	}
	
	/// <summary>
	/// Returns the first component of type T on an object named nameLookingFor, or null if there is
	/// none. The search is pre-order: each object comes before its children, and earlier children
	/// come before later ones.
	/// </summary>
	public static T findChildOfNameOfType<T>(GameObject gameToBeSearched, string nameLookingFor, bool withRoot=false) where T: Component
	{
		T lResult = null as T; 
		
		if(withRoot && gameToBeSearched.transform != null)
		{		
			Component[] alComponentArray = gameToBeSearched.GetComponents<Component>();
			
			foreach(Component alComponent in alComponentArray)
			{
				if(alComponent is T && nameLookingFor == alComponent.gameObject.name)
				{
					return alComponent as T;
				}
			}
		}

		foreach(Transform alChild in gameToBeSearched.transform)
		{
			lResult = findChildOfNameOfType<T>(alChild.gameObject, nameLookingFor, true) ;
			if(lResult != null)
			{
				break ;
			}
		}

		return lResult ;
	}
	/// <summary>
	/// Runs the same pre-order search as findChildOfNameOfType but matches on type alone.
	/// </summary>
	public static T findChildOfType<T>(GameObject gameToBeSearched, bool withRoot=false) where T: Component
	{
		T lResult = null as T; 
		
		if(withRoot && gameToBeSearched.transform != null)
		{		
			Component[] alComponentArray = gameToBeSearched.GetComponents<Component>();
			
			foreach(Component alComponent in alComponentArray)
			{
				if(alComponent is T)
				{
					return alComponent as T;
				}
			}
		}

		foreach(Transform alChild in gameToBeSearched.transform)
		{
			lResult = findChildOfType<T>(alChild.gameObject, true) ;
			if(lResult != null)
			{
				break ;
			}
		}

		return lResult ;
	}

	// ---------------------------------------------

    public static List<GameObject> GetAllChildren(GameObject root)
    {
        List<GameObject> lResult = new List<GameObject>() ;
        
		// Every child has a Transform, so this collects all direct children of root; grandchildren
		// are not visited.
		GetAllChilderWithComponent<Transform>(root, lResult, null);

		return lResult;
    }

    /// <summary>
    /// Appends each direct child that has a T, after passing that component to pPerComponentFunc
    /// when one is given. A null root leaves pResult unchanged.
    /// </summary>
    public static void GetAllChilderWithComponent<T>(GameObject root, List<GameObject> pResult, Action<T> pPerComponentFunc) where T : Component
    {
        if (root == null)
        {
            return;
        }

        T alUITween = null ;
        foreach (Transform alChild in root.transform)
        {
            alUITween = alChild.GetComponent<T>();
            if (alUITween == null)
            {                
                continue;
            }

            if (pPerComponentFunc != null)
            {
				pPerComponentFunc(alUITween) ;
            }

            pResult.Add(alChild.gameObject);
        }
    }
	
	// ---------------------------------------------

	public static GameObject FindChildByName(GameObject root, string name)
	{
		if(root == null)
		{
			return null ;
		}
		
		// The root itself counts as a match, so FindChildByName(x, x.name) returns x.
		if(root.name == name)
		{
			return root ;
		}
		
		GameObject alResult ;
		foreach(Transform alChildTransform in root.transform)
		{
			if(alChildTransform == null)
			{
				continue ;
			}
			
			alResult = FindChildByName(alChildTransform.gameObject, name);
			
			// Unity's implicit bool on a GameObject is false for null, so the search stops at the
			// first hit.
			if(alResult)
			{
				return alResult.gameObject ;
			}
		}
		
		return null ;
	}
}

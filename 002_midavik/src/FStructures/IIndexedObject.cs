	/*
	 * Contract for objects that expose a readable and writable integer index.
	 */
	using UnityEngine;

namespace FStructures
{
	public interface IIndexedObject {
	
		int Index { get; set; }
		
	}
}

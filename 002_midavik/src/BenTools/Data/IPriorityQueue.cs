	/*
	 * Declares an untyped, cloneable list interface that adds Push, Pop, Peek and Update members.
	 */
	using System.Collections;

namespace BenTools.Data
{
	public interface IPriorityQueue : IList, ICollection, IEnumerable, System.ICloneable
	{
		int Push(object O);
		object Pop();
		object Peek();
		void Update(int i);

	}
}

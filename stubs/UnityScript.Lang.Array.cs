// A small working replacement for UnityScript's Array (UnityScript.Lang.Array): a list of objects of any
// type that grows as items are added, with only the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object> ();

		public int Count => items.Count;
		public int length => items.Count;

		public object this [int index] => items [index];

		// A plain array becomes an Array of its items, as UnityScript converts them.
		public static implicit operator Array (System.Array items)
		{
			var array = new Array ();
			foreach (var item in items)
				array.Add (item);
			return array;
		}

		public void Add (object item)
		{
			items.Add (item);
		}

		public void RemoveAt (int index)
		{
			items.RemoveAt (index);
		}

		public void clear ()
		{
			items.Clear ();
		}

		public void sort ()
		{
			items.Sort ();
		}

		public void Reverse ()
		{
			items.Reverse ();
		}

		public IEnumerator GetEnumerator () => items.GetEnumerator ();
	}
}

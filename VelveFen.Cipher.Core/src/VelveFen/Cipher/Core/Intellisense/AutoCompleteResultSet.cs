using System;
using System.Collections;

namespace VelveFen.Cipher.Core.Intellisense
{
	/// <summary>
	/// AutoCompleteResultSet holds the completion candidates of the latest requests, keyed by their
	/// text for Remove and GetResult.
	/// </summary>
	public class AutoCompleteResultSet
	{
		private ArrayList candidatesList = new ArrayList ();

		public AutoCompleteResultSet ()
		{
		}

		public void Add (AutoCompleteResult result)
		{
			candidatesList.Add (result);
		}

		public int Count {
			get {
				return candidatesList.Count;
			}
		}

		public AutoCompleteResult GetResult (int i)
		{
			return (AutoCompleteResult)candidatesList [i];
		}

		/// <summary>
		/// Returns the first candidate whose text is the given text, or null.
		/// </summary>
		public AutoCompleteResult GetResult (string text)
		{
			foreach (AutoCompleteResult result in candidatesList) {
				if (result.ToText == text || result.ToUniText == text)
					return result;
			}
			return null;
		}

		/// <summary>
		/// Removes every candidate whose text is the given text.
		/// </summary>
		public void Remove (string toText)
		{
			for (int i = candidatesList.Count - 1; i >= 0; i--) {
				if (((AutoCompleteResult)candidatesList [i]).ToText == toText)
					candidatesList.RemoveAt (i);
			}
		}

		public void Clear ()
		{
			candidatesList.Clear ();
		}

		/// <summary>
		/// Sorts the candidates by how much text they add, shortest first.
		/// </summary>
		public void Order ()
		{
			candidatesList.Sort ();
		}

		/// <summary>
		/// Sorts the candidates by how often they occur, most frequent first.
		/// </summary>
		public void ReOrder ()
		{
			candidatesList.Sort (new OccursComparer ());
		}

		/// <summary>
		/// Removes the possessive forms ("...'s").
		/// </summary>
		public void RemovePossessives ()
		{
			for (int i = candidatesList.Count - 1; i >= 0; i--) {
				string text = ((AutoCompleteResult)candidatesList [i]).ToText;
				if (text.EndsWith ("'s") || text.EndsWith ("’s"))
					candidatesList.RemoveAt (i);
			}
		}

		public IEnumerator GetEnumerator ()
		{
			return candidatesList.GetEnumerator ();
		}

		private class OccursComparer : IComparer
		{
			public int Compare (object x, object y)
			{
				return ((AutoCompleteResult)y).Occurs.CompareTo (((AutoCompleteResult)x).Occurs);
			}
		}
	}
}

using System;
using System.Collections;

namespace VelveFen.Cipher.Core.Intellisense
{
	/// <summary>
	/// TermProofResult is a type that encapsulates all of the information associated
	/// with an intellisense candidate item.  
	/// </summary>
	public class TermProofResult
	{
		/// <summary>
		/// Fields are set once by the constructor. Only Index has a setter, so a result can be
		/// renumbered after it is created.
		/// </summary>
		private string _Index;
		private string _Pos;
		private string _FromText;
		private string _Action;
		private string _ToText;
		private string _ToUniText;
		private string _Description;

		public TermProofResult (string index, string pos, string fromText, string action, string toText, string toUniText, string description)
		{
			_Index = index;
			_Pos = pos;
			_FromText = fromText;
			_Action = action;
			_ToText = toText;
			_ToUniText = toUniText;
			_Description = description;
		}

		public string Index {
			get {
				return _Index;
			}
			set {
				_Index = value;
			}
		}
		public string Pos {
			get {
				return _Pos;
			}
		}
		public string FromText {
			get {
				return _FromText;
			}
		}
		public string Action {
			get {
				return _Action;
			}
		}
		public string ToText {
			get {
				return _ToText;
			}
		}
		public string ToUniText {
			get {
				return _ToUniText;
			}
		}
		public string Description {
			get {
				return _Description;
			}
		}

		/// <summary>
		/// List controls show the target text. A null ToText shows as an empty entry.
		/// </summary>
		public override string ToString ()
		{
			return ToText;
		}
	}

	/// <summary>
	/// TermProofResultSet encapsulates the set of proof results returned from
	/// the proofing tool.
	/// </summary>
	public class TermProofResultSet
	{
		/// <summary>
		/// This is a non-generic list. GetResult casts every item back, so only TermProofResult
		/// instances should be added.
		/// </summary>
		private ArrayList candidatesList = new ArrayList ();

		public TermProofResultSet ()
		{
		}

		public void Add (TermProofResult result)
		{
			candidatesList.Add (result);
		}

		/// <summary>
		/// Count property returns the number of proof results in the set.
		/// </summary>
		public int Count {
			get {
				return candidatesList.Count;
			}
		}

		/// <summary>
		/// GetResult method retrieves the proof result at index i.
		/// </summary>
		/// <param name="i">Index of the proof result.</param>
		/// <returns>The specified proof result as a TermProofResult object</returns>
		/// <exception cref="ArgumentOutOfRangeException">if i is out of range.</exception>
		public TermProofResult GetResult (int i)
		{
			// Throws ArgumentOutOfRangeException when i is below zero or not less than Count.
			return (TermProofResult)candidatesList [i];
		}

		/// <summary>
		/// Clear method removes all items from the set.
		/// </summary>
		public void Clear ()
		{
			candidatesList.Clear ();
		}

		/// <summary>
		/// This returns the underlying list's enumerator. Adding or clearing while a foreach is
		/// running invalidates it.
		/// </summary>
		public IEnumerator GetEnumerator ()
		{
			return candidatesList.GetEnumerator ();
		}
	}
}

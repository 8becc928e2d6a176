/*
 * Holds one completion candidate: its text, the context string it completes, an occurrence count
 * and display data. CompareTo orders candidates by how many characters the text has beyond that
 * context string, so an ascending sort puts the shortest remainders first.
 */
namespace VelveFen.Cipher.Core.Intellisense
{
	using System;
	using System.Data.SqlClient;
	using VelveFen.Cipher.Core.Commands;
	using VelveFen.Cipher.Core.Services;
	using VelveFen.Cipher.Core.WebService;
	using System.Windows.Forms;
	using System.Web;
	using System.Runtime.CompilerServices;
	using GenericCache;


	public class AutoCompleteResult : System.IComparable
	{
		public AutoCompleteResult(
			int index,
			string pos,
			string toText,
			string toUniText,
			string description,
			int backspacecount,
			int fragmentcount,
			string autocompletestr,
			int occurs,
			int used
			)
		{
			m_index = index;
			m_pos = pos;
			m_toUniText = toUniText;
			m_description = description;
			m_backspacecount = backspacecount;
			m_fragmentcount = fragmentcount;
			m_autocompletestr = autocompletestr;
			this.toText = toText;
			m_occurs = occurs;
			m_used = used;
		}

		/// <summary>
		/// Compares toText length minus AutoCompleteStr length on both sides: 'packard' with 'pack'
		/// gives 3 and 'packardbell' with 'pack' gives 7, so the first sorts earlier. obj must be a
		/// non-null AutoCompleteResult.
		/// </summary>
		public int CompareTo(object obj)
		{
			AutoCompleteResult acr = (AutoCompleteResult)obj;
			int rl = toText.Length - m_autocompletestr.Length;
			int sl = acr.toText.Length - acr.m_autocompletestr.Length;
		
			int comparison = rl.CompareTo(sl);
			if (comparison == 0)
			{
				comparison = rl.CompareTo(sl);
			}
			return comparison;
		}
		int m_index;
		public int Index
		{
			get
			{
				return m_index;
			}
		}

		string m_pos;
		public string Pos
		{
			get
			{
				return m_pos;
			}
		}

		/// <summary>
		/// Public field behind ToText; setToText and direct writes both change it, and the filters
		/// match their patterns against it.
		/// </summary>
		public string toText;
		public string ToText
		{
			get
			{
				return toText;
			}
		}
		public void setToText (string newstring)
		{
			toText = newstring;
		}

		string m_toUniText;
		public string ToUniText
		{
			get
			{
				return m_toUniText;
			}
		}

		string m_description;
		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}

		int m_backspacecount;
		public int BackSpaceCount
		{
			get
			{
				return m_backspacecount;
			}
		}
		int m_fragmentcount;
		public int FragmentCount
		{
			get
			{
				return m_fragmentcount;
			}
		}
		string m_autocompletestr;
		public string AutoCompleteStr
		{
			get
			{
				return m_autocompletestr;
			}
		}
		/// <summary>
		/// Set after construction by AutoCompleteManager from reply counts or from match positions
		/// in quoted candidates.
		/// </summary>
		int m_occurs;
		public int Occurs
		{ 
			get
			{
				return m_occurs;
			}
			set
			{
				m_occurs = value;
			}
		}
		int m_used;
		public int Used
		{
			get
			{
				return m_used;
			}
      
		}
	}
}

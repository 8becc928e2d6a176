using System;

namespace VelveFen.Cipher.Core.AbstractForms
{
	/// <summary>Asks for the mask to predict a word's Eltario text with.</summary>
	public interface IMaskForm : IServicableForm, IDisposable
	{
		string BaseWord { set; }
		string MaskedWord { get; }
	}
}

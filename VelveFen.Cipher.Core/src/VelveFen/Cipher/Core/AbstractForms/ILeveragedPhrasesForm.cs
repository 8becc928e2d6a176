using System;

namespace VelveFen.Cipher.Core.AbstractForms
{
	/// <summary>Lets the user choose the leverage of each phrase.</summary>
	public interface ILeveragedPhrasesForm : IServicableForm, IDisposable
	{
		LeverageInfo LeverageInfo { set; }
	}
}

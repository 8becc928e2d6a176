using System;

namespace VelveFen.Cipher.Core.Commands
{
	/// <summary>A command bound to a hotkey in the command map.</summary>
	public interface ICommand : IDisposable
	{
		/// <summary>Set by the command map from its allow list.</summary>
		bool IsAllowed { get; set; }
		/// <summary>True when the command works on the selected text.</summary>
		bool IsTextCommand { get; }
		/// <summary>True when navigation should end after the command.</summary>
		bool IsExit { get; }
		/// <summary>Runs a command that does not work on text.</summary>
		bool Execute();
		/// <summary>Runs a text command on the selected text and returns its result.</summary>
		string Execute(string selectedText);
	}
}

using System;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using VelveFen.Cipher.Core.Services;

namespace VelveFen.Cipher.Commands
{
	/// <summary>
	/// An <see cref="ICommand"/> that converts the <see cref="IEltarioTextService"/>'s 
	/// selected English text into ELTARIO text.
	/// </summary>
	public class ConvertToBaseCommand : TextCommandBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="ConvertToBaseCommand"/>.
		/// </summary>
		public ConvertToBaseCommand()
		{
		}

		/// <summary>
		/// Converts the specified original text into ELTARIO equivalent.
		/// </summary>
		public override string Execute(string selectedText)
		{
			// Login is checked before the selection is looked at, so a null selection fails after
			// the check.
			IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();
			this.RequireLogin(serviceManager.HasSession);

			EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;

			// An empty selection skips the service and returns an empty string.
			if(selectedText.Length > 0)
			{
				IEltarioTextService textService = serviceProvider.GetService(typeof(IEltarioTextService)) as IEltarioTextService;

                Cursor oldCursor = Cursor.Current;
                // The old cursor is restored in finally, whether or not the call throws.
                Cursor.Current = Cursors.WaitCursor;
                
                try
                {
                    return textService.PredictEltarioText(selectedText);
                }
                catch (SessionException)
                {
                    string msg = "Your connection to the Precise Writer Web Service has expired " +
                    "and could not be revived. You will need to log in again.";
                    // A session failure is rethrown as a new SessionException carrying a message
                    // for the user.
                    throw new SessionException(msg);
                }
                catch (Exception e)
                {
                    string msg = "An error occurred while coverting the text to Eltario text: \n\n{0}\"n\n" +
                    "You will need to log in again.";
                    // Other failures are wrapped, keeping the original as the inner exception.
                    throw new Exception(msg, e);
                } finally {
                    Cursor.Current = oldCursor;
                }
			}

			return string.Empty;
		}
		
		/// <summary>
		/// Does not exit current process.
		/// </summary>
		public override bool IsExit
		{
			get
			{
				return false;
			}
		}
	}
}

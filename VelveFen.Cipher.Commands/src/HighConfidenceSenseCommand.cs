namespace VelveFen.Cipher.Commands {
    using System;
    using System.Windows.Forms;
    using VelveFen.Cipher.Core;
    using VelveFen.Cipher.Core.Commands;
    using VelveFen.Cipher.Core.Forms;
    using VelveFen.Cipher.Core.Services;
    using VelveFen.Structures;
    using VelveFen.Equations;

    ///<summary>
    /// Class to execute high confidence commands.
    ///</summary>
    public class HighConfidenceSenseCommand : TextCommandBase, ICommand {
    /// <summary>
    /// Constructs a high confidence sense command.
    /// </summary>
    public HighConfidenceSenseCommand() {
    }
    ///<summary>
    ///  Executes all the high confidence commands.
    ///</summary>    
    ///<returns>result.</returns>
    public override string Execute(string selectedText) {
      //Validate selectedText
      if(selectedText == null || selectedText.Length == 0) {
        // An empty or null selection returns empty without a login check. The predict commands
        // throw instead.
        return string.Empty;
      }
      //Check the conditions for validating the user.
      IEltarioServiceManager serviceManager = CoreClassFactory.CreateServiceManager();//Get Service manager instance.
      base.RequireLogin(serviceManager.HasSession);//Validate user.
      EltarioServiceProvider serviceProvider = serviceManager.ServiceProvider;//Get the service provider.
      IWordMeaningService wms = serviceProvider.GetService(typeof(IWordMeaningService)) as IWordMeaningService;
      // Every "EN" meaning of the text is marked high confidence. Any exception, including one
      // from a missing service, is passed on to the caller, which reports it.
      try {
          MeaningInfo[] infoArray = wms.GetAllMeanings(selectedText, "EN");
          foreach (MeaningInfo info in infoArray) {
              wms.HighConfidenceSense(info);
          }
      }
      catch (System.Exception) {
        throw;
      }
      return string.Empty;
    }
    ///<summary>
    ///  Is supposed to exit the current step.
    ///</summary>
    public override bool IsExit {
      get {
        return false;
      }
    }
  }
}

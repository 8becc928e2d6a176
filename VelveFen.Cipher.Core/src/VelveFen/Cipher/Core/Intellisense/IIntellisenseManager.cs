/*
 * Declares the contract for a switchable service that gathers autocomplete and term-proof results:
 * callers toggle Enabled or call start and stop, subscribe to show and navigation events, and read
 * the result sets. Wait and release methods come in pairs for autocomplete, term proof and
 * sentence proof. Selector and command settings use the same types as the command map's
 * SelectorList and AllList.
 */
using System;
using System.ComponentModel;
using VelveFen.Cipher.Core.Controls;

namespace VelveFen.Cipher.Core.Intellisense
{
    /// <summary>Defines a service which runs continuously when enabled and retrieves AutoComplete information</summary>
    public interface IIntellisenseManager
    {
        // key control properties
        bool Enabled { get; set; }

        // dynamic control methods
        void start();
        void stop();

        // event callbacks
        event EventHandler AutoCompleteShow;
        event EventHandler TermProofShow;
        /// <summary>
        /// Navigation events pass CancelEventArgs, whose Cancel flag lets a subscriber signal that
        /// the navigation should not go ahead.
        /// </summary>
        event CancelEventHandler AdvisoryNavigate;
        event CancelEventHandler ProofNavigate;
        event CancelEventHandler NavigateNextPOS;
        event CancelEventHandler NavigatePreviousPOS; 
        /// <summary>
        /// Autocomplete takes its result index as a String, while term proof takes an Int32.
        /// </summary>
        void doAutoComplete(String resultIndex);
        void doTermProof(Int32 resultIndex);
        void waitForAutoComplete();
        void waitForTermProof();
        void releaseAutoComplete();
        void releaseTermProof();
        void waitForSentenceProof();
        void releaseSentenceProof();

        void Initialize();

        // autocompletion data I/O
        AutoCompleteResultSet AutoCompleteResults { get; }
        TermProofResultSet TermProofResults { get; }

        // properties for control by other objects
        bool PseudoFlag { get; }
        void SetOwnWindow(IntPtr hwnd) ;
        void SetPhraseFilterText(String value);
        void updateDB();
        void commitDB();
        void CloseWindows();

        Int32 PendingNavigationIndex { get; }
        String[] AllowedApplications { get; set; }
        VelveFen.Cipher.Core.Commands.IndexedCommandSettings[] SelectorKeys { get; set; }
        VelveFen.Cipher.Core.Commands.CommandSettings[] AllKeys { get; set; }
        Char[] SelectorSymbols { get; }
        String LicenseKey { get; }
        String Mode { get; set; }
        String EquationHtml { get; set; }
        String EquationFilter { get; set; }
        String[] SelectorText { get; }

        void TestwithExternalFileInput();
    }
}

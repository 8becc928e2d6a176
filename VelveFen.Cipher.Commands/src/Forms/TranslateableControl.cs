using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using VelveFen.Cipher.Core.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Diagnostics;
using VelveFen.Cipher.Core.Resources;

namespace VelveFen.Cipher.Commands.Forms
{
	/// <summary>
	/// Provides a base class for a user control that translates its own UI.
	/// </summary>
	public class TranslateableControl : UserControl
	{
		private EltarioTextManager m_TextManager;
		private EltarioServiceProvider m_EltarioServiceProvider;
		private IMessageService m_MessageService;

		private Container components = null;

		/// <summary>
		/// The message service is assigned here so HandleException always has a target. The setter
		/// rejects null, so it can never be unset.
		/// </summary>
		protected TranslateableControl()
		{
			InitializeComponent();

			MessageService = new ControlMessageService( this );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Gets or sets the <see cref="EltarioServiceProvider"/> instance that provides
		/// core services to this form and its children.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public EltarioServiceProvider EltarioServiceProvider
		{
			get { return m_EltarioServiceProvider; }
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException( "EltarioServiceProvider" );
				}

				// OnServiceProviderChanged runs only for a different instance. Assigning the same
				// provider again does not reload the text.
				if( value != m_EltarioServiceProvider )
				{
					m_EltarioServiceProvider = value;
					OnServiceProviderChanged();
				}
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal protected IMessageService MessageService
		{
			get { return m_MessageService; }
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException( "MessageService" );
				}

				m_MessageService = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="EltarioTextManager"/> instance used by this control.
		/// </summary>
		protected EltarioTextManager TextManager
		{
			get { return m_TextManager; }
		}

		/// <summary>
		/// The text manager is created on the first call only. Later calls reuse it and ignore a
		/// different resourcePath. No translation service is attached on this path.
		/// </summary>
		protected void SetUITextUsingForegroundThread( string resourcePath )
		{
			if( m_TextManager == null )
			{
				m_TextManager = new EltarioTextManager( ResourceMap.Map.Assembly, resourcePath );
			}

			m_TextManager.UpdateUIText( this );
		}

		/// <summary>
		/// Updates the user interface text present on this control.
		/// </summary>
		/// <param name="resourcePath">The path to the embedded XML resource(s) containing the culture-sensitive text for
		/// all controls of this form.</param>
		protected void SetUITextUsingBackgroundThread( string resourcePath )
		{
			if( DesignMode )
			{
				return;
			}

			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				if( m_TextManager == null )
				{
					m_TextManager = new EltarioTextManager( ResourceMap.Map.Assembly, resourcePath );
				}

				// EltarioServiceProvider must be set before this call. If the provider returns
				// something that is not an ITranslationService, the 'as' cast yields null.
				ITranslationService translator = EltarioServiceProvider.GetService( typeof( ITranslationService ) ) as ITranslationService;
				m_TextManager.TranslationService = translator;
				m_TextManager.TranslateText();
				m_TextManager.UpdateUIText( this );
			}
			finally
			{
				// The cursor is restored even when UpdateUIText throws. The exception still
				// reaches the caller.
				Cursor.Current = oldCursor;
			}
		}

		/// <summary>
		/// Handles any exception that may have occurred.
		/// </summary>
		/// <param name="ex"></param>
		protected void HandleException( Exception ex )
		{
			// A null exception is ignored and no warning is shown.
			if( ex == null )
			{
				return;
			}

			// For a general exception the innermost message is shown. A EltarioException shows
			// its own message.
			string msg = ex.GetBaseException().Message;
			if ( ex is EltarioException )
			{
				msg = ex.Message;
			}

			MessageService.ShowWarning( msg );
		}

		protected virtual void OnServiceProviderChanged()
		{
		}
	}
}

using System;
using System.Windows.Forms;
using VelveFen.Cipher.Commands.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using VelveFen.Structures;

namespace VelveFen
{
	/// <summary>
	/// The main window's Administration menu: one item per administration screen, each opened for
	/// the session's own organization and product. The items are enabled only while a session exists.
	/// </summary>
	public class AdministrationMenu : MenuItem
	{
		public AdministrationMenu() : base( "&Administration" )
		{
			Add( "&Organizations...", delegate { return new OrgListForm(); } );
			// The lambdas read Session at click time, so each screen gets the organization and
			// product of the current session.
			Add( "Products and &Domains...", delegate { return new ProductDomainForm( Session.productID, Session.onbehalfID ); } );
			Add( "Product &Users...", delegate
			{
				ProductUserListForm f = new ProductUserListForm();
				f.OrgId = Session.onbehalfID;
				f.ProductId = Session.productID;
				return f;
			} );
			Add( "Product &Keys...", delegate
			{
				ManageProductKeyForm f = new ManageProductKeyForm( Manager.ServiceProvider.SessionInfo.WebService );
				f.ProductId = Session.productID;
				f.SessionId = Session.session;
				// If no product has the ID, OurProductName stays unset; if several do, the last
				// one wins.
				foreach( ProductInfo product in ((IReferenceListService)Manager.ServiceProvider.GetService( typeof( IReferenceListService ) )).GetProducts() )
					if( product.ID == f.ProductId )
						f.OurProductName = product.Name;
				return f;
			} );
			// Added directly rather than through Add, because this item calls the server instead
			// of returning a form to show.
			MenuItems.Add( "Add &Product...", delegate
			{
				using( AddProductForm f = new AddProductForm() )
					if( f.ShowDialog() == DialogResult.OK )
						Manager.ServiceProvider.SessionInfo.WebService.add_product( Session.session, f.ProdName, f.ProdVersion, f.ProdTag );
			} );
			Add( "Key&words...", delegate { return new KeywordManageForm( Manager.ServiceProvider.SessionInfo.WebService, Manager ); } );
			Add( "&Invite User...", delegate { return new AssociationForm( new UserAssociationControl( Session.onbehalfID ), "Invite User" ); } );
			Add( "&Reset Password...", delegate { return new ResetPassword( Manager.UserName, Manager.Password ); } );
			// Enabled is recomputed on every opening, since a session can start or end after the
			// menu is built.
			Popup += delegate
			{
				foreach( MenuItem item in MenuItems )
					item.Enabled = Manager.HasSession;
			};
		}

		static IEltarioServiceManager Manager
		{
			get { return CoreClassFactory.CreateServiceManager(); }
		}

		static SessionData Session
		{
			get { return Manager.ServiceProvider.SessionInfo.SessionData; }
		}

		void Add( string text, Func<Form> open )
		{
			MenuItems.Add( text, delegate
			{
				// A form shown with ShowDialog is not disposed when it closes, so the using does
				// it.
				using( Form f = open() )
				{
					f.StartPosition = FormStartPosition.CenterScreen;
					f.ShowDialog();
				}
			} );
		}
	}
}

using System;
using System.Resources;

namespace VelveFen.Cipher.Core.Utility
{
	/// <summary>
	/// Encapsulates a ResourceManager to make getting resources easier.
	/// </summary>
	public sealed class ResourceFormatter
	{
		/// <summary>
		/// Initializes a new instance of the ResourceFormatter class.
		/// </summary>
		public ResourceFormatter ( )
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the ResourceFormatter class with a
		/// given ResourceManager instance.
		/// </summary>
		/// <param name="resourceManager"></param>
		/// <exception cref="System.ArgumentNullException"/>
		public ResourceFormatter ( ResourceManager resourceManager )
		{
			if ( resourceManager == null )
			{
				throw new ArgumentNullException ( "resourceManager" );
			}
            
			// The parameterless constructor leaves the manager null, and every GetString then
			// throws InvalidOperationException until the property is set.
			this.resourceManager = resourceManager;
		}
		/// <summary>
		/// The ResourceManager must be set before calling GetString.
		/// </summary>
		/// <exception cref="System.ArgumentNullException"/>
		/// <exception cref="System.InvalidOperationException"/>
		public System.Resources.ResourceManager ResourceManager
		{
			get { return this.resourceManager; }
			set 
			{ 
				if ( value == null ) 
				{
					throw new ArgumentNullException ( "ResourceManager" );
				}
				this.resourceManager = value; 
			}
		}

		private System.Resources.ResourceManager resourceManager;

		/// <summary>
		/// Gets a string from the resources.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <returns>A String</returns>
		/// <exception cref="System.ArgumentNullException"/>
		/// <exception cref="System.InvalidOperationException"/>
		/// <exception cref="System.Resources.MissingManifestResourceException"/>
		/// <exception cref="System.Resources.MissingSatelliteAssemblyException" />
		public string GetString ( string name )
		{
			this.ThrowIfNullResMgr ( );
			return resourceManager.GetString ( name );
		}
		/// <summary>
		/// Gets a string from the resources, using the value supplied
		/// as a format argument to String.Format.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="arg">The value to use in the format string.</param>
		/// <returns>A String</returns>
		/// <exception cref="System.ArgumentNullException"/>
		/// <exception cref="System.InvalidOperationException"/>
		/// <exception cref="System.Resources.MissingManifestResourceException"/>
		/// <exception cref="System.Resources.MissingSatelliteAssemblyException" />
		public string GetString ( string name, object arg )
		{
			this.ThrowIfNullResMgr ( );
			string format = this.resourceManager.GetString ( name );
			// A missing resource returns null rather than being formatted. A format string whose
			// placeholders exceed the arguments given throws FormatException.
			if ( format != null )
			{
				format = string.Format ( format, arg );
			}
			return format;
		}
		/// <summary>
		/// Gets a string from the resources, using the values supplied
		/// as format arguments to String.Format.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="arg1">The value to use in the format string.</param>
		/// <param name="arg2">The value to use in the format string.</param>
		/// <returns>A String</returns>
		/// <exception cref="System.ArgumentNullException"/>
		/// <exception cref="System.InvalidOperationException"/>
		/// <exception cref="System.Resources.MissingManifestResourceException"/>
		/// <exception cref="System.Resources.MissingSatelliteAssemblyException" />
		public string GetString ( string name, object arg1, object arg2 )
		{
			this.ThrowIfNullResMgr ( );
			string format = this.resourceManager.GetString ( name );
			if ( format != null )
			{
				format = string.Format ( format, arg1, arg2 );
			}
			return format;
		}
		/// <summary>
		/// Gets a string from the resources, using the values supplied
		/// as format arguments to String.Format.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="arg1">The value to use in the format string.</param>
		/// <param name="arg2">The value to use in the format string.</param>
		/// <param name="arg3">The value to use in the format string.</param>
		/// <returns>A String</returns>
		/// <exception cref="System.ArgumentNullException"/>
		/// <exception cref="System.InvalidOperationException"/>
		/// <exception cref="System.Resources.MissingManifestResourceException"/>
		/// <exception cref="System.Resources.MissingSatelliteAssemblyException" />
		public string GetString ( string name, object arg1, object arg2, object arg3 )
		{
			this.ThrowIfNullResMgr ( );
			string format = this.resourceManager.GetString ( name );
			if ( format != null )
			{
				format = string.Format ( format, arg1, arg2, arg3 );
			}
			return format;
		}
		/// <summary>
		/// Gets a string from the resources, using the values supplied
		/// as format arguments to String.Format.
		/// </summary>
		/// <param name="name">The name of the resource to get.</param>
		/// <param name="args">The values to use in the format string.</param>
		/// <returns>A String</returns>
		/// <exception cref="System.ArgumentNullException"/>
		/// <exception cref="System.InvalidOperationException"/>
		/// <exception cref="System.Resources.MissingManifestResourceException"/>
		/// <exception cref="System.Resources.MissingSatelliteAssemblyException" />
		public string GetString ( string name, params object[] args )
		{
			this.ThrowIfNullResMgr ( );
			string format = this.resourceManager.GetString ( name );
			if ( format != null )
			{
				format = string.Format ( format, args );
			}
			return format;
		}
		
		private void ThrowIfNullResMgr ( )
		{
			if ( this.resourceManager == null )
			{
				string msg = "ResourceManager property must be set before calling " + 
					" this method";
				throw new InvalidOperationException ( msg );
			}
		}
	}
}

using System;

namespace VelveFen.Cipher.Core.Utility
{
	public sealed class TypeUtil
	{
		private TypeUtil ( )
		{
		}

		/// <summary>
		/// Empty args array for private constructor invocation.
		/// </summary>
		public static readonly object [ ] EmptyArgs = new object [ 0 ];

		/// <summary>
		/// Creates an instance of the specified type name.
		/// </summary>
		/// <param name="typeName"></param>
		/// <returns></returns>
        /// <exception cref="TypeLoadException"/>
        /// <exception cref="MissingMethodException"/>
		public static object CreateInstance ( string typeName )
		{
			Type t = Type.GetType ( typeName, true );
			// The false argument means only public parameterless constructors are used, so a type
			// without one throws MissingMethodException.
			return Activator.CreateInstance ( t, false );
		}

		/// <summary>
		/// Parses the given type name and returns the type name and assembly name.
		/// </summary>
		/// <param name="typeName"></param>
		/// <param name="className"></param>
		/// <param name="assemblyName"></param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
		public static void ParseTypeName ( string typeName, out string className, out string assemblyName )
		{
			ExceptionUtil.ThrowIfNullOrEmpty ( typeName );

			className = string.Empty;
			assemblyName = string.Empty;
			// Splits at the first comma. Example: "A.B, MyAsm, Version=1.0" gives className "A.B"
			// and assemblyName "MyAsm, Version=1.0". The class name is not trimmed.
			int dex = typeName.IndexOf ( "," );

			if ( dex == -1 )
			{
				className = typeName;
				return;
			}

			className = typeName.Substring ( 0, dex );
			assemblyName = typeName.Substring ( dex + 1 );
			assemblyName = assemblyName.Trim ( );
		}		
	}
}

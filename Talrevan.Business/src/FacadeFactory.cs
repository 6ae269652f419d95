/*
 * Builds a facade by passing the type's full name to ObjectFactory, then requires a non-null
 * result that implements IFacade before returning it.
 */
using System;

using Talrevan.Utils;
using Talrevan.Security;

namespace Talrevan.Business
{
	/// <summary>
	/// FacadeFactory is responsible for instantiating client proxyies.
	/// </summary>
	public sealed class FacadeFactory
	{
		private FacadeFactory()
		{}

		public static IFacade Create( Type type )
		{
			return Create( type, null );
		}

		public static IFacade Create( Type type, CallerCredentials credentials )
		{
			CodingUtils.Ensure( type != null, "type cannot be null." );

			Object o = ObjectFactory.CreateInstance(type.ToString());

			CodingUtils.Require( o != null, "Object Factory should return an instance" );
			// An object of another type fails this check instead of coming back as null.
			CodingUtils.Require( o as IFacade != null, "Requested instance should implement IFacade." );

			return o as IFacade;
		}
	}
}

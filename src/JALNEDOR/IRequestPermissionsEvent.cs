/*
 * Callback for a permission request that receives the granted and the refused permissions.
 */
using System.Collections.Generic;

namespace JALNEDOR
{
	public interface IRequestPermissionsEvent
	{
		void Success(List<Permission> successPermissions);
		void Failure(List<Permission> failurePermissions);
	}
}

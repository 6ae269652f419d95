/*
 * Declares a class with only a parameterless constructor and no other members.
 */
using System.Web.Services;


namespace Talrevan.Server.Agents
{
	public class ServiceAgent
	{
		public ServiceAgent()
		{
		}
	}
}

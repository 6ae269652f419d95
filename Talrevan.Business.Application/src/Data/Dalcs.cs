/*
 * Hands out data-access components by interface. Each static property asks
 * DataAccessLogicComponent.Create for the implementation of one interface and casts the result
 * with as.
 */
using Talrevan.Server.Data;

#pragma warning disable 1591

namespace Talrevan.Business.Application.Data
{
    /// <summary>
    /// 数据逻辑访问组件集合类。
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
	public sealed class Dalcs
	{
		/// <summary>
		/// The private constructor means the class is used only through its static properties.
		/// </summary>
		private Dalcs()
		{
		}
		#region 数据访问逻辑组件

		public static IConfigurationDalc ConfigurationDalc
		{
			get
			{
				// Create runs on every property read, so a caller using a component repeatedly can
				// keep the reference; as yields null if the created object lacks the interface.
				return DataAccessLogicComponent.Create(typeof(IConfigurationDalc)) as IConfigurationDalc;
			}
		}
		
		public static ICompanyDalc CompanyDalc
		{
			get
			{
				return DataAccessLogicComponent.Create(typeof(ICompanyDalc)) as ICompanyDalc;
			}
		}

		public static IRegisteDalc RegisteDalc
		{
			get
			{
				return DataAccessLogicComponent.Create(typeof(IRegisteDalc)) as IRegisteDalc;
			}
		}
		
        public static IDataBaseDalc DataBaseDalc
        {
            get
            {
                return DataAccessLogicComponent.Create(typeof(IDataBaseDalc)) as IDataBaseDalc;
            }
        }

		#endregion


	}
}

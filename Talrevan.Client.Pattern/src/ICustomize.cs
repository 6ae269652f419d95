namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// ICustomize 的摘要说明。
	/// </summary>
	public interface ICustomize
	{
		/// <summary>
		/// AbstractCustomizeControl calls this from its Load handler, once per Load.
		/// </summary>
		void Customize();

		/// <summary>
		/// Opens the customization settings, separately from applying them.
		/// </summary>
		void ShowCustomizeSetting();
	}
}

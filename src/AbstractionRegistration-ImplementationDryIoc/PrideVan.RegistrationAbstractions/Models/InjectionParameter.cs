namespace PrideVan.RegistrationAbstractions.Models
{
	/// <summary>
	/// インジェクションするパラメータ。
	/// </summary>
	public class InjectionParameter
	{
		#region プロパティ
		/// <summary>
		/// パラメータの名前。
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// パラメータの値。
		/// </summary>
		public object Value { get; set; }
		#endregion
	}
}

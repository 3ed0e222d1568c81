/*
 * Holds the injected log, container and base info for a card format item view, and defines no
 * behaviour of its own.
 */
namespace LMAppUcResult.ViewModels
{
	internal class UcMatchProgressCardFormatItemViewModel : BindableBase
	{
		#region Properties

		/// <summary>
		/// ログ
		/// </summary>
		[Dependency]
		public ILog Log
		{
			get; set;
		}

		/// <summary>
		/// コンテナ
		/// </summary>
		[Dependency]
		public IContainerProvider Container
		{
			get; set;
		}

		/// <summary>
		/// 基本情報
		/// </summary>
		[Dependency]
		public IBaseInfo BaseInfo
		{
			get; set;
		}

		#endregion
	}
}

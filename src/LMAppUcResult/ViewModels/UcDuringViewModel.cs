/*
 * Hosts the individual match control. Initialize sets AllBlockDispFlag to false on the shared
 * BlockSelectSync, so only controls related to the selected match redraw. IsNavigationTarget
 * always returns false, and the region keeps nothing alive, so every navigation creates a new
 * instance. Dispose only writes a log entry.
 */
using Prism.Navigation.Regions;
using LMAppModels.Syncs;
using static LMAppUcResult.Properties.Resources;

namespace LMAppUcResult.ViewModels
{
	/// <summary>
	/// 個別試合管理コントロール ViewModel
	/// </summary>
	[RegionMemberLifetime(KeepAlive = false)]
	public class UcDuringViewModel : BindableBase, INavigationAware, IRegionAware, IDisposable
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
		/// ダイアログサービス
		/// </summary>
		[Dependency]
		public IDialogService DialogService
		{
			get; set;
		}

		/// <summary>
		/// 同期データ
		/// </summary>
		[Dependency]
		public IBlockSelectSync BlockSelectSync
		{
			get; set;
		}

		private DelegateCommand windowClose;

		/// <summary>
		/// Windowクローズコマンド
		/// </summary>
		public DelegateCommand WindowClose =>
			windowClose ?? (windowClose = new DelegateCommand(Dispose));


		#endregion

		#region Methods

		/// <summary>
		/// 総称メソッドジェネリクスはインターフェースからDIコンテナによってDI
		/// </summary>
		[InjectionMethod]
		public void Initialize()
		{
			Log.Debug("Method Call Injection : Initialize Called.");

			/// コントロールの再表示制御　True：すべて表示　False:選択中の対戦表の関連コントロールのみ再描画
			BlockSelectSync.AllBlockDispFlag = false;

			Init();
		}


		private void Init()
		{
			SetAction();
		}

		/// <summary>
		/// 本実装でManaged/Unmanaged両方のリソース開放
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 派生クラスでオーバーライド
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing) //Managedリソース開放
			{
				Log.Info("UcDuringViewModel Dispose Called!");
			}
		}

		/// <summary>
		/// アクションセット
		/// </summary>
		void SetAction()
		{
			Log.Debug(MethodInvoke);
		}
		#endregion

		#region Not Implement Method
		/// <summary>
		/// ナビゲートイベント
		/// </summary>
		/// <param name="navigationContext"></param>
		public void OnNavigatedTo(NavigationContext navigationContext)
		{
		}

		/// <summary>
		/// 指定のコンテンツがナビゲートできるか
		/// </summary>
		/// <param name="navigationContext"></param>
		/// <returns></returns>
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			// Returning false makes Prism create a new view model instead of reusing this one.
			return false;
		}

		/// <summary>
		/// ナビゲートからイベント
		/// </summary>
		/// <param name="navigationContext"></param>
		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
		}
		#endregion
	}
}

using log4net;
using log4net.Util;
using LMAppDialog.Extentions;
using LMAppDialog.ViewModels;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppModels.Syncs;
using LMAppUcBlockSetting.Methods.IF;
using LMAppUcBlockSetting.Models;
using LMAppUcPlayerSetting.Methods;
using LMAppUcPlayerSetting.Models;
using MyLog4Net.Extentions;
using Prism.Commands;
using Prism.Common;
using Prism.Dialogs;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation.Regions; // IRegionLifetime, RegionMemberLifetimeAttribute
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Unity; // Initialize method for type activation
using GongSolutions.Wpf.DragDrop; // IDropTarget, IDragSource
using WDD = GongSolutions.Wpf.DragDrop;

namespace LMAppUcPlayerSetting.ViewModels
{
    /// <summary>
    /// KeepAlive = false tells the Prism region to drop this view model when its view is navigated
    /// away from, so a later visit builds a new instance and runs Initialize again.
    /// </summary>
    [RegionMemberLifetime(KeepAlive = false)]
    public class UcIndividualPlayerListViewModel : BindableBase, IDropTarget, IDragSource
    {
        /// <summary>
        /// ユニティコンテナ取得用
        /// </summary>
        [Dependency]
        public IContainerProvider Container { get; set; }

        /// <summary>
        /// ロガーインスタンス取得用
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }

        /// <summary>
        /// DialogServiceの取得用
        /// </summary>
        [Dependency]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// アプリケーションステータス取得用
        /// </summary>
        [Dependency]
        public IAppStatus AppStatus { get; set; }

        /// <summary>
        /// アプリケーションベース情報取得用
        /// </summary>
        [Dependency]
        public IBaseInfo BaseInfo { get; set; }
        
        /// <summary>
        /// プレイヤー情報メソッド取得用
        /// </summary>
        [Dependency]
        public IPlayerInfoMethod PlayerInfoMethod { get; set; }

        /// <summary>
        /// チーム情報メソッド取得用
        /// </summary>
        [Dependency]
        public ITeamInfoMethod TeamInfoMethod { get; set; }

        /// <summary>
        /// チームメンバー情報メソッド取得用
        /// </summary>
        [Dependency]
        public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }

        /// <summary>
        /// ブロック設定メソッド取得用
        /// </summary>
        [Dependency]
        public IBlockSettingMethod BlockSettingMethod { get; set; }

        /// <summary>
        /// ブロック情報メソッド取得用
        /// </summary>
        [Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; }

        /// <summary>
        /// ブロック名情報メソッド取得用
        /// </summary>
        [Dependency]
        public IBlockNameInfoMethod BlockNameInfoMethod { get; set; }

        /// <summary>
        /// プレイヤー情報同期クラス取得用
        /// </summary>
        [Dependency]
        public IPlayerDataSync PlayerDataSync { get; set; }

        /// <summary>
        /// ブロック情報選択同期クラス取得用
        /// </summary>
        [Dependency]
        public IBlockInfoSelectSync BlockInfoSelectSync { get; set; }

        /// <summary>
        /// メソッドインジェクションによる初期化
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            // Unity calls an [InjectionMethod] after it has set the [Dependency] properties, so
            // Init can use Log, AppStatus and the method services without null checks.
            Log.Debug("Method Call Injection : Initialize Called.");
            Init();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            //選手情報一覧の取得
            PlayerInfos = GetPlayerInfos();

            //登録人数の取得
            RegisteredNumber = TeamMemberInfoMethod.RegistPlayerCount();

            //全選手取り消しコマンドの使用可否判定
            CanExecutePlayerAllDeleteCommand();

            //ブロック情報一覧の取得
            BlockInfos = GetBlockInfos();
            //必要人数の取得
            RequiredNumber = PlayerInfoMethod.GetRequiredNumber();

            //選手一覧と同期するプロパティの変更イベントを登録
            PlayerDataSync.PropertyChanged -= PlayerDataSyncPropertyChanged;
            // Removing the handler before adding it keeps at most one subscription from this
            // instance even if Init runs twice, so one sync change reloads the list once.
            PlayerDataSync.PropertyChanged += PlayerDataSyncPropertyChanged;
            //各メッセージボタン押下処理設定
            SetAction();
        }

        /// <summary>
        /// 各メッセージボタンのプロシーシャを設定
        /// </summary>
        private void SetAction()
        {
            //コート上の選手情報一覧の選択可否を変更（選択不可に指定）
            BlockInfoSelectSync.Status = SyncStatus.Invalid;

            // During a game, both court-wide actions are cleared and nothing further is evaluated.
            if (AppStatus.GameStart == GameStartType.Yes)
            {
                //試合中は全員取消、オートポジションは使用不可
                AppStatus.PlayerPositionAllClearAction.ActionProc = null;
                AppStatus.PlayerAutoPositionAction.ActionProc = null;

                // Returning here skips every block check, so neither court handler can be set
                // while GameStart is Yes.
                return;
            }

            //全員取消の処理
            if (BlockInfos.Any(x => x?.TeamID != Consts.TeamNotSet))
            {
                // Some block holds a team, so there is something to clear; AllClearProc re-runs
                // SetAction itself after resetting the blocks, which updates these handlers again.
                AppStatus.PlayerPositionAllClearAction.ActionProc = AllClearProc;

                //コート上に空き場所が存在する
                if (BlockInfos.Any(x => x.TeamInfo == null || x.TeamInfo.TeamID == Consts.TeamNotSet))
                {
                    //コート上の参加者と異なるチーム情報が存在するか判定
                    List<ITeamInfo> teams = TeamInfoMethod.GetTeamInfos();
                    // Auto position is enabled only when a free slot exists and some team is on
                    // no block; when every team is placed, or every slot is taken (the else
                    // branch), it is switched off.
                    if (teams.Any(y => BlockInfos.All(x => x.TeamID != y.TeamID)))
                    {
                        //自動ポジション設定の有効化
                        AppStatus.PlayerAutoPositionAction.ActionProc = AutoPositionProc;
                    }
                    else
                    {
                        // Example: a free slot exists but teams 1 and 2 are both already on
                        // blocks, so no team is left to place and the handler is withdrawn.
                        AppStatus.PlayerAutoPositionAction.ActionProc = null;
                    }
                }
                else
                {
                    //コート上に空き場所がない

                    //自動ポジション設定の無効化
                    AppStatus.PlayerAutoPositionAction.ActionProc = null;
                }
            }
            else
            {
                // With no one on the court there is nothing to clear. Auto position is then
                // offered only when at least one team, meaning a registered player here, exists,
                // and switched off otherwise.
                AppStatus.PlayerPositionAllClearAction.ActionProc = null;

                //参加者が登録されている場合は自動ポジション設定の有効化
                if (TeamInfoMethod.GetTeamInfos().Count > 0)
                {
                    // Example: three registered players and an empty court give three teams, so
                    // auto position is offered.
                    AppStatus.PlayerAutoPositionAction.ActionProc = AutoPositionProc;
                }
                else
                {
                    AppStatus.PlayerAutoPositionAction.ActionProc = null;
                }
            }
        }

        /// <summary>
        /// 全員取消の処理
        /// </summary>
        private void AllClearProc()
        {
            // ブロック設定を取得
            List<IBlockSetting> bss = BlockSettingMethod.GetBlockSettings();

            //ブロック情報の登録（全初期化）
            BlockInfoMethod.Init(bss);

            //ブロック情報一覧の取得
            BlockInfos = GetBlockInfos();

            //選手情報一覧を再取得する
            PlayerInfos = GetPlayerInfos();

            //ボタン押下処理再設定
            SetAction();
        }

        /// <summary>
        /// 自動ポジションの処理
        /// </summary>
        private void AutoPositionProc()
        {
            // A fresh ISetAutoPosition is resolved on each run and does the placing; this method
            // only reloads both lists afterwards so the view shows the result.
            ISetAutoPosition sap = Container.Resolve<ISetAutoPosition>();

            // Individual games place players; any other GameType places teams.
            if (BaseInfo.GameType == GameType.Individual)
            {
                sap.AutoPositionPlayer();
            }
            else
            {
                sap.AutoPositionTeam();
            }

            //ブロック情報一覧の取得
            BlockInfos = GetBlockInfos();

            //選手情報一覧を再取得する
            PlayerInfos = GetPlayerInfos();

            //ボタン押下処理再設定
            SetAction();
        }

        /// <summary>
        /// 選手一覧と同期するプロパティの変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlayerDataSyncPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Any property change on the sync object, whatever its name, triggers a full reload.
            PlayerInfos = GetPlayerInfos();
            // The count here is the number of listed players, not
            // TeamMemberInfoMethod.RegistPlayerCount as used in Init.
            RegisteredNumber = PlayerInfos.Count;

            //全選手取り消しコマンドの使用可否判定
            CanExecutePlayerAllDeleteCommand();
        }

        /// <summary>
        /// 選手情報一覧の取得
        /// </summary>
        private ObservableCollection<IPlayerInfoExt> GetPlayerInfos()
        {
            //ブロック情報一覧
            List<IBlockInfo> blockInfos = BlockInfoMethod.GetBlockInfo(false, false);
            //ブロック名一覧
            List<IBlockNameInfo> blockNames = BlockNameInfoMethod.GetBlockNames();

            // Players come back as IPlayerInfoExt so the block fields below can be filled in for
            // display.
            List<IPlayerInfoExt> pis = PlayerInfoMethod.GetPlayerInfos<IPlayerInfoExt>();
            
            // ブロック情報追加
            pis.ForEach(playerInfo =>
            {
                //コート上に配置されている場合はブロックの情報が入る
                IBlockInfo? blockInfo = blockInfos.FirstOrDefault(x => x.TeamID == playerInfo.PlayerID);

                // A player is on the court when some block's TeamID equals its PlayerID; with no
                // such block both values become null.
                playerInfo.BlockId = blockInfo?.BlockID;
                playerInfo.BlockOrderNum = blockInfo?.OrderNum;

                // Only placed players get a position label, built from the block name chosen by
                // BaseInfo.BlockNameType; for example text name "A" with OrderNum 2 gives "A - 2".
                if (playerInfo.BlockId == null)
                {
                    // 未配置
                    playerInfo.BlockPosition = "";
                    // Return inside the ForEach lambda only ends this player's step, leaving
                    // BlockPosition empty and skipping the name lookup.
                    return;
                }
                //ブロック名情報の取得
                IBlockNameInfo blockName = blockNames.FirstOrDefault(x => x.BlockID == playerInfo.BlockId.Value);

                //ブロック名の形式を判定
                //DBには文字の配置場所が記録されているので、ブロック名設定（文字か数字か）に同期して表示用文字の組み立て
                if (BaseInfo.BlockNameType == BlockNameType.Alphabet)
                {
                    //文字で表示
                    playerInfo.BlockPosition = $"{blockName.BlockNameText} - {playerInfo.BlockOrderNum}";
                }
                else
                {
                    //数字で表示
                    playerInfo.BlockPosition = $"{blockName.BlockNameNumeric} - {playerInfo.BlockOrderNum}";
                }
            });

            // Sorting by PlayerID fixes the list order, and the new collection instance is what
            // lets SetProperty on PlayerInfos see a change and notify the view.
            return new ObservableCollection<IPlayerInfoExt>(pis.OrderBy(x => x.PlayerID));
        }

        /// <summary>
        /// ブロック情報一覧の取得
        /// </summary>
        private ObservableCollection<IBlockInfo> GetBlockInfos()
            => new ObservableCollection<IBlockInfo>(BlockInfoMethod.GetBlockInfo(true, true));

        /// <summary>
        /// ブロック情報の更新処理
        /// </summary>
        /// <param name="blockId">ブロック位置</param>
        /// <param name="orderNum">ブロック上の並び順番</param>
        /// <param name="playerId">選手情報ID</param>
        private void BlockInfoUpdate(int blockId, int orderNum, int playerId)
        {
            // トレース ログ出力
            Log.MethodStartLog();

            //ブロック情報を初期化（フィールドの位置を取得するため）
            IBlockInfo bif = Container.Resolve<IBlockInfo>();

            //引数値相当の情報の取得
            IBlockInfo? info = BlockInfos.FirstOrDefault(x => x.TeamID == playerId);

            // The player may already sit on another block; that slot is first saved as empty, so
            // one player never holds two slots.
            if (info != null)
            {
                //移動対象の選手情報が見つかったら、現在配置されている位置情報に移動先の位置情報を格納
                bif.BlockID = info.BlockID;
                bif.OrderNum = info.OrderNum;
                bif.TeamID = Consts.TeamNotSet; //←フィールドからドラッグされたものでない限り存在しない

                BlockInfoMethod.SaveValue(bif);
            }

            //移動先の設定
            bif.BlockID = blockId;
            // The same bif object is reused for the destination after the source slot has been
            // saved.
            bif.OrderNum = orderNum;
            bif.TeamID = playerId;

            // Saving the destination with playerId overwrites whatever team was there; when
            // playerId is Consts.TeamNotSet, as the take-off command passes, the slot simply
            // becomes empty.
            BlockInfoMethod.SaveValue(bif);

            //ブロック情報一覧の取得
            BlockInfos = GetBlockInfos();
            //選手情報一覧の取得
            PlayerInfos = GetPlayerInfos();
        }

        /// <summary>
        /// 更新可否の判定
        /// </summary>
        public bool IsReadOnly => AppStatus.GameStart == GameStartType.Yes;

        /// <summary>
        /// 選手情報一覧
        /// </summary>
        public ObservableCollection<IPlayerInfoExt> PlayerInfos
        {
            get => playerInfos;
            // SetProperty raises PropertyChanged only when the new value differs from the stored
            // one, which is why each refresh assigns a freshly built collection.
            set => SetProperty(ref playerInfos, value);
        }
        /// <summary>
        /// ExecutePlayerAllDeleteCommand clears this field directly, bypassing the setter.
        /// </summary>
        private ObservableCollection<IPlayerInfoExt> playerInfos;

        /// <summary>
        /// 選択された選手情報
        /// </summary>
        public IPlayerInfoExt SelectPlayerData
        {
            get => selectPlayerData;
            set => SetProperty(ref selectPlayerData, value);
        }
        /// <summary>
        /// Set from the view's selection; the delete branch of the detail dialog acts on this value
        /// rather than on the player passed to the dialog.
        /// </summary>
        private IPlayerInfoExt selectPlayerData;

        /// <summary>
        /// 必要人数（試合開始する際に必要な参加登録選手情報）
        /// </summary>
        public int RequiredNumber { get; set; }

        /// <summary>
        /// 登録人数
        /// </summary>
        public int RegisteredNumber
        {
            get => registeredNumber;
            set => SetProperty(ref registeredNumber, value);
        }
        private int registeredNumber;

        /// <summary>
        /// ブロック情報一覧
        /// </summary>
        public ObservableCollection<IBlockInfo> BlockInfos
        {
            get => blockInfos;
            set => SetProperty(ref blockInfos, value);
        }
        /// <summary>
        /// BlockInfoUpdate searches this list to find a player's current slot, so it must be
        /// reloaded after each save.
        /// </summary>
        private ObservableCollection<IBlockInfo> blockInfos;

        /// <summary>
        /// Viewで選択されたベースのインスタンス
        /// </summary>
        public IBlockInfo SelectBlockInfo
        {
            get => selectBlockInfo;
            set => SetProperty(ref selectBlockInfo, value);
        }
        private IBlockInfo selectBlockInfo;

        /// <summary>
        /// 選手情報の追加コマンド
        /// </summary>
        public DelegateCommand PlayerDataAddCommand
            => playerDataAddCommand
                ?? (playerDataAddCommand = new DelegateCommand(ExecutePlayerDataAddCommand, CanExecutePlayerDataAddCommand));

        /// <summary>
        /// Created on first access and cached, so the view binds to the same command instance each
        /// time.
        /// </summary>
        private DelegateCommand playerDataAddCommand;

        /// <summary>
        /// 選手情報追加ボタンが押下された場合の処理
        /// </summary>
        private void ExecutePlayerDataAddCommand()
        {
            // トレース ログ出力
            Log.MethodStartLog();

            //選手情報の初期化
            IPlayerInfo data = Container.Resolve<IPlayerInfo>();

            // A freshly resolved player opened in NewMode gets its PlayerID only when the dialog
            // returns Save.
            PlayerDataDetail(data, DisplayModeType.NewMode);
        }

        /// <summary>
        /// 選手情報詳細ダイアログを起動する
        /// </summary>
        /// <param name="playerData"></param>
        /// <param name="modeType"></param>
        private void PlayerDataDetail(IPlayerInfo playerData, DisplayModeType modeType)
        {
            // トレース ログ出力
            Log.MethodStartLog();

            //ダイアログ起動
            var p = new DialogParameters
            {
                // ダイアログ画面タイトル
                { "Title", "選手情報詳細画面" },
                // ダイアログ画面表示アイテム (Add では 空 で、[選手情報登録・変更] ボタンは、"登録" として機能し、Update では、値を受け取り、[選手情報登録・変更] ボタンは、"変更" として機能。
                { "PlayerInfo", playerData },
                // 表示モードタイプ ※ 引数で指定されたモードでダイアログ起動
                { "ModeType", modeType }
            };


            // The callback runs when the dialog closes; every save or delete happens inside it, so
            // a result other than OK leaves the tables and lists as they were.
            DialogService.ShowDialog("UcPlayerInfo", p, dgRet =>
            {
                Log.Info($"Result : {dgRet.Result}");

                if (dgRet.Result == ButtonResult.OK)
                {
                    //ダイアログの返却値から入力モードを取得
                    InputModeType inputMode = dgRet.Parameters.GetValue<InputModeType>("InputModeType");

                    Log.Info($"inputMode : {inputMode}");
                    Log.Info($"modeType : {modeType}");

                    // Any OK result whose input mode is not Save is handled as a delete of
                    // the selected player, as the else branch below shows.
                    if (inputMode == InputModeType.Save)
                    {
                        //進んだ場合
                        if (modeType == DisplayModeType.NewMode)
                        {
                            //追加モードの場合は、プレイヤーIDに自動で採番する
                            int playerId = 1;
                            // Example: listed IDs 1, 2 and 5 give 6, and an empty list gives 1;
                            // IDs below the maximum that were freed by deletes are not reused.
                            if (PlayerInfos.Count > 0)
                            {
                                //プレイヤー情報の最大ID値 + 1
                                playerId = PlayerInfos.Max(x => x.PlayerID) + 1;
                            }

                            //選手情報に選手ID値を反映
                            playerData.PlayerID = playerId;
                        }

                        //選手情報をテーブルに保存（登録・変更の判定はクラス内で処理）
                        PlayerInfoMethod.SaveValue(playerData);


                        //チーム情報を初期化
                        ITeamInfo ti = Container.Resolve<ITeamInfo>();
                        // The team mirrors the player, with the same ID as TeamID and the player's
                        // names as team names, so a block can hold the player through TeamID.
                        ti.TeamID = playerData.PlayerID;
                        ti.TeamName = playerData.NameJ;
                        ti.TeamNameKana = playerData.NameK;

                        //チーム情報をテーブルに保存（登録・変更の判定はクラス内で処理）
                        TeamInfoMethod.SaveValue(ti);


                        //チームメンバー情報を初期化
                        ITeamMemberInfo tmi = Container.Resolve<ITeamMemberInfo>();
                        tmi.TeamID = playerData.PlayerID;
                        // Each player is the only member of its own team, at order 1.
                        tmi.OrderNum = 1;
                        tmi.PlayerID = playerData.PlayerID;

                        //チームメンバー情報をテーブルに保存（登録・変更の判定はクラス内で処理）
                        TeamMemberInfoMethod.SaveValue(tmi);
                    }
                    else
                    {
                        //選択値の変更情報を記録
                        int playerId = SelectPlayerData.PlayerID;

                        //選手情報の削除
                        PlayerInfoMethod.DeleteValue(SelectPlayerData);

                        //チーム情報の初期化
                        ITeamInfo ti = Container.Resolve<ITeamInfo>();
                        // Only TeamID is set on the team and member objects passed to the delete
                        // calls.
                        ti.TeamID = playerId;
                        // チーム情報を削除
                        TeamInfoMethod.DeleteValue(ti);


                        //チームメンバー情報の初期化
                        ITeamMemberInfo tmi = Container.Resolve<ITeamMemberInfo>();
                        tmi.TeamID = playerId;

                        //チームメンバー情報を削除
                        TeamMemberInfoMethod.DeleteValue(tmi);

                        // ブロック情報テーブルからチームから外れて（選手が選択されず → 未選択を選択）された状態にする
                        IBlockInfo? bi = BlockInfoMethod.GetBlockInfo(false, false).FirstOrDefault(x => x.TeamID == playerId);

                        // If the player was on the court, its slot is kept and marked empty
                        // instead of being removed.
                        if (bi != null)
                        {
                            //見つかったら
                            bi.TeamID = Consts.TeamNotSet;
                            BlockInfoMethod.SaveValue(bi);
                        }
                    }

                    //一覧を更新
                    PlayerInfos = GetPlayerInfos();
                    // RegisteredNumber is recounted from the reloaded list, and BlockInfos is
                    // reloaded so an emptied slot shows at once.
                    RegisteredNumber = PlayerInfos.Count;
                    BlockInfos = GetBlockInfos();
                }
            });
        }

        /// <summary>
        /// 選手情報の追加コマンドが実行されるかどうかの判定
        /// </summary>
        private bool CanExecutePlayerDataAddCommand()
        {
            //追加ボタンが押下されても停止させない

            return true;
        }

        /// <summary>
        /// 全選手取り消しコマンドの処理
        /// </summary>
        private void ExecutePlayerAllDeleteCommand()
        {
            Log.Info("PlayerAllDeleteCommand Start.");

            // 確認ダイアログ表示
            var dgRet = DialogService.ShowMessageQuestion(Properties.Resources.PlayerDataAllClearConfrim);
            // Any answer but OK on the confirmation returns before any data is touched.
            if (dgRet.Result != ButtonResult.OK)
                return;

            //選手情報一覧のテーブルを空にする
            playerInfos.Clear();

            //選手情報テーブルの初期化
            PlayerInfoMethod.Init();

            //チーム情報テーブルの初期化（全クリア）
            TeamInfoMethod.TruncateTable();

            //チームメンバー情報テーブルの初期化（全クリア）
            TeamMemberInfoMethod.TruncateTable();

            // ブロック設定を取得
            List<IBlockSetting> bss = BlockSettingMethod.GetBlockSettings();

            //ブロック情報の登録（全初期化）
            BlockInfoMethod.Init(bss);

            //ブロック情報一覧の取得
            BlockInfos = GetBlockInfos();

            //登録人数と各ボタン押下処理の再設定
            RegisteredNumber = PlayerInfos.Count;
            // The earlier in-place Clear left PlayerInfos empty, so this withdraws the delete-all
            // handler; SetAction then re-evaluates the court handlers against the reset blocks.
            CanExecutePlayerAllDeleteCommand();
            SetAction();
        }

        /// <summary>
        /// 全選手取り消しコマンドが実行されるかどうかの判定
        /// </summary>
        private void CanExecutePlayerAllDeleteCommand()
        {
            //選手情報が存在する場合は、全選手取り消しが可能

            //ステータス更新可否を判定
            if (IsReadOnly)
            {
                //試合中は、全選手取消しを実行させない
                AppStatus.PlayerAllDeleteAction.ActionProc = null;
                return;
            }

            // Delete-all is offered only while at least one player is listed, so callers reload
            // PlayerInfos before calling this.
            if (PlayerInfos.Count > 0)
            {
                //ボタン押下時処理を設定
                AppStatus.PlayerAllDeleteAction.ActionProc = ExecutePlayerAllDeleteCommand;
            }
            else
            {
                AppStatus.PlayerAllDeleteAction.ActionProc = null;
            }
        }

        /// <summary>
        /// リスト選択時の処理
        /// </summary>
        /// <param name="player"></param>
        public void ExecutePlayerDetail(IPlayerInfo player)
        {
            // トレース ログ出力
            Log.MethodStartLog();

            // A null player is ignored and no dialog opens.
            if (player == null)
                return;

            try
            {
                //コピーを作成してダイアログで処理（キャンセルボタンを押下された場合に値を戻す処理を避ける）
                IPlayerInfo pi = player.CopyData<IPlayerInfo>(Container);

                // The dialog edits a copy, so Cancel needs no undo; Editable mode skips PlayerID
                // numbering and saves under the existing ID.
                PlayerDataDetail(pi, DisplayModeType.Editable);
                return;
            }
            catch (Exception ex)
            {
                // Any failure, including one while copying, is only logged, and the list is left
                // unchanged.
                Log.Error("選手詳細ダイアログの起動に失敗しました。", ex);
            }

        }

        /// <summary>
        /// 下げるボタン押下コマンド
        /// </summary>
        public DelegateCommand<object> PlayerUnsetCommand
            => playerUnsetCommand
                ?? (playerUnsetCommand = new DelegateCommand<object>(ExecutePlayerUnsetCommand, CanExecutePlayerUnsetCommand));

        private DelegateCommand<object> playerUnsetCommand;

        /// <summary>
        /// コートから選手を下げる
        /// </summary>
        private void ExecutePlayerUnsetCommand(object param)
        {
            // トレース ログ出力
            Log.MethodStartLog();

            // A parameter that is not a block does nothing; for a block, the slot is saved with
            // Consts.TeamNotSet and SetAction re-checks the court handlers.
            if (param is IBlockInfo bissrc)
            {
                //選手情報をコートから下げる
                BlockInfoUpdate(bissrc.BlockID, bissrc.OrderNum, Consts.TeamNotSet);

                //ボタン押下処理再設定
                SetAction();
            }
        }

        /// <summary>
        /// Returns true only outside a game and only for a block holding a team; any other
        /// parameter, null included, gives false.
        /// </summary>
        private bool CanExecutePlayerUnsetCommand(object param)
        {
            //試合中は実行不可
            if (AppStatus.GameStart == GameStartType.Yes)
            {
                return false;
            }


            //選手がフィールド上にいない場合は、下げれない（押下不可）
            if (param is IBlockInfo bissrc)
            {
                // A slot holding no team (TeamNotSet) has no one to take off, so the command is
                // disabled for it.
                if (bissrc.TeamID == Consts.TeamNotSet)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        #region D&D Methods

        /// <summary>
        /// Called repeatedly while dragging; only setting Effects and the adorner at the end
        /// accepts the drop, and each early return leaves the drop refused.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            // トレース ログ出力
            Log.MethodStartLog();

            //ドラッグされているアイテムを判定
            bool dataCheckPlayerInfo = dropInfo.Data is IPlayerInfo;
            bool dataCheckBlockInfo = dropInfo.Data is IBlockInfo;
            if (dataCheckPlayerInfo || dataCheckBlockInfo)
            {
                // Erroneous players, or empty blocks, dragged onto a block get no Move effect, nor
                // does any target that is not a block.
                if (dropInfo.TargetItem is IBlockInfo) //ドロップ先のベースがブロック情報の場合
                {
                    if (dataCheckPlayerInfo)
                    {
                        IPlayerInfo? pi = dropInfo.Data as IPlayerInfo;
                        if (pi?.HasErrors ?? false)
                        {
                            //引数で渡された選手情報にエラーが詰まれている場合は、コートの上に上げれない
                            return;
                        }
                    }
                    else
                    {
                        IBlockInfo? bi = dropInfo.Data as IBlockInfo;
                        if (bi?.TeamID == Consts.TeamNotSet)
                        {
                            //引数で渡されたブロック情報に未設定が適用されている場合は、コートの上に上げれない
                            return;
                        }
                    }
                }
                else
                {
                    // Drop places only onto a court block, so any other target (the player list,
                    // empty space) refuses the drop.
                    return;
                }
            }
            // Reached for a player or block that passes the checks above onto a block, and for
            // data that is neither.
            dropInfo.Effects = System.Windows.DragDropEffects.Move;
            // Highlight marks the target item itself, which fits a drop that replaces one block's
            // occupant.
            dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
        }

        /// <summary>
        /// The cast to IBlockInfo relies on DragOver having accepted only block targets for player
        /// and block data.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            //ドラッグされたアイテムが選手情報か
            if (dropInfo.Data is IPlayerInfo pi)
            {
                //移動先の設定
                IBlockInfo info = (IBlockInfo)dropInfo.TargetItem;

                // A listed player goes into the target slot, and any slot it held before is
                // emptied; whoever was on the target is overwritten and leaves the court.
                BlockInfoUpdate(info.BlockID, info.OrderNum, pi.PlayerID);
            }

            //ドラッグされたアイテムがブロック情報か
            if (dropInfo.Data is IBlockInfo bi)
            {
                //移動先の設定
                IBlockInfo info = (IBlockInfo)dropInfo.TargetItem;

                // Two updates swap the dragged block with the target. Example: slot A-1 holds
                // player 3 and target B-2 holds player 5; the first call saves A-1 empty and B-2
                // as 3, and the second looks for 5, finds it nowhere in the reloaded list, and
                // saves A-1 as 5.
                BlockInfoUpdate(info.BlockID, info.OrderNum, bi.TeamID);
                // info.TeamID comes from the target item passed in by the drop; if the target was
                // empty, the source slot ends up empty, which makes the drop a plain move.
                BlockInfoUpdate(bi.BlockID, bi.OrderNum, info.TeamID);
            }

            //ボタン押下処理再設定
            SetAction();
        }

        public void StartDrag(IDragInfo dragInfo)
        {
            // The library's default handler sets up the drag, including the dragged data that
            // DragOver and Drop later read.
            new DefaultDragHandler().StartDrag(dragInfo);
        }

        /// <summary>
        /// Returns true for any listed player and for a block holding a team, and false during a
        /// game or for any other source.
        /// </summary>
        public bool CanStartDrag(IDragInfo dragInfo)
        {
            //試合中は実行不可
            if (AppStatus.GameStart == GameStartType.Yes)
            {
                return false;
            }


            if (dragInfo.SourceItem is IPlayerInfo piInfo)
            {
                //選手
                return true;
            }

            if (dragInfo.SourceItem is IBlockInfo bInfo)
            {
                //ブロック（フィールド）
                return bInfo.TeamID != Consts.TeamNotSet; //選手が配置されていなければドラッグ不可
            }
            return false;
        }

        /// <summary>
        /// The remaining drag callbacks need no work here, since placement is finished in Drop.
        /// </summary>
        public void Dropped(IDropInfo dropInfo)
        {

        }

        public void DragDropOperationFinished(System.Windows.DragDropEffects operationResult, IDragInfo dragInfo)
        {

        }

        public void DragCancelled()
        {
        }

        /// <summary>
        /// After logging a message and the exception details, returning true tells the drag-drop
        /// library the exception was handled.
        /// </summary>
        public bool TryCatchOccurredException(Exception exception)
        {
            Log.Error("ドラッグアンドドロップ中にエラー");

            Log.ErrorExt(exception);
            // processed
            return true;
        }

        #endregion
    }
}

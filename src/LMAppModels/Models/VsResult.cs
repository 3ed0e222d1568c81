/*
 * A validatable result for one side of a match. Unity injects the logger, container and base info,
 * then Initialize resolves the team and player objects and copies the winning point. Point is
 * checked when it is set, by the static PointCheck rule named in its CustomValidation attribute.
 */
using log4net;
using LMApp.Models;
using LMAppModels.Properties;
using Prism.Ioc;
using Prism.Mvvm;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Unity;

namespace LMAppModels.Models
{
    public class VsResult : ValidateableBase, IVsResult
    {
        [Dependency]
        public ILog Log { get; set; }
        [Dependency]
        public IContainerProvider Container { get; set; }
        [Dependency]
        public IBaseInfo BaseInfo { get; set; }
        [InjectionMethod]
        public void Initialize()
        {
            Log.Debug("Method Call Injection : Initialize Called.");
            this.TeamInfo = Container.Resolve<ITeamInfo>();
            this.PlayerInfo = Container.Resolve<IPlayerInfo>();
            // Copies the value once, so later changes to BaseInfo.WinPoint do not reach this
            // object; BaseInfo.WinPoint must hold a value here, because .Value on an empty
            // nullable throws InvalidOperationException.
            this.WinPoint = BaseInfo.WinPoint.Value;
        }

        private int gameNo;
        public int GameNo { get => gameNo; set => SetProperty(ref gameNo, value); }
        private int teamID;
        public int TeamID { get => teamID; set => SetProperty(ref teamID, value); }
        private int playerID;
        public int PlayerID { get => playerID; set => SetProperty(ref playerID, value); }
        private int? point;
        [CustomValidation(typeof(VsResult), "PointCheck")]
        public int? Point 
        {
            get => point; 
            set 
            { 
                // Validates before the value is stored and raised, so the End command, which
                // re-checks HasErrors on the change, already sees an out-of-range score's error;
                // the score still stays in Point.
                ValidateProperty(value);
                SetProperty(ref point, value);
            }
        }
        private ResultType result;
        public ResultType Result { get => result; set => SetProperty(ref result, value); }
        public int WinPoint { get; set; }
     
        public ITeamInfo TeamInfo { get; set; }
        public IPlayerInfo PlayerInfo { get; set; }
        /// <summary>
        /// 親にアクセスするためのメソッド
        /// </summary>
        public ErrorsContainer<string> ErrContainer {get => ErrorsContainer; } 

        // 明示的なバリデーション
        // メソッド名は自由だが、属性の属性クラス、属性クラスのメソッド名は正確に
        public static ValidationResult PointCheck(int? point, ValidationContext context)
        {
            // CustomValidation finds this rule by name and needs it public and static, taking the
            // value and a ValidationContext; a context without a VsResult instance passes.
            var obj = context?.ObjectInstance as VsResult;
            if (obj == null) return ValidationResult.Success;
            // 未入力ならOK
            if (!point.HasValue) return ValidationResult.Success;
            // ゲームポイントが未設定ならOK 
            if (obj.WinPoint is 0) return ValidationResult.Success;
            // 入力ポイントがゲームポイントを超えてたらエラー
            if (point.Value > obj.WinPoint)
                return new ValidationResult(
                    string.Format(CultureInfo.CurrentCulture, Resources.PointErrorOver, obj.WinPoint));
            // マイナスならエラー
            if (point.Value < 0) 
                return new ValidationResult(
                    Resources.PointErrorZero);
            return ValidationResult.Success;
        }

    }
}

using System;
using LMAppModels.Models;

namespace LMAppModels
{
    /// <summary>
    /// ランキング確認メソッドInterface
    /// </summary>
    public interface IPlayerLank
    {
        /// <summary>
        /// 選手ＩＤ
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// クラス名称
        /// </summary>
        public string ClassName { get; set; }
        /// <summary>
        /// 点数
        /// </summary>
        public int? Point { get; set; }
        /// <summary>
        /// 表示用の点数を返す
        /// </summary>
        public string PointDisp { get; }
        /// <summary>
        /// IDデータエラー有無を返す
        /// </summary>
        public bool HasErrors { get; }
        /// <summary>
        /// IDのエラー判定関数
        /// </summary>
        public Func<string, int ,bool> LankCheckFunc { get; set; }
        /// <summary>
        /// Pointのエラー判定関数
        /// </summary>
        public Func<int, int, bool> PointCheckFunc { get; set; }
    }

}

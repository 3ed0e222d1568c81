/*
 * Holds one stage ("setsu") entry of a pattern: the pattern number, the stage number and a usage
 * flag, each with change notification through Prism's SetProperty.
 */
using Prism.Mvvm;

namespace LMAppModels.Models
{
    /// <summary>
    /// セツ情報クラス
    /// </summary>
    public class SetsuInfo : BindableBase, ISetsuInfo
    {
        private int ptn;

        /// <summary>
        /// パターン
        /// </summary>
        public int Ptn
        {
            get { return ptn; }
            set { SetProperty(ref ptn, value); }
        }

        private int setsu;

        /// <summary>
        /// セツ
        /// </summary>
        public int Setsu
        {
            get { return setsu; }
            set { SetProperty(ref setsu, value); }
        }

        /// <summary>
        /// Its values come from SetsuUseFlagType; it defaults to that enum's zero value.
        /// </summary>
        private SetsuUseFlagType useFlag;

        /// <summary>
        /// セツ進行利用フラグ
        /// </summary>
        public SetsuUseFlagType UseFlag
        {
            get { return useFlag; }
            set { SetProperty(ref useFlag, value); }
        }
    }
}

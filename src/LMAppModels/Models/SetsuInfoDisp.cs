/*
 * Adds display data to a stage entry, meaning its name, a visibility flag and a command parameter
 * built from the inherited pattern and stage numbers. Changes go through the base class's
 * SetProperty.
 */
using Prism.Mvvm;

namespace LMAppModels.Models
{
    /// <summary>
    /// セツ情報（照会用）クラス
    /// </summary>
    public class SetsuInfoDisp : SetsuInfo, ISetsuInfoDisp
    {
        private string setsuName;
        /// <summary>
        /// セツ名
        /// </summary>
        public string SetsuName
        {
            get { return setsuName; }
            set { SetProperty(ref setsuName, value); }
        }

        private bool visible;

        /// <summary>
        /// 表示フラグ
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set { SetProperty(ref visible, value); }
        }

        /// <summary>
        /// コマンドパラメーター
        /// </summary>
        public string CommandParam
        {
            // Joins the two numbers with an underscore, so pattern 2, stage 3 gives "2_3"; it is
            // computed on read and raises no change notification.
            get { return Ptn + "_" + Setsu; }
        }
    }
}

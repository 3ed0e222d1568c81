/*
 * Declares one game-initialization operation that reports its outcome as a bool.
 */
using LMAppModels.Models;

namespace LMApp.Models
{
    /// <summary>
    /// インターフェース
    /// </summary>
    public interface IGameInit
    {
        public bool GameInitRtn();
    }
}
